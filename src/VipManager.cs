/*
 * Fills a VIP panel from a server result and lets the player page through up to three VIP tiers.
 * Set_Vip writes the level label, experience bar and recharge hint, then stores each tier's level
 * and privilege list in VIP1, VIP2 and VIP3 and shows tier 1. Set_VipInfo, run as a coroutine,
 * draws one tier: it clears old "new" markers, sets the rank badge and arrow buttons, writes a
 * numbered privilege list and shows its count as digit sprites. Set_left and Set_right step
 * between tiers using now_type.
 */
using UnityEngine;
using System.Collections;
using System;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
public class VipManager : MonoBehaviour
{
    [SerializeField]
    private UISprite vip_new;
    [SerializeField]
    private UILabel vipPrivilege;
    [SerializeField]
    private Transform vip_rank;
    [SerializeField]
    private UISlider vipExp;
    [SerializeField]
    private UILabel vipLevel;
    [SerializeField]
    private UILabel recharge_need;
    [SerializeField]
    private Transform left_btn;
    [SerializeField]
    private Transform right_btn;

    [SerializeField]
    private UISprite num1;
    [SerializeField]
    private UISprite num2;
    [SerializeField]
    private UISprite num3;

    [SerializeField]
    private UILabel exp_label;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Page now shown (1, 2 or 3), set by Set_VipInfo and read by Set_left and Set_right to choose
    /// the neighbouring page.
    /// </summary>
    private int now_type;

    /// <summary>
    /// Each tier object holds "theVipLevel" and "List" (the privilege array), built in Set_Vip.
    /// </summary>
    ISFSObject VIP1=new SFSObject();
    ISFSObject VIP2 = new SFSObject();
    ISFSObject VIP3 = new SFSObject();
    /// <summary>
    /// Levels of tiers 2 and 3, or -1 when the result has none; they decide whether the right arrow
    /// is enabled.
    /// </summary>
    int nextLevel = -1;
    int nextnextLevel = -1;

