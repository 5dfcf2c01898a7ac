/*
 * Turns server replies into client UI updates, for opening activities, rankings, the camp team
 * war, hero quests, legion and world bosses, and hero recruitment and training. Each Set_
 * dispatcher takes a command name and an ISFSObject payload, switches on the name, and passes the
 * payload to a helper or straight to a panel component found under UISystemManager.uiManager's
 * transform. Screen switches usually call DeleteObJ, load a prefab with GetLoadUI, find the new
 * child by name, store it in manager.deleTran and then hand it the payload. Battle replies set
 * uiManager.jump_ui before starting the SetBattle coroutine. Hero, item and stat payloads are
 * parsed into CHero and CitemInfo objects by GetHeroDate, getb_item and get_eqment_info.
 */
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

/***
 * 对服务端消息处理的接受
 * 
 * 
 * **/
public partial class NetWorld : MonoBehaviour  {
    //活动相关
    private void Set_OpenActivity(string msg, ISFSObject result)
    {
        // The three Info commands fill their panel only when it is already open under the UI root;
        // if it is closed the reply is dropped with a plain return, which has the same effect as
        // break because nothing follows the switch.
        switch (msg)
        {
            case "ActivityOpen.getActivityOpenRechargeInfo":
                if (UISystemManager.uiManager.transform.FindChild("Recharge_present") == null)
                {
                    return;
                }
                Recharge_presentManager rmanager = UISystemManager.uiManager.transform.FindChild("Recharge_present").GetComponent<Recharge_presentManager>();
                rmanager.Set_Present(result);
                break;
            case "ActivityOpen.getActivityOpenRechargeReward":
                // Recharge rewards are shown through a coroutine that waits one second before
                // showing its tips; level rewards use Upgrade_activity, which shows them at once.
                StartCoroutine(Open_activity(result));
                break;
            case "ActivityOpen.getActivityOpenRecruitHeroInfo":
                if (UISystemManager.uiManager.transform.FindChild("General_present") == null)
                {
                    return;
                }
                General_presentManager gmanager = UISystemManager.uiManager.transform.FindChild("General_present").GetComponent<General_presentManager>();
                gmanager.SetInfo(result);
                break;
            case "ActivityOpen.getActivityOpenRecruitHeroReward":
                // Success shows the tips text with style 1 and failure with style 2; the CD-key
                // reward below uses the same pattern.
                bool b_tishi_3 = result.GetBool("isSuccess");
                string str_tishi_3 = result.GetUtfString("tips");
                if (b_tishi_3)
                {
                    UISystemManager.uiManager.Load_Tx_Warming(str_tishi_3, 1);
                }
                else
                {
                    UISystemManager.uiManager.Load_Tx_Warming(str_tishi_3, 2);
                }
                break;
            case "ActivityOpen.getActivityOpenUpgradeLevelInfo":
                if (UISystemManager.uiManager.transform.FindChild("Upgrade_present") == null)
                {
                    return;
                }
                Upgrade_presentManager upmanager = UISystemManager.uiManager.transform.FindChild("Upgrade_present").GetComponent<Upgrade_presentManager>();
                upmanager.Set_Present(result);
                break;
            case "ActivityOpen.getActivityOpenUpgradeLevelReward":
                StartCoroutine(Upgrade_activity(result));
                break;
            case "ActivityOpen.getActivityOpenCdKeyReward":
                bool b_tishi_4 = result.GetBool("isSuccess");
                string str_tishi_4 = result.GetUtfString("tips");
                if (b_tishi_4)
                {
                    UISystemManager.uiManager.Load_Tx_Warming(str_tishi_4, 1);
                }
                else
                {
                    UISystemManager.uiManager.Load_Tx_Warming(str_tishi_4, 2);
                }
                break;
            case "ActivityOpen.checkFirstRecharge":
                bool isFirst= result.GetBool("isFirst");
                // If this is the first recharge and the chosen amount is not 1000, the first-pay
                // tips are opened in place of the payment; in every other case PayManager.Pay is
                // called with the stored amount.
                if (isFirst &&PayManager.g_chooseRmb!=1000)
                {
                    UIManager.OpenFirstPayTips();
                }
                else
                {
                    PayManager.Pay(PayManager.g_chooseRmb);
                }
                break;


        }

    }

