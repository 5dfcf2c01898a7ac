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
		string data = GameRun.CopyServerData();
		File.WriteAllText(System.IO.Path.Combine(data, "replies", "Friend.getFriendList.json"),
			@"{ ""friendCount"": 1, ""maxFriendCount"": 50, ""friendList"": [ { ""userId"": 5, ""roleId"": 6, ""name"": ""Zhang"", ""level"": 12, ""sex"": 1 } ] }");
		StandIn server = new StandIn();
		server.Start(data, 0, 0);
		try
		{
			GameRun.LogIn(server);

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
