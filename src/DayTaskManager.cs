/*
 * Shows the daily task panel: an activity meter with reward nodes, and a list of task rows, both
 * rebuilt from one server reply in Set_task. Each meter node is a set of children numbered from 1
 * (numN, rewardN, getN, lineN), and each line's original scale is cached so that partial fills can
 * be recomputed. Tapping a node shows its reward text for two seconds and, if the node is
 * claimable, sends a claim request. Get_hydReward then marks that node as claimed and, after a
 * second, shows the reward tips, skipping any text that contains one of four fixed words.
 */
using UnityEngine;
using System.Collections;
using Sfs2X;

public class DayTaskManager : MonoBehaviour
{
    /// <summary>
    /// The template row task0, filled with the first task and cloned for every later one.
    /// </summary>
    Transform task;
    [SerializeField]
    UILabel huoyuedu;
    [SerializeField]
    Transform hyd;
    UIGrid uig;
    /// <summary>
    /// Current activity value from the last reply.
    /// </summary>
    int _huoyuedu;
    /// <summary>
    /// Threshold per node; index i belongs to node i+1.
    /// </summary>
    int[] need_hyd;
    /// <summary>
    /// Server id per node, sent when that node is claimed.
    /// </summary>
    public int[] hyd_ids;

    [SerializeField]
    Transform windows;
    [SerializeField]
    UILabel reward_tx;
    /// <summary>
    /// 0-based index of the last tapped node, -1 until a node is tapped; Get_hydReward uses it to
    /// find getN.
    /// </summary>
    public int hyd_id = -1;

    /// <summary>
    /// Reward text per node, with one line per tool.
    /// </summary>
    string[] hyd_rewards;

    /// <summary>
    /// True only for nodes whose state is 1.
    /// </summary>
    bool[] can_get;
    /// <summary>
    /// Indexed by node; a node's icon is turned on when its state is 1.
    /// </summary>
    public UITexture[] warmmings;

    /// <summary>
    /// Maps each line sprite to its first-seen localScale, so repeated replies scale from the full
    /// width and not from a scale already shrunk.
    /// </summary>
    Hashtable line_base = new Hashtable();

    void Awake()
    {
        // Awake expects a child "list" that holds task0 and a UIGrid.
        Transform list = this.transform.FindChild("list");
        task = list.FindChild("task0");
        uig = list.GetComponent<UIGrid>();
    }


