using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace AppToolsV3.Logging
{
    /// <summary>
    /// All concrete loggers need to implement this base class.
    /// </summary>
    public abstract class BaseLogger
    {
        #region Properties

        /// <summary>
        /// Gets or sets the log level of this logger. If equal to LogLevel.Default, the value of DefaultLogLevel will be used.
        /// </summary>
        public LogLevel LogLevel
        {
            // Default is a marker meaning the shared Logger.DefaultLogLevel applies; an unset
            // field falls back to it.
            get { return _logLevel == LogLevel.Default ? Logger.DefaultLogLevel : _logLevel; }
            set { _logLevel = value; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// If this value is passed to the logging methods, this means the exact line number cannot be determined
        /// by the compiler and therefore the method will not append a line number to the logged message.
        /// </summary>
        public const int UndefinedLineNumber = -1;

        /// <summary>
        /// The method which will be called when Debug() is called and the logging level is LogLevel.Debug or higher.
        /// </summary>
        protected abstract void DebugInternal(string message, Exception ex, IDictionary<string, string> properties);

        /// <summary>
        /// The method which will be called when Info() is called and the logging level is LogLevel.Info or higher.
        /// </summary>
        protected abstract void InfoInternal(string message, Exception ex, IDictionary<string, string> properties);

        /// <summary>
        /// The method which will be called when Warn() is called and the logging level is LogLevel.Warn or higher.
        /// </summary>
        protected abstract void WarnInternal(string message, Exception ex, IDictionary<string, string> properties);

        /// <summary>
        /// The method which will be called when Error() is called and the logging level is LogLevel.Error or higher.
        /// </summary>
        protected abstract void ErrorInternal(string message, Exception ex, IDictionary<string, string> properties);

        /// <summary>
        /// The method which will be called when Fatal() is called and the logging level is LogLevel.Fatal or higher.
        /// </summary>
        protected abstract void FatalInternal(string message, Exception ex, IDictionary<string, string> properties);

        /// <summary>
        /// Zero-initialised; that value counts as Default only if the enum defines Default as zero.
        /// </summary>
        private LogLevel _logLevel;

        #endregion

        #region methods

        public void Debug(string message, Exception ex = null, IDictionary<string, string> properties = null,
            [CallerLineNumber] int lineNumber = UndefinedLineNumber)
        {
            // Levels are ordered by severity, so a logger set to Warn skips Debug and Info.
            if (LogLevel > LogLevel.Debug)
                return;

            DebugInternal(Combine(message, lineNumber), ex, properties);
        }

        public void Info(string message, Exception ex = null, IDictionary<string, string> properties = null,
            [CallerLineNumber] int lineNumber = UndefinedLineNumber)
        {
            if (LogLevel > LogLevel.Info)
                return;

            InfoInternal(Combine(message, lineNumber), ex, properties);
        }

        public void Warn(string message, Exception ex = null, IDictionary<string, string> properties = null,
            [CallerLineNumber] int lineNumber = UndefinedLineNumber)
        {
            if (LogLevel > LogLevel.Warn)
                return;

            WarnInternal(Combine(message, lineNumber), ex, properties);
        }

        public void Error(string message, Exception ex = null, IDictionary<string, string> properties = null,
            [CallerLineNumber] int lineNumber = UndefinedLineNumber)
        {
            if (LogLevel > LogLevel.Error)
                return;

            ErrorInternal(Combine(message, lineNumber), ex, properties);
        }

        public void Fatal(string message, Exception ex = null, IDictionary<string, string> properties = null,
            [CallerLineNumber] int lineNumber = UndefinedLineNumber)
        {
            if (LogLevel > LogLevel.Fatal)
                return;

            FatalInternal(Combine(message, lineNumber), ex, properties);
        }

        /// <summary>
        /// Prefixes the caller's line number, e.g. 42 and "saved" give "42: saved"; a null message
        /// gives just "42".
        /// </summary>
        private static string Combine(string message, int lineNumber)
        {
            if (lineNumber == UndefinedLineNumber)
                return message;

            if (message != null)
                return $"{lineNumber}: " + message;

            return $"{lineNumber}";
        }

        /// <summary>
        /// Builds a multi-line text of the level, the message, the properties in braces and the
        /// exception.
        /// </summary>
        public static string ToMessage(LogLevel level, string message, Exception ex, IDictionary<string, string> properties)
        {
            var builder = new StringBuilder();
            if (message != null)
                builder.AppendLine(level + ": " + message);
            else
                builder.AppendLine(level.ToString());

            if (properties != null && properties.Count > 0)
            {
                builder.AppendLine("{");
                foreach (var key in properties.Keys)
                {
                    builder.AppendLine("\t'" + key + "' : '" + properties[key] + "',");
                }
                builder.AppendLine("}");
            }

            if (ex != null)
                builder.AppendLine(Environment.NewLine + ex);

            var result = builder.ToString();
            // Drops the trailing newline left by the last AppendLine.
            if (result.EndsWith(Environment.NewLine))
                result = result.Substring(0, result.Length - Environment.NewLine.Length);
            return result;
        }

        /// <summary>
        /// Takes a list of keys and values and extracts the string representation of both to form a dictionary.
        /// </summary>
        /// <param name="keyValuePairs">The list of keys and values. Has to be of even count</param>
        /// <returns>The dictrionary which was constructed out of the list of keys and values.</returns>
        public static Dictionary<string, string> ToParameters(params object[] keyValuePairs)
        {
            // Null entries become the text "null", so a null key does not throw in Add.
            string[] parameters = new string[keyValuePairs.Length];
            for (int i = 0; i < keyValuePairs.Length; i++)
                parameters[i] = keyValuePairs[i]?.ToString() ?? "null";
            return ToParameters(parameters);
        }

        /// <summary>
        /// Takes a list of parameters and extracts them into a dictionary.
        /// </summary>
        /// <param name="keyValuePairs">The list of parameters. Has to be of even count.</param>
        /// <returns>The dictionary which was constructed out of the list of parameters.</returns>
        /// <exception cref="ArgumentException">The list of parameters has to contain an even number of items.</exception>
        public static Dictionary<string, string> ToParameters(params string[] keyValuePairs)
        {
            // An odd count means the last key has no value.
            if (keyValuePairs.Length % 2 != 0)
                throw new ArgumentException("Für einen Key wurde kein Value angegeben.", nameof(keyValuePairs));

            var parameters = new Dictionary<string, string>();

            for (int i = 0; i < keyValuePairs.Length; i += 2)
                parameters.Add(keyValuePairs[i], keyValuePairs[i + 1]);

            return parameters;
        }

        #region wrappers

        #region Exception

        /// <summary>
        /// These wrappers default lineNumber to 0, not UndefinedLineNumber, so a "0: " prefix
        /// appears when no line number is supplied.
        /// </summary>
        public void Debug(Exception ex, [CallerLineNumber] int lineNumber = 0) =>
            Debug(null, ex, null, lineNumber);

        public void Info(Exception ex, [CallerLineNumber] int lineNumber = 0) =>
            Info(null, ex, null, lineNumber);

        public void Warn(Exception ex, [CallerLineNumber] int lineNumber = 0) =>
            Warn(null, ex, null, lineNumber);

        public void Error(Exception ex, [CallerLineNumber] int lineNumber = 0) =>
            Error(null, ex, null, lineNumber);

        public void Fatal(Exception ex, [CallerLineNumber] int lineNumber = 0) =>
            Fatal(null, ex, null, lineNumber);

        #endregion

        #region string message

        /// <summary>
        /// A null message throws NullReferenceException here, before any level check.
        /// </summary>
        public void Debug(object message, [CallerLineNumber] int lineNumber = 0) =>
            Debug(message.ToString(), null, null, lineNumber);

        public void Info(object message, [CallerLineNumber] int lineNumber = 0) =>
            Info(message.ToString(), null, null, lineNumber);

        public void Warn(object message, [CallerLineNumber] int lineNumber = 0) =>
            Warn(message.ToString(), null, null, lineNumber);

        public void Error(object message, [CallerLineNumber] int lineNumber = 0) =>
            Error(message.ToString(), null, null, lineNumber);

        public void Fatal(object message, [CallerLineNumber] int lineNumber = 0) =>
            Fatal(message.ToString(), null, null, lineNumber);

        #endregion

        #region string message, exception

        #region params object[]

        /// <summary>
        /// Line numbers are not forwarded here, so the caller's line of this wrapper call is
        /// recorded.
        /// </summary>
        public void Debug(string message, Exception ex, params object[] keyValuePairs) =>
            Debug(message, ex, ToParameters(keyValuePairs));

        public void Info(string message, Exception ex, params object[] keyValuePairs) =>
            Info(message, ex, ToParameters(keyValuePairs));

        public void Warn(string message, Exception ex, params object[] keyValuePairs) =>
            Warn(message, ex, ToParameters(keyValuePairs));

        public void Error(string message, Exception ex, params object[] keyValuePairs) =>
            Error(message, ex, ToParameters(keyValuePairs));

        public void Fatal(string message, Exception ex, params object[] keyValuePairs) =>
            Fatal(message, ex, ToParameters(keyValuePairs));

        #endregion

        #region params string[]

        public void Debug(string message, Exception ex, params string[] keyValuePairs) =>
            Debug(message, ex, ToParameters(keyValuePairs));

        public void Info(string message, Exception ex, params string[] keyValuePairs) =>
            Info(message, ex, ToParameters(keyValuePairs));

        public void Warn(string message, Exception ex, params string[] keyValuePairs) =>
            Warn(message, ex, ToParameters(keyValuePairs));

        public void Error(string message, Exception ex, params string[] keyValuePairs) =>
            Error(message, ex, ToParameters(keyValuePairs));

        public void Fatal(string message, Exception ex, params string[] keyValuePairs) =>
            Fatal(message, ex, ToParameters(keyValuePairs));

        #endregion

        #endregion

        #region exception, params[]

        #region params string[]

        public void Debug(Exception ex, params string[] keyValuePairs) =>
            Debug(null, ex, ToParameters(keyValuePairs));

        public void Info(Exception ex, params string[] keyValuePairs) =>
            Info(null, ex, ToParameters(keyValuePairs));

        public void Warn(Exception ex, params string[] keyValuePairs) =>
            Warn(null, ex, ToParameters(keyValuePairs));

        public void Error(Exception ex, params string[] keyValuePairs) =>
            Error(null, ex, ToParameters(keyValuePairs));

        public void Fatal(Exception ex, params string[] keyValuePairs) =>
            Fatal(null, ex, ToParameters(keyValuePairs));

        #endregion

        #region params object[]

        public void Debug(Exception ex, params object[] keyValuePairs) =>
            Debug(null, ex, ToParameters(keyValuePairs));

        public void Info(Exception ex, params object[] keyValuePairs) =>
            Info(null, ex, ToParameters(keyValuePairs));

        public void Warn(Exception ex, params object[] keyValuePairs) =>
            Warn(null, ex, ToParameters(keyValuePairs));

        public void Error(Exception ex, params object[] keyValuePairs) =>
            Error(null, ex, ToParameters(keyValuePairs));

        public void Fatal(Exception ex, params object[] keyValuePairs) =>
            Fatal(null, ex, ToParameters(keyValuePairs));

        #endregion

        #endregion

        #endregion

        #endregion
    }
}
