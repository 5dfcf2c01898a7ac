using System;
using UnityEngine;
using Xunit;
using static HostPlay;

// The palace's jobs from the main city, through the host's commands on the game server stand-in
// with its shipped data: salary, force levy and promotion, the generals and their equipment, the
// formation, the constellations.
public class PalaceJobTests : StandInTest
{
	public PalaceJobTests()
	{
		LogIn();
		UnityPlayer.Command("tap Continuous_log_in/close");
	}

	[Fact]
	public void PalaceGivesTheSalaryLeviesForGoldUntilItRunsShortAndPromotes()
	{
		UnityPlayer.Command("tap Ground");
		See("县令", "Ground/FengLu_UI/zhiwei");
		See("20", "Ground/FengLu_UI/qiangzheng_yuanbao");
		Tap("Ground/FengLu_UI/LQ");
		See("1,500", "Ground/FengLu_UI/assets");

		Tap("Ground/FengLu_UI/QZ");
		Tap("GoldUseTips/Yes");
		See("120", "Ground/FengLu_UI/qiangzheng_yuanbao");
		See("今天可强征：1/10", "Ground/FengLu_UI/strong_times");
		Tap("Ground/FengLu_UI/QZ");
		Tap("GoldUseTips/Yes", "元宝不足");
		Assert.Equal(1, Array.FindAll(server.Requests, r => r == "Palace.getForceReplyBatch").Length);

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
		Tap("Ground/General_UI/equip_btn", "更换装备成功");
		Assert.Equal(2, Array.FindAll(server.Requests, r => r == "Palace.getHeroPage").Length);

		Tap("Ground/General_UI/bag_list/list/22");
		Tap("Ground/General_UI/equip_btn", "武将等级不足20级，不能装备玉佩");
	}

	[Fact]
	public void FormationShowsTheLineUpAndTheChosenHeroAndSavesIt()
	{
		UnityPlayer.Command("tap Ground");
		Tap("Ground/tab2");
		See("2/5", "Ground/BuZhen_UI/men_num");
		Assert.NotNull(GameObject.Find("Ground/BuZhen_UI/buzhen_generalList/5/2"));
		Tap("Ground/BuZhen_UI/General_List/3/cell");
		See("[00aeef]赵云", "Ground/BuZhen_UI/GenInfo/gen_name");

		Tap("Ground/BuZhen_UI/save", "保存阵型成功");
	}

	[Fact]
	public void ConstellationShowsTheChosenStarMapLightsAStarAndRefusesAWingNotWon()
	{
		UnityPlayer.Command("tap Ground");
		Tap("Ground/tab3");
		Tap("Ground/XingXiu_UI/ChooseXingXiu/xuanwu");
		See("40", "Ground/XingXiu_UI/exp_f");
		See("花费1000银两\n获得20星宿经验", "Ground/XingXiu_UI/button_des");
		Assert.Equal("ball_xuanwu", GameObject.Find("Ground/XingXiu_UI/map/stars/xuanwu_p/point_1").GetComponent<UISprite>().spriteName);

		Tap("Ground/XingXiu_UI/btns/Dianxing_Btn");
		See("80", "Ground/XingXiu_UI/exp_f");
		Assert.NotNull(GameObject.Find("critType1"));
		Assert.True(GameObject.Find("Ground/XingXiu_UI/star/4/front").GetComponent<UISprite>().enabled);

		Tap("Ground/XingXiu_UI/map/stars/xuanwu_p/point_4");
		See("初阶玄武之翼预览", "Ground/XingXiu_UI/wing/huanhua_p/huanhua_title");
		Tap("Ground/XingXiu_UI/wing/huanhua_p/huanhua", "尚未获得初阶玄武之翼");
	}
}
