using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

// Before the city, as the player meets it from the start: a channel's sign-in, the update download,
// the server list's buttons, the settings, and then a new role, its country and the guides, through
// the host's commands on the game server stand-in.
public class StartJobTests : IDisposable
{
	readonly StandIn server = new StandIn();
	readonly string data = GameRun.CopyServerData();

	public void Dispose()
	{
		server.Stop();
		Directory.Delete(data, true);
	}

	static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	void Write(string file, string text)
	{
		File.WriteAllText(System.IO.Path.Combine(data, file), text);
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
			Directory.Delete(UpdateSystem.GetFileSystemPath(folder), true);
		}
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
		Assert.True(EngineLoop.RunUntil(() => UpdateHandle.update_fin, 300));
		UnityPlayer.Command("wait 2");
		Assert.Null(GameObject.Find("ChooseServer"));
		UnityPlayer.Command("tap Notice/close");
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
		Assert.Equal(0f, PlayerPrefs.GetFloat("music_volue"));
		Assert.Equal(0f, GameObject.Find("2DMainCamera").GetComponent<AudioSource>().volume);
		Assert.Equal(1, PlayerPrefs.GetInt("ChatOpen"));
		// The server list made way for it.
		UnityPlayer.Command("wait 0.1");
		Assert.Null(GameObject.Find("ChooseServer"));
	}
}
