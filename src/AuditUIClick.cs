/*
 * Handles clicks inside an application row and on the auto-approve tick. Yes and No read the
 * applicant id from the row's name and send the approve or refuse request; the row itself stays
 * until AuditUI.SetAuditResult removes it. The tick sends its new state to the server and flips
 * its own sprite straight away.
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

public class AuditUIClick : MonoBehaviour {
        

	void OnClick ()
    {
        switch (transform.name)
        {
            case "Yes": SetYes(); break;
            case "No": SetNo(); break;
            case "gou": autoapply(); break;
        }
	}

    #region 是否允许申请者进入军团
    void SetYes()
    {       
        int _id = Convert.ToInt32(GetParentName());

        SFSObject _dataObj = new SFSObject();
        _dataObj.PutInt("legionApplyId", _id);

        _System.netWorld.Sendqestion("Legion.approveLegionMemberApply",_dataObj,false);

    }

    void SetNo()
    {
        int _id = Convert.ToInt32(GetParentName());

        SFSObject _dataObj = new SFSObject();
        _dataObj.PutInt("legionApplyId", _id);

        _System.netWorld.Sendqestion("Legion.refuseLegionMemberApply", _dataObj,false);
    }

    string GetParentName()
    {
        return transform.parent.name;
    }

    void autoapply()
    {
        bool isselect = false;
        UISprite spr = GetComponent<UISprite>();
        // The tick sprite's visibility is the stored state: a hidden tick means this click
        // selects, a shown one means it deselects.
        if(spr.enabled == false)
        {
            isselect = true;
        }

        SFSObject _dataObj = new SFSObject();
        _dataObj.PutBool("isSelected", isselect);

        _System.netWorld.Sendqestion("Legion.selectAutoApproveApply", _dataObj, false);

        spr.enabled = isselect;

    }

    #endregion
}
