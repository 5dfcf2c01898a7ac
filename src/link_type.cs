/*
 * Link kinds numbered from zero; name, at zero, is the default value.
 */
using UnityEngine;

public enum link_type
{
	name,

	item,

	general,

	world_name,

	legion_name,

	private_name
}
