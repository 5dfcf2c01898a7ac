using System.IO;
using Sfs2X.Protocol;
using UnityEngine;
using Xunit;
using static HostPlay;

// The relay and its market, chat, mail, friends and visits, tasks, daily tasks and activity points,
// as the player opens them from the main city through the host's commands, on the game server
// stand-in with its shipped data.
public class SocialJobTests : StandInTest
{
	public SocialJobTests()
	{
		LogIn();
		UnityPlayer.Command("tap Continuous_log_in/close");
	}

	[Fact]
	public void CaravanIsRecruitedAndAFriendsCaravanReceived()
	{
		UnityPlayer.Command("tap YZ");
		Assert.True(Shows("Shangdui_UI", "type [caravan3]"));
		UnityPlayer.Command("tap recruit");
		Assert.True(Sent("Relay.recruitCaravan"));
		Assert.True(Shows("Shangdui_UI/type", "caravan4"));

		UnityPlayer.Command("tap tab1");
		Assert.True(Shows("Jiedai_UI/list", "name \"周公瑾\""));
		UnityPlayer.Command("tap Jiedai_UI/list/7");
		Assert.True(Shows("warm_object", "周公瑾的商队已被接待"));
	}

	[Fact]
	public void MarketOpensFromItsActivityIconAndFollowsTheBidding()
	{
		// Tapped while the VIP treasure's reply (a User one, which brings Main_UI back) is on its way,
		// the icon waits for it: the jump to the market is not undone by it.
		UnityPlayer.Command("tap Main_UI/vip_money");
		UnityPlayer.Command("tap activity_list/3");
		Assert.True(Shows("EasyEarn_UI", "price \"120\""));
		UnityPlayer.Command("type num 100");
		UnityPlayer.Command("tap buy");
		Assert.True(Shows("warm_object", "银两不足"));

		server.Push("notifyRequest", WireFormat.FromPlainJson(@"{ ""smartEarn"": { ""type"": 4, ""highestName"": ""关云长"", ""highestPrice"": 210 } }"));
		Assert.True(Shows("EasyEarnIng_UI/highest", "关云长 210"));
	}

	[Fact]
	public void ChatShowsPushedLinesAndChoosesAPrivatePartner()
	{
		UnityPlayer.Command("tap chat");
		server.Push("chatRequest", WireFormat.FromPlainJson(@"{ ""result"": { ""area"": [1], ""channel"": 2, ""content"": ""明日辰时集合"",
			""sender"": { ""userId"": 9, ""userRoleId"": 19, ""userRoleName"": ""关云长"", ""gender"": 1, ""vipLevel"": 3 } } }"));
		Assert.True(Shows("_Chat/list", "关云长[-]♂:[000000]明日辰时集合"));

		// No partner yet: the private line is not sent.
		UnityPlayer.Command("tap private");
		UnityPlayer.Command("type send 在吗");
		UnityPlayer.Command("tap Send");
		Assert.True(Shows("cant_chat", "请先选择私聊对象"));
		UnityPlayer.Command("tap cant_chat/close");
		UnityPlayer.Command("tap choose_friend");
		Assert.True(Shows("ChooseList", "name \"周公瑾\""));
		UnityPlayer.Command("tap ChooseList/head_list/item");
		Assert.True(Shows("_Chat/send_name", "你对【孙尚香】"));
	}

	[Fact]
	public void AGmCommandTypedInChatGoesToTheServer()
	{
		StringWriter log = new StringWriter();
		server.Log = TextWriter.Synchronized(log);
		UnityPlayer.Command("tap chat");
		UnityPlayer.Command("type send gmcmd:addgold 10000");
		UnityPlayer.Command("tap Send");
		Assert.True(EngineLoop.RunUntil(() => log.ToString().Contains("Chat.chat {\"channel\":2,\"content\":\"gmcmd:addgold 10000\"}"), 900));
		// The reply empties the input.
		Assert.True(Shows("_Chat/send", "send \"\""));
	}

	[Fact]
	public void MailIsReadItsAttachmentTakenAndTheOutboxShown()
	{
		UnityPlayer.Command("tap mail");
		Assert.True(Shows("Mail/Inbox", "title \"开服礼包\""));
		UnityPlayer.Command("tap Inbox/List/Item_0");
		Assert.True(Shows("Mail/Read", "tool \"经验丹x2\""));
		UnityPlayer.Command("tap Btn_ReplyGet");
		Assert.True(Shows("warm_object", "领取成功"));

		UnityPlayer.Command("tap Mail/Write/Btn_send");
		Assert.True(Shows("warm_object", "请填写收件人和内容"));
		UnityPlayer.Command("tap outbox");
		Assert.True(Shows("Mail/Outbox", "name \"周公瑾\""));
	}

	[Fact]
	public void FriendsRequestsAndRecommendationsWithTheOptionBox()
	{
		UnityPlayer.Command("tap friend");
		Assert.True(Shows("Friend/List", "name \"周公瑾\""));
		UnityPlayer.Command("tap requests");
		Assert.True(Shows("Friend/List", "name \"张翼德\""));
		UnityPlayer.Command("tap apply_all");
		Assert.True(Shows("MessageBox", "已同意2条好友申请"));

		UnityPlayer.Command("tap recommends");
		Assert.True(Shows("Friend/List", "name \"黄汉升\""));
		UnityPlayer.Command("tap Friend/List/Item_1");
		Assert.True(Shows("Option_Box_Common", "【黄汉升】还不是你的好友！"));
		UnityPlayer.Command("tap Btn_Add_Friend");
		Assert.True(Shows("warm_object", "对方好友数量已满"));
	}

