// Stands in for the game server "CGServer_xiaomi": console entry, arguments `port` `version` (defaults 5055, "1.2.0").
using System;
using System.Threading;

namespace CGServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 5055;
			string version = args.Length > 1 ? args[1] : "1.2.0";
			GameServer server = new GameServer(port, version);
			server.Start();
			Console.WriteLine("CGServer_xiaomi on 127.0.0.1:" + server.Port + ", version " + version);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
