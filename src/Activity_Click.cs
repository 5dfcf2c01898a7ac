/*
 * Handles clicks on the activity screens by switching on the clicked GameObject's name. Most
 * branches send a named request through _System.netWorld, load a window through
 * UISystemManager.uiManager, or start a payment, and several set uiManager.jump_ui before the
 * request goes out. Numeric names match activity ids, because EveryDay_Activity renames each list
 * row to its id. Some branches destroy the parent object to close the current window.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Entities;

public class Activity_Click : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnClick()
    {
        // Dispatch is by object name; a name with no case does nothing.
        string name = transform.name;
        string button = string.Empty;
        UIManager uimanager = UISystemManager.uiManager;
        switch (name)
        {
            case "close":
            {
                      _System.netWorld.SendQuestionScenceInfo("User.mainData");
            }
                break;
            case "back":
                // Main data is requested only when the screen was opened from main; the window
                // closes either way.
                if(UISystemManager.uiManager.jump_ui == "main")
                {
                    _System.netWorld.SendQuestionScenceInfo("User.mainData");
                }
                Destroy(transform.parent.gameObject);
                break;
            case "recharge_back":
            {
                if(UISystemManager.uiManager.jump_ui == "main")
                {
                    _System.netWorld.SendQuestionScenceInfo("User.mainData");
                }
                Destroy(transform.parent.gameObject);
                break;
            }
            // Rows 1, 4 and 6 read their action label, which EveryDay_Activity sets to one of two
            // fixed texts depending on whether the activity has started; case_type turns that into
            // 1 or 2 for Feast.
            case "1":
            case "4":
            case "6":
            {
                        button = transform.FindChild("action").GetComponent<UILabel>().text;
                        Feast(case_type(button));
            }
                break;
            case "2":
            case "8":
            {
                // jump_ui is set before the request, so it is already in place when the reply is
                // handled.
                UISystemManager.uiManager.jump_ui = "world_boss";
                _System.netWorld.SendQuestionScenceInfo("WorldBoss.getWorldBossActivityIntro");
            }
                break;
            case "3":
            {
                StartCoroutine(UISystemManager.uiManager.JumpToUI("YZ", "EasyEarn_UI"));
                break;
            }
            case "5":
            {
                UISystemManager.uiManager.jump_ui = "activity";
                _System.netWorld.SendQuestionScenceInfo("Challenge.challengeActRule");
                break;
            }
            case "7":
            {
                _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState");
                break;
            }
            case "9":
            {
                _System.netWorld.SendQuestionScenceInfo("LegionBoss.getLegionBossState");
                break;
            }
            case "10":
            {
                // Cases 10, 11, 13 and 14 each hide the row's present sprite and open a fixed
                // window; only the order of the two calls differs.
                UISystemManager.uiManager.GetLoadWondows("Activity/Recharge_present");
                transform.FindChild("present").GetComponent<UISprite>().enabled = false;
                break;
            }
            case "11":
            {
                transform.FindChild("present").GetComponent<UISprite>().enabled = false;
                UISystemManager.uiManager.GetLoadWondows("Activity/General_present");
                break;
            }
            case "13":
            {
                transform.FindChild("present").GetComponent<UISprite>().enabled = false;
                UISystemManager.uiManager.GetLoadWondows("Activity/Upgrade_present");
                break;
            }
            case "14":
            {
                transform.FindChild("present").GetComponent<UISprite>().enabled = false;
                UISystemManager.uiManager.GetLoadWondows("Activity/Get_Present");
                break;
            }
            case "12":
            {
                UISystemManager.uiManager.jump_ui = "recharge_rebate";
                _System.netWorld.SendQuestionScenceInfo("Activities.getRechargeActivityInfo");
                break;
            }
            case "16":
            {
                UISystemManager.uiManager.jump_ui="qxzl";
                _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo");
                break;
            }
            case "17":
            {
                UISystemManager.uiManager.jump_ui ="activity";
                _System.netWorld.SendQuestionScenceInfo("Activities.getDungeonRewardActivityIntro");
                break;
            }
            case "zhaomu":
            {
                _System.netWorld.SendQuestionScenceInfo("Hero.getRecruitHeroList");
                Destroy(transform.parent.gameObject);
                break;
            }
            case "Recharge":
                // firstpayed chooses between the first-pay window and the general pay event.
                if (Main_Info.firstpayed)
                {
                    UISystemManager.uiManager.GetLoadWondows("Common/FirstPay");
                }
                else 
                {
                    UIClickEvent.ClickPayEvent();
                }
                break;
            case "get_present":
            {
                SFSObject objOut = new SFSObject();
                // The code is read from the label under the sibling Input. An empty string shows a
                // prompt and sends nothing; otherwise the text goes out under the key cdkey.
                string num = transform.parent.FindChild("Input").FindChild("Label").GetComponent<UILabel>().text;
                if (num == string.Empty)
                {
                    UISystemManager.uiManager.Load_Tx_Warming("请输入礼包码", 2);
                }
                else
                {
                    Debug.Log(num);
                    objOut.PutUtfString("cdkey",num);
                    _System.netWorld.Sendqestion("ActivityOpen.getActivityOpenCdKeyReward", objOut);
                }

                }
                break;
            case "recharge_50":
                {
                    // Each recharge button passes a fixed amount to PayManager.Pay.
                    PayManager.Pay(50);
                            
                }
                break;
            case "recharge_100":
                {
                    PayManager.Pay(100);
                }
                break;
            case "recharge_500":
                {
                    PayManager.Pay(500);
                }
                break;
            case "recharge_1000":
                {
                    PayManager.Pay(1000);
                }
                break;
            case "Upgrade":
                {
                    // Requests the activity task list and closes this window.
                    _System.netWorld.SendQuestionScenceInfo("Task.getActiviteTaskList");
                    Destroy(transform.parent.gameObject);
                }
                break;
            case "jump_vip":
                {
                    UISystemManager.uiManager.jump_to_ui(jump_type.VIP, jump_from.None);
                    Destroy(transform.parent.gameObject);
                }
                break;
        }
    }
    /// <summary>
    /// Maps the action label text to 1 or 2; any other text returns 0, which Feast ignores.
    /// </summary>
    int case_type(string tx)
    {
        int re = 0;
        switch(tx)
        {
            case "马上开始":
                re = 1;
                break;
            case "点击查看":
                re = 2;
                break;
        }
        return re;
    }

    /// <summary>
    /// Type 1 requests the feast result, passing false as the extra argument; type 2 shows a fixed
    /// tip on the UI root through ShowTip, with 30f as its last argument.
    /// </summary>
    void Feast(int type)
    {
        switch(type)
        {
            case 1:
                {
                    Debug.Log(12);
                    _System.netWorld.SendQuestionScenceInfo("Dungeons.showFeastArmyResult",false);
                    break;
                }
            case 2:
                {
                    Transform tran = UISystemManager.uiManager.transform;
                    ShowTip tip = tran.GetComponent<ShowTip>();
                    string tips = "参与犒赏三军活动可获取大量军粮";
                    tip.InitTip(tips, tran, eShowTipType.one, 30f);
                }
                break;
        }
    }
}
