using System.Net;
using System.Net.Sockets;
using System.Text;
using AppToolsV3;
using AppToolsV3.Logging;
using Xunit;

namespace BrameLor.Tests.Debug
{
    [Collection("LocalDB")]
    public class NetworkLoggerTests
    {
        [Fact]
        public void ForcedOfflineTheNetworkLoggerDropsTheEntry()
        {
            using var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 8080));
            var logger = new NetworkLogger { NetworkIpAddress = IPAddress.Loopback };
            try
            {
                StaticValues.IsForceOffline = true;
                logger.Info("offline");
                StaticValues.IsForceOffline = false;
                logger.Info("online");

                var next = udp.ReceiveAsync();
                Assert.True(next.Wait(5000));
                Assert.Contains("online", Encoding.ASCII.GetString(next.Result.Buffer));
            }
            finally
            {
                StaticValues.IsForceOffline = false;
            }
        }
    }
}
