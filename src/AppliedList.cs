/*
 * Builds and maintains the list of legion applications the player has sent, one row per entry,
 * each cloned from a template row. InitArmyGroupList fills each row's labels and starts a
 * countdown coroutine for that row, which removes the row when it reaches zero. DeleteArmy removes
 * a row by its application id, and SetCholdPos then re-stacks the remaining rows and renumbers
 * their sequence labels. Rows are found later by their GameObject name, which holds the
 * application id.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AppliedList : MonoBehaviour {

	//军团名
	[SerializeField]
	private string juntuanming;
	//军团长
	[SerializeField]
	private string juntuanzhang;
	//军团等级
	[SerializeField]
	private string level;
	//军团已有人数
	[SerializeField]
	private string Num;
	//军团申请倒计时
	[SerializeField]
	private string time;
	//记录list
	private Transform onself;
	//记录子物体
	[SerializeField]
	private Transform child;

	void Start ()
	{
		onself = transform;
		// With no template assigned in the inspector, the transform of the "UI/ArmyGroup/Apply"
		// resource is used. Start must run before InitArmyGroupList, because onself and child are
		// set here.
		if(child == null)
		{
			GameObject apply = Resources.Load("UI/ArmyGroup/Apply") as GameObject;
			child = apply.transform;
		}
	}

	/// <summary>
	/// Inits the army group list.
	/// </summary>
	/// <param name="_list">_list.</param>
	public void InitArmyGroupList(List<CgetMyLegionApplyList> _list)
	{
		for(int i = 0 ; i < _list.Count ; i++)
		{
			GameObject go = Instantiate(child.gameObject) as GameObject;
			go.transform.parent = onself;
			go.transform.localScale = Vector3.one;
			Vector3 pos = child.localPosition;
			// Rows are stacked 75 units apart, going down from the template's position; the third
			// row (i = 2) sits at y = -150.
			pos.y = i * -75;
			go.transform.localPosition = pos;
			//记录军团id
			go.name = _list[i].legionApplyId.ToString();
			//序号
			Transform n = go.transform.FindChild(this.Num);
			n.GetComponent<UILabel>().text = _list[i].numId.ToString();
			//军团申请倒计时
			Transform t = go.transform.FindChild(time);
			// Each row gets its own countdown, driving that row's time label t.
			StartCoroutine(SetTime(_list[i].leaveTime,t));
			//军团名
			Transform name = go.transform.FindChild(juntuanming);
			name.GetComponent<UILabel>().text = _list[i].legionName;
			//军团长
			Transform chief = go.transform.FindChild(juntuanzhang);
			chief.GetComponent<UILabel>().text = _list[i].leaderUserRoleName;
			//军团等级
			Transform lv = go.transform.FindChild(level);
			lv.GetComponent<UILabel>().text = _list[i].legionLevel.ToString();
		}
	}
	
	/// <summary>
	/// Sets the time.
	/// </summary>
	/// <returns>The time.</returns>
	private IEnumerator SetTime(int _time,Transform t)
	{
		// The value is decremented before it is shown, and the parts are not zero-padded, so 3662
		// displays as 1:1:1.
		-- _time;
		if(t == null)
		{
			yield break;
		}else{
			t.GetComponent<UILabel>().text = (_time / 3600).ToString() + ":" + (_time % 3600 / 60).ToString() + ":" + (_time % 60).ToString();
		}
		yield return new WaitForSeconds(1.0f);
		if(_time > 0)
		{
			// Each tick starts a fresh coroutine with the decremented value instead of looping.
			// When the count reaches zero, the label's parent, which is the whole row, is
			// destroyed.
			StartCoroutine(SetTime(_time,t));
		}else{
			UISystemManager.uiManager.DestroyResources(t.parent.gameObject);
			yield break;
		}
	}

	/// <summary>
	/// Deletes the army.
	/// </summary>
	/// <param name="_id">_id.</param>
	public void DeleteArmy(int _id)
	{
		Transform t = onself.FindChild(_id.ToString());
		if(t == null)
		{
			return;
		}
		Transform i = t.FindChild(Num);
		// The row's sequence number is read back from its label text so that the rows after it can
		// be renumbered.
		int n = Convert.ToInt32(i.GetComponent<UILabel>().text);
		UISystemManager.uiManager.DestroyResources(t.gameObject);
		StartCoroutine(SetCholdPos(n));
	}

	private IEnumerator SetCholdPos(int n)
	{
		yield return new WaitForSeconds(0.1f);
		int count = onself.GetChildCount();
		if(count <= 0)
		{
			yield break;
		}
		// Only the x and z of the first remaining child are kept; y is recomputed per index so the
		// rows close up.
		Vector3 pos = onself.GetChild(0).localPosition;
		for(int i = 0 ; i < count ; i ++)
		{
			pos.y = i * -75;
			Transform t = onself.GetChild(i);
			t.localPosition = pos;
			Transform num = t.FindChild(Num);
			int c = Convert.ToInt32(num.GetComponent<UILabel>().text);
			// Rows numbered after the deleted one move down by one; deleting number 2 turns 3 and
			// 4 into 2 and 3.
			if(n < c)
			{
				num.GetComponent<UILabel>().text = (c - 1).ToString();
			}
		}
	}
}
