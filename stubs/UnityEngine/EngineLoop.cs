// Stand-in for the Unity engine's player loop: the scene, the scripts' lifecycle, Invoke, Destroy at
// the end of the frame and level loading. Time moves by a fixed step a frame, so a run is repeatable.
// The host and the tests drive it (Step, Run, RunUntil) and register the builder of each scene.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> s_PendingDestroy = new List<Object>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<string> s_SceneNames = new List<string>();
		static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
		static string s_PendingLevel;
		static AsyncOperation s_PendingOperation;
		static int s_Building;
		static readonly List<MonoBehaviour> s_Deferred = new List<MonoBehaviour>();
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();
		static string s_ResourcesPath;

		/// <summary>Seconds of game time a frame.</summary>
		public const float FrameTime = 1f / 30f;

		/// <summary>Real seconds a second of game time takes at least (0: as fast as it goes).
		/// Keeps the game's own timeouts from running out before a server on this machine answers.</summary>
		public static float RealTimeScale = 0.1f;

		/// <summary>The folder of the device's storage where the game keeps its downloaded packages
		/// (asset bundles). A package read there with WWW is the asset that Resources/ holds at its
		/// path, as the project was built; null: none.</summary>
		public static string PackageFolder;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>The Resources folder that Resources.Load reads; found above the working
		/// directory or the program's folder unless set.</summary>
		public static string ResourcesPath
		{
			get
			{
				if (s_ResourcesPath == null)
					s_ResourcesPath = FindFolder("Resources");
				return s_ResourcesPath;
			}
			set { s_ResourcesPath = value; }
		}

		/// <summary>The nearest folder of that name in or above the working directory or the program's folder.</summary>
		public static string FindFolder(string name)
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, name)))
						return Path.Combine(d.FullName, name);
			return Path.Combine(Directory.GetCurrentDirectory(), name);
		}

		/// <summary>The scene's root objects (the host's screen starts from them).</summary>
		public static GameObject[] Roots
		{
			get { return s_Roots.ToArray(); }
		}

		/// <summary>Whether a script of the object has the message (OnClick: a widget that NGUI's camera
		/// sends the touch to).</summary>
		public static bool Receives(GameObject go, string message)
		{
			foreach (Component c in go.m_Components)
				if (c is MonoBehaviour mb && Messages.Has(mb, message))
					return true;
			return false;
		}

		/// <summary>Whether the object's live scripts have all had their Start (a touch that comes
		/// later than the frame that made it).</summary>
		public static bool Started(GameObject go)
		{
			foreach (Component c in go.m_Components)
				if (c is MonoBehaviour mb && !mb.m_Started && Live(mb))
					return false;
			return true;
		}

		/// <summary>A scene that Application.LoadLevel loads by name or by its build index (the order of registration).</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!s_Scenes.ContainsKey(name))
				s_SceneNames.Add(name);
			s_Scenes[name] = build;
		}

		/// <summary>A TextAsset holding a file's bytes, as the scene's inspector fields hold them.</summary>
		public static TextAsset LoadTextAsset(string file)
		{
			TextAsset asset = new TextAsset(File.ReadAllBytes(file));
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}

		/// <summary>Runs the action as a scene is built: Awake and OnEnable of what it adds come after it
		/// has set their fields, as when Unity loads a scene.</summary>
		public static void Build(Action build)
		{
			s_Building++;
			try
			{
				build();
			}
			finally
			{
				s_Building--;
			}
			if (s_Building == 0)
			{
				MonoBehaviour[] deferred = s_Deferred.ToArray();
				s_Deferred.Clear();
				foreach (MonoBehaviour mb in deferred)
					Wake(mb);
			}
		}

		/// <summary>Empties the scene and forgets the time, the settings and what was loaded.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Roots.ToArray())
				DestroyNow(go);
			s_Roots.Clear();
			s_Behaviours.Clear();
			s_PendingDestroy.Clear();
			s_Invokes.Clear();
			s_Deferred.Clear();
			Coroutines.s_All.Clear();
			s_PendingLevel = null;
			s_PendingOperation = null;
			QuitRequested = false;
			Time.s_Time = 0f;
			Time.s_FrameCount = 0;
			s_Clock.Restart();
			Application.s_LoadedLevelName = string.Empty;
			PlayerPrefs.s_Values.Clear();
			Resources.s_Cache.Clear();
			Random.s_Random = new System.Random(0);
			AndroidJavaObject.s_Pending.Clear();
			AndroidSide.s_Answers.Clear();
			s_Scenes.Clear();
			s_SceneNames.Clear();
			Input.EndFrame();
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// <summary>Runs frames until the condition holds; false if it did not within maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
					return true;
				Step();
			}
			return condition();
		}

		/// <summary>One frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end of frame,
		/// then what was destroyed goes and a level asked for is loaded.</summary>
		public static void Step()
		{
			Time.s_FrameCount++;
			Time.s_Time += FrameTime;
			AndroidJavaObject.Deliver();
			StartPending();
			CallAll("FixedUpdate");
			Coroutines.Resume(CoroutinePhase.FixedUpdate);
			CallAll("Update");
			RunInvokes();
			Coroutines.Resume(CoroutinePhase.Update);
			CallAll("LateUpdate");
			// As in Unity, what was destroyed in the frame is gone before its end (WaitForEndOfFrame).
			foreach (Object o in s_PendingDestroy.ToArray())
				if (!o.m_Destroyed)
					DestroyNow(o);
			s_PendingDestroy.Clear();
			Coroutines.Resume(CoroutinePhase.EndOfFrame);
			Input.EndFrame();
			if (s_PendingLevel != null)
				LoadPendingLevel();
			double ahead = Time.s_Time * RealTimeScale - s_Clock.Elapsed.TotalSeconds;
			if (ahead > 0)
				System.Threading.Thread.Sleep(TimeSpan.FromSeconds(Math.Min(ahead, 1.0)));
		}

		static bool Live(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.m_GameObject.activeInHierarchy;
		}

		static void StartPending()
		{
			for (int i = 0; i < s_Behaviours.Count; i++)
			{
				MonoBehaviour mb = s_Behaviours[i];
				if (!mb.m_Started && Live(mb))
				{
					mb.m_Started = true;
					Messages.Call(mb, "Start");
				}
			}
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && Live(mb) && Messages.Has(mb, message))
					Messages.Call(mb, message);
		}

		internal static IEnumerable<GameObject> AllSceneObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in s_Roots.ToArray())
				Collect(root, all);
			return all;
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.m_Children)
				Collect(child.m_GameObject, all);
		}

		// Lifecycle --------------------------------------------------------------------------------

		static void Wake(MonoBehaviour mb)
		{
			if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
				return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Messages.Call(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
				Messages.Call(mb, "OnEnable");
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			s_Behaviours.Add(mb);
			if (s_Building > 0)
				s_Deferred.Add(mb);
			else
				Wake(mb);
		}

		/// <summary>A template or a copy enters the scene: its scripts wake.</summary>
		internal static void EnterScene(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(go, all);
			foreach (GameObject g in all)
				g.m_InScene = true;
			foreach (GameObject g in all)
				foreach (Component c in g.m_Components.ToArray())
					ComponentAdded(c);
		}

		/// <summary>Awake/OnEnable or OnDisable for the scripts whose object became active or inactive.</summary>
		internal static void ActivationChanged(GameObject go, bool was)
		{
			if (!go.m_InScene || go.activeInHierarchy == was)
				return;
			Toggle(go, !was);
		}

		static void Toggle(GameObject go, bool now)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
					continue;
				if (now)
				{
					if (s_Building > 0)
						s_Deferred.Add(mb);
					else
						Wake(mb);
				}
				else if (mb.m_Awoken)
				{
					Coroutines.Stop(mb, null);
					if (mb.m_Enabled)
						Messages.Call(mb, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf)
					Toggle(child.m_GameObject, now);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.m_Awoken || !mb.m_GameObject.m_InScene || !mb.m_GameObject.activeInHierarchy)
				return;
			Messages.Call(mb, mb.m_Enabled ? "OnEnable" : "OnDisable");
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Transform t = go.transform;
				if (t.m_Parent != null)
					t.m_Parent.m_Children.Remove(t);
				else
					s_Roots.Remove(go);
				DestroyTree(go, go.activeInHierarchy);
				return;
			}
			Component c = obj as Component;
			if (c != null && !(c is Transform))
			{
				DestroyComponent(c, c.m_GameObject.activeInHierarchy);
				c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go, bool live)
		{
			foreach (Component c in go.m_Components.ToArray())
				DestroyComponent(c, live);
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyTree(child.m_GameObject, live && child.m_GameObject.m_ActiveSelf);
			go.m_Destroyed = true;
		}

		static void DestroyComponent(Component c, bool live)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Coroutines.Stop(mb, null);
				s_Invokes.RemoveAll(i => i.m_Target == mb);
				if (mb.m_Awoken && mb.m_GameObject.m_InScene)
				{
					if (live && mb.m_Enabled)
						Messages.Call(mb, "OnDisable");
					Messages.Call(mb, "OnDestroy");
				}
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
		}

		// Invoke -----------------------------------------------------------------------------------

		class InvokeCall
		{
			internal MonoBehaviour m_Target;
			internal string m_Method;
			internal float m_Time;
			internal float m_Rate;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
		{
			s_Invokes.Add(new InvokeCall { m_Target = target, m_Method = method, m_Time = Time.s_Time + delay, m_Rate = rate });
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return s_Invokes.Exists(i => i.m_Target == target && i.m_Method == method);
		}

		static void RunInvokes()
		{
			foreach (InvokeCall call in s_Invokes.ToArray())
			{
				if (call.m_Target.m_Destroyed)
				{
					s_Invokes.Remove(call);
					continue;
				}
				if (Time.s_Time < call.m_Time)
					continue;
				if (call.m_Rate < 0f)
					s_Invokes.Remove(call);
				else
					call.m_Time += Math.Max(call.m_Rate, FrameTime);
				Messages.Invoke(call.m_Target, call.m_Method, null, true);
			}
		}

		// Levels -----------------------------------------------------------------------------------

		internal static AsyncOperation LoadLevel(string name)
		{
			s_PendingLevel = name;
			s_PendingOperation = new AsyncOperation();
			return s_PendingOperation;
		}

		internal static string SceneName(int index)
		{
			return index >= 0 && index < s_SceneNames.Count ? s_SceneNames[index] : index.ToString();
		}

		static void LoadPendingLevel()
		{
			string name = s_PendingLevel;
			AsyncOperation op = s_PendingOperation;
			s_PendingLevel = null;
			s_PendingOperation = null;
			Action build;
			if (!s_Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in s_Roots.ToArray())
				DestroyNow(go);
			s_Invokes.RemoveAll(i => i.m_Target.m_Destroyed);
			Application.s_LoadedLevelName = name;
			Build(build);
			op.m_Done = true;
		}
	}
}
