/*
 * Builds the everyday activity list. Set_Date parses activitiesList into CActivity objects, stores
 * them in the shared everyday_list on uiManager.activity and calls Set_Info. Set_Info reads that
 * dictionary back and fills one row per activity, reusing the copy row for the first and cloning
 * it for the rest. After the grid is laid out, each row is renamed to its activity id, which is
 * the name Activity_Click switches on. icon_name and activity_icon map reward keys and activity
 * ids to sprite names, returning an empty string for anything unmapped.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Entities;

public class EveryDay_Activity : MonoBehaviour
{


    public Transform activity_list;
    public Transform copy;
    /// <summary>
    /// Child names looked up in each row.
    /// </summary>
    string _condition = "condition";
    string _name = "name";
    string _time = "time";
    string _rward = "rward";
    string _action = "action";


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Set_Date(ISFSObject result)
    {
        ISFSArray list = result.GetSFSArray("activitiesList");
        int count = list.Count;
        // Keys are the list positions 0 to count-1, which Set_Info relies on when it indexes the
        // dictionary from 0.
        Dictionary<int, CActivity> activity_list_fro_sever = new Dictionary<int, CActivity>();
        for (int i = 0; i < count; i++)
        {
            ISFSObject temp = list.GetSFSObject(i);
            CActivity activity = new CActivity();
            activity.start_Time = temp.GetUtfString("startTime");
            activity.id = temp.GetInt("id");
            activity.name = temp.GetUtfString("name");
            activity.start = temp.GetBool("start");
            activity.require =temp.GetUtfString("require");
            activity.rewards = temp.GetUtfStringArray("rewards");
            activity.dailyAlert = temp.GetBool("dailyAlert");
            activity_list_fro_sever.Add(i, activity);
        }
        UISystemManager.uiManager.activity.everyday_list = activity_list_fro_sever;
        Set_Info();
    }

    public void Set_Info()
    {
        Dictionary<int, CActivity> temp_activity_list = UISystemManager.uiManager.activity.everyday_list;
        int count = temp_activity_list.Count;
        // Collects ids by row index so the rows can be renamed once the grid has been laid out.
        int[] id = new int[count];
        for (int i = 0; i < count; i++)
        {
            CActivity list = temp_activity_list[i];
            Transform tran = copy;
            if (i > 0)
            {
                GameObject o = Instantiate(copy.gameObject) as GameObject;
                Transform tran1 = o.transform;
                tran1.parent = copy.parent;
                tran1.localPosition = copy.localPosition;
                tran1.localScale = copy.localScale;
                tran = tran1;
            }
            UILabel condition = tran.FindChild(_condition).GetComponent<UILabel>();
            UILabel name = tran.FindChild(_name).GetComponent<UILabel>();
            UILabel time = tran.FindChild(_time).GetComponent<UILabel>();
            UILabel action = tran.FindChild(_action).GetComponent<UILabel>();
            UISprite icon = tran.FindChild("icon").GetComponent<UISprite>();
            UITexture alter = tran.FindChild("warmming").GetComponent<UITexture>();
            // The warning texture follows dailyAlert both ways, since a row may be the reused
            // template.
            if(list.dailyAlert)
            {
                alter.enabled = true;
            }
            else
            {
                alter.enabled = false;
            }
            condition.text = list.require;
            name.text = list.name;
            time.text = list.start_Time;
            id[i] = list.id;
            icon.spriteName = activity_icon(list.id);
            // This text is what Activity_Click reads for ids 1, 4 and 6: one fixed text before the
            // activity starts, the other after.
            if(!list.start)
            {
                
                action.text = "点击查看";
            }
                
            else
            {
                action.text = "马上开始";
            }

            Transform rwards = tran.FindChild(_rward);
            // The reward strip starts at x 190 and moves left 20 for each shown icon, so three
            // rewards put it at 130. At most four slots are used and any extra rewards are
            // skipped.
            Vector3 pos = new Vector3(190, 0, 0);
            int rewards_length=0;
            for (; rewards_length < temp_activity_list[i].rewards.Length; ++rewards_length)
            {
                
                if (rewards_length < 4)
                {
                    UISprite reward = rwards.GetChild(rewards_length).GetComponent<UISprite>();
                    reward.spriteName =icon_name( temp_activity_list[i].rewards[rewards_length]);
                    reward.enabled = true;
                    pos.x-=20;
                }
                
                else
                {
                    break;
                }
            }
            rwards.transform.localPosition = pos;
            // Slots past the reward count are hidden; with one reward, slots 1 to 3 are disabled.
            for(; rewards_length < 4; ++rewards_length)
            {
                UISprite reward = rwards.GetChild(rewards_length).GetComponent<UISprite>();
                reward.enabled = false;
            }
                
        }
        activity_list.GetComponent<UIGrid>().Reposition();
        // Renames child i to the id of entry i, so Activity_Click can map the clicked row to its
        // activity.
        for (int i = 0; i < count; i++)
            activity_list.GetChild(i).name = id[i].ToString();
    }
    /// <summary>
    /// Unmapped reward keys give an empty sprite name.
    /// </summary>
    string icon_name(string reward)
    {
        string re = string.Empty;
        switch(reward)
        {
            case "gold":
            re = "icon_gold";
            break;
            case "jianghun":
            re = "icon_jianghun";
            break;
            case "reputation":
            re = "icon_reputation";
            break;
            case "assets":
            re = "icon_assets";
            break;
            case "chests":
            re = "icon_chests";
            break;
            case "experience":
            re = "icon_exp";
            break;
            case "ration":
            re = "icon_ration";
            break;
        }
        return re;
    }
    string activity_icon(int id)
    {
        string re = string.Empty;
        switch(id)
        {
            case 1:
            case 4:
            case 6:
            re = "FeastArmy_on";
            break;
            case 2:
            case 8:
            re = "world_boss_on";
            break;
            case 3:
            re = "earm_money_on";
            break;
            case 5:
            re = "pvp_item_on";
            break;
            case 7:
            re = "legion_war_on";
            break;
            case 9:
            re = "legion_boss_on";
            break;
            case 16:
            re = "qxzl_on";
            break;
            case 17:
            // For id 17 the icon depends on GameDate.MoneygoType: 1 and 2 pick their icons, and
            // any other value leaves it empty.
            if (GameDate.MoneygoType == 1)
            {
                re = "moneygo_assets";
            }
            else if(GameDate.MoneygoType == 2)
            {
                re = "moneygo_reputation";
            }
            break;
        }
        return re;
    }
}