    public void Set_Vip(ISFSObject result)
    {

        // The header uses the level stored in the main game data, while tier 1 below uses the
        // result's own "vipLevel".
        int Level = _System.gamedate.GetMainDate().vipLevel;
        if (Level != 0)
        {
            vipLevel.text = "[c4730a]"+"VIP " + Level;
            // The long values are held as floats so the division for the slider is not integer
            // division.
            float nowExperience = result.GetLong("nowExperience");
            float maxExperience = result.GetLong("maxExperience");
            Debug.Log(nowExperience+"++"+maxExperience);
            bool flag = false;
            // Equal current and maximum experience is treated as the top level, which shows MAX
            // instead of progress.
            if (maxExperience == nowExperience)
            {
                flag = true;
            }
            if (!flag)
            {
                exp_label.text = nowExperience+"/"+maxExperience;
                // For example 30 of 100 experience gives a slider value of 0.3.
                vipExp.sliderValue = nowExperience / maxExperience;
                string color = "[00CC00]";
                // The colour tag follows the level being reached: from level 3 the target 4 takes
                // the second tag, and target 10 takes the last; targets above 10 keep the default.
                switch (Level+1)
                {
                    case 1:
                    case 2:
                    case 3:
                        color = "[00CC00]"; break;
                    case 4:
                    case 5:
                    case 6:
                        color = "[00aeef]"; break;
                    case 7:
                    case 8:
                    case 9:
                        color = "[dd23ff]"; break;
                    case 10:
                        color = "[c4730a]"; break;
                }

                // The amount still needed is maximum minus current, so 30 of 100 shows 70.
                recharge_need.text = "再充[c4730a]"+(maxExperience-nowExperience)+"元宝[-]自动升级为" + color + "VIP" + (Level + 1);
            }
            else
            {
                exp_label.text = "MAX";
                vipExp.sliderValue = 1;
                recharge_need.text = "您已成为顶级VIP用户";
            }
        }
        else
        {
            vipLevel.text = "[c4730a]VIP 0";
            exp_label.text = "0/1";
            vipExp.sliderValue = 0;
            recharge_need.text = "[c4730a]充值任意金额即可成为VIP用户";
        }

        ISFSObject temp_VIP1 = new SFSObject();
        Level = result.GetInt("vipLevel");
        temp_VIP1.PutInt("theVipLevel", Level);
        temp_VIP1.PutSFSArray("List", result.GetSFSArray("nowPrivilegeList"));
        // VIP1 is replaced on every call, whatever level the result carries.
        VIP1 = temp_VIP1;

        ISFSObject temp_VIP2 = new SFSObject();
        Level = result.GetInt("nextVipLevel");
        // -1 marks that no further tier exists; VIP2 then keeps whatever it held before, and only
        // nextLevel records the absence.
        if (Level != -1)
        {
            nextLevel = Level;
            temp_VIP2.PutInt("theVipLevel", Level);
            temp_VIP2.PutSFSArray("List", result.GetSFSArray("nextPrivilegeList"));
            VIP2 = temp_VIP2;
        }
        else
        {
            nextLevel = -1;
        }

        ISFSObject temp_VIP3 = new SFSObject();
        Level = result.GetInt("anotherVipLevel");
        if (Level != -1)
        {
            nextnextLevel = Level;
            temp_VIP3.PutInt("theVipLevel", Level);
            temp_VIP3.PutSFSArray("List", result.GetSFSArray("anotherPrivilegeList"));
            VIP3 = temp_VIP3;
        }
        else
        {
            nextnextLevel = -1;
        }
        // Every refresh opens the panel on tier 1.
        StartCoroutine(Set_VipInfo(1));

    }
    IEnumerator Set_VipInfo(int num)
    {
        ISFSObject vipinfo = new SFSObject();
        // A num outside 1 to 3 leaves vipinfo as a new empty object.
        switch (num)
        {
            case 1:
                vipinfo= VIP1;
                now_type = 1;
                break;
            case 2:
                vipinfo= VIP2;
                now_type = 2;
                break ;

            case 3:
                vipinfo= VIP3;
                now_type = 3;
                break;
        }
        int rank = vipinfo.GetInt("theVipLevel");
        Debug.Log(rank);
       
        // A tier with level -1 stops before anything on screen changes.
        if (rank == -1)
            yield break;

        // Clear_tx runs at once; yielding its bool makes the coroutine resume next frame, after
        // Destroy has removed the old clones.
        yield return Clear_tx();

        Set_VipRank(rank);
        // Page 1 never enables the left arrow, page 3 never enables the right one, and the right
        // arrow on pages 1 and 2 depends on whether the following tier exists.
        switch (num)
        {
            case 1:
               
                

                UISystemManager.uiManager.set_enable(left_btn, false, true);
                if (nextLevel != -1)
                {
                    
                    UISystemManager.uiManager.set_enable(right_btn, true, true);
                }
                else
                    UISystemManager.uiManager.set_enable(right_btn, false, true);
                break;

            case 2:
               
               

                UISystemManager.uiManager.set_enable(left_btn, true, true);
                if (nextnextLevel != -1)
                {
                    
                    UISystemManager.uiManager.set_enable(right_btn, true, true);
                }
                else
                    UISystemManager.uiManager.set_enable(right_btn, false, true);
                break;

            case 3:
                UISystemManager.uiManager.set_enable(left_btn, true, true);
                UISystemManager.uiManager.set_enable(right_btn, false, true);
                break;
        }
        
        string tx=string.Empty;
       

        ISFSArray list = vipinfo.GetSFSArray("List");
        int count = list.Count;

        for (int i = 0; i < count; i++)
        {
            ISFSObject obj = list.GetSFSObject(i);
            
            // The marker is placed at the row index of the privilege, so the third entry gets a
            // marker two rows down.
            if (System.Convert.ToBoolean(obj.GetBool("isNew")))
            {
                Set_new(i);
            }
            string temp_tx = obj.GetUtfString("content");

            // Numbering starts at 1 and a newline goes before every entry but the first, giving
            // "1.a\n2.b".
            if (i != 0)
            {
                tx = tx + "\n" + (i + 1) + "." + temp_tx;
            }
            else
                tx = tx + (i + 1) + "." + temp_tx;
        }

        vipPrivilege.text = tx;

        Set_PowerCount(count);
    }
    /// <summary>
    /// Vertical step in local units between privilege rows, used to place cloned markers.
    /// </summary>
    int fontSize = 30;
    void Set_new(int num)
    {
        // Row 0 reuses the original sprite; other rows get a clone shifted down by fontSize times
        // the row, so row 2 sits 60 units lower.
        if (num != 0)
        {
            var obj = Instantiate(vip_new.gameObject) as GameObject;

            Transform objtran = obj.transform;
            Transform tranfrom = vip_new.transform;

            objtran.parent = tranfrom.parent;
            objtran.localPosition = tranfrom.localPosition;
            objtran.localScale = tranfrom.localScale;
            Vector3 v3 = objtran.localPosition;
            objtran.localPosition = new Vector3(v3.x, v3.y - fontSize * num, v3.z);

            // This name is how Clear_tx finds clones to destroy.
            objtran.name = "insobject";
            objtran.GetComponent<UISprite>().enabled = true;
        }
        else
            vip_new.enabled = true;
    }
 
