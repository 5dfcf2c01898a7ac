using System;
using System.IO;
using System.Reflection;
using GameServer;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

// The hero hall, workshop, jade hall and battle jobs: the game's roots (as the "Game" scene holds
// them) connected to the game server stand-in, whose replies come from a data folder the test
// writes; a request goes out through NetWorld and its reply comes back through NetWorld's handlers.
public class HallJobTests : IDisposable
{
	readonly StandIn server = new StandIn();
	readonly string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p3-" + Guid.NewGuid().ToString("N"));

	public HallJobTests()
	{
		Directory.CreateDirectory(System.IO.Path.Combine(data, "replies"));
		foreach (string file in Directory.GetFiles(StandIn.DefaultDataFolder))
			File.Copy(file, System.IO.Path.Combine(data, System.IO.Path.GetFileName(file)));
		server.Start(data);
		EngineLoop.Reset();
		BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
		typeof(_System).GetField("s_instance", flags).SetValue(null, null);
		typeof(UISystemManager).GetField("s_instance", flags).SetValue(null, null);
		EngineLoop.Build(BuildGame);
		NetWorld.msgSock = false;
		UIManager.firsttime_in = true;
		NetWorld.serverIp = "127.0.0.1";
		NetWorld.serverPort = server.GamePort;
		SdkInit.g_externalLogin = false;
		_System.netWorld.StartLink();
		Assert.True(EngineLoop.RunUntil(() => NetWorld.isLinkServer, 300));
	}

	public void Dispose()
	{
		NetWorld.isLinkServer = false;
		server.Stop();
		Directory.Delete(data, true);
	}

	void Reply(string cmd, string json)
	{
		File.WriteAllText(System.IO.Path.Combine(data, "replies", cmd + ".json"), json);
	}

	static Transform Panel(string name)
	{
		return UISystemManager.uiManager.transform.FindChild(name);
	}

	static string Text(Transform t, string path)
	{
		return t.FindChild(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void WorkshopShowsWhatStrengtheningTheHerosWeaponGives()
	{
		Reply("Blacksmith.getHeroList", @"{ ""heroList"": [ { ""heroId"": 1, ""name"": ""关羽"", ""quality"": 2, ""level"": 10,
			""equipments"": { ""1"": { ""toolIndexName"": ""equip_01"", ""myToolId"": 11, ""name"": ""青龙刀"", ""quality"": 2,
			""type"": 2, ""strengthenLevel"": 3, ""effectValues"": { ""attack"": { ""number"": 50 } }, ""holes"": { ""holeCount"": 0 } } } } ] }");
		Reply("Blacksmith.strengthen", @"{ ""aftStrength"": { ""aftEffectValue"": { ""attack"": { ""number"": 60 } },
			""cost"": 1200, ""success"": 80, ""friendInfo"": ""赵云助阵"", ""friendEffect"": ""成功率+5%"" } }");

		_System.netWorld.SendQuestionScenceInfo("Blacksmith.getHeroList", false);
		Assert.True(EngineLoop.RunUntil(() => Array.IndexOf(server.Requests, "Blacksmith.strengthen") >= 0, 600));
		QHManager qh = Panel("SBF").FindChild("QH_UI").GetComponent<QHManager>();
		Assert.True(EngineLoop.RunUntil(() => qh.date != null, 600));

