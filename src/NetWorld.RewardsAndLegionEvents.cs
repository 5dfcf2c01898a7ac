/*
 * Handles server pushes and replies for legion boss and camp team war activities, login and VIP
 * rewards, recharge rebates and tip lists. Most handlers find a named window under the UI
 * manager's transform, then either pass it the payload or ask the server for scene info again.
 * Many handlers act only while their window is open. Several load a missing window with
 * GetLoadWondows and look it up a second time, so the load is expected to add the child at once.
 * set_login_reward also starts Fin_News, which asks a notice server for its list. LoadCity builds
 * the city scene once and keeps its ScenceManager in _System.scence.
 */
using UnityEngine;
using System;
using System.Collections;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Logging;
using Sfs2X.Util;
using Sfs2X.Entities;
using Sfs2X.Requests; 
using Sfs2X.Entities.Data;
using LitJson;

public partial class NetWorld : MonoBehaviour
{
    /// <summary>
    /// Acts on a legion boss push by its msgType. Open and close each show a single-button popup
    /// with the server's tips text. An update asks for boss info again only while the ArmyBossInfo
    /// window is shown. Any other msgType is ignored.
    /// </summary>
    private void OnResponselegionBossRequest(ISFSObject result)
    {
        // While a boss battle click is in progress, every legion boss push is dropped, so no popup
        // or refresh happens over it.
        if (ScenceManager.isClickBossBattle)
            return;

        Transform main_ui = UISystemManager.uiManager.transform;
        string tips = result.GetUtfString("tips");
        switch (result.GetUtfString("msgType"))
        {
            case "activityOpen":
                Transform pop = UISystemManager.uiManager.GetComponent<PopUpsManager>().InstancePopUps();
                PopUps popScript = pop.GetComponent<PopUps>();
                popScript.InitInfo("我知道了", "chance", tips, PopUps.EnType.singleType, PopUps.EnScence.Scenc,
                    PopUps.ActionType.activityOpen);
                break;
            case "activityUpdate":
                if (main_ui.FindChild("ArmyBossInfo"))
                {
                    SendQuestionScenceInfo("LegionBoss.getLegionBossInfo", false);
                }
                break;
            case "activityClose":

                Transform pop2 = UISystemManager.uiManager.GetComponent<PopUpsManager>().InstancePopUps();
                PopUps popScript2 = pop2.GetComponent<PopUps>();
                popScript2.InitInfo("确定", "chance", tips, PopUps.EnType.singleType, PopUps.EnScence.Scenc,
                    PopUps.ActionType.activityClose);
                break;
        }
    }

