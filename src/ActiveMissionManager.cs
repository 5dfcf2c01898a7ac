/*
 * Drives the daily-activity panel. SetInfo takes a server reply and shows the activity points, the
 * lottery count and the tips. It fills up to six lottery reward slots and splits the task list
 * into four category arrays. SetList is a coroutine that clears the grid, fills rows from the copy
 * template and repositions the grid, and the click_ handlers rerun it for another category.
 * Now_List holds the category shown last, and Set_RewardShow reads it by the row index stored on
 * each row's reward button, so a list must have been shown first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Entities;

public class ActiveMissionManager : MonoBehaviour
{
    [SerializeField]
    UILabel hyd_value;
    [SerializeField]
    UILabel draw_times;
    [SerializeField]
    UILabel drawDes;
    [SerializeField]
    Transform presents;
    [SerializeField]
    Transform task_list;
    [SerializeField]
    Transform copy;
    [SerializeField]
    UIAtlas item_atl;
    [SerializeField]
    UIAtlas cailiao_atl;
    [SerializeField]
    UIAtlas baoshi_atl;
    [SerializeField]
    UIAtlas money_atl;
    /// <summary>
    /// The four category arrays are filled by Set_TaskList from keys "1" to "4" and kept, so the
    /// category buttons can redraw without a new request.
    /// </summary>
    ISFSArray TaskList_Strong;
    ISFSArray TaskList_Level;
    ISFSArray TaskList_Assets;
    ISFSArray TaskList_Reputation;
    /// <summary>
    /// The category last passed to SetList; Set_RewardShow indexes into it with the row number, so
    /// it is null until a list has been shown.
    /// </summary>
    ISFSArray Now_List;
    [SerializeField]
    Transform PresentShow;
    /// <summary>
    /// The starting position and clip range of the task list, captured once in Start and written
    /// back by Clear_List so a scrolled list returns to its first row.
    /// </summary>
    Vector3 tx_tran_pos;
    Vector4 tx_clip_pos;
    [SerializeField]
    UITexture warmming;
    // Use this for initialization
    void Start()
    {
        // Start must run before SetList, because Clear_List restores these captured values.
        tx_tran_pos = task_list.localPosition;
        tx_clip_pos = task_list.GetComponent<UIPanel>().clipRange;

    }

    /// <summary>
    /// Entry point for the activity reply: fills the counters and task lists first, then the reward
    /// slots, then handles the final lottery message.
    /// </summary>
    public void SetInfo(ISFSObject result)
    {
        Set_ValeInfo(result);
        ISFSArray rewards = result.GetSFSArray("lotteryReward");
        Set_Present(rewards);

        // A non-empty tip means the lottery has ended. Clearing the static running flag lets
        // Lucky_drawManager.Set_Jump start another spin, and the tip is shown as a warning.
        string lucky = result.GetUtfString("finalLotteryRewardTips");
        if (lucky != string.Empty)
        {
            Lucky_drawManager.running = false;
            UISystemManager.uiManager.Load_Tx_Warming(lucky, 1);
        }

        
        
    }

    void Set_ValeInfo(ISFSObject result)
    {
        int hyd = result.GetInt("myDailyTaskActiveNum");
        hyd_value.text = hyd.ToString();

        int times = result.GetInt("lotteryCount");
        // The warning texture marks that draws are available; with zero draws it is hidden and the
        // label reads x0.
        warmming.enabled = times > 0 ? true : false;
        draw_times.text = "x" + times;

        // The prefix is an NGUI color tag that tints the tip grey.
        drawDes.text = "[6C6C6C]" + result.GetUtfString("lotteryTips");

        ISFSObject taskList = result.GetSFSObject("activiteTaskList");
        Set_TaskList(taskList);
    }

    /// <summary>
    /// Same count display as in Set_ValeInfo, usable without a full reply.
    /// </summary>
    void SetDrawTime(int times)
    {
        warmming.enabled = times > 0 ? true : false;
        draw_times.text = "x" + times;
    }

    void Set_Present(ISFSArray rewards)
    {
        // Fills the slots named reward0 to reward5 under presents in order. With fewer than six
        // rewards it logs and returns, leaving the later slots as they were.
        for (int i = 0; i < 6; i++)
        {
            if (rewards.Count <= i)
            {
                Debug.Log("奖励不足6个");
                return;
            }
            ISFSObject temp = rewards.GetSFSObject(i);
            string tuname = temp.GetUtfString("toolIndexName");
            Transform tra = presents.FindChild("reward"+i);
            // The six resource names are used directly as sprite names; any other value is looked
            // up in the tool table and replaced by that tool's icon name.
            switch (tuname)
            {
                case "ration":
                case "assets":
                case "gold":
                case "jianghun":
                case "reputation":
                case "experience":
                    break;
                default:
                    Tools tool = _System.dateBase.toolinfo[tuname];
                    tuname = tool.tu_name;
                    break;
                       
            }
            UISprite sp = tra.FindChild("icon").GetComponent<UISprite>();

            Set_Atl(sp, tuname);
            sp.enabled = true;


            UILabel lab = tra.FindChild("Label").GetComponent<UILabel>();
            lab.text = temp.GetUtfString("toolName");

        }
    }

    /// <summary>
    /// Keeps the sprite's current atlas if it already holds the name; otherwise tries item_atl,
    /// cailiao_atl, baoshi_atl and money_atl in that order and takes the first that has it.
    /// </summary>
    void Set_Atl(UISprite sp, string name)
    {
        if (sp.atlas.GetSprite(name) == null)
        {

            if (item_atl.GetSprite(name) != null)
            {
                sp.atlas = item_atl;
            }
            else if (cailiao_atl.GetSprite(name) != null)
            {
                sp.atlas = cailiao_atl;
            }
            else if (baoshi_atl.GetSprite(name) != null)
            {
                sp.atlas = baoshi_atl;
            }
            else if (money_atl.GetSprite(name) != null)
            {
                sp.atlas = money_atl;
            }
        }
        // The name is set even when no atlas holds it, in which case the sprite keeps its previous
        // atlas.
        sp.spriteName = name;
    }

    /// <summary>
    /// Maps server keys to categories: "1" is strong, "2" level, "3" reputation and "4" assets. The
    /// size check only logs, and all four keys are still read.
    /// </summary>
    void Set_TaskList(ISFSObject result)
    {
        int size = result.Size();
        for (int i = 0; i < 4; i++)
        {
            if (i > size)
            {
                Debug.Log("任务列表只有" + size + "个");

            }
            switch (i)
            {
                case 0:
                    TaskList_Strong= result.GetSFSArray((i +1).ToString());
                    break;
                case 1:
                    TaskList_Level = result.GetSFSArray((i+1).ToString());
                    break;
                case 2:
                    TaskList_Reputation = result.GetSFSArray((i+1).ToString());
                    break;
                case 3:
                    TaskList_Assets = result.GetSFSArray((i+1).ToString());
                    break;
            }
        }
        // The strong category is shown by default after every reply.
        StartCoroutine(SetList(TaskList_Strong));
    }

    /// <summary>
    /// Rebuilds the grid for one category: row 0 reuses the copy template, and each further row is
    /// a clone placed under the same parent with the template's position and scale.
    /// </summary>
    IEnumerator SetList(ISFSArray list)
    {
        // Clear_List runs at once and its bool result is yielded, so the coroutine resumes a frame
        // later, after Unity's deferred Destroy has removed the old rows.
        yield return Clear_List();
        Now_List = list;
        Transform tran = copy;
        int count = list.Count;
        // An empty category hides the template row, so the grid shows nothing.
        if (count == 0)
        {
            UISystemManager.uiManager.set_enable(copy, false, true);
        }
        for (int i = 0; i < count; i++)
        {
            if (i != 0)
            {
                GameObject o = Instantiate(copy.gameObject) as GameObject;
                tran = o.transform;
                tran.parent = copy.parent;
                tran.localPosition = copy.localPosition;
                tran.localScale = copy.localScale;
            }
            else
            {
                UISystemManager.uiManager.set_enable(copy, true, true);
            }
            

            ISFSObject temp = list.GetSFSObject(i);
            tran.FindChild("hyd").GetComponent<UILabel>().text = "活跃度+" + temp.GetInt("rewardActiveNum");
            // The reward button keeps the row index, which Set_RewardShow later uses to read this
            // task from Now_List.
            tran.FindChild("reward").GetComponent<ActiveMissionClick>().rewardid = i;
            string iconname = temp.GetUtfString("taskIcon");
            UISprite icon = tran.FindChild("icon").GetComponent<UISprite>();
            icon.spriteName = iconname;
            // The icon name also serves as the jump type for the icon's click handler.
            icon.transform.GetComponent<ActiveMissionClick>().jumpType = iconname;
            icon.enabled = true;
            tran.FindChild("tip").GetComponent<UILabel>().text = temp.GetUtfString("taskDesc");
            UILabel target = tran.FindChild("target").GetComponent<UILabel>();
            ISFSArray finishCondition = temp.GetSFSArray("finishCondition");
            string _target = string.Empty;
            // Conditions are joined with no separator. A met one is wrapped in a green tag, so 3/3
            // shows green while 1/3 stays plain, and each met condition also wraps the activity
            // label in another green tag.
            for (int j = 0; j < finishCondition.Count; j++)
            {
                ISFSObject finished = finishCondition.GetSFSObject(j);
                string des = finished.GetUtfString("desc");
                int requireCount = finished.GetInt("requireCount");
                int finishedCount = finished.GetInt("finishedCount");
                if (finishedCount >= requireCount)
                {
                    des = "[00CC00]"+des+"  "+finishedCount+"/"+requireCount+"[-]";
                    tran.FindChild("hyd").GetComponent<UILabel>().text = "[00CC00]" + tran.FindChild("hyd").GetComponent<UILabel>().text + "[-]";
                }
                else
                {
                    des = des + "  " + finishedCount + "/" + requireCount;
                }
                _target += des;
            }
            target.text = _target;
            // State 2 shows the done mark and any other value hides it, since the row may be the
            // reused template.
            int taskState = temp.GetInt("taskState");
            UISprite done = tran.FindChild("done").GetComponent<UISprite>();
            if (taskState == 2)
            {
                done.enabled = true;
            }
            else
            {
                done.enabled = false;
            }
            
        }
        task_list.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Resets the scroll position and clip, then destroys every child except index 0, counting down
    /// so indices stay valid; with four children it destroys indices 3, 2 and 1. It always returns
    /// true.
    /// </summary>
    bool Clear_List()
    {
        task_list.localPosition = tx_tran_pos;
        task_list.GetComponent<UIPanel>().clipRange = tx_clip_pos;
        for (int i = task_list.childCount; i > 1; i--)
        {

            Destroy(task_list.GetChild(i - 1).gameObject);
        }
        return true;

    }

    /// <summary>
    /// The category buttons each restart SetList with the stored array and send no server request.
    /// </summary>
    void click_strong()
    {
        StartCoroutine(SetList(TaskList_Strong));
    }

    void click_assets()
    {
        StartCoroutine(SetList(TaskList_Assets));
    }

    void click_level()
    {
        StartCoroutine(SetList(TaskList_Level));
    }

    void click_reputation()
    {
        StartCoroutine(SetList(TaskList_Reputation));
    }


    /// <summary>
    /// Builds the popup text for row num of Now_List, one line per reward as name x value. Resource
    /// types map to display names, tools are looked up by indexName, and an unknown type leaves the
    /// name empty.
    /// </summary>
    void Set_RewardShow(int num)
    {
        Debug.Log("sdf");
        ISFSArray rewards = Now_List.GetSFSObject(num).GetSFSArray("finishReward");
        int done = Now_List.GetSFSObject(num).GetInt("taskState");
        string re=string.Empty;
        for (int i = 0, count = rewards.Count; i < count; i++)
        {

            if (i > 0)
            {
                re = re + "\n";
            }
            ISFSObject temp = rewards.GetSFSObject(i);
            string nametype = string.Empty;
            string type = temp.GetUtfString("type");
            switch(type)
            {
                case "ration":
                    nametype = "军粮";
                    break;
                case "assets":
                    nametype = "银两";
                    break;
                case "gold":
                    nametype = "元宝";
                    break;
                case "jianghun":
                    nametype = "将魂";
                    break;
                case "reputation":
                    nametype = "声望";
                    break;
                case "experience":
                    nametype = "经验";
                    break;
                case "tool":
                    Debug.Log(temp.GetUtfString("indexName"));
                    Tools tool = _System.dateBase.toolinfo[temp.GetUtfString("indexName")];
                    nametype = tool.name;
                    break;
                
            }
            // Each loop pass appends its reward, plus its note, to re.
            re += nametype + "x" + temp.GetInt("value");

            // For a task in state 2 the auto-claimed note is appended after every reward line, not
            // just once.
            if (done == 2)
            {
                re += "\n[00aeef](奖励已自动领取)[-]";
            }
            
            // The label is rewritten on each pass with the text built so far, so after the loop it
            // holds all lines.
            PresentShow.FindChild("Reward").GetComponent<UILabel>().text = re;
            
        }
        // Stopping by name before starting restarts the two-second timer, so a second click keeps
        // the popup open for a full two seconds instead of letting the earlier run close it.
        StopCoroutine("presentShow");
        StartCoroutine("presentShow");
        
    }

    /// <summary>
    /// Shows the popup, waits two seconds, then hides it.
    /// </summary>
    IEnumerator presentShow()
    {
        UISystemManager.uiManager.set_enable(PresentShow, true, true);
        yield return new WaitForSeconds(2.0f);
        UISystemManager.uiManager.set_enable(PresentShow, false, true);
    }

    /// <summary>
    /// SendMessage calls DrawEvent on components of the child named Choosed; Lucky_drawManager
    /// defines such a method, which takes num as the slot to stop on.
    /// </summary>
    void GetDrawNum(int num)
    {
        transform.FindChild("Choosed").SendMessage("DrawEvent", num);
    }
}
