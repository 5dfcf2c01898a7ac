// Replacement for the NGUI toolkit (2.x): the widgets that keep what a screen shows (colour, depth,
// pivot, material; a sprite's atlas and name; a texture's material) and the atlas that lists its
// sprites by name. Nothing is drawn: the state is kept for the code and the host's "show".
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		TopRight,
		Left,
		Center,
	}

	[SerializeField] Color m_Color = Color.white;
	[SerializeField] Pivot m_Pivot = Pivot.Center;
	[SerializeField] int m_Depth;
	[SerializeField] Material m_Material;

	public Color color { get { return m_Color; } set { m_Color = value; } }
	public float alpha { get { return m_Color.a; } set { m_Color.a = value; } }
	public Pivot pivot { get { return m_Pivot; } set { m_Pivot = value; } }
	public int depth { get { return m_Depth; } set { m_Depth = value; } }
	public virtual Material material { get { return m_Material; } set { m_Material = value; } }

	/// <summary>The widget's size in units of its scale.</summary>
	public virtual Vector2 relativeSize { get { return new Vector2(1f, 1f); } }

	/// <summary>Scales the widget to its content's size in pixels, where it has one.</summary>
	public virtual void MakePixelPerfect()
	{
	}
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas m_Atlas;
	[SerializeField] string m_SpriteName = string.Empty;

	public UIAtlas atlas { get { return m_Atlas; } set { m_Atlas = value; } }
	public string spriteName { get { return m_SpriteName; } set { m_SpriteName = value ?? string.Empty; } }

	/// <summary>The atlas entry shown (null if the atlas has none by that name); setting it shows that entry.</summary>
	public UIAtlas.Sprite sprite
	{
		get { return m_Atlas != null ? m_Atlas.GetSprite(m_SpriteName) : null; }
		set { m_SpriteName = value != null ? value.name : string.Empty; }
	}

	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite s = sprite;
		if (s != null)
			transform.localScale = new Vector3(s.outer.width, s.outer.height, 1f);
	}
}

public class UISlicedSprite : UISprite
{
}

public class UITexture : UIWidget
{
	/// <summary>A texture widget always has a material (the view's own), whose texture the code swaps.</summary>
	public override Material material
	{
		get
		{
			if (base.material == null)
				base.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			return base.material;
		}
		set { base.material = value; }
	}
}

/// <summary>An atlas asset: the named sprites it holds, each with its rectangle in pixels.</summary>
public class UIAtlas : MonoBehaviour
{
	[Serializable]
	public class Sprite
	{
		public string name = string.Empty;
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
	}

	[SerializeField] List<Sprite> sprites = new List<Sprite>();

	public List<Sprite> spriteList { get { return sprites; } set { sprites = value; } }

	public Sprite GetSprite(string name)
	{
		foreach (Sprite s in sprites)
			if (s.name == name)
				return s;
		return null;
	}

	public List<string> GetListOfSprites()
	{
		List<string> names = new List<string>();
		foreach (Sprite s in sprites)
			names.Add(s.name);
		return names;
	}
}
