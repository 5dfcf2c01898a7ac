/*
 * Runs four event jobs from a logged-in main city. Each test either calls the game's scene and
 * NetWorld methods directly or issues UnityPlayer taps, then pumps the engine through Until or
 * Find until the screen reaches the expected state. xUnit builds a new instance for each Fact, so
 * the constructor's login runs before every test. Find and Until fail the test through Assert.True
 * when RunUntil gives up after its bound of 3000.
 */
using System;
using UnityEngine;
using Xunit;

// World boss drops, ranking board, camp team war and hero challenge jobs, from the main city of a
// logged-in game, with the game's servers stood in: each test gives the replies its job gets.
public class EventTests : StandInTest
{
	public EventTests()
	{
		LogIn();
	}

	static void Until(Func<bool> condition)
	{
		Assert.True(EngineLoop.RunUntil(condition, 3000));
	}

	/// <summary>
	/// Polls GameObject.Find inside the condition and keeps the hit in go, so the object is looked
	/// up only until it exists. If it never appears, Until fails before GetComponent is reached.
	/// </summary>
	static T Find<T>(string path) where T : Component
	{
		GameObject go = null;
		Until(() => (go = GameObject.Find(path)) != null);
		return go.GetComponent<T>();
	}

	[Fact]
	public void DeadWorldBossLeavesItsDropsInTheCity()
	{
		// As WorldBossManager does with the dead boss's reward list.
		Transform boss = _System.scence.InitBossTransfrom();
		// One reward, id 4, is put on the boss before BossDeath, so the death has exactly one drop
		// to lay out.
		BossDropItem.CDropItem item = new BossDropItem.CDropItem();
		item.id = 4;
		item.toolIndexName = "tool_1";
		boss.GetComponent<BossDropItem>().ItemList.Add(item);
		_System.scence.BossDeath();

		// After the death animation the drop lies in the city, the id kept as the pickup index.
		Transform drops = _System.scence.transform.FindChild("LuckyTree/newDropDownList");
		Until(() => drops.childCount == 1);
		Assert.Equal("bossItem", drops.GetChild(0).name);
		Assert.Equal(4, drops.GetChild(0).GetComponent<DropDownItemAttribute>().item.count);
	}

	[Fact]
	public void RankingBoardLeavesNoRowsOfTheLastRankingBehind()
	{
		const string ui = "UISystemManager/UI/Common_rank/";
		_System.netWorld.SendQuestionScenceInfo("Ranking.getRanking", false);
		Transform list = Find<Transform>(ui + "list");
		Until(() => list.childCount == 2);

		// Waiting until no request is in flight before the second send keeps it from being held
		// behind the first request of the same name, as HostPlay.Tap notes.
		Until(() => !NetWorld.msgSock);
		Reply("Ranking.getRanking", @"{ ""myRank"": 3, ""list"": [ { ""rankId"": 1, ""userRoleName"": ""Liu"", ""userLevel"": 41, ""value"": 9900 } ] }");
		_System.netWorld.SendQuestionScenceInfo("Ranking.getRanking", false);
		// The shipped reply gave two rows and this reply has one entry. A count of 1 therefore
		// shows the old rows were removed rather than added to.
		Until(() => list.childCount == 1);
		Assert.Equal("Liu", list.GetChild(0).FindChild("name").GetComponent<UILabel>().text);
	}

	[Fact]
	public void CampTeamWarFinalCountsATeamsFlowers()
	{
		const string row = "UISystemManager/UI/QXZL_Final/list/1/";
		Reply("CampTeamWar.getCampTeamWarInfo", @"{ ""campTeamWarNowStage"": 2, ""campTeamWarState"": 1, ""isIn"": true,
			""stageTwoBattle"": { ""teamList"": [ { ""teamId"": 3, ""teamName"": ""Shu"", ""flowerCount"": 10, ""buffTips"": ""attack+5%"" } ] } }");
		_System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
		UILabel flower = Find<UILabel>(row + "flower");
		Assert.Equal("10", flower.text);

		UnityPlayer.Command("tap " + row + "buff");
		Assert.Equal("attack+5%", Find<UILabel>("UISystemManager/UI/QXZL_Final/buff").text);

		// The pushed count updates the row's label in place: the flower reference taken before the
		// push is the one that turns to 11.
		Push("campTeamWarRequest", @"{ ""msgType"": ""activityStageTwoFlower"", ""teamId"": 3, ""flowerCount"": 11 }");
		Until(() => flower.text == "11");
	}

	[Fact]
	public void HeroChallengeFailureOpensTheRewardWindowOnce()
	{
		const string ui = "UISystemManager/UI/";
		Reply("HeroQuest.startNewChallenge", @"{ ""currentLevel"": 3, ""totalStar"": 7, ""challengeList"": [ { ""star"": 1 }, { ""star"": 3 } ] }");
		Reply("HeroQuest.challengeWithoutFightRecord", @"{ ""battleResult"": false,
			""failData"": { ""currentLevel"": 3, ""totalStar"": 7, ""rewardList"": [ { ""toolName"": ""silver"", ""toolCount"": 500 } ] },
			""s_nextMainData"": { ""state"": 2, ""currentLevel"": 0, ""totalStar"": 0, ""challengeList"": [] } }");
		_System.netWorld.SendQuestionScenceInfo("HeroQuest.startNewChallenge", false);
		// The star shown on dum2 matches the second challengeList entry's star of 3.
		Assert.Equal("3", Find<UILabel>(ui + "Hero_ChallengeStage/choose/dum2/star").text);

		UnityPlayer.Command("tap " + ui + "Hero_ChallengeStage/choose/dum2/skip");
		// Each reward entry is rendered as toolName, x, toolCount and a newline, so silver and 500
		// give silverx500 followed by a newline.
		Assert.Equal("silverx500\n", Find<UILabel>(ui + "Hero_Challenge_FinalReward/reward").text);
		// The next stage data came with the reply; it opens no second window.
		UILabel star = Find<UILabel>(ui + "Hero_ChallengeStage/star");
		Until(() => star.text == "0");
		// Counting uiManager's children by name, rather than using GameObject.Find, would catch a
		// second copy of the reward window.
		int windows = 0;
		foreach (Transform t in UISystemManager.uiManager.transform)
			if (t.name == "Hero_Challenge_FinalReward")
				windows++;
		Assert.Equal(1, windows);
	}
}
