/*
 * Registers one tab with its TabManager_loadOnly in Awake and forwards clicks as
 * ClickItem(tab_index).
 */
using UnityEngine;

public class TabItem_loadOnly : MonoBehaviour
{
	public TabManager_loadOnly root;
	public string Resource;
	public int tab_index = -1;
    public string Handler;

    public enum ParentPos
    {
        parent,
        grandparent,
    }

	void Awake()
	{
		root.SetItem(tab_index, this, Resource,Handler);
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	public void OnClick(){
		root.ClickItem (tab_index);
	}
}
