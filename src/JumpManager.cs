/*
 * Routes navigation requests, identified by a jump_type value, to game screens. Set_JumpUI starts
 * the loading overlay and, coming from battle, a battle-cleanup coroutine. It then either sends a
 * server command through _System.netWorld or builds the screen locally through
 * UISystemManager.uiManager. Local builds follow one order: delete the current UI, load the root
 * prefab under this transform, store it as deleTran, pick a tab with TabManager_h.set_first, then
 * load the sub-panel. The coroutine JumpToUI(string, string) does this after a yield, while
 * JumpToUI(jump_type) does it at once via LoadUI. CheckIfOpen gates jumps for new players against
 * the opened-building data in GameDate.g_openedBuilding.
 */
using UnityEngine;
using System.Collections;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class JumpManager : MonoBehaviour {
		
		UIManager m ; 
	
	void Start () {
        m = UISystemManager.uiManager;
	}

    /// <summary>
    /// Entry point that takes a plain int. The cast to jump_type never throws, so an int that
    /// matches no member still reaches uiManager.jump_to_ui unchanged.
    /// </summary>
    public  static void jump_to(int type) {
        jump_type type_ = (jump_type)type;
        UISystemManager.uiManager.jump_to_ui(type_);
    }
	
	/// <summary>
	/// Every type shows the loading overlay first. Types that no case below lists get only that
	/// overlay.
	/// </summary>
	public void Set_JumpUI(jump_type type,  jump_from from = jump_from.None) {
		UISwitchLoading.StartLoading();
		// The cleanup runs as a separate coroutine, so the jump below goes ahead in the same frame
		// without waiting for it.
		if (from == jump_from.Battle) {
			StartCoroutine("ClearBattleRoutine");
		}
		switch (type) {
		    // This case and most others here only send a command name. No local UI is loaded for
		    // them in this file.
		    case jump_type.GD_FL:

                _System.netWorld.SendQuestionScenceInfo("Palace.getPalacePage", false);
			break;
		case jump_type.GD_WJ:
			gd_wj();
			break;
		case jump_type.GD_BZ:
			gd_bz();
			break;
		case jump_type.GD_XX:
			gd_xx();
			break;
		case jump_type.SBF_QH:
			sbf_qh();
			break;
        case jump_type.YST_XQ:
            yst_xq();
            break;
        case jump_type.LT:
            _System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking", false);
            break;
        case jump_type.FB:
            _System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage", true);
            break;
        case jump_type.FB_GGZJ:
            _System.netWorld.SendQuestionScenceInfo("Dungeons.getHeroDungeonsPage", false);
            break;
        case jump_type.FB_YXSL:
            _System.netWorld.SendQuestionScenceInfo("HeroQuest.getMainData", false);
            break;
        case jump_type.ATV_WBOSS:
            _System.netWorld.SendQuestionScenceInfo("WorldBoss.getWorldBossActivityIntro", false);
            break;
        case jump_type.ATW_LBOSS:
            _System.netWorld.SendQuestionScenceInfo("LegionBoss.getLegionBossState", false);
            break;
        case jump_type.ATV_QXZL:
            _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
            break;
        case jump_type.ATV_SCYD:
            yz_scyd();
            break;
        // All three legion types send the same command.
        case jump_type.JT:
        case jump_type.JT_JS:
        case jump_type.JT_YQ:
            _System.netWorld.SendQuestionScenceInfo("Legion.isInLegion", false);
            break;
        case jump_type.ZCS:
            // Zeroes the visited-friend IDs held in ScenceManager before the lucky-tree request.
            // ChatToFriend reads these same fields.
            ScenceManager.accessfriendroleID = 0;
            ScenceManager.accessfrienduserID = 0;
            _System.netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeMainInfo", false);
            break;
        case jump_type.YZ:
            _System.netWorld.SendQuestionScenceInfo("Relay.showCaravan", false);
            break;
            
        // These six types build their screen locally through the synchronous JumpToUI(jump_type)
        // overload, with no wait before loading.
        case jump_type.SBF_FM:
        case jump_type.SBF_ZZ:
        case jump_type.DJT_LH:
        case jump_type.DJT_PY:
        case jump_type.DJT_CC:
        case jump_type.YZ_JD:
		    JumpToUI(type);
		    break;

		case jump_type.DJT_XJ:
		    _System.netWorld.SendQuestionScenceInfo("Hero.getRecruitHeroList", true);
		    break;
        case jump_type.TASK:
            to_task();
            break;
        case jump_type.MAIN:
        _System.netWorld.SendQuestionScenceInfo("User.mainData", true);
            break;
        case jump_type.VIP:
            to_vip();
            break;
        case jump_type.VipShop:
            to_vipshop();
            break;
        case jump_type.XB:
            to_xb();
            break;
        case jump_type.YST_DK:
                yst_dk();
			break;
		case jump_type.YST_HC:
				yst_hc();
			break;
		case jump_type.HYD://活跃度
            _System.netWorld.SendQuestionScenceInfo("Task.getActiviteTaskList", true);
			break;
		}
	}

    /// <summary>
    /// Waits on whatever StartLoading returns, then switches the music back to the main track.
    /// </summary>
    private IEnumerator ClearBattleRoutine()
    {
        yield return UISwitchLoading.StartLoading();

        _System.music_manager.Stop();
        _System.music_manager.Play(music_name.main);

        // Battle data is cleared only while the inbattle flag is set. Resetting the flag
        // afterwards stops a second call from clearing it again.
        if (BattlerUI.inbattle)
        {
            _System.battle.actionInfo.ClearAllBattleInfo();
            BattlerUI.inbattle = false;
        }
    }
	
	//武将
	private void gd_wj() {

        // StartCoroutine runs JumpToUI only up to its first yield, so the network request on the
        // next line goes out before the General_UI prefab is loaded.
        StartCoroutine(JumpToUI("Ground", "General_UI"));

        _System.netWorld.SendQuestionScenceInfo("Palace.getHeroPage", false);
	}
	//布阵
	private void gd_bz() {

        StartCoroutine(JumpToUI("Ground", "BuZhen_UI"));
        _System.netWorld.SendQuestionScenceInfo("Palace.getFormationPage", false);
	}
	//星宿
	private void gd_xx() {
        
        // No server request is sent here. The XingXiu_UI branch of JumpToUI stops the loading
        // overlay itself.
        StartCoroutine(JumpToUI("Ground", "XingXiu_UI"));
    }
	//强化
	private void sbf_qh() {
        StartCoroutine(JumpToUI("SBF", "QH_UI"));
        _System.netWorld.SendQuestionScenceInfo("Blacksmith.getHeroList", false);
	}


    //玉石镶嵌
	private void yst_xq() {
        _System.netWorld.SendQuestionScenceInfo("Jade.getHeroList", true);
	}

    //玉石开孔
	private void yst_dk() {
            // Sets the same g_bNotCloseOnce value that yst_hc and OptionBoxCommon.DeleteFriend use
            // before their loads.
            UISwitchLoading.g_bNotCloseOnce = 2;
        StartCoroutine(JumpToUI("YST", "DK_UI"));
	}

	private void yz_scyd() {
	    StartCoroutine(JumpToUI("YZ", "EasyEarn_UI"));
	}

    //玉石合成
	private void yst_hc() {
            UISwitchLoading.g_bNotCloseOnce = 2;
	    StartCoroutine(JumpToUI("YST", "HC_UI"));
	}

    private void to_task() {
        _System.netWorld.SendQuestionScenceInfo("Task.getTaskList", true);
    }

    private void to_vip()
    {
        _System.netWorld.SendQuestionScenceInfo("User.getUserVipPrivilegeInfo", true);
    }
    private void to_vipshop()
    {
        // Uses Sendqestion rather than SendQuestionScenceInfo because this command carries a
        // parameter object, here the first shop page.
        SFSObject data = new SFSObject();
        data.PutInt("page", 1);
        _System.netWorld.Sendqestion("VipShop.getShopItems", data, true);
    }

    private void to_xb() {
        _System.netWorld.SendQuestionScenceInfo("XunBao.showXunbao", true);
    }

    /// <summary>
    /// Example: gd_bz passes ("Ground", "BuZhen_UI"). After the yield this deletes the old UI,
    /// loads Ground and sets gd_tap_type to 2. It then calls set_first(2) and gdUI.DeleteObject(),
    /// and finally loads the BuZhen_UI sub-panel at the bottom.
    /// </summary>
    public IEnumerator JumpToUI(string _name , string sub_name) {

        yield return UISwitchLoading.StartLoading();
        // The old UI is removed before the new root is loaded under this transform.
        UISystemManager.uiManager.DeleteObJ();



        UISystemManager.uiManager.GetLoadUI(transform, _name, false);

        // FindChild looks only at direct children by name, so deleTran is null if GetLoadUI
        // created no child named _name.
        UISystemManager.uiManager.deleTran = transform.FindChild(_name);

        switch (_name) {
		case "Ground":
				// Stays 0 when sub_name matches none of the three Ground panels.
				int gd_tap_type = 0;
				switch (sub_name) {
				case "BuZhen_UI":
					gd_tap_type = 2;
					break;
				case "General_UI":
					gd_tap_type = 1;
					break;
			    case "XingXiu_UI":
                    // Of the Ground panels, only XingXiu stops the overlay here. gd_xx sends no
                    // request alongside its load.
                    UISwitchLoading.StopLoading();
				        gd_tap_type = 3;
						break;
			    }
				// A missing component compares as false, which leads to the log line instead of a
				// tab switch.
				if (UISystemManager.uiManager.gdUI.GetComponent<TabManager_h>() ) {
                        UISystemManager.uiManager.gdUI.GetComponent<TabManager_h>().set_first(gd_tap_type);
                    } else {
                        Debug.Log("找不到标签");
                    }
				UISystemManager.uiManager.gdUI.DeleteObject ();
				break;

                    //玉石镶嵌
				    case "YST":
                    if (sub_name == "XQ_UI")
                    {
					if (UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>()) {
                            UISystemManager.uiManager.ystUI.Click_XQ();
                            UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>().set_first(1);
                            // yield break ends the coroutine, so the final GetLoadUI is skipped. A
                            // sub-panel is loaded below only if this tab manager was missing.
                            yield break;
                    }
                    else
                    {
                        Debug.Log("找不到标签");
                    }
				}

                //玉石开孔
				     if  (sub_name == "DK_UI") { 
                    if (UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>()) {
                            UISystemManager.uiManager.ystUI.Click_DK();
                            UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>().set_first(0);
                            yield break;
                    }
				}
                    //玉石合成
				     if  (sub_name == "HC_UI") {
						// The hero list request goes out before the tab check, even when the tab
						// switch fails.
						_System.netWorld.SendQuestionScenceInfo("Jade.getHeroList", false);
                    if (UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>()) {
                            UISystemManager.uiManager.ystUI.Click_HC();
                            UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>().set_first(2);
                            yield break;
                    }
                    else
                    {
                        Debug.Log("找不到标签");
                    }
				}
                // Reached only when no YST branch ended the coroutine, meaning the tab manager was
                // missing or sub_name matched nothing.
                break;

                    //鸳钻
				    case "YZ":
				if (sub_name == "EasyEarn_UI")
                    {
                        UISystemManager.uiManager.yzUI.GetComponent<TabManager_h>().set_first(2);
				}
                break;

        }

        
       // Loads the named sub-panel inside the root child. Ground and YZ always reach this line,
       // and YST reaches it only through the fall-through above.
       UISystemManager.uiManager.GetLoadUI(_name,transform.FindChild(_name), sub_name, false);

    }


    /// <summary>
    /// A synchronous counterpart of the coroutine's first steps. It starts the overlay without
    /// waiting on it, then deletes, loads and records deleTran in the same frame.
    /// </summary>
    public void LoadUI(string uiName) {
		UISwitchLoading.StartLoading ();
		UISystemManager.uiManager.DeleteObJ ();
		UISystemManager.uiManager.GetLoadUI (transform, uiName, false);

        UISystemManager.uiManager.deleTran = transform.FindChild(uiName);
	}
	
	
	/// <summary>
	/// Each case loads the root, selects a tab index, loads a sub-panel and sends hero or
	/// blacksmith list requests. The DJT cases load the sub-panel before djtUI.DeleteObject(), and
	/// the SBF cases call sbfUI.DeleteObject() first. YZ_JD only selects tab 1.
	/// </summary>
	public void JumpToUI(jump_type type) {
		switch (type) {
		case jump_type.YZ_JD:
			LoadUI ("YZ");
            UISystemManager.uiManager.yzUI.GetComponent<TabManager_h>().set_first(1);
			break;
		case jump_type.DJT_LH:
			LoadUI ("DJT");
            UISystemManager.uiManager.djtUI.GetComponent<TabManager_h>().set_first(1);
            UISystemManager.uiManager.GetLoadUI("DJT", transform.FindChild("DJT"), "LianHun_UI", false);
			UISystemManager.uiManager.djtUI.DeleteObject();
            _System.netWorld.SendQuestionScenceInfo("Hero.getRecruitHeroList", false);
            _System.netWorld.SendQuestionScenceInfo("hero.getHeroList", false);
			break;
		case jump_type.DJT_PY:
			LoadUI ("DJT");
            UISystemManager.uiManager.djtUI.GetComponent<TabManager_h>().set_first(3);
            UISystemManager.uiManager.GetLoadUI("DJT", transform.FindChild("DJT"), "PeiYang_UI", false);
			UISystemManager.uiManager.djtUI.DeleteObject();
            _System.netWorld.SendQuestionScenceInfo("Hero.getRecruitHeroList", false);
            _System.netWorld.SendQuestionScenceInfo("hero.getHeroList", false);
			break;
		case jump_type.DJT_CC:
			LoadUI ("DJT");
            UISystemManager.uiManager.djtUI.GetComponent<TabManager_h>().set_first(2);
            UISystemManager.uiManager.GetLoadUI("DJT", transform.FindChild("DJT"), "Chuancheng_UI", false);
			UISystemManager.uiManager.djtUI.DeleteObject();
            _System.netWorld.SendQuestionScenceInfo("Hero.getRecruitHeroList", false);
            _System.netWorld.SendQuestionScenceInfo("hero.getHeroList", false);
			break;
		case jump_type.SBF_FM:
			LoadUI ("SBF");
            UISystemManager.uiManager.sbfUI.GetComponent<TabManager_h>().set_first(4);
			UISystemManager.uiManager.sbfUI.DeleteObject();
            UISystemManager.uiManager.GetLoadUI("SBF", transform.FindChild("SBF"), "FM_UI", false);
            _System.netWorld.SendQuestionScenceInfo("Blacksmith.getHeroList", false);
			break;
		case jump_type.SBF_ZZ:
			LoadUI ("SBF");
            UISystemManager.uiManager.sbfUI.GetComponent<TabManager_h>().set_first(1);
			UISystemManager.uiManager.sbfUI.DeleteObject();
            UISystemManager.uiManager.GetLoadUI("SBF", transform.FindChild("SBF"), "ZZ_UI", false);
            _System.netWorld.SendQuestionScenceInfo("Blacksmith.getHeroList", false);
			break;

            
		}
	}
	
	
	/// <summary>
	/// Searches two maps inside g_openedBuilding, "openBuilding" first and then
	/// "nowStageOpenBuilding". Each maps a root key to an array of strings. Example: ("blacksmith",
	/// "blacksmith_fengMo") is true if either map's blacksmith array holds that exact string. With
	/// no building data at all the result is true.
	/// </summary>
	private static bool CheckBuildingIfOpen (string root ,string sub) {
		if (GameDate.g_openedBuilding == null) {
			return true;
		}
		ISFSObject nowOpen = GameDate.g_openedBuilding.GetSFSObject("nowStageOpenBuilding");
		ISFSObject beginOpen = GameDate.g_openedBuilding.GetSFSObject("openBuilding");

		if (beginOpen != null) {
			if (beginOpen.ContainsKey(root)) {
				ISFSArray arr = beginOpen.GetSFSArray(root);
				if (arr != null) {
					// When sub is string.Empty, any array stored under root counts as open,
					// whatever it contains.
					if (sub == string.Empty) {
						return true;
					}
					for (int i = 0 ; i < arr.Size () ; i ++) {
						if (sub == arr.GetUtfString(i)) {
							return true;
						}
					}
				}
			}
		}
		if (nowOpen != null) {
			if (nowOpen.ContainsKey(root)) {
				ISFSArray arr = nowOpen.GetSFSArray(root);
				if (arr != null) {
					if (sub == string.Empty) {
						return true;
					}
					for (int i = 0 ; i < arr.Size () ; i ++) {
						if (sub == arr.GetUtfString(i)) {
							return true;
						}
					}
				}
			}
		}

		// Reached when neither map lists the root, or when sub is in neither array.
		return false ;
	}


	/// <summary>
	/// Players who are not new pass every check. For a new player, types without a case below, such
	/// as MAIN or VIP, return false.
	/// </summary>
	public static bool CheckIfOpen(jump_type type ) {
		if (!GameDate.isNewPlay) {
			return true ;
		}
		
		switch (type) {
		case jump_type.GD_BZ : 
			return JumpManager.CheckBuildingIfOpen("palace" , "palace_formation");
		case jump_type.SBF_QH : 
			return JumpManager.CheckBuildingIfOpen("blacksmith" , "blacksmith_main");
		case jump_type.SBF_FM : 
			return JumpManager.CheckBuildingIfOpen("blacksmith" , "blacksmith_fengMo");
		case jump_type.SBF_ZZ : 
			return JumpManager.CheckBuildingIfOpen("blacksmith" , "blacksmith_castMetal");
		case jump_type.DJT_PY : 
			return JumpManager.CheckBuildingIfOpen("hero" , "hero_foster");
		case jump_type.DJT_LH : 
			return JumpManager.CheckBuildingIfOpen("hero" , "hero_lianhun");
		case jump_type.YST_XQ : 
			return JumpManager.CheckBuildingIfOpen("jade" , string.Empty);
		case jump_type.YZ : 
			return JumpManager.CheckBuildingIfOpen("relay" , string.Empty);
		case jump_type.JT : 
		case jump_type.JT_JS : 
		case jump_type.JT_YQ : 
			return JumpManager.CheckBuildingIfOpen("legion" , string.Empty);
		case jump_type.ZCS : 
			return JumpManager.CheckBuildingIfOpen("luckyTree" , string.Empty);
		case jump_type.LT : 
			return JumpManager.CheckBuildingIfOpen("challenge" , string.Empty);
		case jump_type.FB: 
			return JumpManager.CheckBuildingIfOpen("dungeons" , string.Empty);
		case jump_type.FB_GGZJ: 
			return JumpManager.CheckBuildingIfOpen("heroDungeons" , string.Empty);
		case jump_type.FB_YXSL: 
			return JumpManager.CheckBuildingIfOpen("heroQuest" , string.Empty);

		}

		return false;
	}
}
