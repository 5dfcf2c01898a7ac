/*
 * Shows recharge-rebate tiers and a countdown. Set_value loads the tier list and total recharge.
 * Only if that succeeds does it start the countdown, fill the progress bar, place the current-tier
 * marker and show how much more is needed. Update_RebateList applies a claim reply: it refreshes
 * the countdown, marks the tier claimed and shows the reward tips. RechargeArray and MAXRECHARGE
 * hold tier thresholds. day, hour, minu and second hold the countdown, which InvokeRepeating moves
 * down once per second.
 */
using UnityEngine;
using System;

public class RechargeRebate : MonoBehaviour {

    [SerializeField]
    private UISlider rebate_ProcessBar;
    [SerializeField]
    private UISlicedSprite current_Rebate;
    [SerializeField]
    private UILabel time;
    [SerializeField]
    private UILabel nextRebate_need;
    [SerializeField]
    private UILabel Titile;
    [SerializeField]
    private UILabel Recharged;
    [SerializeField]
    private Transform nearTarget;

    [SerializeField]
    private Transform rebate_List;

    /// <summary>
    /// Holds requireGold for each tier in list order. MAXRECHARGE is the last entry and serves as
    /// both the bar's full value and the test for all tiers reached.
    /// </summary>
    long[] RechargeArray;
    long MAXRECHARGE;
    int day;
    int hour;
    int minu;
    int second;
    long currRecharge;
    String iconName_geted = "box6";
    String iconName_unget = "box3";
    String icnoName_noget = "box1";

    String _reward0 = "reward0";
    String _reward1 = "reward1";
    String _reward2 = "reward2";


    /// <summary>
    /// Init_RebateListInfo must run first because every later step reads currRecharge,
    /// RechargeArray and MAXRECHARGE.
    /// </summary>
    public void Set_value(Sfs2X.Entities.Data.ISFSObject _result)
    {
        if (Init_RebateListInfo(_result))
        {
            Init_Time(_result);
            Calcula_Recharge_ProcessBar();
            Set_Current_RebatePosition();
            Set_NextReateInfo();
        }
        else
        {
            Debug.LogError("初始化充值返利信息失败！！\n RechargeRebate.cs");
        }
    }

    /// <summary>
    /// The reply must carry the countdown, numId and rewardToolTips.
    /// </summary>
    public void Update_RebateList(Sfs2X.Entities.Data.ISFSObject obj)
    { 
        Init_Time(obj);
        int Index = obj.GetInt("numId");
        // Init_RebateListInfo renamed the items to their numId, so the claimed tier is found by
        // that name.
        Transform target = rebate_List.FindChild(Index + "");

        if (!target)
        {
            Debug.LogError("NullTransform");
            return;
        }

        Collider collider = target.GetComponent<BoxCollider>();
        collider.enabled = false;
        UISprite sp_get = target.FindChild("get").GetComponent<UISprite>();
        sp_get.enabled = true;
        Display_Tips(obj);
    }

