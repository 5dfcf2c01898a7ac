/*
 * Four members numbered from zero; close, at zero, is the default value.
 */
using UnityEngine;

public enum fm_type
{
	close,

	perfect,

	open,

	now
}
