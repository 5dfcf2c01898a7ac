using UnityEngine;

/// <summary>
/// Sits on an item dropped in the city (objects named "item" or "bossItem"); a tap on it sends
/// the item's index name and count back to the server to pick it up.
/// </summary>
public class DropDownItemAttribute : MonoBehaviour
{
	public class DropItem
	{
		public string indexName = string.Empty;
		public int count;
	}

	/// <summary>
	/// True while the city camera is on (_System.SetScenceCamera); items dropped while it is off
	/// stay hidden until the city shows again.
	/// </summary>
	public static bool isOpenPlay = true;

	public DropItem item = new DropItem();
}
