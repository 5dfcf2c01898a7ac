/*
 * Dispatches clicks on the main city UI by the clicked object's name. Numbered activity buttons
 * and named buttons mostly send a server request, and some first close the world-boss info panel.
 * Others open windows, jump to screens, or toggle the instruction panel. While
 * WeakGuide.isShowNewBuilding is set, all clicks are ignored. The back buttons run coroutines that
 * mirror the button and play the tool-bar tweens in ping-pong for a short time, then switch them
 * to play once.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class mainClick : MonoBehaviour {

    bool tool_bar_type;
    public void OnClick()
    {
        // While the new-building guide is showing, every click on this component is ignored.
        if (WeakGuide.isShowNewBuilding)
        {
            return;
        }
        string name = transform.name;
        switch (name)
        {
            case "close":
                UIManager.isClickScreen = true;
                Destroy(transform.parent.gameObject);
                break;
            case "back":
                StartCoroutine(tool_bar_move(0.1f));
                break;
            case "back_up":
                StartCoroutine(toolup_bar_move(0.1f));
                break;
            case "1":   
            case "4":
            case "6":
                // Buttons 1, 4 and 6 block screen clicks before requesting the feast army result.
                UIManager.isClickScreen = false;
                _System.netWorld.SendQuestionScenceInfo("Dungeons.showFeastArmyResult", false);
                break;
            case "2":
            case "8":
                // The world-boss info panel is closed first so it does not stay over the next
                // screen.
                close_boss_ui();
                _System.netWorld.SendQuestionScenceInfo("WorldBoss.getWorldBossActivityIntro", true);
                break;
            case "3":
                close_boss_ui();
                // The jump coroutine runs on this component, so it stops if this object is
                // destroyed.
                StartCoroutine(UISystemManager.uiManager.JumpToUI(jump_type.YZ.ToString(), "EasyEarn_UI"));
                break;
            case "16":
                close_boss_ui();
                _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", true);
                break;
			case "17":
               _System.netWorld.SendQuestionScenceInfo("Activities.getDungeonRewardActivityIntro", true);
               break;
            case "5":
                _System.netWorld.SendQuestionScenceInfo("Challenge.challengeActRule", true);
                break;
            case "7":
                _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState", true);
                break;
            case "9":
                close_boss_ui();
                _System.netWorld.SendQuestionScenceInfo("LegionBoss.getLegionBossState", true);
                break;
            case "btn_feastArmy_get":
                // Screen clicks are turned back on before the reward request.
                if (!UIManager.isClickScreen)
                {
                    UIManager.isClickScreen = true;
                }
                
                _System.netWorld.SendQuestionScenceInfo("Dungeons.getFeastArmyResult", false);
                Transform temp = UISystemManager.uiManager.transform.FindChild("Main_UI");
                // Main data is refreshed only when the main UI is present.
                if (temp != null)
                {
                    _System.netWorld.SendQuestionScenceInfo("User.mainData", false);
                }
                Destroy(transform.parent.gameObject);
                break;
            case "firstpay":
                UISystemManager.uiManager.GetLoadWondows("Common/FirstPay");
                break;
            case "seven_present":
                _System.netWorld.SendQuestionScenceInfo("User.getFirstSevenDayInfo", false);
                break;
            case "Particle System":
                UISystemManager.uiManager.Load_Tx_Warming("1hit", 1);
                break;
            case "head":
                UISystemManager.uiManager.jump_to_ui(jump_type.GD_WJ, jump_from.None);
                close_boss_ui();
                break;
            case "money":
                // money opens the instruction panel and main_instruct closes it, both through
                // mainInfo.
                UISystemManager.uiManager.mainInfo.Set_man_instruct(true);
                break;
            case "main_instruct":
                UISystemManager.uiManager.mainInfo.Set_man_instruct(false);
                break;
            case "onekey_get":
                _System.netWorld.SendQuestionScenceInfo("LuckyTree.oneKeyPickUp", false);
                break;
            case "notice":
                UISystemManager.uiManager.GetLoadWondows("Notice");
                break;
            case "btn_viplogin_get":
                // This sends the same request as vip_money.
                btn_viplogin_get();
                break;
            case "vip_money":
                _System.netWorld.SendQuestionScenceInfo("User.getVipLoginTreasureReward", false);
                break;
            // Names with no case fall through to default and do nothing; placing default before
            // Vip does not change matching.
            default:
                break;
            case "Vip":
                 UISystemManager.uiManager.jump_to_ui(jump_type.VIP, jump_from.None);
                 break;
        }
    }

    private void btn_viplogin_get()
    {
         _System.netWorld.SendQuestionScenceInfo("User.getVipLoginTreasureReward", false);
    }
    private void close_boss_ui()
    {
        // Does nothing when the world-boss info panel is not open.
        if (UISystemManager.uiManager.transform.FindChild("WorldBossInfoUI"))
        {
            Destroy( UISystemManager.uiManager.transform.FindChild("WorldBossInfoUI").gameObject);
        }
    }
    /// <summary>
    /// 设置听马办说明 型号
    /// </summary>
    public void Set_man_instruct(bool type)
    {
        //开启角色说明 里面有UIPanel 可以限制主tude  true开启 false关闭
        UIPanel up = transform.GetComponent<UIPanel>();
        if (type)
        {
            UISystemManager.uiManager.set_enable(transform.parent.FindChild("main_instruct"), true, true);
            UIManager.isClickScreen = false;
        }
        else
        {
            UISystemManager.uiManager.set_enable(transform, false, true);
            UIManager.isClickScreen = true;
        }
    }
    IEnumerator tool_bar_move(float wait)
    {
        TweenPosition tween_h =  transform.parent.FindChild("tool_h").GetComponent<TweenPosition>();
        TweenPosition tween_s = transform.parent.FindChild("tool_s").GetComponent<TweenPosition>();
        // The guard stops a second click from restarting the tweens while they are running.
        if (!tween_h.enabled)
        {
            Vector3 pos = transform.localScale;
            // Negating the x scale mirrors the button, so an x of 1 becomes -1.
            transform.localScale = new Vector3(-pos.x, pos.y, pos.z);
            //判断bar的翻转
             if (-pos.x > 0)
            { 
                 // tool_bar_type records the new direction: true when the new x scale is positive,
                 // so 1 flipped to -1 gives false.
                 Main_Info.tool_bar_type =true;
            }
            else
             {
                 Main_Info.tool_bar_type =false;
             }
            tween_h.enabled = true;
            tween_s.enabled = true;
            tween_h.style = UITweener.Style.PingPong;
            tween_s.style = UITweener.Style.PingPong;
            // The tweens run in ping-pong for wait seconds and are then set to play once.
            yield return new WaitForSeconds(wait);
            tween_h.style = UITweener.Style.Once;
            tween_s.style = UITweener.Style.Once;
        }
    }

    IEnumerator toolup_bar_move(float wait)
    {
        // The same flip-and-tween sequence as tool_bar_move, applied to the single upper bar
        // "tool" without recording a direction.
        TweenPosition tween_h = transform.parent.FindChild("tool").GetComponent<TweenPosition>();
        if (!tween_h.enabled)
        {
            Vector3 pos = transform.localScale;
            transform.localScale = new Vector3(-pos.x, pos.y, pos.z);
            tween_h.enabled = true;
            tween_h.style = UITweener.Style.PingPong;
            yield return new WaitForSeconds(wait);
            tween_h.style = UITweener.Style.Once;
        }
    }
}
