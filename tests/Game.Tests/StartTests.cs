using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

// The start (host/): the own-account path from the first scene to the main city, as the player runs
// it with the host's commands, through the frame loop, with the game's servers stood in in-process.
public class StartTests
{
	static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>The stand-in's data with an update that lists no file: the update screen goes on to the
	/// account screen at once.</summary>
	static string NothingToUpdate()
	{
		string data = GameRun.CopyServerData();
		File.WriteAllText(System.IO.Path.Combine(data, "update", "update.txt"), string.Empty);
		return data;
	}

	[Fact]
	public void OwnAccountReachesTheMainCity()
	{
		StandIn server = new StandIn();
		string data = NothingToUpdate();
		server.Start(data, 0, 0);
		try
		{
			GameRun.New();
			UnityPlayer.Start(server.HttpPort);
			UnityPlayer.Command("type Account alice");
			UnityPlayer.Command("type Password secret");
			UnityPlayer.Command("tap StartGame");

			// A server under maintenance (condition 0) gets the code's message box, no connection.
			UnityPlayer.Command("tap item_1");
			UnityPlayer.Command("tap Confirm");
			Assert.Equal("服务器维护中", Label("UISystemManager/UI/ChooseServer/ConfirmMessageBox/Label"));
			Assert.Null(_System.netWorld.smartFox);

			UnityPlayer.Command("tap item_0");
			UnityPlayer.Command("tap Confirm");
			Assert.Contains("name \"player\"", UnityPlayer.Command("show Main_UI"));
			Assert.Equal("1", Label("UISystemManager/UI/Main_UI/level"));
			Assert.Equal("100", Label("UISystemManager/UI/Main_UI/gold"));
		}
		finally
		{
			server.Stop();
			Directory.Delete(data, true);
		}
	}

	[Fact]
	public void QuickGameReachesTheMainCityWithANewGuestAccount()
	{
		StandIn server = new StandIn();
		string data = NothingToUpdate();
		server.Start(data, 0, 0);
		try
		{
			GameRun.New();
			UnityPlayer.Start(server.HttpPort);
			UnityPlayer.Command("tap FastGame");
			UnityPlayer.Command("tap Confirm");
			Assert.Contains("gold \"100\"", UnityPlayer.Command("show Main_UI"));
			Assert.StartsWith("guest", SdkInit.g_userName);
			Assert.Equal(SdkInit.g_userName, PlayerPrefs.GetString("userAccount"));
		}
		finally
		{
			server.Stop();
			Directory.Delete(data, true);
		}
	}
}
