/*
 * Fills the special login-reward strip in the same way as Continuous_log_in. Here each item has a
 * btn_get child whose background, label and collider show the day's status, and reward names are
 * used directly as sprite names. set_value loads states, rewards and the pointer, and counts
 * claimed days in get_days. Set_geted greys the button stored in click_transfrom and closes the
 * panel once get_days equals today. set_close turns on the "close" child through UISystemManager.
 */
using UnityEngine;

public class Continuous_log_sp : MonoBehaviour {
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
    private string _reward_icon1 = "reward_icon0";
    private string _reward_icon2 = "reward_icon1";
    private string _reward_icon3 = "reward_icon2";
    
    private int today=1;
    private int get_days;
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
            // Continuous_Click climbs three parents from this btn_get to reach this component, so
            // the hierarchy must keep that depth.
            Transform t_btn = t_item.FindChild("btn_get");
            UISlicedSprite t_bg = t_btn.FindChild("Background").GetComponent<UISlicedSprite>();
            UILabel t_label = t_btn.FindChild("Label").GetComponent<UILabel>();
            UISprite t_get = t_item.FindChild(_get).GetComponent<UISprite>();
            BoxCollider t_collider = t_btn.GetComponent<BoxCollider>();
            switch (status)
            {
                case 0:
                    // Status 0 leaves the prefab's default look and collider state.
                    break;
                case 1:
                    t_collider.enabled = true;
                    t_bg.spriteName = "btn_yellow0";
                    break;
                case 2:
                    get_days++;
                    // The collider is switched off explicitly so a claimed day cannot be requested
                    // again.
                    t_collider.enabled = false;
                    t_get.enabled = true;
                    t_label.text = "已 领";
                    t_bg.spriteName = "btn_grey";
                    break;
            }
            Sfs2X.Entities.Data.ISFSObject reward = temp1.GetSFSObject("reward");
            set_reward(t_item, reward);
        }
        //创建指针
        Vector3 point_vec = _point.localPosition;
        // The pointer lines up exactly with the item: no offset and no tween, unlike
        // Continuous_log_in.
        point_vec.x = log_items[today - 1].localPosition.x + log_list.localPosition.x;
        _point.localPosition = point_vec;
    }
    /// <summary>
    /// Puts up to three rewards into icon and label pairs, using each goodsindex string as the
    /// sprite name. A pair counts as used once its icon is enabled, so this relies on the prefab
    /// starting with the icons disabled. A fourth or later reward is logged and skipped.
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
        int size = t_goodsindex.Length;
        for (int i = 0; i < size; i++)
        {
            string name = t_goodsindex[i];
            // goodscount must be at least as long as goodsindex.
            int count = t_goodscount[i];

            if (!uis1.enabled)
            {
                uis1.spriteName = name;
                uis1.enabled = true;
                ui1.text = count.ToString();
                ui1.enabled = true;
            }
            else if (!uis2.enabled)
            {
                uis2.spriteName = name;
                uis2.enabled = true;
                ui2.text = count.ToString();
                ui2.enabled = true;
            }
            else if (!uis3.enabled)
            {
                uis3.spriteName = name;
                uis3.enabled = true;
                ui3.text = count.ToString();
                ui3.enabled = true;
            }
            else
            {
                Debug.Log("设置奖励时超出最大奖励数");
            }
        }
    }

    /// <summary>
    /// Greys the claimed button and disables its collider so it cannot be claimed twice.
    /// </summary>
    public void Set_geted()
    {
        Transform tran = click_transfrom;
        Transform t_btn = tran.FindChild("btn_get");
        UISlicedSprite t_bg = t_btn.FindChild("Background").GetComponent<UISlicedSprite>();
        UILabel t_label = t_btn.FindChild("Label").GetComponent<UILabel>();
        UISprite t_get = tran.FindChild(_get).GetComponent<UISprite>();
        t_btn.GetComponent<BoxCollider>().enabled = false;

        t_label.text = "已 领";
        t_bg.spriteName = "btn_grey";
        t_get.enabled = true;
        // The panel closes once every day up to today has been claimed, whether before opening or
        // now.
        get_days++;
        if (get_days == today)
        {
            UIManager.isClickScreen = true;
            GameObject.Destroy(transform.gameObject);
        }
    }

    /// <summary>
    /// Shows the "close" child through the shared UI manager.
    /// </summary>
    public void set_close()
    {
        UISystemManager.uiManager.set_enable(transform.FindChild("close"), true, true);
    }
}
