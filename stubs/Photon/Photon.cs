// Stands in for the Exit Games Photon .NET client (PhotonPeer and its types), over plain UDP on the caller's thread.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace ExitGames.Client.Photon
{
	public enum ConnectionProtocol
	{
		Udp,
		Tcp,
	}

	public enum DebugLevel
	{
		OFF,
		ERROR,
		WARNING,
		INFO,
		ALL,
	}

	public enum StatusCode
	{
		Connect,
		Disconnect,
	}

	public class EventData
	{
	}

	public class OperationResponse
	{
		public byte OperationCode;
		public short ReturnCode;
		public Dictionary<byte, object> Parameters;
	}

	public interface IPhotonPeerListener
	{
		void DebugReturn(DebugLevel level, string message);
		void OnOperationResponse(OperationResponse operationResponse);
		void OnStatusChanged(StatusCode statusCode);
		void OnEvent(EventData eventData);
	}

	public class PhotonPeer
	{
		private readonly IPhotonPeerListener m_listener;
		private Socket m_socket;          // null while disconnected
		private IPEndPoint m_server;
		private bool m_connected;         // the server answered the connect datagram
		private readonly byte[] m_buffer = new byte[65536];

		public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocol)
		{
			if (protocol != ConnectionProtocol.Udp)
			{
				throw new NotSupportedException("the Photon stand-in speaks UDP only");
			}
			m_listener = listener;
		}

		// Sends a connect datagram to "host:port"; Service() reports StatusCode.Connect when the server answers.
		// Called again while connecting it sends the datagram again; while connected it does nothing.
		public void Connect(string serverAddress, string appName)
		{
			if (m_connected)
			{
				return;
			}
			if (m_socket == null)
			{
				int colon = serverAddress.LastIndexOf(':');
				string host = serverAddress.Substring(0, colon);
				int port = int.Parse(serverAddress.Substring(colon + 1));
				try
				{
					m_server = new IPEndPoint(Resolve(host), port);
				}
				catch (SocketException e)
				{
					m_listener.DebugReturn(DebugLevel.ERROR, "cannot resolve " + host + ": " + e.Message);
					return;
				}
				// unconnected socket: a server that is down only means no answer, no ICMP error on later calls
				m_socket = new Socket(m_server.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
			}
			UdpMessage m = new UdpMessage { Kind = UdpMessage.Connect };
			m.Parameters[0] = appName;
			Send(m);   // no answer yet when the server is down: PhotonGame calls Connect again
		}

		public void Service()
		{
			while (m_socket != null && m_socket.Available > 0)
			{
				EndPoint from = new IPEndPoint(m_server.AddressFamily == AddressFamily.InterNetwork ? IPAddress.Any : IPAddress.IPv6Any, 0);
				int n = m_socket.ReceiveFrom(m_buffer, ref from);
				if (!from.Equals(m_server))
				{
					continue;
				}
				UdpMessage m = UdpMessage.Decode(m_buffer, n);
				if (m.Kind == UdpMessage.Connected && !m_connected)
				{
					m_connected = true;
					m_listener.OnStatusChanged(StatusCode.Connect);
				}
				else if (m.Kind == UdpMessage.Response && m_connected)
				{
					m_listener.OnOperationResponse(new OperationResponse
					{
						OperationCode = m.Code,
						ReturnCode = m.ReturnCode,
						Parameters = m.Parameters,
					});
				}
			}
		}

		// Sends the operation; false when not connected. Every datagram is sent once, reliable or not.
		public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
		{
			if (!m_connected)
			{
				return false;
			}
			UdpMessage m = new UdpMessage { Kind = UdpMessage.Operation, Code = customOpCode };
			if (customOpParameters != null)
			{
				m.Parameters = customOpParameters;
			}
			return Send(m);
		}

		// Tells the server, closes the socket and reports StatusCode.Disconnect at once.
		public void Disconnect()
		{
			if (m_socket == null)
			{
				return;
			}
			if (m_connected)
			{
				Send(new UdpMessage { Kind = UdpMessage.Disconnect });
			}
			m_socket.Close();
			m_socket = null;
			m_connected = false;
			m_listener.OnStatusChanged(StatusCode.Disconnect);
		}

		private bool Send(UdpMessage m)
		{
			try
			{
				m_socket.SendTo(m.Encode(), m_server);
				return true;
			}
			catch (SocketException e)
			{
				m_listener.DebugReturn(DebugLevel.ERROR, "send to " + m_server + ": " + e.Message);
				return false;
			}
		}

		private static IPAddress Resolve(string host)
		{
			IPAddress address;
			if (IPAddress.TryParse(host, out address))
			{
				return address;
			}
			IPAddress[] all = Dns.GetHostAddresses(host);
			foreach (IPAddress a in all)
			{
				if (a.AddressFamily == AddressFamily.InterNetwork)
				{
					return a;
				}
			}
			return all[0];
		}
	}
}
