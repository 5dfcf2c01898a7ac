/*
 * Builds the legion application list with one row per applicant, cloned from a template. Each row
 * shows name, level, rank and a per-second countdown, and gets approve/refuse buttons when the
 * viewer's member level is 2 or 3. Rows are named after their legionApplyId, which is how
 * AuditUIClick reads the id and how SetAuditResult later finds the row. The serialized strings are
 * child object names, not texts. InitAuditList relies on Start having cached onself first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AuditUI : MonoBehaviour {

    private Transform onself;

    [SerializeField]
    private string list;
    [SerializeField]
    private Transform AuditUIChild;
    [SerializeField]
    private string name;
    [SerializeField]
    private string level;
    [SerializeField]
    private string rank;
    [SerializeField]
    private string time;
    [SerializeField]
    private string Yes;
    [SerializeField]
    private string No;

    [SerializeField]
    private Transform autoapply;

    private Transform GetChild(string _childName)
    {
        return onself.FindChild(_childName);
    }

    void Start ()
    {
        onself = transform;
    }


    /// <summary>
    /// Acts only when the auto-approve option is to be shown: it enables autoapply and hides its
    /// "gou" tick when the option is not selected. When the option is not to be shown, nothing
    /// changes.
    /// </summary>
    public void Set_auto(bool autoApproveApplyIsShow,bool autoApproveApplyIsSelected)
    {
        if(autoApproveApplyIsShow == true)
        {
            UISystemManager.uiManager.set_enable(autoapply, true, true);
            if(autoApproveApplyIsSelected == false)
            {
                autoapply.FindChild("gou").GetComponent<UISprite>().enabled = false;
            }
        }
    }

    #region 申请名单
    public void InitAuditList(List<CgetLegionApplyList> _list, int _curUserRoleLegionMemberLevel, bool autoApproveApplyIsShow, bool autoApproveApplyIsSelected)
    {    
        Debug.Log(autoApproveApplyIsShow+"___"+ autoApproveApplyIsSelected);
        //获取并设置_AuditUIChild
        SetChild();
        
        int a = _list.Count;

        Transform t = onself.FindChild(list);

        if (t == null)
            return;


        //子对象的起始点
        Vector3 _start = this.AuditUIChild.localPosition;

        // Rows go downward 75 units apart, starting at the template's own local position; the
        // third row sits at template y minus 150.
        for (int i = 0; i < a; i++)
        {
            GameObject _child = Instantiate(AuditUIChild.gameObject) as GameObject;
            _child.transform.parent = t;
            _child.transform.localScale = Vector3.one;

            //排列的间隔值
            if (i > 0)
                _start.y -= 75;

            _child.transform.localPosition = _start;
            _child.name = _list[i].legionApplyId.ToString();

            Transform _nameChild = _child.transform.FindChild(name);
            _nameChild.GetComponent<UILabel>().text = _list[i].userRoleName;

            Transform _levelChild = _child.transform.FindChild(level);
            _levelChild.GetComponent<UILabel>().text = _list[i].userRoleLevel.ToString();

            Transform _rankChild = _child.transform.FindChild(rank);
            _rankChild.GetComponent<UILabel>().text = _list[i].rankId.ToString();

            Transform _timeChild = _child.transform.FindChild(time);
            StartCoroutine(SetTime(_list[i].leaveTime, _timeChild));

            // For levels 2 and 3, both the sprite and the collider of each button are enabled. For
            // other levels the buttons keep the template's state.
            if (_curUserRoleLegionMemberLevel == 2 || _curUserRoleLegionMemberLevel == 3)
            {
                Transform _YesChild = _child.transform.FindChild(Yes);
                _YesChild.GetComponent<UISprite>().enabled = true;
                _YesChild.GetComponent<BoxCollider>().enabled = true;

                Transform _NoChild = _child.transform.FindChild(No);
                _NoChild.GetComponent<UISprite>().enabled = true;
                _NoChild.GetComponent<BoxCollider>().enabled = true;
            }
        }



    }


    /// <summary>
    /// 设置时间倒计时
    /// </summary>
    /// <param name="_time"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    IEnumerator SetTime(int _time, Transform t)
    {
        // The value is decremented before display, so a leaveTime of 3725 first shows 1:2:4
        // (3724/3600 = 1, 124/60 = 2, 3724 % 60 = 4). Fields are not zero-padded.
        _time -= 1;

        if (t == null)
            yield break;

        t.GetComponent<UILabel>().text = (_time / 3600).ToString() + ":" + (_time % 3600 / 60).ToString() + ":" + (_time % 60).ToString();
        yield return new WaitForSeconds(1);
        // Each tick starts a fresh coroutine on this component instead of looping. Once the count
        // is at or below 0 after its one-second wait, the whole row (the label's parent) is
        // destroyed.
        if (_time > 0)
            StartCoroutine( SetTime(_time, t));
        else
        {
            UISystemManager.uiManager.DestroyResources(t.parent.gameObject);
            yield break;
        }
            
    }


    /// <summary>
    /// 获取申请列表子对象
    /// </summary>
    void SetChild()
    {
        // A template assigned in the inspector wins; otherwise the AuditUIChild prefab is loaded
        // and cached.
        if (AuditUIChild != null)
            return;

        GameObject _child = Resources.Load("UI/ArmyGroup/AuditUIChild") as GameObject;

        AuditUIChild = _child.transform;
    }

    /// <summary>
    /// 销毁已近通过或者拒绝的对象
    /// </summary>
    /// <param name="_id"></param>
    public void SetAuditResult(int _id)
    {
        // Uses transform directly, so unlike InitAuditList it does not depend on Start; an id with
        // no matching row is ignored.
        Transform t =  this.transform.FindChild(list);

        Transform _target = t.FindChild(_id.ToString());

        if (_target != null)
            UISystemManager.uiManager.DestroyResources(_target.gameObject);
    }

    #endregion
}
