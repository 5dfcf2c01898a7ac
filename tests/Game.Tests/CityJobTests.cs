using Sfs2X.Protocol;
using UnityEngine;
using Xunit;
using static HostPlay;

// The main city as the player meets it: the header, the activity icons, the server's tips, the
// buildings and drops tapped in the scene (a touch that ScenceManager reads and raycasts), the
// exit key and a lost connection, all through the host's commands on the game server stand-in.
public class CityJobTests : StandInTest
{
	public CityJobTests()
	{
		LogIn();
		// The daily login window and the news board hold the city's taps until they are closed.
		UnityPlayer.Command("tap Continuous_log_in/close");
		UnityPlayer.Command("tap Notice/close");
	}

	[Fact]
	public void MainCityShowsThePlayerTheActivitiesAndTheServersTipsAndOpensABuilding()
	{
		Assert.Equal("player", Label("Main_UI/name"));
		Assert.Equal("1,000", Label("Main_UI/silver"));
		Assert.Equal("[world_boss_on]", UnityPlayer.Command("show activity_list/2/icon").Trim().Split(' ')[1]);
		string before = Label("activity_list/2/tx");
		UnityPlayer.Command("wait 2");
		Assert.NotEqual(before, Label("activity_list/2/tx"));

		server.Push("tipsRequest", WireFormat.FromPlainJson(@"{ ""tips"": [""服务器将在十分钟后维护""] }"));
		Assert.Contains("tx \"[00CC00]服务器将在十分钟后维护\"", UnityPlayer.Command("show warm_object"));

		UnityPlayer.Command("tap DJT");
		Assert.True(Sent("Hero.getRecruitHeroList"));
	}

	[Fact]
	public void EveryBuildingOfTheCitySendsItsRequestWhenTapped()
	{
		string[][] buildings =
		{
			new[] { "DJT", "Hero.getRecruitHeroList" }, new[] { "Ground", "Palace.getPalacePage" },
			new[] { "SBF", "Blacksmith.getHeroList" }, new[] { "YST", "Jade.getHeroList" },
			new[] { "YZ", "Relay.showCaravan" }, new[] { "LuckyTreeUI", "LuckyTree.getLuckyTreeMainInfo" },
			new[] { "_Ranking", "Challenge.getChallengeRanking" }, new[] { "Duplicate", "Dungeons.getDungeonsPage" },
		};
		foreach (string[] b in buildings)
			Reply(b[1], @"{ ""responseMsg"": ""未开放"", ""responseMsgType"": 3 }");
		foreach (string[] b in buildings)
		{
			// The previous building's reply is handled first.
			Assert.True(EngineLoop.RunUntil(() => !NetWorld.msgSock, 900));
			UnityPlayer.Command("tap " + b[0]);
			Assert.True(Sent(b[1]), b[0]);
			// Its answer (an error) comes before the next tap, which it would otherwise drop from the queue.
			Assert.True(EngineLoop.RunUntil(() => !NetWorld.msgSock, 900));
			// A tap waits for the panel it opens; the main panel opening again lets the next one in.
			Assert.False(ScenceManager.isClickScenceBuilding);
			ScenceManager.isClickScenceBuilding = true;
		}
	}

	[Fact]
	public void DropsArePickedUpOneByOneOrAllAtOnce()
	{
		Assert.Equal(2, GameObject.Find("Scence/LuckyTree/DropDownList").transform.childCount);
		UnityPlayer.Command("tap item");
		Assert.True(Sent("LuckyTree.getDropDownReward"));
		Assert.Contains("获得经验丹x2", UnityPlayer.Command("show warm_object"));
		Assert.Equal(1, GameObject.Find("Scence/LuckyTree/DropDownList").transform.childCount);

		UnityPlayer.Command("tap Main_UI/onekey_get");
		Assert.True(Sent("LuckyTree.oneKeyPickUp"));
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Scence/LuckyTree/DropDownList").transform.childCount == 0, 300));
	}

	[Fact]
	public void BackKeyAsksBeforeLeavingAndALostConnectionOffersOnlyToQuit()
	{
		UnityPlayer.Command("key Escape");
		Assert.Equal("你确定要离开游戏", Label("TipTwo/GameObject/Des"));
		UnityPlayer.Command("tap TipTwo/GameObject/Chance");
		UnityPlayer.Command("wait 0.1");
		Assert.Null(GameObject.Find("TipTwo"));

		server.Stop();
		Assert.Contains("lost2", UnityPlayer.Command("show load_lost2"));
		UnityPlayer.Command("tap lost2");
		Assert.True(EngineLoop.QuitRequested);
	}
}
