using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

// The legion and the activities of the main city (legion, legion war, bosses, camp team war, feast
// army): each test opens its job from the city with the host's commands, on the game server stand-in
// with its shipped replies.
public class LegionJobTests : IDisposable
{
	readonly StandIn server = new StandIn();
	readonly string data = GameRun.CopyServerData();

	public void Dispose()
	{
		server.Stop();
		Directory.Delete(data, true);
	}

	/// <summary>Logs in to the main city; with a legion, the player record holds the legion's id.</summary>
	void Start(bool inLegion = false, int level = 1)
	{
		string player = System.IO.Path.Combine(data, "player.json");
		if (inLegion)
			File.WriteAllText(player, File.ReadAllText(player).Replace("\"legionId\": 0", "\"legionId\": 2050"));
		File.WriteAllText(player, File.ReadAllText(player).Replace("\"level\": 1,", "\"level\": " + level + ","));
		server.Start(data);
		GameRun.LogIn(server);
		UnityPlayer.Command("tap Continuous_log_in/close");
	}

	/// <summary>Touches, each once the request before it is answered (the game sends one at a time).</summary>
	static void Tap(params string[] paths)
	{
		foreach (string path in paths)
		{
			EngineLoop.RunUntil(() => !NetWorld.msgSock, 3000);
			Assert.Equal(string.Empty, UnityPlayer.Command("tap " + path));
		}
	}

	/// <summary>Waits for the label to show the text (its panel and the reply that fills it come in turn).</summary>
	static void Label(string path, string text)
	{
		UILabel label = null;
		EngineLoop.RunUntil(() => (label = GameObject.Find(path)?.GetComponent<UILabel>()) != null && label.text == text, 3000);
		Assert.Equal(text, label?.text);
	}

	static bool Shows(string path, string text)
	{
		return EngineLoop.RunUntil(() => GameObject.Find(path) is GameObject go && UnityPlayer.Show(go).Contains(text), 3000);
	}

	bool Sent(string cmd)
	{
		return EngineLoop.RunUntil(() => Array.IndexOf(server.Requests, cmd) >= 0, 3000);
	}

	[Fact]
	public void J41LegionListAppliesToALegionOfTheCountryAndCreatesOne()
	{
		Start();
		Tap("tool/tool_h/legion");
		Label("Join/List/2031/name", "白耳营");
		// Only the legions of the player's country are listed.
		Assert.Null(GameObject.Find("Join/List/2049"));

		Tap("Join/List/2045", "Join/ApplyJoin");
		Assert.True(Shows("warm_object", "[ff2222]该军团成员已满"));
		Tap("Join/List/2031", "Join/ApplyJoin");
		Assert.True(Shows("warm_object", "申请加入成功"));
		Assert.Equal("btn_grey", GameObject.Find("Join/ApplyJoin/Background").GetComponent<UISprite>().spriteName);

		// An empty name asks nothing.
		Tap("Join/CreateArmyGroup");
		Label("CreateArmyBG/cost", "500");
		Tap("CreateArmyBG/Create");
		UnityPlayer.Command("type CreateArmyBG/Input 赤壁营");
		Tap("CreateArmyBG/Create");
		Assert.True(Sent("Legion.createLegion"));
		Assert.Single(server.Requests, "Legion.createLegion");
		Label("MyArmyGroup/ActivitieUI/level", "军团 Lv3");
	}

