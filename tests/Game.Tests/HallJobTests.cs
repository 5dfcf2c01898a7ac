/*
 * Tests the hero hall, workshop, jade hall and battle through HostPlay's Tap and See, imported
 * with using static. Tap asserts that no request is in flight, taps, optionally waits for a toast
 * and then waits for the reply. See polls a label until it shows exactly the text. Every test
 * starts with the constructor's login, and most then dismiss the Continuous_log_in popup and open
 * a building. Panel and Text look objects up under UISystemManager.uiManager.
 */
using UnityEngine;
using Xunit;
using static HostPlay;

// The hero hall, workshop, jade hall and battle jobs: the game logged in to the game server
// stand-in, whose replies are its shipped data or ones the test writes; the player's taps (or a
// request sent through NetWorld) go out and the replies come back through NetWorld's handlers to
// the panels.
public class HallJobTests : StandInTest
{
	public HallJobTests()
	{
		LogIn();
	}

	/// <summary>
	/// Returns null until the named panel is a child of uiManager, which lets the battle test use
	/// it as a RunUntil condition.
	/// </summary>
	static Transform Panel(string name)
	{
		return UISystemManager.uiManager.transform.FindChild(name);
	}

	/// <summary>
	/// Throws if the path or its UILabel is missing. In the reward wait, the &amp;&amp; evaluates
	/// Text only once Panel has found the panel.
	/// </summary>
	static string Text(Transform t, string path)
	{
		return t.FindChild(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void WorkshopStrengthensForgesAndSealsTheHerosEquipmentAndListsTheJades()
	{
		// Sent as a bare command rather than through Tap: its result is not asserted and no reply
		// is awaited, so the test goes on whether or not the popup is open.
		UnityPlayer.Command("tap Continuous_log_in/close");
		UnityPlayer.Command("tap SBF");
		See("[00CC00]青龙刀", "SBF/QH_UI/equip_name");
		See("银两1200", "SBF/QH_UI/cost");
		See("80%", "SBF/QH_UI/success");
		// Tapping the armor slot switches the named equipment. The weapon is chosen again before
		// qianghua, so the strengthening acts on the weapon and its level then reads +4.
		Tap("SBF/QH_UI/fangju_bg/fangju");
		See("[00CC00]铁甲", "SBF/QH_UI/equip_name");
		Tap("SBF/QH_UI/weapon_bg/weapon");
		Tap("SBF/QH_UI/qianghua", "强化成功");
		See("+4", "SBF/QH_UI/level");
		Tap("SBF/QH_UI/onekey", "银两不足，无法一键强化");

		Tap("SBF/tab1");
		See("[ff2222]精铁 1/3", "SBF/ZZ_UI/cailiao/1");
		Tap("SBF/ZZ_UI/zhuzao");
		See("[00aeef]青龙偃月刀", "SBF/ZZ_UI/equip_name");

		Tap("SBF/tab4");
		See("封魔石x3", "SBF/FM_UI/stone");
		Tap("SBF/FM_UI/fengmo");
		See("+45 (8%)", "SBF/FM_UI/current");
		// The blessing after sealing raises the shown value from +45 (8%) to +48 (9%).
		Tap("SBF/FM_UI/zhufu");
		See("+48 (9%)", "SBF/FM_UI/current");

		Tap("SBF/tab2");
		See("[00aeef]蓝玉x1", "SBF/XQ_UI/yushi/1/name");
	}

	[Fact]
	public void BattlePlaysTheRecordToItsEndAndShowsTheReward()
	{
		// The record has one unit on each side, both at pos 4. In round one the attacker's -200
		// takes the defender from 300 to 100. In round two the defender's -150 takes the attacker
		// from 1000 to 850, then the attacker's -100 takes the defender to 0. These numbers give
		// the asserted 850, the blood scale 850/1000 = 0.85, the defender's Death behaviour and
		// round 2.
		Reply("Battle.show", @"{ ""battlemsg"": { ""result"": 1, ""reward"": { ""exp"": 50, ""asset"": 20 },
			""header"": { ""type"": 1,
				""attacker"": { ""info"": { ""sex"": 1, ""type"": 1, ""name"": ""刘备"", ""level"": 10, ""wing"": -1, ""weapon"": """" },
					""units"": [ { ""id"": 0, ""pos"": 4, ""hits"": 1000, ""maxHitPoint"": 1000, ""level"": 10 } ] },
				""defender"": { ""info"": { ""sex"": 2, ""type"": 1, ""name"": ""貂蝉"", ""level"": 8, ""wing"": -1, ""weapon"": """" },
					""units"": [ { ""id"": 0, ""pos"": 4, ""hits"": 300, ""maxHitPoint"": 300, ""level"": 8 } ] } },
			""procedure"": [
				[ { ""atk"": true, ""pos"": 4, ""fight"": 20, ""targets"": [ { ""atk"": false, ""pos"": 4, ""hits"": -200, ""fight"": 10 } ] } ],
				[ { ""atk"": false, ""pos"": 4, ""targets"": [ { ""atk"": true, ""pos"": 4, ""hits"": -150, ""result"": 2 } ] },
				  { ""atk"": true, ""pos"": 4, ""targets"": [ { ""atk"": false, ""pos"": 4, ""hits"": -100 } ] } ] ] } }");

		_System.netWorld.SendQuestionScenceInfo("Battle.show", false);
		// BattlerUI must appear within 600. The second wait is for a non-empty des text, not just
		// for the reward panel to exist.
		Assert.True(EngineLoop.RunUntil(() => Panel("BattlerUI") != null, 600));
		Assert.True(EngineLoop.RunUntil(() => Panel("BattleReward") != null && Text(Panel("BattleReward"), "des") != string.Empty, 3000));

		Transform action = _System.battle.actionInfo.transform;
		// Units are found under Player and Enemy by the pos they have in the record, 4.
		MyBattlerCharantBeHaviour liu = action.FindChild("Player/4/Role").GetComponent<MyBattlerCharantBeHaviour>();
		MyBattlerCharantBeHaviour diao = action.FindChild("Enemy/4/Role").GetComponent<MyBattlerCharantBeHaviour>();
		Assert.Equal(850, liu.curBlood);
		// The third argument is the decimal precision of the float comparison.
		Assert.Equal(0.85f, action.FindChild("Player/4/Blood").localScale.x, 3);
		Assert.Equal(0, diao.curBlood);
		Assert.Equal("Death", diao.GetComponent<MyBehaviourController>().currentBehaviourName);
		Assert.Equal("第[fffd34]2[-]回合", Text(Panel("BattlerUI"), "Battleinfo(Clone)/round"));
		Assert.Equal("经验+50 银两+20 ", Text(Panel("BattleReward"), "des"));
		// Result 1 in the record gives the Win sprite; the reward's exp 50 and asset 20 give the
		// des text checked above.
		Assert.Equal("Win", Panel("BattleReward").FindChild("bg").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void HeroRecruitListsTheHeroesOnOfferAndRecruitsTheChosenOne()
	{
		UnityPlayer.Command("tap Continuous_log_in/close");
		UnityPlayer.Command("tap DJT");
		const string list = "DJT/Choose_general_UI/general_list/list/";
		See("[dd23ff]马超", list + "4/name");
		See("Lv20", list + "4/level");

		Tap(list + "4");
		// Row 4 is Lv20, and recruiting it is refused with a toast naming level 20. Row 3 is then
		// chosen and recruited instead.
		Tap("DJT/Choose_general_UI/recruit", "等级不足20级，不能招募马超");

		Tap(list + "3");
		Tap("DJT/Choose_general_UI/recruit");
		See("成功招募[00aeef]赵云", "Get_Hero/info");
		// A recruited hero's row leaves the list, so a Find on its path gives null.
		Assert.Null(GameObject.Find(list + "3"));

		// Back in the city, the main data names a hero that can be recruited now: its tip leads
		// to the recruit page with that hero chosen.
		Tap("Get_Hero/close");
		// The reply is set before DJT/Close, so it is in place when the return to the city brings
		// the main data. Its hero with heroId 4 is what the tip then offers.
		Reply("User.mainData", @"{ ""recruitAbleHero"": [ { ""heroId"": 4, ""name"": ""马超"", ""quality"": 4, ""desc"": ""西凉锦马超"" } ] }");
		Tap("DJT/Close");
		See("[dd23ff]马超", "New_hero/name");
		See("铁骑", "New_hero/skill_name");
		Tap("New_hero/btns/go");
		See("Lv20", list + "4/level");
		// Following the tip leaves row 4 chosen and row 3 not: only row 4's choose sprite is
		// enabled.
		Assert.True(GameObject.Find(list + "4/choose").GetComponent<UISprite>().enabled);
		Assert.False(GameObject.Find(list + "3/choose").GetComponent<UISprite>().enabled);
	}

	[Fact]
	public void HeroHallRefinesTheChosenHerosSoulPassesOnAHerosLevelAndTrainsAHero()
	{
		UnityPlayer.Command("tap Continuous_log_in/close");
		UnityPlayer.Command("tap DJT");
		Tap("DJT/tab1");
		// The power label follows the chosen row: 80/95 when the page opens, and 70/90 after row 2
		// is tapped.
		See("80/95", "DJT/LianHun_UI/power");
		Tap("DJT/LianHun_UI/general_list/list/2");
		See("70/90", "DJT/LianHun_UI/power");

		Tap("DJT/LianHun_UI/general_list/list/1");
		// Refining shows pending changes (+3, -2) without applying them. Save adds the +3 to 80,
		// giving 83/95, and empties the change label.
		Tap("DJT/LianHun_UI/lianhun_btn");
		See("[00CC00]+3", "DJT/LianHun_UI/change_power");
		See("[ff2222]-2", "DJT/LianHun_UI/change_command");
		See("2", "DJT/lianhun_free");
		Tap("DJT/LianHun_UI/save_btn");
		See("83/95", "DJT/LianHun_UI/power");
		See(string.Empty, "DJT/LianHun_UI/change_power");

		Tap("DJT/tab2");
		// Row 2 is picked first and row 1 second. The preview shows level 10 before and 12 after,
		// and after confirming, row 1 reads Lv12.
		Tap("DJT/Chuancheng_UI/general_list/list/2");
		Tap("DJT/Chuancheng_UI/general_list/list/1");
		See("10", "DJT/Chuancheng_UI/show/before/level");
		See("12", "DJT/Chuancheng_UI/show/after/level");
		Tap("DJT/Chuancheng_UI/confirm_btn", "传承成功");
		See("Lv12", "DJT/Chuancheng_UI/general_list/list/1/level");

		Tap("DJT/tab3");
		See("20", "DJT/PeiYang_UI/cost");
		Tap("DJT/PeiYang_UI/peiyang_btn");
		See("武力2 统帅1 智力-1", "DJT/PeiYang_UI/change");
		See("2", "DJT/PeiYang_UI/pinjie");
	}

	[Fact]
	public void JadeHallDrillsAHoleSetsAJadeAndCompoundsJades()
	{
		UnityPlayer.Command("tap Continuous_log_in/close");
		UnityPlayer.Command("tap YST");
		See("银两500", "YST/DK_UI/drill_info/assets");
		See("3", "YST/DK_UI/drill_info/icon_count");
		// Hole 2 starts with its lock_on sprite shown; a successful drill switches it to lock_off.
		Assert.True(GameObject.Find("YST/DK_UI/holes/2/lock_on").GetComponent<UISprite>().enabled);
		Tap("YST/DK_UI/one_time", "打孔成功");
		Assert.True(GameObject.Find("YST/DK_UI/holes/2/lock_off").GetComponent<UISprite>().enabled);
		// The armor shows x0 drills, so the same button then gives the shortage toast instead of
		// drilling.
		Tap("YST/DK_UI/fangju_bg/fangju");
		See("x0", "YST/DK_UI/drill_info/icon_count");
		Tap("YST/DK_UI/one_time", "打孔钻不足");

		Tap("YST/tab1");
		See("[00CC00]红玉x3", "YST/XQ_UI/yushi/0/name");
		Tap("YST/XQ_UI/yushi/0");
		// Setting the jade reports the hole in the warning label and takes one from the stack, 3
		// to 2. The hole's sprite then becomes yushi1.
		See("[00CC00]孔2镶嵌成功", "YST/XQ_UI/warm_tx");
		See("[00CC00]红玉x2", "YST/XQ_UI/yushi/0/name");
		Assert.Equal("yushi1", GameObject.Find("YST/XQ_UI/holes/1/baoshi/tx").GetComponent<UISprite>().spriteName);

		Tap("YST/tab2");
		Tap("YST/HC_UI/list/grid/Baoshi_role");
		See("[00aeef]赤玉", "YST/HC_UI/new_name");
		Tap("YST/HC_UI/hecheng", "合成成功");
		// Child 1 of the grid shows jade_03, the sprite of the compounded jade.
		Assert.Equal("jade_03", GameObject.Find("YST/HC_UI/list/grid").transform.GetChild(1).GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void EquipmentDetailsListASetJadeWhoseDescriptionHasNoPlus()
	{
		// The weapon in slot 1 has one hole, keyed 0. Its jade has a description with no plus sign
		// and empty effectValues, and the details window must still list it.
		Reply("Jade.getHeroList", @"{ ""mountCostParam"": 100, ""heroList"": [ { ""heroId"": 3, ""name"": ""赵云"", ""head"": ""zhaoyun"", ""quality"": 2, ""level"": 8,
			""equipments"": { ""1"": { ""toolIndexName"": ""equip_01"", ""myToolId"": 21, ""name"": ""铁剑"", ""quality"": 1, ""type"": 2, ""subType"": 1,
				""strengthenLevel"": 0, ""tooDesc"": """", ""count"": 1, ""effectValues"": { ""attack"": { ""number"": 20 } }, ""fengmoLevel"": 0, ""fengmoValues"": {},
				""holes"": { ""holeCount"": 1, ""0"": { ""toolIndexName"": ""jade_02"", ""myToolId"": 51, ""name"": ""蓝玉"", ""quality"": 2, ""type"": 4,
					""subType"": 1, ""count"": 1, ""tooDesc"": ""镶嵌后提升防御。"", ""effectValues"": {} } } } } } ] }");
		UnityPlayer.Command("tap Continuous_log_in/close");
		UnityPlayer.Command("tap YST");
		// Waiting for the drill page's cost label ensures the page has loaded before the weapon is
		// tapped with a bare command.
		See("银两500", "YST/DK_UI/drill_info/assets");
		UnityPlayer.Command("tap YST/DK_UI/weapon_bg/weapon");
		// Hole key 0 is shown in grey as 孔1, followed by the jade's description, its name in
		// parentheses and a newline.
		See("[6C6C6C]孔1[-]  镶嵌后提升防御。(蓝玉)[-]\n", "windows/area/1/value");
	}

	[Fact]
	public void JadeCompoundListsJadesWhoseKeysWouldMeet()
	{
		// 1032 at position 0 and 32 at position 1 both give the key 1032.
		Reply("Jade.confirmCompoundJade", @"{ ""oneKey"": false, ""newJadeList"": [
			{ ""toolIndexName"": ""jade_02"", ""myToolId"": 1032, ""name"": ""蓝玉"", ""quality"": 3, ""type"": 4, ""subType"": 2, ""count"": 1,
				""tooDesc"": ""防御+15"", ""effectValues"": { ""defense"": { ""number"": 15 } } },
			{ ""toolIndexName"": ""jade_03"", ""myToolId"": 32, ""name"": ""赤玉"", ""quality"": 3, ""type"": 4, ""subType"": 1, ""count"": 1,
				""tooDesc"": ""攻击+30"", ""effectValues"": { ""attack"": { ""number"": 30 } } } ] }");
		UnityPlayer.Command("tap Continuous_log_in/close");
		UnityPlayer.Command("tap YST");
		Tap("YST/tab2");
		Tap("YST/HC_UI/list/grid/Baoshi_role");
		Tap("YST/HC_UI/hecheng", "合成成功");
		// This is the same grid check as after the shipped reply. It shows that the second new
		// jade, whose key matches the first's, still reaches child 1.
		Assert.Equal("jade_03", GameObject.Find("YST/HC_UI/list/grid").transform.GetChild(1).GetComponent<UISprite>().spriteName);
	}
}
