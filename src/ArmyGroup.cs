/*
 * Receives legion server replies as SmartFox ISFSObject payloads, parses them into plain data
 * objects, and hands them to one of two child panels: a NoArmyGroup panel when the player has no
 * legion, or a MyArmyGroup panel when they do. Both are found by the child names stored in
 * noArmyGroup and myArmyGroup. SetArmyGroup(bool) loads the matching panel and requests its first
 * data, so later replies find a panel to fill. The forwarding helpers log an error and return when
 * their panel is missing. Most result handlers stop unless "isSuccess" is true. The legion list is
 * kept twice, every entry in all_cg and the player's own country in cg.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using System;

public class ArmyGroup : MonoBehaviour
{
    /// <summary>
    /// Indexes used: 0 after an offering, 1 after a warlord call, 2 after a notice change, 3 after
    /// a leader transfer, so at least four entries are needed.
    /// </summary>
    [SerializeField]
    private string[] FloatingWord;//需要飘的字

    /// <summary>
    /// Replaced on each legion-list load and appended to after each successful application.
    /// </summary>
    public List<int> ApplyLegionId;//自已申请的名单

    /// <summary>
    /// Filled from "legionExitCooldownHour" in SetMyArmyGroupInfo.
    /// </summary>
    public int cooldown_time=0;//集体退军冷却时间

    /// <summary>
    /// Filled from "createRequireAssets" when the legion list loads.
    /// </summary>
    public long out_assets = 0;//创建需花费的钱

    /// <summary>
    /// Filled from "legionExitCooldownLeaveTime" when the legion list loads.
    /// </summary>
    public int my_cooldown_time;//自生退军冷却时间

    /// <summary>
    /// Rebuilt from "upgradeTips" on each my-legion info load.
    /// </summary>
    public List<string> Tips;//工会升级的增加属性

    /// <summary>
    /// Cached in Start; GetChild and every panel helper depend on it.
    /// </summary>
    private Transform onself;

    //相关UI的名字
    public string noArmyGroup;
    public string myArmyGroup;


    private static Dictionary<string, int> oo;

    /// <summary>
    /// Only legions whose country passes can_in_army; this is the list shown in the panel.
    /// </summary>
    public List<CgetLegionInfoList> cg = new List<CgetLegionInfoList>();//军团列表

    /// <summary>
    /// Every legion from the last list reply, unfiltered.
    /// </summary>
    public List<CgetLegionInfoList> all_cg = new List<CgetLegionInfoList>();

    /// <summary>
    /// Cleared and refilled on each apply-list reply, even when that reply has no list.
    /// </summary>
    public List<CgetMyLegionApplyList> list = new List<CgetMyLegionApplyList>();//我申请的军团


    /// <summary>
    /// 设置界面（是否有军团）
    /// </summary>
    public void SetArmyGroup(ISFSObject _result)
    {
        // Reads only "isInLegion" and loads the matching panel.
        SetArmyGroup(_result.GetBool("isInLegion"));
    }

    /// <summary>
    /// 获取 军团列表（加入的军团）
    /// </summary>
    /// <param name="_result"></param>
    public void SetgetLegionInfoList(ISFSObject _result)
    {
        // Both lists are emptied first so repeated loads do not duplicate entries.
        cg.Clear();
        all_cg.Clear();

        // Replaced rather than cleared, so the id list is rebuilt from scratch.
        ApplyLegionId = new List<int>();
        out_assets = _result.GetLong("createRequireAssets");

        my_cooldown_time = _result.GetInt("legionExitCooldownLeaveTime");

        ISFSArray apply = _result.GetSFSArray("userApplyLegionId");//已经申请过的公会
        // Without a "userApplyLegionId" array the method stops here, leaving cg and all_cg empty
        // and the panel not updated.
        if (apply == null)
            return;

        for (int j = 0; j < apply.Count; j++)
        {
            ApplyLegionId.Add(apply.GetInt(j));
        }

        ISFSArray arr = _result.GetSFSArray("list");

        // Each element is cast to SFSObject as it is read.
        foreach (SFSObject a in arr)
        {

            CgetLegionInfoList b = new CgetLegionInfoList();
            b.rankId = a.GetInt("rankId");
            b.legionId = a.GetInt("legionId");
            b.legionName = a.GetUtfString("legionName");
            b.legionLevel = a.GetInt("legionLevel");
            b.ownMemberCount = a.GetInt("ownMemberCount");
            b.maxMemberCount = a.GetInt("maxMemberCount");
            b.contryName = a.GetUtfString("contryName");
            b.leaderUserRoleName = a.GetUtfString("leaderUserRoleName");

            all_cg.Add(b);

            // Keeps only legions of the player's own country for display.
            if (can_in_army(b.contryName))
            {
                cg.Add(b);
            }

        }
        // Only the filtered list reaches the panel; all_cg is kept here only.
        SetArmyGroupList(cg);
    }

    /// <summary>
    /// 申请加入军团 返回结果
    /// </summary>
    /// <param name="_result"></param>
    public void SetsendLegionApply(ISFSObject _result)
    {
        if (_result.GetBool("isSuccess"))
        {
            // The legion id is both recorded here and used to update that legion's entry in the
            // panel.
            ApplyLegionId.Add(_result.GetInt("paramLegionId"));

            SetApplyJoinType(_result.GetInt("paramLegionId"));

            UISystemManager.uiManager.Load_Tx_Warming("申请加入成功", 1);
        }
    }

    /// <summary>
    /// 获取 我的军团申请列表
    /// </summary>
    /// <param name="_result"></param>
    public void SetMyLegionApplyList(ISFSObject _result)
    {

        ISFSArray arr = _result.GetSFSArray("list");

        // Cleared before the null check, so a reply without "list" leaves the list empty.
        list.Clear();


        if (arr == null) return;

        foreach (ISFSObject a in arr)
        {
            CgetMyLegionApplyList b = new CgetMyLegionApplyList();
            b.numId = a.GetInt("numId");
            b.legionApplyId = a.GetInt("legionApplyId");
            b.legionLevel = a.GetInt("legionLevel");
            b.leaveTime = a.GetInt("leaveTime");
            b.legionName = a.GetUtfString("legionName");
            b.leaderUserRoleName = a.GetUtfString("leaderUserRoleName");

            list.Add(b);
        }

        // Picks the overload that takes the applied-legion list type.
        SetArmyGroupList(list);
    }

    /// <summary>
    /// 取消军团申请 返回
    /// </summary>
    /// <param name="_result"></param>
    public void SetcancelLegionApply(ISFSObject _result)
    {
        if (_result.GetBool("isSuccess"))
        {
            // Removes the panel entry by application id, not by legion id.
            DeleteArmy(_result.GetInt("paramLegionApplyId"));
        }
    }

    /// <summary>
    /// 获取 住军团信息
    /// </summary>
    /// <param name="_result"></param>
    public void SetMyArmyGroupInfo(ISFSObject _result)
    {
        CgetMyLegionInfo _info = new CgetMyLegionInfo();

        _info.legionId = _result.GetInt("legionId");
        _info.legionName = _result.GetUtfString("legionName");
        _info.legionLevel = _result.GetInt("legionLevel");
        _info.rankId = _result.GetInt("rankId");
        _info.legionNotice = _result.GetUtfString("legionNotice");
        _info.ownMemberCount = _result.GetInt("ownMemberCount");
        _info.maxMemberCount = _result.GetInt("maxMemberCount");
        _info.experience = _result.GetInt("experience");//先算经验
        _info.maxExperience = _result.GetInt("maxExperience");//再算最大经验
        _info.memberLevel = _result.GetInt("memberLevel");
        // A key with "Hour" in its name is stored into cooldown_time as it is.
        int cooldownLeaveTime = _result.GetInt("legionExitCooldownHour");

        _info.canOffer = _result.GetBool("canOffer");
        _info.canJoinMoney = _result.GetBool("canJoinMoney");
        _info.canSignWar = _result.GetBool("canSignWar");

        _info.hadApply = _result.GetBool("hadApply");

        cooldown_time = cooldownLeaveTime;

        ISFSArray up = _result.GetSFSArray("upgradeTips");

        Tips = new List<string>();
        // Every element of "upgradeTips" is read as a string.
        foreach(string s in up)
        {

            Tips.Add(s);
        }


        // Info is shown first, then the role-based buttons; each step looks the panel up again.
        SetMyArmyGroupInfo(_info);

        SetMemberAuthority(_info.memberLevel);

    }

    /// <summary>
    /// 获取 成员列表
    /// </summary>
    /// <param name="_result"></param>
    public void SetLegionMemberList(ISFSObject _result)
    {

        List<CgetLegionMemberList> _list = new List<CgetLegionMemberList>();
        ISFSArray memberlist = _result.GetSFSArray("list");
        // Each entry is read with the same keys as the CgetLegionMemberList fields.
        foreach (ISFSObject temp in memberlist)
        {
            CgetLegionMemberList _memlist = new CgetLegionMemberList();
            _memlist.legionMemberId = temp.GetInt("legionMemberId");
            _memlist.legionId = temp.GetInt("legionId");
            _memlist.userRoleLevel = temp.GetInt("userRoleLevel");
            _memlist.rankId = temp.GetInt("rankId");
            _memlist.contribution = temp.GetInt("contribution");
            _memlist.legionMemberLevel = temp.GetInt("legionMemberLevel");
            _memlist.userRoleName = temp.GetUtfString("userRoleName");
            _memlist.jobName = temp.GetUtfString("jobName");
            _memlist.lastLoginTime = temp.GetUtfString("lastLoginTime");
            _memlist.isOnline = temp.GetBool("isOnline");

            _list.Add(_memlist);
        }

        // The viewer's own member level travels with the list so the panel can decide which
        // actions to offer.
        int curUserRoleLegionMemberLevel = _result.GetInt("curUserRoleLegionMemberLevel");

        // An empty member list is dropped by SetMemberList and never reaches the panel.
        SetMemberList(_list, curUserRoleLegionMemberLevel);

    }

    /// <summary>
    /// 谁和谁 干什么
    /// </summary>
    /// <param name="_result"></param>
    public void SetLegionLogList(ISFSObject _result)
    {
        List<CgetLegionLogList> _list = new List<CgetLegionLogList>();
        ISFSArray recordlist = _result.GetSFSArray("list");

        foreach (ISFSObject record in recordlist)
        {
            CgetLegionLogList _reclist;

            _reclist = new CgetLegionLogList();

            _reclist.content = record.GetUtfString("content");
            _reclist.showTime = record.GetUtfString("showTime");

            // Inserting at index 0 reverses the server order, e.g. A, B, C becomes C, B, A.
            _list.Insert(0, _reclist);
        }
        SetLogList(_list);
    }

    /// <summary>
    /// 获取 申请军团信息
    /// </summary>
    /// <param name="_result"></param>
    public void SetgetLegionApplyList(ISFSObject _result)
    {
        List<CgetLegionApplyList> _list = new List<CgetLegionApplyList>();
        ISFSArray applyArr = _result.GetSFSArray("list");
        // The viewer's member level, passed on so the panel can decide what to show.
        int curUserRoleLegionMemberLevel = _result.GetInt("curUserRoleLegionMemberLevel");

        foreach (ISFSObject apply in applyArr)
        {

            CgetLegionApplyList _reclist;

            _reclist = new CgetLegionApplyList();

            _reclist.leaveTime = apply.GetInt("leaveTime");
            _reclist.legionApplyId = apply.GetInt("legionApplyId");
            _reclist.rankId = apply.GetInt("rankId");
            _reclist.userRoleLevel = apply.GetInt("userRoleLevel");
            _reclist.userRoleName = apply.GetUtfString("userRoleName");
            _list.Add(_reclist);
        }


        bool autoApproveApplyIsShow = _result.GetBool("autoApproveApplyIsShow");//自动是否显示
        bool autoApproveApplyIsSelected = _result.GetBool("autoApproveApplyIsSelected");//自动是否选中


        // SetAuditList skips an empty list, but the auto-approve toggle below is still updated.
        SetAuditList(_list, curUserRoleLegionMemberLevel, autoApproveApplyIsShow, autoApproveApplyIsSelected);

        //得到 自动审核状态
        Transform audit = transform.FindChild("MyArmyGroup").FindChild("AuditUI");//得到自动通过

        if (audit != null)
        {
            AuditUI au = audit.GetComponent<AuditUI>();
            au.Set_auto(autoApproveApplyIsShow, autoApproveApplyIsSelected);
        }



    }

    /// <summary>
    /// 解散军团 返回
    /// </summary>
    /// <param name="_result"></param>
    public void SetDismissLegion(ISFSObject _result)
    {
        //通讯成功 本地解散

        if (_result.GetBool("isSuccess"))
        {
            //军团解散
            Transform p = transform.FindChild("Panel").FindChild("Close");

            // Closes the window by calling the Close button's click handler directly.
            p.GetComponent<UIClick>().OnClick();
        }
        else
        {
            // A failed dismissal only logs; the panel stays open.
            Debug.Log("isSuccess=false");
        }
    }

    /// <summary>
    /// 修改军团公告
    /// </summary>
    /// <param name="_result"></param>
    public void SetModifyLegionNotice(ISFSObject _result)
    {

        // Failures show nothing and keep the old notice.
        if (!_result.GetBool("isSuccess")) return;

        // Shows the notice-changed message from FloatingWord[2].
        SetFloatingWord(FloatingWord[2]);

        // Shows the notice the server echoes back in "paramNotice", not the local input.
        SetAnnouncement(_result.GetUtfString("paramNotice"));


    }

    /// <summary>
    /// 创军团
    /// </summary>
    /// <param name="_result"></param>
    public void SetCreateLegion(ISFSObject _result)
    {
        if (_result.GetBool("isSuccess"))
        {
            // When the no-legion panel is missing, success changes nothing.
            Transform no = GetChild(noArmyGroup);

            if (no != null)
            {
                // The no-legion panel is destroyed before the my-legion panel is loaded, so only
                // one of the two is present.
                UISystemManager.uiManager.DestroyResources(no.gameObject);

                SetArmyGroup(true);
            }
        }
    }

    /// <summary>
    /// 同意 军团入队 返回
    /// </summary>
    /// <param name="_result"></param>
    public void SetApproveLegionMemberApply(ISFSObject _result)
    {
        // Approve and refuse share the same local step: the application is removed by its id.
        if (!_result.GetBool("isSuccess"))
        {
            return;
        }

        //本地操作
        SetAuditResult(_result.GetInt("paramLegionApplyId"));

    }

    /// <summary>
    /// 拒绝军团入队 返回
    /// </summary>
    /// <param name="_result"></param>
    public void SetRefuseLegionMemberApply(ISFSObject _result)
    {
        if (!_result.GetBool("isSuccess"))
        {
            return;
        }

        //本地操作
        SetAuditResult(_result.GetInt("paramLegionApplyId"));


    }

    /// <summary>
    /// 升主任
    /// </summary>
    /// <param name="_result"></param>
    public void SetRiseMemberToDeputy(ISFSObject _result)
    {
        if (!_result.GetBool("isSuccess")) return;

        // Promotion is applied locally to the member named in "paramLegionMemberId".
        SetMemberType(MembersUI.MembersType.Ascension, _result.GetInt("paramLegionMemberId"));
    }

    /// <summary>
    /// 踢出军团成员 返回
    /// </summary>
    /// <param name="_result"></param>
    public void SetKickoutLegionMember(ISFSObject _result)
    {
        if (!_result.GetBool("isSuccess")) return;

        // Removes the kicked member locally by id.
        SetMemberType(MembersUI.MembersType.delete, _result.GetInt("paramLegionMemberId"));

    }

    /// <summary>
    /// 降主任
    /// </summary>
    /// <param name="_result"></param>
    public void SetDemotionDeputyToMember(ISFSObject _result)
    {
        if (!_result.GetBool("isSuccess"))
            return;

        // Demotes the member locally by id.
        SetMemberType(MembersUI.MembersType.down, _result.GetInt("paramLegionMemberId"));


    }

    /// <summary>
    /// 转让军团团长 返回
    /// </summary>
    /// <param name="_result"></param>
    public void SetTransferLegionLeader(ISFSObject _result)
    {
        if (!_result.GetBool("isSuccess")) return;

        // Only a message is shown; no panel state is changed here.
        SetFloatingWord(FloatingWord[3]);

    }

    /// <summary>
    /// 退出军团 返回
    /// </summary>
    /// <param name="_result"></param>
    public void SetExitLegion(ISFSObject _result)
    {

        if (!_result.GetBool("isSuccess")) return;
        // The my-legion child is destroyed without a null check, then the no-legion panel is
        // loaded and the legion list requested.
        UISystemManager.uiManager.DestroyResources(GetChild(myArmyGroup).gameObject);

        SetArmyGroup(false);
    }

    /// <summary>
    /// 供奉信息
    /// </summary>
    /// <param name="_result"></param>
    public void SetOfferingGodInfo(ISFSObject _result)
    {
        // Each list entry becomes one SGodInfo reward package.
        ISFSArray arr = _result.GetSFSArray("list");

        COfferingGod cog = new COfferingGod();

        cog.god = new List<SGodInfo>();

        foreach (ISFSObject a in arr)
        {
            SGodInfo info;
            info = new SGodInfo();

            info.money = a.GetInt("money");
            info.type = a.GetInt("type");
            info.name = a.GetUtfString("name");
            info.moneyType = a.GetInt("moneyType");
            info.reputation = a.GetInt("reputation");
            info.tipsMoney = a.GetUtfString("tipsMoney");
            info.tipsReputation = a.GetUtfString("tipsReputation");

            cog.god.Add(info);

        }
        cog.offeringGodUsedCount = _result.GetInt("offeringGodUsedCount");
        cog.offeringGodUseMaxCount = _result.GetInt("offeringGodUseMaxCount");
        cog.offeringGodCooldownLeaveTime = _result.GetInt("offeringGodCooldownLeaveTime");
        cog.offeringGodLastUsedType = _result.GetInt("offeringGodLastUsedType");
        cog.callWarlordUsedCount = _result.GetInt("callWarlordUsedCount");
        cog.callWarlordUseMaxCount = _result.GetInt("callWarlordUseMaxCount");
        cog.callWarlordIsEffect = _result.GetBool("callWarlordIsEffect");
        cog.callWarlordEffectLeaveTime = _result.GetInt("callWarlordEffectLeaveTime");
        cog.callWarlordTipsTitle = _result.GetUtfString("callWarlordTipsTitle");
        cog.callWarlordTipsContent = _result.GetUtfString("callWarlordTipsContent");
        cog.callWarlordRewardAssets = _result.GetInt("callWarlordRewardAssets");
        cog.callWarlordRewardReputation = _result.GetInt("callWarlordRewardReputation");

        // "autoOfferType" is optional and defaults to 0 when absent.
        if (_result.ContainsKey("autoOfferType"))
            cog.autoOfferType = _result.GetInt("autoOfferType");
        else
            cog.autoOfferType = 0;

        // Calls the private overload that takes COfferingGod.
        SetOfferingGodInfo(cog);
    }

    /// <summary>
    /// 供奉神明 返回
    /// </summary>
    /// <param name="_result"></param>
    public void SetofferingGod(ISFSObject _result)
    {
        if (!_result.GetBool("isSuccess"))
            return;

        // Shows the offering message from FloatingWord[0].
        SetFloatingWord(FloatingWord[0]);

        int offeringGodUsedCount = _result.GetInt("offeringGodUsedCount");
        int offeringGodCooldownLeaveTime = _result.GetInt("offeringGodCooldownLeaveTime");
        int offeringGodLastUsedType = _result.GetInt("offeringGodLastUsedType");


        // Passes on only the changed counters, not a full reload.
        SetofferingGod(offeringGodUsedCount, offeringGodCooldownLeaveTime, offeringGodLastUsedType);

    }

    /// <summary>
    /// 召唤战神 返回
    /// </summary>
    /// <param name="_result"></param>
    public void SetcallWarlord(ISFSObject _result)
    {
        if (!_result.GetBool("isSuccess"))
            return;

        // Shows the warlord message from FloatingWord[1].
        SetFloatingWord(FloatingWord[1]);


        int callWarlordUsedCount = _result.GetInt("callWarlordUsedCount");

        int callWarlordEffectLeaveTime = _result.GetInt("callWarlordEffectLeaveTime");

        string callWarlordTipsTitle = _result.GetUtfString("callWarlordTipsTitle");
        string callWarlordTipsContent = _result.GetUtfString("callWarlordTipsContent");


        // The private overload does not use these values; after a panel check it requests
        // "Legion.getLegionOfferingGodInfo" again.
        SetcallWarlord(callWarlordUsedCount, callWarlordEffectLeaveTime, callWarlordTipsTitle, callWarlordTipsContent);

    }

    /// <summary>
    /// 军团宝箱
    /// </summary>
    /// <param name="_result"></param>
    public void SetWaveMoney(ISFSObject _result, bool _iseffect)
    {
        // The same parser serves the panel load and the join reply; _iseffect tells the panel
        // which case it is.
        ISFSArray arr = _result.GetSFSArray("list");

        CWaveMoney wave = new CWaveMoney();

        wave.info = new List<WaveMoneyHeroInfo>();

        foreach (ISFSObject a in arr)
        {
            WaveMoneyHeroInfo info;
            info = new WaveMoneyHeroInfo();

            info.userid = a.GetInt("userId");
            info.userRoleId = a.GetInt("userRoleId");
            info.avataId = a.GetUtfString("avataId");
            info.userRoleName = a.GetUtfString("userRoleName");

            wave.info.Add(info);
        }

        wave.joinMoneyTreeCount = _result.GetInt("joinMoneyTreeCount");
        wave.joinMoneyTreeMaxCount = _result.GetInt("joinMoneyTreeMaxCount");
        wave.cooldownLeaveTime = _result.GetInt("cooldownLeaveTime");

        // Calls the private overload that takes CWaveMoney.
        SetWaveMoney(wave, _iseffect);

    }

    /// <summary>
    /// 参加军团宝箱 返回
    /// </summary>
    /// <param name="_result"></param>
    public void SetjoinMoneyTree(ISFSObject _result)
    {
        if (!_result.GetBool("isSuccess"))
            return;

        // The join reply wraps the money tree data in "legionMoneyTreeDataList", which is parsed
        // with the same layout and marked as an effect.
        SetWaveMoney(_result.GetSFSObject("legionMoneyTreeDataList"),true);

    }


    /// <summary>
    /// 设置冷却时间
    /// </summary>
    /// <param name="_result"></param>
    public void SetCooldownTime(ISFSObject _result)
    {
        if (!_result.GetBool("isSuccess"))
            return;

        // Only signals the panel to refresh its time; no value is read from the reply.
        SetTime();
    }


    /// <summary>
    /// 设置冒字
    /// </summary>
    /// <param name="_word">文字</param>
    private void SetFloatingWord(string _word)
    {
        // The 1 is passed on to Load_Tx_Warming as it stands.
        UISystemManager.uiManager.Load_Tx_Warming(_word, 1);
    }



    void Start()
    {

        // Replies that arrive before Start find onself unset.
        onself = this.transform;

    }

    /// <summary>
    /// 获得子类
    /// </summary>
    /// <param name="_childName">名字</param>
    /// <returns></returns>
    public Transform GetChild(string _childName)
    {
        // Returns null when no child matches.
        return onself.FindChild(_childName);
    }

     /// <summary>
    /// 获得【无军团面板】脚本
    /// </summary>
    /// <returns>无军团</returns>
    private NoArmyGroup GetNoArmyGroup()
    {
        // Returns null both when the child is missing and, through GetComponent, when it has no
        // NoArmyGroup.
        Transform no = GetChild(noArmyGroup);

        if (no == null)
        {
            Debug.LogError("ArmyGroup/SetArmyGroup()/noA is null");
            return null;
        }

        NoArmyGroup _t = no.GetComponent<NoArmyGroup>();

        return _t;
    }

    /// <summary>
    /// 初始化军团列表
    /// </summary>
    /// <param name="_list">军团列表</param>
    private void SetArmyGroupList(List<CgetLegionInfoList> _list)
    {
      
        // Every NoArmyGroup helper repeats this lookup and null check before forwarding.
        NoArmyGroup _t = GetNoArmyGroup();

        if (_t == null)
        {
            Debug.LogError("ArmyGroup/SetArmyGroup()/noA is null");
            return;
        }

        _t.SetJoinList(_list);
    }

    /// <summary>
    /// 初始化我申请的军团列表
    /// </summary>
    /// <param name="_list">军团列表</param>
    private void SetArmyGroupList(List<CgetMyLegionApplyList> _list)
    {

       // Same lookup as the other overload; only the list type differs.
       NoArmyGroup _t = GetNoArmyGroup();

        if (_t == null)
        {
            Debug.LogError("ArmyGroup/SetArmyGroup()/noA is null");
            return;
        }

        _t.SetJoinList(_list);
    }

    /// <summary>
    /// 删除军团项
    /// </summary>
    /// <param name="_id">军团id</param>
    private void DeleteArmy(int _id)
    {
       // The id is the application id passed from SetcancelLegionApply.
       NoArmyGroup _t = GetNoArmyGroup();

        if (_t == null)
        {
            Debug.LogError("ArmyGroup/DeleteArmy()/noA is null");
            return;
        }

        _t.DeleteArmy(_id);

    }

    /// <summary>
    /// 设置框框状态
    /// </summary>
    /// <param name="_id">军团id</param>
    private void SetApplyJoinType(int _id)
    {
        // Marks the legion with this id as applied in the panel.
        NoArmyGroup _t = GetNoArmyGroup();

        if (_t == null)
        {
            Debug.LogError("ArmyGroup/SetApplyJoinType()/noA is null");
            return;
        }

        _t.SetApplyJoinType(_id);


    }


    /// <summary>
    /// 【我的军团面板】脚本
    /// </summary>
    /// <returns>我的军团</returns>
    public MyArmyGroup GetMyArmyGroup()
    {
        // Public, so other code can reach the my-legion panel; returns null when it is not loaded.
        Transform my = GetChild(myArmyGroup);

        if (my == null)
        {
            Debug.LogError("ArmyGroup/SetMemberAuthority()/myA is null");
            return null;
        }

        MyArmyGroup _m = my.GetComponent<MyArmyGroup>();

        return _m;
    }

    /// <summary>
    /// 设置我的军团信息
    /// </summary>
    /// <param name="_info">信息</param>
    private void SetMyArmyGroupInfo(CgetMyLegionInfo _info)
    {
        // Every MyArmyGroup helper below repeats this lookup and null check before forwarding.
        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetMyArmyGroupInfo()/myA is null");
            return;
        }

        _m.SetMyArmyGroupInfo(_info);

    }

    /// <summary>
    /// 设置我的公告
    /// </summary>
    /// <param name="_des"></param>
    private void SetAnnouncement(string _des)
    {
        // The log text names SetMyArmyGroupInfo, though this is the notice path.
        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetMyArmyGroupInfo()/myA is null");
            return;
        }

        _m.SetAnnouncement(_des);
     


    }

    /// <summary>
    /// 设置权限
    /// </summary>
    /// <param name="_job"></param>
    private void SetMemberAuthority(int _job)
    {

        // Receives the raw member level from the info reply.
        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetMemberAuthority()/myA is null");
            return;
        }

        _m.SetMemberAuthority(_job);
       
    }

    private void SetMemberList(List<CgetLegionMemberList> _list,int _RoleLegionMemberLevel){
        // Empty lists are dropped before the panel lookup.
        if (_list.Count <= 0) return;

        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetMemberList()/m is null");
            return;
        }

        _m.SetMemberList(_list, _RoleLegionMemberLevel);
    }

    /// <summary>
    /// One helper covers promote, demote and kick, chosen by _type.
    /// </summary>
    private void SetMemberType(MembersUI.MembersType _type, int _id)
    {

        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetMemberList()/m is null");
            return;
        }

        _m.SetMemberType(_type,_id);
        

    }

    /// <summary>
    /// 设置log记录
    /// </summary>
    /// <param name="_list"></param>
    private void SetLogList(List<CgetLegionLogList> _list)
    {

        // Empty logs are dropped, so an old log stays on screen.
        if (_list.Count <= 0) return;

        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetLogList()/m is null");
            return;
        }

        _m.SetLogList(_list);
    }

    private void SetAuditList(List<CgetLegionApplyList> _list,int _curUserRoleLegionMemberLevel,bool autoApproveApplyIsShow,bool autoApproveApplyIsSelected)
    {

        // An empty application list leaves the panel's old list in place.
        if (_list.Count <= 0) return;

        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetAuditList()/ m is null");
            return;
        }

        _m.SetAuditList(_list,_curUserRoleLegionMemberLevel, autoApproveApplyIsShow, autoApproveApplyIsSelected);
    }

    /// <summary>
    /// Removes the handled application from the audit list.
    /// </summary>
    private void SetAuditResult(int _id)
    {
        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetAuditResult()/ m is null");
            return;
        }

        _m.SetAuditResult(_id);
    }

    /// <summary>
    /// 设置界面
    /// </summary>
    /// <param name="isHaveArmy">判断是否有军团</param>
    private void SetArmyGroup(bool isHaveArmy)
    {

        // Loads the panel prefab named by the field from the "ArmyGroup" group under this
        // transform, then asks the server for that panel's first data.
        if (isHaveArmy)
        {
            
            UISystemManager.uiManager.GetLoadUI("ArmyGroup", onself, myArmyGroup,false);
            _System.netWorld.SendQuestionScenceInfo("Legion.getMyLegionInfo", false);
            
        }
        else
        {
            UISystemManager.uiManager.GetLoadUI("ArmyGroup", onself, noArmyGroup,false);
            _System.netWorld.SendQuestionScenceInfo("Legion.getLegionInfoList", false);
        }

    }

    private void SetOfferingGodInfo(COfferingGod _god)
    {
        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetOfferingGodInfo()/ m is null");
            return;
        }

        _m.SetOfferingGodInfo(_god);


    }

    private void SetofferingGod(int offeringGodUsedCount, int offeringGodCooldownLeaveTime, int offeringGodLastUsedType)
    {
        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetofferingGod()/ m is null");
            return;
        }

        _m.SetofferingGod(offeringGodUsedCount, offeringGodCooldownLeaveTime, offeringGodLastUsedType);

    }

    /// <summary>
    /// The parameters go unused; _m is used only for the null check before the re-request.
    /// </summary>
    private void SetcallWarlord(int callWarlordUsedCount, int callWarlordEffectLeaveTime, string  callWarlordTipsTitle, string callWarlordTipsContent)
    {
        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetofferingGod()/ m is null");
            return;
        }

        _System.netWorld.SendQuestionScenceInfo("Legion.getLegionOfferingGodInfo", false);

    }

    /// <summary>
    /// _iseffect is false on plain loads and true after joining.
    /// </summary>
    private void SetWaveMoney(CWaveMoney wave, bool _iseffect)
    {
        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetWaveMoney()/ m is null");
            return;
        }

        _m.SetWaveMoney(wave, _iseffect);
    }

    /// <summary>
    /// Forwards the cooldown refresh to the panel.
    /// </summary>
    private void SetTime()
    {
        MyArmyGroup _m = GetMyArmyGroup();

        if (_m == null)
        {
            Debug.LogError("ArmyGroup/SetWaveMoney()/ m is null");
            return;
        }

        _m.SetTime();
    }


    /// <summary>
    /// Matches three country names to contryId 1, 2 and 3; any other name returns false. Example: a
    /// player with contryId 2 sees only "魏国" legions.
    /// </summary>
    private bool can_in_army(string country)
    {
        int _conid = _System.gamedate.GetMainDate().contryId;

        bool isOK = false;
        switch (country)
        {
            case "蜀国":
                if (_conid == 1)
                {
                    isOK = true;
                }
                break;

            case "魏国":
                if (_conid == 2)
                {
                    isOK = true;
                }
                break;

            case "吴国":
                if (_conid == 3)
                {
                    isOK = true;
                }
                break;
        }

        return isOK;
    }

}
