using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using GameServer;
using UnityEngine;
using Xunit;

// A new run of the game in this test process, as a new start of the program would be: the game's
// static fields get back the values they had before any test ran, and the engine's scene is emptied.
static class GameRun
{
	static readonly List<(FieldInfo, object)> s_Statics = new List<(FieldInfo, object)>();

	[ModuleInitializer]
	internal static void Snapshot()
	{
		foreach (Type t in typeof(_System).Assembly.GetTypes())
			if (!t.ContainsGenericParameters)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						s_Statics.Add((f, f.GetValue(null)));
	}

	internal static void New()
	{
		EngineLoop.Reset();
		foreach ((FieldInfo f, object v) in s_Statics)
			f.SetValue(null, v is ICollection c && c.Count == 0 ? Activator.CreateInstance(v.GetType()) : v);
	}

	/// <summary>A copy of the game server stand-in's data folder, for a test to give its replies.</summary>
	internal static string CopyServerData()
	{
		string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gameserver-" + Guid.NewGuid().ToString("N"));
		foreach (string file in Directory.GetFiles(StandIn.DefaultDataFolder, "*", SearchOption.AllDirectories))
		{
			string copy = System.IO.Path.Combine(data, System.IO.Path.GetRelativePath(StandIn.DefaultDataFolder, file));
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		return data;
	}

	/// <summary>A new run in the game scene as the account screen leaves it (the chosen server and the
	/// login key), linked and logged in to the stand-in: the main city, no request in flight.</summary>
	internal static void LogIn(StandIn server)
	{
		Link(server, "alice");
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Main_UI") != null && !NetWorld.msgSock, 3000));
	}

	/// <summary>A new run in the game scene that links to the stand-in and logs in as the given user.</summary>
	internal static void Link(StandIn server, string user)
	{
		New();
		UnityPlayer.Start(server.HttpPort);
		Application.LoadLevel("Game");
		SdkInit.g_externalLogin = true;
		SdkInit.g_userName = user;
		SdkInit.g_loginKey = "key";
		NetWorld.serverIp = "127.0.0.1";
		NetWorld.serverPort = server.GamePort;
		NetWorld.zone = "Selsaren";
		EngineLoop.Step();
		_System.netWorld.StartLink();
	}
}
