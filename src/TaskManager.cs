/*
 * Builds the task panel from a server response. GetTask parses each entry of "list" and keeps only
 * type 2 (main) and type 3 (sub) tasks. It re-keys them 0..n−1 with mains first, then a coroutine
 * lays out one row per task and selects row 0. SetTaskInfo, also called from TaskClick, fills the
 * description, the prepared condition and currency text, and one icon per tool reward. taskid, the
 * static _Taskid and amt hold the current selection, which the "goon" button reads. SetWeakGuide
 * re-checks every 0.5 s and puts a guide arrow on "goon" while task 0 is selected.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Sfs2X.Util;
using Sfs2X.Entities.Data;

/// <summary>
/// 任务系统.
/// </summary>
public class TaskManager : MonoBehaviour
{
    public  Transform task_list;
    public UILabel task_info;
    public Transform target_list;
    public UILabel target0;
    public Transform reward_list;
    public UILabel reward0;
    public Transform reward_tool;
    public UIAtlas atl_item;
    public UIAtlas cailiao;
    public UIAtlas baoshi;
    [SerializeField]
    UITexture warmming;


    /// <summary>
    /// 任务条件
    /// </summary>
    private class task
    {
        public int taskId;        
        public string TaskSerialNum;
        public int taskType;
        public string taskName;
        public int taskState;
        public string taskDesc;
        public finishCondition[] target;
        /// <summary>
        /// Sized to every reward, but only the first tool_reward_count slots are filled, with tool
        /// rewards only.
        /// </summary>
        public finishReward[] reward;
        public int tool_reward_count;
        /// <summary>
        /// Target key from otherParam "target"; SetTaskInfo copies it to amt for TaskClick.lets_go.
        /// </summary>
        public string task_amt;
        /// <summary>
        /// Built up by += in GetTask, so it starts empty rather than null.
        /// </summary>
        public string target0=string.Empty;
        public string reward0=string.Empty;


    }
    public class finishCondition
    {
        public string desc;
        public int requireCount;
        public int finishedCount;
    }
    public class finishReward
    {       
        public string type;
        public string key;
        public int value;
        public string toolindexName;
        public int tooltype;

    }   
    [SerializeField]
    List<UIAtlas> atlas;
    /// <summary>
    /// Keys are always consecutive from 0. SetTaskList and SetTaskInfo index it directly, and the
    /// same numbers name the rows "task{i}".
    /// </summary>
    private Dictionary<int, task> tasklist = new Dictionary<int, task>();
    public string amt = string.Empty;

    /// <summary>
    /// Index of the row whose checkmark is shown, or −1 for none.
    /// </summary>
    public  int taskid = -1;
    /// <summary>
    /// go on 箭头 所在步骤 0.技巧任务
    /// </summary>
    private int setps = -1;
    /// <summary>
    /// Static copy of the last index passed to SetTaskInfo; unlike taskid, SetTaskList does not
    /// reset it.
    /// </summary>
    public static int _Taskid = -1;
    

    void Start()
    {       
		StartCoroutine(SetWeakGuide());
		// SetWeakGuide first reads taskid after its 0.5 s wait, so this reset happens before that
		// read.
		taskid = -1;
    }

    /// <summary>
    /// Clears child labels in order and stops at the first one already empty. Every child must
    /// carry a UILabel.
    /// </summary>
    private void delete_label(Transform _tran)
    {
        int tran_count = _tran.GetChildCount();
       
        for (int i = 0; i < tran_count;i++ )
        {
            UILabel u = _tran.GetChild(i).GetComponent<UILabel>();
            if (u.text == string.Empty)
            {
                return;
            }
            u.text = string.Empty;
        }

    }
    private void reset_tool()
    {
        // Resets the reward area for a new task. The template "reward_tool0" is kept but its icon,
        // name and frame are hidden; every other child is destroyed.
        Transform reward_tool_list = transform.FindChild("reward_tool_list");
        int tran_count =reward_tool_list.GetChildCount();
        for(int i =0;i<tran_count;i++)
        {
            Transform reward_tool = reward_tool_list.GetChild(i);
           
            if (reward_tool.name == "reward_tool0")
            {
                UISprite _icon = reward_tool.FindChild("icon").GetComponent<UISprite>();
                UILabel _u = reward_tool.FindChild("name").GetComponent<UILabel>();
                UISprite _kuang = reward_tool.FindChild("kuang").GetComponent<UISprite>();
                _kuang.enabled = false;
                 _icon.enabled = false;
                _u.enabled = false;
            }
            else
            {
                UISystemManager.uiManager.DestroyResources(reward_tool.gameObject);
            }
            

        }
    }
    
    public void GetTask(ISFSObject result)
    {
        // Without "list" the previous tasklist and rows stay as they are.
        if (!result.ContainsKey("list")) {
            Debug.LogError("任务出错,没有这个=list=字段");
            return;
        }
        
        Dictionary<int, task> mainlist = new Dictionary<int, task>();
        Dictionary<int, task> sublist = new Dictionary<int, task>();
        Dictionary<int, task> _tasklist= new Dictionary<int, task>();
        ISFSArray list = result.GetSFSArray("list");
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            ISFSObject taskObj = list.GetSFSObject(i);
             task _task = new task();            
            _task.taskId = taskObj.GetInt("taskId");
            _task.TaskSerialNum = taskObj.GetUtfString("TaskSerialNum");
            _task.taskType = taskObj.GetInt("taskType");
            _task.taskName = taskObj.GetUtfString("taskName");
            _task.taskState = taskObj.GetInt("taskState");
            _task.taskDesc= taskObj.GetUtfString("taskDesc");
            ISFSObject otherParam = taskObj.GetSFSObject("otherParam");
            _task.task_amt = otherParam.GetUtfString("target");
            ISFSArray _target = taskObj.GetSFSArray("finishCondition");
            int target_count = _target.Count;
            _task.target = new finishCondition[target_count];
            for (int target_i = 0; target_i < target_count; target_i++)
            {
                ISFSObject finishC = _target.GetSFSObject(target_i);
                _task.target[target_i] = new finishCondition();
                _task.target[target_i].desc = finishC.GetUtfString("desc");
                _task.target[target_i].requireCount = finishC.GetInt("requireCount");
                _task.target[target_i].finishedCount = finishC.GetInt("finishedCount");
                // Five spaces separate conditions within the one line of text.
                if (target_i > 0)
                {
                    _task.target0 += "     ";
                }
                // NGUI colour tags: finished conditions show green, others red, then black again.
                // For example, desc "Kill" at 3/5 gives "Kill([ff2222]3/5[000000])".
                if (_task.target[target_i].finishedCount == _task.target[target_i].requireCount)
                {
                    _task.target0 += _task.target[target_i].desc + "([00CC00]" + _task.target[target_i].finishedCount + "/" + _task.target[target_i].requireCount + "[000000])";
                    continue;
                }
                _task.target0 += _task.target[target_i].desc + "([ff2222]" + _task.target[target_i].finishedCount + "/" + _task.target[target_i].requireCount + "[000000])";
            }
            ISFSArray _reward = taskObj.GetSFSArray("finishReward");
            int reward_count = _reward.Count;
            _task.reward = new finishReward[reward_count];
            int tool_count=0;//去掉gold exp voucher
            for (int reward_i = 0; reward_i < reward_count; reward_i++)
            {
               
                ISFSObject finishR = _reward.GetSFSObject(reward_i);
                // Tool rewards are packed from index 0 into reward. Others are appended to reward0
                // as "key:value". For [gold 100, tool, exp 50], reward[0] is the tool and reward0
                // is "gold:100     exp:50". The separator depends on reward_i, not on text already
                // present, so [tool, gold 100] gives "     gold:100".
                if (finishR.GetUtfString("type") == "tool")
                {
                    _task.reward[tool_count] = new finishReward();
                    _task.reward[tool_count].type = finishR.GetUtfString("type");
                    _task.reward[tool_count].key = finishR.GetUtfString("key");
                    _task.reward[tool_count].value = finishR.GetInt("value");
                    _task.reward[tool_count].toolindexName = finishR.GetUtfString("indexName");
                    _task.reward[tool_count].tooltype = finishR.GetInt("toolType");
                    tool_count++;
                    continue;
                }
                if (reward_i > 0)
                {
                    _task.reward0 += "     ";
                }
                _task.reward0 = _task.reward0+finishR.GetUtfString("key")+":"+finishR.GetInt("value");
            }
            _task.tool_reward_count = tool_count;           
             // Tasks of any other type are dropped; the key here is the task's position in the
             // server list.
             if(_task.taskType == 2)
            {
                mainlist.Add(i, _task);
            }
            else if(_task.taskType == 3)
            {
                sublist.Add(i, _task);
            }          
        }
        // Re-keys mains first, then subs, in each dictionary's enumeration order. For server types
        // [3, 2, 2], keys 0 and 1 become the two mains and key 2 the sub.
        int list_count = mainlist.Count;
        int sub_count = sublist.Count;
        int locate = 0;
        if(list_count>0)
        {
            foreach(task t in mainlist.Values)
            {
                if(t!=null)
                {
                    _tasklist.Add(locate++,t);
                }
            }           
        }
        if (sub_count > 0)
        {
            foreach(task t in sublist.Values)
            {
                if(t!=null)
                {
                    _tasklist.Add(locate++, t);
                }
            }  
        }
        // The whole dictionary is swapped before the rows are rebuilt, so SetTaskList sees only
        // the new list.
        tasklist = _tasklist;
       
         StartCoroutine(set_info());
    }
    IEnumerator set_info()
    {

        // SetTaskList runs right away while this expression is evaluated; yielding its bool only
        // delays the default selection by one frame.
        yield return SetTaskList();
        // Index 0 is selected by default when the list is not empty.
        if (tasklist.Count > 0)
        {
            SetTaskInfo(0);
        }
       
    }
    /// <summary>
    /// Row 0 is the scene template, and later rows are cloned from it. Rows from an earlier call
    /// are reused, and those beyond the new list are removed.
    /// </summary>
    bool SetTaskList()
    {
        // Clears the old checkmark while the old index still names its row, since rows are renamed
        // and reused below.
        if (taskid != -1)
        {
            Transform old_row = task_list.FindChild("task" + taskid);
            if (old_row != null)
            {
                old_row.FindChild("Checkmark").GetComponent<UISprite>().enabled = false;
            }
            taskid = -1;
        }
        int task_tasklist_count = tasklist.Count;
        for (int i = 0; i < task_tasklist_count; i++)
        {
            task _task = tasklist[i];
            Transform taskItem;
            // Row 0 is never created, so task_list must already contain "task0". Missing rows are
            // cloned from it, and the UIGrid lays them out at the end.
            if (i > 0 && task_list.FindChild("task" + i) == null)
            {
                taskItem = task_list.FindChild("task0");
                GameObject task_add = (GameObject)GameObject.Instantiate(taskItem.gameObject);
                task_add.name = "task" + i;
                task_add.transform.parent = taskItem.parent;
                task_add.transform.localPosition = taskItem.localPosition;
                task_add.transform.localRotation = taskItem.localRotation;
                task_add.transform.localScale = taskItem.localScale;
            }
            taskItem = task_list.FindChild("task" + i);
            UILabel task_type = taskItem.FindChild("task_type").GetComponent<UILabel>();
            UILabel task_u = taskItem.FindChild("task").GetComponent<UILabel>();
            UISlicedSprite _kuang = taskItem.FindChild("Background").GetComponent<UISlicedSprite>();
            task_type.enabled = true;
            task_u.enabled = true;
            _kuang.enabled = true;
            
            if(_task.taskType == 2)
            {
                task_type.text = "[00CC00](主)";
            }
            else if (_task.taskType == 3)
            {
                task_type.text = "[00aeef](支)";
            }
            task_u.text = _task.taskName;
            // TaskClick later passes this index back to SetTaskInfo.
            taskItem.GetComponent<TaskClick>().SetId(i);

        }
        // Removes leftover rows from a longer earlier list, starting at the new count, or at 1 so
        // the template survives an empty list. For 5 old rows and 2 new ones, task2 to task4 go,
        // and the loop stops at the missing task5. Each row is renamed and detached first so later
        // FindChild calls cannot see it before destruction completes.
        for (int k = (task_tasklist_count > 0 ? task_tasklist_count : 1); ; k++)
        {
            Transform stale = task_list.FindChild("task" + k);
            if (stale == null)
            {
                break;
            }
            stale.name = "stale";
            stale.parent = null;
            UISystemManager.uiManager.DestroyResources(stale.gameObject);
        }
        // With no tasks the template row is hidden and gets id −1, so clicking it is ignored by
        // TaskClick.
        if (task_tasklist_count == 0)
        {
            Transform row0 = task_list.FindChild("task0");
            row0.FindChild("task_type").GetComponent<UILabel>().enabled = false;
            row0.FindChild("task").GetComponent<UILabel>().enabled = false;
            row0.FindChild("Background").GetComponent<UISlicedSprite>().enabled = false;
            row0.GetComponent<TaskClick>().SetId(-1);
        }
        task_list.GetComponent<UIGrid>().Reposition();
        return true;
    }

    /// <summary>
    /// num must be a key of tasklist and "task{num}" must exist. The old checkmark goes off before
    /// taskid is overwritten, and the reward area is reset before new icons are added.
    /// </summary>
    public void SetTaskInfo(int num)
    {
        if(taskid != -1)
        {
            UISprite checkmask = task_list.FindChild("task" + taskid).FindChild("Checkmark").GetComponent<UISprite>();
            checkmask.enabled = false;
        }
        UISprite checkmask1 = task_list.FindChild("task" + num).FindChild("Checkmark").GetComponent<UISprite>();
        checkmask1.enabled = true;
        target0.text = string.Empty;
        reward0.text = string.Empty;
        reset_tool();
        _Taskid = num;
        taskid = num;
        task _task = tasklist[num];
        amt = tasklist[num].task_amt;
        task_info.text = _task.taskDesc;
        int target_count = _task.target.Length;
        target0.text = _task.target0;        
        int tool_count = _task.tool_reward_count;
        bool first_tool =true;
        //让第一个显示出来 
        Transform reward = reward_tool.FindChild("reward_tool0");
        //添加经验元宝
        reward0.text = _task.reward0;
        // The first tool reuses the template "reward_tool0". Each further one is cloned from the
        // previous item and named by index; 3 tools give reward_tool0, reward_tool1 and
        // reward_tool2.
        for (int i = 0; i < tool_count; i++)
        {
            
            if (reward.name == "reward_tool0" && first_tool)
            {
                first_tool = false;
            }
            else
            {
                GameObject task_add = (GameObject)GameObject.Instantiate(reward.gameObject);
                task_add.name = "reward_tool" + i;
                task_add.transform.parent = reward.parent;
                task_add.transform.localPosition = reward.localPosition;
                task_add.transform.localRotation = reward.localRotation;
                task_add.transform.localScale = reward.localScale;
                reward = task_add.transform;
            }
            UISprite _icon = reward.FindChild("icon").GetComponent<UISprite>();
            UILabel _u = reward.FindChild("name").GetComponent<UILabel>();
            UISprite _kuang = reward.FindChild("kuang").GetComponent<UISprite>();
            _kuang.enabled = true;
             _u.enabled = true;


            // Looks up the icon name in _System.dateBase.toolinfo by the reward's indexName.
            Tools toolinfo = _System.dateBase.toolinfo[_task.reward[i].toolindexName];
            string icon_name = toolinfo.tu_name;
            // The first atlas that holds the sprite wins. If none does, the icon keeps the atlas
            // it already had.
            foreach (UIAtlas tmp in atlas)
            {
                if (tmp.GetSprite(icon_name) != null)
                {
                    _icon.atlas = tmp;
                    break;
                }
            }
           
            _icon.spriteName = icon_name;
            _icon.enabled = true;
            _u.text = _task.reward[i].key ;
            reward_tool.GetComponent<UIGrid>().Reposition();

        }
    }

    //如果是新手教学而且该任务是新手教学
    private void freshman_task(string _taskid)
    {
		// Maps guide task ids "20001" to "20013" to uiManager.tips_step. Unknown ids leave
		// tips_step unchanged, but uiManager.taskid is still set afterwards.
		Debug.Log(_taskid);
        /// start to （thirteen）
        switch (_taskid)
        {
            /// click End-opentask1,go on （first）
            case         "20001":               
                UISystemManager.uiManager.tips_step = 9;
                break;
              ///build a shanguanshushi (second)
            case "20002":               
                UISystemManager.uiManager.tips_step = 14;
                break;
                             ///build goldmineral （third）
            case "20003":              
                UISystemManager.uiManager.tips_step = 21;
                break;
                         /// changeoccupation and leader……this two task can order by yourself （fourth）
            case "20004":               
                UISystemManager.uiManager.tips_step = 31;
                break;
              ///- click End-opentask .go on （fifth）
            case "20005":               
                UISystemManager.uiManager.tips_step = 52;
                break;
              /// build xiehouse （sixth）
            case "20006":              
                UISystemManager.uiManager.tips_step = 58;
                break;
              /// build BQSYG3(seventh)
            case "20007":              
                UISystemManager.uiManager.tips_step = 67;
                break;
              /// build SBF2 （eighth）
            case "20008":              
                UISystemManager.uiManager.tips_step = 75;
                break;
             
               /// build mojinbazi and gototrain （ninth）
            case "20009":               
                UISystemManager.uiManager.tips_step = 84;
                break;
              ///Go to FL(tenth)
            case "20010":               
                UISystemManager.uiManager.tips_step = 91;
                break;
                /// Go to Formation(eleventh)
            case "20011":               
                UISystemManager.uiManager.tips_step = 100;
                break;
              /// Go to upgrade heros hp (twelveth)
            case "20012":               
                UISystemManager.uiManager.tips_step = 109;
                break;
              /// Let the enemies can be killed easily （thirteenth）
            case "20013":              
                UISystemManager.uiManager.tips_step = 117;
                // The stored value, 116, is one below the step set on the line above.
                PlayerPrefs.SetInt("tips_step", 116);
                break;
        }
        UISystemManager.uiManager.taskid = _taskid;
    }
    /// <summary>
    /// 点击日常任务按钮
    /// </summary>
    void Click_daytask()
    {
        
        // Only requests the daily task list by name; this method opens no UI.
        NetWorld instance = _System.netWorld;
      instance.SendQuestionScenceInfo("Task.getDailyTaskList", true);
 
    }
     /// <summary>
   /// 协程设置弱引导箭头
    /// </summary>
    /// <returns></returns>
   IEnumerator SetWeakGuide()
    {
        // Runs only while both the weak-guide and new-player flags are set. Instead of looping,
        // each pass starts a fresh copy of itself. The chain ends once a flag clears or the
        // "WeakGuide" object is gone.
        if (!WeakGuide.isWeakGuide || !GameDate.isNewPlay)
        {
            yield break;
        }
		/// 增加等待时间
        yield return new WaitForSeconds(0.5f);
        //负责新手引导的组件
       Transform weak_ = UISystemManager.uiManager.transform.FindChild("WeakGuide");
        if (weak_ == null)
        {          
            yield break;
        }
        WeakGuide w = weak_.GetComponent<WeakGuide>();
        //go on在任务1处显示
		if(taskid != 0) {
			// Leaving task 0 hides the arrow and resets setps, so selecting task 0 again shows the
			// arrow once more.
			w.SetArrowEnable(false);
			setps = -1;
		}
        else if (setps != 0)
        {
            // setps makes SetArrow run once per stay on task 0, not on every 0.5 s pass.
            setps = 0;          
            w.SetArrow(transform.FindChild("goon").position, w.strDes[1], eArrowType.left);
        }
        StartCoroutine(SetWeakGuide());
        
        
    }
}
