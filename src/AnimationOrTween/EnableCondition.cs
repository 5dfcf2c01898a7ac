namespace AnimationOrTween
{
	/// <summary>
	/// Animation-triggered Widgets can enable themselves when a specific animation (forward or reverse) is played.
	/// </summary>

	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1 }
}
