// Stand-in for the Unity engine: Time, Debug (to the console), PlayerPrefs (in memory), Application
// (levels through EngineLoop), Screen, Input (a touch or key for a frame), and the
// attributes the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time;
		internal static int s_FrameCount;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return EngineLoop.FrameTime; } }
		public static float smoothDeltaTime { get { return EngineLoop.FrameTime; } }
		internal static int frameCount { get { return s_FrameCount; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		internal static void LogException(Exception e)
		{
			Console.WriteLine("Exception: " + e);
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_Values.Remove(key); }
		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
		}
	}

	public enum RuntimePlatform
	{
		Android = 11,
	}

	public static class Application
	{
		internal static string s_LoadedLevelName = string.Empty;

		public static bool runInBackground;

		/// <summary>The game runs as its Android build, whose Java side is stood in for.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		/// <summary>Loads the level at the end of this frame.</summary>
		public static void LoadLevel(string name)
		{
			EngineLoop.LoadLevel(name);
		}

		public static void LoadLevel(int index)
		{
			EngineLoop.LoadLevel(EngineLoop.SceneName(index));
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return EngineLoop.LoadLevel(levelName);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineLoop.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout;
	}

	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		A = 97,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Ended = 3,
	}

	public struct Touch
	{
		public TouchPhase phase { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public int tapCount { get; internal set; }
	}

	/// <summary>The device's input as the game reads it on Android: a touch of the first finger or a
	/// key (the back key is Escape) lasts the one frame that the player's command gives it
	/// (Touch, PressKey); there is no mouse button or tilt.</summary>
	public static class Input
	{
		static Vector2? s_Touch;
		static KeyCode? s_Key;

		/// <summary>A tap of one finger at this screen point, for the next frame.</summary>
		public static void Touch(Vector2 position)
		{
			s_Touch = position;
		}

		/// <summary>A key pressed and let go within the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			s_Key = key;
		}

		internal static void EndFrame()
		{
			s_Touch = null;
			s_Key = null;
		}

		/// <summary>Follows the first finger, as on a touch device.</summary>
		public static Vector3 mousePosition { get { return s_Touch.HasValue ? new Vector3(s_Touch.Value.x, s_Touch.Value.y, 0f) : Vector3.zero; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static int touchCount { get { return s_Touch.HasValue ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index != 0 || !s_Touch.HasValue)
				throw new ArgumentException("Index out of bounds.");
			return new Touch { phase = TouchPhase.Began, position = s_Touch.Value, tapCount = 1 };
		}

		public static bool GetKeyUp(KeyCode key) { return s_Key == key; }
		public static bool GetKey(KeyCode key) { return s_Key == key; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}

	public static class Caching
	{
		public static long maximumAvailableDiskSpace
		{
			get { return new System.IO.DriveInfo(System.IO.Path.GetTempPath()).AvailableFreeSpace; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
