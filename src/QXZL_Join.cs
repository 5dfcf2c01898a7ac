/*
 * Fills the team war enrollment panel from a server object: message text, winner country icon, up
 * to six winner names with their reward text, a reward tip and a countdown. Set_info stores the
 * reward strings in reward_boxs, which Show_box reads later when a numbered button handled by
 * QXZL_click is pressed. When time remains, Set_info also starts the once-per-second countdown
 * coroutine. Change_btn switches which of the join and update buttons is shown.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class QXZL_Join : MonoBehaviour {
    [SerializeField]
    UILabel info;
    [SerializeField]
    UISprite win_country;
    [SerializeField]
    UILabel buff;
    [SerializeField]
    UILabel time;
    [SerializeField]
    Transform btn_join;
    [SerializeField]
    Transform btn_update;
    [SerializeField]
    Transform Reward_box;
    [SerializeField]
    UILabel time_label;
    [SerializeField]
    UILabel[] winner_names = new UILabel[6];

    int less_time;
    public string[] reward_boxs = new string[6];
    public void Set_info(ISFSObject result) {
        info.text = result.GetUtfString("msg");
        int winnerContryId = result.GetInt("winnerContryId");
        // Country ids 1 to 3 pick a sprite; any other id hides the icon.
        switch (winnerContryId) {
            case 1:
                win_country.spriteName = "shu";
                win_country.enabled = true;
                break;
            case 2:
                win_country.spriteName = "wei";
                win_country.enabled = true;
                break;
            case 3:
                win_country.spriteName = "wu";
                win_country.enabled = true;
                break;
            default:
                win_country.enabled = false;
                break;
        }
        if (result.ContainsKey("winnerUserList")) {
            ISFSArray Users = result.GetSFSArray("winnerUserList");
            for (int i = 0, count = Users.Count; i < count; i++) {
                ISFSObject sFSObject = Users.GetSFSObject(i);
                string userRoleName = sFSObject.GetUtfString("userRoleName");
                // A winner with an empty role name keeps its label unchanged, but its reward text
                // is still stored.
                if (userRoleName != string.Empty) {
                    winner_names[i].text = sFSObject.GetUtfString("title") + "\n" + userRoleName;
                }
                
                string toolReward = sFSObject.GetUtfString("toolReward");
                reward_boxs[i] = reward_to_des(toolReward);
            }
        }
        

        buff.text = result.GetUtfString("rewardTips");

        // The remaining time is counted down in seconds by buff_time and formatted by int_to_time.
        less_time = result.GetInt("rewardLastLeaveTime");
        bool isInEnroll = result.GetBool("isInEnroll");
        Change_btn(isInEnroll);
        if (less_time > 0) {
            time.enabled = true;
            time_label.enabled = true;
            StartCoroutine(buff_time());
        }
        else
        {
            time.enabled = false;
            time_label.enabled = false;
        }
    }

    string reward_to_des(string des) {
        string text = string.Empty;
        // Spaces in the reward string become line breaks, so the popup shows one reward per line.
        text = des.Replace(" ", "\n"); 
        return text;
    }

    public void Change_btn(bool join) {
        // A true join hides the join button and shows the update button; false does the reverse.
        if (join) {
            UISystemManager.uiManager.set_enable(btn_join, false, true);
            UISystemManager.uiManager.set_enable(btn_update, true, true);
        }
        else
        {
            UISystemManager.uiManager.set_enable(btn_join, true, true);
            UISystemManager.uiManager.set_enable(btn_update, false, true);
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator buff_time() {
        // Each run shows the current value, waits one second, decrements and starts a fresh copy
        // of itself; at 0 it shows the end text and stops.
        if (less_time == 0) {
            time.text = "已结束";
            yield break;
        }
        time.text = int_to_time(less_time,true);
        yield return new WaitForSeconds(1.0f);

        less_time--;
        StartCoroutine(buff_time());
    }

    string int_to_time(int time,bool hours) {
        string text = string.Empty;
        int rest = 0;
        int rest1 = 0;
        // With hours, 3725 gives ":05" for seconds, then 62 % 60 = 2 for ":02:05", then 3725 /
        // 3600 = 1 for "01:02:05".
        if (hours) {
            rest1 = time % 60;
            if (rest1 < 10) {
                text = ":0" + rest1;
            }
            else {
                text = ":" + rest1;
            }

            rest = time / 60;
            rest1 = rest % 60;
            if (rest1 < 10) {
                text = ":0" + rest1 + text;
            }
            else {
                text = ":" + rest1 + text;
            }

            rest = time / (60 * 60);
            if (rest < 10) {
                text = "0" + rest + text;
            }
            else {
                text = rest + text;
            }
        }
        else {
            // Without hours the minutes are not wrapped: 125 gives "02:05" and 3725 gives "62:05".
            rest = time / 60;
            if (rest < 10)
                text = "0" + rest;
            else
                text = rest.ToString();
            rest = time % 60;
            if (rest < 10)
                text += ":0" + rest;
            else
                text += ":" + rest;
        }
        return text;
    }

    /// <summary>
    /// 显示预选赛海选奖励行
    /// </summary>
    /// <param name="num"></param>
    public void Show_box(int num) {
        // num is 1-based, matching button names "1" to "6", so 1 reads reward_boxs[0].
        Reward_box.FindChild("item").GetComponent<UILabel>().text = reward_boxs[num - 1];
        Reward_box.FindChild("name").GetComponent<UILabel>().text = string.Empty;
        UISystemManager.uiManager.set_enable(Reward_box, true, false);
        // The coroutine is started by name so this stop can cancel a pending hide; each click
        // restarts the full two-second display.
        StopCoroutine("warm_box");
        StartCoroutine("warm_box");
    }

    IEnumerator warm_box() {
        yield return new WaitForSeconds(2.0f);
        UISystemManager.uiManager.set_enable(Reward_box, false, false);
    }
}
