/*
 * Item categories numbered from zero; weapon, at zero, is the default value.
 */
using UnityEngine;

public enum itemType
{
	weapon,

	props,

	material,

	jade
}
