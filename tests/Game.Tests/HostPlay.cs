using System;
using UnityEngine;
using Xunit;

// The player's part in a test, as the host's commands play it: a tap whose request is answered,
// and what the screen comes to show (within 100 s of game time).
static class HostPlay
{
	/// <summary>Taps the object, then lets its requests be answered; a toast comes to show the text given.</summary>
	internal static void Tap(string path, string toast = null)
	{
		// NetWorld keeps one request of a name: a tap sooner could be lost behind the reply it waits for.
		Assert.True(Answered(), "a request in flight before " + path);
		Assert.Equal(string.Empty, UnityPlayer.Command("tap " + path));
		if (toast != null)
			Assert.True(Toast(toast), toast);
		Assert.True(Answered(), path);
		EngineLoop.Run(2);
	}

	/// <summary>Whether no request is in flight, or the one in flight comes to be answered.</summary>
	static bool Answered()
	{
		return EngineLoop.RunUntil(() => !NetWorld.msgSock, 3000);
	}

	/// <summary>The label comes to show exactly the text.</summary>
	internal static void See(string text, string path)
	{
		Func<string> shown = () => GameObject.Find(path) is GameObject go ? go.GetComponent<UILabel>().text : null;
		EngineLoop.RunUntil(() => shown() == text, 3000);
		Assert.Equal(text, shown());
	}

	/// <summary>Whether `show PATH` comes to print the text (a label's text in quotes, a sprite's name in brackets).</summary>
	internal static bool Shows(string path, string text)
	{
		return EngineLoop.RunUntil(() => GameObject.Find(path) is GameObject go && UnityPlayer.Show(go).Contains(text), 3000);
	}

	/// <summary>Whether a toast (shown for a moment) comes to show the text.</summary>
	internal static bool Toast(string text)
	{
		return Shows("warm_object", text);
	}

	/// <summary>The label's text, once its object is on the screen (as a command waits for it).</summary>
	internal static string Label(string path)
	{
		UnityPlayer.Command("show " + path);
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}
}
