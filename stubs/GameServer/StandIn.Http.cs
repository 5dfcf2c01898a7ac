// Stand-in for the game's servers: the HTTP login/version/news service and the update files, on
// 127.0.0.1. clientLogin, GetGameVersion and GetGameNews answer from the data folder's files of the
// same names; the server list points at this stand-in's own game server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class StandIn
	{
		HttpListener http;

		void StartHttp(int port)
		{
			if (port == 0)
			{
				TcpListener free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
			}
			HttpPort = port;
			http = new HttpListener();
			http.Prefixes.Add("http://127.0.0.1:" + port + "/");
			http.Start();
			Run(() =>
			{
				try
				{
					while (true) Handle(http.GetContext());
				}
				catch (Exception)
				{
					// Stopped.
				}
			});
		}

		/// <summary>POST .../clientLogin, .../GetGameVersion, .../GetGameNews (any path before the
		/// name), and GET /update/&lt;file&gt; from data/update (md5.txt is the MD5 of update.txt).</summary>
		void Handle(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			byte[] body = null;
			try
			{
				if (path.StartsWith("/update/"))
				{
					string file = Path.Combine(DataFolder, "update", path.Substring(8));
					if (path == "/update/md5.txt" && !File.Exists(file))
					{
						body = Encoding.UTF8.GetBytes(Md5(Path.Combine(DataFolder, "update", "update.txt")));
					}
					else if (File.Exists(file))
					{
						body = File.ReadAllBytes(file);
					}
				}
				else
				{
					string answer = Service(path.Substring(path.LastIndexOf('/') + 1), Form(context.Request));
					body = answer == null ? null : Encoding.UTF8.GetBytes(answer);
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				context.Response.StatusCode = 500;
			}
			if (body == null && context.Response.StatusCode == 200) context.Response.StatusCode = 404;
			if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		string Service(string name, Dictionary<string, string> form)
		{
			switch (name)
			{
				case "clientLogin":
					return ClientLogin(form).ToJsonString();
				case "GetGameVersion":
					JsonNode version = ReadJson("GetGameVersion.json");
					if (version["md5"] == null) version["md5"] = Md5(Path.Combine(DataFolder, "update", "update.txt"));
					return version.ToJsonString();
				case "GetGameNews":
					return File.ReadAllText(Path.Combine(DataFolder, "GetGameNews.json"));
				default:
					return null;
			}
		}

		/// <summary>A login gets clientLogin.json with loginData {userAccount, loginKey} and each server's
		/// address set to this stand-in's game server. An own account (loginChannel 0) is the userName it
		/// names; a quick game gets a new guest account, its loginKey followed by ",pid=" and random bytes
		/// in base64 (the client keeps their decoding as the guest's password). A channel's login (its SDK's
		/// sign-in, loginParams as that channel's client makes them) is the channel's user id there.</summary>
		JsonNode ClientLogin(Dictionary<string, string> form)
		{
			JsonNode answer = ReadJson("clientLogin.json");
			string channel, loginParams;
			form.TryGetValue("loginChannel", out channel);
			form.TryGetValue("loginParams", out loginParams);
			JsonNode param = JsonNode.Parse(loginParams ?? "{}");
			bool quick = channel == "0" && (int?)param["isQuickGame"] == 1;
			answer["loginData"] = new JsonObject
			{
				["userAccount"] = quick ? "guest" + Random.Shared.Next(100000, 1000000) : channel == "0" ? (string)param["userName"] : ChannelUser(param.AsObject()),
				["loginKey"] = Guid.NewGuid().ToString("N") + (quick ? ",pid=" + Convert.ToBase64String(RandomNumberGenerator.GetBytes(8)) : string.Empty),
			};
			foreach (JsonNode server in answer["serverList"].AsArray())
			{
				server["serverIp"] = "127.0.0.1";
				server["serverPort"] = GamePort;
			}
			return answer;
		}

		/// <summary>The user id in a channel's sign-in: the param that names the user (uid, uin, mid,
		/// userAccount, uuid, openId, id), else the first, up to a comma.</summary>
		static string ChannelUser(JsonObject param)
		{
			string[] names = { "uid", "uin", "mid", "userAccount", "uuid", "openId", "id" };
			JsonNode user = param.FirstOrDefault(p => names.Contains(p.Key)).Value ?? param.First().Value;
			return ((string)user).Split(',')[0];
		}

		/// <summary>The zones a login may name: those of clientLogin.json's server list.</summary>
		List<string> Zones()
		{
			return ReadJson("clientLogin.json")["serverList"].AsArray().Select(s => (string)s["zoneName"]).ToList();
		}

		static Dictionary<string, string> Form(HttpListenerRequest request)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = pair.Split('=', 2);
				form[Unescape(parts[0])] = parts.Length > 1 ? Unescape(parts[1]) : string.Empty;
			}
			return form;
		}

		static string Unescape(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		JsonNode ReadJson(string file)
		{
			return JsonNode.Parse(File.ReadAllText(Path.Combine(DataFolder, file)));
		}

		static string Md5(string file)
		{
			return Convert.ToHexStringLower(MD5.HashData(File.ReadAllBytes(file)));
		}
	}
}
