// Replacement for the NGUI toolkit (2.x): UILabel, a text widget that keeps its text and lays it out
// in lines as a font would (a glyph one unit of the label's scale wide, half that for ASCII; colour
// codes such as [ff0000] and [-] take no room), and TypewriterEffect, NGUI's example script that
// types a label's text out a few characters at a time.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string m_Text = string.Empty;
	[SerializeField] int m_LineWidth;

	public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }

	/// <summary>The width in pixels past which the text wraps (0: no wrapping).</summary>
	public int lineWidth { get { return m_LineWidth; } set { m_LineWidth = value; } }

	/// <summary>The text as printed: broken into lines by '\n' where it wraps.</summary>
	public string processedText
	{
		get
		{
			float width;
			return string.Join("\n", Lines(out width));
		}
	}

	/// <summary>The printed size in units of the label's scale: widest line, number of lines.</summary>
	public override Vector2 relativeSize
	{
		get
		{
			float width;
			int count = Lines(out width).Count;
			return new Vector2(width, count);
		}
	}

	List<string> Lines(out float widest)
	{
		float scale = transform.localScale.x;
		float wrap = m_LineWidth > 0 ? m_LineWidth / (scale > 0f ? scale : 1f) : float.MaxValue;
		List<string> lines = new List<string>();
		StringBuilder line = new StringBuilder();
		float width = 0f;
		widest = 0f;
		for (int i = 0; i < m_Text.Length; i++)
		{
			int code = CodeLength(m_Text, i);
			if (code > 0)
			{
				line.Append(m_Text, i, code);
				i += code - 1;
				continue;
			}
			char c = m_Text[i];
			float w = c < 128 ? 0.5f : 1f;
			if (c == '\n' || (width + w > wrap && width > 0f))
			{
				lines.Add(line.ToString());
				line.Clear();
				widest = Math.Max(widest, width);
				width = 0f;
				if (c == '\n')
					continue;
			}
			line.Append(c);
			width += w;
		}
		lines.Add(line.ToString());
		widest = Math.Max(widest, width);
		return lines;
	}

	/// <summary>The length of the colour code ([rrggbb] or [-]) that starts at i, else 0.</summary>
	internal static int CodeLength(string s, int i)
	{
		if (s[i] != '[')
			return 0;
		if (i + 2 < s.Length && s[i + 1] == '-' && s[i + 2] == ']')
			return 3;
		if (i + 7 >= s.Length || s[i + 7] != ']')
			return 0;
		for (int k = 1; k < 7; k++)
			if (!Uri.IsHexDigit(s[i + k]))
				return 0;
		return 8;
	}
}

/// <summary>Types out the label's printed text at charsPerSecond, then stops; enabling it again starts over.</summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;

	UILabel m_Label;
	string m_Text;
	int m_Offset;
	float m_Next;

	void OnEnable()
	{
		m_Text = null;
	}

	void Update()
	{
		if (m_Text == null)
		{
			m_Label = GetComponent<UILabel>();
			if (m_Label == null)
			{
				enabled = false;
				return;
			}
			m_Text = m_Label.processedText;
			m_Offset = 0;
			m_Next = Time.time;
		}
		while (m_Offset < m_Text.Length && Time.time >= m_Next)
		{
			int code = UILabel.CodeLength(m_Text, m_Offset);
			if (code > 0)
			{
				m_Offset += code;
				continue;
			}
			m_Offset++;
			m_Next += 1f / Math.Max(1, charsPerSecond);
		}
		m_Label.text = m_Text.Substring(0, m_Offset);
		if (m_Offset >= m_Text.Length)
			enabled = false;
	}
}
