using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace AppToolsV3.Logging
{
    /// <summary>
    /// Named per-source logger that tags each message with its file name and forwards it to
    /// StaticValues.Logger.
    /// </summary>
    public class Logger : BaseLogger
    {
        public static LogLevel DefaultLogLevel
        {
            get { return _defaultLogLevel; }
            set
            {
                // Default is rejected because it would make the fallback in BaseLogger.LogLevel
                // point at itself.
                if (value == LogLevel.Default)
                    throw new ArgumentException($"The value of {nameof(DefaultLogLevel)} may not be {LogLevel.Default}.", nameof(value));

                _defaultLogLevel = value;
            }
        }

        /// <summary>
        /// Erzeugt einen neuen Logger.
        /// </summary>
        /// <param name="loggerName">Der Dateiname des Loggers OHNE Pfadangabe!!!
        /// Hier sollte der Dateiname angegeben werden was aber durch den Attribute <see cref="CallerFilePathAttribute"/> automatisch funktioniert.</param>
        public Logger([CallerFilePath] string loggerName = null)
        {
            // A null path throws here; CallerFilePath fills it in only when the argument is left
            // out.
            LoggerName = ExtractName(loggerName);
            // Lets everything through to StaticValues.Logger, which does the real filtering.
            LogLevel = LogLevel.All;
        }

        /// <summary>
        /// Extracts the file name out of a file path.
        /// </summary>
        /// <param name="loggerName">The file path which contains the file name.</param>
        /// <returns>The file name without file path.</returns>
        private string ExtractName(string loggerName)
        {
            // The forward slash is checked first, so a path with both separators is cut at its
            // last '/'; for example "src/Views\Page.cs" yields "Views\Page.cs".
            if (loggerName.Contains(@"/"))
            {
                var position = loggerName.LastIndexOf('/');
                return loggerName.Substring(position + 1);
            }

            if (loggerName.Contains(@"\"))
            {
                var position = loggerName.LastIndexOf('\\');
                return loggerName.Substring(position + 1);
            }

            // loggerName has no directory information
            return loggerName;
        }

        public string LoggerName { get; }

        protected override void DebugInternal(string message, Exception ex, IDictionary<string, string> properties) =>
            StaticValues.Logger.Debug($"[{LoggerName}] " + message, ex, properties, UndefinedLineNumber);

        protected override void InfoInternal(string message, Exception ex, IDictionary<string, string> properties) =>
            StaticValues.Logger.Info($"[{LoggerName}] " + message, ex, properties, UndefinedLineNumber);

        protected override void WarnInternal(string message, Exception ex, IDictionary<string, string> properties) =>
            StaticValues.Logger.Warn($"[{LoggerName}] " + message, ex, properties, UndefinedLineNumber);

        protected override void ErrorInternal(string message, Exception ex, IDictionary<string, string> properties) =>
            StaticValues.Logger.Error($"[{LoggerName}] " + message, ex, properties, UndefinedLineNumber);

        protected override void FatalInternal(string message, Exception ex, IDictionary<string, string> properties) =>
            StaticValues.Logger.Fatal($"[{LoggerName}] " + message, ex, properties, UndefinedLineNumber);

        /// <summary>
        /// Info is used by every logger whose level is still Default.
        /// </summary>
        private static LogLevel _defaultLogLevel = LogLevel.Info;
    }
}
