using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

// The legion and the activities of the main city (legion, legion war, bosses, camp team war, feast
// army): each test opens its job from the city with the host's commands, on the game server stand-in
// with its shipped replies.
public class LegionJobTests : IDisposable
{
	readonly StandIn server = new StandIn();
	readonly string data = GameRun.CopyServerData();

	public void Dispose()
	{
		server.Stop();
		Directory.Delete(data, true);
	}

	/// <summary>Logs in to the main city; with a legion, the player record holds the legion's id.</summary>
	void Start(bool inLegion = false)
	{
		string player = System.IO.Path.Combine(data, "player.json");
		if (inLegion)
			File.WriteAllText(player, File.ReadAllText(player).Replace("\"legionId\": 0", "\"legionId\": 2050"));
		server.Start(data);
		GameRun.LogIn(server);
		UnityPlayer.Command("tap Continuous_log_in/close");
	}

	static void Tap(params string[] paths)
	{
		foreach (string path in paths)
			Assert.Equal(string.Empty, UnityPlayer.Command("tap " + path));
	}

	/// <summary>Waits for the label to show the text (its panel and the reply that fills it come in turn).</summary>
	static void Label(string path, string text)
	{
		UILabel label = null;
		EngineLoop.RunUntil(() => (label = GameObject.Find(path)?.GetComponent<UILabel>()) != null && label.text == text, 3000);
		Assert.Equal(text, label?.text);
	}

	static bool Shows(string path, string text)
	{
		return EngineLoop.RunUntil(() => GameObject.Find(path) is GameObject go && UnityPlayer.Show(go).Contains(text), 3000);
	}

	bool Sent(string cmd)
	{
		return EngineLoop.RunUntil(() => Array.IndexOf(server.Requests, cmd) >= 0, 3000);
	}

	[Fact]
	public void J41LegionListAppliesToALegionOfTheCountryAndCreatesOne()
	{
		Start();
		Tap("tool/tool_h/legion");
		Label("Join/List/2031/name", "白耳营");
		// Only the legions of the player's country are listed.
		Assert.Null(GameObject.Find("Join/List/2049"));

		Tap("Join/List/2045", "Join/ApplyJoin");
		Assert.True(Shows("warm_object", "[ff2222]该军团成员已满"));
		Tap("Join/List/2031", "Join/ApplyJoin");
		Assert.True(Shows("warm_object", "申请加入成功"));
		Assert.Equal("btn_grey", GameObject.Find("Join/ApplyJoin/Background").GetComponent<UISprite>().spriteName);

		// An empty name asks nothing.
		Tap("Join/CreateArmyGroup");
		Label("CreateArmyBG/cost", "500");
		Tap("CreateArmyBG/Create");
		UnityPlayer.Command("type CreateArmyBG/Input 赤壁营");
		Tap("CreateArmyBG/Create");
		Assert.True(Sent("Legion.createLegion"));
		Assert.Single(server.Requests, "Legion.createLegion");
		Label("MyArmyGroup/ActivitieUI/level", "军团 Lv3");
	}

	[Fact]
	public void J42MyLegionChangesTheNoticeApprovesAnApplicantAndPromotesAMember()
	{
		Start(inLegion: true);
		Tap("tool/tool_h/legion", "ActivitieUI/Input");
		UnityPlayer.Command("type ActivitieUI/Input 明日十点攻打虎牢关");
		// The notice goes when the field is let go.
		Tap("ActivitieUI/warm");
		Assert.True(Sent("Legion.modifyLegionNotice"));
		Assert.True(Shows("warm_object", "军团公告已修改"));

		Tap("MyArmyGroup/Audit");
		Label("AuditUI/List/401/name", "甘兴霸");
		Tap("AuditUI/List/401/Yes");
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find("AuditUI/List/401") == null, 3000));

		Tap("MyArmyGroup/Members");
		Label("MembersUI/List/13/position", "成员");
		Tap("MembersUI/List/13", "ArmyImplicit/Ascension", "TipTwo/GameObject/OK");
		Label("MembersUI/List/13/position", "副军团长");
	}

	[Fact]
	public void J43OfferingCountsTheOfferingAndStartsTheCooldown()
	{
		Start(inLegion: true);
		Tap("tool/tool_h/legion", "ActivitieUI/god");
		Label("OfferingGod/Curgod", "1");
		Tap("OfferingGod/b0/burner0");
		Label("OfferingGod/Curgod", "2");
		Assert.True(Shows("OfferingGod/time", "9:59"));
		Assert.False(GameObject.Find("OfferingGod/b0/burner0").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void J44MoneyTreeListsWhoJoinedAndRefusesASecondShakeInTheCooldown()
	{
		Start(inLegion: true);
		Tap("tool/tool_h/legion", "ActivitieUI/CashCow");
		Label("WaveMoney/m2/name", "[C4730A]吕子明");
		Tap("WaveMoney/effect");
		Label("WaveMoney/m3/name", "[C4730A]player");
		Label("WaveMoney/cur", "3");
		Tap("WaveMoney/effect");
		Assert.True(Shows("warm_object", "[ff2222]军团摇钱冷却中"));
	}
}
