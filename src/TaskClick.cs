/*
 * Click handler shared by the task rows and the "goon" button; it branches on the first four
 * characters of the object's name. A "task…" row asks uiManager.taskUI, the TaskManager, to show
 * the task whose index SetTaskList stored here. "goon" takes the target key that SetTaskInfo last
 * stored in taskUI.amt. It then either switches directly to a UI screen or sends a named request
 * through _System.netWorld.
 */
using UnityEngine;
using Sfs2X.Util;
using Sfs2X.Entities.Data;

public class TaskClick : MonoBehaviour
{
    public DayTaskManager d_m;
    /// <summary>
    /// Index into TaskManager's tasklist, assigned by SetTaskList. It stays −1 until set, and the
    /// hidden placeholder row of an empty list also gets −1.
    /// </summary>
    private int id = -1;
    private int kong;
    public void  SetId(int _id)
    {
        id = _id;
    }


    public int GetId()
    {
        return id;
    }
    public void OnClick()
    {
        // The name must be at least four characters long, or Substring throws. "task3" gives
        // "task" and "goon" gives "goon"; any other prefix does nothing.
        string s = transform.name.Substring(0, 4);

        switch (s)
        {
            case "task":

                // Clicking the selected row again does nothing. This also covers the empty-list
                // placeholder: its id −1 equals taskid −1, so tasklist[-1] is never read.
                if (id == UISystemManager.uiManager.taskUI.taskid)
                {
                    return;
                }
                UISystemManager.uiManager.taskUI.SetTaskInfo(id);
                break;
          
            case "goon":

                // amt is empty until SetTaskInfo has selected a task, and an empty key falls into
                // the no-op first case.
                lets_go(UISystemManager.uiManager.taskUI.amt);
                break;
        }
    }
   
    private void lets_go(string amt)
    {
        // Matching is exact. Several keys share a destination: "target_relay_main" and
        // "target_replay_smart_earn" send the same "Relay.showCaravan" request, and
        // "target_blacksmith_mountjade" and "target_jade_intro" both open YST_XQ.
        switch (amt)
        {
            case "":
                break;
            case "target_palace_main":              
                UISystemManager.uiManager.jump_to_ui(jump_type.GD_FL, jump_from.None); 
                break;
            case "target_palace_hero":
                UISystemManager.uiManager.jump_to_ui(jump_type.GD_WJ, jump_from.None);
                break;
            case "target_palace_formation":
                UISystemManager.uiManager.jump_to_ui(jump_type.GD_BZ, jump_from.None);
                break;
            case "target_dungeons_main":
                // Cases like this one do not switch UI here; they only send a request, named by a
                // string, to the server through _System.netWorld.
                _System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage", true);
                break;
            case "target_blacksmith_main":
                UISystemManager.uiManager.jump_to_ui(jump_type.SBF_QH, jump_from.None);
                break;
            case "target_blacksmith_castmetal":
                UISystemManager.uiManager.jump_to_ui(jump_type.SBF_ZZ, jump_from.None);
                break;
            case "target_blacksmith_compoundjade":
                UISystemManager.uiManager.jump_to_ui(jump_type.YST_HC, jump_from.None);
                break;
            case "target_blacksmith_mountjade":
                UISystemManager.uiManager.jump_to_ui(jump_type.YST_XQ, jump_from.None);
                break;
            case "target_relay_main":
               _System.netWorld.SendQuestionScenceInfo("Relay.showCaravan", true);
                break;
            case "target_relay_receive":
                 UISystemManager.uiManager.jump_to_ui(jump_type.YZ_JD, jump_from.None);
                break;
            case "target_challenge_main":
               _System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking", true);
                break;
            case "target_hero_main":
               _System.netWorld.SendQuestionScenceInfo("Hero.getRecruitHeroList", true);
                break;
            case "taget_hero_lianhun":
                UISystemManager.uiManager.jump_to_ui(jump_type.DJT_LH, jump_from.None);
                break;
            case "target_hero_heritage":
                UISystemManager.uiManager.jump_to_ui(jump_type.DJT_CC, jump_from.None);
                break;
            case "target_legion_main":
                _System.netWorld.SendQuestionScenceInfo("Legion.isInLegion", true);
                break;
            case "target_friend_main":
                _System.netWorld.SendQuestionScenceInfo("Friend.getFriendList", true);
                break;
            case "target_xunbao_main":
                _System.netWorld.SendQuestionScenceInfo("XunBao.showXunbao", true);
                break;
            case "target_replay_smart_earn":
                _System.netWorld.SendQuestionScenceInfo("Relay.showCaravan", true);
                break;
            case "target_daily_activity":
                UISystemManager.uiManager.jump_to_ui(jump_type.TASK, jump_from.None);
                break;
            case "target_lucky_tree":
              UISystemManager.uiManager.jump_to_ui(jump_type.ZCS, jump_from.None);              
                break;
            case "target_worldBoss_intro":                
                 UISystemManager.uiManager.jump_to_ui(jump_type.ATV_WBOSS,jump_from.None);
                break;
            case "target_jade_intro":
                UISystemManager.uiManager.jump_to_ui(jump_type.YST_XQ, jump_from.None);
                break;
            case "target_hero_peiyang":
                UISystemManager.uiManager.jump_to_ui(jump_type.DJT_PY, jump_from.None);
                break;
            case "target_blacksmith_fengmo":
                UISystemManager.uiManager.jump_to_ui(jump_type.SBF_FM, jump_from.None);
                break;
            case "target_yst_dakong":
                UISystemManager.uiManager.jump_to_ui(jump_type.YST_DK, jump_from.None);
                break;
            case "target_taskActivite_lottery":
                UISystemManager.uiManager.jump_to_ui(jump_type.HYD, jump_from.None);
                break;
            case "target_palace_constellation":
                UISystemManager.uiManager.jump_to_ui(jump_type.GD_XX, jump_from.None);
                break;
            // Unknown keys are ignored without logging.
            default:
                break;

        }
    }
}
