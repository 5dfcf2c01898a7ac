/*
 * Feeds server messages into NetWorld.OnExtensionResponse and checks what they leave in the chat
 * store, the chat panel, the weak guide's arrow and the city's drop list. The constructor builds a
 * small scene by hand: a _System object carrying NetWorld, GameDate and Chat_Date, and a UI root
 * whose UISystemManager is tied to its UIManager through private fields. Each test then sends its
 * pushes through Receive, which turns plain JSON into the wire object, calls the handler and runs
 * a few frames before the asserts.
 */
using System.Collections.Generic;
using System.Reflection;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol;
using UnityEngine;
using Xunit;

// The city's dropped items, chat, friends and the weak guide: server messages handed to
// NetWorld.OnExtensionResponse, as the SmartFox client hands them, and what they leave in the
// stores and panels.
public class CitySocialTests
{
	/// <summary>
	/// The NetWorld on _System; Receive hands every event to it.
	/// </summary>
	NetWorld net;
	/// <summary>
	/// The UIManager on the UI root; panels such as chatUI are reached through it.
	/// </summary>
	UIManager ui;

	/// <summary>
	/// GameRun.New first puts every game static back to its start value, so the four statics set
	/// next are the only departures from a fresh start.
	/// </summary>
	public CitySocialTests()
	{
		GameRun.New();
		SdkInit.g_externalLogin = true;
		NetWorld.ingame = true;
		WeakGuide.isWeakGuide = false;
		GameDate.isNewPlay = true;
		EngineLoop.Build(() =>
		{
			GameObject system = new GameObject { name = "_System" };
			system.AddComponent<_System>();
			net = system.AddComponent<NetWorld>();
			system.AddComponent<GameDate>();
			system.AddComponent<Chat_Date>();
			GameObject uiRoot = new GameObject { name = "UISystemManager" };
			UISystemManager manager = uiRoot.AddComponent<UISystemManager>();
			ui = uiRoot.AddComponent<UIManager>();
			uiRoot.AddComponent<LoadingType>();
			// UISwitchLoading is given a "bar" child slider as its bar.
			ui.m_uiSwitchLoading = Obj(uiRoot.transform, "Loading").gameObject;
			ui.m_uiSwitchLoading.AddComponent<UISwitchLoading>().bar = Add<UISlider>(ui.m_uiSwitchLoading.transform, "bar");
			// The UI singleton, its manager, the panel load prefix and the player record are
			// private, so they are set by reflection.
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
			typeof(UISystemManager).GetField("_uiManager", flags).SetValue(manager, ui);
			typeof(UISystemManager).GetField("s_instance", flags).SetValue(null, manager);
			typeof(UIManager).GetField("LoadPath", flags).SetValue(ui, "UI/");
			// A new, empty CMainData gives GameDate a player record before any update arrives.
			typeof(GameDate).GetField("mainData", flags).SetValue(system.GetComponent<GameDate>(), new CMainData());
			// _System keeps its managers in statics: a new scene has new ones.
			foreach (FieldInfo f in typeof(_System).GetFields(flags))
				if (f.IsStatic && f.FieldType.IsSubclassOf(typeof(Component)))
					f.SetValue(null, null);
		});
		// One frame runs the scene that was just built.
		EngineLoop.Step();
	}

