// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour, the parts a script is made of.
// Their messages (Awake, Start, Update...) are found by name and called by EngineLoop.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		/// <summary>Unity 4's obsolete Component.active: the active state of the GameObject.</summary>
		public bool active
		{
			get { return m_GameObject.active; }
			set { m_GameObject.active = value; }
		}

		public Camera camera
		{
			get { return m_GameObject.GetComponent<Camera>(); }
		}

		public AudioSource audio
		{
			get { return m_GameObject.GetComponent<AudioSource>(); }
		}

		public Collider collider
		{
			get { return m_GameObject.GetComponent<Collider>(); }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		/// <summary>The first component of type T on this object or any active child below it.</summary>
		public T GetComponentInChildren<T>()
		{
			return FindInChildren<T>(transform);
		}

		static T FindInChildren<T>(Transform t)
		{
			if (!t.m_GameObject.activeInHierarchy)
				return default(T);
			T found = t.m_GameObject.GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in t.m_Children)
			{
				found = FindInChildren<T>(child);
				if (found != null)
					return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			Messages.Send(m_GameObject, methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Messages.Send(m_GameObject, methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(m_GameObject, methodName, value, options);
		}

		/// <summary>Calls the method on every script of this object and of all its children.</summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			Messages.Broadcast(m_GameObject, methodName, parameter, options);
		}

		/// <summary>Calls the method on every script of this object and of each of its parents.</summary>
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			Messages.Upwards(m_GameObject, methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				EngineLoop.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = Messages.Invoke(this, methodName, value, true);
			return Coroutines.Start(this, result as IEnumerator, methodName);
		}

		/// <summary>Stops the coroutines that were started by this method name.</summary>
		public void StopCoroutine(string methodName)
		{
			Coroutines.Stop(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Coroutines.Stop(this, null);
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.AddInvoke(this, methodName, time, repeatRate);
		}

		public bool IsInvoking(string methodName)
		{
			return EngineLoop.IsInvoking(this, methodName);
		}
	}
}
