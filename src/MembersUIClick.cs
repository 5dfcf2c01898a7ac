/*
 * Handles the legion member management panel: rows select a member, and the Ascension, delete and
 * down buttons raise confirmation tips for promoting, kicking or demoting that member. The chosen
 * id and its highlighted frame are static, so all rows and buttons share one selection. OnDisable
 * clears that selection when the chosen row is disabled. Each row's job value decides which
 * buttons are shown and clickable once it is chosen. The request name and member id are stored in
 * ClickTip's static fields for the tip.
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

/// <summary>
/// Empty component with no data or behaviour of its own.
/// </summary>
public class ArmyImplicit : MonoBehaviour
{
    

}



public class ArmyImplicitClick: MonoBehaviour
{
    private static UISlicedSprite u;

    /// <summary>
    /// -1 means no member is chosen, and every action button returns early in that state.
    /// </summary>
    private static int chooseID = -1;

    /// <summary>
    /// Set per row: 1, 2 and 3 pick the button set in SetoperationType, while -1 leaves the buttons
    /// alone.
    /// </summary>
    public int job = -1;

    void OnClick()
    {
        switch(transform.name)
        {
            case "Ascension":SetAscension(); break;
            case "delete":Setdelete(); break;
            case "down":Setdown(); break;
            // Any other name is a member row, whose name must parse as an int.
            default: SetChoose(); break;
        }
    }

    /// <summary>
    /// 提升为副军团长
    /// </summary>
    void SetAscension()
    {
        if (chooseID == -1)
            return;

        SFSObject _object = new SFSObject();
        _object.PutInt("legionMemberId",chooseID);

        // The button sits two levels below the MembersUI object, so parent.parent reaches it and
        // its stored name.
        MembersUI _t = transform.parent.parent.GetComponent<MembersUI>();

        string _n = _t.mamber_name;

        Debug.Log(_n + "___" + _n.Contains("[6C6C6C]"));

        // The stored name may carry a grey tag. That tag is swapped for red and a closing [-] is
        // added, so "[6C6C6C]Ann" becomes "[ff2222]Ann[-]"; otherwise the name is simply wrapped
        // in red.
        if (_n.Contains("[6C6C6C]"))
        {
            _n = _n.Replace("[6C6C6C]", "[ff2222]");
            _n += "[-]";
        }
        else
        {
            _n = "[ff2222]" + _n + "[-]";
        }

        ShowTip("你确定要将"+ _n + "\n提升为[00aeef]副军团长[-]吗?", "Legion.riseMemberToDeputy",_object);
    }

    /// <summary>
    /// 剔除军团
    /// </summary>
    void Setdelete()
    {
        if (chooseID == -1)
            return;

        SFSObject _object = new SFSObject();
        _object.PutInt("legionMemberId", chooseID);

        MembersUI _t = transform.parent.parent.GetComponent<MembersUI>();

        string _n = _t.mamber_name;

        Debug.Log(_n + "___" + _n.Contains("[6C6C6C]"));

        if (_n.Contains("[6C6C6C]"))
        {
            _n = _n.Replace("[6C6C6C]", "[ff2222]");
            _n += "[-]";
        }
        else
        {
            _n = "[ff2222]" + _n + "[-]";
        }

        ShowTip("你确定要剔除成员"+_n+"吗?", "Legion.kickoutLegionMember",_object);  
    }

    /// <summary>
    /// 降级为成员
    /// </summary>
    void Setdown()
    {
        if (chooseID == -1)
            return;
      

        SFSObject _object = new SFSObject();
        _object.PutInt("legionMemberId", chooseID);

        MembersUI _t = transform.parent.parent.GetComponent<MembersUI>();

        string _n = _t.mamber_name;

        // Unlike promotion and kicking, the name is wrapped in red as it stands, without swapping
        // any grey tag.
        ShowTip("你确定要将[ff2222]" + _n + "[-]\n降级为[00aeef]成员[-]吗?", "Legion.demotionDeputyToMember", _object);

    }

    /// <summary>
    /// Clears the shared choice when the chosen row is hidden or removed.
    /// </summary>
    void OnDisable()
    {
        // Only the row whose name matches the shared id clears it, so disabling other rows keeps
        // the selection.
        if (chooseID != -1 && transform.name == chooseID.ToString())
        {
            chooseID = -1;
            if (u != null)
                u.spriteName = "btn_choose0";
            u = null;
        }
    }

    /// <summary>
    /// 设置选择
    /// </summary>
    void SetChoose()
    {
        int _id = Convert.ToInt32(transform.name);

        if (_id == chooseID)
            return;

        

        // Button states are set before the new id is stored; the early return above means
        // re-clicking the chosen row changes nothing.
        SetoperationType();

        chooseID = _id;
        //获取父类的C#脚本
        MembersUI _t = transform.parent.parent.GetComponent<MembersUI>();
            // The name label's text, including any colour tags, is copied for the confirmation
            // prompts.
            _t.mamber_name = this.transform.FindChild("name").GetComponent<UILabel>().text;

        //文本框染色
        Transform _kuangTex =  transform.FindChild("kuang");

        UISlicedSprite _knag = _kuangTex.GetComponent<UISlicedSprite>();
            _knag.spriteName = "btn_choose1";

        if (u != null)
            u.spriteName = "btn_choose0";

        u = _knag;
    }


    /// <summary>
    /// 设置操作类型
    /// </summary>
    public void SetoperationType()
    {
        // Rows left at -1 do not touch the buttons, and neither does a missing ArmyImplicit object
        // under the panel.
        if (job == -1)
            return;

        //获取军团UI界面
        Transform _t = transform.parent.parent.FindChild("ArmyImplicit");        
        if (_t == null)
            return;
 
        //根据职位类型开关转移军团权力按钮
        switch (job)
        {
            //军团长
            case 1:
                // Sprite and collider are toggled together, so a hidden button also stops taking
                // clicks. Job 1 shows promote and kick, job 2 shows demote and kick, and job 3
                // shows none; other values change nothing.
                _t.FindChild("Ascension").GetComponent<UISprite>().enabled = true;
                _t.FindChild("down").GetComponent<UISprite>().enabled = false;
                _t.FindChild("delete").GetComponent<UISprite>().enabled = true;

               

                _t.FindChild("Ascension").GetComponent<BoxCollider>().enabled = true;
                _t.FindChild("down").GetComponent<BoxCollider>().enabled = false;
                _t.FindChild("delete").GetComponent<BoxCollider>().enabled = true; 

                break;
            //副军团长
            case 2:
                _t.FindChild("Ascension").GetComponent<UISprite>().enabled = false;
                _t.FindChild("down").GetComponent<UISprite>().enabled = true;
                _t.FindChild("delete").GetComponent<UISprite>().enabled = true;

                _t.FindChild("Ascension").GetComponent<BoxCollider>().enabled = false;
                _t.FindChild("down").GetComponent<BoxCollider>().enabled = true;
                _t.FindChild("delete").GetComponent<BoxCollider>().enabled = true; 

                break;
            //成员
            case 3:
                _t.FindChild("Ascension").GetComponent<UISprite>().enabled = false;
                _t.FindChild("down").GetComponent<UISprite>().enabled = false;
                _t.FindChild("delete").GetComponent<UISprite>().enabled = false;

                _t.FindChild("Ascension").GetComponent<BoxCollider>().enabled = false;
                _t.FindChild("down").GetComponent<BoxCollider>().enabled = false;
                _t.FindChild("delete").GetComponent<BoxCollider>().enabled = false;

                break;            

        }
    }


    /// <summary>
    /// 弹出提示信息框
    /// </summary>
    /// <param name="tip"></param>
    void ShowTip(string tip, string message,SFSObject _o)
    {
        Transform _t = UISystemManager.uiManager.transform;
        ShowTip _ShowTip = _t.GetComponent<ShowTip>();
        ClickTip.tipType = TipType.message;

        ClickTip.message = message;

        // The payload with the member id goes alongside the request name and stays set after the
        // tip opens.
        ClickTip.o = _o;

        string _tip = tip;

        _ShowTip.InitTip(_tip,_t,eShowTipType.Two);
    }


}