    /// <summary>
    /// Dispatches camp team war pushes by msgType across two stages. Each case first checks for its
    /// stage's window (QXZL_Audition, QXZL_Audition_Over or QXZL_Final) and returns if it is
    /// missing. It then either asks for the whole war info again or fetches one fight's data. An
    /// object without msgType is ignored.
    /// </summary>
    private void campTeamWarRequest(SFSObject dataObject)
    {
        if (dataObject.ContainsKey("msgType"))
        {
            string type = dataObject.GetUtfString("msgType");

            switch (type)
            {
                case "activityStageOneUpdate":
                    {
                            if(UISystemManager.uiManager.transform.FindChild("QXZL_Audition") == null)
                            return;
                            // With no battle report being viewed, the whole war info is refreshed.
                            // Otherwise only the fight named by the push's warFightId is fetched,
                            // so the report follows that fight.
                            if(QXZL_click.battle_report == false)
                            {
                                _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
                                Debug.Log("in");
                                return;
                            }
                            else
                            {
                                int i = dataObject.GetInt("warFightId");
                                SFSObject _sq = new SFSObject();
                                _sq.PutInt("warFightId",i);
                                _System.netWorld.Sendqestion("CampTeamWar.getCampTeamWarFightingData", _sq, true);
                                Debug.Log("in");
                            }
                    }
                    break;

                case "activityStageOneRefresh":
                    {
                            // Stage one refresh is accepted from either the audition or the join
                            // window, unlike the other cases, which each check a single window.
                            if(UISystemManager.uiManager.transform.FindChild("QXZL_Audition") != null || UISystemManager.uiManager.transform.FindChild("QXZL_Join") != null)
                            {
                                _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
                            }
                    }
                    break;
                case "activityStageOneClose":
                    {
                        if (UISystemManager.uiManager.transform.FindChild("QXZL_Audition") == null)
                            return;
                        // Stage one close and stage two open pass true as the second argument; the
                        // updates, refreshes and stage two close pass false.
                        _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", true);
                    }
                    break;
                 case "activityStageTwoOpen":
                     {
                        if (UISystemManager.uiManager.transform.FindChild("QXZL_Audition_Over") == null)
                            return;
                        _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", true);
                     }


                    break;
                case "activityStageTwoRefresh":
                    {
                        if (UISystemManager.uiManager.transform.FindChild("QXZL_Final") == null)
                            return;
                        // flower acts as a latch. The first stage two refresh sets it and asks for
                        // info, and every later refresh returns early while it stays true.
                        if (QXZL_Final.flower == true)
                            return;

                        QXZL_Final.flower = true;

                        _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
                    }
                    break;
                case "activityStageTwoUpdate":
                    {
                        if (UISystemManager.uiManager.transform.FindChild("QXZL_Final") == null)
                        return;
                        if (QXZL_click.battle_report == false)
                        {
                            _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
                            return;
                        }
                        else
                        {
                             int i = dataObject.GetInt("warFightId");
                                SFSObject _sq = new SFSObject();
                                _sq.PutInt("warFightId",i);
                                _System.netWorld.Sendqestion("CampTeamWar.getCampTeamWarFightingData", _sq, true);
                             
                            
                        }
                    }
                    break;
                case "activityStageTwoClose":
                     {
                         if (UISystemManager.uiManager.transform.FindChild("QXZL_Final") == null)
                         return;
                         _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
                     }
                     break;
                case "activityStageTwoFlower":
                     {
                         Transform _t = UISystemManager.uiManager.transform.FindChild("QXZL_Final");
                         
                         if (_t == null)
                             return;
                         Debug.Log("in");
                         // The flower push's whole payload is handed to the final window.
                         _t.GetComponent<QXZL_Final>().set_flower(dataObject);
                     }
                    break;
            }
        }


    }

    
    /// <summary>
    /// Handles the login reply. It starts the notice check and opens the VIP login window when
    /// vip_login is set. It then shows a continuous-login window unless keepLogin is absent or its
    /// isGet is true. firstSevenDay picks the seven-day window Continuous_log_in_sp over the normal
    /// Continuous_log_in, and either one gets the whole result.
    /// </summary>
    private void set_login_reward(ISFSObject result)//登陆
    {
        StartCoroutine(Fin_News());
        // A VIP with the login treasure gets its window, which asks for the treasure's info.
        if (GameDate.vippower.vip_login)
        {
            UISystemManager.uiManager.GetLoadWondows("vip/VipLogin_UI");
        }

        // Without keepLogin, only the notice check and the VIP window happen.
        if (!result.ContainsKey("keepLogin"))
            return;
        ISFSObject _s = result.GetSFSObject("keepLogin");
        bool isGet = _s.GetBool("isGet");

        // A true isGet ends here, so no continuous-login window is opened.
        if (isGet == true)
            return;

        Debug.Log("isget=" + isGet);


        bool first = result.GetBool("firstSevenDay");
        Debug.Log(first);

        if (first)
        {
            Transform t_UI = UISystemManager.uiManager.transform.FindChild("Continuous_log_in_sp");

            if (t_UI == null)
            {
                UISystemManager.uiManager.GetLoadWondows("Continuous_log_in_sp");
            }

            // Looked up again so that a window just loaded by GetLoadWondows is picked up as a
            // child of the UI manager.
            t_UI = UISystemManager.uiManager.transform.FindChild("Continuous_log_in_sp");

                t_UI.GetComponent<Continuous_log_sp>().set_value(result);
            return;
        }



        Transform t_UInormal = UISystemManager.uiManager.transform.FindChild("Continuous_log_in");

        if (t_UInormal == null)
        {
            UISystemManager.uiManager.GetLoadWondows("Continuous_log_in");
        }

        t_UInormal = UISystemManager.uiManager.transform.FindChild("Continuous_log_in");

        // If the normal window is still not found after loading, this logs and returns without
        // calling set_value.
        if (t_UInormal == null)
        {
            Debug.Log("找不到连续登陆界面");
            return;
        }

        t_UInormal.GetComponent<Continuous_log_in>().set_value(result);
        return;
    }

