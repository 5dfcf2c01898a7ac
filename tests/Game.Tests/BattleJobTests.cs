/*
 * Each test logs in, closes the daily login and news windows, then plays dungeons, battles,
 * sweeps, hero challenges, the arena and the treasure hunt by taps. It checks labels with See and
 * Label and requests with Sent. Battles run in game time, so the tests call EngineLoop.RunUntil
 * with a condition and a limit until the reward label fills. Some tests edit a shipped reply
 * file's text with string.Replace before Reply. Such an edit only takes effect while the file
 * holds the exact substrings, spaces included; otherwise the text is left unchanged and the
 * asserts fail.
 */
using UnityEngine;
using Xunit;
using static HostPlay;

// The dungeons, their battles and the arena as the player meets them from the main city: the host's
// commands on the game server stand-in with its shipped data.
public class BattleJobTests : StandInTest
{
	/// <summary>
	/// Both windows are closed first, since while open they keep the city's taps from reaching the
	/// buildings.
	/// </summary>
	public BattleJobTests()
	{
		LogIn();
		Tap("Continuous_log_in/close");
		Tap("Notice/close");
	}

	[Fact]
	public void DungeonsShowTheCitiesTheStagesTheLevyAndTheMaster()
	{
		Tap("Duplicate");
		// See takes the expected text first and the path second, the reverse of Shows.
		See("【张角】", "Duplicate/duplicateBG/Panel/List/1/master");
		See("37/120", "Duplicate/Info/junLiang");

		Tap("Duplicate/duplicateBG/Panel/List/1");
		See("张角", "InnerCity/Master/name");
		Tap("Info/zhengji");
		Tap("ZhengjiUI/2");
		// Levy option 2 takes the grain from 37 to 57 of 120, and a second levy is refused while
		// it cools down.
		See("57/120", "Info/junLiang");
		Tap("Info/zhengji", "征集冷却中");

		Tap("Duplicate/Back");
		// The wait lets the back step finish before the second city is tapped. That city has 0
		// grain, so its attack is refused.
		UnityPlayer.Command("wait 0.1");
		Tap("Duplicate/duplicateBG/Panel/List/2");
		See("0/120", "Info/junLiang");
		Tap("InnerCity/Attack", "军粮不足");
	}

