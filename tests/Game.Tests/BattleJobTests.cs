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
		Assert.True(EngineLoop.RunUntil(() => !NetWorld.msgSock, 900));
	}

	static bool Toast(string text)
	{
		return EngineLoop.RunUntil(() => UnityPlayer.Command("show warm_object").Contains(text), 150);
	}

	bool Sent(string cmd)
	{
		return EngineLoop.RunUntil(() => Array.IndexOf(server.Requests, cmd) >= 0, 300);
	}

	[Fact]
	public void DungeonsShowTheCitiesTheStagesTheLevyAndTheMaster()
	{
		Tap("Duplicate");
		Assert.Equal("【张角】", Label("Duplicate/duplicateBG/Panel/List/1/master"));
		Assert.Equal("37/120", Label("Duplicate/Info/junLiang"));

		Tap("Duplicate/duplicateBG/Panel/List/1");
		Assert.True(EngineLoop.RunUntil(() => Label("InnerCity/Master/name") == "张角", 300));
		Tap("Info/zhengji");
		Tap("ZhengjiUI/2");
		Assert.True(EngineLoop.RunUntil(() => Label("Info/junLiang") == "57/120", 300));
		Tap("Info/zhengji");
		Assert.True(Toast("征集冷却中"));

		Tap("Duplicate/Back");
		UnityPlayer.Command("wait 0.1");
		Tap("Duplicate/duplicateBG/Panel/List/2");
		Assert.True(EngineLoop.RunUntil(() => Label("Info/junLiang") == "0/120", 300));
		Tap("InnerCity/Attack");
		Assert.True(Toast("军粮不足"));
	}

	[Fact]
	public void AStageBattlePlaysTheLeadAndTheHeroesToTheEndAndShowsTheReward()
	{
		Tap("Duplicate");
		Tap("Duplicate/duplicateBG/Panel/List/1");
		Assert.True(EngineLoop.RunUntil(() => Label("InnerCity/Master/name") == "张角", 300));
		Tap("InnerCity/Attack");
		Assert.True(Sent("Dungeons.attackStrongHold"));
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("BattleReward/des") != null && Label("BattleReward/des") != string.Empty, 3000));

		Transform action = _System.battle.actionInfo.transform;
		Assert.Equal(800, action.FindChild("Player/1/Role").GetComponent<MyBattlerCharantBeHaviour>().curBlood);
		Assert.Equal(800, action.FindChild("Player/7/Role").GetComponent<MyBattlerCharantBeHaviour>().curBlood);
		Assert.Equal(0, action.FindChild("Enemy/4/Role").GetComponent<MyBattlerCharantBeHaviour>().curBlood);
		Assert.Equal("经验+75 银两+320 ", Label("BattleReward/des"));
		Assert.Equal("[6C6C6C]经验丹[-]x2", Label("BattleReward/items/list/RewardItem(Clone)/Label"));
	}

	[Fact]
	public void ASweepShowsEachRoundThenTheRestInOneBatch()
	{
		Tap("Duplicate");
		Tap("Duplicate/duplicateBG/Panel/List/1");
		Assert.True(EngineLoop.RunUntil(() => Label("InnerCity/Master/name") == "张角", 300));
		Tap("InnerCity/con_atk");
		Assert.True(EngineLoop.RunUntil(() => Label("SaoDang/enemy_tx") == "黄巾兵x3\n黄巾力士x1\n", 300));
		Tap("SaoDang/common_saodang");
		Assert.True(EngineLoop.RunUntil(() => Label("SaoDang/list/row/Times") == "第1轮战斗", 600));
		Assert.Equal("[6C6C6C]经验丹[-]x1  ", Label("SaoDang/list/row/win/item_reward"));

		Tap("SaoDang/speed_up");
		Tap("GoldUseTips/Yes");
		Assert.True(Sent("Dungeons.clearStrongHoldBatch"));
		Assert.True(EngineLoop.RunUntil(() => Label("SaoDang/time") == "完成", 300));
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
		Assert.Equal("[000000]掉落：[6C6C6C]铁剑", Label("HeroDungeons/list/item_0/DropText"));
		Assert.NotNull(GameObject.Find("HeroDungeons/list/item_0/killed"));
		Assert.Null(GameObject.Find("HeroDungeons/list/item_1/killed"));

		Tap("HeroDungeons/HeroOneClick");
		Tap("HeroDungeons/HeroAttack");
		Assert.True(Sent("Dungeons.attackHeroDungeonsBatch"));
		Assert.True(Toast("挑战吕布失败"));
		Assert.NotNull(GameObject.Find("HeroDungeons/list/item_1/killed"));
		Assert.Equal("[000000]掉落：[00CC00]红玉", Label("HeroDungeons/list/item_2/DropText"));
	}

	[Fact]
	public void HeroChallengeOpensOnceAcceptedThenItsStagesBuffsAndRewards()
	{
		Tap("Duplicate");
		Tap("Duplicate/NewBuildingTitle/OK");
		Tap("Duplicate/Info/Hero_Challenge");
		Assert.True(EngineLoop.RunUntil(() => Label("Hero_Challenge/times") == "可挑战次数:2/3", 300));
		Assert.Contains("每5关结算一次奖励", Label("Hero_Challenge/info"));

		Tap("Hero_Challenge/start");
		Tap("Hero_ChallengeStage/choose/dum2/skip");
		Assert.True(EngineLoop.RunUntil(() => Label("Hero_ChallengeBuff/leftstar") == "8", 300));
		Tap("Hero_ChallengeBuff/choose/dum");
		Assert.True(EngineLoop.RunUntil(() => Label("Hero_ChallengeReward/list") == "银两x5000\n将魂x20\n", 300));
		Tap("Hero_ChallengeReward/reward");
		Tap("Hero_ChallengeStage/choose/dum1/skip");
		Assert.True(EngineLoop.RunUntil(() => Label("Hero_ChallengeBuff/leftstar") == "1", 300));
		Tap("Hero_ChallengeBuff/choose/dum");
		Assert.True(Toast("将星不足"));
	}
}
