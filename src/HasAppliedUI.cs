/*
 * Forwards filling and row removal for the applied-legions panel to the AppliedList component on
 * the assigned list transform. If that transform is unset, it logs an error and does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class HasAppliedUI : MonoBehaviour {
	
	[SerializeField]
	private Transform list;
	
	public void SetHasAppliedList(List<CgetMyLegionApplyList> _list)
	{
		if(list == null)
		{
			Debug.LogError("HasApplied/list is null");
			return;
		}
		AppliedList appliedList = list.GetComponent<AppliedList>();
		appliedList.InitArmyGroupList(_list);
	}

	public void DeleteArmy(int _id)
	{
		if(list == null)
		{
			Debug.LogError("HasApplied/list is null");
			return;
		}
		AppliedList appliedList = list.GetComponent<AppliedList>();
		appliedList.DeleteArmy(_id);
	}
}
