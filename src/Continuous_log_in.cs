/*
 * Fills a daily-login reward strip from the server's keepLogin object and tracks claims. set_value
 * walks the days array in step with log_items by index. It sets each item's state (locked,
 * claimable or claimed), fills its rewards through set_reward, and moves the pointer over the
 * current day. get_days counts claimed days. Set_geted marks the clicked item, taken from
 * click_transfrom, as claimed and destroys the panel once get_days equals today. Awake clears
 * UIManager.isClickScreen and the closing paths set it again.
 */
using UnityEngine;

public class Continuous_log_in : MonoBehaviour {
    /// <summary>
    /// One item per day, in the server's day order. The days array must not be longer than this, or
    /// log_items[i] throws.
    /// </summary>
    public Transform[] log_items;
    public Transform log_list;
    public Transform _point;

    private string _bg = "bg";
    private string _day = "day";
    private string _get = "get";
    private string _icon = "icon";

    private string _reward0 = "reward0";
    private string _reward1 = "reward1";
    private string _reward2 = "reward2";
    private string _reward3 = "reward3";

    /// <summary>
    /// Each field name is one higher than the child it finds: _reward_icon1 looks up
    /// "reward_icon0".
    /// </summary>
    private string _reward_icon1 = "reward_icon0";
    private string _reward_icon2 = "reward_icon1";
    private string _reward_icon3 = "reward_icon2";
    
