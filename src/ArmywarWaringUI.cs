using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

/// <summary>
/// The legion war's battle screen (Waring_UI under the Armywar panel): the turn's countdown, the
/// opponents to choose from and the records of the fights so far. Its rank lists under Content are
/// drawn by ArmywarManager.
/// </summary>
public class ArmywarWaringUI : MonoBehaviour
{
	/// <summary>
	/// How an opponent is shown; the order is the server's "status" number: none is free to choose,
	/// selected was chosen by another member, my_selected by me, win was beaten and turn_empty had
	/// no fight this turn.
	/// </summary>
	public enum ChooseItemStatus
	{
		none,
		selected,
		my_selected,
		win,
		turn_empty,
	}
	
	public class ChooseItem
	{
		public int id;
		public string arym;
		public int country;
		public int head;
		public int level;
		public string name;
		public ChooseItemStatus status;
		// The row that shows this item, set by the drag list once it has built it.
		public Transform tranfrom;
	}
	
	/// <summary>
	/// One fight: the attacker on the left, the defender on the right (null when nobody defended).
	/// </summary>
	public class RecordItem
	{
		public ChooseItem left;
		public ChooseItem right;
	}
	
	public UILabel m_labelLeaveTime;
	public ArmywarDragList m_chooseList;
	public ArmywarDragListResult m_recordList;
	
	private ArrayList m_chooseItems = new ArrayList();
	private ArrayList m_recordItems = new ArrayList();
	private int m_leftTime;
	
	void Start()
	{
		GetChooseList();
	}
	
	public void GetChooseList()
	{
		_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarList", false);
	}
	
	public void SetBasicDataFromSfs(ISFSObject result)
	{
		m_leftTime = result.GetInt("openLeaveTime");
		StopAllCoroutines();
		StartCoroutine(time_go());
	}
	
	IEnumerator time_go()
	{
		while(true)
		{
			m_labelLeaveTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", m_leftTime / 3600, m_leftTime % 3600 / 60, m_leftTime % 60);
			if(m_leftTime <= 0)
			{
				yield break;
			}
			yield return new WaitForSeconds(1);
			--m_leftTime;
		}
	}
	
	/// <summary>
	/// The opponents are the same all war long, so a later list only brings their new status. The
	/// records are only added to; the record list shows the ones it has not shown yet.
	/// </summary>
	public void SetChooseList(ISFSObject result)
	{
		ISFSArray list = result.GetSFSArray("list");
		if(m_chooseItems.Count == 0)
		{
			foreach(ISFSObject obj in list)
			{
				m_chooseItems.Add(NewChooseItem(obj));
			}
			m_chooseList.SetList(m_chooseItems);
		}
		else
		{
			foreach(ISFSObject obj in list)
			{
				ChooseItem item = FindItem(obj.GetInt("userRoleId"));
				if(item != null)
				{
					SetStatus(item, (ChooseItemStatus)obj.GetInt("status"));
				}
			}
		}
		
		if(result.ContainsKey("recordList"))
		{
			ISFSArray records = result.GetSFSArray("recordList");
			for(int i = m_recordItems.Count; i < records.Count; ++i)
			{
				ISFSObject obj = records.GetSFSObject(i);
				RecordItem record = new RecordItem();
				record.left = NewChooseItem(obj.GetSFSObject("attacker"));
				if(obj.ContainsKey("defender"))
				{
					record.right = NewChooseItem(obj.GetSFSObject("defender"));
				}
				m_recordItems.Add(record);
			}
			m_recordList.SetList(m_recordItems);
		}
	}
	
	/// <summary>
	/// The rows are named ArmywarDragList.ITEM_PREP and their place in the list.
	/// </summary>
	public void ClickChooseItem(string name)
	{
		ChooseItem item = (ChooseItem)m_chooseItems[int.Parse(name.Substring(ArmywarDragList.ITEM_PREP.Length))];
		if(item.status != ChooseItemStatus.none)
		{
			UISystemManager.uiManager.Load_Tx_Warming("该对手不能选择", 2);
			return;
		}
		SFSObject obj = new SFSObject();
		obj.PutInt("userRoleId", item.id);
		_System.netWorld.Sendqestion("LegionWar.chooseLegionWarRival", obj, false);
	}
	
	/// <summary>
	/// A member has chosen an opponent: attack is the chooser's role id, defend the chosen one's.
	/// </summary>
	public void OnResponseChooseChangeNotify(int attack, int defend)
	{
		ChooseItem item = FindItem(defend);
		if(item != null)
		{
			SetStatus(item, attack == _System.gamedate.GetMainDate().userRoleId ? ChooseItemStatus.my_selected : ChooseItemStatus.selected);
		}
	}
	
	private void SetStatus(ChooseItem item, ChooseItemStatus status)
	{
		item.status = status;
		if(item.tranfrom != null)
		{
			ArmywarDragList.SetItemStatus(item.tranfrom, status);
		}
	}
	
	private ChooseItem FindItem(int id)
	{
		foreach(ChooseItem item in m_chooseItems)
		{
			if(item.id == id)
			{
				return item;
			}
		}
		return null;
	}
	
	private static ChooseItem NewChooseItem(ISFSObject obj)
	{
		ChooseItem item = new ChooseItem();
		item.id = obj.GetInt("userRoleId");
		item.arym = obj.GetUtfString("legionName");
		item.country = obj.GetInt("contryId");
		item.head = obj.GetInt("userHead");
		item.level = obj.GetInt("userLevel");
		item.name = obj.GetUtfString("userRoleName");
		item.status = (ChooseItemStatus)obj.GetInt("status");
		return item;
	}
}
