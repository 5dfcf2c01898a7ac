/*
 * Routes legion data to whichever tab panel is currently loaded under this object. Each panel is a
 * child named by one of the public string fields. A private getter finds that child and returns
 * its component, or null when the panel is not loaded, and the public setters forward the data to
 * it or log an error and drop it. MyArmyGroupClick loads and destroys these panels and uses
 * GetChild and DestroyChild from here. Awake caches the transform that the lookups search.
 */
using System.Collections.Generic;
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Protocol;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Exceptions;
using Sfs2X.Core;

using UnityEngine;

/// <summary>
/// 我的军团总控制
/// </summary>
public class MyArmyGroup : MonoBehaviour
{

        /// <summary>
        /// 是否可以配置自动安排条件
        /// </summary>
        public static bool autoArmyboss = false;


        /// <summary>
        /// Set in Awake; GetChild looks up children of this transform by name.
        /// </summary>
        Transform onself;
        /// <summary>
        /// Child names of the tab panels; both the lookups here and the tab buttons use them to
        /// find a loaded panel.
        /// </summary>
        public string ActivitieUI;
        public string Audit;
        public string Members;
        public string log;
        public string OfferingGod;
        public string waveMoney;

        void Start()
        {
                // Resets the static state shared with the tab buttons each time the window starts,
                // so the first tab switch destroys the panel named ActivitieUI as the current one.
                MyArmyGroupClick.child = "ActivitieUI";
                ActivitieUIClick.legionMemberId = -1;
        }
        /// <summary>
        /// 获得指定的子节点
        /// </summary>
        /// <param name="_childName"></param>
        /// <returns></returns>
        public Transform GetChild(string _childName)
        {
                return onself.FindChild(_childName);
        }

        /// <summary>
        /// 获得活跃信息类
        /// </summary>
        /// <returns></returns>
        private ActivitieUI GetActivitieUI()
        {
                // Returns null when the activity panel is not the loaded child, for example after
                // another tab was chosen.
                Transform c = GetChild(ActivitieUI);

                if (c == null)
                        return null;

                return c.GetComponent<ActivitieUI>();
        }

        /// <summary>
        /// 设置目前军团信息
        /// </summary>
        /// <param name="_info"></param>
        public void SetMyArmyGroupInfo(CgetMyLegionInfo _info)
        {
                ActivitieUI _activitieUI = GetActivitieUI();
                if (_activitieUI == null)
                {
                        // The legion info is dropped, not kept for later, when the activity panel
                        // is absent.
                        Debug.LogError("MyArmyGroup/SetMyArmyGroupInfo()/a is null");
                        return;
                }
                _activitieUI.SetActiviteUIinfo(_info);
        }

        public void SetAnnouncement(string _des)
        {
                ActivitieUI _activitieUI = GetActivitieUI();
                if (_activitieUI == null)
                {
                        Debug.LogError("MyArmyGroup/SetMyArmyGroupInfo()/a is null");
                        return;
                }
                _activitieUI.SetAnnouncement(_des);
        }

        /// <summary>
        /// 设置活跃子类里的按钮
        /// </summary>
        public void SetMemberAuthority(int _job)
        {
                ActivitieUI _activitieUI = GetActivitieUI();
                if (_activitieUI == null)
                {
                        Debug.LogError("MyArmyGroup/SetMemberAuthority()/a is null");
                        return;
                }
                _activitieUI.SetMemberAuthority(_job);
        }

        /// <summary>
        /// 设置活跃子类列表
        /// </summary>
        /// <param name="_list"></param>
        public void SetMemberList(List<CgetLegionMemberList> _list, int _RoleLegionMemberLevel)
        {
                // The same member list goes to both the activity panel and the members panel;
                // either one that is not loaded is skipped without logging.
                ActivitieUI _activitieUI = GetActivitieUI();
                if (_activitieUI != null)
                        _activitieUI.SetMemberList(_list);

                MembersUI _membersUI = GetMembersUIClass();
                if (_membersUI != null)
                        _membersUI.SetMemberList(_list, _RoleLegionMemberLevel);


        }

        /// <summary>
        /// 获得成员列表脚本
        /// </summary>
        /// <returns></returns>
        private MembersUI GetMembersUIClass()
        {
                // Returns null when the members panel is not loaded.
                Transform _c = GetChild(Members);
                if (_c == null)
                        return null;

                return _c.GetComponent<MembersUI>();
        }

        /// <summary>
        /// 处理成员列表内部成员
        /// </summary>
        /// <param name="_type"></param>
        /// <param name="_id"></param>
        public void SetMemberType(MembersUI.MembersType _type, int _id)
        {
                // This call needs the members panel loaded, because the result of
                // GetMembersUIClass is used directly and is null when that child is absent.
                MembersUI _membersUI = GetMembersUIClass();
                _membersUI.SetMemberType(_type, _id);
        }

        /// <summary>
        /// 获得军团日志类
        /// </summary>
        /// <returns></returns>
        private LogUI GetLogUIClass()
        {
                Transform _c = GetChild(log);
                if (_c == null)
                        return null;
                return _c.GetComponent<LogUI>();
        }

        /// <summary>
        /// 初始化军团日志
        /// </summary>
        public void SetLogList(List<CgetLegionLogList> _list)
        {
                LogUI _logUI = GetLogUIClass();
                if (_logUI == null)
                {
                        Debug.LogError("MyArmyGroup/SetLogList()/l is null");
                        return;
                }

                _logUI.InitLogInfo(_list);
        }

