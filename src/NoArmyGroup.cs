/*
 * Coordinates the panel shown when the player has no legion. It finds its sub-panels by the child
 * names held in the public string fields and forwards lists and deletions to JoinManager or
 * HasAppliedUI. When the join list is set and the shared army object reports a cooldown, it shows
 * the cooldown label's parent and runs a one-second countdown until the time runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoArmyGroup : MonoBehaviour {

	private Transform onself;
	//无军团标签
	public string HasApplied;
	public string CreateJoin;
	public string Join;
	public string HasAppliedUI;
	[SerializeField]
	private UILabel cooldown;
	/// <summary>
	/// Nonzero while a countdown is running, which stops a second countdown from starting.
	/// </summary>
	private int cooltime = 0;
	public Transform GetChild(string _childName)
	{
		return onself.FindChild(_childName);
	}
	void Start()
	{
		onself = transform;
	}
	
	/// <summary>
	/// Sets the join list.
	/// </summary>
	/// <param name="_list">_list.</param>
	public void SetJoinList(List<CgetLegionInfoList> _list)
	{
		Transform jo = GetChild(Join);
		if(jo == null)
		{
			Debug.LogError("NoArmyGroup/SetJoinList()/jo is null");
			return;
		}
		JoinManager join = jo.GetComponent<JoinManager>();
		join.SetArmyGroupList(_list);
		int i = UISystemManager.uiManager.army.my_cooldown_time;
		if(i > 0)
		{
			UISystemManager.uiManager.set_enable(cooldown.transform.parent,true,true);
			// A countdown already running keeps its own value; only a call made while no countdown
			// runs starts a new one.
			if(cooltime != 0) return;
			cooltime = i;
			StartCoroutine(time_go());
		}
	}

	public void SetApplyJoinType(int _id)
	{
		Transform jo = GetChild(Join);
		if(jo == null)
		{
			Debug.LogError("NoArmyGroup/SetJoinList()/jo is null");
			return;
		}
		JoinManager join = jo.GetComponent<JoinManager>();
		ArmyGroup armyGroup = onself.parent.GetComponent<ArmyGroup>();
		// The apply button is disabled when the chosen legion id is already in the parent
		// ArmyGroup's ApplyLegionId collection.
		join.SetApplyJoinType(armyGroup.ApplyLegionId.Contains(_id));
	}
		
	/// <summary>
	/// This overload takes applied entries and fills the HasAppliedUI panel rather than the join
	/// list.
	/// </summary>
	public void SetJoinList(List<CgetMyLegionApplyList> _list)
	{
		Transform jo = GetChild(HasAppliedUI);
		if(jo == null)
		{
			Debug.LogError("NoArmyGroup/SetJoinList()/ha is null");
			return;
		}
		HasAppliedUI ha = jo.GetComponent<HasAppliedUI>();
		ha.SetHasAppliedList(_list);
	}

	public void DeleteArmy(int _id)
	{
		Transform ha = GetChild(HasAppliedUI);
		if(ha == null)
		{
			Debug.LogError("NoArmyGroup/DeleteArmy()/ha is null");
			return;
		}
		HasAppliedUI has = ha.GetComponent<HasAppliedUI>();
		has.DeleteArmy(_id);
	}

	IEnumerator time_go()
	{
		cooldown.text = int_to_time(cooltime,true);
		yield return new WaitForSeconds(1.0f);
		cooltime --;
		if(cooltime < 1)
		{
			UISystemManager.uiManager.set_enable(cooldown.transform.parent,false,true);
			yield break;
		}
		// Restarts itself once per second, so the label shows each value before it is decremented.
		StartCoroutine(time_go());
	}

	/// <summary>
	/// With hours true, builds hh:mm:ss with every part padded to two digits, so 3725 gives
	/// "01:02:05". Otherwise it builds mm:ss, so 125 gives "02:05".
	/// </summary>
	string int_to_time(int time,bool hours)
	{
		string s = string.Empty;
		int h = 0;
		int m = 0;
		if(hours)
		{
			m = time % 60;
			if(m < 10){
				s = ":0" + m.ToString();
			}else{
				s = ":" + m.ToString();
			}
			h = (time / 60);
			m = h % 60;
			if(m < 10)
			{
				s = ":0" + m.ToString() + s;
			}else{
				s = ":" + m.ToString() + s;
			}
			h = time / 3600;
			if(h < 10)
			{
				s = "0" + h + s;
			}else{
				s = h + s;
			}
		}else{
			h = time / 60;
			if(h < 10)
			{
				s = "0" + h.ToString();
			}else{
				s = h.ToString();
			}
			h = time % 60;
			if(h < 10)
			{
				s = s + ":0" + h.ToString();
			}else{
				s = s + ":" + h.ToString();
			}
		}
		return s;
	}

}
