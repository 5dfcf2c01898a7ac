using System.IO;
using UnityEngine;
using Xunit;
using static HostPlay;

// The legion and the activities of the main city (legion, legion war, bosses, camp team war, feast
// army): each test opens its job from the city with the host's commands, on the game server stand-in
// with its shipped replies.
public class LegionJobTests : StandInTest
{
	/// <summary>Logs in to the main city; with a legion, the player record holds the legion's id.</summary>
	void Start(bool inLegion = false, int level = 1)
	{
		string player = System.IO.Path.Combine(data, "player.json");
		if (inLegion)
			File.WriteAllText(player, File.ReadAllText(player).Replace("\"legionId\": 0", "\"legionId\": 2050"));
		File.WriteAllText(player, File.ReadAllText(player).Replace("\"level\": 1,", "\"level\": " + level + ","));
		LogIn();
		UnityPlayer.Command("tap Continuous_log_in/close");
	}

	[Fact]
	public void LegionListAppliesToALegionOfTheCountryAndCreatesOne()
	{
		Start();
		Tap("tool/tool_h/legion");
		See("白耳营", "Join/List/2031/name");
		// Only the legions of the player's country are listed.
		Assert.Null(GameObject.Find("Join/List/2049"));

		Tap("Join/List/2045");
		Tap("Join/ApplyJoin");
		Assert.True(Shows("warm_object", "[ff2222]该军团成员已满"));
		Tap("Join/List/2031");
		Tap("Join/ApplyJoin");
		Assert.True(Shows("warm_object", "申请加入成功"));
		Assert.Equal("btn_grey", GameObject.Find("Join/ApplyJoin/Background").GetComponent<UISprite>().spriteName);

		// An empty name asks nothing.
		Tap("Join/CreateArmyGroup");
		See("500", "CreateArmyBG/cost");
		Tap("CreateArmyBG/Create");
		UnityPlayer.Command("type CreateArmyBG/Input 赤壁营");
		Tap("CreateArmyBG/Create");
		Assert.True(Sent("Legion.createLegion"));
		Assert.Single(server.Requests, "Legion.createLegion");
		See("军团 Lv3", "MyArmyGroup/ActivitieUI/level");
	}

