// Stands in for the game server "CGServer_xiaomi": roles in memory, answers every CGOpCode with the keys PhotonGame reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CGProtocol;
using ExitGames.Client.Photon;

namespace CGServer
{
	// 角色数据
	public class Role
	{
		public int Id;
		public string Device;
		public int SP = 100;
		public int SPCountdown;
		public int Items = 3;
		public int UsedHelp;
		public int HaveReminded;
		public int FirstWheel = 1;
		public long OfflineTime;
		public int[] Best = new int[70];      // slot = roleDataLocate + stage, -1 = locked
		public int[] Unlocks = new int[7];    // category unlocks 0/1 (keys 70–76)
	}

	public class GameServer
	{
		public readonly Dictionary<int, Role> Roles = new Dictionary<int, Role>();
		public int TongjiRenshu;
		public int TongjiTili;
		public int TongjiDaoju;

		private readonly string m_version;
		private readonly Dictionary<int, int> m_itemNum = new Dictionary<int, int>();   // Item_Config: ID → ItemNum
		private readonly Dictionary<string, int> m_paidBills = new Dictionary<string, int>();   // bill → item id
		private readonly object m_lock = new object();
		private Socket m_socket;
		private Thread m_thread;

		// port 0 picks a free port (see Port after Start). itemConfigPath null: Resources/CSVConfigs/Item_Config.csv
		// beside the program; a missing file means no item is known.
		public GameServer(int port, string version, string itemConfigPath = null)
		{
			Port = port;
			m_version = version;
			string path = itemConfigPath ?? Path.Combine(AppContext.BaseDirectory, "Resources", "CSVConfigs", "Item_Config.csv");
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path).Skip(1))
				{
					if (line.Trim().Length == 0)
					{
						continue;
					}
					string[] cols = line.Split(',');
					m_itemNum[int.Parse(cols[0])] = int.Parse(cols[1]);
				}
			}
		}

		public int Port { get; private set; }

		// Binds 127.0.0.1:Port and answers on a background thread until Stop.
		public void Start()
		{
			m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			m_socket.Bind(new IPEndPoint(IPAddress.Loopback, Port));
			Port = ((IPEndPoint) m_socket.LocalEndPoint).Port;
			m_thread = new Thread(Loop) { IsBackground = true, Name = "CGServer" };
			m_thread.Start();
		}

		public void Stop()
		{
			m_socket.Close();
			m_thread.Join();
		}

		// Tests only: the payment service stand-in now knows this bill as paid for itemId (consumed by one purchase).
		public void MarkPaid(string bill, int itemId)
		{
			lock (m_lock)
			{
				m_paidBills[bill] = itemId;
			}
		}

		private void Loop()
		{
			byte[] buffer = new byte[65536];
			while (true)
			{
				EndPoint from = new IPEndPoint(IPAddress.Any, 0);
				int n;
				try
				{
					n = m_socket.ReceiveFrom(buffer, ref from);
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				catch (SocketException e)
				{
					if (e.SocketErrorCode == SocketError.ConnectionReset)
					{
						continue;   // a client that went away
					}
					return;   // closed by Stop
				}
				UdpMessage answer;
				try
				{
					lock (m_lock)
					{
						answer = Handle(UdpMessage.Decode(buffer, n), from);
					}
				}
				catch (Exception e)
				{
					Console.WriteLine(from + " bad datagram: " + e.Message);
					continue;
				}
				if (answer != null)
				{
					m_socket.SendTo(answer.Encode(), from);
				}
			}
		}

		private UdpMessage Handle(UdpMessage m, EndPoint from)
		{
			switch (m.Kind)
			{
				case UdpMessage.Connect:
					Console.WriteLine(from + " connect " + m.Parameters[0]);
					return new UdpMessage { Kind = UdpMessage.Connected };
				case UdpMessage.Disconnect:
					Console.WriteLine(from + " disconnect");
					return null;
				case UdpMessage.Operation:
					UdpMessage r = new UdpMessage { Kind = UdpMessage.Response, Code = m.Code };
					try
					{
						r.ReturnCode = Operation((CGOpCode) m.Code, m.Parameters, r.Parameters);
					}
					catch (Exception e) when (e is KeyNotFoundException || e is InvalidCastException)
					{
						r.ReturnCode = 1;
						r.Parameters.Clear();
					}
					Console.WriteLine(from + " " + (CGOpCode) m.Code + " {" +
						string.Join(", ", m.Parameters.Select(kv => kv.Key + "=" + kv.Value)) + "} -> " + r.ReturnCode);
					return r;
			}
			return null;
		}

		// Returns the ReturnCode, fills the answer's parameters.
		private short Operation(CGOpCode code, Dictionary<byte, object> p, Dictionary<byte, object> a)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			if (code == CGOpCode.opc_Login)
			{
				if ((string) p[20] != m_version)
				{
					return 2;
				}
				string device = (string) p[0];
				Role role = Roles.Values.FirstOrDefault(x => x.Device == device);
				if (role == null)
				{
					role = NewRole(Roles.Count + 1, device, now);
					Roles[role.Id] = role;
				}
				a[7] = role.Id;
				return 0;
			}

			Role my;
			if (!Roles.TryGetValue((int) p[code == CGOpCode.opc_SaveRoledata ? (byte) 83 : (byte) 7], out my))
			{
				return 1;
			}
			switch (code)
			{
				case CGOpCode.opc_ReadMyRoleData0:
					a[23] = my.SP;
					a[27] = my.SPCountdown;
					a[15] = my.Items;
					a[29] = my.UsedHelp;
					a[30] = my.HaveReminded;
					a[31] = my.FirstWheel;
					return 0;
				case CGOpCode.opc_ReadMyRoleData1:
					for (int i = 0; i < 70; i++)
					{
						a[(byte) i] = my.Best[i];
					}
					for (int i = 0; i < 7; i++)
					{
						a[(byte) (70 + i)] = my.Unlocks[i];
					}
					return 0;
				case CGOpCode.opc_getRoleSP:
					a[21] = now;
					a[22] = my.OfflineTime;
					return 0;
				case CGOpCode.opc_ChangeRoleSP:
					my.SP = Math.Max(0, my.SP + (int) p[32]);
					a[77] = my.SP;
					return 0;
				case CGOpCode.opc_ChangeRoleItem:
					my.Items = Math.Max(0, my.Items + (int) p[33]);
					my.UsedHelp = (int) p[29];
					return 0;
				case CGOpCode.opc_changeRoleItem:
					return Pay(my, new[] { (string) p[18] }, a);
				case CGOpCode.opc_SendBills:
					return Pay(my, ((string) p[17]).Split(','), a);
				case CGOpCode.opc_SaveRoledata:
					for (int i = 0; i < 70; i++)
					{
						my.Best[i] = (int) p[(byte) i];
					}
					return 0;
				case CGOpCode.opc_ModifyRoleData:
				{
					int slot = (int) p[35];
					if (slot < 0 || slot >= 70)
					{
						return 1;
					}
					my.Best[slot] = (int) p[34];
					return 0;
				}
				case CGOpCode.opc_UnlockTixing:
				{
					int key = (int) p[36];
					if (key < 70 || key > 76)
					{
						return 1;
					}
					my.Unlocks[key - 70] = 1;
					return 0;
				}
				case CGOpCode.opc_refreshOfflineTime:
				case CGOpCode.opc_QuitGame:
					my.OfflineTime = now;
					return 0;
				case CGOpCode.opc_TongjiRenshu:
					TongjiRenshu++;
					return 0;
				case CGOpCode.opc_TongjiTili:
					TongjiTili++;
					return 0;
				case CGOpCode.opc_TongjiDaoju:
					TongjiDaoju++;
					return 0;
			}
			return 1;
		}

		// 支付: the first paid bill gives its item and Item_Config's ItemNum (hint items 100–102 and SP 200–202 are also
		// added to the role); no paid bill → 1.
		private short Pay(Role my, string[] bills, Dictionary<byte, object> a)
		{
			foreach (string bill in bills)
			{
				int itemId;
				if (m_paidBills.TryGetValue(bill, out itemId) && m_itemNum.ContainsKey(itemId))
				{
					m_paidBills.Remove(bill);
					if (itemId / 100 == 1)
					{
						my.Items += m_itemNum[itemId];
					}
					else if (itemId / 100 == 2)
					{
						my.SP += m_itemNum[itemId];
					}
					a[14] = itemId;
					a[15] = m_itemNum[itemId];
					return 0;
				}
			}
			return 1;
		}

		private static Role NewRole(int id, string device, long now)
		{
			Role role = new Role { Id = id, Device = device, OfflineTime = now };
			for (int i = 0; i < 70; i++)
			{
				role.Best[i] = i % 10 == 0 ? 0 : -1;
			}
			role.Unlocks[0] = 1;
			return role;
		}
	}
}
