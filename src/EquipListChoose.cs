using UnityEngine;

/// <summary>
/// A list to choose an item from (the bag's equipment, the jades to compound): remembers the chosen
/// entry and puts the highlight on it.
/// </summary>
public class EquipListChoose : MonoBehaviour
{
	/// <summary>
	/// The chosen entry; a click replayed on it redraws the screen after a change.
	/// </summary>
	public Transform choose_item;
	[SerializeField] private UISprite choose;

	public void SetChooseRolePos(Transform item)
	{
		choose_item = item;
		choose.transform.position = item.position;
		choose.enabled = true;
	}
}
