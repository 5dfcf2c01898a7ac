/*
 * Passes a legion list to the ArmyGroupListInfo on its list transform, and switches the apply
 * button between a disabled grey state and an enabled yellow state.
 */
using UnityEngine;
using System.Collections.Generic;

public class JoinManager : MonoBehaviour {

	[SerializeField]
	private Transform list;
	/// <summary>
	/// True while the panel shows the partial list rather than the full one; the click handler
	/// reads and flips it.
	/// </summary>
	public bool show_part;

	void Start ()
	{
		show_part = true;
	}

	public Transform GetListTranform()
	{
		return list;
	}

	/// <summary>
	/// Sets the army group list.
	/// </summary>
	/// <param name="_list">_list.</param>
	public void SetArmyGroupList(List<CgetLegionInfoList> _list)
	{
		if(list == null)
		{
			Debug.LogError("JoinManager/list is null");
			return;
		}
		ArmyGroupListInfo listInfo = list.GetComponent<ArmyGroupListInfo>();
		listInfo.InitArmyGroupList(_list);
		// Refilling the list always re-enables the apply button.
		SetApplyJoinType (false);
	}

	public void SetApplyJoinType (bool b)
	{
		Transform t = transform.FindChild("ApplyJoin");
		BoxCollider box = t.GetComponent<BoxCollider>();
		Transform background = t.FindChild("Background");
		UISprite sp = background.GetComponent<UISprite>();
		// A value of true switches the collider off, so the grey button takes no clicks.
		if(b == true)
		{
			box.enabled = false;
			sp.spriteName = "btn_grey";
		}else{
			box.enabled = true;
			sp.spriteName = "btn_yellow0";
		}
	}
}
