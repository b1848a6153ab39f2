/*
 * Checks that a NetworkLogger aimed at loopback sends nothing while StaticValues.IsForceOffline is
 * set, and sends again once it is cleared.
 */
using System;
using System.Net;
using AppToolsV3;
using AppToolsV3.Logging;
using Xunit;

namespace BrameLor.Tests.Debug
{
    /// <summary>
    /// IsForceOffline is shared static state, so this test runs alone in the non-parallel LocalDB
    /// collection.
    /// </summary>
    [Collection("LocalDB")]
    public class NetworkLoggerTests
    {
        [Fact]
        public void ForcedOfflineTheNetworkLoggerDropsTheEntry()
        {
            // Phones in debug mode (other tests, other runs) log to the same port: the entries carry a mark of their own.
            using var udp = DebugModeTests.ListenToNetworkLogger();
            var logger = new NetworkLogger { NetworkIpAddress = IPAddress.Loopback };
            var mark = Guid.NewGuid().ToString("N");
            try
            {
                StaticValues.IsForceOffline = true;
                logger.Info("offline " + mark);
                StaticValues.IsForceOffline = false;
                logger.Info("online " + mark);

                // The online entry, logged second, tells the listener when to stop collecting.
                var received = DebugModeTests.ReceiveUntil(udp, "online " + mark);
                Assert.Contains("online " + mark, received);
                Assert.DoesNotContain("offline " + mark, received);
            }
            finally
            {
                // Reset even on failure, so later tests are not left offline.
                StaticValues.IsForceOffline = false;
            }
        }
    }
}
