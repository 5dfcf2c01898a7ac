using System;
using System.IO;
using System.Reflection;
using GameServer;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

// The hero hall, workshop and battle jobs: the game logged in to the game server stand-in, whose
// replies come from a data folder the test writes; a request goes out through NetWorld and its
// reply comes back through NetWorld's handlers to the panels.
public class HallJobTests : IDisposable
{
	readonly StandIn server = new StandIn();
	readonly string data = GameRun.CopyServerData();

	public HallJobTests()
	{
		server.Start(data);
		GameRun.LogIn(server);
	}

	public void Dispose()
	{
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
	public void BattlePlaysTheRecordToItsEndAndShowsTheReward()
	{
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
		Assert.True(EngineLoop.RunUntil(() => Panel("BattlerUI") != null, 600));
		Assert.True(EngineLoop.RunUntil(() => Panel("BattleReward") != null && Text(Panel("BattleReward"), "des") != string.Empty, 3000));

		Transform action = _System.battle.actionInfo.transform;
		MyBattlerCharantBeHaviour liu = action.FindChild("Player/4/Role").GetComponent<MyBattlerCharantBeHaviour>();
		MyBattlerCharantBeHaviour diao = action.FindChild("Enemy/4/Role").GetComponent<MyBattlerCharantBeHaviour>();
		Assert.Equal(850, liu.curBlood);
		Assert.Equal(0.85f, action.FindChild("Player/4/Blood").localScale.x, 3);
		Assert.Equal(0, diao.curBlood);
		Assert.Equal("Death", diao.GetComponent<MyBehaviourController>().currentBehaviourName);
		Assert.Equal("第[fffd34]2[-]回合", Text(Panel("BattlerUI"), "Battleinfo(Clone)/round"));
		Assert.Equal("经验+50 银两+20 ", Text(Panel("BattleReward"), "des"));
		Assert.Equal("Win", Panel("BattleReward").FindChild("bg").GetComponent<UISprite>().spriteName);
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
}
