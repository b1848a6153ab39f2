/*
 * A logger whose level accepts every message but whose five handlers are empty, so calls pass
 * BaseLogger's level check and are then discarded.
 */
using System;
using System.Collections.Generic;

namespace AppToolsV3.Logging
{
    public class DebugConsoleLogger : BaseLogger
    {
        public DebugConsoleLogger()
        {
            // LogLevel.All is stored directly, so this logger never falls back to
            // Logger.DefaultLogLevel, which applies only while the stored level is
            // LogLevel.Default.
            LogLevel = LogLevel.All;
        }

        protected override void DebugInternal(string message, Exception ex, IDictionary<string, string> properties)
        {
        }

        protected override void ErrorInternal(string message, Exception ex, IDictionary<string, string> properties)
        {
        }

        protected override void FatalInternal(string message, Exception ex, IDictionary<string, string> properties)
        {
        }

        protected override void InfoInternal(string message, Exception ex, IDictionary<string, string> properties)
        {
        }

        protected override void WarnInternal(string message, Exception ex, IDictionary<string, string> properties)
        {
        }
    }
}
