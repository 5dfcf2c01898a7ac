using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// A new run of the game in this test process, as a new start of the program would be: the game's
// static fields get back the values they had before any test ran, and the engine's scene is emptied.
static class GameRun
{
	static readonly List<(FieldInfo, object)> s_Statics = new List<(FieldInfo, object)>();

	[ModuleInitializer]
	internal static void Snapshot()
	{
		foreach (Type t in typeof(_System).Assembly.GetTypes())
			if (!t.ContainsGenericParameters)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						s_Statics.Add((f, f.GetValue(null)));
	}

	internal static void New()
	{
		EngineLoop.Reset();
		foreach ((FieldInfo f, object v) in s_Statics)
			f.SetValue(null, v is ICollection c && c.Count == 0 ? Activator.CreateInstance(v.GetType()) : v);
	}
}