    bool Clear_tx()
    {
        vip_new.enabled = false;
        Transform tran = vip_new.transform.parent;
        // Destroy is deferred to the end of the frame, so the child count and indices stay valid
        // through the loop.
        int count = tran.GetChildCount();
        for (int i = 0; i < count; i++)
        {
            Transform childTran = tran.GetChild(i);
            if (childTran.name == "insobject")
            {
                Destroy(childTran.gameObject);
            }
        }
        return true;
    }

    void Set_VipRank(int rank)
    {
        // Levels 1 to 3, 4 to 6 and 7 to 9 share a badge; 10 has its own, and any other value
        // falls back to the first badge.
        UISprite vip = vip_rank.FindChild("Vip").GetComponent<UISprite>();
        switch (rank)
        {
            case 1:
            case 2:
            case 3:
                vip.spriteName = "rank1";
                break;
            case 4:
            case 5:
            case 6:
                vip.spriteName = "rank2";
                break;
            case 7:
            case 8:
            case 9:
                vip.spriteName = "rank3";
                break;
            case 10:
                vip.spriteName = "rank4";
                break;
            default:
                vip.spriteName = "rank1";
                break;
        }

        // The digit sprite name is built from the rank, for example "num7".
        vip_rank.FindChild("num").GetComponent<UISprite>().spriteName = "num" + rank;
    }
    void Set_PowerCount(int num)
    {
        // Below 10 one digit sprite is shown; otherwise the tens and units go to two sprites, so
        // 12 gives "n1" and "n2".
        if (num < 10)
        {
            num1.spriteName = "n" + num;
            num1.enabled = true;
            num2.enabled = false;
            num3.enabled = false;
        }
        else
        {
            num2.spriteName = "n" + (num / 10);
            num3.spriteName = "n" + (num % 10);
            num1.enabled = false;
            num2.enabled = true;
            num3.enabled = true;
        }
    }
    /// <summary>
    /// Moves back one page; on page 1 nothing happens.
    /// </summary>
    void Set_left()
    {
        if (now_type == 2)
        {
            StartCoroutine(Set_VipInfo(1));
        }
        else if (now_type == 3)
        {
            
            StartCoroutine(Set_VipInfo(2));
        }

    }
    /// <summary>
    /// Moves forward one page; on page 3 nothing happens, and a missing tier makes Set_VipInfo stop
    /// early.
    /// </summary>
    void Set_right()
    {
        Debug.Log("now_type"+now_type);
        if (now_type == 1)
        {
            
            StartCoroutine(Set_VipInfo(2));
        }
        else if (now_type == 2)
        {
            
            StartCoroutine(Set_VipInfo(3));
        }

    }
}
