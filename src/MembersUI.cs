/*
 * Drives the legion member panel: it fills the member list through the MembersUIList on the child
 * named by list and forwards later member operations to it. For member level 3 it also loads the
 * ArmyImplicit panel and enlarges the background and the list clipping. mamber_name holds the
 * display name of the last chosen row; ArmyImplicitClick writes it and reads it for its prompts.
 * GetChild uses onself, which Start sets, so these methods need Start to have run.
 */
using UnityEngine;
using System.Collections.Generic;
public class MembersUI : MonoBehaviour {

    public string ArmyImplicit;


    public string list;

    

    private Transform onself;

    [SerializeField]
    private string bg;

    public string mamber_name;

	void Start ()
    {
        onself = transform;
	}

    /// <summary>
    /// 查找子对象，避免UI操作耗损
    /// </summary>
    /// <param name="_childName"></param>
    /// <returns></returns>
    public Transform GetChild(string _childName)
    {
        return onself.FindChild(_childName);
    }

    #region 成员名单
    /// <summary>
    /// 添加成员名单
    /// </summary>
    /// <param name="_list"></param>
    public void SetMemberList(List<CgetLegionMemberList> _list, int _RoleLegionMemberLevel)
    {
        // The extra panel and the resize happen only for level 3, and before the list is filled.
        if(_RoleLegionMemberLevel == 3)
        {
            UISystemManager.uiManager.GetLoadUI("ArmyGroup", transform, ArmyImplicit, false);

            SetcolonelInfo();
        }


        MembersUIList _audirUIList = GetAudirUIList();

        if (_audirUIList == null)
        {
            Debug.LogError("AuditUI/SetMemberList()/t is null");
            return;
        }

        _audirUIList.SetList(_list);
    }

    /// <summary>
    /// 获取成员列表脚本MembersUIList
    /// </summary>
    /// <returns></returns>
    MembersUIList GetAudirUIList()
    {
        Transform t = GetChild(list);

        if (t == null)
        {
            Debug.LogError("AuditUI/GetAudirUIList()/t is null");
            return null;
        }
           
        return t.GetComponent<MembersUIList>();
    }

    /// <summary>
    /// 设置军团长
    /// </summary>
    void SetcolonelInfo()
    {
        Transform _bg = GetChild(bg);

        if(_bg == null)
        {
            Debug.LogError("AuditUI/SetcolonelInfo()/_bg is null");
            return;
        }

        //设置背景条
        Vector3 _bgScale = _bg.localScale;
        // Only the background's y scale changes; x and z keep their current values.
        _bgScale.y = 447;
        _bg.localScale = _bgScale;

        //设置成员列表的边界
        Transform _list = GetChild(this.list);
        UIPanel _panel = _list.GetComponent<UIPanel>();
        _panel.clipRange = new Vector4(325.2f, -151f, 765.91f, 375f);
    }

    /// <summary>
    /// Operation kinds passed on to MembersUIList.SetMemberType together with the affected member
    /// id.
    /// </summary>
    public enum MembersType
    {
        Ascension = 0,
        delete = 1,
        down = 2,
    }

    /// <summary>
    /// 发送成员操作结果
    /// </summary>
    public void SetMemberType(MembersType _type, int _id)
    {
        MembersUIList _audirUIList = GetAudirUIList();

        if (_audirUIList == null)
        {
            Debug.LogError("AuditUI/SetMemberType()/t is null");
            return;
        }

        _audirUIList.SetMemberType(_type, _id);
    }
    #endregion







}
