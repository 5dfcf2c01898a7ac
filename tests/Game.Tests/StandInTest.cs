using System;
using System.IO;
using GameServer;
using Sfs2X.Protocol;
using UnityEngine;

// A test class whose game runs on the game server stand-in, which answers from a copy of its shipped
// data that each test may change and that goes when the test ends.
public abstract class StandInTest : IDisposable
{
	protected readonly StandIn server = new StandIn();
	protected readonly string data = GameRun.CopyServerData();

	/// <summary>Stops the stand-in and deletes the test's copy of its data.</summary>
	public void Dispose()
	{
		server.Stop();
		Directory.Delete(data, true);
	}

	/// <summary>Starts the stand-in on the test's data and logs in to the main city.</summary>
	protected void LogIn()
	{
		server.Start(data);
		GameRun.LogIn(server);
	}

	/// <summary>Whether the stand-in comes to be asked the command (within 3000 frames).</summary>
	protected bool Sent(string cmd)
	{
		return EngineLoop.RunUntil(() => Array.IndexOf(server.Requests, cmd) >= 0, 3000);
	}

	/// <summary>The stand-in's push of the extension to the game (a plain JSON object).</summary>
	protected void Push(string extension, string json)
	{
		server.Push(extension, WireFormat.FromPlainJson(json));
	}

	/// <summary>Writes a file of the data folder (a path below it), such as a reply or the update list.</summary>
	protected void Write(string file, string text)
	{
		File.WriteAllText(System.IO.Path.Combine(data, file), text);
	}

	/// <summary>Writes the stand-in's reply to the command.</summary>
	protected void Reply(string cmd, string json)
	{
		Write("replies/" + cmd + ".json", json);
	}
}
