using System;
using System.IO;
using UnityEngine;
using Xunit;
using static HostPlay;

// Before the city, as the player meets it from the start: a channel's sign-in, the update download,
// the server list's buttons, the settings, and then a new role, its country and the guides, through
// the host's commands on the game server stand-in.
public class StartJobTests : StandInTest
{
	/// <summary>The main city of the test's player (alice), whose record is that of the shipped data's
	/// account given.</summary>
	void LogInAs(string account)
	{
		// The record is copied under the name the login uses; File.Copy without an overwrite flag
		// throws if that file is already in the data copy.
		File.Copy(System.IO.Path.Combine(data, "player." + account + ".json"), System.IO.Path.Combine(data, "player.alice.json"));
		LogIn();
	}

	/// <summary>A new run from the start of that channel's build, on the stand-in.</summary>
	void Start(int channel = 0)
	{
		server.Start(data);
		GameRun.New();
		UnityPlayer.Start(server.HttpPort, channel);
	}

	[Fact]
	public void ChannelBuildSignsInThroughItsSdkAndChoosesAServer()
	{
		Write("update/update.txt", string.Empty);
		// The enum value doubles as the channel number the build starts with.
		Start((int)SdkInit.LoginType.downjoy);
		Assert.Contains("item_0", UnityPlayer.Command("show ChooseServer/List"));
		Assert.Equal(SdkInit.LoginType.downjoy, SdkInit.g_loginType);
		Assert.Equal("10001", SdkInit.g_userName);
		UnityPlayer.Command("tap Confirm");
		Assert.Contains("name \"player\"", UnityPlayer.Command("show Main_UI/name"));
	}

	[Fact]
	public void ChannelBuildOfAnOldVersionOffersTheDownloadLink()
	{
		// Error code 2 with a download link: the game shows the new-version tip and keeps the link
		// for its OK button.
		Write("GetGameVersion.json", @"{ ""errorCode"": 2, ""errorDesc"": ""请更新"", ""downLoadLink"": ""http://127.0.0.1/game.apk"" }");
		Start((int)SdkInit.LoginType.downjoy);
		Assert.Contains("Des \"有新版本可以下载！\"", UnityPlayer.Command("show TipOne(Clone)"));
		Assert.Equal("http://127.0.0.1/game.apk", ClickTip.OpenURL);
		UnityPlayer.Command("tap TipOne(Clone)/GameObject/OK");
		Assert.True(EngineLoop.QuitRequested);
	}

	[Fact]
	public void UpdateDownloadsTheFilesTheDeviceLacksThenShowsTheAccountScreen()
	{
		// Files in a folder of their own, which the device lacks.
		string folder = "test-" + Guid.NewGuid().ToString("N");
		Directory.CreateDirectory(System.IO.Path.Combine(data, "update", folder));
		string list = string.Empty;
		foreach (string name in new[] { "a.txt", "b.txt" })
		{
			Write("update/" + folder + "/" + name, "文件" + name);
			list += "name: " + name + "\npath: " + folder + "/" + name + "\nmd5: " + UpdateHandle.GetMD5HashFromFile(System.IO.Path.Combine(data, "update", folder, name)) + "\nsize: 600\n\n";
		}
		Write("update/update.txt", list);
		try
		{
			Start();
			Assert.Contains("Tips2 \"本次更新: 1.2MB\"", UnityPlayer.Command("show NeedDownTips"));
			UnityPlayer.Command("tap NeedDownTips/OK");
			Assert.Contains("StartGame", UnityPlayer.Command("show Login"));
			Assert.Equal("文件b.txt", File.ReadAllText(UpdateSystem.GetFileSystemPath(folder + "/b.txt")));
		}
		finally
		{
			// The downloads land in the device path, outside the data copy that Dispose removes,
			// so they are deleted here.
			Directory.Delete(UpdateSystem.GetFileSystemPath(folder), true);
		}
	}

	[Fact]
	public void UpdateOfAFileTheServerLacksEndsWithTheFailureMessage()
	{
		string folder = "test-" + Guid.NewGuid().ToString("N");
		// The entry's file is never written, so its download fails; one failing entry makes the
		// count in the message 1.
		Write("update/update.txt", "name: gone.txt\npath: " + folder + "/gone.txt\nmd5: 00\nsize: 600\n\n");
		Start();
		UnityPlayer.Command("tap NeedDownTips/OK");
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Update/detail/Label").GetComponent<UILabel>().text == "[ff2222]有1个资源文件更新失败！", 3000));
	}

	[Fact]
	public void NewsBoardOnTheAccountScreenHoldsTheGameUntilItIsClosed()
	{
		Write("update/update.txt", string.Empty);
		Start();
		UnityPlayer.Command("tap Login/Camera/Anchor/Panel/notice");
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Notice/list/not(Clone)") != null, 300));
		Assert.Equal("更新说明", Label("Notice/list/not(Clone)/Label"));
		UnityPlayer.Command("tap Notice/list/not(Clone)");
		Assert.Equal("新服开启，新手引导全面优化。", Label("Notice/text/tx"));

		// A login while the board is open waits for it to close.
		UnityPlayer.Command("type Account alice");
		UnityPlayer.Command("tap StartGame");
		// After the update finishes and two more seconds pass, the server list is still absent
		// because the board is open.
		Assert.True(EngineLoop.RunUntil(() => UpdateHandle.update_fin, 3000));
		UnityPlayer.Command("wait 2");
		Assert.Null(GameObject.Find("ChooseServer"));
		UnityPlayer.Command("tap Notice/close");
		// Closing the board lets the held login go on to the server list.
		Assert.Contains("item_0", UnityPlayer.Command("show ChooseServer/List"));
	}

