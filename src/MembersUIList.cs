/*
 * Fills a legion member list. SetList clones a row template once per member under this object,
 * names each row after the member id, writes the member's fields into labels found by child name,
 * and has the UIGrid lay the rows out. Later changes come in through SetMemberType, which finds a
 * row again by that id name to change its job or remove it, so rows must keep their id names.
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
/// 军团成员列表
/// </summary>
public class MembersUIList : MonoBehaviour
{
        //自对象
        [SerializeField]
        Transform child;

        /// <summary>
        /// Names of the label children inside each row. Each name must match a child of the row,
        /// because GetUILable calls GetComponent on the found Transform directly; the null checks
        /// in SetTranformChildInfo only cover a found child that has no UILabel.
        /// </summary>
        [SerializeField]
        string contribution;

        [SerializeField]
        string level;

        [SerializeField]
        string position;

        [SerializeField]
        string name;

        [SerializeField]
        string rank;

        [SerializeField]
        string lastLoginTime;

        /// <summary>
        /// 设置列表信息
        /// </summary>
        public void SetList(List<CgetLegionMemberList> _list)
        {
                //初始化子节点
                InitChild();

                //设置数量
                int _count = _list.Count;

                for (int i = 0; i < _count; i++)
                {
                        GameObject _o = Instantiate(child.gameObject) as GameObject;
                        // Each clone is parented here, then its scale is reset to one and it gets
                        // the template's local position, so every row starts from the same spot
                        // before UIGrid.Reposition moves it.
                        _o.transform.parent = this.transform;
                        _o.transform.localScale = Vector3.one;
                        Vector3 _tran = child.localPosition;
                        _o.transform.localPosition = _tran;

                        //给名字
                        _o.name = _list[i].legionMemberId.ToString();
                        // The row's click component starts with the member's level as its job;
                        // SetJobName overwrites it when the member's job changes.
                        _o.GetComponent<ArmyImplicitClick>().job = _list[i].legionMemberLevel;

                        //设置传入进来的信息
                        SetTranformChildInfo(_o.transform, _list[i]);
                }

                //排序
                transform.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>
        /// 初始化节点对象
        /// </summary>
        void InitChild()
        {
                // A template set in the inspector is kept. Only an empty field loads the prefab
                // from Resources, and the result is stored in child, so the load happens once.
                if (child != null)
                        return;

                GameObject _o = Resources.Load("UI/ArmyGroup/MembersUIChild") as GameObject;
                child = _o.transform;
        }


        /// <summary>
        /// 初始化子节点信息
        /// </summary>
        /// <param name="_tran"></param>
        /// <param name="_l"></param>
        void SetTranformChildInfo(Transform _tran, CgetLegionMemberList _l)
        {
                UILabel _contributionLabel = GetUILable(_tran.FindChild(contribution));
                if (_contributionLabel != null)
                        _contributionLabel.text = _l.contribution.ToString();

                UILabel _levelLabel = GetUILable(_tran.FindChild(level));
                if (_levelLabel != null)
                        _levelLabel.text = _l.userRoleLevel.ToString();

                UILabel _positionLabel = GetUILable(_tran.FindChild(position));
                if (_positionLabel != null)
                        _positionLabel.text = _l.jobName;

                UILabel _nameLabel = GetUILable(_tran.FindChild(name));
                if (_nameLabel != null)
                {
                        // Offline members get an NGUI gray color tag before the name, shown as
                        // [6C6C6C] plus the name; online names keep the label's own color.
                        string _tmepName = string.Empty;
                        if (!_l.isOnline)
                                _tmepName = "[6C6C6C]";
                        _nameLabel.text = _tmepName + _l.userRoleName;
                }

                UILabel _rankLabel = GetUILable(_tran.FindChild(rank));
                if (_rankLabel != null)
                        _rankLabel.text = _l.rankId.ToString();
                


                UILabel _lastLoginTimeLabel = GetUILable(_tran.FindChild(lastLoginTime));
                if (_lastLoginTimeLabel != null)
                        _lastLoginTimeLabel.text = _l.lastLoginTime;
        }

        public void SetMemberType(MembersUI.MembersType _type, int _id)
        {
                // Ascension sets job 2 and down sets job 1 on the row whose name is the id; delete
                // removes that row.
                switch (_type)
                {
                        case MembersUI.MembersType.Ascension:
                                SetJobName(_id, 2);
                                break;
                        case MembersUI.MembersType.delete:
                                SetDelete(_id.ToString());
                                break;
                        case MembersUI.MembersType.down:
                                SetJobName(_id, 1);
                                break;
                }
        }

        public void SetJobName(int _name, int _jobName)
        {
                // Rows are named by member id in SetList, so an id with no row returns here
                // without any change.
                Transform _child = transform.FindChild(_name.ToString());
                if (_child == null)
                        return;
                ArmyImplicitClick _click = _child.GetComponent<ArmyImplicitClick>();
                _click.job = _jobName;
                // The new job is stored on the click component before SetoperationType is called,
                // so that call sees the updated value.
                _click.SetoperationType();
                UILabel _choose = GetUILable(_child.FindChild(position));
                if (_choose != null)
                {
                        string _temp = string.Empty;

                        // Job 1 shows 成员 and any other value shows 副军团长, which covers the two
                        // values SetMemberType passes.
                        if (_jobName == 1)
                                _temp = "成员";
                        else
                                _temp = "副军团长";

                        _choose.text = _temp;
                }

                
        }

        public void SetDelete(string _name)
        {
                // The row is found by its id string and its GameObject is destroyed through
                // UISystemManager; the FindChild result is used without a check, so the row must
                // exist.
                UISystemManager.uiManager.DestroyResources(transform.FindChild(_name).gameObject);
        }

        UILabel GetUILable(Transform c)
        {
                return c.GetComponent<UILabel>();
        }
}