    /// <summary>
    /// Returns false only for an empty object. Each item is found by its 1-based position name and
    /// renamed to the server's numId. RechargeRebate_Click sends that name back as rewardType.
    /// </summary>
    private bool Init_RebateListInfo(Sfs2X.Entities.Data.ISFSObject _result)
    {
        if (_result.Size() <= 0)
        {
            return false;
        }
        currRecharge = _result.GetLong("totalRechargeGold");
        Sfs2X.Entities.Data.ISFSArray rebateArray = _result.GetSFSArray("rewardList");
        RechargeArray = new long[rebateArray.Count];

        for (int i = 0; i < rebateArray.Count; i++)
        {
            Sfs2X.Entities.Data.ISFSObject obj = rebateArray.GetSFSObject(i);
            RechargeArray[i] = obj.GetInt("requireGold");

            Transform temp_trans = rebate_List.FindChild("" + (i + 1));
            temp_trans.name = obj.GetInt("numId").ToString();
            Collider temp_collider = temp_trans.GetComponent<BoxCollider>();
            UISprite temp_sp = temp_trans.FindChild("icon").GetComponent<UISprite>();
            UILabel title = temp_trans.FindChild("day").GetComponent<UILabel>();
            // The tier name is wrapped in NGUI color markup.
            title.text = "[c4730a]" + obj.GetUtfString("libaoName") + "[-]";
            int state = obj.GetInt("state");
            switch (state)
            {
                case 0:
                    temp_collider.enabled = false;
                    break;
                case 1:
                    // "_on" is appended to the sprite name the prefab already has.
                    temp_sp.spriteName = temp_sp.spriteName + "_on";
                    temp_collider.enabled = true;
                    break;
                case 2:
                    temp_collider.enabled = false;
                    temp_sp.spriteName = temp_sp.spriteName + "_on";
                    UISprite sp_get = temp_trans.FindChild("get").GetComponent<UISprite>();
                    sp_get.enabled = true;
                    break;
            }
            UILabel[] reward_label = new UILabel[3];
            reward_label[0] = temp_trans.FindChild(_reward0).GetComponent<UILabel>();
            reward_label[1] = temp_trans.FindChild(_reward1).GetComponent<UILabel>();
            reward_label[2] = temp_trans.FindChild(_reward2).GetComponent<UILabel>();
            Sfs2X.Entities.Data.ISFSArray _toolList = obj.GetSFSArray("toolList");
            // Only the first three tools get a label, each with its own color. Extra tools are
            // skipped.
            for (int j = 0; j < _toolList.Count; j++)
            {
                Sfs2X.Entities.Data.ISFSObject temp = _toolList.GetSFSObject(j);
                string str_otherName = temp.GetUtfString("toolIndexName");
                // The toolinfo indexer throws for an unknown tool name.
                Tools t = _System.dateBase.toolinfo[str_otherName];
                str_otherName = t.name;
                int int_otherCount = temp.GetInt("toolCount");
                if (j == 0)
                {
                    reward_label[j].text = str_otherName + "x" + int_otherCount;
                }
                if (j == 1)
                {
                    reward_label[j].text = "[00aeef]" + str_otherName + "x" + int_otherCount + "[-]";
                }
                if (j == 2)
                {
                    reward_label[j].text = "[00CC00]" + str_otherName + "x" + int_otherCount + "[-]";
                }
            }
        }
        // An empty rewardList makes this index -1, so it throws.
        MAXRECHARGE = RechargeArray[rebateArray.Count - 1];
        Recharged.text = "已充值：" + currRecharge;
      
        return true;
    }

    /// <summary>
    /// Below 500 the marker is hidden. Otherwise x = -350 + 118 × (tiers reached − 1). With
    /// thresholds 500, 1000, 2000 and a total of 1200, the level is 2, the index is 1 and x = -232.
    /// </summary>
    private void Set_Current_RebatePosition()
    {
        if (currRecharge < 500)
        {
            current_Rebate.enabled = false;
            return;
        }
        Vector3 backup = current_Rebate.transform.localPosition;
        current_Rebate.enabled = true;
        if (currRecharge >= MAXRECHARGE)
        {
            current_Rebate.transform.localPosition = new Vector3(-350 + 118 * (RechargeArray.Length - 1), backup.y, backup.z);
        }
        else
        {
            long index = Get_NextRebate(currRecharge, true) - 1;
            current_Rebate.transform.localPosition = new Vector3(-350 + 118 * index, backup.y, backup.z);
        }
    }

    /// <summary>
    /// Places the next-target marker at x = -360 + 118 × (tiers reached), or hides it when every
    /// tier is reached.
    /// </summary>
    private void Set_NearTarget()
    {
        if (currRecharge >= MAXRECHARGE)
        {
            nearTarget.GetComponent<UISlicedSprite>().enabled = false;
        }
        else
        {
            nearTarget.GetComponent<UISlicedSprite>().enabled = true;
            Vector3 nearVec3 = nearTarget.localPosition;
            long index = Get_NextRebate(currRecharge, true);
            nearTarget.localPosition = new Vector3(-360 + 118 * index, nearVec3.y, nearVec3.z);
        }
    }

