/*
 * Mutable struct holding one item's fields; assigning or passing it copies them all.
 */
using UnityEngine;

public struct itemInfo
{
	public bool isNew;

	public int id;

	public int Count;

	public itemType type;

	public string Name;

	public string des;
}
