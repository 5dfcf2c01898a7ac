using UnityEngine;
using Xunit;
using static HostPlay;

// The city's panels as the player opens them with the host's commands: the daily login and the
// seven-day gift, the bag, the lucky tree, the help book and its jumps, on the game server stand-in
// with its shipped replies.
public class CityPanelTests : StandInTest
{
	public CityPanelTests()
	{
		LogIn();
	}

	[Fact]
	public void DailyLoginAndSevenDayGiftClaimADayAndShowItsReward()
	{
		UnityPlayer.Command("tap Continuous_log_in/list/1");
		Assert.True(Shows("warm_object", "经验丹x2"));
		Assert.Equal("110", Label("Main_UI/gold"));

		UnityPlayer.Command("tap Main_UI/seven_present");
		Assert.Contains("reward1 \"5000\"", UnityPlayer.Command("show Continuous_log_in_sp/list/3"));
		UnityPlayer.Command("tap Continuous_log_in_sp/list/3/btn_get");
		Assert.True(EngineLoop.RunUntil(() => Label("Continuous_log_in_sp/list/3/btn_get/Label") == "已 领" && !NetWorld.msgSock, 900));
		// A claimed day's button takes no second touch.
		Assert.StartsWith("no collider to touch", UnityPlayer.Command("tap Continuous_log_in_sp/list/3/btn_get"));
		UnityPlayer.Command("tap Continuous_log_in_sp/list/2/btn_get");
		Assert.True(Shows("warm_object", "背包已满，请先整理背包"));
	}

	[Fact]
	public void BagUsesAnItemAndSellsAllOfIt()
	{
		UnityPlayer.Command("tap Continuous_log_in/close");
		UnityPlayer.Command("tap Main_UI/tool/tool_h/bag");
		Assert.True(Shows("Bag/List/Pages/Page_1/item_2", "count \"5\""));
		UnityPlayer.Command("tap Bag/Use_Btn");
		Assert.True(Shows("warm_object", "获得银两x500"));
		Assert.True(EngineLoop.RunUntil(() => Label("Bag/List/Pages/Page_1/item_1/count") == "2" && !NetWorld.msgSock, 900));

		UnityPlayer.Command("tap Bag/Sell_Btn");
		UnityPlayer.Command("wait 0.1");
		UnityPlayer.Command("tap SellConfirmDlg/Dialog/Right");
		Assert.Equal("100", Label("SellConfirmDlg/Dialog/price"));
		UnityPlayer.Command("tap SellConfirmDlg/Dialog/Yes");
		Assert.True(Sent("Tool.sell"));
		Assert.True(EngineLoop.RunUntil(() => !GameObject.Find("Bag/List/Pages/Page_1/item_1/icon").GetComponent<UISprite>().enabled, 900));
	}

	[Fact]
	public void LuckyTreeWatersTheOwnTreeAFriendsAndAllOfThemAtOnce()
	{
		const string tree = "UISystemManager/UI/LuckyTreeUI/";
		// The daily window and the news hold the city's taps until they are closed.
		UnityPlayer.Command("tap Continuous_log_in/close");
		UnityPlayer.Command("tap Notice/close");
		// The first touch on the tree opens it, even at the top of the new mail's bounce in the UI.
		Transform mail = GameObject.Find("Main_UI/tool/tool_s/mail").transform;
		Assert.True(EngineLoop.RunUntil(() => !NetWorld.msgSock && mail.localScale.y > 1.1f && mail.localScale.z >= 1f, 900));
		UnityPlayer.Command("tap LuckyTreeUI");
		Assert.True(Shows(tree + "experience", "150/300"));
		UnityPlayer.Command("tap " + tree + "Ground");
		Assert.True(Shows(tree + "experience", "\"180/300\""));

		UnityPlayer.Command("tap " + tree + "friendList/2");
		Assert.True(Shows(tree + "name", "赵云"));
		UnityPlayer.Command("tap " + tree + "Ground");
		Assert.True(Shows("warm_object", "谢谢好心人，好友招财树经验+5"));
		Assert.True(Shows(tree + "jiaoshui_num", "4/20"));

		UnityPlayer.Command("tap " + tree + "onekey_water_p/onekey_water");
		UnityPlayer.Command("tap " + tree + "Ground");
		Assert.True(Sent("LuckyTree.OneKeyWaterTree"));
		Assert.True(Shows(tree + "jiaoshui_num", "3/20"));
	}

	[Fact]
	public void HelpBookWarnsOfALockedAreaAndJumpsToTheLuckyTree()
	{
		UnityPlayer.Command("tap Continuous_log_in/close");
		UnityPlayer.Command("tap Main_UI/tool/tool_h/help");
		Assert.Contains("close", UnityPlayer.Command("show freshman_instrustion"));
		UnityPlayer.Command("tap freshman_instrustion/close");

		UnityPlayer.Command("tap Main_UI/tool/tool_h/freshman_book");
		UnityPlayer.Command("tap freshman_book_new/resource");
		Assert.True(Shows("freshman_book_new/pages/resource/FB_YXSL", "warnText(Clone) \"需要主线开启\""));
		Assert.DoesNotContain("warnText", UnityPlayer.Command("show freshman_book_new/pages/resource/ZCS"));
		UnityPlayer.Command("tap freshman_book_new/pages/resource/ZCS");
		Assert.True(Sent("LuckyTree.getLuckyTreeMainInfo"));
		Assert.True(Shows("UISystemManager/UI/LuckyTreeUI/name", "player"));
	}
}
