/*
 * Lists the events that can trigger an action, numbered implicitly from zero, so inserting members
 * shifts later values.
 */
using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What triggers the event.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
