/*
 * Sends a byte array as one UDP datagram over IPv4 from a new socket that is closed after the
 * send. Broadcast is enabled on every such socket, so SendBroadcast only needs to target
 * 255.255.255.255.
 */
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace AppToolsV3.Helpers
{
	public static class NetworkHelper
    {
        public static void SendBroadcast(byte[] data, int port)
        {
            SendWithSocket(data, IPAddress.Broadcast, port);
        }

        public static void SendWithSocket(byte[] data, IPAddress ip, int port)
        {
	        using (var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
	        {
		        var endPoint = new IPEndPoint(ip, port);
		        s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
		        s.SendTo(data, endPoint);
	        }
        }
    }
}
