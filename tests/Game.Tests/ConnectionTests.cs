using System;
using System.IO;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

// NetWorld (src/NetWorld*.cs) on the game scene's "_System", connected to the game server stand-in
// in-process: the link, the login, and the rule that one request is in flight at a time.
public class ConnectionTests
{
	[Fact]
	public void ARequestQueuedBehindAnotherGoesOutAfterTheFirstReply()
	{
		string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gameserver-" + Guid.NewGuid().ToString("N"));
		foreach (string file in Directory.GetFiles(StandIn.DefaultDataFolder, "*", SearchOption.AllDirectories))
		{
			string copy = System.IO.Path.Combine(data, System.IO.Path.GetRelativePath(StandIn.DefaultDataFolder, file));
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		File.WriteAllText(System.IO.Path.Combine(data, "replies", "Friend.getFriendList.json"),
			@"{ ""friendCount"": 1, ""maxFriendCount"": 50, ""friendList"": [ { ""userId"": 5, ""roleId"": 6, ""name"": ""Zhang"", ""level"": 12, ""sex"": 1 } ] }");
		StandIn server = new StandIn();
		server.Start(data, 0, 0);
		try
		{
			GameRun.New();
			// The game scene as the account screen leaves it: the chosen server and the login key.
			UnityPlayer.Start(server.HttpPort);
			Application.LoadLevel("Game");
			SdkInit.g_externalLogin = true;
			SdkInit.g_userName = "alice";
			SdkInit.g_loginKey = "key";
			NetWorld.serverIp = "127.0.0.1";
			NetWorld.serverPort = server.GamePort;
			NetWorld.zone = "Selsaren";
			EngineLoop.Step();

			_System.netWorld.StartLink();
			Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Main_UI") != null && !NetWorld.msgSock, 3000));

			int sent = server.Requests.Length;
			_System.netWorld.SendQuestionScenceInfo("Friend.getFriendList");
			_System.netWorld.SendQuestionScenceInfo("User.mainData");
			// The first reply arrives, but nothing goes out until the frame loop has handled it.
			Thread.Sleep(300);
			Assert.Equal(new[] { "Friend.getFriendList" }, server.Requests[sent..]);

			Assert.True(EngineLoop.RunUntil(() => server.Requests.Length > sent + 1, 900));
			Assert.Equal("User.mainData", server.Requests[sent + 1]);
			Transform friends = UISystemManager.uiManager.friendUI.transform.FindChild("List");
			Assert.Equal("Zhang", friends.FindChild("Item_0/name").GetComponent<UILabel>().text);
		}
		finally
		{
			server.Stop();
			Directory.Delete(data, true);
		}
	}
}
