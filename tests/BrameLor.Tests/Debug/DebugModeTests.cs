using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace BrameLor.Tests.Debug
{
    public class DebugModeTests
    {
        /// <summary>The NetworkLogger's port; Phone points NETWORKLOGGER_ADDRESS at 127.0.0.1.</summary>
        static UdpClient ListenToNetworkLogger() => new UdpClient(new IPEndPoint(IPAddress.Loopback, 8080));

        static string ReceiveUntil(UdpClient udp, string text)
        {
            var received = new StringBuilder();
            var until = DateTime.UtcNow.AddSeconds(10);
            while (DateTime.UtcNow < until && !received.ToString().Contains(text))
            {
                var next = udp.ReceiveAsync();
                if (next.Wait(until - DateTime.UtcNow))
                    received.Append(Encoding.ASCII.GetString(next.Result.Buffer));
            }
            return received.ToString();
        }

        [Fact]
        public void SevenLogoTapsOpenTheDebugPageWhoseJsonSwitchSendsRequestJsonToTheNetworkLogger()
        {
            using var udp = ListenToNetworkLogger();
            using var phone = new Phone();
            phone.Show(2);
            var logo = phone.Find("logo_brameLor");
            for (var i = 0; i < 7; i++)
                phone.Do("tap " + logo);
            Assert.Contains("DebugPage", phone.Show());
            Assert.Contains("Seite ge?ffnet", ReceiveUntil(udp, "DebugPage"));

            phone.Tap("SwitchPrintRequestJson");
            phone.Do("tap " + phone.Find("IconButton"));
            phone.Show();
            phone.Do("tap " + (phone.Find("L O S  G E H T ' S") + 1));
            phone.Tap("BtnRight");
            phone.Tap("BtnRight");
            phone.Show();
            phone.Do("type " + phone.Find("Entry") + " 80331");

            Assert.Contains("GET ", ReceiveUntil(udp, "\"postcode\":\"80331\""));
        }
    }
}
