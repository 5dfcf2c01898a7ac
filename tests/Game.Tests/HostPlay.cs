using System;
using UnityEngine;
using Xunit;

// The player's part in a test, as the host's commands play it: a tap whose request is answered,
// and what the screen comes to show (within 100 s of game time).
static class HostPlay
{
	/// <summary>Taps the object and lets the requests it sends be answered; a toast (shown for a
	/// moment) comes to show the text given.</summary>
	internal static void Tap(string path, string toast = null)
	{
		UnityPlayer.Command("tap " + path);
		if (toast != null)
			Assert.True(EngineLoop.RunUntil(() => GameObject.Find("warm_object") is GameObject w && UnityPlayer.Show(w).Contains(toast), 3000), toast);
		EngineLoop.RunUntil(() => !NetWorld.msgSock, 3000);
		EngineLoop.Run(2);
	}

	/// <summary>The label comes to show the text.</summary>
	internal static void See(string text, string path)
	{
		Func<string> shown = () => GameObject.Find(path) is GameObject go ? go.GetComponent<UILabel>().text : null;
		EngineLoop.RunUntil(() => shown() == text, 3000);
		Assert.Equal(text, shown());
	}
}
