// Replacement for the NGUI toolkit (2.x): tweens. An enabled tween moves its value from `from` to
// `to` over `duration` seconds on the frame loop (back and forth for PingPong, over again for Loop).
// A Once tween that reaches its end holds there, sends callWhenFinished to eventReceiver and disables
// itself; enabled again it goes on from where it stands, so a PingPong step turns it back.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		BounceIn,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float m_Factor;
	float m_Direction = 1f;

	void Update()
	{
		m_Factor += m_Direction * (duration > 0f ? Time.deltaTime / duration : 1f);
		if (style == Style.Loop)
			m_Factor -= (float)Math.Floor(m_Factor);
		else if (style == Style.PingPong && (m_Factor > 1f || m_Factor < 0f))
		{
			m_Factor = m_Factor > 1f ? 2f - m_Factor : -m_Factor;
			m_Direction = -m_Direction;
		}
		bool done = style == Style.Once && (m_Direction > 0f ? m_Factor >= 1f : m_Factor <= 0f);
		if (done)
			m_Factor = Mathf.Clamp01(m_Factor);
		Sample(method == Method.BounceIn ? 1f - BounceOut(1f - m_Factor) : m_Factor);
		if (!done)
			return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f)
			return 7.5625f * t * t;
		if (t < 2f / 2.75f)
			return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f)
			return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}

	/// <summary>Back to the start of the way it is going, value included.</summary>
	public void Reset()
	{
		m_Factor = m_Direction < 0f ? 1f : 0f;
		Sample(m_Factor);
	}

	/// <summary>Sets the value at t (0: from, 1: to).</summary>
	protected abstract void Sample(float t);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float t)
	{
		transform.localPosition = from * (1f - t) + to * t;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float t)
	{
		transform.localScale = from * (1f - t) + to * t;
	}
}

/// <summary>Tweens the colour of the widget on its object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float t)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.color = Color.Lerp(from, to, t);
	}
}