	[Fact]
	public void AStageBattlePlaysTheLeadAndTheHeroesToTheEndAndShowsTheReward()
	{
		Tap("Duplicate");
		Tap("Duplicate/duplicateBG/Panel/List/1");
		See("张角", "InnerCity/Master/name");
		Tap("InnerCity/Attack");
		Assert.True(Sent("Dungeons.attackStrongHold"));
		// RunUntil advances the game until the reward label exists and is not empty, with 3000 as
		// its limit.
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("BattleReward/des") != null && Label("BattleReward/des") != string.Empty, 3000));

		// The battle view keeps the fighters under Player/n and Enemy/n. FindChild walks those
		// paths through Transform.Find.
		Transform action = _System.battle.actionInfo.transform;
		Assert.Equal(800, action.FindChild("Player/1/Role").GetComponent<MyBattlerCharantBeHaviour>().curBlood);
		Assert.Equal(800, action.FindChild("Player/7/Role").GetComponent<MyBattlerCharantBeHaviour>().curBlood);
		// Player slots 1 and 7 end at 800 blood and enemy slot 4 at 0, as the shipped battle reply
		// plays out.
		Assert.Equal(0, action.FindChild("Enemy/4/Role").GetComponent<MyBattlerCharantBeHaviour>().curBlood);
		See("经验+75 银两+320 ", "BattleReward/des");
		See("[6C6C6C]经验丹[-]x2", "BattleReward/items/list/RewardItem(Clone)/Label");

		// Its close goes back to the city.
		Tap("BattleReward/close");
		// Closing the reward returns to the city; Main_UI must reappear within a limit of 900.
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Main_UI") != null, 900));
	}

	[Fact]
	public void EveryHeroMonsterAndRewardItemOfTheTablesFightsAndShowsWithoutArtOfItsOwn()
	{
		string battle = System.IO.File.ReadAllText(System.IO.Path.Combine(data, "replies/Dungeons.attackStrongHold.json"));
		// The heroes' ids become 3 and 4, and the single drop of two tool_01 becomes equip_02,
		// zuan_01 and jade_01 with counts 1, 2 and 3.
		Reply("Dungeons.attackStrongHold", battle.Replace("\"id\": 1,", "\"id\": 3,").Replace("\"id\": 2,", "\"id\": 4,")
			.Replace("[\"tool_01\"], \"goodscount\": [2]", "[\"equip_02\", \"zuan_01\", \"jade_01\"], \"goodscount\": [1, 2, 3]"));
		Tap("Duplicate");
		Tap("Duplicate/duplicateBG/Panel/List/1");
		Tap("InnerCity/Attack");
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("BattleReward/des") != null && Label("BattleReward/des") != string.Empty, 3000));

		Transform action = _System.battle.actionInfo.transform;
		Assert.Equal(3, action.FindChild("Player/1/Role").GetComponent<MyBattlerCharantBeHaviour>().id);
		Assert.Equal(4, action.FindChild("Player/7/Role").GetComponent<MyBattlerCharantBeHaviour>().id);
		Transform items = GameObject.Find("BattleReward/items/list").transform;
		// One row per item, in reply order: equip_02 x1 shows as 铁甲x1 and jade_01 x3 as 红玉x3. The
		// middle row, zuan_01, is checked by its sprite name rather than by a label.
		Assert.Equal(3, items.childCount);
		Assert.Equal("[00CC00]铁甲[-]x1", items.GetChild(0).FindChild("Label").GetComponent<UILabel>().text);
		Assert.Equal("zuan_01", items.GetChild(1).FindChild("item").GetComponent<UISprite>().spriteName);
		Assert.Equal("[00CC00]红玉[-]x3", items.GetChild(2).FindChild("Label").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ASweepShowsEachRoundThenTheRestInOneBatch()
	{
		Tap("Duplicate");
		Tap("Duplicate/duplicateBG/Panel/List/1");
		See("张角", "InnerCity/Master/name");
		Tap("InnerCity/con_atk");
		// The sweep page lists the stage's enemies, one line each with its count.
		See("黄巾兵x3\n黄巾力士x1\n", "SaoDang/enemy_tx");
		// A count typed and submitted sets the rounds, clamped to the cap (10).
		TypeCount("3");
		// A count of 3 gives a time of 00:06.
		See("00:06", "SaoDang/time");
		TypeCount("99");
		// A count of 99 is clamped to the cap and shows 10.
		See("10", "SaoDang/input/count");
		Tap("SaoDang/common_saodang");
		// The first round arrives in its own row before any speed-up.
		Assert.True(EngineLoop.RunUntil(() => Label("SaoDang/list/row/Times") == "第1轮战斗", 900));
		See("[6C6C6C]经验丹[-]x1  ", "SaoDang/list/row/win/item_reward");

		Tap("SaoDang/speed_up");
		// Speeding up asks for gold first; the yes sends the batch request for the rounds that
		// remain.
		Tap("GoldUseTips/Yes");
		Assert.True(Sent("Dungeons.clearStrongHoldBatch"));
		See("完成", "SaoDang/time");
		Transform rows = GameObject.Find("SaoDang/list").transform;
		// The batch row is the list's last child. The cap of 10 less the round already shown
		// leaves the 9 it reports.
		Transform batch = rows.GetChild(rows.childCount - 1);
		Assert.Equal("共进行9轮战斗[6C6C6C](胜利[00CC00]2[-]次)(失败[ff2222]1[-]次)", batch.FindChild("Times").GetComponent<UILabel>().text);
		Assert.Equal("[6C6C6C]经验丹[-]x1  [6C6C6C]铁矿石[-]x1  ", batch.FindChild("win/item_reward").GetComponent<UILabel>().text);
	}

	/// <summary>
	/// Taps the count field, types the count into it, then presses Return to submit it; the submit
	/// is what applies the clamp seen after 99.
	/// </summary>
	static void TypeCount(string count)
	{
		Tap("SaoDang/input/count");
		UnityPlayer.Command("type SaoDang/input/count " + count);
		UnityPlayer.Command("key Return");
	}

	[Fact]
	public void HeroDungeonsListTheHeroesAndOneClickFightsThemInTurn()
	{
		Tap("Duplicate");
		Tap("Duplicate/Info/HeroDungeons");
		See("[000000]掉落：[6C6C6C]铁剑", "HeroDungeons/list/item_0/DropText");
		// In the shipped data item_0 is already killed and item_1 is not.
		Assert.NotNull(GameObject.Find("HeroDungeons/list/item_0/killed"));
		Assert.Null(GameObject.Find("HeroDungeons/list/item_1/killed"));

		Tap("HeroDungeons/HeroOneClick");
		Tap("HeroDungeons/HeroAttack");
		Assert.True(Sent("Dungeons.attackHeroDungeonsBatch"));
		// The one-click attack loses to 吕布, yet item_1 still ends up marked killed.
		Assert.True(Toast("挑战吕布失败"));
		Assert.NotNull(GameObject.Find("HeroDungeons/list/item_1/killed"));
		See("[000000]掉落：[00CC00]红玉", "HeroDungeons/list/item_2/DropText");
	}

	[Fact]
	public void HeroChallengeOpensOnceAcceptedThenItsStagesBuffsAndRewards()
	{
		Tap("Duplicate");
		// The new building's notice is accepted before the challenge entry is tapped.
		Tap("Duplicate/NewBuildingTitle/OK");
		Tap("Duplicate/Info/Hero_Challenge");
		See("可挑战次数:2/3", "Hero_Challenge/times");
		Assert.Contains("每5关结算一次奖励", Label("Hero_Challenge/info"));

		Tap("Hero_Challenge/start");
		Tap("Hero_ChallengeStage/choose/dum2/skip");
		// After skipping stage dum2, 8 stars are left to spend on a buff.
		See("8", "Hero_ChallengeBuff/leftstar");
		Tap("Hero_ChallengeBuff/choose/dum");
		See("银两x5000\n将魂x20\n", "Hero_ChallengeReward/list");
		Tap("Hero_ChallengeReward/reward");
		Tap("Hero_ChallengeStage/choose/dum1/skip");
		See("1", "Hero_ChallengeBuff/leftstar");
		// After the next skip only 1 star remains, and the buff is refused.
		Tap("Hero_ChallengeBuff/choose/dum", "将星不足");
	}

	[Fact]
	public void ArenaShowsTheOpponentsChallengesTheChosenAndReplaysARecordedFight()
	{
		Tap("_Ranking");
		See("57", "_Ranking/Common_Rank/my_ranking");
		See("[C4730A]孙权", "_Ranking/list/top2/name");
		// An attempt bought for the cost that queren shows; the keep-win gift taken.
		Tap("_Ranking/plus");
		See("20", "queren/yuanbao");
		See("3", "queren/times");
		Tap("queren/yes");
		// The bought attempt shows as 6 in plusnum.
		See("6", "_Ranking/times/plusnum");
		See("X1", "_Ranking/conwin/count");
		Tap("_Ranking/conwin/conwin_reward");
		// Taking the keep-win gift empties its count label.
		See(string.Empty, "_Ranking/conwin/count");
		Tap("_Ranking/list/top2");
		See("53", "_Ranking/info/ranking");
		// The chosen opponent, at rank 53, is already under challenge in the shipped data, so the
		// challenge is refused.
		Tap("_Ranking/challenge", "孙权正在被挑战，请稍后再来");

		Tap("_Ranking/top");
		See("吕布", "_Ranking/Top_UI/list/row/name");
		Tap("_Ranking/Top_UI/back");
		Tap("_Ranking/record");
		Tap("_Ranking/recordscense/list/102");
		Assert.True(Sent("Challenge.getFightReplay"));
		// The recorded fight replays as a battle, and its reward line shows the recorded gains.
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("BattleReward/des") != null && Label("BattleReward/des") == "声望+150 将魂+40 ", 3000));
	}

	[Fact]
	public void ArenaDuringTheChestActivityShowsEachOpponentsChestAndTheChosenOnesReward()
	{
		// Opponent 2's chestColdDown of 90 seconds shows as 01:30. Its chestQuality 2 and
		// chestType 3 come out as 绿色银两宝箱. Opponent 1's rewardValue of 20 shows as 元宝20.
		Reply("Challenge.getChallengeRanking", @"{ ""myRank"": 57, ""challengeTimes"": 5,
			""challengeChestActTime"": 600, ""challengeReward"": { ""reputation"": 50, ""assets"": 2000 }, ""myReward"": {}, ""dailyReward"": true,
			""ranking"": { ""1"": { ""userHead"": ""2"", ""userName"": ""曹操"", ""reward"": {}, ""chestQuality"": 4, ""chestType"": 1, ""rewardValue"": 20 },
				""2"": { ""userHead"": ""3"", ""userName"": ""孙权"", ""reward"": {}, ""chestQuality"": 2, ""chestType"": 3, ""chestColdDown"": 90, ""rewardValue"": 5000 } } }");
		Tap("_Ranking");
		See("[dd23ff]元宝20", "_Ranking/active_Rank/reward");
		See("2000", "_Ranking/active_Rank/reward_item/reward1");
		See("[00CC00]01:30", "_Ranking/list/top2/box_time");
		Tap("_Ranking/list/top2");
		See("[00CC00]绿色银两宝箱", "_Ranking/active_Rank/name");
		// While the chest activity runs, the active_Rank panel stands in place of Common_Rank.
		Assert.Null(GameObject.Find("_Ranking/Common_Rank/my_ranking"));
	}

	[Fact]
	public void ArenaActivityShowsItsRulesAndThatItHasNotBegun()
	{
		Tap("Main_UI/activity_list/5");
		// The rule label fills only once the page has loaded, so RunUntil waits for its text.
		Assert.True(EngineLoop.RunUntil(() => Label("Rank_activity_UI/rule").StartsWith("擂台争霸"), 900));
		Tap("Rank_activity_UI/btn_go", "活动未开始，敬请期待");
	}

	[Fact]
	public void RankingBoardShowsMyRankAndTheFirstPlayers()
	{
		Tap("Main_UI/tool/tool_h/ranking");
		Assert.True(Sent("Ranking.getRanking"));
		See("14", "Common_rank/my_rank");
		See("孙权", "Common_rank/list/row(Clone)/name");
		See("87500", "Common_rank/list/row(Clone)/value");
	}

	[Fact]
	public void TreasureHuntAsksForThePriceTheServerSet()
	{
		// Raising the twelve-find cost from 50 to 60 in the reply shows that the button and the
		// gold prompt both take the price from the server.
		Reply("XunBao.showXunbao", System.IO.File.ReadAllText(System.IO.Path.Combine(data, "replies", "XunBao.showXunbao.json")).Replace("\"2\": { \"cost\": 50 }", "\"2\": { \"cost\": 60 }"));
		Tap("Main_UI/tool/tool_h/freshman_book");
		Tap("freshman_book_new/resource");
		Tap("freshman_book_new/pages/resource/XB");
		See("【60元宝】", "XB_UI/find_12/cost");
		Tap("XB_UI/find_12");
		Assert.Contains("[ff2222]60[-]", Label("GoldUseTips/Label2"));
	}

	[Fact]
	public void TreasureHuntFromTheHelpBookFindsOnceTwelveAndFiftyTimes()
	{
		Tap("Main_UI/tool/tool_h/freshman_book");
		Tap("freshman_book_new/resource");
		Tap("freshman_book_new/pages/resource/XB");
		See("铁剑", "XB_UI/reward_2/name");
		// The first single find is free today.
		See("[00CC00]今天免费1次", "XB_UI/find_1/cost");
		Tap("XB_UI/find_1");
		See("[FFCC66]寻宝1次:\n[ffebcd][6C6C6C]经验丹[ffebcd]X2\n", "XB_UI/reward/info");
		Tap("XB_UI/find_12");
		Tap("GoldUseTips/Yes");
		// The twelve-find costs gold, and its result heads the info text.
		Assert.StartsWith("[FFCC66]寻宝12次:", Label("XB_UI/reward/info"));

		Tap("XB_UI/find_50");
		// Fifty finds are first refused for lack of gold. The reply then set for the type=3
		// request lets the next try succeed, and its result goes above the earlier twelve-find
		// text.
		Tap("GoldUseTips/Yes", "元宝不足");
		Reply("XunBao.xunbao.type=3",
			@"{ ""finalReward"": 1500, ""xunbaoType"": ""寻宝50次"", ""rewardList"": [ { ""level"": 2, ""toolName"": ""红玉"", ""toolCount"": 5 } ] }");
		Tap("XB_UI/find_50");
		Tap("GoldUseTips/Yes");
		Assert.StartsWith("[FFCC66]寻宝50次:\n[ffebcd][00CC00]红玉[ffebcd]X5\n[FFCC66]寻宝12次:", Label("XB_UI/reward/info"));
	}
}
