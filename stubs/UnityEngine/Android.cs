// Stand-in for the Android side of the Unity player (AndroidJNI, AndroidJavaClass, AndroidJavaObject):
// a call is logged; where the game waits for the Java side's answer, AndroidSide.Answer (a setting of
// the host or a test) says what the Java side sends back, and it arrives by SendMessage on the next
// frame, as UnitySendMessage does. A call with no answer set (payments among them) gets none.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}

	public class AndroidJavaObject
	{
		internal static readonly List<string[]> s_Pending = new List<string[]>();
		readonly string m_Name;

		internal AndroidJavaObject(string name)
		{
			m_Name = name;
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(m_Name + "." + fieldName);
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("[Android] " + m_Name + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
			foreach (string[] answer in AndroidSide.s_Answers)
				if (answer[0] == methodName)
					s_Pending.Add(answer);
		}

		internal static void Deliver()
		{
			string[][] due = s_Pending.ToArray();
			s_Pending.Clear();
			foreach (string[] answer in due)
			{
				GameObject go = GameObject.Find(answer[1]);
				if (go != null)
					go.SendMessage(answer[2], answer[3], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	/// <summary>What the stood-in Java side answers (a setting of the host or a test).</summary>
	public static class AndroidSide
	{
		internal static readonly List<string[]> s_Answers = new List<string[]>();

		/// <summary>After a call of javaMethod, the Java side sends message(value) to the object named gameObject.</summary>
		public static void Answer(string javaMethod, string gameObject, string message, string value)
		{
			s_Answers.Add(new[] { javaMethod, gameObject, message, value });
		}
	}
}
