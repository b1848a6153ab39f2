/*
 * Sends each log entry, formatted by ToMessage, as ASCII over UDP to port 8080. The target is the
 * broadcast address, or the address from the NETWORKLOGGER_ADDRESS environment variable. All five
 * level overrides funnel into WriteMessage. Sending runs on a background task so logging does not
 * wait on the network. Messages over 1024 bytes go out in chunks 20 ms apart, and send failures go
 * to ErrorLog rather than being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using AppToolsV3.Helpers;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Services;

namespace AppToolsV3.Logging
{
	public sealed class NetworkLogger : BaseLogger
	{
		private const int _maxPackageLength = 1024;


		public BaseLogger ErrorLog { get; set; } = new DebugConsoleLogger();
		/// <summary>
		/// If the variable holds text that cannot be parsed, IPAddress.Parse throws while the
		/// logger is being constructed.
		/// </summary>
		public IPAddress NetworkIpAddress { get; set; } = Environment.GetEnvironmentVariable("NETWORKLOGGER_ADDRESS") is string address ? IPAddress.Parse(address) : IPAddress.Broadcast;


		protected override void DebugInternal(string message, Exception ex = null, IDictionary<string, string> properties = null)
		{
			WriteMessage(LogLevel.Debug, message, ex, properties);
		}

		protected override void InfoInternal(string message, Exception ex = null, IDictionary<string, string> properties = null)
		{
			WriteMessage(LogLevel.Info, message, ex, properties);
		}

		protected override void WarnInternal(string message, Exception ex = null, IDictionary<string, string> properties = null)
		{
			WriteMessage(LogLevel.Warn, message, ex, properties);
		}

		protected override void ErrorInternal(string message, Exception ex = null, IDictionary<string, string> properties = null)
		{
			WriteMessage(LogLevel.Error, message, ex, properties);
		}

		protected override void FatalInternal(string message, Exception ex = null, IDictionary<string, string> properties = null)
		{
			WriteMessage(LogLevel.Fatal, message, ex, properties);
		}

		private void WriteMessage(LogLevel level, string message, Exception ex, IDictionary<string, string> properties)
		{
			WriteNetwork(ToMessage(level, message, ex, properties));
		}

		private void WriteNetwork(string message)
		{
			// Setting NetworkIpAddress to null turns network output off. While the connection
			// state is not Online, entries are dropped, not queued.
			if (NetworkIpAddress == null)
				return;
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
				return;
			Task.Run(async () =>
			{
				try
				{
					// ASCII encoding replaces non-ASCII characters, such as umlauts, with '?'.
					var bytes = System.Text.Encoding.ASCII.GetBytes(message);
					// IPAddress does not overload ==, so only the IPAddress.Broadcast instance
					// itself takes this path. An equal address parsed from the variable uses
					// UdpClient instead.
					if (NetworkIpAddress == IPAddress.Broadcast)
					{
						if (bytes.Length <= _maxPackageLength)
						{
							NetworkHelper.SendBroadcast(bytes, 8080);
							return;
						}

						// Longer messages are sent as the parts Split produces for the 1024-byte
						// limit, with a 20 ms pause after each part.
						foreach (var part in bytes.Split(_maxPackageLength))
						{
							NetworkHelper.SendBroadcast(part, 8080);
							await Task.Delay(20).ConfigureAwait(false);
						}

						return;
					}

					// Connect sets the default remote endpoint, so Send needs no address and the
					// one client serves every chunk.
					using (var sender = new UdpClient())
					{
						sender.Connect(NetworkIpAddress, 8080);
						if (bytes.Length <= _maxPackageLength)
						{
							sender.Send(bytes, bytes.Length);
							return;
						}

						foreach (var part in bytes.Split(_maxPackageLength))
						{
							sender.Send(part, part.Length);
							await Task.Delay(20).ConfigureAwait(false);
						}
					}
				}
				catch (Exception ex)
				{
					ErrorLog?.Error(ex);
				}
			}).ConfigureAwait(false);
		}
	}
}
