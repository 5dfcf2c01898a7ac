// Stand-in for the Unity engine (UnityEngine.GameObject): an object in the scene with a Transform
// and components. A GameObject made with new is a root of the current scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		// False for a template that Resources.Load made: it is not in the scene until instantiated.
		internal bool m_InScene;
		Transform m_Transform;

		public int layer;
		/// <summary>"MainCamera" marks the camera that Camera.main gives.</summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object", true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_InScene = inScene;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (inScene)
				EngineLoop.s_Roots.Add(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>This object's own active flag, whatever its parents' are.</summary>
		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		internal bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf)
					return false;
				Transform p = m_Transform.m_Parent;
				return p == null || p.m_GameObject.activeInHierarchy;
			}
		}

		/// <summary>Unity 4's obsolete property: reads activeInHierarchy, sets this object's own flag.</summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActiveSelf(value); }
		}

		internal void SetActiveSelf(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			EngineLoop.ActivationChanged(this, was);
		}

		/// <summary>Sets the active flag of this object and of every child under it.</summary>
		public void SetActiveRecursively(bool state)
		{
			bool was = activeInHierarchy;
			SetFlagRecursively(this, state);
			EngineLoop.ActivationChanged(this, was);
		}

		static void SetFlagRecursively(GameObject go, bool state)
		{
			go.m_ActiveSelf = state;
			foreach (Transform child in go.m_Transform.m_Children)
				SetFlagRecursively(child.m_GameObject, state);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (m_InScene)
				EngineLoop.ComponentAdded(c);
			return c;
		}

		/// <summary>Finds an active object in the scene by name, or by a path such as "a/b" (from an
		/// object named a anywhere; "/a/b" from a root).</summary>
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject root in EngineLoop.s_Roots.ToArray())
			{
				if (root.m_Destroyed || !root.m_ActiveSelf)
					continue;
				GameObject found = FindActive(root, first, slash >= 0 && name[0] == '/' ? 0 : int.MaxValue, slash < 0 ? null : path.Substring(slash + 1));
				if (found != null)
					return found;
			}
			return null;
		}

		static GameObject FindActive(GameObject go, string name, int depth, string rest)
		{
			if (go.name == name)
			{
				if (rest == null)
					return go;
				Transform t = go.transform.Find(rest);
				if (t != null && t.m_GameObject.activeInHierarchy)
					return t.m_GameObject;
			}
			if (depth == 0)
				return null;
			foreach (Transform child in go.m_Transform.m_Children)
			{
				if (child.m_Destroyed || !child.m_GameObject.m_ActiveSelf)
					continue;
				GameObject found = FindActive(child.m_GameObject, name, depth - 1, rest);
				if (found != null)
					return found;
			}
			return null;
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, options);
		}
	}
}