    /// <summary>
    /// 1-based current day from the server. It selects the pointer's item and is the claim count
    /// that closes the panel.
    /// </summary>
    private int today=1;
    /// <summary>
    /// Count of claimed days, raised both by set_value and by Set_geted.
    /// </summary>
    private int get_days;
    /// <summary>
    /// Written by Continuous_Click before the reward request, so Set_geted knows which item to
    /// mark.
    /// </summary>
    public Transform click_transfrom;
    void Awake()
    {
        UIManager.isClickScreen = false; //关闭菜单层，在关闭本界面置true
    }
    public void set_value(Sfs2X.Entities.Data.ISFSObject _result)
    {
        Sfs2X.Entities.Data.ISFSObject result = _result.GetSFSObject("keepLogin");
        today = result.GetInt("currentDay");
        Sfs2X.Entities.Data.ISFSArray days = result.GetSFSArray("days");
        int count = days.Count;
        for (int i = 0; i < count; i++)
        {
            
            Sfs2X.Entities.Data.ISFSObject temp1 = days.GetSFSObject(i);
            int status = temp1.GetInt("status");
            Transform t_item = log_items[i];
            UISlicedSprite t_bg = t_item.FindChild(_bg).GetComponent<UISlicedSprite>();
            UISprite t_icon = t_item.FindChild(_icon).GetComponent<UISprite>();
            UISprite t_get = t_item.FindChild(_get).GetComponent<UISprite>();
            BoxCollider t_collider = t_item.GetComponent<BoxCollider>();
            string t_state = string.Empty;//当状态为 0（不可领取）时：0 = “_1”；当状态为 1（可领取）时：1 = “_2”；当状态为 2（已领取）时：2 ：“_0”
            switch (status)
            {
                case 0:
                    t_state = "_1";
                    break;
                case 1:
                    t_state = "_2";
                    // Only claimable days get their collider enabled, so only those can reach
                    // Continuous_Click.
                    t_collider.enabled = true;
                    t_bg.spriteName = "btn_choose1";
                    break;
                case 2:
                    t_state = "_0";
                    // Days already claimed count toward get_days, so Set_geted can compare the
                    // total with today.
                    get_days++;
                    t_get.enabled = true;
                    t_bg.spriteName = "btn_choose0";
                    break;
            }
            // The icon name joins the 1-based day with the state suffix. For example, i = 2 with
            // status 1 gives "icon_day3_2".
            t_icon.spriteName = "icon_day" + (i + 1) +t_state;

            Sfs2X.Entities.Data.ISFSObject reward = temp1.GetSFSObject("reward");
            set_reward(t_item, reward);
        }
        //创建指针
        Vector3 point_vec = _point.localPosition;
        // The item's x plus the list's x moves the pointer into the parent's space, shifted 10
        // left. today = 1 selects log_items[0].
        point_vec.x = -10+log_items[today - 1].localPosition.x + log_list.localPosition.x;
        _point.localPosition = point_vec;

        // from.x and to.x both get the new x, so the pointer's tween keeps it at the same
        // horizontal position.
        TweenPosition temp_point = _point.GetComponent<TweenPosition>();
        temp_point.from.x = point_vec.x;
        temp_point.to.x = point_vec.x;

    }
    /// <summary>
    /// Fills up to three reward slots on one item. The four named currencies map to icon sprites,
    /// and any other index becomes a display name from _System.dateBase.toolinfo. A slot counts as
    /// used once its sprite is enabled, so slots fill in order. Slots one and two take only
    /// currencies. Slot three shows a currency as an icon with its count in reward3, or an item as
    /// "namexcount" text in reward2. Anything beyond that is logged and dropped.
    /// </summary>
    private void set_reward(Transform tran, Sfs2X.Entities.Data.ISFSObject reward)
    {
        string[] t_goodsindex = reward.GetUtfStringArray("goodsindex");
        int[] t_goodscount = reward.GetIntArray("goodscount");
        UISprite uis1 = tran.FindChild(_reward_icon1).GetComponent<UISprite>();
        UISprite uis2 = tran.FindChild(_reward_icon2).GetComponent<UISprite>();
        UISprite uis3 = tran.FindChild(_reward_icon3).GetComponent<UISprite>();
        UILabel ui1 = tran.FindChild(_reward0).GetComponent<UILabel>();
        UILabel ui2 = tran.FindChild(_reward1).GetComponent<UILabel>();
        UILabel ui3 = tran.FindChild(_reward2).GetComponent<UILabel>();
        UILabel ui4 = tran.FindChild(_reward3).GetComponent<UILabel>();
        int size = t_goodsindex.Length;
        for (int i = 0; i < size; i++)
        {
            string name = t_goodsindex[i];
            // goodscount must have at least as many entries as goodsindex, or this index throws.
            int count = t_goodscount[i];
            bool is_sp = false;
            switch (name)
            {
                case "gold":
                    name = "icon_gold";
                    is_sp = true;
                    break;
                case "assets":
                    name = "icon_assets";
                    is_sp = true;
                    break;
                case "reputation":
                    name = "icon_reputation";
                    is_sp = true;
                    break;
                case "jianghun":
                    name = "icon_jianghun";
                    is_sp = true;
                    break;
                default:
                    // The dictionary indexer throws KeyNotFoundException for a name that toolinfo
                    // does not hold.
                    Tools t = _System.dateBase.toolinfo[name];
                    name = t.name;
                    break;
            }
            if (!uis1.enabled)
            {
                if (!is_sp)
                {
                    Debug.Log("设置奖励1时获得错误结构跳出");
                    // This returns instead of continuing, so the rest of this day's rewards stay
                    // empty.
                    return;
                }
                uis1.spriteName = name;
                uis1.enabled = true;
                ui1.text = count.ToString();
                ui1.enabled = true;
            }
            else if (!uis2.enabled)
            {
                if (!is_sp)
                {
                    Debug.Log("设置奖励2时获得错误结构跳出");
                    return;
                }
                uis2.spriteName = name;
                uis2.enabled = true;
                ui2.text = count.ToString();
                ui2.enabled = true;
            } 
            else if (!uis3.enabled)
            {
                // The third slot is the only one that can show a non-currency reward, and it does
                // so as text.
                if (is_sp)
                {
                    uis3.spriteName = name;
                    uis3.enabled = true;
                    ui4.text = count.ToString();
                    ui4.enabled = true;
                }
                else
                {
                    ui3.text = name+"x"+count.ToString();
                    ui3.enabled = true;
                }
            }
            else
            {
                Debug.Log("设置奖励时超出最大奖励数");
            } 
        }
    }

    public void Set_geted()
    {
        // The item's name is its day number, so this gives the same claimed icon that set_value
        // would build. For example, item "4" becomes "icon_day4_0".
        Transform tran = click_transfrom;
        BoxCollider t_collider = tran.GetComponent<BoxCollider>();
        t_collider.enabled =  false;
        UISlicedSprite t_bg = tran.FindChild(_bg).GetComponent<UISlicedSprite>();
        UISprite t_icon = tran.FindChild(_icon).GetComponent<UISprite>();
        UISprite t_get = tran.FindChild(_get).GetComponent<UISprite>();
        t_bg.spriteName = "btn_choose0";
        t_icon.spriteName = "icon_day" + tran.name + "_0";
        t_get.enabled =  true;
        
        get_days++;
        // The panel closes only when the claimed count exactly equals today. It then sets the
        // click flag back, just as the close button does.
        if (get_days == today)
        {
            UIManager.isClickScreen = true;
            GameObject.Destroy(transform.gameObject);
        }
    }
}
