/*
 * Sends log calls that pass BaseLogger's level check on to App Center. Each of the five level
 * overrides funnels into TrackEvent, which applies a second threshold, TrackLevel. If an exception
 * is attached, TrackEvent reports it as an error through Crashes; otherwise it records an
 * analytics event named after the level.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;

namespace AppToolsV3.Logging
{
    public class AppCenterLogger : BaseLogger
    {
        #region Fields

        private static readonly Logger _logger = new Logger();

        protected override void DebugInternal(string message, Exception ex = null, IDictionary<string, string> properties = null) =>
            TrackEvent(LogLevel.Debug, message, ex, properties);

        protected override void ErrorInternal(string message, Exception ex = null, IDictionary<string, string> properties = null) =>
            TrackEvent(LogLevel.Error, message, ex, properties);

        protected override void FatalInternal(string message, Exception ex = null, IDictionary<string, string> properties = null) =>
            TrackEvent(LogLevel.Fatal, message, ex, properties);

        protected override void InfoInternal(string message, Exception ex = null, IDictionary<string, string> properties = null) =>
            TrackEvent(LogLevel.Info, message, ex, properties);

        protected override void WarnInternal(string message, Exception ex = null, IDictionary<string, string> properties = null) =>
            TrackEvent(LogLevel.Warn, message, ex, properties);

        private const bool _logSendErrorReports = false;

        #endregion

        /// <summary>
        /// Definiert die LogLevels, bei welchen an AppCenter gesendet wird.
        /// </summary>
        public LogLevel TrackLevel { get; set; } = LogLevel.Info;

        /// <summary>
        /// This runs after BaseLogger has already filtered on LogLevel, so an entry is sent only if
        /// it passes both thresholds. For example, with LogLevel Debug and TrackLevel Info, a Debug
        /// call gets past the base check, reaches here and is dropped.
        /// </summary>
        private void TrackEvent(LogLevel level, string message, Exception ex, IDictionary<string, string> properties)
        {
            if (level < TrackLevel)
                return;

            Dictionary<string, string> newProperties;
            // The caller's properties are copied into a new dictionary, so the keys added below
            // never change the caller's instance.
            if (properties != null)
                newProperties = new Dictionary<string, string>(properties);
            else
                newProperties = new Dictionary<string, string>();

            // Add throws if the caller's properties already contain this key.
            newProperties.Add("Event message", message);

            if (ex != null)
            {
                newProperties.Add("Log level", level.ToString());
                Crashes.TrackError(ex, newProperties);
            }
            else
                Analytics.TrackEvent(level.ToString(), newProperties);
        }
    }
}