	[Fact]
	public void MyLegionChangesTheNoticeApprovesAnApplicantAndPromotesAMember()
	{
		Start(inLegion: true);
		Tap("tool/tool_h/legion");
		Tap("ActivitieUI/Input");
		UnityPlayer.Command("type ActivitieUI/Input 明日十点攻打虎牢关");
		// The notice goes when the field is let go: a touch on another button.
		Tap("MyArmyGroup/Audit");
		Assert.True(Sent("Legion.modifyLegionNotice"));
		Assert.True(Shows("warm_object", "军团公告已修改"));

		See("甘兴霸", "AuditUI/List/401/name");
		Tap("AuditUI/List/401/Yes");
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("AuditUI/List/401") == null, 3000));

		Tap("MyArmyGroup/Members");
		See("成员", "MembersUI/List/13/position");
		Tap("MembersUI/List/13");
		Tap("ArmyImplicit/Ascension");
		Tap("TipTwo/GameObject/OK");
		See("副军团长", "MembersUI/List/13/position");
	}

	[Fact]
	public void OfferingCountsTheOfferingAndStartsTheCooldown()
	{
		Start(inLegion: true);
		Tap("tool/tool_h/legion");
		Tap("ActivitieUI/god");
		See("1", "OfferingGod/Curgod");
		Tap("OfferingGod/b0/burner0");
		See("2", "OfferingGod/Curgod");
		Assert.True(Shows("OfferingGod/time", "9:59"));
		Assert.False(GameObject.Find("OfferingGod/b0/burner0").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void MoneyTreeListsWhoJoinedAndRefusesASecondShakeInTheCooldown()
	{
		Start(inLegion: true);
		Tap("tool/tool_h/legion");
		Tap("ActivitieUI/CashCow");
		See("[C4730A]吕子明", "WaveMoney/m2/name");
		Tap("WaveMoney/effect");
		See("[C4730A]player", "WaveMoney/m3/name");
		See("3", "WaveMoney/cur");
		Tap("WaveMoney/effect");
		Assert.True(Shows("warm_object", "[ff2222]军团摇钱冷却中"));
	}

	[Fact]
	public void LegionWarSignsUpChoosesARivalAndShowsAWonWarsResultOnTheNextVisit()
	{
		Start();
		Tap("activity_list/7");
		// The signup screen opens on the legion ranking, which brings the enroll times.
		See("19:00", "Signup_UI/begin");
		See("白耳营", "Signup_UI/ArmyRank/List/item_0/first");
		Tap("Signup_UI/Btn_Signup");
		See("更新战斗属性", "Signup_UI/Btn_Signup/Label");

		// When the countdown ends the state is asked again: the war, for one who signed up.
		See("许仲康", "Waring_UI/List/item_0/name");
		See("乐文谦", "Waring_UI/Records/item_0/right/name");
		Tap("Waring_UI/List/item_1");
		Assert.True(Shows("warm_object", "[ff2222]该对手不能选择"));
		Tap("Waring_UI/List/item_0");
		Assert.True(Sent("LegionWar.chooseLegionWarRival"));
		// The server tells every member who chose whom; my choice (I am role 1) shows as mine.
		Push("legionWarRequest", @"{ ""msgType"": ""sendData"", ""attack"": 1, ""defend"": 201 }");
		Assert.True(Shows("Waring_UI/List/item_0/bg", "[box_yellow_0]"));

		// The fight is won, then the city; the war's end finds the war screen open again.
		Push("legionWarRequest", @"{ ""msgType"": ""battleResult"" }");
		Assert.True(Shows("BattleReward/bg", "[Win]"));
		Tap("BattleReward/close");
		Tap("activity_list/7");
		See("许仲康", "Waring_UI/List/item_0/name");
		Push("legionWarRequest", @"{ ""msgType"": ""battleClose"" }");
		Assert.True(EngineLoop.RunUntil(() => UISystemManager.uiManager.m_haveResultTips, 300));
		// A win's result comes when the state screen loads next.
		Tap("Waring_UI/Close");
		Tap("ArmyGroup/Panel/Close");
		Tap("activity_list/7");
		See("白耳营", "Result_UI/army/first");
		See("9", "Result_UI/personal/rank");
	}

	[Fact]
	public void LegionBossIsCalledOnceTheContributionIsFullAndThenShowsTheDamageRanking()
	{
		Start();
		Tap("activity_list/9");
		See("950/1000", "ArmyBoss/num");
		Tap("ArmyBoss/ClickCall");
		Assert.True(Shows("warm_object", "[ff2222]军团贡献不足"));
		Tap("ArmyBoss/AddContribution");
		Tap("GoldUseTips/Yes");
		See("1000/1000", "ArmyBoss/num");
		Tap("ArmyBoss/ClickCall");
		Assert.True(Sent("LegionBoss.callLegionBoss"));
		// The call's countdown ends in the boss's fight screen.
		See("[dd23ff]1.鲁子敬", "ArmyBossInfo/DamgeRank/0/name");
		See("[2eff42]12000(1.20%)", "ArmyBossInfo/DamgeRank/2/damge");
	}

	[Fact]
	public void LegionBossAutoChallengeIsWhatTheServerConfirmsAndACancelLeavesIt()
	{
		string player = System.IO.Path.Combine(data, "player.json");
		File.WriteAllText(player, File.ReadAllText(player).Replace("\"login_treasure\"", "\"login_treasure\", \"auto_challenge_boss\""));
		Reply("LegionBoss.getLegionBossState", @"{ ""legionBossState"": 2 }");
		Reply("Auto.challengeLegionBoss", @"{ ""auto"": true }");
		Start();
		Tap("activity_list/9");
		Tap("ArmyBossInfo/autoboss/gou");
		Tap("TipTwo/GameObject/OK");
		Assert.True(GameObject.Find("ArmyBossInfo/autoboss/gou").GetComponent<UISprite>().enabled);
		// Turning it off is asked and cancelled: the boss is still fought by the server alone.
		Tap("ArmyBossInfo/autoboss/gou");
		Tap("TipTwo/GameObject/Chance");
		Tap("ArmyBossInfo/Battle", "离线挂机boss中");
	}

	[Fact]
	public void WorldBossIsReachedFromItsActivityRanksTheDamageAndIsAttacked()
	{
		Start(level: 10);
		Tap("activity_list/2");
		See("董卓", "WorldBossTip/WorldBossName");
		Tap("WorldBossTip/btn_go");
		See("1.陈叔至", "bosswar_ui/DamageList/0");
		Tap("bosswar_ui/all_rank");
		See("5.吕子明", "bosswar_ui/DamageList/4");
		// The boss stands in the city; a touch on it attacks.
		Tap("Scence/Boss");
		Assert.True(Sent("WorldBoss.challageWorldBoss"));
		See("[f3bc47]董卓", "BattlerUI/Battleinfo(Clone)/Name02");
	}

	[Fact]
	public void CampTeamWarMovesFromTheEnrolmentToTheAuditionAndItsLikes()
	{
		Start();
		Tap("activity_list/16");
		Tap("QXZL_Join/join");
		Assert.True(Shows("warm_object", "报名成功"));
		Tap("QXZL_Join/close");
		Tap("activity_list/16");
		See("海选第3轮：player击败了乐文谦", "QXZL_Audition/info");
		Tap("QXZL_Audition/close");
		Tap("activity_list/16");
		See("120", "QXZL_Audition_Over/list/1/count");
		Tap("QXZL_Audition_Over/list/1/zan");
		See("121", "QXZL_Audition_Over/list/1/count");
		Tap("QXZL_Audition_Over/list/2/zan");
		Assert.True(Shows("warm_object", "[ff2222]给赞已达上限"));
	}

	[Fact]
	public void FeastGivesItsRationsOnceADay()
	{
		Start();
		Tap("activity_list/1");
		See("你当前的军粮:120 / 300", "FeastArmy_UI/mine");
		Tap("FeastArmy_UI/btn_feastArmy_get");
		Assert.True(Shows("warm_object", "[00CC00]获得军粮x35"));
		Assert.True(Sent("User.mainData"));
		Tap("activity_list/1");
		Assert.True(Shows("warm_object", "[ff2222]今日已犒赏过三军"));
	}
}
