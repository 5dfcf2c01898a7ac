/*
 * Manages up to eight tabs, each registered through SetItem with an optional resource name.
 * Selecting a tab swaps the four selected and unselected sprites and replaces the previous tab's
 * loaded UI under parent with the new one. Clicks that arrive before Start only record start_tab;
 * Start shows every tab as unselected and then opens start_tab.
 */
using UnityEngine;

public class TabManager_loadOnly : MonoBehaviour
{
	/// <summary>
	/// The arrays have eight slots, and SetItem ignores positions outside 0 to TabCount - 1.
	/// </summary>
	private const int MAX_ITEM = 8;

	private const string BG_SELECTED = "tab_bg_sel";
	private const string BG_UNSELECT = "tab_bg_unsel";
	private const string TEXT_SEL = "string_sel";
	private const string TEXT_UNSEL = "string_unsel";

	private MonoBehaviour[] items = new MonoBehaviour[MAX_ITEM];
	private string[] tab_resource = new string[MAX_ITEM];
    private string[] tab_handler = new string[MAX_ITEM];

	/// <summary>
	/// -1 means no tab has been selected yet.
	/// </summary>
	private int m_curPos = -1;
	
	public string[] iconNames = new string[]{""};
    public bool lock_first_click;
    public int start_tab = 0;

	public string root_path;
	public int TabCount;
	public Transform parent;
    protected bool m_bInited = false;
	
	public void SetItem(int pos, MonoBehaviour item, string resource, string handler)
	{
		if(pos >= 0 && pos < TabCount)
		{
			items [pos] = item;
			tab_resource [pos] = resource;
            tab_handler[pos] = handler;
		}
	}

	// Use this for initialization
	void Start ()
	{
	  if(parent == null)
		{
			parent = this.transform;
		}

        Clear();
        m_bInited = true;
        ClickItem(start_tab);
	}

	public void Clear()
	{
		for(int i = 0; i < TabCount; i++)
		{
			if(items[i] != null && items[i].transform != null)
			{
				Transform bg = items [i].transform;
                switchOnOff(bg, false);
			}
		}
	}


	public void switchOnOff(Transform tran, bool on)
	{
		tran.FindChild (BG_SELECTED).GetComponent<UISprite> ().enabled = on;
		tran.FindChild (BG_UNSELECT).GetComponent<UISprite> ().enabled = !on;
		tran.FindChild (TEXT_SEL).GetComponent<UISprite> ().enabled = on;
		tran.FindChild (TEXT_UNSEL).GetComponent<UISprite> ().enabled = !on;
	}

	public void ClickItem(int tabIndex)
	{
        // Clicking the current tab does nothing.
        if (m_curPos == tabIndex)
            return;

        // Before Start, the latest requested index becomes the tab to open.
        if (!m_bInited)
        {
            start_tab = tabIndex;
            return;
        }

        if (tabIndex > items.Length || tabIndex > tab_resource.Length)
            return;

        // The old tab is shown as unselected before the new one is shown as selected.
        if(m_curPos != -1)
		{
			Transform tran = items[m_curPos].transform;
            switchOnOff(tran, false);
		}

		Transform newtran = items[tabIndex].transform;
        switchOnOff(newtran, true);

		ShowUI (tabIndex);

        m_curPos = tabIndex;
	}

	public void ShowUI(int pos)
	{

        if (pos >= tab_resource.Length)
            return;
        // The previous tab's UI is found under parent by its resource name and destroyed; a null
        // or empty name means nothing was loaded.
        if (m_curPos != -1 && m_curPos != pos && tab_resource[m_curPos] != null && tab_resource[m_curPos] != string.Empty)
        {
            Transform temp = parent.FindChild(tab_resource[m_curPos]);
            if (temp != null)
            {
                UISystemManager.uiManager.DestroyResources(temp.gameObject);
           
            }
            
        }

        // A null or empty resource loads nothing; the loaded transform is not stored.
        if (tab_resource[pos] != null && tab_resource[pos] != string.Empty)
        {
            Transform ui = UISystemManager.uiManager.GetLoadUI(root_path, parent, tab_resource[pos], false);
        }

    }
}