    //通用效果器的数据
    private void Set_Common_Rank(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Ranking.getRanking":
                // Only Ranking.getRanking is handled; it passes the payload to the shared rank
                // panel held on uiManager, so that panel must already exist.
                UISystemManager.uiManager.Common_rank.Get_list(result);
                break;
        }
    }


    //企鹅远征的数据拉取
    private void Set_CampTeamWar(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "CampTeamWar.getCampTeamWarInfo":
                Set_UI(result);
                break;
            case "CampTeamWar.applyCampTeamWarEnroll":
                Set_Join(result);
                break;
            // A stage-two flower reply reuses Set_UI below, so the whole camp war screen is chosen
            // again from the fresh stage and state.
            case "CampTeamWar.updateMyCampTeamWarUserRoleData":
                Set_Update_atrbility(result);
                break;
            case "CampTeamWar.getCampTeamWarFightingData":
                ISFSObject battlemsg = result.GetSFSObject("battlemsg");
                // A battle is started only when the battlemsg object has at least one key; an
                // empty one leaves the current screen as it is.
                if (battlemsg.Size() > 0)
                {
                    // jump_ui is set before SetBattle starts so the value is already in place
                    // while the battle coroutine runs.
                    UISystemManager.uiManager.jump_ui = "qxzl";
                    StartCoroutine(SetBattle(result));
                }
                break;
            case "CampTeamWar.supportCampTeamWarStageOnePlayer":
                bool isSuccess=result.GetBool("isSuccess");
                // On success the stage-one result refreshes QXZL_Audition_Over, which must already
                // be open; on failure the reply has no visible effect.
                if (isSuccess)
                {
                    ISFSObject temstageOneResult = result.GetSFSObject("stageOneResult");
                    UISystemManager.uiManager.transform.FindChild("QXZL_Audition_Over").GetComponent<QXZL_Audition_Over>().Set_ui(temstageOneResult);
                }
                
                break;
            case "CampTeamWar.giveFlowerCampTeamWarStageTwo":
                Set_UI(result);
                break;
        }
    }

    /// <summary>
    /// Chooses one of four camp war screens from isIn, the stage index and the state. A player who
    /// is not in gets the join screen. For stage 1, state 0 means join, states 1 to 3 the stage-one
    /// battle and state 4 the stage-one result; for stage 2, state 0 means the stage-one result, 1
    /// to 3 the final and 4 the join screen. For example isIn true, stage 2, state 2 gives
    /// "juezhan_open". Any other stage or state leaves name empty, so no screen changes.
    /// </summary>
    private void Set_UI(ISFSObject result)
    {
        int index = result.GetInt("campTeamWarNowStage");
        int state = result.GetInt("campTeamWarState");
        UIManager manager=UISystemManager.uiManager;
        string name=string.Empty;
        bool isin = result.GetBool("isIn");
        //报名阶段
        //海选阶段
        //决战开始
        //海选结束
        if (isin)
        {
            if (index == 1)
            {
                switch (state)
                {
                    case 0:
                        name="haixuan_join";
                        break;

                    case 1:
                    case 2:
                    case 3:
                        name="haixuan_open";
                        break;

                    case 4:
                        name="haixuan_end";
                        break;
                }
            }
            else if (index == 2)
            {
                switch (state)
                {
                    case 0:
                        name="haixuan_end";
                        break;

                    case 1:
                    case 2:
                    case 3:
                        name="juezhan_open";
                        break;

                    case 4:
                        name="haixuan_join";
                        break;
                }

            }
        }
        else
        {
            name="haixuan_join";
        }
        // The battle, result and final screens are loaded only when their panel is not already a
        // child of the UI root, so a repeat reply refreshes the open panel in place; the join
        // screen is always deleted and loaded again.
        switch (name)
        {
            case "haixuan_join":
                manager.DeleteObJ();
                UIManager.isClickScreen = false;
                manager.GetLoadUI(manager.transform, "QXZL_Join", false);
                ISFSObject intro = result.GetSFSObject("intro");
                Transform haixuan_join = manager.transform.FindChild("QXZL_Join");
                // deleTran is pointed at the panel just found, after DeleteObJ and loading have
                // run.
                manager.deleTran = haixuan_join;
                haixuan_join.GetComponent<QXZL_Join>().Set_info(intro);
                break;
            case "haixuan_open":
                ISFSObject stageOneBattle = result.GetSFSObject("stageOneBattle");
                if (manager.transform.FindChild("QXZL_Audition") == null)
                {
                    manager.DeleteObJ();
                    UIManager.isClickScreen = false;
                    // The scene camera is turned off with SetScenceCamera(false, false) only when
                    // a QXZL panel is newly loaded from the "QXZL" folder, not when an open one is
                    // refreshed.
                    _System.Instance.SetScenceCamera(false, false);
                    manager.GetLoadUI("QXZL", manager.transform, "QXZL_Audition", false);
                }
                Transform haixuan_open = manager.transform.FindChild("QXZL_Audition");
                manager.deleTran = haixuan_open;
                haixuan_open.GetComponent<QXZL_Audition>().Set_ui(stageOneBattle);
                break;
            case "haixuan_end":
                ISFSObject stageOneResult = result.GetSFSObject("stageOneResult");
                if (manager.transform.FindChild("QXZL_Audition_Over") == null)
                {
                    manager.DeleteObJ();
                    UIManager.isClickScreen = false;
                    _System.Instance.SetScenceCamera(false, false);
                    manager.GetLoadUI("QXZL", manager.transform, "QXZL_Audition_Over", false);
                }
                Transform haixuan_Over = manager.transform.FindChild("QXZL_Audition_Over");
                manager.deleTran = haixuan_Over;
                haixuan_Over.GetComponent<QXZL_Audition_Over>().Set_ui(stageOneResult);
                break;
            case "juezhan_open":
                ISFSObject stageTwoBattle = result.GetSFSObject("stageTwoBattle");
                if (manager.transform.FindChild("QXZL_Final") == null)
                {
                    manager.DeleteObJ();
                    UIManager.isClickScreen = false;
                    _System.Instance.SetScenceCamera(false, false);
                    manager.GetLoadUI("QXZL", manager.transform, "QXZL_Final", false);
                }
                Transform juezhan = manager.transform.FindChild("QXZL_Final");
                manager.deleTran = juezhan;
                juezhan.GetComponent<QXZL_Final>().Set_ui(stageTwoBattle);
                break;
 
        }
    }
    //设置报名结果
    private void Set_Join(ISFSObject result)
    {
        // Expects QXZL_Join to be open; after its button is changed with Change_btn(true) the
        // server tips are shown with style 1.
        UISystemManager.uiManager.transform.FindChild("QXZL_Join").GetComponent<QXZL_Join>().Change_btn(true);
        string tip = result.GetUtfString("tips");
        UISystemManager.uiManager.Load_Tx_Warming(tip, 1);
    }
    //设置属性结果返回
    private void Set_Update_atrbility(ISFSObject result)
    {
        string tip = result.GetUtfString("tips");
        UISystemManager.uiManager.Load_Tx_Warming(tip, 1);
    }


    //英雄任务的数据拉取
    private void Set_HeroQuest(string msg, ISFSObject result)
    {
        switch (msg)
        {
            // Main data, buff and reward replies all carry a state field, so they share one
            // handler that picks the screen from it.
            case "HeroQuest.getMainData":
            case "HeroQuest.getBuff":
            case "HeroQuest.getReward":
                Set_HeroMainUI(result);
                break;
            case "HeroQuest.startNewChallenge":
                Set_hero_challengestage(result);
                break;
            case "HeroQuest.challenge":
                Set_hero_battle(result);
                break;
            case "HeroQuest.getRanking":
                set_hero_rank(result);
                break;
            case "HeroQuest.challengeWithoutFightRecord":
                Set_OutBattle(result);
                break;
        }
    }

    /// <summary>
    /// State 1 builds Hero_Challenge only if it is not already open, then stops the switch loading
    /// screen; an already open panel is not refreshed. States 2, 3 and 4 go to the stage, reward
    /// and buff helpers, and other states change no screen.
    /// </summary>
    private void Set_HeroMainUI(ISFSObject result)
    {
        int state=result.GetInt("state");
        UIManager manager = UISystemManager.uiManager;
        switch (state)
        {
            case 1:
                if (manager.transform.FindChild("Hero_Challenge") == null)
                {
                    manager.jump_ui = "hero_challenge";
                    manager.DeleteObJ();
                    manager.GetLoadUI(manager.transform, "Hero_Challenge",false);
                    Transform t_challenge = manager.transform.FindChild("Hero_Challenge");
                    manager.deleTran = t_challenge;
                    t_challenge.GetComponent<Hero_Challenge>().Set_ui(result);
                    UISwitchLoading.StopLoading();
                }
                break;
            case 2:
                Set_hero_challengestage(result);
                break;
            case 3:
                Set_herochallenge_reward(result);
                break;
            case 4:
                Set_herochallenge_buff(result);
                break;
        }
        // Runs after every state, so the final-reward window opens whenever the static haveresult
        // flag is set, which Set_hero_battle and Set_OutBattle do on a lost challenge.
        if (Hero_Challenge_FinalReward.haveresult)
        {
           UISystemManager.uiManager.GetLoadWondows("Hero_Challenge/Hero_Challenge_FinalReward");
        }
    }
    /// <summary>
    /// Loads Hero_ChallengeStage only when it is missing, but calls Set_ui on it every time, so a
    /// later reply refreshes an open stage panel.
    /// </summary>
    private void Set_hero_challengestage(ISFSObject result)
    {
        UIManager manager = UISystemManager.uiManager;
        Transform t_challengestage = manager.transform.FindChild("Hero_ChallengeStage");
        if (t_challengestage == null)
        {
            manager.DeleteObJ();
            manager.jump_ui = "hero_challenge";
            manager.GetLoadUI("Hero_Challenge", manager.transform, "Hero_ChallengeStage", true);
            t_challengestage = manager.transform.FindChild("Hero_ChallengeStage");
            manager.deleTran = t_challengestage;
        }
        t_challengestage.GetComponent<Hero_ChallengeStage>().Set_ui(result);
    }
    private void Set_hero_battle(ISFSObject result)
    {
        // On a lost fight the failure data is kept in static fields on Hero_Challenge_FinalReward
        // so it survives the battle scene and can be shown afterwards by Set_HeroMainUI.
        bool ispass = result.GetBool("battleResult");
        if (!ispass)
        {
            Hero_Challenge_FinalReward.result =result.GetSFSObject("failData");
            Hero_Challenge_FinalReward.haveresult = true;
        }
        ISFSObject battlemsg = result.GetSFSObject("battlemsg");
        
        // An empty battlemsg object starts no battle, though a loss is still recorded above.
        if (battlemsg.Size() > 0)
        {
            StartCoroutine(SetBattle(result));
        }
    }
    /// <summary>
    /// Handles a challenge settled without a battle record: a win shows the star reward from
    /// s_getStar, a loss stores the failure data and opens the final-reward window at once. Either
    /// way the nested s_nextMainData is passed to Set_HeroMainUI, which picks the next screen from
    /// its state.
    /// </summary>
    private void Set_OutBattle(ISFSObject result)
    {
        bool ispass = result.GetBool("battleResult");
        if (ispass)
        {
            int reward = result.GetInt("s_getStar");
            UISystemManager.uiManager.Load_Tx_Warming("挑战成功 获得" + reward + "将星",1);
        }
        else
        {
            Hero_Challenge_FinalReward.result = result.GetSFSObject("failData");
            Hero_Challenge_FinalReward.haveresult = true;
            UISystemManager.uiManager.GetLoadWondows("Hero_Challenge/Hero_Challenge_FinalReward");
            UISystemManager.uiManager.Load_Tx_Warming("挑战失败",2);
        }
        ISFSObject nextMainData=result.GetSFSObject("s_nextMainData");
        Set_HeroMainUI(nextMainData);
    }
    /// <summary>
    /// Unlike the stage helper, the reward panel is filled only when it is freshly loaded; if
    /// Hero_ChallengeReward is already open the payload is ignored.
    /// </summary>
    private void Set_herochallenge_reward(ISFSObject result)
    {
        UIManager manager = UISystemManager.uiManager;
        Transform t_challengestage = manager.transform.FindChild("Hero_ChallengeReward");
        if (t_challengestage == null)
        {
            manager.DeleteObJ();
            manager.jump_ui = "hero_challenge";
            manager.GetLoadUI("Hero_Challenge", manager.transform, "Hero_ChallengeReward", true);
            Transform t_reward = manager.transform.FindChild("Hero_ChallengeReward");
            manager.deleTran = t_reward;
            t_reward.GetComponent<Hero_ChallengeReward>().Set_ui(result);
        }
    }
    /// <summary>
    /// Same rule as the reward helper: Hero_ChallengeBuff receives data only on the call that
    /// creates it.
    /// </summary>
    private void Set_herochallenge_buff(ISFSObject result)
    {
        UIManager manager = UISystemManager.uiManager;
        Transform t_challengestage = manager.transform.FindChild("Hero_ChallengeBuff");
        if (t_challengestage == null)
        {
            manager.DeleteObJ();
            manager.jump_ui = "hero_challenge";
            manager.GetLoadUI("Hero_Challenge", manager.transform, "Hero_ChallengeBuff", true);
            Transform t_buff = manager.transform.FindChild("Hero_ChallengeBuff");
            manager.deleTran = t_buff;
            t_buff.GetComponent<Hero_ChallengeBuff>().Set_ui(result);
        }
    }
    /// <summary>
    /// Expects Hero_ChallengeRank to be open already; nothing here loads it.
    /// </summary>
    private void set_hero_rank(ISFSObject result)
    {
        UIManager manager = UISystemManager.uiManager;
        Transform t_rank = manager.transform.FindChild("Hero_ChallengeRank");
        t_rank.GetComponent<Hero_ChallengeRank>().Set_ui(result);
    }

    IEnumerator /* 礼包领取*/ Open_activity(ISFSObject result)
    {
        // The array and its count are read before the one-second wait, and each reward tip is then
        // shown with style 1 in array order.
        ISFSArray list=result.GetSFSArray("rewardToolTips");
        int count = list.Count;
        yield return new WaitForSeconds(1);
        for (int i = 0; i < count; i++)
        {
           string tx= list.GetUtfString(i);
           UISystemManager.uiManager.Load_Tx_Warming(tx, 1);
        }
       
    }

    /// <summary>
    /// Shows every tip right away; yield break only lets the method run as an iterator, so the
    /// coroutine ends in the frame it starts.
    /// </summary>
    IEnumerator /* 等级奖励信息*/ Upgrade_activity(ISFSObject result)
    {
        ISFSArray list = result.GetSFSArray("rewardToolTips");
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            string tx = list.GetUtfString(i);
            UISystemManager.uiManager.Load_Tx_Warming(tx, 1);
        }
        yield break;
    }

    //军团副本数据拉取
    private void SetLegionBoss(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "LegionBoss.getLegionBossInfo":
                UISystemManager.uiManager.armyBossInfo.SetgetLegionBossInfo(result);
                break;
            case "LegionBoss.callLegionBossInfo":
                UISystemManager.uiManager.armyBosscall.SetcallLegionBossInfo(result);
                break;
            case "LegionBoss.getLegionBossState":
                // The boss state picks the next request: states 0, 1 and 3 ask for call info,
                // state 2 asks for boss info, and any other value sends nothing. g_bNotCloseOnce
                // is set to 2 before each request is sent.
                int num_state = result.GetInt("legionBossState");
                switch (num_state)
                {
                    case 0:
                    case 1:
                    case 3:
                        UISwitchLoading.g_bNotCloseOnce = 2;
                        SendQuestionScenceInfo("LegionBoss.callLegionBossInfo", true);
                        break;
                    case 2:
                        UISwitchLoading.g_bNotCloseOnce = 2;
                        SendQuestionScenceInfo("LegionBoss.getLegionBossInfo", true);
                        break;
                }
                break;
            case "LegionBoss.callLegionBoss":
                UISystemManager.uiManager.armyBosscall.SetcallLegionBoss(result);
                break;
            case "LegionBoss.useMyLegionBossAdditional":
                UISystemManager.uiManager.armyBossInfo.SetuseMyLegionBossAdditional(result);
                break;
            case "LegionBoss.challageLegionBoss":
                // jump_ui and the static isClickBossBattle flag are both reset before the battle
                // coroutine starts.
                UISystemManager.uiManager.jump_ui = "challageLegion";
                ScenceManager.isClickBossBattle = false;
                StartCoroutine(SetBattle(result));
                break;
            case "LegionBoss.supplyLegionBossContribution":
                UISystemManager.uiManager.armyBosscall.SetsupplyLegionBossContribution(result);
                break;
            case "LegionBoss.accelerateLegionBossChallageCooldownTime":
                UISystemManager.uiManager.armyBossInfo.SetaccelerateLegionBossChallageCooldownTime(result);
                break;
            case "LegionBoss.autoChallageLegionBoss":
                auto_legionboss(result);
                break;
        }
    }

    //世界boss数据拉取
    private void SetchallageWorldBoss(ISFSObject result)
    {
        // The world boss fight sets its own jump_ui value and then reuses the shared SetBattle
        // coroutine.
        UISystemManager.uiManager.jump_ui = "challageWorld";
        StartCoroutine(SetBattle(result));
    }
    
    //自动挑战
    private void auto_boss(ISFSObject result)
    {
        // A non-empty errorTips is shown with style 2, but the method keeps going, so the
        // auto-challenge flag below is still applied.
        string error = result.GetUtfString("errorTips");
        if (error != string.Empty)
        {
            UISystemManager.uiManager.Load_Tx_Warming(error, 2);
        }
        bool isinfo = result.GetBool("isAutoChallage");
        // When auto challenge is off, the static world boss lock is cleared and nothing else
        // changes; when it is on, the lock is set and auto_boss receives the cooldown time left
        // with the "world" tag.
        if (!isinfo)
        {
            UIManager.worldboss_lock = false;
            return;
        }
        UIManager.worldboss_lock = true;
        int time= result.GetInt("challageCooldownLeaveTime");
        Debug.Log(time);
        UISystemManager.uiManager.auto_boss(true, time,"world");
        // The main info values are updated only while a Main_UI child exists under the UI root.
        if(UISystemManager.uiManager.transform.FindChild("Main_UI"))
        {
            UISystemManager.uiManager.mainInfo.update_value();
        }
    }

    /// <summary>
    /// Same flow as auto_boss, but it drives legiondboss_lock and passes the "legion" tag; it is
    /// reached from the LegionBoss.autoChallageLegionBoss reply.
    /// </summary>
    private void auto_legionboss(ISFSObject result)
    {
        string error = result.GetUtfString("errorTips");
        if (error != string.Empty)
        {
            UISystemManager.uiManager.Load_Tx_Warming(error, 2);
        }
        bool isinfo = result.GetBool("isAutoChallage");
        Debug.Log(isinfo);
        if (!isinfo)
        {
            UIManager.legiondboss_lock = false;
            return;
        }
        UIManager.legiondboss_lock = true;
        int time = result.GetInt("challageCooldownLeaveTime");
        Debug.Log(time);
        UISystemManager.uiManager.auto_boss(true, time,"legion");
        if (UISystemManager.uiManager.transform.FindChild("Main_UI"))
        {
            UISystemManager.uiManager.mainInfo.update_value();
        }
    }
    

    


   
    private void MainDateInfo(ISFSObject _updataInfo)
    {
    }
    /** 
    *-----------------------------public 响应代码块
    * **/
    //错误的消息
    public void SeverMessage(string _message)
    {
        // ClickTip.tipType is set to TipType.tip before InitTip, so the tip opens with that type,
        // and the ShowTip component sits on the UI root itself rather than on a child.
        Transform t_UIRoot = UISystemManager.uiManager.transform;
        ShowTip manager = t_UIRoot.GetComponent<ShowTip>(); ;
        ClickTip.tipType = TipType.tip;
        manager.InitTip(_message, t_UIRoot, eShowTipType.one);
    }

    //招募英雄
    private void SetHero(ISFSObject _result)
    {
        Transform t_UIRoot = UISystemManager.uiManager.transform;
        UISystemManager.uiManager.djtUI.resetmoney();
        // The money display is reset first. The recruited hero is then parsed, and its quality
        // picks a colour name: quality 3 reads colName[2], so qualities start at 1.
        ISFSObject item = _result.GetSFSObject("recruitHeroResult");
        CHero hero = GetHeroDate(item);
        string[] colName = _System.Instance.GetComponent<PublicElement>().GetCol();
        string colour = colName[hero.quality - 1];
        // Get_Hero is loaded before its info label is looked up; the FindChild chain relies on
        // that order.
        UISystemManager.uiManager.GetLoadWondows("DJT/Get_Hero");
        t_UIRoot.FindChild("Get_Hero").FindChild("info").GetComponent<UILabel>().text = "成功招募" + colour + hero.name;
        // The recruited hero is taken out of the choice list so it cannot be offered again.
        UISystemManager.uiManager.djtUI.RemoveChooseHero(hero);

    }


    //可招募英雄列表
    private void SetHeroList(ISFSObject _result)
    {
        ISFSArray Array = _result.GetSFSArray("getRecruitHeroListResult");
        int count = Array.Count;

        //刷新的次数
        int freecount = _result.GetInt("freeCount");
        // The free refresh count is stored on the DJT manager before the new choice list is handed
        // over.
        UISystemManager.uiManager.djtUI.free_cost = freecount;

        Dictionary<int, CHero> HeroDic = new Dictionary<int, CHero>();
        for (int i = 0; i < count; i++)
        {
            ISFSObject date = Array.GetSFSObject(i);
            CHero his = GetHeroDate(date);
            // A repeated heroId keeps the first entry and skips the rest, so the list cannot throw
            // on duplicates.
            if (!HeroDic.ContainsKey(his.id))
            {
                HeroDic.Add(his.id, his);
            }
        }
        UISystemManager.uiManager.djtUI.SetChooseDate(HeroDic);
    }


    //修炼台的数据
    private void SethaveHeroList(ISFSObject _result)
    {
        ISFSArray Array = _result.GetSFSArray("heroList");
        int count = Array.Count;
        Dictionary<int, CHero> HeroDic = new Dictionary<int, CHero>();
        Dictionary<int, heroequip> equip_list = new Dictionary<int, heroequip>();
        // The equipment map is built from the same payload and set on the DJT manager before the
        // hero list, so panels updated afterwards can see both.
        equip_list = set_hero_equip_list(_result);
        UISystemManager.uiManager.djtUI.set_equip_list(equip_list);
        for (int i = 0; i < count; i++)
        {
            ISFSObject date = Array.GetSFSObject(i);
            CHero his = GetHeroDate(date);
            // Here a repeated heroId makes Dictionary.Add throw, unlike SetHeroList, which keeps
            // the first.
            HeroDic.Add(his.id, his);
        }
        UISystemManager.uiManager.djtUI.SetLianHunDate(HeroDic);
        // LianHun_UI is refreshed first if it is open, and the method then returns; PeiYang_UI is
        // refreshed only when LianHun_UI is absent.
        Transform t_lianhun = UISystemManager.uiManager.djtUI.transform.FindChild("LianHun_UI");
        if (t_lianhun != null)
        {
            t_lianhun.GetComponent<LianHun>().UpdateRoleDate(true);
            return;
        }
        t_lianhun = UISystemManager.uiManager.djtUI.transform.FindChild("PeiYang_UI");
        if (t_lianhun != null)
        {
            t_lianhun.GetComponent<PeiYang>().UpdateRoleDate(true);

        }
        
    }


    /// <summary>
    /// Returns the non-zero "number" value if there is one, otherwise the non-zero "percent" value,
    /// otherwise 0. For example number 0 and percent 0.15 give 0.15; if both are non-zero, number
    /// wins. A null object also gives 0.
    /// </summary>
    private double getnum_percent(ISFSObject o)
    {
        if (o == null)
        {
            return 0.0f;
        }
        if (o.GetDouble("number") != 0)
        {
            return o.GetDouble("number");
        }
        if (o.GetDouble("percent") != 0)
        {
            return o.GetDouble("percent");
        }

        return 0.0f;
    }


    /** //获取道具详情
   * 
   * */
    public CitemInfo getb_item(ISFSObject o)
    {
        // Builds an item from its basic fields and effect stats. If "fengmoLevel" is present, a
        // second CitemInfo holds the fengmo stats. Items whose type is not 2 return early; type 2
        // items also read strengthen level and holes.
        CitemInfo item = new CitemInfo();
        item.toolIndexName = o.GetUtfString("toolIndexName");
        item.myToolId = o.GetInt("myToolId");
        item.name = o.GetUtfString("name");
        item.count = o.GetInt("count");
        item.quality = o.GetInt("quality");
        item.subtype = o.GetInt("subType");
        item.type = o.GetInt("type");
        item.tooDesc = o.GetUtfString("tooDesc");
        ISFSObject effect = o.GetSFSObject("effectValues");
        get_eqment_info(item, effect);
        if (o.ContainsKey("fengmoLevel"))
        {
            item.fengmoLevel = o.GetInt("fengmoLevel");
            item.fengmoValues = new CitemInfo();
            ISFSObject fengmoValues = o.GetSFSObject("fengmoValues");
            get_eqment_info(item.fengmoValues, fengmoValues);
        }
        if (item.type != 2)
        {
            return item;
        }
        item.strengthenLevel = o.GetInt("strengthenLevel");
        // Holes are keyed "0", "1" and so on inside the holes object, and each one is parsed by
        // calling getb_item again. For example holeCount 3 with only "0" and "2" present gives
        // holes[1] as null. A holeCount of 0 leaves holes unset.
        if (o.GetSFSObject("holes").GetInt("holeCount") > 0)
        {
            ISFSObject holes = o.GetSFSObject("holes");
            item.holeCount = holes.GetInt("holeCount");
            item.holes = new CitemInfo[item.holeCount];
            for (int i = 0; i < item.holeCount; i++)
            {
                item.holes[i] = new CitemInfo();
                if (holes.GetSFSObject(i.ToString()) != null)
                {
                    item.holes[i] = getb_item(holes.GetSFSObject(i.ToString()));
                }
                else
                {
                    item.holes[i] = null;
                }
            }

        }

        return item;
    }


   /// <summary>
   /// Fills the fifteen stats on the given item from the matching entries in effect, each through
   /// getnum_percent, so a missing (null) entry becomes 0.
   /// </summary>
   public void get_eqment_info(CitemInfo item,ISFSObject effect)
   {
       item.life = getnum_percent(effect.GetSFSObject("hitPoint"));
       item.attack = getnum_percent(effect.GetSFSObject("attack"));
       item.defense = getnum_percent(effect.GetSFSObject("defense"));
       item.power = getnum_percent(effect.GetSFSObject("power"));
       item.command = getnum_percent(effect.GetSFSObject("command"));
       item.intelligence = getnum_percent(effect.GetSFSObject("intelligence"));
       item.hitrate = getnum_percent(effect.GetSFSObject("hitRate"));
       item.critrate = getnum_percent(effect.GetSFSObject("critRate"));
       item.dodgerate = getnum_percent(effect.GetSFSObject("dodgeRate"));
       item.fight = getnum_percent(effect.GetSFSObject("fight"));
       item.fight_speed = getnum_percent(effect.GetSFSObject("fight_speed"));
       item.hurtadd = getnum_percent(effect.GetSFSObject("hurtAdd"));
       item.hurtavoidance = getnum_percent(effect.GetSFSObject("hurtAvoidance"));
       item.resist = getnum_percent(effect.GetSFSObject("resist"));
       item.critHurt = getnum_percent(effect.GetSFSObject("critHurt"));
   }


   //从服务端获取英雄列表
   private CHero Getb_herodate(ISFSObject o)
   {
       // Reads only name, head, heroId and quality; all other CHero fields keep their defaults.
       CHero item = new CHero()
        {
            name = o.GetUtfString("name"),
            head = o.GetUtfString("head"),
            id = o.GetInt("heroId"),
            quality = o.GetInt("quality")
        };
       return item;
   }

   //从服务端获取英雄信息数据
   private CHero GetHeroDate(ISFSObject o)
   {
       CHero hero = new CHero();
       hero.level = o.GetInt("level");
       hero.requireLevel = o.GetInt("requireLevel");
       hero.requireReputation = o.GetInt("requireReputation");
       hero.requireJianghun = o.GetLong("requireJianghun");
       hero.defaultLevel = o.GetInt("defaultLevel");
       hero.exp = o.GetInt("experience");
       hero.maxexp = o.GetInt("maxExperience");
       hero.hitPoint = o.GetInt("hitPoint");
       hero.attack = o.GetInt("attack");
       hero.defense = o.GetInt("defense");
       hero.power = o.GetInt("power");
       hero.command = o.GetInt("command");
       hero.intelligence = o.GetInt("intelligence");
       // Rates and fight values are read as floats, while base stats and their "_add" bonuses
       // below are ints, apart from fight_speed_add and the rate bonuses.
       hero.critrate = o.GetFloat("critRate");
       hero.hitrare = o.GetFloat("hitRate");
       hero.miss = o.GetFloat("dodgeRate");
       hero.mana = o.GetFloat("fight");
       hero.fight_speed = o.GetFloat("fight_speed");
       //加成
       hero.add_hitPoint = o.GetInt("hitPoint_add");
       hero.add_attack = o.GetInt("attack_add");
       hero.add_defense = o.GetInt("defense_add");
       hero.add_power = o.GetInt("power_add");
       hero.add_command = o.GetInt("command_add");
       hero.add_fight_speed = o.GetFloat("fight_speed_add");
       hero.add_intelligence = o.GetInt("intelligence_add");
       hero.add_critrate = o.GetFloat("critRate_add");
       hero.add_hitrare = o.GetFloat("hitRate_add");
       hero.add_miss = o.GetFloat("dodgeRate_add");
       hero.add_mana = o.GetFloat("fight_add");

       hero.speed = o.GetInt("firstAttack");
       hero.name = o.GetUtfString("name");
       hero.des = o.GetUtfString("desc");
       hero.id = o.GetInt("heroId");
       hero.skill = o.GetInt("skill");
       hero.inWar = o.GetBool("inWar");
       hero.weaponType = o.GetInt("weaponType");
       hero._type = o.GetInt("type");
       hero.quality = o.GetInt("quality");
       hero.head = o.GetUtfString("head");
       hero.fosterPinJie = o.GetInt("fosterPinJie");
       hero.maxCommand = o.GetInt("maxCommand");
       hero.maxPower = o.GetInt("maxPower");
       hero.maxIntelligence = o.GetInt("maxIntelligence");
       // The change values are read only when some key contains "changeValues" and that nested
       // object has at least one key; otherwise changCommand, changPower and changIntelligence
       // keep their defaults.
       for (int i = 0; i < o.GetKeys().Length; i++)
       {
           if (o.GetKeys()[i].Contains("changeValues"))
           {
               ISFSObject chanageValue = o.GetSFSObject("changeValues");
               string[] keys = chanageValue.GetKeys();
               if(keys.Length>0)
               {

                   hero.changCommand = chanageValue.GetInt("command");
                   hero.changPower = chanageValue.GetInt("power");
                   hero.changIntelligence = chanageValue.GetInt("intelligence");
               }
           }
       }
       return hero;
   }
   private void SetHeroLianHun(ISFSObject _result)
   {
       // The training result carries changeValues for power, command and intelligence; they go to
       // SetChangValue in that order, followed by the hero id, after the free count is stored and
       // passed to set_lianhun_free_times.
       ISFSObject item = _result.GetSFSObject("lianHunResult");
       ISFSObject changValue = item.GetSFSObject("changeValues");
       int freecount = _result.GetInt("freeCount");
       UISystemManager.uiManager.djtUI.free_cost = freecount;

       UISystemManager.uiManager.djtUI.set_lianhun_free_times(freecount);
       UISystemManager.uiManager.djtUI.SetChangValue(
           changValue.GetInt("power"),
           changValue.GetInt("command"),
           changValue.GetInt("intelligence"),
           item.GetInt("heroId")
           );
       // The money display is reset last, after the change values are in place.
       UISystemManager.uiManager.djtUI.resetmoney();
   }

   private void SetHeroLiHunTiHuan(ISFSObject _result)
   {
       ISFSObject item = _result.GetSFSObject("conFirmLianHunResult");
       // A reply without conFirmLianHunResult changes nothing; otherwise the hero is parsed again
       // in full and replaces the stored one.
       if (item == null)
       {
           return;
       }

       CHero hero = GetHeroDate(item);
       UISystemManager.uiManager.djtUI.ReplaceRoleDate_LianHun(hero);


   }




   /// <summary>
   /// Copies the inherited level and six stats from changeValues into a chuanchengDate, looks up
   /// the receiving hero by heritageHeroId through GetGenHave, and passes both to the panel's
   /// SetafterDate.
   /// </summary>
   private void SetChuanchengDate(ISFSObject _result)
   {
       ISFSObject item = _result.GetSFSObject("heritageResult");

       ISFSObject changHero = item.GetSFSObject("changeValues");
       chuanchengDate date;
       date = new chuanchengDate();
       date.level = changHero.GetInt("level");
       date.command = changHero.GetInt("command");
       date.defense = changHero.GetInt("defense");
       date.hitPoint = changHero.GetInt("hitPoint");
       date.intelligence = changHero.GetInt("intelligence");
       date.power = changHero.GetInt("power");
       date.attack = changHero.GetInt("attack");

       int id = item.GetInt("heritageHeroId");

       DJTManeger manager = UISystemManager.uiManager.djtUI;
       CHero his = manager.GetGenHave(id);
       // GetChildChuancheng returns the panel transform, which is expected to carry a
       // ChuanchengManager component.
       Transform t_chuanchengUI = manager.GetChildChuancheng();
       ChuanchengManager chuanch = t_chuanchengUI.GetComponent<ChuanchengManager>();
       chuanch.SetafterDate(his, date);

       int idbefore = item.GetInt("heritagedHeroId");
   }
}
