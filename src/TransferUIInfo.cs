/*
 * Fills the leader-transfer list with one row per member, cloned from the TransferChild template,
 * named by legionMemberId and labelled with the role name. Every row is first placed at the
 * template position, then the UIGrid on list lays them out. The template is loaded in Start when
 * unassigned, so SetMemberList needs Start to have run.
 */
using UnityEngine;
using System.Collections.Generic;

public class TransferUIInfo : MonoBehaviour {

    [SerializeField]
    private Transform list;

    [SerializeField]
    private Transform child;

    void Start()
    {
        if(child == null)
        {
            GameObject _resource= Resources.Load("UI/ArmyGroup/TransferChild") as GameObject;
            child = _resource.transform;
        }
    }

    /// <summary>
    /// 设置交接列表
    /// </summary>
    /// <param name="_list"></param>
    public void SetMemberList(List<CgetLegionMemberList> _list)
    {
        if (list == null)
            return;

        int _length = _list.Count;

        for (int i = 0; i < _length; i++)
        {
            GameObject _c = Instantiate(child.gameObject) as GameObject;
            _c.transform.parent = list;
            _c.transform.localScale = Vector3.one;

            Vector3 _p = this.child.localPosition;

            _c.transform.localPosition = _p;

            // Numeric row names let a click handler read the member id back with Convert.ToInt32.
            _c.name = _list[i].legionMemberId.ToString();

            Transform _t = _c.transform.FindChild("name");

            _t.GetComponent<UILabel>().text = _list[i].userRoleName;
        }

        list.GetComponent<UIGrid>().Reposition();
    }
}
