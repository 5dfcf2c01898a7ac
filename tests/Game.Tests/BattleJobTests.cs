using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

// The dungeons, their battles and the arena as the player meets them from the main city: the host's
// commands on the game server stand-in with its shipped data.
public class BattleJobTests : IDisposable
{
	readonly StandIn server = new StandIn();
	readonly string data = GameRun.CopyServerData();

	public BattleJobTests()
	{
		server.Start(data);
		GameRun.LogIn(server);
		Tap("Continuous_log_in/close");
		Tap("Notice/close");
	}

	public void Dispose()
	{
		server.Stop();
		Directory.Delete(data, true);
	}

	/// <summary>The label's text, once its object is on the screen (up to 30 s of game time).</summary>
	static string Label(string path)
	{
		UnityPlayer.Command("show " + path);
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>A tap, then the reply to the request it sent (if any) handled, as a player waits for it.</summary>
	static void Tap(string path)
	{
		UnityPlayer.Command("tap " + path);
		Assert.True(EngineLoop.RunUntil(() => !NetWorld.msgSock, 3000));
	}

	static bool Shows(string path, string text)
	{
		return EngineLoop.RunUntil(() => Label(path) == text, 900);
	}

	static bool Toast(string text)
	{
		return EngineLoop.RunUntil(() => UnityPlayer.Command("show warm_object").Contains(text), 300);
	}

	bool Sent(string cmd)
	{
		return EngineLoop.RunUntil(() => Array.IndexOf(server.Requests, cmd) >= 0, 900);
	}

	[Fact]
	public void DungeonsShowTheCitiesTheStagesTheLevyAndTheMaster()
	{
		Tap("Duplicate");
		Assert.True(Shows("Duplicate/duplicateBG/Panel/List/1/master", "【张角】"));
		Assert.True(Shows("Duplicate/Info/junLiang", "37/120"));

		Tap("Duplicate/duplicateBG/Panel/List/1");
		Assert.True(Shows("InnerCity/Master/name", "张角"));
		Tap("Info/zhengji");
		Tap("ZhengjiUI/2");
		Assert.True(Shows("Info/junLiang", "57/120"));
		Tap("Info/zhengji");
		Assert.True(Toast("征集冷却中"));

		Tap("Duplicate/Back");
		UnityPlayer.Command("wait 0.1");
		Tap("Duplicate/duplicateBG/Panel/List/2");
		Assert.True(Shows("Info/junLiang", "0/120"));
		Tap("InnerCity/Attack");
		Assert.True(Toast("军粮不足"));
	}

	[Fact]
	public void AStageBattlePlaysTheLeadAndTheHeroesToTheEndAndShowsTheReward()
	{
		Tap("Duplicate");
		Tap("Duplicate/duplicateBG/Panel/List/1");
		Assert.True(Shows("InnerCity/Master/name", "张角"));
		Tap("InnerCity/Attack");
		Assert.True(Sent("Dungeons.attackStrongHold"));
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("BattleReward/des") != null && Label("BattleReward/des") != string.Empty, 3000));

		Transform action = _System.battle.actionInfo.transform;
		Assert.Equal(800, action.FindChild("Player/1/Role").GetComponent<MyBattlerCharantBeHaviour>().curBlood);
		Assert.Equal(800, action.FindChild("Player/7/Role").GetComponent<MyBattlerCharantBeHaviour>().curBlood);
		Assert.Equal(0, action.FindChild("Enemy/4/Role").GetComponent<MyBattlerCharantBeHaviour>().curBlood);
		Assert.True(Shows("BattleReward/des", "经验+75 银两+320 "));
		Assert.True(Shows("BattleReward/items/list/RewardItem(Clone)/Label", "[6C6C6C]经验丹[-]x2"));

