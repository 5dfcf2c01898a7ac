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
		UnityPlayer.Command("tap Continuous_log_in/close");
		UnityPlayer.Command("tap Notice/close");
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
		UnityPlayer.Command("tap Duplicate");
		Assert.Equal("【张角】", Label("Duplicate/duplicateBG/Panel/List/1/master"));
		Assert.Equal("37/120", Label("Duplicate/Info/junLiang"));

		UnityPlayer.Command("tap Duplicate/duplicateBG/Panel/List/1");
		Assert.True(EngineLoop.RunUntil(() => Label("InnerCity/Master/name") == "张角", 300));
		UnityPlayer.Command("tap Info/zhengji");
		UnityPlayer.Command("tap ZhengjiUI/2");
		Assert.True(EngineLoop.RunUntil(() => Label("Info/junLiang") == "57/120", 300));
		UnityPlayer.Command("tap Info/zhengji");
		Assert.True(Toast("征集冷却中"));

		UnityPlayer.Command("tap Duplicate/Back");
		UnityPlayer.Command("wait 0.1");
		UnityPlayer.Command("tap Duplicate/duplicateBG/Panel/List/2");
		Assert.True(EngineLoop.RunUntil(() => Label("Info/junLiang") == "0/120", 300));
		UnityPlayer.Command("tap InnerCity/Attack");
		Assert.True(Toast("军粮不足"));
	}

	[Fact]
	public void AStageBattlePlaysTheLeadAndTheHeroesToTheEndAndShowsTheReward()
	{
		UnityPlayer.Command("tap Duplicate");
		UnityPlayer.Command("tap Duplicate/duplicateBG/Panel/List/1");
		Assert.True(EngineLoop.RunUntil(() => Label("InnerCity/Master/name") == "张角", 300));
		UnityPlayer.Command("tap InnerCity/Attack");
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
		UnityPlayer.Command("tap Duplicate");
		UnityPlayer.Command("tap Duplicate/duplicateBG/Panel/List/1");
		Assert.True(EngineLoop.RunUntil(() => Label("InnerCity/Master/name") == "张角", 300));
		UnityPlayer.Command("tap InnerCity/con_atk");
		Assert.True(EngineLoop.RunUntil(() => Label("SaoDang/enemy_tx") == "黄巾兵x3\n黄巾力士x1\n", 300));
		UnityPlayer.Command("tap SaoDang/common_saodang");
		Assert.True(EngineLoop.RunUntil(() => Label("SaoDang/list/row/Times") == "第1轮战斗", 600));
		Assert.Equal("[6C6C6C]经验丹[-]x1  ", Label("SaoDang/list/row/win/item_reward"));

		UnityPlayer.Command("tap SaoDang/speed_up");
		UnityPlayer.Command("tap GoldUseTips/Yes");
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
		UnityPlayer.Command("tap Duplicate");
		UnityPlayer.Command("tap Duplicate/Info/HeroDungeons");
		Assert.Equal("[000000]掉落：[6C6C6C]铁剑", Label("HeroDungeons/list/item_0/DropText"));
		Assert.NotNull(GameObject.Find("HeroDungeons/list/item_0/killed"));
		Assert.Null(GameObject.Find("HeroDungeons/list/item_1/killed"));

		UnityPlayer.Command("tap HeroDungeons/HeroOneClick");
		UnityPlayer.Command("tap HeroDungeons/HeroAttack");
		Assert.True(Sent("Dungeons.attackHeroDungeonsBatch"));
		Assert.True(Toast("挑战吕布失败"));
		Assert.NotNull(GameObject.Find("HeroDungeons/list/item_1/killed"));
		Assert.Equal("[000000]掉落：[00CC00]红玉", Label("HeroDungeons/list/item_2/DropText"));
	}
}
