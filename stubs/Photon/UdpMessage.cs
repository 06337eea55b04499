// Stands in for the Exit Games Photon wire protocol: one UDP datagram per message, shared by the client stand-in and CGServer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ExitGames.Client.Photon
{
	// Layout (little endian): kind u8, code u8, returnCode i16, count u16, then per parameter:
	// key u8, tag u8 ('i' int32, 'l' int64, 's' string: BinaryWriter length-prefixed UTF-8), value.
	public class UdpMessage
	{
		public const byte Connect = 1;     // client → server, {0: app name}
		public const byte Connected = 2;   // server → client, answer to Connect
		public const byte Operation = 3;   // client → server, Code = operation code
		public const byte Response = 4;    // server → client, Code = operation code, ReturnCode
		public const byte Disconnect = 5;  // client → server

		public byte Kind;
		public byte Code;
		public short ReturnCode;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

		public byte[] Encode()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms, Encoding.UTF8);
			w.Write(Kind);
			w.Write(Code);
			w.Write(ReturnCode);
			Dictionary<byte, object> p = Parameters ?? new Dictionary<byte, object>();
			w.Write((ushort) p.Count);
			foreach (KeyValuePair<byte, object> kv in p)
			{
				w.Write(kv.Key);
				if (kv.Value is int)
				{
					w.Write((byte) 'i');
					w.Write((int) kv.Value);
				}
				else if (kv.Value is long)
				{
					w.Write((byte) 'l');
					w.Write((long) kv.Value);
				}
				else if (kv.Value is string)
				{
					w.Write((byte) 's');
					w.Write((string) kv.Value);
				}
				else
				{
					throw new ArgumentException("parameter " + kv.Key + ": only int, long and string values are sent, not " +
						(kv.Value == null ? "null" : kv.Value.GetType().Name));
				}
			}
			w.Flush();
			return ms.ToArray();
		}

		public static UdpMessage Decode(byte[] data, int length)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(data, 0, length), Encoding.UTF8);
			UdpMessage m = new UdpMessage();
			m.Kind = r.ReadByte();
			m.Code = r.ReadByte();
			m.ReturnCode = r.ReadInt16();
			int count = r.ReadUInt16();
			for (int i = 0; i < count; i++)
			{
				byte key = r.ReadByte();
				byte tag = r.ReadByte();
				switch (tag)
				{
					case (byte) 'i':
						m.Parameters[key] = r.ReadInt32();
						break;
					case (byte) 'l':
						m.Parameters[key] = r.ReadInt64();
						break;
					case (byte) 's':
						m.Parameters[key] = r.ReadString();
						break;
					default:
						throw new InvalidDataException("parameter " + key + ": unknown value tag " + tag);
				}
			}
			if (r.BaseStream.Position != length)
			{
				throw new InvalidDataException("bytes left after the parameters");
			}
			return m;
		}
	}
}
