/*
 * Same as TabItem but for TabManager_h. Registration happens in Awake, and OnClick is public so
 * code can trigger the tab.
 */
using UnityEngine;

public class TabItem_h : MonoBehaviour {

	public enum ParentPos {
		parent,
		grandparent,
	}
	
	public TabManager_h root ;
	public int tab_index = -1 ;
	
	public string Resource;
	public string Handler;

	// Use this for initialization
	void Awake () {
        root.SetItem(tab_index, this, Resource, Handler);
	}
	void Start () {
	
	}
	
	public void OnClick () {
	
        root.ClickItem(tab_index);
		
	}
}
