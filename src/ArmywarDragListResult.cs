/*
 * Builds the war-record list. Each record becomes a row cloned from War_Record_Item, holding up to
 * two War_Record_Item_Unit cards for its left and right sides. Rows are added to the UIGrid
 * m_count at a time, first in Start or SetList and then each time OnDragEndPoint runs, continuing
 * from m_curCount.
 */
using UnityEngine;
using System.Collections;

public class ArmywarDragListResult : MonoBehaviour {
	public const string ITEM_PREP = "item_";
	public int m_count = 12;	//horizontal count
	
	private ArrayList m_list;
	/// <summary>
	/// Next record to build. Only Start resets it, so rows accumulate across SetList calls.
	/// </summary>
	private int m_curCount;
	private GameObject m_obj;
	private GameObject m_row;
	private bool m_inited;
		
	void Start(){
		m_obj = Resources.Load("UI/Armywar/War_Record_Item_Unit") as GameObject;
		m_row = Resources.Load("UI/Armywar/War_Record_Item") as GameObject;
		m_curCount = 0;
		//create item regime will update when call itself
		if(m_list != null)
			CreateItems();
		m_inited = true;
	}
	public void SetList(ArrayList list){
		m_list = list;
		if(m_inited){
			CreateItems();
		}
	}
	
	private void CreateItems(){
		for(int curPos = 0; m_curCount < m_list.Count && curPos < m_count; ++curPos){
			ArmywarWaringUI.RecordItem item = (ArmywarWaringUI.RecordItem)m_list[m_curCount];
			GameObject tempObject = Instantiate(m_row) as GameObject;
			Transform tran = tempObject.transform;
			tran.parent = transform;
			tran.localPosition = m_row.transform.localPosition;
			tran.localScale = m_row.transform.localScale;
			// Rows are named by record index: item_0, item_1 and so on.
			tempObject.name = ITEM_PREP + m_curCount;
			tran.name = ITEM_PREP + m_curCount;
			//creat child item
			if(item.left != null){
				Transform clone_l = CreateChooseItem(m_obj, tran, "left", item.left);
				clone_l.localPosition = new Vector3(0,0,0);
			}
			if(item.right != null){
				Transform clone_r = CreateChooseItem(m_obj, tran, "right", item.right);
				// The right card sits 400 units to the right of the left one. The vs sprite shows
				// only when a right side exists, so a record with only a left side has no vs.
				clone_r.localPosition = new Vector3(400,0,0);
				tran.FindChild("vs").GetComponent<UISprite>().enabled = true;
			}
			else{
				tran.FindChild("vs").GetComponent<UISprite>().enabled = false;
			}
			m_curCount++;
		}
		//reposition
		transform.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void OnDragEndPoint(){
		UIDraggablePanel_Armywar tempPanel = GetComponent<UIDraggablePanel_Armywar>();
		// IsLoading is true only while the next batch is created.
		tempPanel.IsLoading = true;
		CreateItems();
		tempPanel.IsLoading = false;
	}
	
	private Transform CreateChooseItem(GameObject o, Transform parent , string name, ArmywarWaringUI.ChooseItem info){
		//create self
		GameObject tempObject = Instantiate(o) as GameObject;
		Transform tran = tempObject.transform;
		tempObject.name = name;
		tran.parent = parent;
		tran.localPosition = o.transform.localPosition;
		tran.localScale = o.transform.localScale;
		tran.name = name;
		//set self info
		tran.FindChild("army_name").GetComponent<UILabel>().text = info.arym;
		tran.FindChild("country").GetComponent<UISprite>().spriteName = _System.pubElemt.GetRoleCity(info.country);
		tran.FindChild("head").FindChild("head").GetComponent<UISprite>().spriteName = _System.pubElemt.GetHeadName(info.head);
		tran.FindChild("level").GetComponent<UILabel>().text = info.level.ToString();
		tran.FindChild("name").GetComponent<UILabel>().text = info.name;
		SetItemStatus(tran, info.status);
		//info change
		info.tranfrom = tran;
		
		return tran;
	}
	
	/// <summary>
	/// Same status styling as ArmywarDragList.SetItemStatus, kept as a private copy: gray for
	/// selected, yellow with "yes" for my_selected, white with the win or empty icon, and a plain
	/// white box otherwise.
	/// </summary>
	private void SetItemStatus(Transform tran, ArmywarWaringUI.ChooseItemStatus status){
		UISlicedSprite bg = tran.transform.FindChild("bg").GetComponent<UISlicedSprite>();
		UISprite icon = tran.FindChild("head").FindChild("icon").GetComponent<UISprite>();
		 
		switch(status){
		case ArmywarWaringUI.ChooseItemStatus.selected:
			bg.spriteName = "box_gray_0";
			icon.enabled = false;
			break;
		case ArmywarWaringUI.ChooseItemStatus.my_selected:
			bg.spriteName = "box_yellow_0";
			icon.enabled = true;
			icon.spriteName = "yes";
			break;
		case ArmywarWaringUI.ChooseItemStatus.win:
			bg.spriteName = "box_white_0";
			icon.enabled = true;
			icon.spriteName = "win";
			break;
		case ArmywarWaringUI.ChooseItemStatus.turn_empty:
			bg.spriteName = "box_white_0";
			icon.enabled = true;
			icon.spriteName = "empty";
			break;
		default :
			bg.spriteName = "box_white_0";
			icon.enabled = false;
			break;
		}
	}
}
