/*
 * Fills a UIGrid with legion choose items cloned from a Resources prefab, at most m_count per
 * batch, and adds the next batch each time OnDragEndPoint runs. A list given before Start is built
 * in Start; after that, SetList builds at once. With m_randomSort set, entries are drawn in random
 * order from an index map until it is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ArmywarDragList : MonoBehaviour {
	public const string ITEM_PREP = "item_";
	public int m_count = 12;	//horizontal count
	public bool m_randomSort;
	
	private ArrayList m_list;
	/// <summary>
	/// Next list index in sequential mode. SetList neither resets it nor removes rows already made.
	/// </summary>
	private int m_curCount;
	private GameObject m_obj;
	private bool m_inited;
	/// <summary>
	/// Indices still waiting to be shown in random mode.
	/// </summary>
	private List<int> m_randomMap = new List<int>();
		
	void Start(){
		m_obj = Resources.Load("UI/Armywar/Choose_List_Item") as GameObject;
		m_curCount = 0;
		//create item regime will update when call itself
		if(m_list != null)
			CreateItems();
		m_inited = true;
	}
	/// <summary>
	/// In random mode the index map is rebuilt from the new list each time this is called.
	/// </summary>
	public void SetList(ArrayList list){
		m_list = list;
		if(m_randomSort){
			m_randomMap.Clear();
			for(int i = 0; i < m_list.Count; ++i){
				m_randomMap.Add(i);
			}
		}
		if(m_inited){
			CreateItems();
		}
	}
	
	private void CreateItems(){
		if(!m_randomSort){
			// Sequential mode: with 30 entries and m_count 12, batches end at 12, 24 and 30, and
			// later calls add nothing.
			for(int curPos = 0; m_curCount < m_list.Count && curPos < m_count; ++curPos){
				CreateChooseItem(m_obj, transform, ITEM_PREP + m_curCount, (ArmywarWaringUI.ChooseItem)m_list[m_curCount]);
				m_curCount++;
			}
		}
		else{
			System.Random ran = new System.Random();
			for(int curPos = 0; m_randomMap.Count > 0 && curPos < m_count; ++curPos) {
				// Random mode: each pick removes its index from the map, so every entry appears
				// once, and the object keeps its list index in its name.
				int seek = ran.Next(m_randomMap.Count);
				int num = m_randomMap[seek];
				CreateChooseItem(m_obj, transform, ITEM_PREP + num , (ArmywarWaringUI.ChooseItem)m_list[num]);
				m_randomMap.RemoveAt(seek);
			}
		}
		//reposition
		transform.GetComponent<UIGrid>().repositionNow = true;
	}
	public void OnDragEndPoint(){
		UIDraggablePanel_Armywar tempPanel = GetComponent<UIDraggablePanel_Armywar>();
		// IsLoading is true only while the batch is created.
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
	/// Public and static so other code can restyle an existing row. Selected grays the box and
	/// hides the icon; my_selected shows "yes" on yellow; win and turn_empty show their icons on
	/// white; any other status shows a plain white box.
	/// </summary>
	public static void SetItemStatus(Transform tran, ArmywarWaringUI.ChooseItemStatus status){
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