    /// <summary>
    /// Coroutine that decides whether to open the Notice window after login. It stops at once for a
    /// contryId of 0 or during the strong guide. Otherwise it posts a quick-game login form to the
    /// notice server and reads the reply as a NewsLog array.
    /// </summary>
    IEnumerator Fin_News()
    {
        if (_System.gamedate.GetMainDate().contryId == 0)
        {
            yield break;
        }
        if (StrongGuidanceManager.isStrongGuide)
        {
            yield break;
        }
        // time is the current UTC file time, counted in 100-nanosecond ticks since 1601, divided
        // by 1000 and cast to int.
        string jsd = JsonMapper.ToJson(new NoticeManager.SelsarenLoginParam()
        {
            userName = string.Empty,
            isQuickGame = 1,
            time = (int)(DateTime.UtcNow.ToFileTimeUtc() / 1000),
            password = string.Empty,
        });

        WWWForm form = new WWWForm();                                                       //表单上传数据
        form.AddField("loginChannel", 0);                                                   //登陆方式
        form.AddField("loginParams", jsd);                                                  //登陆参数
        form.AddField("serverId", SdkInit.g_serverChoosed);

        WWW w = new WWW(SdkInit.g_noticeServer, form);                                                                //创建www,并等待其返回结果
        yield return w;
        // A network error is only logged, and no notice window is shown.
        if (!string.IsNullOrEmpty(w.error))
        {
            Debug.Log(w.error);
            yield break;
        }

        NoticeManager.NewsLog[] news = new NoticeManager.NewsLog[w.size];

        try
        {
            news = JsonMapper.ToObject<NoticeManager.NewsLog[]>(w.text);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            news = null;
        }
        // A JSON parse failure sets news to null, which ends the coroutine quietly.
        if (news == null)
        {
            yield break;
        }

        int count = news.Length;
        bool isnew=false;

        if (count > 0)
        {
            // PlayerPrefs, keyed by the notice's NewsId, hold an UpdateTime for that notice. One
            // missing key or one differing time is enough to open the window. For example, a
            // notice with id 12 and UpdateTime 500 counts as new if key "12" is absent or holds
            // 499.
            for (int i = 0; i < count; i++)
            {
                NoticeManager.NewsLog _new = news[i];
                string idtex = _new.NewsId.ToString();
                if (PlayerPrefs.HasKey(idtex))
                {
                    if (PlayerPrefs.GetInt(idtex) != _new.UpdateTime)
                    {
                        isnew = true;
                    }
                }
                else
                {
                    isnew = true;
                }

            }
        }
        if (isnew == true)
        {
            UISystemManager.uiManager.GetLoadWondows("Notice");
        }


    }

    /// <summary>
    /// Handles the claim reply for the login reward. It marks the open window as claimed, checking
    /// the normal window first and then the seven-day one. It then refreshes the money display and
    /// shows the reward items. If neither window is open, it logs and does nothing more, so the
    /// reward is not shown.
    /// </summary>
    private void set_get_keepreward(ISFSObject result)
    {

        Transform t_UI = UISystemManager.uiManager.transform.FindChild("Continuous_log_in");

        if (t_UI == null)
        {
            t_UI = UISystemManager.uiManager.transform.FindChild("Continuous_log_in_sp");
            if (t_UI == null)
            {
                Debug.Log("找不到连续登陆界面");
                return;
            }
            t_UI.GetComponent<Continuous_log_sp>().Set_geted();

            ISFSObject awardObj = result.GetSFSObject("reward");

            UISystemManager.uiManager.mainInfo.update_money();


            UISystemManager.uiManager.Warm_get_item(awardObj);
            return;

        }

        t_UI.GetComponent<Continuous_log_in>().Set_geted();
        ISFSObject awardObj1 = result.GetSFSObject("reward");

        UISystemManager.uiManager.mainInfo.update_money();

        UISystemManager.uiManager.Warm_get_item(awardObj1);

        return;

    }

    /// <summary>
    /// Loads the seven-day window if needed, fills it from result, then calls set_close on it.
    /// </summary>
    private void set_sevenday_sp(ISFSObject result)
    {

        Transform t_UI = UISystemManager.uiManager.transform.FindChild("Continuous_log_in_sp");

        if (t_UI == null)
        {
            UISystemManager.uiManager.GetLoadWondows("Continuous_log_in_sp");
        }

        t_UI = UISystemManager.uiManager.transform.FindChild("Continuous_log_in_sp");

        Continuous_log_sp t_script = t_UI.GetComponent<Continuous_log_sp>();

        t_script.set_value(result);
        t_script.set_close();


    }

    /// <summary>
    /// Passes the server's msg text to the VIP login window if that window is still open; otherwise
    /// the reply is dropped.
    /// </summary>
    private void Set_VipLogin(ISFSObject result)
    {
        Transform _UI = UISystemManager.uiManager.transform.FindChild("VipLogin_UI");

        if (_UI == null)
        {
            return;
        }
        _UI.GetComponent<VipLogin_UI>().SetInfo(result.GetUtfString("msg"));
    }