	/// <summary>
	/// BaseEvent has no public constructor, so the first non-public one is invoked with the event
	/// type and an argument map holding "cmd" and "params", the shape the handler reads.
	/// </summary>
	void Receive(string cmd, string json)
	{
		ConstructorInfo make = typeof(BaseEvent).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)[0];
		Dictionary<string, object> args = new Dictionary<string, object> { { "cmd", cmd }, { "params", WireFormat.FromPlainJson(json) } };
		net.OnExtensionResponse((BaseEvent)make.Invoke(new object[] { SFSEvent.EXTENSION_RESPONSE, args }));
		// Three frames let work the handler leaves for later frames finish before the caller
		// asserts.
		EngineLoop.Run(3);
	}

	/// <summary>
	/// The child's name is what FindChild paths in the tests look for.
	/// </summary>
	static Transform Obj(Transform parent, string name)
	{
		GameObject o = new GameObject { name = name };
		o.transform.parent = parent;
		return o.transform;
	}

	static T Add<T>(Transform parent, string name) where T : Component
	{
		return Obj(parent, name).gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Builds a chatRequest push for the given channel; the content goes into the JSON unescaped,
	/// so it must hold no quote or backslash. The sender's vipLevel 2 is why a shown line carries
	/// the sprite "vip2".
	/// </summary>
	static string Line(int channel, string content)
	{
		return @"{ ""result"": { ""area"": [1], ""channel"": " + channel + @", ""content"": """ + content + @""",
			""sender"": { ""userId"": 5, ""userRoleId"": 6, ""userRoleName"": ""Zhang"", ""gender"": 1, ""vipLevel"": 2 } } }";
	}

	[Fact]
	public void ChatPushGoesToTheStoreOrToTheOpenPanelsLines()
	{
		// Channel 3 is the legion channel: with no panel open, the line is only stored and
		// counted.
		Receive("chatRequest", Line(3, "legion first"));
		Assert.Equal(1, _System.chatDate.legion_new_num);
		Assert.Contains("legion first", new List<chat_mesage>(_System.chatDate.legion_mesage.Values)[0].mes);

		// The main city's chat bubble opens the panel, which shows the legion line's badge.
		main_chat_manager bubble = null;
		// The bubble sits under the UI root at a set position and gets a TweenScale as its tw.
		EngineLoop.Build(() =>
		{
			bubble = Obj(ui.transform, "chat").gameObject.AddComponent<main_chat_manager>();
			bubble.transform.localPosition = new Vector3(-442f, 0f, 0f);
			bubble.tw = bubble.gameObject.AddComponent<TweenScale>();
		});
		EngineLoop.Step();
		// SendMessage calls OnClick the way an NGUI click would.
		bubble.SendMessage("OnClick");
		EngineLoop.Step();
		ChatManager chat = ui.chatUI;
		Transform list = chat.transform.FindChild("list");
		// The badge shows the count of 1 left by the first push.
		Assert.Equal("1", chat.transform.FindChild("legion_warm/Label").GetComponent<UILabel>().text);

		// Now that the panel is open, the channel 2 line becomes the list's last row, while the
		// channel 4 line is only counted and lights the private badge.
		Receive("chatRequest", Line(2, "hello world"));
		Receive("chatRequest", Line(4, "just you"));
		string shown = list.GetChild(list.childCount - 1).FindChild("tex").GetComponent<UILabel>().text;
		Assert.Contains("Zhang", shown);
		Assert.Contains("hello world", shown);
		Assert.Equal("vip2", list.GetChild(list.childCount - 1).FindChild("vip").GetComponent<UISprite>().spriteName);
		// The world line is still stored once even though it was shown.
		Assert.Single(_System.chatDate.world_mesage);
		Assert.Equal(1, _System.chatDate.private_new_num);
		Assert.True(chat.transform.FindChild("private_warm/private_warm").GetComponent<UISprite>().enabled);

		// The legion channel's button shows the kept legion line and clears its count.
		chat.transform.FindChild("legion").GetComponent<UIClick>().OnClick();
		EngineLoop.Step();
		Assert.Equal(0, _System.chatDate.legion_new_num);
		Assert.Contains("legion first", list.GetChild(list.childCount - 1).FindChild("tex").GetComponent<UILabel>().text);
	}

	/// <summary>
	/// The getOptionInfo reply's newbidGuideData sets WeakGuide.weakType; the arrow appears only
	/// after a LuckyTreeUI with a "Ground" child is in the scene.
	/// </summary>
	[Fact]
	public void WeakGuidePointsTheArrowForTheStageGameDateSets()
	{
		// Weak stage 15 is eWeak_14: water the lucky tree.
		Receive("commandRequest", @"{ ""cmd"": ""Friend.getOptionInfo"", ""result"": {},
			""update"": { ""avataId"": ""1"", ""finishTaskTipsList"": [], ""heroUpgradeTips"": [], ""worldBoss"": {},
				""newbidGuideData"": { ""isNewbie"": true, ""newbieGuideType"": 2, ""newbieGuideWeakStageId"": 15 } } }");
		Assert.Equal(eWeakGuideType.eWeak_14, WeakGuide.weakType);
		Transform ground = null;
		EngineLoop.Build(() =>
		{
			GameObject tree = new GameObject { name = "LuckyTreeUI" };
			tree.transform.parent = ui.transform;
			tree.AddComponent<LuckyTreeManager>();
			ground = Obj(tree.transform, "Ground");
			ground.localPosition = new Vector3(3f, 4f, 0f);
		});
		// Forty frames give the guide time to find the tree and place its arrow.
		EngineLoop.Run(40);
		GameObject arrow = ui.transform.FindChild("WeakGuide").GetComponent<WeakGuide>().arrow;
		Assert.True(arrow.active);
		// The arrow takes Ground's world position, not its local one.
		Assert.Equal(ground.position, arrow.transform.position);
		Assert.Equal("点击浇水", arrow.transform.FindChild("Label").GetComponent<UILabel>().text);
		Assert.True(arrow.transform.FindChild("left").gameObject.active);
	}

	/// <summary>
	/// The info reply builds one DropDownList child per dropDownList entry, in order; a pick notice
	/// then removes the entry with the matching toolIndexName.
	/// </summary>
	[Fact]
	public void LuckyTreeInfoDropsItemsInTheCityAndAPickNoticeTakesOneAway()
	{
		LuckyTreeScence drops = null;
		ScenceEffic effect = null;
		EngineLoop.Build(() =>
		{
			ScenceManager city = new GameObject { name = "Scence" }.AddComponent<ScenceManager>();
			city._camera = Add<Camera>(city.transform, "Camera");
			drops = city.Resoure = Add<LuckyTreeScence>(city.transform, "LuckyTree");
			drops.DropDownList = Obj(drops.transform, "DropDownList");
			drops.newDropDownList = Obj(drops.transform, "newDropDownList");
			effect = city.scenceEffect = city.gameObject.AddComponent<ScenceEffic>();
			effect.waterTip = Obj(city.transform, "water").gameObject;
		});
		Receive("commandRequest", @"{ ""cmd"": ""LuckyTree.getLuckyTreeInfo"",
			""result"": { ""waterAble"": true, ""coldDown"": 30, ""dropDownList"": [
				{ ""toolIndexName"": ""equip_01"", ""count"": 1 }, { ""toolIndexName"": ""stone"", ""count"": 3 } ] },
			""update"": { ""avataId"": ""1"", ""finishTaskTipsList"": [], ""heroUpgradeTips"": [], ""worldBoss"": {},
				""newbidGuideData"": { ""isNewbie"": true } } }");
		Assert.Equal(2, drops.DropDownList.childCount);
		DropDownItemAttribute second = drops.DropDownList.GetChild(1).GetComponent<DropDownItemAttribute>();
		// Every drop is named "item", so a drop is found through its DropDownItemAttribute.item,
		// not by name.
		Assert.Equal("item", second.name);
		Assert.Equal("stone", second.item.indexName);
		Assert.Equal(3, second.item.count);
		// waterAble true sets the static flag and shows the scene effect's waterTip.
		Assert.True(LuckyTreeScence.isWaterAble);
		Assert.True(effect.waterTip.active);

		// Picking the stone leaves only equip_01, now at index 0.
		Receive("notifyRequest", @"{ ""pick"": { ""toolIndexName"": ""stone"", ""count"": 3 } }");
		Assert.Equal(1, drops.DropDownList.childCount);
		Assert.Equal("equip_01", drops.DropDownList.GetChild(0).GetComponent<DropDownItemAttribute>().item.indexName);
	}
}
