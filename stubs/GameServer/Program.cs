// Stand-in for the game's servers, as a console program: the SmartFox game server and the HTTP
// login/version/news service on 127.0.0.1. Settings (arguments, else environment variables):
//   --data DIR        GAMESERVER_DATA       data folder (default: the shipped data)
//   --port N          GAMESERVER_PORT       game server port (default 9933; 0 = a free port)
//   --http-port N     GAMESERVER_HTTP_PORT  HTTP port (default 8080; 0 = a free port)
// Commands on standard input: `push <extension> <json>` sends a server push to every client,
// `quit` stops. Each request that a client sends is printed, its command and params.
using System;
using System.Threading;
using Sfs2X.Protocol;

namespace GameServer
{
	static class Program
	{
		static void Main(string[] args)
		{
			StandIn standIn = new StandIn { Log = Console.Out };
			standIn.Start(Setting(args, "--data", "GAMESERVER_DATA", null),
				int.Parse(Setting(args, "--port", "GAMESERVER_PORT", "9933")),
				int.Parse(Setting(args, "--http-port", "GAMESERVER_HTTP_PORT", "8080")));
			Console.WriteLine("game server 127.0.0.1:" + standIn.GamePort + ", http://127.0.0.1:" + standIn.HttpPort + "/, data " + standIn.DataFolder);
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				string[] parts = line.Trim().Split(' ', 3);
				if (parts.Length == 3 && parts[0] == "push")
				{
					try
					{
						standIn.Push(parts[1], WireFormat.FromPlainJson(parts[2]));
					}
					catch (Exception e)
					{
						Console.WriteLine(e.Message);
					}
				}
				else if (line.Trim().Length > 0)
				{
					Console.WriteLine("commands: push <extension> <json> | quit");
				}
			}
			if (line == null)
			{
				Thread.Sleep(Timeout.Infinite);
			}
			standIn.Stop();
		}

		static string Setting(string[] args, string name, string variable, string fallback)
		{
			int i = Array.IndexOf(args, name);
			if (i >= 0 && i + 1 < args.Length)
			{
				return args[i + 1];
			}
			return Environment.GetEnvironmentVariable(variable) ?? fallback;
		}
	}
}
