// Plain stand-in for the EasyMotion2D sprite-animation renderer: its assets. A clip lasts `length`
// seconds and is made of parts (components) with key frames that show sprites; a sprite group holds
// the sprites (frames) that parts may show. Nothing is drawn.
using System;
using UnityEngine;

namespace EasyMotion2D
{
	public enum SpriteAnimationComponentLayer
	{
		Default,
		Weapon,
	}

	public class Sprite : UnityEngine.Object
	{
		public string spriteName = string.Empty;
	}

	public class SpriteGroup : UnityEngine.Object
	{
		public Sprite[] frames = new Sprite[0];
	}

	[Serializable]
	public class SpriteAnimationKeyFrame
	{
		public Sprite sprite;
		/// <summary>A clip this key frame plays in its part's place (a wing on the body, say).</summary>
		public SpriteAnimationClip refClip;

		public void SetSprite(Sprite sprite)
		{
			this.sprite = sprite;
		}
	}

	[Serializable]
	public class SpriteAnimationComponent
	{
		public string name = string.Empty;
		public bool visible = true;
		public SpriteAnimationComponentLayer layer;
		public SpriteAnimationKeyFrame[] keyFrames = new SpriteAnimationKeyFrame[0];
	}

	public class SpriteAnimationClip : UnityEngine.Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		public SpriteAnimationComponent[] subComponents = new SpriteAnimationComponent[0];
	}
}
