// Stand-in for the Unity engine's built-in components and assets: cameras (orthographic, with the
// screen mapping), box colliders and Physics.Raycast against them, animation and audio that keep
// their state, materials, textures, asset bundles and the immediate GUI. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 1f;
		[SerializeField] float m_Aspect = -1f;
		[SerializeField] float m_Depth;
		[SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (float)Screen.width / Screen.height; }
			set { m_Aspect = value; }
		}
		public float depth { get { return m_Depth; } set { m_Depth = value; } }
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }

		/// <summary>The first enabled camera in the scene whose object is tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.AllSceneObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy && go.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float w = Screen.width * m_Rect.width, h = Screen.height * m_Rect.height;
			// Maps orthographically whatever the camera's settings; Unity projects with
			// perspective unless the camera is orthographic.
			return new Vector3(Screen.width * m_Rect.x + (local.x / (m_OrthographicSize * aspect) + 1f) * w / 2f,
				Screen.height * m_Rect.y + (local.y / m_OrthographicSize + 1f) * h / 2f, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float w = Screen.width * m_Rect.width, h = Screen.height * m_Rect.height;
			float x = ((position.x - Screen.width * m_Rect.x) / w * 2f - 1f) * m_OrthographicSize * aspect;
			float y = ((position.y - Screen.height * m_Rect.y) / h * 2f - 1f) * m_OrthographicSize;
			return new Ray(transform.position + transform.rotation * new Vector3(x, y, 0f), transform.rotation * Vector3.forward);
		}
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			// Every layer is tested here; Unity's default mask leaves out the Ignore Raycast
			// layer.
			return Raycast(ray, out hitInfo, float.PositiveInfinity, -1);
		}

		/// <summary>The nearest enabled box collider on an active object of the masked layers that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (GameObject go in EngineLoop.AllSceneObjects())
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				Vector3 s = go.transform.lossyScale;
				Vector3 c = go.transform.position + new Vector3(box.center.x * s.x, box.center.y * s.y, box.center.z * s.z);
				// The box is taken as aligned to the world axes, so the object's rotation is
				// ignored, unlike Unity's box colliders.
				Vector3 half = new Vector3(Math.Abs(box.size.x * s.x), Math.Abs(box.size.y * s.y), Math.Abs(box.size.z * s.z)) / 2f;
				float t;
				if (Slab(ray, c, half, out t) && t <= best)
				{
					best = t;
					// Only the collider is set; Unity also fills in point, normal and distance.
					hitInfo.m_Collider = box;
				}
			}
			return hitInfo.m_Collider != null;
		}

		static bool Slab(Ray ray, Vector3 c, Vector3 half, out float hit)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] h = { half.x, half.y, half.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (Math.Abs(o[i]) > h[i])
					{
						hit = 0f;
						return false;
					}
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			// A ray starting inside a box hits it at distance 0, whereas Unity does not detect a
			// collider around the ray's origin.
			hit = Math.Max(near, 0f);
			return near <= far && far >= 0f;
		}
	}

	public enum WrapMode
	{
		Loop = 2,
	}

	public enum AnimationPlayMode
	{
		Mix = 2,
	}

	public class AnimationState
	{
		public WrapMode wrapMode;
	}

	/// <summary>Keeps which clip plays; there are no clips to sample.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		internal string m_Playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!m_States.TryGetValue(name, out state))
					m_States[name] = state = new AnimationState();
				return state;
			}
		}

		public bool Play(string animation)
		{
			m_Playing = animation;
			return true;
		}

		public bool Play(string animation, AnimationPlayMode mode)
		{
			return Play(animation);
		}
	}

	public class AudioClip : Object
	{
		/// <summary>A placeholder clip lasts no time.</summary>
		public float length { get { return 0f; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		internal bool m_Playing;

		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public class AudioListener : Behaviour
	{
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			// Any name gives a shader; Unity gives null for a shader it cannot find.
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		internal Shader m_Shader;
		public Texture mainTexture;

		Material()
		{
		}

		public Material(Shader shader)
		{
			m_Shader = shader;
		}

		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			mainTexture = source.mainTexture;
		}
	}

	/// <summary>An update package: its main asset is the Resources asset it was built from (see WWW),
	/// else the file, as a TextAsset.</summary>
	public class AssetBundle : Object
	{
		internal Object m_MainAsset;

		public Object mainAsset { get { return m_MainAsset; } }

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && m_MainAsset != null)
				m_MainAsset.m_Destroyed = true;
			m_Destroyed = true;
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Immediate-mode GUI: nothing is drawn.</summary>
	public static class GUILayout
	{
		public static void Label(string text)
		{
		}
	}
}
