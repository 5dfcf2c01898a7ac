/*
 * Hosts the activity screen's tabs. set_activity routes a server reply to the everyday or special
 * panel by its type field and turns on the reward marker, while the click_ handlers swap the
 * visible panel and request that tab's list. The current panel is tracked only by name in UI_name,
 * and change_ui destroys the child with that name before loading the new one, so each tab panel is
 * found as a child named after its tab.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Entities;
using System.Collections.Generic;

public class Activity_Manager : MonoBehaviour
{
    [SerializeField]
    Transform festival_btn;
    [SerializeField]
    UISprite present;
    [SerializeField]
    Transform special_btn;
    /// <summary>
    /// Replaced as a whole by EveryDay_Activity.Set_Date; keyed by position in the reply starting
    /// at 0, not by activity id.
    /// </summary>
    public Dictionary<int, CActivity> everyday_list = new Dictionary<int, CActivity>();
    string EveryDay_UI = "EveryDay_UI";
    string Special_UI = "Special_UI";
    string Festival_UI = "Festival_UI";
    /// <summary>
    /// Name of the panel now shown; it starts as the everyday panel.
    /// </summary>
    string UI_name = "EveryDay_UI";
    /// <summary>
    /// While true, set_activity also reads the festival and special flags.
    /// </summary>
    bool frist_in = true;
	// Use this for initialization
	void Start ()
    {
        // Clears any pending jump target on entering the screen.
        UISystemManager.uiManager.jump_ui = string.Empty;
	}
    public void set_activity(ISFSObject result)
    {
        if(frist_in)
        {
            bool fes = result.GetBool("haveFestival");
            bool spe = result.GetBool("haveSpecial"); 
            Set_tip_btn(fes, spe);
        }
        // rewardAble only turns the present marker on; click_special is what turns it off.
        bool have = result.GetBool("rewardAble");
        bool test = result.ContainsKey("rewardAble");
        if(have)
        {
            present.enabled = true;
        }
        
        // Type 1 fills the everyday panel and type 3 the special panel; type 2 and any other type
        // change nothing beyond the flags above.
        int type = result.GetInt("type");
        switch (type)
        {
            case 1:
                transform.FindChild(EveryDay_UI).GetComponent<EveryDay_Activity>().Set_Date(result);
                break;
            case 2:
                break;
            case 3:
                transform.FindChild(Special_UI).GetComponent<Special_Activity>().Set_Date(result);
                break;
        }
    }

    /// <summary>
    /// Panel and collider are enabled together so a tab is both visible and clickable; a false flag
    /// leaves that tab as it was.
    /// </summary>
    void Set_tip_btn(bool fes ,bool spe)
    {
        if (fes)
        {
            festival_btn.GetComponent<UIPanel>().enabled = true;
            festival_btn.GetComponent<BoxCollider>().enabled = true;
        }
        if (spe)
        {
            special_btn.GetComponent<UIPanel>().enabled = true;
            special_btn.GetComponent<BoxCollider>().enabled = true;
        }
    }
    /// <summary>
    /// The panel is swapped before the request, so it is in place when set_activity looks it up by
    /// name.
    /// </summary>
    void click_everyday()
    {
        change_ui(EveryDay_UI);
        SFSObject objOut = new SFSObject();
        objOut.PutInt("type", 1);
        _System.netWorld.Sendqestion("Activities.getActivitiesList", objOut);
    }

    void click_festival()
    {
        // The festival tab only swaps the panel; it sends no request.
        change_ui(Festival_UI);
    }

    public void click_special()
    {
        change_ui(Special_UI);
        SFSObject objOut = new SFSObject();
        objOut.PutInt("type", 3);
        _System.netWorld.Sendqestion("Activities.getActivitiesList", objOut);
        present.enabled = false;
        
    }

    /// <summary>
    /// Does nothing if the tab is already shown; otherwise destroys the current panel, records the
    /// new name and loads the new panel under this transform.
    /// </summary>
    void change_ui(string name)
    {
        if(UI_name == name)
        {
            return;
        }
        Destroy(transform.FindChild(UI_name).gameObject);
        UI_name = name;
        UISystemManager.uiManager.GetLoadUI("Activity",transform,name);
    }
}

/// <summary>
/// Data for one activity row, built by EveryDay_Activity.Set_Date from one reply entry.
/// </summary>
public class CActivity
{
    public string start_Time;
    public int id;
    public string name;

    public string require;
    public bool start;
    public string[] rewards;
    public bool rewardAble;
    public bool dailyAlert;
}
