/*
 * Fans each log call out to a list of child loggers, calling them in list order. The combined
 * logger's own LogLevel is checked first in BaseLogger, and each child then checks its own level
 * again. An entry reaches a child only when both levels allow it.
 */
using System.Collections.Generic;
using System.Linq;

namespace AppToolsV3.Logging
{
    public class CombinedLogger : BaseLogger
    {
        /// <summary>
        /// Starts with no children, so calls are accepted and discarded until loggers are added to
        /// Logs.
        /// </summary>
        public CombinedLogger() : this(new List<BaseLogger>())
        { }

        /// <summary>
        /// The array is copied into a new list. The List overload keeps the caller's list instead,
        /// so later changes to that list are seen by this logger.
        /// </summary>
        public CombinedLogger(params BaseLogger[] loggers)
        {
            Logs = loggers.ToList();
        }

        public CombinedLogger(List<BaseLogger> loggers)
        {
            Logs = loggers;
        }

        public List<BaseLogger> Logs { get; set; }

        protected override void DebugInternal(string message, System.Exception ex, IDictionary<string, string> properties)
        {
            // Every child gets the message with the caller's line prefix already in it, so no
            // second prefix is added.
            foreach (var log in Logs)
                log.Debug(message, ex, properties, UndefinedLineNumber);
        }

        protected override void ErrorInternal(string message, System.Exception ex, IDictionary<string, string> properties)
        {
            foreach (var log in Logs)
                log.Error(message, ex, properties, UndefinedLineNumber);
        }

        protected override void FatalInternal(string message, System.Exception ex, IDictionary<string, string> properties)
        {
            foreach (var log in Logs)
                log.Fatal(message, ex, properties, UndefinedLineNumber);
        }

        protected override void InfoInternal(string message, System.Exception ex, IDictionary<string, string> properties)
        {
            foreach (var log in Logs)
                log.Info(message, ex, properties, UndefinedLineNumber);
        }

        protected override void WarnInternal(string message, System.Exception ex, IDictionary<string, string> properties)
        {
            foreach (var log in Logs)
                log.Warn(message, ex, properties, UndefinedLineNumber);
        }
    }
}
