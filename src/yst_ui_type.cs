/*
 * Three UI kinds dk, xq and hc; dk, at zero, is the default.
 */
using UnityEngine;

public enum yst_ui_type
{
	dk,

	xq,

	hc
}