    /// <summary>
    /// Rebuilds both the meter and the task rows from one server reply. Only the first row, task0,
    /// is reused, and every later task clones it. Clones from an earlier call are removed first.
    /// </summary>
    public void Set_task(Sfs2X.Entities.Data.ISFSObject result)
    {
        _huoyuedu = result.GetInt("myDailyTaskActiveNum");
        huoyuedu.text = _huoyuedu.ToString();
        Sfs2X.Entities.Data.ISFSArray hydList = result.GetSFSArray("dailyActiveList");
        int hydCount = hydList.Count;
        need_hyd = new int[hydCount];
        hyd_rewards = new string[hydCount];
        need_hyd = new int[hydCount];
        hyd_ids = new int[hydCount];

        can_get = new bool[hydCount];
        for (int i = 0; i < hydCount; i++)
        {
            Sfs2X.Entities.Data.ISFSObject hyd_need = hydList.GetSFSObject(i);
            int j = i + 1;
            int need = hyd_need.GetInt("requireActiveNum");
            hyd_ids[i] = hyd_need.GetInt("id");
            need_hyd[i] = need;
            // Children are numbered from 1, so the reply must not hold more nodes than the meter
            // has numbered children.
            hyd.FindChild("num" + j).GetComponent<UILabel>().text = "[00CC00]" + need;
            
            UISprite reward_show = hyd.FindChild("reward" + j).GetComponent<UISprite>();
            UISprite reward_get = hyd.FindChild("get" + j).GetComponent<UISprite>();
            UISprite line = hyd.FindChild("line" + j).GetComponent<UISprite>();
            if (!line_base.ContainsKey(line))
            {
                line_base[line] = line.transform.localScale;
            }

            int last = 0;
            if (i > 0)
            {
                last = need_hyd[i - 1];
            }
            else
            {
                last = 0;
            }
            // If the previous threshold is not yet reached, this segment is hidden.
            if (last > _huoyuedu)
            {
                line.enabled = false;
            }
            else
            {

                // Activity past the previous threshold.
                float seg = _huoyuedu - last;
                if (seg > 0)
                {
                    // Strictly above the threshold gives a full line. Equality takes the partial
                    // branch with bi = 1: thresholds 20 and 50 with activity 50 give 30 / 30.
                    if (_huoyuedu > need_hyd[i])
                    {
                        line.enabled = true;
                        Vector3 vec = (Vector3)line_base[line];
                        line.transform.localScale = new Vector3(vec.x, vec.y, vec.z);
                    }
                    else
                    {

                        // Partial fill is the fraction of the span already reached. For example,
                        // with thresholds 20 and 50 and activity 35, bi = 15 / 30 = 0.5, so the
                        // line is drawn at half its width. The scale is taken from the original
                        // width, so a second call gives the same result.
                        float bi = seg / (need_hyd[i] - last);
                        Debug.Log(seg +"___"+ (need_hyd[i] - last));
                        line.enabled = true;
                        Vector3 vec = (Vector3)line_base[line];
                        line.transform.localScale = new Vector3(vec.x * bi, vec.y, vec.z);
                    }
                }
                else
                {
                    // Activity exactly at the previous threshold leaves nothing to draw.
                    line.enabled = false;
                }
            }


            int state = hyd_need.GetInt("state");
            // State 0 is not reached (all hidden), 1 is reached and unclaimed (reward shown,
            // claimable, icon on), and 2 is claimed (reward and claimed mark shown); any other
            // value leaves the sprites as they were.
            switch (state)
            {
                case 0:
                    reward_get.enabled = false;
                    reward_show.enabled = false;
                    can_get[i] = false;
                    break;
                case 1:
                    reward_get.enabled = false;
                    reward_show.enabled = true;
                    can_get[i] = true;
                    warmmings[i].enabled = true;

                    break;
                case 2:
                    reward_get.enabled = true;
                    reward_show.enabled = true;
                    can_get[i] = false;
                    break;
            }

            Sfs2X.Entities.Data.ISFSArray rewards = hyd_need.GetSFSArray("reward");
            int rewardCount = rewards.Count;
            string rewar = string.Empty;
            for (int k = 0; k < rewardCount; k++)
            {
                Sfs2X.Entities.Data.ISFSObject rward = rewards.GetSFSObject(k);
                // Each entry is name, "x" and count, with a newline between entries and none after
                // the last.
                rewar += rward.GetUtfString("toolName") + "x" + rward.GetInt("toolCount");
                if ((rewardCount - 1) > k)
                {
                    rewar += "\n";
                }
            }
            hyd_rewards[i] = rewar;
        }


        Sfs2X.Entities.Data.ISFSArray taskList = result.GetSFSArray("list");

        int taskCount = taskList.Count;
        // With zero tasks the template row keeps its previous contents.
        if (taskCount > 0)
        {
            Sfs2X.Entities.Data.ISFSObject task_ = taskList.GetSFSObject(0);
            set_info(task, task_);
        }
       

        // Walks backwards so that removing a child does not shift children not yet visited;
        // detaching first takes the row out at once, since Destroy only happens later in the
        // frame, so the grid does not lay it out.
        for (int c = task.parent.childCount - 1; c >= 0; c--)
        {
            Transform old = task.parent.GetChild(c);
            if (old != task && old.name.StartsWith("task"))
            {
                old.parent = null;
                Destroy(old.gameObject);
            }
        }

        if (taskCount > 1)
        {
            for (int i = 1; i < taskCount; i++)
            {
                Sfs2X.Entities.Data.ISFSObject task_ = taskList.GetSFSObject(i);
                GameObject tsk = (GameObject)GameObject.Instantiate(task.gameObject);
                tsk.transform.parent = this.task.parent;
                // The "task" prefix lets the next call's cleanup find this clone.
                tsk.transform.name = "task"+i;
                tsk.transform.localPosition = task.localPosition;
                tsk.transform.localScale = task.localScale;
                set_info(tsk.transform, task_);
            }
        }
        

    }

