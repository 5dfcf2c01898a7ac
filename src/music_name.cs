/*
 * Named audio entries numbered from zero; battle, at zero, is the default.
 */
using UnityEngine;

public enum music_name
{
	battle,

	main,

	choose,

	story,

	battle_boss,

	battle_pvp,

	levelup,

	hurt_s,

	hurt_f,

	recover,

	skillplay,

	miss
}