        /// <summary>
        /// 得到审批列表类
        /// </summary>
        /// <returns></returns>
        private AuditUI GetAuditClas()
        {
                Transform _c = GetChild(Audit);
                if (_c == null)
                        return null;
                return _c.GetComponent<AuditUI>();
        }

        /// <summary>
        /// 初始化审批列表
        /// </summary>
        public void SetAuditList(List<CgetLegionApplyList> _list, int _curUserRoleLegionMemberLevel, bool autoApproveApplyIsShow, bool autoApproveApplyIsSelected)
        {
                AuditUI _auditUI = GetAuditClas();
                if (_auditUI == null)
                {
                        Debug.LogError("MyArmyGroup/SetAuditList()/a is null");
                        return;
                }

                // The caller's member level and both auto-approve flags pass through unchanged;
                // AuditUI decides what to show from them.
                _auditUI.InitAuditList(_list, _curUserRoleLegionMemberLevel, autoApproveApplyIsShow, autoApproveApplyIsSelected);
        }


        /// <summary>
        /// Passes the id on to the audit panel's SetAuditResult; when that panel is closed, nothing
        /// happens beyond the log.
        /// </summary>
        public void SetAuditResult(int _id)
        {
                AuditUI _auditUI = GetAuditClas();
                if (_auditUI == null)
                {
                        Debug.LogError("MyArmyGroup/SetAuditList()/a is null");
                        return;
                }

                _auditUI.SetAuditResult(_id);
        }


        /// <summary>
        /// 得到祭神类
        /// </summary>
        /// <returns></returns>
        private OfferingGod GetOfferingGodClass()
        {
                Transform _c = GetChild(OfferingGod);
                if (_c == null)
                        return null;
                return _c.GetComponent<OfferingGod>();
        }

        /// <summary>
        /// 初始化祭神
        /// </summary>
        /// <param name="_god"></param>
        public void SetOfferingGodInfo(COfferingGod _god)
        {
                OfferingGod _o = GetOfferingGodClass();
                if (_o == null)
                {
                        Debug.LogError("MyArmyGroup/SetOfferingGodInfo/g is null");
                        return;
                }
                _o.SetOfferingGodInfo(_god);
        }

        /// <summary>
        /// Forwards the updated offering count, remaining cooldown and last used type to
        /// OfferingGod.SetofferingGod, which refreshes the counts and restarts the cooldown
        /// display.
        /// </summary>
        public void SetofferingGod(int offeringGodUsedCount, int offeringGodCooldownLeaveTime, int offeringGodLastUsedType)
        {
                OfferingGod _o = GetOfferingGodClass();
                if (_o == null)
                {
                        Debug.LogError("MyArmyGroup/SetOfferingGodInfo/g is null");
                        return;
                }
                _o.SetofferingGod(offeringGodUsedCount, offeringGodCooldownLeaveTime, offeringGodLastUsedType);
        }

        /// <summary>
        /// Always passes true as the effect flag, so OfferingGod switches to its active-warlord
        /// state with the given count, remaining time and tip texts.
        /// </summary>
        public void SetcallWarlord(int callWarlordUsedCount, int callWarlordEffectLeaveTime, string callWarlordTipsTitle, string callWarlordTipsContent)
        {
                OfferingGod _o = GetOfferingGodClass();
                if (_o == null)
                {
                        Debug.LogError("MyArmyGroup/SetOfferingGodInfo/g is null");
                        return;
                }
                _o.SetWuEffect(true, callWarlordUsedCount, callWarlordEffectLeaveTime, callWarlordTipsTitle, callWarlordTipsContent);
        }


        /// <summary>
        /// 得到钱类
        /// </summary>
        /// <returns></returns>
        private WaveMoney GetWaveMoneyClass()
        {
                Transform _c = GetChild(waveMoney);
                if (_c == null)
                        return null;

                return _c.GetComponent<WaveMoney>();
        }

        /// <summary>
        /// 刷新钱数
        /// </summary>
        /// <param name="wave"></param>
        public void SetWaveMoney(CWaveMoney wave, bool _iseffect)
        {
                WaveMoney _w = GetWaveMoneyClass();
                if (_w == null)
                {
                        Debug.LogError("MyArmyGroup/SetWaveMoney/g is null");
                        return;
                }
                _w.SetWaveMoney(wave, _iseffect);
        }

        /// <summary>
        /// Asks the money panel to refresh its time display; like the other setters, it only logs
        /// when that panel is absent.
        /// </summary>
        public void SetTime()
        {
                WaveMoney _w = GetWaveMoneyClass();
                if (_w == null)
                {
                        Debug.LogError("MyArmyGroup/SetWaveMoney/g is null");
                        return;
                }
                _w.SetTime();
        }

        /// <summary>
        /// Caches the transform that GetChild searches.
        /// </summary>
        void Awake()
        {
                onself = transform;
        }

        /// <summary>
        /// 删除指定的节点对象
        /// </summary>
        public void DestroyChild(string _ChildName)
        {
                // Looks the panel up by name and destroys it through UISystemManager; a name with
                // no matching child is ignored.
                Transform _c = GetChild(_ChildName);
                if (_c != null)
                {
                        UISystemManager.uiManager.DestroyResources(_c.gameObject);
                }
        }
}
