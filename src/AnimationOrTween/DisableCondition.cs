namespace AnimationOrTween
{
	/// <summary>
	/// Animation-triggered Widgets can disable themselves after an animation finishes playing.
	/// </summary>

	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}