    /// <summary>
    /// The total is clamped to 0 and MAXRECHARGE before dividing, so the bar stays between 0 and 1.
    /// For example, 1200 / 2000 gives 0.6.
    /// </summary>
    private void Calcula_Recharge_ProcessBar()
    {
        float a_Recharge = currRecharge;
        a_Recharge = Mathf.Clamp(a_Recharge, 0, MAXRECHARGE);
        rebate_ProcessBar.sliderValue = a_Recharge / MAXRECHARGE;
    }

    private void Set_NextReateInfo()
    {
        if (currRecharge >= MAXRECHARGE)
        {
            nextRebate_need.text = "[00CC00]别忘了领取今天全部返利！[-]";
            return;
        }
        // For example, a total of 1200 with a next threshold of 2000 shows 800 still needed.
        long tempRecharge = Get_NextRebate(currRecharge);
        long reateValue = tempRecharge - currRecharge;
        nextRebate_need.text = "再充值[c4730a]" + reateValue + "元宝[-]即可领取奖励";
    }

    /// <summary>
    /// With bGetLevel it returns how many leading thresholds are at or below the total; otherwise
    /// it returns the first threshold above the total. At or above MAXRECHARGE it returns Length or
    /// MAXRECHARGE.
    /// </summary>
    private long Get_NextRebate(long currRecharge, bool bGetLevel = false)
    {
        if (currRecharge >= MAXRECHARGE)
        {
            if (bGetLevel)
                return RechargeArray.Length;
            else
                return MAXRECHARGE;
        }
        // After the early return the total is below the last threshold, so the scan stops at the
        // last entry at the latest.
        int i = 0;
        while (RechargeArray[i] <= currRecharge)
        {
            i++;
        }
        if (bGetLevel)
        {
            return i;
        }
        else
        {
            return RechargeArray[i];
        }
    }

    /// <summary>
    /// Each tip string goes to Load_Tx_Warming. An empty list only logs a warning.
    /// </summary>
    private void Display_Tips(Sfs2X.Entities.Data.ISFSObject obj)
    {
        Sfs2X.Entities.Data.ISFSArray array = obj.GetSFSArray("rewardToolTips");
        int count = array.Count;

        if (count <= 0)
        {
            Debug.LogWarning("没有提示信息！");
            return;
        }

        for (int i = 0; i < count; i++)
        {
            UISystemManager.uiManager.Load_Tx_Warming(array.GetUtfString(i), 1);
        }
    }

    private void Init_Time(Sfs2X.Entities.Data.ISFSObject _result)
    {
        int time_delta = _result.GetInt("activityOpenRechargeColdDown");

        // The countdown seconds are split into days, hours, minutes and seconds. For example,
        // 90061 gives 1 day, 1 hour, 1 minute and 1 second.
        day = (int)(time_delta / 86400);
        hour = (int)((time_delta % 86400) / 3600);
        minu = (int)((time_delta % 86400) % 3600 / 60);
        second = (int)((time_delta % 86400) % 3600 % 60);
        Apply_Time();
        // Update_RebateList calls Init_Time again. This check keeps it to one repeating timer,
        // which just picks up the new values.
        if (!IsInvoking("UpdateTime"))
        {
            InvokeRepeating("UpdateTime", 0f, 1f);
        }
    }
    private void Apply_Time()
    {
        time.text = "[000000]" + day + "天" + hour + "时" + minu + "分" + second + "秒[-]";
    }
    /// <summary>
    /// Counts down one second, borrowing from the next larger unit. At zero it stays at zero.
    /// </summary>
    private void UpdateTime()
    {
        if (second > 0)
        {
            second -= 1;
        }
        else if (minu > 0)
        {
            minu -= 1;
            second = 59;
        }
        else if (hour > 0)
        {
            hour -= 1;
            minu = 59;
            second = 59;
        }
        else if (day > 0)
        {
            day -= 1;
            hour = 23;
            minu = 59;
            second = 59;
        }
        else
        {
            day = 0;
            hour = 0;
            minu = 0;
            second = 0;
        }
        Apply_Time();
    }

}
