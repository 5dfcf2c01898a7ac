// Plain stand-in for the EasyMotion2D sprite-animation renderer: the animation player, the renderer
// and the 2D camera. Playing a clip records which clip plays and advances its time on the frame
// loop; a clip that does not loop ends after its length. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	/// <summary>A clip added to an animation under a name, and how far it has played.</summary>
	public class SpriteAnimationState
	{
		/// <summary>Loop keeps it playing (so does a clip whose own wrapMode is Loop).</summary>
		public WrapMode wrapMode;
		internal SpriteAnimationClip m_Clip;
		internal bool m_Playing;
		internal float m_Time;
	}

	/// <summary>Plays one clip at a time, by name.</summary>
	public class SpriteAnimation : MonoBehaviour
	{
		/// <summary>The default clip, played by its name like an added one.</summary>
		public SpriteAnimationClip clip;

		readonly Dictionary<string, SpriteAnimationState> m_States = new Dictionary<string, SpriteAnimationState>();

		public SpriteAnimationState this[string name]
		{
			get
			{
				SpriteAnimationState state;
				if (!m_States.TryGetValue(name, out state) && clip != null && clip.name == name)
					AddClip(clip, name);
				return m_States.TryGetValue(name, out state) ? state : null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (SpriteAnimationState state in m_States.Values)
					if (state.m_Playing)
						return true;
				return false;
			}
		}

		public void AddClip(SpriteAnimationClip clip)
		{
			AddClip(clip, clip.name);
		}

		public void AddClip(SpriteAnimationClip clip, string newName)
		{
			m_States[newName] = new SpriteAnimationState { m_Clip = clip, wrapMode = clip != null ? clip.wrapMode : default(WrapMode) };
		}

		public void RemoveClip(string name)
		{
			m_States.Remove(name);
		}

		public void Clear()
		{
			m_States.Clear();
		}

		/// <summary>Plays the named clip from its start and stops the others; false if there is none by that name.</summary>
		public bool Play(string name)
		{
			SpriteAnimationState play = this[name];
			if (play == null)
				return false;
			StopAll();
			play.m_Playing = true;
			play.m_Time = 0f;
			return true;
		}

		public void Stop(string name)
		{
			SpriteAnimationState state = this[name];
			if (state != null)
				state.m_Playing = false;
		}

		public void StopAll()
		{
			foreach (SpriteAnimationState state in m_States.Values)
				state.m_Playing = false;
		}

		public bool IsPlaying(string name)
		{
			SpriteAnimationState state = this[name];
			return state != null && state.m_Playing;
		}

		void Update()
		{
			foreach (SpriteAnimationState state in m_States.Values)
			{
				if (!state.m_Playing)
					continue;
				state.m_Time += Time.deltaTime;
				bool loop = state.wrapMode == WrapMode.Loop || (state.m_Clip != null && state.m_Clip.wrapMode == WrapMode.Loop);
				if (!loop && state.m_Time >= (state.m_Clip != null ? state.m_Clip.length : 0f))
					state.m_Playing = false;
			}
		}
	}

	public class SpriteRenderer : MonoBehaviour
	{
		/// <summary>How the sprites are drawn: the shader.</summary>
		[System.Serializable]
		public class RenderMode
		{
			public Shader shader;
		}

		/// <summary>Higher depths draw over lower ones.</summary>
		public int depth;
		public RenderMode renderMode = new RenderMode();
	}

	public class Camera2D : MonoBehaviour
	{
		/// <summary>Half the height of the view in world units.</summary>
		public float orthographicSize = 1f;
	}
}