    /// <summary>
    /// Shows a success or failure notice for the VIP login claim. On success, and only while
    /// Main_UI exists, it passes vip_money to set_enable with false and true and refreshes the
    /// money display.
    /// </summary>
    private void GetVipLogin(ISFSObject result)
    {
        bool isSuccess = result.GetBool("isSuccess");
        if (isSuccess)
        {
            UISystemManager.uiManager.Load_Tx_Warming("领取成功", 1);
            if (UISystemManager.uiManager.transform.FindChild("Main_UI"))
            {
                UISystemManager.uiManager.set_enable(UISystemManager.uiManager.mainInfo.vip_money, false, true);
                UISystemManager.uiManager.mainInfo.update_money();
            }
        }
        else
        {
            UISystemManager.uiManager.Load_Tx_Warming("领取失败", 2);
        }
    }

    /// <summary>
    /// VIP data is forwarded only when the Vip window is open; otherwise it is dropped.
    /// </summary>
    private void Set_VipUI(ISFSObject result)
    {
        Transform _ui = UISystemManager.uiManager.transform.FindChild("Vip");

        if (_ui != null)
            _ui.GetComponent<VipManager>().Set_Vip(result);
    }

    /// <summary>
    /// Loads the window from the RechargeRebate/Recharge_rebate resource when absent, then finds it
    /// by its child name Recharge_rebate and fills it.
    /// </summary>
    private void Set_RebateInfo(ISFSObject result)
    {
     
            Transform _ui = UISystemManager.uiManager.transform.FindChild("Recharge_rebate");

            if (_ui == null)
            {
                UISystemManager.uiManager.GetLoadWondows("RechargeRebate/Recharge_rebate");
            }
            _ui = UISystemManager.uiManager.transform.FindChild("Recharge_rebate");

            RechargeRebate _rebate = _ui.GetComponent<RechargeRebate>();
            _rebate.Set_value(result);
    }

    private void Update_RebateInfo(ISFSObject result)
    {
        Transform _ui = UISystemManager.uiManager.transform.FindChild("Recharge_rebate");

        if (_ui == null)
        {
            Debug.LogError("找不到充值返利界面");
            return;
        }

        // Reads the key spelled isSucess. A false value shows a failure notice and leaves the
        // rebate list unchanged.
        bool isSucess = result.GetBool("isSucess");

        if (!isSucess)
        {
            UISystemManager.uiManager.Load_Tx_Warming("获取奖励失败", 2);
            return;
        }

        _ui.GetComponent<RechargeRebate>().Update_RebateList(result);

    }

    /// <summary>
    /// Forwards the result to the MoneyGoManager on MoneyGo_UI, logging an error when that window
    /// is not open.
    /// </summary>
    private void SetXiaoGui(ISFSObject result)
    {
        Transform _ui = UISystemManager.uiManager.transform.FindChild("MoneyGo_UI");

        if (_ui == null)
        {
            Debug.LogError("找不到小鬼界面");
            return;
        }

        _ui.GetComponent<MoneyGoManager>().set_ui(result);
    }


    /// <summary>
    /// Shows each server tip in turn, half a second apart, once any BattlerUI window is gone. A
    /// null or empty tips array ends it at once.
    /// </summary>
    IEnumerator tipsRequest(SFSObject result)
    {
        string[] tips = result.GetUtfStringArray("tips");

        if (tips == null || tips.Length == 0)
            yield break;

        Transform bat_ui = UISystemManager.uiManager.transform.FindChild("BattlerUI");
        int count = 0;

        // Polls every 0.5 s for at most 120 rounds. The tips therefore show after about 60 seconds
        // even if the battle window stays open.
        while (bat_ui != null&&count<120)
        {
            yield return new WaitForSeconds(0.5f);
            count++;
            bat_ui = UISystemManager.uiManager.transform.FindChild("BattlerUI");
        }

        foreach (string tip in tips)//连续显示
        {
            UISystemManager.uiManager.Load_Tx_Warming(tip, 1);
            yield return new WaitForSeconds(0.5f);
        }
    }


    #region//功能:新修地图读取client
    /// <summary>
    /// Builds the city scene only when _System.scence is unset, so later calls do nothing. The
    /// instance keeps the prefab's name. Its ScenceManager and camera are stored on _System.
    /// openBuilding (null when result is null) goes to SetOpenBuild with the main data's isNewBird
    /// flag.
    /// </summary>
    public void LoadCity(ISFSObject result = null)
    {
        if (_System.scence == null)
        {
            GameObject _gameObject = Resources.Load("Building/Scence") as GameObject;
            GameObject city = Instantiate(_gameObject) as GameObject;
            city.name = _gameObject.name;
            ISFSObject openBuilding = null;
            if (result != null)
            {
                openBuilding = result.GetSFSObject("openBuilding");
            }
            _System.scence = city.GetComponent<ScenceManager>();

            _System.Instance.ScenceCamera = _System.scence._camera;

            ScenceManager.Building.SetOpenBuild(openBuilding, _System.gamedate.GetMainDate().isNewBird);
        }

    }
    #endregion 
}
