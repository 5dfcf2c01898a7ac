/*
 * Three move kinds numbered from zero; _delete, at zero, is the default.
 */
using UnityEngine;

public enum eTypeMove
{
	_delete,

	_trembling,

	_yield
}
