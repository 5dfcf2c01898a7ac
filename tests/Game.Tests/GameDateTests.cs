/*
 * Checks that GameDate.SetMainDate copies a reply's "update" object into the CMainData that
 * GetMainDate returns, and into the GameDate statics for legion membership and VIP rights. A
 * UISystemManager singleton with a UIManager is wired in first by reflection, and
 * UIManager.firsttime_in is set true beforehand.
 */
using System.Reflection;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol;
using UnityEngine;
using Xunit;

// GameDate.SetMainDate (src/GameDate.cs): the player record from a reply's "update".
public class GameDateTests
{
	[Fact]
	public void SetMainDateFillsThePlayerRecordFromTheUpdate()
	{
		GameRun.New();
		UIManager.firsttime_in = true;
		GameDate date = null;
		EngineLoop.Build(() =>
		{
			GameObject ui = new GameObject();
			UISystemManager system = ui.AddComponent<UISystemManager>();
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
			typeof(UISystemManager).GetField("_uiManager", flags).SetValue(system, ui.AddComponent<UIManager>());
			typeof(UISystemManager).GetField("s_instance", flags).SetValue(null, system);
			date = new GameObject().AddComponent<GameDate>();
		});
		// gold 5000000000 exceeds the int range, so it must be read as a long; avataId arrives as
		// the string "3" and is read as the int 3.
		ISFSObject update = WireFormat.FromPlainJson(@"{ ""userId"": 7, ""userRoleId"": 9, ""userRoleName"": ""Liu"",
			""avataId"": ""3"", ""level"": 12, ""gold"": 5000000000, ""assets"": 800, ""reputation"": 40, ""jianghun"": 60,
			""contryId"": 2, ""regionId"": 5, ""legionId"": 0, ""vipLevel"": 1, ""vipPrivilege"": [""chat_color""],
			""finishTaskTipsList"": [],
			""worldBoss"": { ""worldBossState"": 1, ""worldBossInUserRoleId"": 9, ""worldBossInUserId"": 7 },
			""newbidGuideData"": { ""isNewbie"": false, ""newbieGuideType"": 2, ""newbieGuideWeakStageId"": 4 } }");

		Assert.True(date.SetMainDate(update));
		CMainData main = date.GetMainDate();
		Assert.Equal("Liu", main.userRoleName);
		Assert.Equal(3, main.avataId);
		Assert.Equal(5000000000L, main.gold);
		Assert.Equal(40, main.reputation);
		// The legion field is read from "regionId"; "legionId" only decides membership.
		Assert.Equal(5, main.legionId);
		// legionId 0 means no legion, so isJoinLegion is false even though main.legionId is 5.
		Assert.False(GameDate.isJoinLegion);
		Assert.Equal(1, main.vipLevel);
		// Each name in vipPrivilege turns on the flag of that name in GameDate.vippower.
		Assert.True(GameDate.vippower.chat_color);
		Assert.Equal(9, main.worldBossInUserRoleId);
		// isNewbie false gives isNewBird false, while the weak stage id is still copied.
		Assert.False(main.isNewBird);
		Assert.Equal(4, main.newbieGuideWeakStageId);
	}
}