	[Fact]
	public void AFriendsCityIsVisitedItsDropsTakenAndTheHeroesCompared()
	{
		UnityPlayer.Command("tap friend");
		Assert.True(Shows("Friend/List", "name \"周公瑾\""));
		UnityPlayer.Command("tap Friend/List/Item_1");
		UnityPlayer.Command("tap Btn_Visit_Friend");
		Assert.True(Shows("Visit_UI", "name \"周公瑾\""));
		UnityPlayer.Command("tap Visit_UI/list/item_1");
		Assert.True(Shows("Visit_UI/show", "name \"关羽\""));
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Scence/LuckyTree/DropDownList").transform.childCount == 2, 900));
		UnityPlayer.Command("tap Visit_UI/onekey_get");
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Scence/LuckyTree/DropDownList").transform.childCount == 0, 900));

		UnityPlayer.Command("tap ShowModel");
		Assert.True(Shows("Visit_Compare_UI/Friend", "attack \"980\""));
		Assert.True(Shows("Visit_Compare_UI/Self", "attack \"320\""));
	}

	[Fact]
	public void TasksShowTheChosenTasksGoalAndRewardsAndAFinishedTaskItsWindow()
	{
		UnityPlayer.Command("tap task");
		Assert.True(Shows("_Task/reward_tool_list", "icon [tool_01]"));
		UnityPlayer.Command("tap _Task/list/task1");
		Assert.True(Shows("_Task/target_list", "好友([ff2222]2/3[000000])"));

		// The caravan's reward finishes a task: its window shows the task's rewards.
		UnityPlayer.Command("tap _Task/Close");
		Assert.True(Shows("Main_UI/name", "player"));
		UnityPlayer.Command("tap YZ");
		UnityPlayer.Command("tap reward");
		Assert.True(Shows("mission_complate0", "name \"派遣商队\""));
	}

	[Fact]
	public void TaskListSentAgainKeepsOneRowATaskAndAnEmptyOneLeavesNothingToClick()
	{
		UnityPlayer.Command("tap task");
		UnityPlayer.Command("tap _Task/list/task1");
		Assert.True(Shows("_Task/target_list", "好友([ff2222]2/3[000000])"));
		// The list comes again (as _Task's own refresh asks for it): one row a task, not three.
		_System.netWorld.SendQuestionScenceInfo("Task.getTaskList", true);
		EngineLoop.Run(100);
		Assert.Equal(2, GameObject.Find("_Task/list").transform.childCount);
		// All tasks done: no row is left to click, and the hidden template does not throw.
		UISystemManager.uiManager.taskUI.GetTask(WireFormat.FromPlainJson(@"{ ""list"": [] }"));
		EngineLoop.Run(10);
		Assert.Equal(1, GameObject.Find("_Task/list").transform.childCount);
		UnityPlayer.Command("tap _Task/list/task0");
		EngineLoop.Run(10);
		Assert.Equal(-1, UISystemManager.uiManager.taskUI.taskid);
	}

	[Fact]
	public void DailyTasksShowTheMeterAndClaimAReward()
	{
		UnityPlayer.Command("tap day_task");
		Assert.True(Shows("_DayTask/list", "task \"浇灌福缘树\""));
		Assert.True(Shows("_DayTask/huoyuedu", "60"));
		// The list asked for again fills the same rows and meter.
		Assert.True(EngineLoop.RunUntil(() => !NetWorld.msgSock, 900));
		_System.netWorld.SendQuestionScenceInfo("Task.getDailyTaskList", true);
		Assert.True(EngineLoop.RunUntil(() => System.Array.FindAll(server.Requests, r => r == "Task.getDailyTaskList").Length == 2 && !NetWorld.msgSock, 900));
		EngineLoop.Run(10);
		Assert.Equal(2, GameObject.Find("_DayTask/list").transform.childCount);
		Assert.Equal(0.2f, GameObject.Find("_DayTask/hyd/line3").transform.localScale.x, 3);
		// The third reward is not reached: its popup opens, nothing is claimed.
		UnityPlayer.Command("tap hyd/reward3");
		Assert.True(Shows("_DayTask/windows", "红玉x1"));
		UnityPlayer.Command("tap hyd/reward2");
		Assert.True(Shows("_DayTask/hyd/get2", "[got]"));
		Assert.True(Shows("warm_object", "获得铁矿石x3"));
	}

	[Fact]
	public void ActivityPointsOpenFromTheTaskAndADrawShowsItsPrize()
	{
		UnityPlayer.Command("tap task");
		Assert.True(Shows("_Task/info", "完成一次活跃度抽奖"));
		UnityPlayer.Command("tap goon");
		Assert.True(Shows("ActiveMission/task_list", "tip \"生财有道出价\""));
		Assert.True(Shows("ActiveMission/presents/reward4", "红玉x1"));
		// A task with two rewards lists both in its popup.
		UnityPlayer.Command("tap task_list/copy/reward");
		Assert.True(Shows("ActiveMission/PresentShow/Reward", "经验丹x2"));
		Assert.True(Shows("ActiveMission/PresentShow/Reward", "元宝x5"));
		UnityPlayer.Command("tap draw");
		Assert.True(Shows("ActiveMission/draw_times", "x1"));
		UnityPlayer.Command("tap draw");
		Assert.True(Shows("warm_object", "抽奖进行中"));
		Assert.True(Shows("warm_object", "恭喜获得红玉x1"));
	}
}
