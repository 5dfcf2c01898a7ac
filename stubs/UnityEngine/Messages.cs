// Stand-in for the Unity engine: script messages found by name through reflection (private ones and
// those of base classes included), as Unity calls Awake, Update, OnClick and SendMessage targets.
// An exception in a message is logged and the caller goes on, as in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (s_Cache.TryGetValue((type, name), out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
						list.Add(m);
				if (list.Count > 0)
					break;
			}
			found = list.ToArray();
			s_Cache[(type, name)] = found;
			return found;
		}

		internal static bool Has(MonoBehaviour target, string name)
		{
			return Find(target.GetType(), name).Length > 0;
		}

		/// <summary>Calls the named method with the value (when it takes one); returns what it returns.</summary>
		internal static object Invoke(MonoBehaviour target, string name, object value, bool required)
		{
			MethodInfo[] methods = Find(target.GetType(), name);
			if (methods.Length == 0)
			{
				if (required)
					Debug.LogError("Method " + name + " not found on " + target.GetType().Name);
				return null;
			}
			MethodInfo method = methods[0];
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == (value == null ? 0 : 1))
					method = m;
			object[] args = null;
			ParameterInfo[] ps = method.GetParameters();
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new object[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
			}
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		/// <summary>Calls a lifecycle message; a Start that is a coroutine runs as one.</summary>
		internal static void Call(MonoBehaviour target, string name)
		{
			if (!Has(target, name))
				return;
			object result = Invoke(target, name, null, false);
			if (result is System.Collections.IEnumerator routine)
				Coroutines.Start(target, routine, null);
		}

		static bool SendTo(GameObject go, string name, object value)
		{
			if (go == null || !go.m_InScene || !go.activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed || !Has(mb, name))
					continue;
				received = true;
				object result = Invoke(mb, name, value, false);
				if (result is System.Collections.IEnumerator routine)
					Coroutines.Start(mb, routine, null);
			}
			return received;
		}

		static void Report(bool received, string name, SendMessageOptions options)
		{
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
		{
			Report(SendTo(go, name, value), name, options);
		}

		internal static void Broadcast(GameObject go, string name, object value, SendMessageOptions options)
		{
			Report(BroadcastTo(go, name, value), name, options);
		}

		static bool BroadcastTo(GameObject go, string name, object value)
		{
			bool received = SendTo(go, name, value);
			foreach (Transform child in go.transform.m_Children.ToArray())
				received |= BroadcastTo(child.m_GameObject, name, value);
			return received;
		}

		internal static void Upwards(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = go.transform; t != null; t = t.m_Parent)
				received |= SendTo(t.m_GameObject, name, value);
			Report(received, name, options);
		}
	}
}
