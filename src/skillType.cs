/*
 * Two skill kinds, itself at zero as the default, and other.
 */
using UnityEngine;

public enum skillType
{
	itself,

	other
}
