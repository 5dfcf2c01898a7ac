/*
 * Lists string, int and bool kinds; none, at zero, is the default.
 */
using UnityEngine;

public enum eType
{
	none,

	_string,

	_int,

	_bool
}
