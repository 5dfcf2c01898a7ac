/*
 * Drives the palace jobs of the main city through UnityPlayer commands against the StandIn server
 * from StandInTest. Each test logs in afresh in the constructor and closes the Continuous_log_in
 * panel. It then taps through one job with HostPlay's Tap, See and Shows. It counts entries in
 * server.Requests to show that a refused action never reached the server.
 */
using System;
using UnityEngine;
using Xunit;
using static HostPlay;

// The palace's jobs from the main city, through the host's commands on the game server stand-in
// with its shipped data: salary, force levy and promotion, the generals and their equipment, the
// formation, the constellations.
public class PalaceJobTests : StandInTest
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test starts from its own login.
	/// </summary>
	public PalaceJobTests()
	{
		LogIn();
		UnityPlayer.Command("tap Continuous_log_in/close");
	}

	[Fact]
	public void PalaceGivesTheSalaryLeviesForGoldUntilItRunsShortAndPromotes()
	{
		// The raw command opens the palace without Tap's checks that no request is in flight.
		UnityPlayer.Command("tap Ground");
		See("县令", "Ground/FengLu_UI/zhiwei");
		See("20", "Ground/FengLu_UI/qiangzheng_yuanbao");
		Tap("Ground/FengLu_UI/LQ");
		// Assets are shown with a thousands separator.
		See("1,500", "Ground/FengLu_UI/assets");

		// The first levy is confirmed through GoldUseTips and raises its shown cost from 20 to
		// 120.
		Tap("Ground/FengLu_UI/QZ");
		Tap("GoldUseTips/Yes");
		See("120", "Ground/FengLu_UI/qiangzheng_yuanbao");
		See("今天可强征：1/10", "Ground/FengLu_UI/strong_times");
		Tap("Ground/FengLu_UI/QZ");
		// The second levy is turned down on the client with a toast: the request count stays at
		// one.
		Tap("GoldUseTips/Yes", "元宝不足");
		Assert.Equal(1, Array.FindAll(server.Requests, r => r == "Palace.getForceReplyBatch").Length);

		// GZ previews the next rank, and SG confirms the promotion.
		Tap("Ground/FengLu_UI/GZ");
		See("县丞", "Ground/FengLu_UI/GZ_info/after/gz");
		Tap("Ground/FengLu_UI/GZ_info/SG", "晋升为县丞");
		See("县丞", "Ground/FengLu_UI/GZ_info/current/gz");
	}

	[Fact]
	public void TheHeadOpensTheGeneralsWhoseHeroPutsOnAnEquipmentOfTheBag()
	{
		UnityPlayer.Command("tap Main_UI/head");
		See("[00CC00]关羽", "Ground/General_UI/name");
		See("[6C6C6C]铁剑", "Ground/General_UI/equip1");
		See("2", "Ground/General_UI/bag");

		Tap("Ground/General_UI/bag_list/list/21");
		See("防御[00aeef]+40", "windows/shuxing");
		// The change of equipment asks for the hero page again, so it is requested twice: once on
		// opening and once after the change.
		Tap("Ground/General_UI/equip_btn", "更换装备成功");
		Assert.Equal(2, Array.FindAll(server.Requests, r => r == "Palace.getHeroPage").Length);

		Tap("Ground/General_UI/bag_list/list/22");
		// Item 22 is refused before any request, with a toast about the hero's level.
		Tap("Ground/General_UI/equip_btn", "武将等级不足20级，不能装备玉佩");
	}

	[Fact]
	public void FormationTakesHeroesByDragUpToTheCountAllowedAndSavesIt()
	{
		// F is the path prefix of the formation panel.
		const string F = "Ground/BuZhen_UI/";
		UnityPlayer.Command("tap Ground");
		Tap("Ground/tab2");
		See("2/5", F + "men_num");
		Assert.True(Shows(F + "buzhen_generalList/5", "2 [zhangfei]"));

		// 赵云 from the list into an empty slot: the third of three allowed.
		Assert.Equal(string.Empty, UnityPlayer.Command("drag " + F + "General_List/3/head " + F + "buzhen_generalList/1"));
		Assert.True(Shows(F + "buzhen_generalList/1", "3 [zhaoyun]"));
		Assert.True(Shows(F + "General_List/3", "inwar [inwar]"));
		See("3/5", F + "men_num");
		See("36", F + "speed");
		// A fourth hero exceeds the count allowed at this rank, so a toast refuses it.
		UnityPlayer.Command("drag " + F + "General_List/4/head " + F + "buzhen_generalList/3");
		Assert.True(Toast("需要升官提高出战人数"));

		// Two slots swap; a slot dropped on the list leaves the line-up.
		UnityPlayer.Command("drag " + F + "buzhen_generalList/1 " + F + "buzhen_generalList/5");
		Assert.True(Shows(F + "buzhen_generalList/1", "2 [zhangfei]"));
		// Dropping slot 2 on the list takes that hero out of the line-up, and the speed falls to
		// 24.
		UnityPlayer.Command("drag " + F + "buzhen_generalList/2 " + F + "General_List/1/head");
		See("24", F + "speed");
		Assert.DoesNotContain("[guanyu]", UnityPlayer.Command("show " + F + "buzhen_generalList"));

		Tap(F + "save", "保存阵型成功");
	}

	[Fact]
	public void ConstellationShowsTheChosenStarMapLightsAStarAndRefusesAWingNotWon()
	{
		// Picking xuanwu shows its exp and its star map's sprites.
		UnityPlayer.Command("tap Ground");
		Tap("Ground/tab3");
		Tap("Ground/XingXiu_UI/ChooseXingXiu/xuanwu");
		See("40", "Ground/XingXiu_UI/exp_f");
		See("花费1000银两\n获得20星宿经验", "Ground/XingXiu_UI/button_des");
		Assert.Equal("ball_xuanwu", GameObject.Find("Ground/XingXiu_UI/map/stars/xuanwu_p/point_1").GetComponent<UISprite>().spriteName);

		// Lighting a star raises exp_f from 40 to 80, shows a critType1 effect and turns on star
		// 4's front sprite.
		Tap("Ground/XingXiu_UI/btns/Dianxing_Btn");
		See("80", "Ground/XingXiu_UI/exp_f");
		Assert.NotNull(GameObject.Find("critType1"));
		Assert.True(GameObject.Find("Ground/XingXiu_UI/star/4/front").GetComponent<UISprite>().enabled);

		// A touch on point_4 shows the wing preview; trying it on without owning the wing gets a
		// refusal toast.
		Tap("Ground/XingXiu_UI/map/stars/xuanwu_p/point_4");
		See("初阶玄武之翼预览", "Ground/XingXiu_UI/wing/huanhua_p/huanhua_title");
		Tap("Ground/XingXiu_UI/wing/huanhua_p/huanhua", "尚未获得初阶玄武之翼");
	}
}