	[Fact]
	public void J42MyLegionChangesTheNoticeApprovesAnApplicantAndPromotesAMember()
	{
		Start(inLegion: true);
		Tap("tool/tool_h/legion", "ActivitieUI/Input");
		UnityPlayer.Command("type ActivitieUI/Input 明日十点攻打虎牢关");
		// The notice goes when the field is let go.
		Tap("ActivitieUI/warm");
		Assert.True(Sent("Legion.modifyLegionNotice"));
		Assert.True(Shows("warm_object", "军团公告已修改"));

		Tap("MyArmyGroup/Audit");
		Label("AuditUI/List/401/name", "甘兴霸");
		Tap("AuditUI/List/401/Yes");
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("AuditUI/List/401") == null, 3000));

		Tap("MyArmyGroup/Members");
		Label("MembersUI/List/13/position", "成员");
		Tap("MembersUI/List/13", "ArmyImplicit/Ascension", "TipTwo/GameObject/OK");
		Label("MembersUI/List/13/position", "副军团长");
	}

	[Fact]
	public void J43OfferingCountsTheOfferingAndStartsTheCooldown()
	{
		Start(inLegion: true);
		Tap("tool/tool_h/legion", "ActivitieUI/god");
		Label("OfferingGod/Curgod", "1");
		Tap("OfferingGod/b0/burner0");
		Label("OfferingGod/Curgod", "2");
		Assert.True(Shows("OfferingGod/time", "9:59"));
		Assert.False(GameObject.Find("OfferingGod/b0/burner0").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void J44MoneyTreeListsWhoJoinedAndRefusesASecondShakeInTheCooldown()
	{
		Start(inLegion: true);
		Tap("tool/tool_h/legion", "ActivitieUI/CashCow");
		Label("WaveMoney/m2/name", "[C4730A]吕子明");
		Tap("WaveMoney/effect");
		Label("WaveMoney/m3/name", "[C4730A]player");
		Label("WaveMoney/cur", "3");
		Tap("WaveMoney/effect");
		Assert.True(Shows("warm_object", "[ff2222]军团摇钱冷却中"));
	}

	[Fact]
	public void J45LegionWarSignsUpAndTheWarShowsTheRivalThatTheChoiceReplyNames()
	{
		Start();
		Tap("activity_list/7");
		// The signup screen opens on the legion ranking, which brings the enroll times.
		Label("Signup_UI/begin", "19:00");
		Label("Signup_UI/ArmyRank/List/item_0/first", "白耳营");
		Tap("Signup_UI/Btn_Signup");
		Label("Signup_UI/Btn_Signup/Label", "更新战斗属性");

		// When the countdown ends the state is asked again: the war, for one who signed up.
		Label("Waring_UI/List/item_0/name", "许仲康");
		Label("Waring_UI/Records/item_0/right/name", "乐文谦");
		Tap("Waring_UI/List/item_1");
		Assert.True(Shows("warm_object", "[ff2222]该对手不能选择"));
		Tap("Waring_UI/List/item_0");
		Assert.True(Shows("Waring_UI/List/item_0/bg", "[box_yellow_0]"));
	}

	[Fact]
	public void J46LegionBossIsCalledOnceTheContributionIsFullAndThenShowsTheDamageRanking()
	{
		Start();
		Tap("activity_list/9");
		Label("ArmyBoss/num", "950/1000");
		Tap("ArmyBoss/ClickCall");
		Assert.True(Shows("warm_object", "[ff2222]军团贡献不足"));
		Tap("ArmyBoss/AddContribution", "GoldUseTips/Yes");
		Label("ArmyBoss/num", "1000/1000");
		Tap("ArmyBoss/ClickCall");
		Assert.True(Sent("LegionBoss.callLegionBoss"));
		// The call's countdown ends in the boss's fight screen.
		Label("ArmyBossInfo/DamgeRank/0/name", "[dd23ff]1.鲁子敬");
		Label("ArmyBossInfo/DamgeRank/2/damge", "[2eff42]12000(1.20%)");
	}

	[Fact]
	public void J47WorldBossIsReachedFromItsActivityRanksTheDamageAndIsAttacked()
	{
		Start(level: 10);
		Tap("activity_list/2");
		Label("WorldBossTip/WorldBossName", "董卓");
		Tap("WorldBossTip/btn_go");
		Label("bosswar_ui/DamageList/0", "1.陈叔至");
		Tap("bosswar_ui/all_rank");
		Label("bosswar_ui/DamageList/4", "5.吕子明");
		// The boss stands in the city; a touch on it attacks.
		Tap("Scence/Boss");
		Assert.True(Sent("WorldBoss.challageWorldBoss"));
		Label("BattlerUI/Battleinfo(Clone)/Name02", "[f3bc47]董卓");
	}

	[Fact]
	public void J48CampTeamWarMovesFromTheEnrolmentToTheAuditionAndItsLikes()
	{
		Start();
		Tap("activity_list/16", "QXZL_Join/join");
		Assert.True(Shows("warm_object", "报名成功"));
		Tap("QXZL_Join/close", "activity_list/16");
		Label("QXZL_Audition/info", "海选第3轮：player击败了乐文谦");
		Tap("QXZL_Audition/close", "activity_list/16");
		Label("QXZL_Audition_Over/list/1/count", "120");
		Tap("QXZL_Audition_Over/list/1/zan");
		Label("QXZL_Audition_Over/list/1/count", "121");
		Tap("QXZL_Audition_Over/list/2/zan");
		Assert.True(Shows("warm_object", "[ff2222]给赞已达上限"));
	}

	[Fact]
	public void J49FeastGivesItsRationsOnceADay()
	{
		Start();
		Tap("activity_list/1");
		Label("FeastArmy_UI/mine", "你当前的军粮:120 / 300");
		Tap("FeastArmy_UI/btn_feastArmy_get");
		Assert.True(Shows("warm_object", "[00CC00]获得军粮x35"));
		Assert.True(Sent("User.mainData"));
		Tap("activity_list/1");
		Assert.True(Shows("warm_object", "[ff2222]今日已犒赏过三军"));
	}
}
