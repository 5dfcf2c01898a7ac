/*
 * Rescales UI roots so that a layout built for a 960x640 screen fills the actual screen. Start
 * derives one scale per axis from the screen size. SetAdaptive later maps a UI name to a setter,
 * which fetches the matching view from UISystemManager.uiManager, finds the relevant child
 * transforms and assigns that scale as their localScale. SetAdaptive has to run after Start, or
 * the views get the initial (1,1,1) scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class Adaptive : MonoBehaviour
{
    private static Dictionary<string, int> ri;

    /// <summary>
    /// Scale applied to every handled UI transform; it starts at (1,1,1) and its z never changes,
    /// so z always stays 1.
    /// </summary>
    private Vector3 size = new Vector3(1,1,1);
	// Use this for initialization
	void Start ()
    {
        
        // Ratio of the real screen to the 960x640 reference, per axis. For example, 1920x1080
        // gives x = 2 and y = 1.6875, so width and height are scaled independently and the aspect
        // ratio is not kept.
        size.x = (float)Screen.width / 960.0f;
        size.y = (float)Screen.height / 640.0f;
	}

    /// <summary>
    /// Matching is exact and case-sensitive, so "Chuancheng_UI" and "chuancheng_general_list" reach
    /// different setters. A name not listed falls through the switch and changes nothing.
    /// </summary>
    public void SetAdaptive(string _name)
    {
        switch(_name)
        {
            case "Duplicate":
                SetDuplicate();
                break;
            case "ZhengjiUI":
                SetZhengjiUI();
                break;
            case "InnerCity":
                SetInnerCity();
                break;
            case "DJT":
                SetDJT();
                break;
            case "Choose_general_UI":
                SetChoose_general_UI();
                break;
            case "LianHun_UI":
                SetLianHun_UI();
                break;
            case "Chuancheng_UI":
                SetChuancheng_UI();
                break;
            case "chuancheng_general_list":
                Setchuancheng_general_list();
                break;
            case "Main_UI":
                SetMainUI();
                break;
            case "BattlerUI":
                SetBattlerUI();
                break;
            case "BattleReward":
                SetBattleReward();
                break;
        }
    }

    private void SetBattleReward()
    {
        BattleRewardManager battleReward = UISystemManager.uiManager.battleReward;
        if (battleReward == null)
        {
            Debug.LogError("u is null");
            return;
        }
        battleReward.transform.localScale = size;
    }

    private void SetBattlerUI()
    {
        BattlerUI battlerUI= UISystemManager.uiManager.battlerUI;
        if (battlerUI == null)
        {
            Debug.LogError("u is null");
            return;
        }
        battlerUI.transform.localScale = size;

    }

    private void SetDuplicate()
    {
        Duplicate dup = UISystemManager.uiManager.duplicate;
        if (dup == null)
        {
            Debug.Log("dup is null");
            return;
        }

        // Two parts of the duplicate view are scaled: the info child itself and the Panel under
        // the background child. If the info child is missing, the method returns before the
        // background is reached.
        Transform i = dup.GetDuplicateChild(dup.info);
        if (i == null)
        {
            Debug.Log("i is null");
            return;
        }
        i.localScale = size;

        Transform d = dup.GetDuplicateChild(dup.duplicateBG);
        if (d == null)
        {
            Debug.Log("d is null");
            return;
        }
        
        Transform p = d.FindChild("Panel");
        p.localScale = size;
    }

    private void SetInnerCity()
    {
        Duplicate dup = UISystemManager.uiManager.duplicate;
        if (dup == null)
        {
            Debug.Log("dup is null");
            return;
        }

        Transform i = dup.GetDuplicateChild(dup.strInnerCity);
        if (i == null)
        {
            Debug.Log("i is null");
            return;
        }
        i.localScale = size;
    }

    private void SetZhengjiUI()
    {
        Duplicate dup = UISystemManager.uiManager.duplicate;
        if (dup == null)
        {
            Debug.Log("dup is null");
            return;
        }

        Transform i = dup.GetDuplicateChild(dup.ZhengjiUI);
        if (i == null)
        {
            Debug.Log("i is null");
            return;
        }
        i.localScale = size;
    }

    private void SetDJT()
    {
        DJTManeger u = UISystemManager.uiManager.djtUI;
        // Scales the main view, then the same Panel and first general_list child that
        // SetChoose_general_UI scales. If Main_UI is missing, the choose view is skipped as well.
        Transform main = u.transform.FindChild("Main_UI");
        if (main == null)
        {
            return;
        }
        main.localScale = size;

        Transform c = u.GetChildChoose();
        if (c == null)
        {
            return;
        }
        Transform p = c.FindChild("Panel");
        p.localScale = size;
        
        Transform g = c.FindChild("general_list");
        // Only the first child of general_list gets the scale, not the list object itself.
        g.GetChild(0).localScale = size;
    }

    private void SetChoose_general_UI()
    {
        DJTManeger u = UISystemManager.uiManager.djtUI;
        Transform c = u.GetChildChoose();
        if (c == null)
        {
            return;
        }
        Transform p = c.FindChild("Panel");
        p.localScale = size;

        Transform g = c.FindChild("general_list");
        g.GetChild(0).localScale = size;
    }

    private void SetLianHun_UI()
    {
        DJTManeger u = UISystemManager.uiManager.djtUI;
        Transform c = u.GetChildLianHun();
        if (c == null)
        {
            return;
        }
        Transform p = c.FindChild("Panel");
        p.localScale = size;
        
        Transform g = c.FindChild("general_list");
        g.GetChild(0).localScale = size;
    }

    private void SetChuancheng_UI()
    {
        DJTManeger u = UISystemManager.uiManager.djtUI;
        Transform c = u.GetChildChuancheng();
        if (c == null)
        {
            return;
        }
        Transform p = c.FindChild("Panel");
        p.localScale = size;
    }

    private void Setchuancheng_general_list()
    {
        DJTManeger u = UISystemManager.uiManager.djtUI;
        // The list is found by the name stored in u.ChuanchengList, not by a fixed string. Its
        // record panel and the first child of its list panel both receive the scale.
        Transform g = u.transform.FindChild(u.ChuanchengList);
        if (g == null)
        {
            return;
        }

        Transform r = g.FindChild("_recordscense");
        Transform p = r.FindChild("Panel");
        p.localScale = size;

        Transform l = g.FindChild("list");
        Transform j = l.FindChild("Panel");
        j.GetChild(0).localScale = size;
    }

    private void SetMainUI()
    {
        // Scales the whole main info object directly rather than a child panel.
        UISystemManager.uiManager.mainInfo.transform.localScale = size;
    }

    
}
