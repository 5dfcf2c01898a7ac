/*
 * Tab button that registers with its TabManager in Awake, passing its index, Resource and Handler,
 * and forwards clicks as ClickItem(tab_index).
 */
using UnityEngine;

public class TabItem : MonoBehaviour {

	public enum ParentPos {
		parent,
		grandparent,
	}
	
	public TabManager root ;
	public int tab_index = -1 ;
	
	public string Resource;
	public string Handler;

	// Use this for initialization
	void Awake () {
		root.SetItem(tab_index , this,Resource,Handler) ;
	}
	void Start () {
	
	}
	
	void OnClick () {
	
		root.ClickItem(tab_index) ;
		
	}
}