    void set_info(Transform _tran, Sfs2X.Entities.Data.ISFSObject _task)
    {
        // Called for every row after it is parented, so each new clone is included in the layout.
        uig.Reposition();
        string name = _task.GetUtfString("taskName");
        _tran.FindChild("task").GetComponent<UILabel>().text = name;

        UISprite finish = _tran.FindChild("done").GetComponent<UISprite>();


        // Only the first finish condition is read.
        Sfs2X.Entities.Data.ISFSObject taskTag = _task.GetSFSArray("finishCondition").GetSFSObject(0);

        int current = taskTag.GetInt("finishedCount");
        int need = taskTag.GetInt("requireCount");

        UILabel tag = _tran.FindChild("target").GetComponent<UILabel>();
        UILabel reward = _tran.FindChild("reward").GetComponent<UILabel>();
        UILabel hyd = _tran.FindChild("hyd").GetComponent<UILabel>();

        int rewardHyd = _task.GetInt("rewardActiveNum");
        hyd.text = "活跃度"+rewardHyd;

        reward.text = string.Empty;
        // Below the target the count is plain, e.g. 3/5, and the done mark is hidden; at or above
        // it, e.g. 5/5, the count is green and the mark is shown.
        if (current < need)
        {
            tag.text = current + "/" + need;
            finish.enabled = false;
        }
        else
        {
            finish.enabled = true;
            tag.text = "[00CC00]" + current + "/" + need;
        }

        Sfs2X.Entities.Data.ISFSArray rewards = _task.GetSFSArray("finishReward");
        int rewardCount = rewards.Count;

        // With no rewards the label stays empty, since it was cleared above.
        if (rewardCount < 1)
        {
            return;
        }


        for (int i = 0; i < rewardCount; i++)
        {
            Sfs2X.Entities.Data.ISFSObject rewardTag = rewards.GetSFSObject(i);
            // Entries are separated by two spaces, and each one is its key followed directly by
            // its value.
            if (i > 0)
            {
                reward.text += "  ";
            }
            string key = rewardTag.GetUtfString("key");
            int value = rewardTag.GetInt("value");
            reward.text += key + value.ToString();

        }

    }

    void Click_task()
    {
        _System.netWorld.SendQuestionScenceInfo("Task.getTaskList", true);
    }


    void Set_windows()
    {
        // hyd_id must already point at a valid node, as Click_reward ensures.
        reward_tx.text = hyd_rewards[hyd_id];
        UISystemManager.uiManager.set_enable(windows, true);
        // Stopping the running timer first means each tap restarts the two-second display.
        StopCoroutine("windows_go");
        StartCoroutine("windows_go");

        // Only claimable nodes send a claim; the others just show their text.
        if (can_get[hyd_id])
        {
            Sfs2X.Entities.Data.SFSObject _obj = new Sfs2X.Entities.Data.SFSObject();
            _obj.PutInt("rewardId", hyd_ids[hyd_id]);
            _System.netWorld.Sendqestion("Task.getDailyTaskActiveReward", _obj);
        }



    }

    /// <summary>
    /// A meter node's reward tapped (reward1, reward2...): that node's popup and claim.
    /// </summary>
    void Click_reward(GameObject node)
    {
        // "reward3" gives 3 - 1 = 2.
        hyd_id = System.Convert.ToInt32(node.name.Substring("reward".Length)) - 1;
        Set_windows();
    }

    IEnumerator windows_go()
    {
        yield return new WaitForSeconds(2f);
        // The call with one argument hides the popup.
        UISystemManager.uiManager.set_enable(windows);
    }

    public void Get_hydReward(Sfs2X.Entities.Data.ISFSObject result)
    {
        // Marks the node tapped last, so hyd_id must be unchanged since the claim was sent.
        UISprite reward_get = hyd.FindChild("get" + (hyd_id+1)).GetComponent<UISprite>();
        reward_get.enabled = true;
        Sfs2X.Entities.Data.ISFSArray rewards =result.GetSFSArray("rewardToolTips");
        StartCoroutine(warm_reward(rewards));
    }


    IEnumerator warm_reward(Sfs2X.Entities.Data.ISFSArray rewards)
    {
        yield return new WaitForSeconds(1f);
        int count = rewards.Count;
        for (int i = 0; i < count; i++)
        {
            string tx = rewards.GetUtfString(i);
            // One warning per tip, except for tips that cont matches.
            if (!cont(tx))
                UISystemManager.uiManager.Load_Tx_Warming(tx, 1);
        }
    }


    /// <summary>
    /// True when the text contains any of four fixed substrings, checked in turn.
    /// </summary>
    bool cont(string s)
    {
        if (s.Contains("银两"))
        {
            return true;
        }
        else if (s.Contains("元宝"))
        {
            return true;
        }
        else if (s.Contains("将魂"))
        {
            return true;
        }
        else if (s.Contains("声望"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }


}
