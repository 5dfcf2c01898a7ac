/*
 * Shows the browsable list of legions as rows cloned from a template, capped at 50 entries. Each
 * row shows rank, country icon, name, leader, level and member count. Rows from the previous call
 * are tracked in rows and destroyed before a new fill, and the scroll bar is reset to the top
 * after each fill. Row names are set to the legion id so that a click can recover it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArmyGroupListInfo : MonoBehaviour {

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
	//军团排名
	[SerializeField]
	private string ranking;
	//是否开放申请
	[SerializeField]
	private string zhengxing;
	//记录list
	private Transform onself;
	//记录子物体
	[SerializeField]
	private Transform child;
	//记录已生成的行
	private List<GameObject> rows = new List<GameObject>();
	void Start ()
	{
		onself = transform;
		// Falls back to the "UI/ArmyGroup/Info" resource when no template is assigned.
		if(child == null)
		{
			GameObject apply = Resources.Load("UI/ArmyGroup/Info") as GameObject;
			child = apply.transform;
		}
	}
	/// <summary>
	/// Inits the army group list.
	/// </summary>
	/// <param name="_list">_list.</param>
	public void InitArmyGroupList(List<CgetLegionInfoList> _list)
	{
		int n = _list.Count;
		// At most 50 rows are built; a list of 70 entries yields rows for the first 50 only.
		if(n > 50) n = 50;
		foreach(GameObject old in rows)
		{
			// Rows already destroyed elsewhere compare equal to null in Unity and are skipped.
			if(old != null) Destroy(old);
		}
		rows.Clear();
		for(int i = 0 ; i < n ; i++)
		{
			GameObject go = Instantiate(child.gameObject) as GameObject;
			rows.Add(go);
			go.transform.parent = onself;
			go.transform.localScale = Vector3.one;
			Vector3 pos = child.localPosition;
			pos.y = i * -75;
			go.transform.localPosition = pos;
			//记录军团id
			go.name = _list[i].legionId.ToString();
			//军团排名
			Transform n_ranking = go.transform.FindChild(ranking);
			n_ranking.GetComponent<UILabel>().text = _list[i].rankId.ToString();
			//军团国家
			UISprite sp_country = go.transform.FindChild("country").GetComponent<UISprite>();
			set_country(sp_country,_list[i].contryName);
			//军团名
			Transform name = go.transform.FindChild(juntuanming);
			name.GetComponent<UILabel>().text = _list[i].legionName;
			//军团长
			Transform chief = go.transform.FindChild(juntuanzhang);
			chief.GetComponent<UILabel>().text = _list[i].leaderUserRoleName;
			//军团等级
			Transform lv = go.transform.FindChild(level);
			lv.GetComponent<UILabel>().text = _list[i].legionLevel.ToString();
			//军团人数
			Transform i_num = go.transform.FindChild(Num);
			// Shows members as current/max, for example "12/30".
			i_num.GetComponent<UILabel>().text = _list[i].ownMemberCount.ToString() + "/" + _list[i].maxMemberCount.ToString();
		}
		// This requires a UIDraggablePanel with a vertical scroll bar on this object.
		transform.GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
	}

	private void set_country(UISprite uip,string contry)
	{
		string sp = string.Empty;
		// Each of the three recognized country names maps to a sprite suffix; any other name
		// leaves sp empty.
		switch(contry)
		{
		case "蜀国":
			sp = "su";
			break;
		case "魏国":
			sp = "wei";
			break;
		case "吴国":
			sp = "wu";
			break;
		}
		// An unknown country logs a warning and leaves the sprite unchanged and not enabled.
		if(sp == string.Empty)
		{
			Debug.LogWarning("找不到国家");
			return;
		}
		uip.spriteName = "icon_country_" + sp;
		uip.enabled = true;
	}
}
