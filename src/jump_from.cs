/*
 * Two sources, None at zero as the default, and Battle.
 */
using UnityEngine;

public enum jump_from
{
	None,

	Battle
}
