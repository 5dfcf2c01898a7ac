/*
 * Runs the panel for repeated automatic battles against one stronghold. SetInfo reads the
 * per-battle seconds, maximum count and ration from the server and proposes a battle count.
 * comm_saodang starts the timed run through UISystemManager.Saodang_go. The paid paths send a
 * "Dungeons.clearStrongHoldBatch" request for the remaining battles. Each battle result comes back
 * through SaoDang_Once, or the whole batch through SaoDangAll, and becomes a row cloned from
 * saodang_child. The static fields and the lists held by UISystemManager keep a running sweep
 * alive across panel instances, so reopening the panel replays the results gathered so far.
 */
using System;
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class SaoDang : MonoBehaviour
{
    [SerializeField]
    private UILabel ration, gold;
    [SerializeField]
    private Transform saodang_times;
    [SerializeField]
    private UILabel time, warm_time ,max_times, enemy_tx;// 地下城上方供战斗tx

    [SerializeField]
    private Transform common_saodang, quickly_saodang, warmming, speed_up, Stop, saodang_input_tran;//地下城上方的按键//提示tx,加速，停止按钮//扫堂次数输入框

    [SerializeField]
    private UILabel saodao_input;

    [SerializeField]
    private Transform pass_tran;// 已完成多少次战斗
    [SerializeField]
    private UILabel pass;

    [SerializeField]
    private UIPanel list;
    [SerializeField]
    private Transform saodang_child;

    /// <summary>
    /// True while a timed run is in progress. SetInfo then reuses the cached monster list and
    /// replays the stored results instead of starting fresh.
    /// </summary>
    public static bool time_can_go = false;

    public int _ration;//军粮的数量
    public int Saodang_Times = 0;
    public static int SaodangTimesSave = 0;//离开本场界面，再进来保证还是上次离开的数量
    /// <summary>
    /// Number of result rows shown so far. Saodang_Times minus this is the remaining count used in
    /// every cost and batch request.
    /// </summary>
    private int passed_time;
    public static bool saodang_last;

    public int sao_count = 0;
    public static int time_count;

    /// <summary>
    /// Total seconds for the run (count × perusetime), set when the run starts. The close button
    /// treats zero as nothing pending.
    /// </summary>
    public static int times;
    /// <summary>
    /// One result row. SaoDang_Once fills it from a single battle; SaoDangAll adds rewards across
    /// the batch, while result and score hold only the last battle's values until result is
    /// overwritten.
    /// </summary>
    public struct saodang_reward
    {
        public int wins;
        public int loses;
        public int result;
        public int score;
        public long assets;
        public int jianghun;
        public int reputation;
        public int exp;
        public string[] items;
    }
    public int max_ration=150;
    public int consume=1;
    private int maxTime=40;

    public static int perusetime = 15;  //每刀甩的时间, 默认15

    /// <summary>
    ///  扫荡
    /// </summary>
    /// <param name="result"></param>
    public void SetInfo(ISFSObject result)
    {
        perusetime = result.GetInt("perUseTime");//每刀甩的时间
        warm_time.text = "[6C6C6C]每次战斗耗时" +perusetime + "秒";
         
        maxTime = result.GetInt("maxTime");
        max_times.text = "每次最多" + maxTime + "次";

        _ration = result.GetInt("ration");// 数量

        max_ration = result.GetInt("maxRation");
        consume = result.GetInt("consume");

        set_ration();        
        set_gold();
        // The proposed count is the smaller of ration and maxTime: a ration of 25 with maxTime 40
        // gives 25.
        if (_ration < maxTime)
        {
            saodao_input.text = _ration.ToString();
            Set_useTime(_ration);
        }
        else
        {
            saodao_input.text = maxTime.ToString();
            Set_useTime(maxTime);
        }
        ISFSArray result1 = new SFSArray ();
        // A running sweep keeps the monster list from when it started; otherwise the server's list
        // is shown and cached for later reopenings.
        if (time_can_go)
        {
            result1 = UISystemManager.uiManager.saodang_monsters;
        }
        else { result1 = result.GetSFSArray("monsters"); UISystemManager.uiManager.saodang_monsters = result1; }
        int num = result1.Count;
        enemy_tx.text= string.Empty;
        for (int i = 0; i < num; i++)
        {
            ISFSObject temp = result1.GetSFSObject(i);
            string name = temp.GetUtfString("name");
            int count = temp.GetInt("count");
            enemy_tx.text += name + "x" + count + "\n";
        }
        if (time_can_go)
        {
            set_con_Saodang();
        }
    }
    private void set_ration() { ration.text = _ration.ToString()+"/"+max_ration; }//军粮的数量
	private void set_gold() { gold.text = _System.gamedate.GetMainDate ().gold.ToString (); }

    /// <summary>
    /// SaodangTimesSave is set only while it is zero, so the first count sticks. Only Inter_Time,
    /// SaoDang_Over and SaoDang_stop change it after that. The time label is left alone while a run
    /// is in progress.
    /// </summary>
    private void Set_useTime(int times) 
    {
        Saodang_Times = times;
        if (SaodangTimesSave == 0)
        {
            SaodangTimesSave = Saodang_Times;
        }
        if (! time_can_go)
        {
            time.text = Set_Time(times * perusetime);
        } 
    
    }

    //扫荡次数输入之后发生的变化
    private string Set_Time(int times)
    {
        string time = string.Empty;
        int minute = times / 60;
        string _m = string.Empty;
        if (minute < 10) { _m = "0" + minute; }
        else { _m = minute.ToString(); }
        int second = times % 60;
        string seco = string.Empty;
        if (second > 9) { seco = second.ToString(); }
        else { seco = "0" + second; }
        time = _m + ":" + seco;
        return time;
    }

    /// <summary>
    /// Clamps the typed count. A negative number becomes 1. Above maxTime, it becomes maxTime when
    /// the ration covers it, otherwise the ration. Otherwise it is capped at the ration. With
    /// maxTime 40, input 50 gives 40 when the ration is 100, but 25 when the ration is 25.
    /// </summary>
    public void Inter_Time()
    {
        int time_uiput = Convert.ToInt32(saodao_input.text);
        if (time_uiput < 0)
        {
            time_uiput = 1;
        }
        if (time_uiput > maxTime)
        {
            if (_ration > maxTime - 1)
            {
                time_uiput = maxTime; Debug.Log(time_uiput);
            }
            else
            {
                time_uiput = _ration; Debug.Log(time_uiput);
            }
        }
        else if (time_uiput > _ration)
        {
            time_uiput = _ration; Debug.Log(time_uiput);
        }
        // The corrected number is written back at the end of the frame by set_input rather than
        // directly.
        StartCoroutine(set_input(time_uiput));
        SaodangTimesSave = time_uiput;
        Set_useTime(time_uiput);
    }

    IEnumerator set_input(int num)
    {
        yield return new WaitForEndOfFrame();
        saodao_input.text = num.ToString();
    }

    //扫荡设置
    private void set_con_Saodang() {
        UISystemManager.uiManager.set_enable(warmming, false, false);       
        UISystemManager.uiManager.set_enable(saodang_input_tran, false, false);        
        UISystemManager.uiManager.set_enable(pass_tran, true, false);        
        UISystemManager.uiManager.set_enable(common_saodang, false, true);
        UISystemManager.uiManager.set_enable(quickly_saodang, false,true);
        UISystemManager.uiManager.set_enable(speed_up, true,true);
        UISystemManager.uiManager.set_enable(Stop, true,true);
        list.enabled = true;
        Dictionary<int,ISFSObject> tempdi = UISystemManager.uiManager.saodang_list;
        while (sao_count < tempdi.Count)
        {
            SaoDang_Once(tempdi[sao_count]);
            sao_count++;
        }
        sao_count = 0;
    }
    //开始扫荡
    private void comm_saodang()
    {
        // The 1.5-second loading indicator starts before the ration check, so it also shows when
        // the run is refused.
        StartCoroutine(loading_time());
        if (_ration == 0) { UISystemManager.uiManager.Load_Tx_Warming("军粮不足", 2); return; }
        UISystemManager.uiManager.set_enable(warmming, false, false);
        UISystemManager.uiManager.set_enable(saodang_input_tran, false, false);
        set_pass_times(0);//完成多少，总计多少		
        UISystemManager.uiManager.set_enable(pass_tran, true, false);
        UISystemManager.uiManager.set_enable(common_saodang, false, true);
        UISystemManager.uiManager.set_enable(quickly_saodang, false, true);
        UISystemManager.uiManager.set_enable(speed_up, true, true);
        UISystemManager.uiManager.set_enable(Stop, true, true);
        list.enabled = true;
        UISystemManager.uiManager.Saodang_Times = Saodang_Times;
        // For example, 10 battles at 15 seconds each gives 150.
        times = Saodang_Times * perusetime;
        time_count = 0;
        // The run's city and stronghold ids go to UISystemManager so the run can carry on there
        // when this panel is closed. SaoDang_stop resets them to -1.
        UISystemManager.uiManager.InnerCity_ChengID = InnerCity.ChengID;
        UISystemManager.uiManager.InnerCity_ChooseID = InnerCity.ChooseID;
        time_can_go = true;
        
        StartCoroutine(UISystemManager.uiManager.Saodang_go());
    }
    IEnumerator loading_time() { _System.netWorld.SetLoading(true); yield return new WaitForSeconds(1.5f); _System.netWorld.SetLoading(false); }
    
    //一次搞定
    private void saodang_all_Click() 
    {
        if (_ration == 0) { UISystemManager.uiManager.Load_Tx_Warming("军粮不足", 2); return; }
        // The gold cost covers only the battles not yet done: consume 1, 10 planned and 3 passed
        // costs 7.
        UISystemManager.uiManager.GoldUseMessageBox(transform, "saodang", (consume * (Saodang_Times - passed_time)),
            "saodang_quickly", "花费", "元宝进行快速扫荡!立即获得所有战斗奖励!", 30);
    }

    //已完成多少计数 
    private void set_pass_times(int passed)
    {
        // A saved count, when nonzero, wins over Saodang_Times and is also copied into it.
        if (SaodangTimesSave != 0)
        {
            pass.text = passed + "/" + SaodangTimesSave; Saodang_Times = SaodangTimesSave;
        }
        else { pass.text = passed + "/" + Saodang_Times; }
    }
    public void set_tme() { time.text = Set_Time(times); }
    /// <summary>
    /// Shows the remaining time once. At zero it ends the run instead of waiting.
    /// </summary>
    IEnumerator Time_go()
    {
        if (!time_can_go)
            yield break;
        Debug.Log("in");
        time.text = Set_Time(times);        
        if (times == 0)
        {
            SaoDang_Over();
            yield break;
        }
        yield return new WaitForSeconds(1.0f);       
    }

    /// <summary>
    /// Unlike SaoDang_stop, this leaves time_can_go and the stored ids unchanged.
    /// </summary>
    void SaoDang_Over()
    {
        SaodangTimesSave = 0;
        UISystemManager.uiManager.set_enable(speed_up, false, true);
        UISystemManager.uiManager.set_enable(Stop, false, true);
    }

    void SaoDang_stop() 
    {  
        time_can_go = false; 
        UISystemManager.uiManager.InnerCity_ChengID = -1;
        UISystemManager.uiManager.InnerCity_ChooseID = -1;
        SaodangTimesSave = 0;
        UISystemManager.uiManager.set_enable(speed_up, false, true);
        UISystemManager.uiManager.set_enable(Stop, false, true);      
    }

    void Stop_Saodang() { time_can_go = false; }

    /// <summary>
    /// Acts as a toggle. While running, it pauses, relabels the button "继续" and offers a paid
    /// finish for the remaining battles. While paused, it restores "加速" and resumes the timed run.
    /// </summary>
    private void speed_up_Click() {   
	 UILabel tempx=	speed_up.FindChild("Label").GetComponent<UILabel>();
        if (time_can_go) 
		{
		Stop_Saodang();	
		tempx.text="继续";
		    UISystemManager.uiManager.GoldUseMessageBox(transform, "saodang", (consume * (Saodang_Times-passed_time)),
            "saodang_all", "花费", "元宝进行快速扫荡!立即获得所有战斗奖励!", 30);}
		else {
		tempx.text="加速";
		Continute_Saddang();
		}
}

    /// <summary>
    /// Sends the same batch request as saodang_all, but without turning on the loading indicator.
    /// </summary>
    public void saodang_quickly() 
    {
        SFSObject temp = new SFSObject();
        temp.PutInt("mainId", InnerCity.ChengID);
        temp.PutInt("subId", InnerCity.ChooseID);
        temp.PutInt("count", (Saodang_Times - passed_time));
        _System.netWorld.Sendqestion("Dungeons.clearStrongHoldBatch", temp, false);
    }
    public void set_quickly()
    {
        UISystemManager.uiManager.set_enable(warmming, false, false);
        UISystemManager.uiManager.set_enable(saodang_input_tran, false, false);
        UISystemManager.uiManager.set_enable(pass_tran, true, false);
        UISystemManager.uiManager.set_enable(common_saodang, false, true);
        UISystemManager.uiManager.set_enable(quickly_saodang, false, true);
    }
    /// <summary>
    /// Turns on the loading indicator after sending; this method does not turn it off.
    /// </summary>
    public void saodang_all()
    {
        SFSObject temp = new SFSObject();
        temp.PutInt("mainId", InnerCity.ChengID);
        temp.PutInt("subId", InnerCity.ChooseID);
        temp.PutInt("count", (Saodang_Times - passed_time));
        _System.netWorld.Sendqestion("Dungeons.clearStrongHoldBatch", temp, false);
        _System.netWorld.SetLoading(true);
    }
    void Continute_Saddang()
    {
        time_can_go = true; 
        StartCoroutine(UISystemManager.uiManager.Saodang_go()); 
    }

    /// <summary>
    /// Adds one battle's row. passed_time is raised first, so headings count from 1 and the row
    /// order matches the battle order.
    /// </summary>
    public void SaoDang_Once(ISFSObject result)
    {
        passed_time++;
        set_ration();
        set_pass_times(passed_time);
        saodang_reward s = new saodang_reward();
        s.result = result.GetInt("result");
        s.score = result.GetInt("score");
        ISFSObject obj_reward = result.GetSFSObject("reward");
        s.assets = obj_reward.GetLong("asset"); ;
        s.jianghun = obj_reward.GetInt("jianghun"); ;
        s.reputation = obj_reward.GetInt("reputation"); ;
        s.exp = obj_reward.GetInt("exp");
        if (obj_reward.ContainsKey("goodsindex"))
        {
            string[] goodsindex = obj_reward.GetUtfStringArray("goodsindex");
            int num = goodsindex.Length;
            int[] tempin = obj_reward.GetIntArray("goodscount");
            s.items = new string[num];
            for (int i = 0; i < num; i++)
            {
                // Each goods index must exist in toolinfo. Its count comes from the goodscount
                // array at the same position.
                Tools temp = _System.dateBase.toolinfo[goodsindex[i]];
                string quality = _System.pubElemt.GetQuali_Color(temp.quality);
                string tool_name = temp.name;
                if (tool_name == "元宝")
                {
                    tool_name = "[c4730a]" + tool_name;
                }
                else
                {
                    tool_name = quality + tool_name;
                }
                // Each entry ends its colour with "[-]" before the count, e.g. "…[-]x3".
                s.items[i] = tool_name + "[-]x" + tempin[i];
            }
        }
        else
        {
            s.items = new string[0];
        }
        Set_list(s, 1);
    }
    public void SaoDangAll(ISFSObject result)
    {
        list.enabled = true;
        UISystemManager.uiManager.set_enable(speed_up, false, true);
        UISystemManager.uiManager.set_enable(Stop, false, true);
        passed_time++;
        // This runs after passed_time has been raised, so it deducts the count remaining before
        // this batch: with 10 planned and 3 done, passed_time becomes 4 and 7 is deducted.
        _ration -= (Saodang_Times - passed_time + 1);
        set_gold();
        set_ration();
        set_pass_times(Saodang_Times);//完成多少，总计多少
        saodang_reward s = new saodang_reward();
        ISFSArray results = result.GetSFSArray("results");
        time.text = "完成";
        int num = results.Count;
        int win_num = 0; int lose_num = 0;
        // Up to ten distinct item names are merged across the batch. Each appearance adds 1
        // whatever its goodscount, and names past the tenth distinct one are not listed.
        string[] tempstring = new string[10];
        int[] tempint = new int[tempstring.Length];
        for (int i = 0; i < tempstring.Length; i++)
        {
            tempstring[i] = string.Empty;
            tempint[i] = 0;
        }
        s.items = new string[tempstring.Length];
        //一次扫荡过程中是否有胜利,
        int judge = 0;
        for (int i = 0; i < num; i++)
        {
            ISFSObject obj = results.GetSFSObject(i);
            s.result = obj.GetInt("result");
            if (s.result == 1) { judge = 1; }
            if (s.result == 1) { win_num++; }
            else { lose_num++; }
            s.score = obj.GetInt("score");
            ISFSObject obj_reward = obj.GetSFSObject("reward");
            s.assets += obj_reward.GetLong("asset"); ;
            s.jianghun += obj_reward.GetInt("jianghun"); ;
            s.reputation += obj_reward.GetInt("reputation"); ;
            s.exp += obj_reward.GetInt("exp");
            if (obj_reward.ContainsKey("goodsindex"))
            {
                string[] goodsindex = obj_reward.GetUtfStringArray("goodsindex");
                int num_1 = goodsindex.Length;
                int[] tempin = obj_reward.GetIntArray("goodscount");
                Debug.Log(tempin.Length + "___" + goodsindex.Length);
                for (int t = 0; t < num_1; t++)
                {
                    Tools temp = _System.dateBase.toolinfo[goodsindex[t]];
                    string quality = _System.pubElemt.GetQuali_Color(temp.quality);
                    string tool_name = temp.name;
                    if (tool_name == "元宝")
                    {
                        tool_name = "[c4730a]" + tool_name;
                    }
                    else
                    {
                        tool_name = quality + tool_name;
                    }
                    for (int k = 0; k < tempstring.Length; k++)
                    {
                        if (tempstring[k] == tool_name)
                        {
                            tempint[k] += 1;
                            break;
                        }
                        else if (tempstring[k] == string.Empty)
                        {
                            tempstring[k] = tool_name; tempint[k] += 1; break;
                        }
                    }
                } 
            }
        }
        s.result = judge;
        s.wins = win_num; s.loses = lose_num;
        for (int i = 0; i < tempstring.Length; i++)
        {
            Debug.Log(tempint[i]);
            if (tempint[i] > 0)
            {
                s.items[i] = tempstring[i] + "[-]x" + tempint[i];
            }
            else { s.items[i] = string.Empty; }
        }
        Set_list(s,2); 
    }
     /// <summary>
     /// The first row reuses the template itself; each later row is a clone under the same parent.
     /// Type 1 gives a per-battle heading, type 2 a batch summary.
     /// </summary>
     private void Set_list(saodang_reward s,int type)
    {
        Transform chil = saodang_child;
        if (passed_time > 1)
        {
            GameObject temp = Instantiate((saodang_child.gameObject)) as GameObject; temp.transform.parent = saodang_child.parent;
            chil = temp.transform; chil.localPosition = saodang_child.localPosition; chil.localScale = saodang_child.localScale;
        }
        if(type==1){chil.FindChild("Times").GetComponent<UILabel>().text = "第" + passed_time + "轮战斗";}
        else if (type==2)
        {
            chil.FindChild("Times").GetComponent<UILabel>().text = "共进行" + (Saodang_Times-passed_time+1) + "轮战斗[6C6C6C](胜利[00CC00]" + s.wins + "[-]次)(失败[ff2222]" + s.loses + "[-]次)";
        }         
        // chil_win holds the "lose" child and chil_lose the "win" child, so a result of 1 hides
        // "lose" and shows "win".
        Transform chil_win = chil.FindChild("lose");
        Transform chil_lose = chil.FindChild("win");
        if (s.result == 1)
        {
            UISystemManager.uiManager.set_enable(chil_win, false, false);
            UISystemManager.uiManager.set_enable(chil_lose, true, false);
        }
        else
        {
            UISystemManager.uiManager.set_enable(chil_win, true, false);
            UISystemManager.uiManager.set_enable(chil_lose, false, false);
        } 
        string reward_1 = string.Empty;
        if (s.exp > 0) { reward_1 += "经验+" + s.exp+ "  "; }
        if (s.assets > 0){ reward_1 += "[6C6C6C]银两+[-]" + s.assets + "  "; }
        if (s.jianghun > 0){ reward_1 += "[00aeef]将魂+[-]" + s.jianghun + "  ";}//将魂+
        if (s.reputation > 0) { reward_1 += "[c4730a]声望+[-]" + s.reputation + "  "; }//声望+
        chil.FindChild("win").FindChild("win_reward").GetComponent<UILabel>().text = reward_1;
        string prize = string.Empty;
        int idx = 0;
        for (int num = s.items.Length; idx < num; idx++)
        {
            // Entries shorter than three characters, such as the empty slots left by SaoDangAll,
            // end the item list.
            if (s.items[idx].Length < 3) { break; }
            prize += s.items[idx] + "  ";
        }
        chil.FindChild("win").FindChild("item_reward").GetComponent<UILabel>().text = prize;
		list.GetComponent<UIGrid>().Reposition();
        Vector4 panel = new Vector4(); 		
        panel = list.clipRange;
        // From the fifth row on, each new row moves the clip range down and the panel up by one
        // cell height, scrolling the list by one row.
        if (passed_time > 4)
        {
            float tempx = list.transform.GetComponent<UIGrid>().cellHeight;
            list.clipRange = new Vector4(panel.x, panel.y - tempx, panel.z, panel.w);
            Vector3 vt = list.transform.localPosition;
            list.transform.localPosition = new Vector3(vt.x, vt.y + tempx, vt.z);
        }
    }




}
