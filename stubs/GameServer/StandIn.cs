// Stand-in for the game's servers: the SmartFox game server (this file, TCP, our own wire form from
// Sfs2X.Protocol.WireFormat) and the HTTP login/version/news service (StandIn.Http.cs), on
// 127.0.0.1. It keeps none of the game's rules: each answer comes from the data folder, so a run or
// a test decides the data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol;

namespace GameServer
{
	public partial class StandIn
	{
		readonly List<string> requests = new List<string>();
		readonly List<StreamWriter> clients = new List<StreamWriter>();
		TcpListener listener;
		readonly Dictionary<string, JsonObject> players = new Dictionary<string, JsonObject>();

		/// <summary>Where each request is printed, its command and params (none: not printed).</summary>
		public TextWriter Log;

		/// <summary>The data folder shipped with the program (stubs/GameServer/data, copied to the output).</summary>
		public static string DefaultDataFolder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "GameServerData"); }
		}

		public string DataFolder { get; private set; }
		public int GamePort { get; private set; }
		public int HttpPort { get; private set; }

		/// <summary>The commands received ("Module.action", or the extension name for other
		/// extensions such as "chatRequest"), in order; "udp" keep-alives are left out.</summary>
		public string[] Requests
		{
			get { lock (requests) return requests.ToArray(); }
		}

		/// <summary>Starts both servers on 127.0.0.1; a port of 0 takes a free one. A null data
		/// folder is DefaultDataFolder.</summary>
		public void Start(string dataFolder, int gamePort = 0, int httpPort = 0)
		{
			DataFolder = dataFolder ?? DefaultDataFolder;
			listener = new TcpListener(IPAddress.Loopback, gamePort);
			listener.Start();
			GamePort = ((IPEndPoint)listener.LocalEndpoint).Port;
			StartHttp(httpPort);
			Run(Accept);
		}

		public void Stop()
		{
			listener.Stop();
			http.Close();
			lock (clients)
			{
				foreach (StreamWriter client in clients) client.BaseStream.Close();
			}
		}

		/// <summary>Sends a server push to every connected client on the given extension
		/// ("chatRequest", "notifyRequest", ...).</summary>
		public void Push(string extension, SFSObject message)
		{
			lock (clients)
			{
				foreach (StreamWriter client in clients) Send(client, Response(extension, message));
			}
		}

		static void Run(ThreadStart work)
		{
			new Thread(work) { IsBackground = true }.Start();
		}

		void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					Run(() => Serve(client));
				}
			}
			catch (SocketException)
			{
				// Stopped.
			}
		}

		void Serve(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
			lock (clients) clients.Add(writer);
			try
			{
				StreamReader reader = new StreamReader(stream, Encoding.UTF8);
				string line, account = null;
				while ((line = reader.ReadLine()) != null)
				{
					Answer(writer, WireFormat.Read(line), ref account);
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException)) Console.Error.WriteLine(e);
			}
			lock (clients) clients.Remove(writer);
			client.Close();
		}

		/// <summary>Answers a message of the client logged in as account (set by its login).</summary>
		void Answer(StreamWriter client, SFSObject message, ref string account)
		{
			SFSObject answer = new SFSObject();
			switch (message.GetUtfString("t"))
			{
				case "login":
					string zone = message.GetUtfString("zone");
					if (!Zones().Contains(zone))
					{
						answer.PutUtfString("t", "loginError");
						answer.PutUtfString("errorMessage", "Zone " + zone + " does not exist");
						break;
					}
					account = message.GetUtfString("user");
					SFSObject data = Read(AccountFile("login", account));
					data.PutUtfString("userAccount", account);
					answer.PutUtfString("t", "login");
					answer.PutUtfString("user", message.GetUtfString("user"));
					answer.PutSFSObject("data", data);
					break;
				case "udpInit":
					answer.PutUtfString("t", "udpInit");
					answer.PutBool("success", true);
					break;
				case "extension":
					string extension = message.GetUtfString("cmd");
					if (extension == "udp") return;
					if (extension != "commandRequest")
					{
						Record(extension);
						Log?.WriteLine("> " + extension + " " + WireFormat.ToPlainJson(message.GetSFSObject("params")));
						return;
					}
					string cmd = message.GetSFSObject("params").GetUtfString("cmd");
					ISFSObject args = message.GetSFSObject("params").GetSFSObject("params");
					Record(cmd);
					Log?.WriteLine("> " + cmd + (args == null ? string.Empty : " " + WireFormat.ToPlainJson(args)));
					answer = Response(extension, Reply(cmd, args, Player(account)));
					break;
				default:
					return;
			}
			Send(client, answer);
		}

		void Record(string name)
		{
			lock (requests) requests.Add(name);
		}

		/// <summary>The data file of that name for an account: &lt;name&gt;.&lt;account&gt;.json where there is
		/// one, else &lt;name&gt;.json.</summary>
		string AccountFile(string name, string account)
		{
			string own = name + "." + account + ".json";
			return File.Exists(Path.Combine(DataFolder, own)) ? own : name + ".json";
		}

		/// <summary>An account's player record, from its data file when first asked for, then kept.</summary>
		JsonObject Player(string account)
		{
			lock (players)
			{
				JsonObject player;
				if (!players.TryGetValue(account ?? string.Empty, out player))
				{
					player = JsonNode.Parse(File.ReadAllText(Path.Combine(DataFolder, AccountFile("player", account)))).AsObject();
					players[account ?? string.Empty] = player;
				}
				return player;
			}
		}

		/// <summary>The reply to a command: result from replies/&lt;cmd&gt;.json (empty when there is none),
		/// or from replies/&lt;cmd&gt;.&lt;key&gt;=&lt;value&gt;.json where the request has that param, else where
		/// the player record has that value (what an earlier reply's update put there); update, the
		/// player record. A responseMsg or responseMsgType at the top of the reply file also goes
		/// into the envelope, for an error answer; its update object's keys go into the player record,
		/// which later replies keep.</summary>
		SFSObject Reply(string cmd, ISFSObject args, JsonObject player)
		{
			long start = Environment.TickCount64;
			string file = Path.Combine("replies", cmd + ".json");
			JsonObject request = args != null ? JsonNode.Parse(WireFormat.ToPlainJson(args)).AsObject() : new JsonObject();
			lock (player)
				foreach (KeyValuePair<string, JsonNode> param in request.Concat(player))
				{
					string keyed = Path.Combine("replies", cmd + "." + param.Key + "=" + (param.Value is JsonValue v && v.TryGetValue(out string text) ? text : param.Value?.ToJsonString()) + ".json");
					if (File.Exists(Path.Combine(DataFolder, keyed)))
					{
						file = keyed;
						break;
					}
				}
			JsonObject data = File.Exists(Path.Combine(DataFolder, file)) ? JsonNode.Parse(File.ReadAllText(Path.Combine(DataFolder, file))).AsObject() : new JsonObject();
			SFSObject reply = new SFSObject();
			lock (player)
			{
				if (data["update"] is JsonObject update)
				{
					data.Remove("update");
					foreach (KeyValuePair<string, JsonNode> key in update.ToArray())
					{
						update.Remove(key.Key);
						player[key.Key] = key.Value;
					}
				}
				reply.PutSFSObject("update", WireFormat.FromPlainJson(player.ToJsonString()));
			}
			SFSObject result = WireFormat.FromPlainJson(data.ToJsonString());
			reply.PutUtfString("cmd", cmd);
			reply.PutUtfString("responseMsg", result.GetUtfString("responseMsg") ?? string.Empty);
			reply.PutInt("responseMsgType", result.GetInt("responseMsgType"));
			reply.PutSFSObject("result", result);
			reply.PutLong("sysUseTime", Environment.TickCount64 - start);
			return reply;
		}

		static SFSObject Response(string extension, SFSObject message)
		{
			SFSObject answer = new SFSObject();
			answer.PutUtfString("t", "extensionResponse");
			answer.PutUtfString("cmd", extension);
			answer.PutSFSObject("params", message);
			return answer;
		}

		static void Send(StreamWriter client, SFSObject message)
		{
			string line = WireFormat.Write(message);
			lock (client)
			{
				try
				{
					client.WriteLine(line);
				}
				catch (Exception)
				{
					// The client is gone; its reader ends the connection.
				}
			}
		}

		SFSObject Read(string file)
		{
			return WireFormat.FromPlainJson(File.ReadAllText(Path.Combine(DataFolder, file)));
		}
	}
}