		// Its close goes back to the city.
		Tap("BattleReward/close");
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Main_UI") != null, 900));
	}

	[Fact]
	public void ASweepShowsEachRoundThenTheRestInOneBatch()
	{
		Tap("Duplicate");
		Tap("Duplicate/duplicateBG/Panel/List/1");
		Assert.True(Shows("InnerCity/Master/name", "张角"));
		Tap("InnerCity/con_atk");
		Assert.True(Shows("SaoDang/enemy_tx", "黄巾兵x3\n黄巾力士x1\n"));
		Tap("SaoDang/common_saodang");
		Assert.True(EngineLoop.RunUntil(() => Label("SaoDang/list/row/Times") == "第1轮战斗", 900));
		Assert.True(Shows("SaoDang/list/row/win/item_reward", "[6C6C6C]经验丹[-]x1  "));

		Tap("SaoDang/speed_up");
		Tap("GoldUseTips/Yes");
		Assert.True(Sent("Dungeons.clearStrongHoldBatch"));
		Assert.True(Shows("SaoDang/time", "完成"));
		Transform rows = GameObject.Find("SaoDang/list").transform;
		Transform batch = rows.GetChild(rows.childCount - 1);
		Assert.Contains("(胜利[00CC00]2[-]次)(失败[ff2222]1[-]次)", batch.FindChild("Times").GetComponent<UILabel>().text);
		Assert.Equal("[6C6C6C]经验丹[-]x1  [6C6C6C]铁矿石[-]x1  ", batch.FindChild("win/item_reward").GetComponent<UILabel>().text);
	}

	[Fact]
	public void HeroDungeonsListTheHeroesAndOneClickFightsThemInTurn()
	{
		Tap("Duplicate");
		Tap("Duplicate/Info/HeroDungeons");
		Assert.True(Shows("HeroDungeons/list/item_0/DropText", "[000000]掉落：[6C6C6C]铁剑"));
		Assert.NotNull(GameObject.Find("HeroDungeons/list/item_0/killed"));
		Assert.Null(GameObject.Find("HeroDungeons/list/item_1/killed"));

		Tap("HeroDungeons/HeroOneClick");
		Tap("HeroDungeons/HeroAttack");
		Assert.True(Sent("Dungeons.attackHeroDungeonsBatch"));
		Assert.True(Toast("挑战吕布失败"));
		Assert.NotNull(GameObject.Find("HeroDungeons/list/item_1/killed"));
		Assert.True(Shows("HeroDungeons/list/item_2/DropText", "[000000]掉落：[00CC00]红玉"));
	}

	[Fact]
	public void HeroChallengeOpensOnceAcceptedThenItsStagesBuffsAndRewards()
	{
		Tap("Duplicate");
		Tap("Duplicate/NewBuildingTitle/OK");
		Tap("Duplicate/Info/Hero_Challenge");
		Assert.True(Shows("Hero_Challenge/times", "可挑战次数:2/3"));
		Assert.Contains("每5关结算一次奖励", Label("Hero_Challenge/info"));

		Tap("Hero_Challenge/start");
		Tap("Hero_ChallengeStage/choose/dum2/skip");
		Assert.True(Shows("Hero_ChallengeBuff/leftstar", "8"));
		Tap("Hero_ChallengeBuff/choose/dum");
		Assert.True(Shows("Hero_ChallengeReward/list", "银两x5000\n将魂x20\n"));
		Tap("Hero_ChallengeReward/reward");
		Tap("Hero_ChallengeStage/choose/dum1/skip");
		Assert.True(Shows("Hero_ChallengeBuff/leftstar", "1"));
		Tap("Hero_ChallengeBuff/choose/dum");
		Assert.True(Toast("将星不足"));
	}

	[Fact]
	public void ArenaShowsTheOpponentsChallengesTheChosenAndReplaysARecordedFight()
	{
		Tap("_Ranking");
		Assert.True(Shows("_Ranking/Common_Rank/my_ranking", "57"));
		Assert.True(Shows("_Ranking/list/top2/name", "[C4730A]孙权"));
		Tap("_Ranking/list/top2");
		Assert.True(Shows("_Ranking/info/ranking", "53"));
		Tap("_Ranking/challenge");
		Assert.True(Toast("孙权正在被挑战，请稍后再来"));

		Tap("_Ranking/top");
		Assert.True(Shows("_Ranking/Top_UI/list/row/name", "吕布"));
		Tap("_Ranking/Top_UI/back");
		Tap("_Ranking/record");
		Tap("_Ranking/recordscense/list/102");
		Assert.True(Sent("Challenge.getFightReplay"));
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("BattleReward/des") != null && Label("BattleReward/des") == "声望+150 将魂+40 ", 3000));
	}

	[Fact]
	public void ArenaDuringTheChestActivityShowsEachOpponentsChestAndTheChosenOnesReward()
	{
		File.WriteAllText(System.IO.Path.Combine(data, "replies", "Challenge.getChallengeRanking.json"), @"{ ""myRank"": 57, ""challengeTimes"": 5,
			""challengeChestActTime"": 600, ""challengeReward"": { ""reputation"": 50, ""assets"": 2000 }, ""myReward"": {}, ""dailyReward"": true,
			""ranking"": { ""1"": { ""userHead"": ""2"", ""userName"": ""曹操"", ""reward"": {}, ""chestQuality"": 4, ""chestType"": 1, ""rewardValue"": 20 },
				""2"": { ""userHead"": ""3"", ""userName"": ""孙权"", ""reward"": {}, ""chestQuality"": 2, ""chestType"": 3, ""chestColdDown"": 90, ""rewardValue"": 5000 } } }");
		Tap("_Ranking");
		Assert.True(Shows("_Ranking/active_Rank/reward", "[dd23ff]元宝20"));
		Assert.True(Shows("_Ranking/active_Rank/reward_item/reward1", "2000"));
		Assert.True(Shows("_Ranking/list/top2/box_time", "[00CC00]01:30"));
		Tap("_Ranking/list/top2");
		Assert.True(Shows("_Ranking/active_Rank/name", "[00CC00]绿色银两宝箱"));
		Assert.Null(GameObject.Find("_Ranking/Common_Rank/my_ranking"));
	}

	[Fact]
	public void ArenaActivityShowsItsRulesAndThatItHasNotBegun()
	{
		Tap("Main_UI/activity_list/5");
		Assert.True(EngineLoop.RunUntil(() => Label("Rank_activity_UI/rule").StartsWith("擂台争霸"), 900));
		Tap("Rank_activity_UI/btn_go");
		Assert.True(Toast("活动未开始，敬请期待"));
	}

	[Fact]
	public void RankingBoardShowsMyRankAndTheFirstPlayers()
	{
		Tap("Main_UI/tool/tool_h/ranking");
		Assert.True(Sent("Ranking.getRanking"));
		Assert.True(Shows("Common_rank/my_rank", "14"));
		Assert.True(Shows("Common_rank/list/row(Clone)/name", "孙权"));
		Assert.True(Shows("Common_rank/list/row(Clone)/value", "87500"));
	}

	[Fact]
	public void TreasureHuntFromTheHelpBookFindsOnceTwelveAndFiftyTimes()
	{
		Tap("Main_UI/tool/tool_h/freshman_book");
		Tap("freshman_book_new/resource");
		Tap("freshman_book_new/pages/resource/XB");
		Assert.True(Shows("XB_UI/reward_2/name", "铁剑"));
		Assert.True(Shows("XB_UI/find_1/cost", "[00CC00]今天免费1次"));
		Tap("XB_UI/find_1");
		Assert.True(Shows("XB_UI/reward/info", "[FFCC66]寻宝1次:\n[ffebcd][6C6C6C]经验丹[ffebcd]X2\n"));
		Tap("XB_UI/find_12");
		Tap("GoldUseTips/Yes");
		Assert.StartsWith("[FFCC66]寻宝12次:", Label("XB_UI/reward/info"));

		Tap("XB_UI/find_50");
		Tap("GoldUseTips/Yes");
		Assert.True(Toast("元宝不足"));
		File.WriteAllText(System.IO.Path.Combine(data, "replies", "XunBao.xunbao.type=3.json"),
			@"{ ""finalReward"": 1500, ""xunbaoType"": ""寻宝50次"", ""rewardList"": [ { ""level"": 2, ""toolName"": ""红玉"", ""toolCount"": 5 } ] }");
		Tap("XB_UI/find_50");
		Tap("GoldUseTips/Yes");
		Assert.StartsWith("[FFCC66]寻宝50次:\n[ffebcd][00CC00]红玉[ffebcd]X5\n[FFCC66]寻宝12次:", Label("XB_UI/reward/info"));
	}
}
