/*
 * Routes clicks on legion activity and management widgets by the clicked GameObject's name. Fixed
 * names open panels, send server requests or raise confirmation tips. Any other name is treated as
 * a numeric legion member id for the leader-transfer list. Panels open through
 * UISystemManager.uiManager.GetLoadUI and close through DestroyResources on the clicked object's
 * parent. The static legionMemberId and highlighted sprite u are shared by every instance, so a
 * row chosen on one object is read later by the "Tran" button; SetTransfer resets both when the
 * transfer panel opens.
 */
using UnityEngine;
using System;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Logging;
public class ActivitieUIClick : MonoBehaviour {
    private static UISlicedSprite u;
    void OnClick()
    {
        // Names not matched by a case fall to SetChoose, which parses the name with
        // Convert.ToInt32. Such objects must therefore carry a numeric name, or the conversion
        // throws.
        switch (transform.name)
        {
            case "CashCow": SetCashCow(); break;
            case "Boss": _System.netWorld.SendQuestionScenceInfo("LegionBoss.getLegionBossState", true); break;
            case "?": UISystemManager.uiManager.Load_Tx_Warming("暂未开放,敬请期待",2); break;
            case "Dissolution": SetDissolution(); break;
            case "god": Setgod(); break;
            case "lookwelfare": SetHelp(); break;
            case "Transfer": SetTransfer(); break;
            case "war": Setwar(); break;
            case "OK": SetOK(); break;
            case "Tran": SetTran(); break;
            case "Close": SetClose(); break;
            case "ExitArmy": SetExitArmy(); break;
            case "Input": SetAnnouncement(); break;
			case "TipClose": SetTipClose();break;
            default: SetChoose(); break;
        }
    }

    private void SetTipClose()
    {
        Destroy(transform.parent.gameObject);
    }


    void SetExitArmy() {

        ShowTip("你确定要[ff2222]退出军团[-]?\n\n退出军团[ff2222]"+UISystemManager.uiManager.army.cooldown_time+"[-]小时后可再加入/创建军团", "Legion.exitLegion",32);
       
    }

    void SetCashCow()
    {
        ArmyGroup _a = UISystemManager.uiManager.army;

        MyArmyGroup _M = _a.GetMyArmyGroup();

        // Without the player's own legion panel there is nothing to attach the money tree UI to,
        // so neither the panel nor the data request happens.
        if (_M == null)
            return;

        UISystemManager.uiManager.GetLoadUI("ArmyGroup", _M.transform, _M.waveMoney, false);

        _System.netWorld.SendQuestionScenceInfo("Legion.getLegionMoneyTreeDataList",false);
    }


	//解散军团
    void SetDissolution()
    {
        ShowTip("你确定要[ff2222]解散军团[-]?\n\n解散军团[ff2222]"+UISystemManager.uiManager.army.cooldown_time+"[-]小时后可再加入/创建军团", "Legion.dismissLegion",32);  
    }

    void Setgod()
    {
		ArmyGroup _a = UISystemManager.uiManager.army;

        MyArmyGroup _M = _a.GetMyArmyGroup();

        if (_M == null)
            return;

        UISystemManager.uiManager.GetLoadUI("ArmyGroup", _M.transform, _M.OfferingGod, false);

        // Same order as SetCashCow: the offering panel is loaded under the player's legion panel
        // first, then its data is requested.
        _System.netWorld.SendQuestionScenceInfo("Legion.getLegionOfferingGodInfo",false);
    }

    void SetHelp()
    {

        Transform _parent = GetParent();
        
        Transform _t = _parent.FindChild("ArmyTip");

        // An existing ArmyTip child under the parent makes this return before anything is loaded.
        if (_t != null)
            return;
        
        UISystemManager.uiManager.GetLoadUI("ArmyGroup", _parent, "ArmyTip2", false);
        // The welfare of the legion's levels, from the legion info's upgrade tips.
        _parent.GetComponent<ActivitieUI>().SetHelpUIListInfo(UISystemManager.uiManager.army.Tips);
    }

    void SetTransfer()
    {
        // Clears any choice left from an earlier transfer panel, so "Tran" cannot send a stale
        // member id before a new row is picked.
        legionMemberId = -1;
        u = null;

        UISystemManager.uiManager.GetLoadUI("ArmyGroup", GetParent(), "TransferUI", false);

        SFSObject _dataObj = new SFSObject();

        _dataObj.PutInt("memberLevel", 2);

        _System.netWorld.Sendqestion("Legion.getLegionMemberList", _dataObj,false);
    }

    void Setwar()
    {
        _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState",true);
    }

    void SetOK()
    {
        UISystemManager.uiManager.DestroyResources(GetParent().gameObject);
    }

    void SetTran()
    {
        // -1 means no row has been chosen yet, so nothing is sent and the panel stays open.
        if (legionMemberId == -1)
            return;

        SFSObject _object = new SFSObject();
        _object.PutInt("legionMemberId",legionMemberId);

        _System.netWorld.Sendqestion("Legion.transferLegionLeader",_object,false);
        UISystemManager.uiManager.DestroyResources(GetParent().gameObject);
    }

    void SetClose()
    {
        UISystemManager.uiManager.DestroyResources(GetParent().gameObject);
    }

    Transform GetParent()
    {
        return transform.parent;
    }

	void ShowTip(string tip,string message)
    {
        Transform _t = UISystemManager.uiManager.transform;
        ShowTip _ShowTip = _t.GetComponent<ShowTip>();
        // Both overloads store the tip type and request name in ClickTip's static fields before
        // opening the two-button tip, so whatever was set last is what the tip holds. The second
        // overload only adds a scale argument.
        ClickTip.tipType = TipType.message;

        ClickTip.message = message;

        string _tip = tip;

        _ShowTip.InitTip(_tip, _t,eShowTipType.Two);
    }

    void ShowTip(string tip, string message,float scale)
    {
        Transform _t = UISystemManager.uiManager.transform;
        ShowTip _ShowTip = _t.GetComponent<ShowTip>();
        ClickTip.tipType = TipType.message;

        ClickTip.message = message;

        string _tip = tip;

        _ShowTip.InitTip(_tip, _t, eShowTipType.Two,scale);
    }


    #region 配置转让军团长

    /// <summary>
    /// Static, so the choice survives across rows until it is replaced; it is cleared when the
    /// transfer panel is opened.
    /// </summary>
    public static int legionMemberId = -1;
    /// <summary>
    /// 设置选择对象
    /// </summary>
    void SetChoose()
    {
        int _id = Convert.ToInt32(transform.name);

        //如果选择对象不被改变
        if (_id == legionMemberId)
            return;

        // Re-clicking the chosen row has already returned above, so the highlight never toggles
        // off; from here the new id replaces the old.
        legionMemberId = _id;

        Transform _bgChild = transform.FindChild("bg");

        UISlicedSprite _u = _bgChild.GetComponent<UISlicedSprite>();

        // The new row is lit first, then the previous sprite kept in u is dimmed and replaced.
        _u.spriteName = "btn_choose1";

        //备份UI对象，记录之前选择的对象
        if (u != null)
            u.spriteName = "btn_choose0";

        u = _u;

    }

    #endregion


    #region 发送新军团通告
    void SetAnnouncement()
    {
        // SendMessage dispatches by method name, so the parent needs a component with a
        // SetAnnouncementType method.
        transform.parent.SendMessage("SetAnnouncementType");
    }

    #endregion 
}
