/*
 * Holds the signed-in player's main data and turns each server update of it into client state and
 * on-screen feedback. SetMainDate is the entry point: it snapshots the previous CMainData,
 * rebuilds it from the SFS object, refreshes the static flags and the shared vippower, and then
 * starts coroutines that show task-completion windows, resource gain tips and hero level-up tips.
 * Task-completion windows that arrive while a battle or another completion window is open are
 * parked in battle_task_fin and shown by a later SetTaskTip run. The class also formats money for
 * labels, decides where the world boss button leads and keeps the owned-hero dictionary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// A MonoBehaviour so it can run the tip coroutines. Instance fields belong to this component,
/// while the static flags below are shared by every instance and can be read from other classes.
/// </summary>
public class GameDate : MonoBehaviour
{
    /// <summary>
    /// Set by SetMainDate when the level rises on any update after the first, and cleared by
    /// SetTaskTip once the level-up window is loaded. It stays true while a battle UI blocks that
    /// step, so a later pass can still show the window.
    /// </summary>
    public bool level_up = false;

    public static bool isNewPlay = false; //是否是新手
    /// <summary>
    /// Static, so the guide-window cleanup for a non-newbie player runs once per process. On later
    /// updates SetMainDate goes on into the guide switch instead.
    /// </summary>
    private static bool pass_newb = false; //是否跳过新手
    public static bool isCaravanRewardCanReceive = false; //是否有表彰
    public static bool isPlaceCanGetSalary = false; //是否有俸禄
    public static bool isJoinLegion = false; //是否加入军团
    public static bool isOpenCC = false; //是否开始传承
    public static bool isOpenXX = false; //是否开始星宿
    public static int wingType = -1; //当前翅膀类型
    public static ISFSObject g_openedBuilding = null; //开启的新功能建筑信息
    public static int MoneygoType = 0; //0不开启

    private CMainData mainData = null;

    /// <summary>
    /// Keyed by hero id, and the methods below keep at most one hero per id.
    /// </summary>
    private Dictionary<int, CHero> haveheroList = new Dictionary<int, CHero>();
    /// <summary>
    /// Replaced as a whole by SetVip and only ever switched on, flag by flag, by
    /// SetCommomPrivilege. A flag therefore goes back to false only when a new VIP list rebuilds
    /// the object.
    /// </summary>
    public static VipPower vippower = new VipPower();

    //------------任务完成---------------------------------
    public ISFSArray battle_task_fin = new SFSArray();

    public Dictionary<int, CHero> GetRoleHaveHeroList()
    {
        return this.haveheroList;
    }
    /// <summary>
    /// Stores the caller's dictionary by reference, so later Add and Replace calls change that same
    /// dictionary.
    /// </summary>
    public void SetRoleHaveHeroList(Dictionary<int, CHero> _haveheroList)
    {
        this.haveheroList = _haveheroList;
    }
    /// <summary>
    /// Only overwrites an existing entry. A hero whose id is not yet present is ignored, not added.
    /// </summary>
    public void ReplaceRoleHaveHeroList(CHero _hero)
    {
        if (this.haveheroList.ContainsKey(_hero.id))
        {
            this.haveheroList[_hero.id] = _hero;
        }
    }
    /// <summary>
    /// Only adds new ids. For a duplicate id the first stored hero is kept and the new one is
    /// dropped.
    /// </summary>
    public void AddRoleHaveHeroList(CHero _hero)
    {
        if (!this.haveheroList.ContainsKey(_hero.id))
        {
            this.haveheroList.Add(_hero.id, _hero);
        }
    }

    public CMainData GetMainDate()
    {
        return this.mainData;
    }

    /// <summary>
    /// Builds a new VipPower from scratch, so any privilege missing from vipCount ends up false,
    /// then swaps it into the static vippower. Unrecognised keys set no flag but still count toward
    /// PowerCount, which is the raw array length. dontshow suppresses the Becomevip window;
    /// SetMainDate passes true on the first load so an existing VIP is not congratulated again.
    /// </summary>
    private void SetVip(string[] vipCount, bool dontshow = false)
    {
        VipPower _vip = new VipPower();
        int count = vipCount.Length;
        for (int i = 0; i < count; i++)
        {
            switch (vipCount[i])
            {
                case "chat_title"://世界聊天称号
                    _vip.chat_vip = true;
                    break;
                case "boss_hanging"://世界BOSS掛機
                    _vip.auto_boss = true;
                    break;
                case "login_treasure"://宝箱开启补充次数
                    _vip.vip_login = true;
                    break;
                case "xunbao_12"://额外寻宝次数
                    _vip.vip_xb12 = true;
                    break;
                case "xunbao_50"://一键寻宝10次
                    _vip.vip_xb50 = true;
                    break;
                case "onekey_water"://一键清理副本
                    _vip.onekey_water = true;
                    break;
                case "challenge_no_cooldownTime"://额外切磋次数
                    _vip.vip_pvp = true;
                    break;
                case "onekey_hero_dungeon"://武将副本可以直接挑战
                    _vip.onekey_challage = true;
                    break;
                case "force_reply"://强制谈判成功
                    _vip.vip_impress = true;
                    break;
                case "gold_make_hold"://额外自费筑城次数
                    _vip.gold_makehole = true;
                    break;
                case "onekey_make_hold"://可以一键筑城
                    _vip.onkey_makehole = true;
                    break;
                case "onekey_recruit_caravan"://商队刷新不消耗次数且不打架
                    _vip.onekey_caravan = true;
                    break;
                case "make_hold_rate_additional"://提升筑城成功率
                    _vip.dk_up = true;
                    break;
                case "onekey_compound_jade"://可以一键合成宝石
                    _vip.onekey_hc = true;
                    break;
                case "auto_offering_god"://可以招财进宝
                    _vip.auto_js = true;
                    break;
                case "offering_god_count"://增加额外招财次数
                    _vip.js_up = true;
                    break;
                case "advanced_xunbao"://寻宝传奇以上
                    _vip.vip_xb = true;
                    break;
                case "auto_challenge_boss"://一键挑战世界BOSS
                    _vip.vip_boss = true;
                    break;
                case "chat_color"://聊天加粗
                    _vip.chat_color = true;
                    break;
                case "campTeamWar_team_front"://清徐之乱直接前三之名
                    _vip.vip_qxzl = true;
                    break;
                case "legionWar_first_attack"://军团战可以抢先进攻
                    _vip.jtz_vip = true;
                    break;
                case "onekey_perfect_fengmo"://可以一键完美封魔
                    _vip.onekey_fm = true;
                    break;

            }
        }
        _vip.PowerCount = count;
        vippower = _vip;
        if (!dontshow)
        {
            UISystemManager.uiManager.GetLoadWondows("vip/Becomevip");
        }
    }
    /// <summary>
    /// Uses the same key table as SetVip but writes straight into the current vippower. It only
    /// sets flags, never clears them, and leaves PowerCount alone. It has to run after any SetVip
    /// call in the same update, because SetVip would discard flags set earlier. dontshow is not
    /// read.
    /// </summary>
    private void SetCommomPrivilege(string[] vipCount, bool dontshow = false)
    {
        int count = vipCount.Length;
        for (int i = 0; i < count; i++)
        {
            switch (vipCount[i])
            {
                case "chat_title"://世界聊天称号
                    vippower.chat_vip = true;
                    break;
                case "boss_hanging"://世界BOSS掛機
                    vippower.auto_boss = true;
                    break;
                case "login_treasure"://宝箱开启补充次数
                    vippower.vip_login = true;
                    break;
                case "xunbao_12"://额外寻宝次数
                    vippower.vip_xb12 = true;
                    break;
                case "xunbao_50"://一键寻宝10次
                    vippower.vip_xb50 = true;
                    break;
                case "onekey_water"://一键清理副本
                    vippower.onekey_water = true;
                    break;
                case "challenge_no_cooldownTime"://额外切磋次数
                    vippower.vip_pvp = true;
                    break;
                case "onekey_hero_dungeon"://武将副本可以直接挑战
                    vippower.onekey_challage = true;
                    break;
                case "force_reply"://强制谈判成功
                    vippower.vip_impress = true;
                    break;
                case "gold_make_hold"://额外自费筑城次数
                    vippower.gold_makehole = true;
                    break;
                case "onekey_make_hold"://可以一键筑城
                    vippower.onkey_makehole = true;
                    break;
                case "onekey_recruit_caravan"://商队刷新不消耗次数且不打架
                    vippower.onekey_caravan = true;
                    break;
                case "make_hold_rate_additional"://提升筑城成功率
                    vippower.dk_up = true;
                    break;
                case "onekey_compound_jade"://可以一键合成宝石
                    vippower.onekey_hc = true;
                    break;
                case "auto_offering_god"://可以招财进宝
                    vippower.auto_js = true;
                    break;
                case "offering_god_count"://增加额外招财次数
                    vippower.js_up = true;
                    break;
                case "advanced_xunbao"://寻宝传奇以上
                    vippower.vip_xb = true;
                    break;
                case "auto_challenge_boss"://一键挑战世界BOSS
                    vippower.vip_boss = true;
                    break;
                case "chat_color"://聊天加粗
                    vippower.chat_color = true;
                    break;
                case "campTeamWar_team_front"://清徐之乱直接前三之名
                    vippower.vip_qxzl = true;
                    break;
                case "legionWar_first_attack"://军团战可以抢先进攻
                    vippower.jtz_vip = true;
                    break;
                case "onekey_perfect_fengmo"://可以一键完美封魔
                    vippower.onekey_fm = true;
                    break;

            }
        }
    }

    /// <summary>
    /// 开启星宿
    /// </summary>
    private void OpenXingXiu()
    {
        // The PlayerPrefs key is the role name plus a suffix, so the banner appears once per role
        // on this device. The key is written only after the banner has been created.
        if (PlayerPrefs.HasKey(_System.gamedate.GetMainDate().userRoleName + "XingXiu"))
        {
            return;
        }
        // Without Main_UI the method exits before writing the key, so a later update tries again.
        if (UISystemManager.uiManager.transform.FindChild("Main_UI") == null)
        {
            return;
        }
        Transform tran = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", "", UISystemManager.uiManager.mainInfo.transform);
        string str = "白虎、玄武、朱雀、青龙4大星宿，奖励[ff2222]强力PK属性[-]，还有拉风[ff2222]星宿之翼[-]帅气登场！";
        tran.GetComponent<NewBuildingTitle>().SetInfo(str, "GD_XX");
        // Each banner is pushed 10 units further forward per NewBuildingTitle._num so they stack;
        // e.g. with _num 2 the z is -520.
        tran.localPosition = new Vector3(0, 0, -500 - (NewBuildingTitle._num) * 10);
        PlayerPrefs.SetInt(_System.gamedate.GetMainDate().userRoleName + "XingXiu", 1);
    }

    /// <summary>
    /// 开启传承
    /// </summary>
    private void OpenCC()
    {
        // Same once-per-role guard and Main_UI retry as OpenXingXiu, keyed with the OpenCC suffix.
        if (PlayerPrefs.HasKey(GetMainDate().userRoleName + "OpenCC"))
        {
            return;
        }
        if (UISystemManager.uiManager.transform.FindChild("Main_UI") == null)
        {
            return;
        }
        Transform tran = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", "", UISystemManager.uiManager.mainInfo.transform);
        string str = "[00aeef]传承[-]\n传承就是把1个武将全部的[ff2222]经验和属性转移[-]给另一个武将！";
        tran.GetComponent<NewBuildingTitle>().SetInfo(str, "DJT_CC");
        tran.localPosition = new Vector3(0, 0, -500 - (NewBuildingTitle._num) * 10);
        PlayerPrefs.SetInt(GetMainDate().userRoleName + "OpenCC", 1);
    }

    /// <summary>
    /// Always returns true. After the first login the old level, currencies, experience and VIP
    /// level are read from the previous mainData. On the first call they stay 0 and vip stays -1,
    /// which the VIP step treats as "no earlier data". Because GetMainDate is read here, mainData
    /// must already exist whenever firsttime_in is false.
    /// </summary>
    public bool SetMainDate(ISFSObject _updataInfo)
    {
        long gold = 0;
        long assets = 0;
        long reputation = 0;
        long jianghun = 0;

        int level = 0;
        int curExperience = 0;
        int vip = -1;
        if (UIManager.firsttime_in == false)
        {
            level = GetMainDate().level;
            gold = GetMainDate().gold;
            assets = GetMainDate().assets;
            reputation = GetMainDate().reputation;
            jianghun = GetMainDate().jianghun;
            curExperience = GetMainDate().curExperience;
            vip = GetMainDate().vipLevel;

        }
        // A fresh object replaces the old one, so any field not read below goes back to its
        // default.
        mainData = new CMainData();
        mainData.maxExperience = _updataInfo.GetInt("maxExperience");
        mainData.assets = _updataInfo.GetLong("assets");
        mainData.userId = _updataInfo.GetInt("userId");
        mainData.gender = _updataInfo.GetInt("gender");
        mainData.gold = _updataInfo.GetLong("gold");
        isCaravanRewardCanReceive = _updataInfo.GetBool("isCaravanRewardCanReceive");
        isPlaceCanGetSalary = _updataInfo.GetBool("isPlaceCanGetSalary");
        // A legionId of 0 means the player is in no legion.
        isJoinLegion = (_updataInfo.GetInt("legionId") == 0) ? false : true;
        mainData.jianghun = _updataInfo.GetLong("jianghun");
        mainData.reputation = _updataInfo.GetInt("reputation");
        mainData.contryId = _updataInfo.GetInt("contryId");
        mainData.legionId = _updataInfo.GetInt("regionId");
        mainData.userAccount = _updataInfo.GetUtfString("userAccount");
        mainData.userRoleName = _updataInfo.GetUtfString("userRoleName");
        mainData.userRoleId = _updataInfo.GetInt("userRoleId");
        mainData.newbirdtaskid = _updataInfo.GetUtfString("newBirdTaskId");
        mainData.level = _updataInfo.GetInt("level");
        MoneygoType = _updataInfo.GetInt("dungeonRewardActivitiesType");
        int _vip = _updataInfo.GetInt("vipLevel");
        if (_updataInfo.ContainsKey("clientWingType"))
        {
            if (wingType != _updataInfo.GetInt("clientWingType"))
            {
                wingType = _updataInfo.GetInt("clientWingType");
            }
        }
        //开启传承
        if (isOpenCC != true)
        {
            // Once the flag is true it is never read from the server again, and OpenCC runs on
            // every update. OpenCC's own guards limit the banner to one showing and let it retry
            // until Main_UI exists.
            isOpenCC = _updataInfo.GetBool("isOpenCC");
            if (isOpenCC)
            {
                OpenCC();
            }
        }
        else
        {
            OpenCC();
        }
        //开启星宿
        if (isOpenXX != true)
        {
            // The constellation feature follows the same pattern, using isOpenConstellation and
            // OpenXingXiu.
            isOpenXX = _updataInfo.GetBool("isOpenConstellation");
            if (isOpenXX)
            {
                OpenXingXiu();
            }
        }
        else
        {
            OpenXingXiu();
        }
        // If the VIP level has not changed since a previous update, vippower is kept as it is.
        // Otherwise, on the first load or a level change, the privilege list rebuilds it; e.g. vip
        // 3 to 4 rebuilds it and shows the Becomevip window, while the first load (vip -1)
        // rebuilds silently. When vipPrivilege is absent, vipLevel keeps its default from the new
        // CMainData.
        if (vip != -1 && vip == _vip)
        {
            mainData.vipLevel = _vip;
        }
        else
        {
            if (_updataInfo.ContainsKey("vipPrivilege"))
            {
                ISFSArray vipCount = _updataInfo.GetSFSArray("vipPrivilege");
                int count = vipCount.Count;

                string[] vips = new string[count];
                for (int i = 0; i < count; i++)
                {
                    vips[i] = vipCount.GetUtfString(i);
                }
                mainData.vipLevel = _vip;
                if (vip == -1)
                {
                    SetVip(vips, true);
                }
                else
                {
                    SetVip(vips);
                }
            }
        }
        // Common privileges are applied after the VIP set, so they survive a rebuild by SetVip in
        // the same update.
        if (_updataInfo.ContainsKey("commonPrivilege"))
        {
            ISFSArray vipCount = _updataInfo.GetSFSArray("commonPrivilege");
            int count = vipCount.Count;

            string[] vips = new string[count];
            for (int i = 0; i < count; i++)
            {
                vips[i] = vipCount.GetUtfString(i);
            }
            SetCommomPrivilege(vips);
        }
        // All entries are joined with newlines into a single warning tip; e.g. entries A and B
        // show as A, a line break, then B.
        if (_updataInfo.ContainsKey("finishTaskActiviteTipsList"))
        {
            ISFSArray list = _updataInfo.GetSFSArray("finishTaskActiviteTipsList");
            int count = list.Count;
            string str = string.Empty;
            for (int i = 0; i < count; i++)
            {
                if (i > 0)
                {

                    str += "\n";
                }
                str += list.GetUtfString(i);
            }
            UISystemManager.uiManager.Load_Tx_Warming(str);
        }
        // Only raises the flag. SetTaskTip shows the window later, and only when no task tips are
        // pending.
        if (mainData.level > level && !UIManager.firsttime_in)
        {
            level_up = true;
        }
        mainData.curExperience = _updataInfo.GetInt("curExperience");

        mainData.occupationId = _updataInfo.GetInt("occupationId");
        // avataId arrives as a string and is parsed. A non-numeric value makes Convert.ToInt32
        // throw FormatException, which stops the rest of this update.
        mainData.avataId = System.Convert.ToInt32(_updataInfo.GetUtfString("avataId"));
        mainData.userOwnTaskNum = _updataInfo.GetInt("userOwnTaskNum");
        ISFSArray task_finish = _updataInfo.GetSFSArray("finishTaskTipsList");
        // Gains against the snapshot; e.g. old gold 100 and new gold 250 give a tip of 150. On the
        // first load the snapshot is 0, so the deltas equal the full totals.
        gold = mainData.gold - gold;
        assets = mainData.assets - assets;
        reputation = mainData.reputation - reputation;
        jianghun = mainData.jianghun - jianghun;
        curExperience = mainData.curExperience - curExperience;


        StartCoroutine(SetTaskTip(task_finish, gold, assets, reputation, jianghun, curExperience));
        ISFSObject worldBoss_re = _updataInfo.GetSFSObject("worldBoss");
        mainData.worldBossState = worldBoss_re.GetInt("worldBossState");
        mainData.worldBossInUserRoleId = worldBoss_re.GetInt("worldBossInUserRoleId");
        mainData.worldBossInUserId = worldBoss_re.GetInt("worldBossInUserId");

        //武将升级提示
        ISFSArray upgrade = _updataInfo.GetSFSArray("heroUpgradeTips");
        hero_levelup(upgrade);

        //分离新手信息

        ISFSObject newData_re = _updataInfo.GetSFSObject("newbidGuideData");
        mainData.isNewBird = newData_re.GetBool("isNewbie");
        mainData.newbieGuideStrongStageId = newData_re.GetInt("newbieGuideStrongStageId");
        mainData.newbieGuideWeakStageId = newData_re.GetInt("newbieGuideWeakStageId");
        mainData.newbieGuideType = newData_re.GetInt("newbieGuideType");
        isNewPlay = mainData.isNewBird;
        ISFSObject openBuilding_re = newData_re.GetSFSObject("openBuilding");
        g_openedBuilding = newData_re;

        // Resets the hero challenge state once, on the first update after Duplicate.first_set is
        // raised.
        if (Duplicate.first_set)
        {
            Duplicate.first_set = false;
            Duplicate.hero_challenge_state = false;
        }

        //生成NPC
        if (ScenceManager.Building != null)
        {
            // Buildings are only opened when the scene building manager exists. Otherwise
            // openBuilding is not applied on this update.
            ScenceManager.Building.SetOpenBuild(openBuilding_re, mainData.isNewBird);
        }

        // On the first update showing the player is not a newbie, any guide windows are destroyed,
        // both guide flags are cleared, and the method returns before the guide switch. pass_newb
        // stops this from repeating.
        if (mainData.isNewBird == false && pass_newb == false)
        {
            Transform child2 = UISystemManager.uiManager.transform.FindChild("GuideDES");
            if (child2 != null)
            {
                Destroy(child2.gameObject);
            }
            child2 = UISystemManager.uiManager.transform.FindChild("StrongGuide");
            if (child2 != null)
            {
                Destroy(child2.gameObject);
            }
            child2 = UISystemManager.uiManager.transform.FindChild("WeakGuide");
            if (child2 != null)
            {
                Destroy(child2.gameObject);
            }
            pass_newb = true;
            StrongGuidanceManager.isStrongGuide = false;
            WeakGuide.isWeakGuide = false;
            return true;
        }
        // Type 1 loads the GuideDES chooser or the StrongGuide window, and type 2 loads the
        // WeakGuide window. Any other value loads nothing.
        switch (mainData.newbieGuideType)
        {
            case 1://调出武将选择
                // A contryId of 0 means no country has been chosen yet, so GuideDES is loaded if
                // it is not already open. Once a country is set, StrongGuide loads only after
                // GuideDES is gone, and the strong stage id is passed on with every update.
                if (mainData.contryId == 0 && StrongGuidanceManager.isStrongGuide == false)
                {

                    Transform panret = UISystemManager.uiManager.transform;

                    Transform child = panret.FindChild("GuideDES");
                    if (child == null)
                    {
                        StartCoroutine(BeginnersguideManager.LoadGuide(panret.gameObject, "GuideDES"));
                    }
                }
                if (mainData.contryId != 0 && StrongGuidanceManager.isStrongGuide == false)
                {
                    if (UISystemManager.uiManager.transform.FindChild("GuideDES") == null)
                    {
                        StartCoroutine(BeginnersguideManager.LoadGuide(UISystemManager.uiManager.transform.gameObject, "StrongGuide"));
                        StrongGuidanceManager.isStrongGuide = true;
                    }
                    StrongGuidanceManager.newbieGuideStrongStageId = mainData.newbieGuideStrongStageId;
                }
                break;
            case 2:
                // WeakGuide is loaded only once and only when no strong guide is running, but its
                // step is updated on every type-2 update.
                if (WeakGuide.isWeakGuide == false && StrongGuidanceManager.isStrongGuide == false)
                {
                    StartCoroutine(BeginnersguideManager.LoadGuide(UISystemManager.uiManager.transform.gameObject, "WeakGuide"));
                    WeakGuide.isWeakGuide = true;
                }
                WeakGuide.Setsteps(mainData.newbieGuideWeakStageId);
                break;
        }
        return true;
    }
    /// <summary>
    /// Shows one tip per positive amount, in the order gold, assets, reputation, jianghun,
    /// experience. Each step zeroes the amount it showed and starts itself again. Nothing waits in
    /// between, so all the tips are issued together. Zero or negative gains show nothing; e.g. (50,
    /// 0, -5, 0, 20) gives the gold tip and then the experience tip.
    /// </summary>
    IEnumerator set_money(long gold, long assets, long reputation, long jianghun, int curexp)
    {
        if (gold > 0)
        {
            UISystemManager.uiManager.Load_Tx_Warming("获得元宝x" + gold);

            StartCoroutine(set_money(0, assets, reputation, jianghun, curexp));
            yield break;
        }
        if (assets > 0)
        {
            UISystemManager.uiManager.Load_Tx_Warming("获得银两x" + assets);

            StartCoroutine(set_money(gold, 0, reputation, jianghun, curexp));
            yield break;
        }

        if (reputation > 0)
        {
            UISystemManager.uiManager.Load_Tx_Warming("获得声望x" + reputation);

            StartCoroutine(set_money(gold, assets, 0, jianghun, curexp));
            yield break;
        }

        if (jianghun > 0)
        {
            UISystemManager.uiManager.Load_Tx_Warming("获得将魂x" + jianghun);

            StartCoroutine(set_money(gold, assets, reputation, 0, curexp));
            yield break;
        }

        if (curexp > 0)
        {
            UISystemManager.uiManager.Load_Tx_Warming("获得经验x" + curexp);

            yield break;
        }
    }
    /// <summary>
    /// Runs a tip pass with no new tasks and no gains. It either shows queued tasks after a second,
    /// shows a pending level-up window, or clears firsttime_in.
    /// </summary>
    public void SetTaskTip()
    {
        StartCoroutine(SetTaskTip(new SFSArray(), 0, 0, 0, 0, 0));
    }
    /// <summary>
    /// If nothing is new and nothing is queued, the pass only handles the level-up and gain tips,
    /// and it returns early while BattlerUI is open so level_up stays set. Otherwise it waits one
    /// second and shows queued tasks if no battle UI was open at the start. It then shows each new
    /// task, but the first one that finds a battle or completion window open is queued and the
    /// coroutine ends.
    /// </summary>
    public IEnumerator SetTaskTip(ISFSArray list, long gold, long assets, long reputation, long jianghun, int curexp)
    {
        #region 任务完成奖励
        int count = battle_task_fin.Count;
        Transform bat_ui = UISystemManager.uiManager.transform.FindChild("BattlerUI");
        // firsttime_in is cleared only in this branch, so the first update's gains, which equal
        // the full totals, are never shown as tips.
        if (list.Count == 0 && count == 0)
        {
            if (bat_ui)
            {
                yield break;
            }

            if (level_up)
            {
                UISystemManager.uiManager.load_level_up();
                level_up = false;
            }

            if (!UIManager.firsttime_in)
            {
                StartCoroutine(set_money(gold, assets, reputation, jianghun, curexp));
            }
            else
            {
                UIManager.firsttime_in = false;
            }
            yield break;
        }
        yield return new WaitForSeconds(1f);

        count = battle_task_fin.Count;
        if (count > 0 && bat_ui == null)
        {
            for (int i = 0; i < count; i++)
            {
                ISFSObject task_re = battle_task_fin.GetSFSObject(i);
                load_misson_complate(task_re, i);
            }
            // The queue is replaced only after every entry in it has been shown.
            battle_task_fin = new SFSArray();
        }
        for (int i = 0; i < list.Count; i++)
        {
            ISFSObject task_re = list.GetSFSObject(i);
            if (UISystemManager.uiManager.transform.FindChild("BattlerUI") || UISystemManager.uiManager.transform.FindChild("mission_complate"))
            {
                battle_task_fin.AddSFSObject(task_re);
                yield break;
            }
            else
            {
                load_misson_complate(task_re, i);
            }
        }
        #endregion
    }


    /// <summary>
    /// Instantiates one completion window under the UI root, using the path in
    /// uiManager.mission_complate. Its z is the prefab's z minus the z of any window still named
    /// mission_complate, plus 10 × i; e.g. prefab z 0, no such window open and i 2 give z 20. The
    /// new window is found again by name and renamed with i appended, so later lookups for
    /// mission_complate skip it.
    /// </summary>
    public void load_misson_complate(ISFSObject task_re, int i)
    {
        #region 增加一次任务完成提示窗口
        Transform tran = UISystemManager.uiManager.transform.FindChild("mission_complate");
        float _z = 0;
        if (tran != null)
        {
            _z = tran.localPosition.z;
        }
        GameObject tran_mission = Resources.Load(UISystemManager.uiManager.mission_complate) as GameObject;
        GameObject tran_mission_target = Instantiate(tran_mission) as GameObject;
        tran_mission_target.name = tran_mission.name;
        tran_mission_target.transform.parent = UISystemManager.uiManager.transform;

        tran_mission_target.transform.localPosition = new Vector3(tran_mission.transform.localPosition.x, tran_mission.transform.localPosition.y, tran_mission.transform.localPosition.z - _z);
        tran_mission_target.transform.localScale = Vector3.one;
        tran_mission_target.name = tran_mission.name;
        tran_mission = null;

        Transform _tran = UISystemManager.uiManager.transform.FindChild("mission_complate");
        _tran.name = _tran.name + i.ToString();
        Vector3 _v3 = _tran.localPosition;
        _v3.z += 10 * (i);
        _tran.localPosition = _v3;

        mission_complate_manager controll = _tran.GetComponent<mission_complate_manager>();
        controll.set_info(task_re);
        #endregion
    }


    //把数据转换为千位分割格式
    public void SetMoney(UILabel tex, long money)
    {
        // Above 9,999,999 only whole millions are shown, with the 百万 suffix and the rest dropped;
        // e.g. 12,345,678 shows 12百万. From one million up, three groups are shown, e.g. 1,234,567;
        // from 1,000 up, two groups, e.g. 12,345. Below 1,000, and for negative values, the plain
        // number is used.
        if (money > 9999999)
        {
            tex.text = (money / 1000000).ToString() + "百万";
        }

        else if (money > 999999)
        {
            long count = money % 1000000 / 1000;
            long count2 = money % 1000;
            tex.text = (money / 1000000).ToString() + "," + o_change(count) + "," + o_change(count2);
        }

        else if (money > 999)
        {

            tex.text = (money / 1000).ToString() + "," + o_change(money);
        }
        else
            tex.text = money.ToString();

    }

    /// <summary>
    /// Pads the last three digits to a width of three; e.g. 5 gives 005, 45 gives 045 and 0 gives
    /// 000. It takes the value modulo 1000 itself, so the whole amount can be passed in.
    /// </summary>
    private string o_change(long money)
    {
        long count2 = money % 1000;
        string str = string.Empty;
        if (count2 == 0)
        {
            str = "000";
        }
        else if (count2 < 10)
        {
            str = "00" + count2.ToString();
        }
        else if (count2 < 100)
        {
            str = "0" + count2.ToString();
        }
        else
        {
            str = count2.ToString();
        }
        return str;
    }

    /// <summary>
    /// True only when the world boss is at this player's own user and role and its state is not 2.
    /// Returns false before main data arrives or while userId is -1.
    /// </summary>
    public bool isShowBoss()
    {
        if (mainData == null || mainData.userId == -1)
            return false;
        if (mainData.userId != mainData.worldBossInUserId || mainData.userRoleId != mainData.worldBossInUserRoleId || mainData.worldBossState == 2)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same test, but against a given user and role id instead of the player's own.
    /// </summary>
    public bool isShowBoss(int userID, int userRoleID)
    {
        if (mainData == null || mainData.userId == -1)
            return false;
        if (userID != mainData.worldBossInUserId || userRoleID != mainData.worldBossInUserRoleId || mainData.worldBossState == 2)
        {
            return false;
        }
        return true;
    }

    public bool isBossStart()
    {
        if (mainData.worldBossState == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Routes the boss button. When the state is not 1 it asks the server for the boss state. When
    /// the boss is at the player's own home it refreshes main data. Otherwise it visits the friend
    /// hosting the boss, using the stored ids. mainData must already be set.
    /// </summary>
    public void ClickBossBtn_Go()
    {
        if (isBossStart() == false)
        {
            _System.netWorld.SendQuestionScenceInfo("WorldBoss.getWorldBossState", false);
        }
        else
        {
            if (isShowBoss())
            {
                _System.netWorld.SendQuestionScenceInfo("User.mainData", false);
            }
            else
            {
                ISFSObject _sendinfo = new SFSObject();
                _sendinfo.PutInt("friendRoleId", mainData.worldBossInUserRoleId);
                _sendinfo.PutInt("friendUserId", mainData.worldBossInUserId);
                _System.netWorld.Sendqestion("Friend.visitFriend", _sendinfo, true);
            }
        }


    }

    //武将升级
    private void hero_levelup(ISFSArray result)
    {
        // A null or empty list shows nothing. Otherwise each entry is copied into a string array,
        // and set_lp shows them one by one.
        if (result == null)
        {
            return;
        }
        int count = result.Count;
        if (count == 0)
        {
            return;
        }
        string[] des = new string[count];

        for (int i = 0; i < count; i++)
        {
            des[i] = result.GetUtfString(i);
        }
        StartCoroutine(set_lp(des));
    }

    /// <summary>
    /// Shows the first tip in blue, waits 0.5 s, then calls itself on the remaining tips; e.g.
    /// three tips appear at 0, 0.5 and 1.0 s. Each step copies the rest of the array.
    /// </summary>
    private IEnumerator set_lp(string[] des)
    {
        int count = des.Length;
        if (count == 0)
        {
            yield break;
        }
        Debug.Log(des[0]);
        UISystemManager.uiManager.Load_Tx_Warming("[00aeef]" + des[0]);

        if (count == 1)
        {
            yield break;
        }
        else
        {
            string[] new_des = new string[count - 1];
            for (int i = 0; i < (count - 1); i++)
            {
                new_des[i] = des[i + 1];
            }
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(set_lp(new_des));
        }
    }
}