		Assert.Equal(11, qh.equip_id);
		Assert.Equal(1, qh.choose_eq_type);
		Assert.Equal(60, qh.date.qianghuaxiaoguo.attack);
		Transform page = qh.transform;
		Assert.Equal("+3", Text(page, "level"));
		Assert.Equal("60", Text(page, "attack"));
		Assert.Equal("银两1200", Text(page, "cost"));
		Assert.Equal("80%", Text(page, "success"));
		Assert.Equal("赵云助阵", Text(page, "friend_info"));
	}

	[Fact]
	public void HeroHallShowsTheFirstHerosSoulAndWhatRefiningOffers()
	{
		Reply("hero.getHeroList", @"{ ""heroList"": [
			{ ""heroId"": 2, ""name"": ""张飞"", ""quality"": 1, ""power"": 70, ""maxPower"": 90, ""command"": 50, ""maxCommand"": 80,
			  ""intelligence"": 20, ""maxIntelligence"": 40, ""equipments"": {} },
			{ ""heroId"": 1, ""name"": ""关羽"", ""quality"": 2, ""power"": 80, ""maxPower"": 95, ""equipments"": {} } ] }");
		Reply("hero.lianHun", @"{ ""freeCount"": 2, ""lianHunResult"": { ""heroId"": 1,
			""changeValues"": { ""power"": 3, ""command"": -2, ""intelligence"": 0 } } }");

		_System.netWorld.SendQuestionScenceInfo("hero.getHeroList", false);
		Assert.True(EngineLoop.RunUntil(() => Panel("DJT") != null && Text(Panel("DJT"), "LianHun_UI/power") != string.Empty, 600));
		Transform page = Panel("DJT").FindChild("LianHun_UI");
		Assert.Equal(2, page.GetComponent<LianHun>().hero_id);
		Assert.Equal("70/90", Text(page, "power"));
		Assert.Equal("20/40", Text(page, "intelligence"));

		SFSObject hero = new SFSObject();
		hero.PutInt("heroId", 1);
		_System.netWorld.Sendqestion("hero.lianHun", hero, false);
		Assert.True(EngineLoop.RunUntil(() => Text(page, "change_power") != string.Empty, 600));

		Assert.Equal(1, page.GetComponent<LianHun>().hero_id);
		Assert.Equal("80/95", Text(page, "power"));
		Assert.Equal("[00CC00]+3", Text(page, "change_power"));
		Assert.Equal("[ff2222]-2", Text(page, "change_command"));
		Assert.Equal(string.Empty, Text(page, "change_intelligence"));
		Assert.Equal(2, UISystemManager.uiManager.djtUI.free_cost);
		Assert.Equal("2", Text(Panel("DJT"), "lianhun_free"));
	}

	/// <summary>The "Game" scene's roots that these jobs reach: "_System" with its managers and the
	/// data tables, "UISystemManager" with the UI root and the loading screen.</summary>
	static void BuildGame()
	{
		GameObject system = new GameObject { name = "_System" };
		system.AddComponent<_System>();
		system.AddComponent<NetWorld>();
		system.AddComponent<GameDate>();
		PublicElement pub = system.AddComponent<PublicElement>();
		Set(pub, "col", new[] { "", "", "", "", "" });
		Set(pub, "qualityName", new[] { "普通", "优秀", "传说", "史诗", "神器" });
		system.AddComponent<Chat_Date>();
		system.AddComponent<LoadRes>();
		system.AddComponent<Music_Manager>();
		GameObject tables = new GameObject { name = "DateBase" };
		tables.transform.parent = system.transform;
		DataBase db = tables.AddComponent<DataBase>();
		foreach (string file in Directory.GetFiles(EngineLoop.FindFolder("data"), "*.csv"))
			Set(db, System.IO.Path.GetFileNameWithoutExtension(file), EngineLoop.LoadTextAsset(file));

		GameObject manager = new GameObject { name = "UISystemManager" };
		GameObject ui = new GameObject { name = "UI" };
		ui.transform.parent = manager.transform;
		GameObject loading = new GameObject { name = "UISwitchLoading" };
		loading.transform.parent = ui.transform;
		UISwitchLoading switchLoading = loading.AddComponent<UISwitchLoading>();
		Set(switchLoading, "bar", loading.AddComponent<UISlider>());
		Set(switchLoading, "barLabel", loading.AddComponent<UILabel>());
		Set(switchLoading, "runner", loading.transform);
		Set(switchLoading, "m_spriteRolling", loading.AddComponent<UISprite>());
		UIManager uiManager = ui.AddComponent<UIManager>();
		Set(uiManager, "LoadPath", "UI/");
		Set(uiManager, "m_uiSwitchLoading", loading);
		Set(manager.AddComponent<UISystemManager>(), "_uiManager", uiManager);
		ui.AddComponent<ShowTip>();
		Set(ui.AddComponent<LoadingType>(), "psth", "UI/Common/Loading");
	}

	static void Set(object target, string name, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(target, value);
				return;
			}
		}
	}
}
