/*
 * Two CShowBase helpers that set up NGUI effects on a given object. CShowBuilding sets a one-shot
 * bounce scale tween that grows from zero to the object's current scale. CShowUI sets position
 * tweens and a typewriter text effect. Each setup reuses a component of that type that is already
 * on the object and adds one only if it is missing, so calling a helper again reconfigures the
 * same component.
 */
using UnityEngine;

class CShowBuilding : CShowBase
{
	public void show(GameObject o)
	{

	}
	public void showEffectScale(GameObject o)
	{
		TweenScale tw = o.GetComponent<TweenScale>();
		if (tw == null)
			tw = o.AddComponent<TweenScale>();
		tw.method = UITweener.Method.BounceIn;
		tw.style = UITweener.Style.Once;
		tw.duration = 1.5f;
		tw.from = Vector3.zero;
		// The target is read from the current scale, so the object must already be at its final
		// size when this runs.
		tw.to = o.transform.localScale;
	}

	public void showEffectPositionX(GameObject o, float _duration, Vector3 _from, Vector3 _to)
    {

	}
	public void showEffectPositionY(GameObject o, float _duration, Vector3 _from, Vector3 _to)
	{
		
	}
}

class CShowUI : CShowBase
{
	public void show(GameObject o)
	{

	}
	public void showEffectScale(GameObject o)
	{

	}
 
	/// <summary>
	/// The X and Y variants have the same body; the axis of movement comes only from the from and
	/// to vectors the caller passes.
	/// </summary>
	public void showEffectPositionX(GameObject o, float _duration, Vector3 _from, Vector3 _to)
	{
        TweenPosition tw = o.GetComponent<TweenPosition>();
		if (tw == null) tw = o.AddComponent<TweenPosition>();
		tw.duration = _duration;
		tw.from = _from;
		tw.to = _to;
		// Enabling is set explicitly so that a reused component that had been disabled runs again
		// with the new values.
		tw.enabled = true;
	}

	public void showEffectPositionY(GameObject o, float _duration, Vector3 _from, Vector3 _to)
	{
		TweenPosition tw = o.GetComponent<TweenPosition>();
		if (tw == null) tw = o.AddComponent<TweenPosition>();
		tw.duration = _duration;
		tw.from = _from;
		tw.to = _to;
		tw.enabled = true;
	}

    public void showTypeWriteEffect(GameObject o, int _charsPerSecond)
    {
        TypewriterEffect tp = o.GetComponent<TypewriterEffect>();
        if (tp == null) tp = o.AddComponent<TypewriterEffect>();
        // For example, a value of 10 reveals a 30-character label in about 3 seconds.
        tp.charsPerSecond = _charsPerSecond;
        tp.enabled = true;
    }
}