	[Fact]
	public void SettingsFromTheServerListChangeTheSavedSettings()
	{
		Write("update/update.txt", string.Empty);
		Start();
		UnityPlayer.Command("type Account alice");
		UnityPlayer.Command("tap StartGame");
		// The game's music plays on the UI camera, whose volume the settings set.
		UnityPlayer.Command("show ChooseServer");
		UnityPlayer.Command("wait 2");
		UnityPlayer.Command("tap ChooseServer/tool/Set");
		string set = UnityPlayer.Command("show UISystemManager/UI/Set");
		Assert.Contains("MusicOpen (checked)", set);
		Assert.Contains("ChatClose (checked)", set);

		UnityPlayer.Command("tap Set/Music/MusicClose");
		UnityPlayer.Command("tap Set/Chat/ChatOpen");
		set = UnityPlayer.Command("show UISystemManager/UI/Set");
		Assert.Contains("MusicClose (checked)", set);
		Assert.DoesNotContain("MusicOpen (checked)", set);
		Assert.Contains("ChatOpen (checked)", set);
		// The key is spelled as the game stores it; closing the music zeroes both the saved volume
		// and the camera's audio source.
		Assert.Equal(0f, PlayerPrefs.GetFloat("music_volue"));
		Assert.Equal(0f, GameObject.Find("2DMainCamera").GetComponent<AudioSource>().volume);
		Assert.Equal(1, PlayerPrefs.GetInt("ChatOpen"));
		// The server list made way for it.
		UnityPlayer.Command("wait 0.1");
		// Checked after a short wait, by which time the server list has been removed.
		Assert.Null(GameObject.Find("ChooseServer"));
	}

	[Fact]
	public void NewPlayerSeesTheStoryAndMakesARoleWithAName()
	{
		Write("update/update.txt", string.Empty);
		Start();
		UnityPlayer.Command("type Account newbie");
		UnityPlayer.Command("tap StartGame");
		UnityPlayer.Command("tap Confirm");
		UnityPlayer.Command("tap Plot");
		UnityPlayer.Command("tap ChooseRole/OK");
		Assert.Contains("请输入角色名", UnityPlayer.Command("show warm_object"));
		Assert.DoesNotContain("User.createUserRole", server.Requests);

		UnityPlayer.Command("type ChooseRole/Name 孔明");
		UnityPlayer.Command("tap ChooseRole/OK");
		Assert.True(Sent("User.createUserRole"));
		Assert.Contains("name \"孔明\"", UnityPlayer.Command("show Main_UI/name"));
		Assert.Null(GameObject.Find("ChooseRole"));
	}

	[Fact]
	public void RoleWithNoCountryChoosesOneAndTheStrongGuideFollows()
	{
		LogInAs("newbie");
		// The copied record has no country, so the guide opens at its country step.
		Assert.Contains("des \"选择吴国额外奖励元宝x50\"", UnityPlayer.Command("show GuideDES/Steps0/present"));
		UnityPlayer.Command("tap GuideDES/Steps0/wu");
		Assert.StartsWith("主公要与吴国", Label("GuideDES/Choose/Label"));
		UnityPlayer.Command("tap GuideDES/Choose/OK");
		Assert.True(Sent("User.setUserRoleContry"));
		Assert.Contains("StrongGuide", UnityPlayer.Command("show UISystemManager/UI/StrongGuide"));
		Assert.Contains("contry [wu]", UnityPlayer.Command("show Main_UI/contry"));
		UnityPlayer.Command("wait 0.1");
		// The guide is gone only after the short wait above.
		Assert.Null(GameObject.Find("GuideDES"));
	}

	[Fact]
	public void WeakGuideShowsTheNewBuildingAndTheNewTask()
	{
		LogInAs("learner");
		Assert.Contains("buildDes \"炼魂已开启\"", UnityPlayer.Command("show WeakGuide/NewBuildingTitle"));
		Assert.NotNull(GameObject.Find("Main_UI/New_Task"));
		UnityPlayer.Command("tap WeakGuide/NewBuildingTitle/OK");
		UnityPlayer.Command("wait 0.1");
		Assert.Null(GameObject.Find("WeakGuide/NewBuildingTitle"));
	}

	[Fact]
	public void RefusedLoginSaysSo()
	{
		// A login reply with success false, linked under that account, must end in the failure
		// tip.
		Write("login.refused.json", @"{ ""success"": false }");
		server.Start(data);
		GameRun.Link(server, "refused");
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("TipOne") != null, 3000));
		Assert.Contains("Des \"登录失败\"", UnityPlayer.Command("show TipOne"));
	}
}
