/*
 * Switches the legion window between its tab panels when a tab button is clicked. The button's own
 * GameObject name picks the tab. The handler finds the MyArmyGroup on the parent and returns if
 * that tab's panel is already loaded. Otherwise it destroys the panel named in the static child,
 * loads the new panel under the parent, sends the matching server request and records the new
 * panel name in child. Because child is static, all tab buttons share one record of the loaded
 * panel.
 */
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Protocol;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Exceptions;
using Sfs2X.Core;

using UnityEngine;

public class MyArmyGroupClick : MonoBehaviour
{
        /// <summary>
        /// Name of the panel currently loaded. MyArmyGroup.Start resets it, and it must name the
        /// open panel so that DestroyChild can remove that panel on the next switch.
        /// </summary>
        public static string child = "ActivitieUI";
        void OnClick()
        {
                // NGUI calls OnClick when the button is clicked; a button whose name is not one of
                // these four does nothing.
                switch (transform.name)
                {
                        case "Activities":
                                SetActivities();
                                break;
                        case "Audit":
                                SetAudit();
                                break;
                        case "log":
                                SetLog();
                                break;
                        case "Members":
                                SetMembers();
                                break;

                }
        }

        /// <summary>
        /// 设置活跃面板
        /// </summary>
        void SetActivities()
        {
                MyArmyGroup _class = GetParentClass();
                if (_class == null)
                        return;

                string _activitieUIName = _class.ActivitieUI;

                Transform _activitieUIChild = _class.GetChild(_activitieUIName);
                // Clicking the tab that is already open returns here, so no second panel is loaded
                // and no request is sent again.
                if (_activitieUIChild != null)
                        return;

                // The old panel is destroyed before the new one loads, so only one tab panel sits
                // under the parent at a time.
                _class.DestroyChild(child);
                UISystemManager.uiManager.GetLoadUI("ArmyGroup", GetParent(), _activitieUIName, false);

                _System.netWorld.SendQuestionScenceInfo("Legion.getMyLegionInfo", false);

                child = _activitieUIName;
        }

        /// <summary>
        /// 设置审批面板
        /// </summary>
        void SetAudit()
        {
                MyArmyGroup _class = GetParentClass();
                if (_class == null)
                        return;

                string _auditName = _class.Audit;

                Transform _AuditChild = _class.GetChild(_auditName);
                if (_AuditChild != null)
                        return;

                _class.DestroyChild(child);
                UISystemManager.uiManager.GetLoadUI("ArmyGroup", GetParent(), _auditName, false);

                _System.netWorld.SendQuestionScenceInfo("Legion.getLegionApplyList", false);
                // The audit tab also hides the sprite on its child named Texture each time it
                // opens the audit panel.
                transform.FindChild("Texture").GetComponent<UITexture>().enabled = false;
                child = _auditName;
        }

        /// <summary>
        /// 设置军团日志面板
        /// </summary>
        void SetLog()
        {
                MyArmyGroup _class = GetParentClass();
                if (_class == null)
                        return;

                string _logName = _class.log;

                Transform _logNameChild = _class.GetChild(_logName);
                if (_logNameChild != null)
                        return;

                _class.DestroyChild(child);

                UISystemManager.uiManager.GetLoadUI("ArmyGroup", GetParent(), _logName, false);
                _System.netWorld.SendQuestionScenceInfo("Legion.getLegionLogList", false);
                child = _logName;
        }

        /// <summary>
        /// 设置成员面板
        /// </summary>
        void SetMembers()
        {
                MyArmyGroup _class = GetParentClass();
                if (_class == null)
                        return;
                string _membersName = _class.Members;

                Transform _membersNameChild = _class.GetChild(_membersName);
                if (_membersNameChild != null)
                        return;

                _class.DestroyChild(child);

                UISystemManager.uiManager.GetLoadUI("ArmyGroup", GetParent(), _membersName, false);
                
                _System.netWorld.SendQuestionScenceInfo("Legion.getLegionMemberList", false);
                child = _membersName;
        }

        


        /// <summary>
        /// 获得父节点
        /// </summary>
        /// <returns></returns>
        Transform GetParent()
        {
                return transform.parent;
        }

        MyArmyGroup GetParentClass()
        {
                // The button must be a direct child of the object that carries MyArmyGroup;
                // without that component the handlers return early.
                return transform.parent.GetComponent<MyArmyGroup>();
        }
}
