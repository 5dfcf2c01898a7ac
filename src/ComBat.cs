/*
 * Fills a battle popup with one role's name, skill, level, health and morale, then destroys the
 * popup two seconds after Start. SetComBatInfo clamps health to 0 through max and morale to 0
 * through 100 on the passed info, writes the labels, and sizes each bar by scaling its stored base
 * x.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComBat : MonoBehaviour 
{
    [SerializeField]
    UILabel name;           //姓名
    [SerializeField]
    UILabel skillName;      //技能姓名
    [SerializeField]
    UILabel level;          //等级
    [SerializeField]
    UILabel t_blood;        //血量文字
    [SerializeField]
    UILabel t_moral;        //斗志文字
    [SerializeField]
    UISprite blood;         //血量
    [SerializeField]
    UISprite moral;         //斗志
    [SerializeField]
    Vector3 bloodPos;       //血量位置
    [SerializeField]
    Vector3 moralPos;       //斗志位置
    [SerializeField]
    UILabel skill_des;      //技能描述

    /// <summary>
    /// 设置战斗场景信息
    /// </summary>
    public void SetComBatInfo(CurrentBattleRoleInfo _info)
    {
        // The color entry is picked at quality minus one, so quality 1 uses the first entry; the
        // entry is prefixed to the name.
        name.text = _System.pubElemt.GetCol()[_info.quality - 1] + _info.name;
        skillName.text = _info.skillName;
        skill_des.text = _info.skillDes;
        level.text = "LV" + _info.level;

        if (_info.curBlood > _info.mxBlood)
        {
            _info.curBlood = _info.mxBlood;
        }
        else if (_info.curBlood < 0)
        {
            _info.curBlood = 0;
        }

        string p;
        long v_p = _info.mxBlood;
        // Large maxima are shortened with integer division, which truncates: 250,000,000 gives 2亿
        // and 15,000,000 gives 1千万, while values up to 999,999 print in full.
        if (v_p > 99999999)
        {
            p = v_p / 100000000 + "亿";
        }
        else if (v_p > 9999999)
        {
            p = v_p / 10000000 + "千万";
        }
        else if (v_p > 999999)
        {
            p = v_p / 1000000 + "百万";
        }
        else
        {
            p = v_p.ToString();
        }
        t_blood.text = _info.curBlood.ToString() + "/" + p;

        if (_info.curMorale > 100)
        {
            _info.curMorale = 100;
        }
        else if (_info.curMorale < 0)
        {
            _info.curMorale = 0;
        }
        t_moral.text = _info.curMorale.ToString("F0") + "/100";
        // The bar's x is the serialized base x times the fill fraction, so 300 of 1200 health
        // gives a quarter of the base width; y and z keep their base values.
        bloodPos.x *= _info.curBlood / (float)_info.mxBlood;
        moralPos.x *= (float)_info.curMorale / 100;
        blood.transform.localScale = bloodPos;
        moral.transform.localScale = moralPos;
    }

    void Start()
    {
        StartCoroutine(DeleteItself());
    }

    IEnumerator DeleteItself()
    {
        yield return new WaitForSeconds(2f);
        Destroy(transform.gameObject);
    }
}
