/*
 * Checks that entries written through a Logger reach App Center's tracked events and errors and a
 * UDP network logger, and that entries below the level are dropped; it also checks that Trace
 * output is logged only while a TraceListenerLogger is alive. The first test swaps the global
 * StaticValues.Logger for a CombinedLogger and restores it in finally, so later tests in the
 * "LocalDB" collection keep their logger. Results are read from the shared static lists
 * TrackedEvents and TrackedErrors under a lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using AppToolsV3;
using AppToolsV3.Logging;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xunit;

namespace BrameLor.Tests.ToolkitApi
{
    [Collection("LocalDB")]
    public class LoggingTests
    {
        /// <summary>
        /// Keeps the tracked events whose "Event message" contains the text, copied with ToList
        /// inside the lock so the assertions can run on a snapshot after the lock is released.
        /// </summary>
        static List<(string name, IDictionary<string, string> properties)> Events(string text)
        {
            lock (Analytics.TrackedEvents)
                return Analytics.TrackedEvents.Where(e => e.properties["Event message"].Contains(text)).ToList();
        }

        [Fact]
        public void A_files_log_entries_reach_app_center_and_the_network_logger_above_the_level()
        {
            // NETWORKLOGGER_ADDRESS points the network logger at this machine.
            Environment.SetEnvironmentVariable("NETWORKLOGGER_ADDRESS", "127.0.0.1");
            using var udp = BrameLor.Tests.Debug.DebugModeTests.ListenToNetworkLogger();
            // With a 5000 ms timeout, Receive in the loop below throws if a datagram never comes,
            // so a missing entry fails the test instead of hanging it.
            udp.Client.ReceiveTimeout = 5000;
            var previous = StaticValues.Logger;
            StaticValues.Logger = new CombinedLogger(new AppCenterLogger(), new NetworkLogger());
            try
            {
                var logger = new Logger();
                // The trailing pair becomes an entry property, so "PLZ" is expected to arrive as
                // "80331" both in App Center and in the UDP text.
                logger.Warn("Ort nicht gefunden", null, "PLZ", "80331");
                logger.Error("Laden fehlgeschlagen", new InvalidOperationException("Server weg"));
                // Debug is expected to stay below the level, so the checks below require that this
                // text reaches neither App Center nor the network.
                logger.Debug("Unter der Schwelle");
            }
            finally
            {
                StaticValues.Logger = previous;
            }

            var warn = Assert.Single(Events("Ort nicht gefunden"));
            Assert.Equal("Warn", warn.name);
            Assert.StartsWith("[LoggingTests.cs]", warn.properties["Event message"]);
            Assert.Equal("80331", warn.properties["PLZ"]);
            // An entry that carries an exception goes to Crashes rather than Analytics, and its
            // level is carried in the "Log level" property.
            List<(Exception exception, IDictionary<string, string> properties)> errors;
            lock (Crashes.TrackedErrors)
                errors = Crashes.TrackedErrors.Where(e => e.exception.Message == "Server weg").ToList();
            Assert.Equal("Error", Assert.Single(errors).properties["Log level"]);
            Assert.Empty(Events("Unter der Schwelle"));

            var received = new StringBuilder();
            var from = new IPEndPoint(IPAddress.Any, 0);
            // Datagrams are appended one per line until both expected texts have been seen. Each
            // datagram is decoded as ASCII.
            while (!(received.ToString().Contains("Ort nicht gefunden") && received.ToString().Contains("Server weg")))
                received.AppendLine(Encoding.ASCII.GetString(udp.Receive(ref from)));
            Assert.Contains("Warn: [LoggingTests.cs]", received.ToString());
            Assert.Contains("'PLZ' : '80331'", received.ToString());
            Assert.DoesNotContain("Unter der Schwelle", received.ToString());
        }

        [Fact]
        public void Trace_output_is_logged_while_the_trace_listener_logger_lives()
        {
            // TrackLevel Debug is why the line written through Trace shows up as an event named
            // "Debug" below.
            var target = new AppCenterLogger { LogLevel = LogLevel.All, TrackLevel = LogLevel.Debug };

            // Disposing the logger at the end of this using removes it from Trace, so the line
            // written after the block must not be tracked.
            using (new TraceListenerLogger(target))
                Trace.WriteLine("Über Trace geschrieben");
            Trace.WriteLine("Nach dem Ende geschrieben");

            Assert.Equal("Debug", Assert.Single(Events("Über Trace geschrieben")).name);
            Assert.Empty(Events("Nach dem Ende geschrieben"));
        }
    }
}
