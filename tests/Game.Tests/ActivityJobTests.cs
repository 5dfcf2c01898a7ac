using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static HostPlay;

// The activities hub and its gift, rebate and MoneyGo pages, paying, the VIP pages and the VIP shop,
// played through the host's commands from the main city on the game server stand-in's shipped data.
public class ActivityJobTests : StandInTest
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from its own login. Only the
	/// daily login window is closed here; the news board stays open, and the gift code test taps
	/// it.
	/// </summary>
	public ActivityJobTests()
	{
		LogIn();
		Tap("Continuous_log_in/close");
	}

	/// <summary>
	/// The host's text for the object at the path; the asserts search it for entries such as
	/// "present [present]" or "num [num4]".
	/// </summary>
	static string Show(string path)
	{
		return UnityPlayer.Command("show " + path);
	}

	/// <summary>The hub from the main city's tool bar, on its special tab.</summary>
	static void OpenSpecialTab()
	{
		Tap("Main_UI/tool/tool_h/event");
		Tap("Activity_UI/special");
	}

	[Fact]
	public void ActivitiesHubShowsEachTabsList()
	{
		Tap("Main_UI/tool/tool_h/event");
		Assert.True(Shows("Activity_UI/EveryDay_UI/list/2/name", "世界BOSS"));
		Assert.True(Shows("Activity_UI/EveryDay_UI/list/1/action", "点击查看"));
		Assert.Contains("0 [icon_gold]", Show("Activity_UI/EveryDay_UI/list/2/rward"));

		Tap("Activity_UI/special");
		Assert.True(Shows("Activity_UI/Special_UI/list/12/name", "充值返利"));
		Assert.Contains("present [present]", Show("Activity_UI/Special_UI/list/10"));
		// Switching tabs removes the previous tab's list, so Find gives null for it.
		Assert.Null(GameObject.Find("Activity_UI/EveryDay_UI"));

		Tap("Activity_UI/festival");
		Assert.NotNull(GameObject.Find("Activity_UI/Festival_UI"));
		Tap("Activity_UI/everyday");
		Assert.True(Shows("Activity_UI/EveryDay_UI/list/1/name", "犒赏三军"));

		// A row to look at shows its tip, whose OK only closes it: the game goes on.
		Tap("Activity_UI/EveryDay_UI/list/1");
		Assert.True(Shows("TipOne/GameObject/Des", "参与犒赏三军活动可获取大量军粮"));
		Tap("TipOne/GameObject/OK");
		// A tenth of a second of game time lets the tip finish closing before the check that it is
		// gone.
		UnityPlayer.Command("wait 0.1");
		Assert.Null(GameObject.Find("TipOne"));
		Assert.False(EngineLoop.QuitRequested);
	}

	[Fact]
	public void GiftCodeAndOpenServerGiftsAreClaimed()
	{
		Tap("Notice/get_p");
		// The second argument is the text the tap is expected to bring up: with the input empty it
		// asks for a code; after the code is typed it reports the gift.
		Tap("Get_Present/get_present", "请输入礼包码");
		UnityPlayer.Command("type Get_Present/Input XSL8-2Q7K-M3PD");
		Tap("Get_Present/get_present", "兑换成功，获得新手礼包");
		Tap("Get_Present/back");

		OpenSpecialTab();
		Tap("Special_UI/list/13");
		Assert.True(Shows("Upgrade_present/list/2/day", "第2重"));
		Assert.True(Shows("Upgrade_present/list/1/btn_get/label", "已领"));
		Tap("Upgrade_present/back");
		Tap("Special_UI/list/11");
		Assert.True(Shows("General_present/main_name", "开服招募武将"));
		Tap("General_present/list/2/btn_get", "领取成功，获得元宝x100");
	}

	[Fact]
	public void RechargeRebateShowsTheTiersAndClaimsOne()
	{
		OpenSpecialTab();
		Tap("Special_UI/list/12");
		Assert.True(Shows("Recharge_rebate/recharged", "已充值：5280"));
		Assert.True(Shows("Recharge_rebate/list/102/reward1", "[00aeef]红玉x2[-]"));

		// Claiming tier 102 shows its reward and turns on that row's get sprite. Tier 103 is
		// refused on the shipped data.
		Tap("Recharge_rebate/list/102", "获得经验丹x10");
		Assert.True(GameObject.Find("Recharge_rebate/list/102/get").GetComponent<UISprite>().enabled);
		Tap("Recharge_rebate/list/103", "获取奖励失败");
	}

	[Fact]
	public void MoneyGoIconOpensItsPage()
	{
		Assert.Contains("icon [moneygo_reputation]", Show("activity_list/17"));
		Tap("activity_list/17");
		Assert.True(Shows("MoneyGo_UI/time", "每日12:00-24:00"));
		Tap("MoneyGo_UI/Close");
		Assert.StartsWith("Main_UI", Show("Main_UI"));
	}

	[Fact]
	public void PayingAsksForTheFirstRechargeAndPaysNothing()
	{
		Tap("Main_UI/tool/tool_s/Prepaid");
		Tap("Pay/c50");
		Assert.Contains("yes [yes]", Show("Pay/c50"));
		Tap("Pay/ok");
		// OK only asks the server about a first recharge; the FirstPay prompt is then confirmed
		// away.
		Assert.True(Sent("ActivityOpen.checkFirstRecharge"));
		Tap("FirstPay/confirm");

		Tap("Pay/c1000");
		Tap("Pay/ok");
		// The second OK must bring a second checkFirstRecharge into the server's request log
		// within RunUntil's limit of 300. The gold label still reads 100 afterwards, so nothing
		// was paid.
		Assert.True(EngineLoop.RunUntil(() => Array.FindAll(server.Requests, r => r == "ActivityOpen.checkFirstRecharge").Length == 2, 300));
		UnityPlayer.Command("wait 1");
		Assert.Null(GameObject.Find("FirstPay"));
		Assert.True(Shows("Main_UI/gold", "100"));
	}

	[Fact]
	public void VipLoginTreasureIsTakenOnceAndThePrivilegesPageThrough()
	{
		Assert.True(Shows("VipLogin_UI/mine", "VIP3每日登录可领取元宝x100"));
		Tap("VipLogin_UI/btn_viplogin_get", "领取成功");
		// The claim of 100 takes the gold from 100 to 200; a second claim the same day fails.
		Assert.True(Shows("Main_UI/gold", "200"));
		Tap("VipLogin_UI/btn_viplogin_get", "领取失败");
		// The claim hides the city's treasure button: a touch no longer reaches it.
		Assert.StartsWith("no collider to touch", UnityPlayer.Command("tap Main_UI/vip_money"));

		// A reply that raises the VIP level opens the page that tells of it.
		JsonObject privileges = JsonNode.Parse(File.ReadAllText(System.IO.Path.Combine(data, "replies", "User.getUserVipPrivilegeInfo.json"))).AsObject();
		// The added update carries vipLevel 4. It comes out as the num4 sprite on Becomevip and as
		// "VIP 4" on the Vip page.
		privileges["update"] = JsonNode.Parse(@"{ ""vipLevel"": 4, ""vipPrivilege"": [""login_treasure""] }");
		Reply("User.getUserVipPrivilegeInfo", privileges.ToJsonString());
		Tap("Main_UI/Vip");
		Assert.Contains("num [num4]", Show("Becomevip/rank"));
		Tap("Becomevip/become_close");
		Assert.True(Shows("Vip/level", "[c4730a]VIP 4"));
		// Paging right shows the next level's privileges and brings in the left button.
		Tap("Vip/page/right_btn");
		Assert.True(Shows("Vip/privilege", "3.一键寻宝10次"));
		Assert.Contains("Left_btn [left]", Show("Vip/page"));
	}

	[Fact]
	public void VipShopAsksForTheGoldAndBuys()
	{
		Tap("Main_UI/chat");
		// Sending the chat text *jump_31* opens the VIP shop.
		UnityPlayer.Command("type _Chat/send *jump_31*");
		Tap("_Chat/Send");
		Assert.True(Shows("VipShop_UI/reward_1/name", "5经验丹"));

		Tap("VipShop_UI/reward_1");
		Assert.True(Shows("GoldUseTips/Label2", "你确定花费[ff2222]500[-]元宝购买[00aeef]5经验丹[-]X1?"));
		// After the 500-gold purchase the assets label reads 500, and buying reward_3 is then
		// refused for lack of gold.
		Tap("GoldUseTips/Yes", "购买成功");
		Assert.True(Shows("VipShop_UI/assets", "500"));

		Tap("VipShop_UI/reward_3");
		Tap("GoldUseTips/Yes", "元宝不足");
	}
}
