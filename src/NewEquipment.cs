/*
 * Fills the auto-equip popup from a server SFSObject describing one item. Set_Info copies the item
 * fields into a CitemInfo, and get_eqment_info fills every stat through getnum_percent, which
 * picks the non-zero one of two server fields. The name gets a quality colour prefix, and the icon
 * comes from the local tool table. get_bb_equip_type picks which single stat the value label
 * shows. Start turns screen clicks off; the popup's buttons in Newequip_Click turn them back on
 * when it closes.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// 弹出自动装备在新界面显示
/// </summary>
public class NewEquipment : MonoBehaviour
{
    [SerializeField]
    UISprite icon;
    [SerializeField]
    UILabel name;
    [SerializeField]
    UILabel value;

    void Start()
    {
        // Blocks screen clicks while the popup is open; Newequip_Click sets the flag back to true
        // on close or go.
        UIManager.isClickScreen = false;
    }

    public void Set_Info(ISFSObject o)
    {
        CitemInfo ii = new CitemInfo();
        ii.toolIndexName = o.GetUtfString("toolIndexName");
        ii.name = o.GetUtfString("name");
        ii.quality = o.GetInt("quality");
        ii.subtype = o.GetInt("subType");
        ii.type = o.GetInt("type");
        ISFSObject effect = o.GetSFSObject("effectValues");
        // effectValues must be present, because get_eqment_info reads from it without a null
        // check; each single stat object inside it may be absent.
        get_eqment_info(ii, effect);

        string q_color = _System.pubElemt.GetQuali_Color(ii.quality);
        name.text = q_color + ii.name.ToString();

        // toolIndexName must exist as a key in the local tool table for the icon lookup to
        // succeed.
        Tools add_tools = _System.dateBase.toolinfo[ii.toolIndexName];
        icon.spriteName = add_tools.tu_name;

        int equip_type = get_bb_equip_type(ii);
        // Type 0, meaning subtype 12 or above, leaves the value label as it was.
        switch (equip_type)
        {
            case 1:
                // The [00aeef] tag is NGUI colour markup that colours the "+value" part.
                value.text = "攻击" + "[00aeef]" + "+" + ii.attack.ToString();
                break;
            case 2:
                value.text = "防御" + "[00aeef]" + "+" + ii.defense.ToString();
                break;
            case 3:
                value.text = "血量" + "[00aeef]" + "+" + ii.life.ToString();
                break;
            case 4:
                // fight_speed is shown as a percentage: 0.25 * 100 gives "25%".
                value.text = "战意" + "[00aeef]" + "+" + (ii.fight_speed * 100).ToString() + "%";
                break;
        }
    }
    /// <summary>
    /// 获取装备
    /// </summary>
    private void get_eqment_info(CitemInfo item, ISFSObject effect)
    {
        // A stat whose object is missing from effectValues becomes 0 through getnum_percent.
        item.life   = getnum_percent(effect.GetSFSObject("hitPoint")); //生命值
        item.attack = getnum_percent(effect.GetSFSObject("attack")); //攻击力
        item.defense = getnum_percent(effect.GetSFSObject("defense")); //防御力
        item.power = getnum_percent(effect.GetSFSObject("power")); //武力
        item.command = getnum_percent(effect.GetSFSObject("command")); //统御力
        item.intelligence = getnum_percent(effect.GetSFSObject("intelligence")); //智谋
        item.hitrate = getnum_percent(effect.GetSFSObject("hitRate")); //命中几率
        item.critrate = getnum_percent(effect.GetSFSObject("critRate")); //暴击几率
        item.dodgerate = getnum_percent(effect.GetSFSObject("dodgeRate")); //闪避几率
        item.fight = getnum_percent(effect.GetSFSObject("fight")); //战力
        item.fight_speed = getnum_percent(effect.GetSFSObject("fight_speed")); //战速
        item.hurtadd = getnum_percent(effect.GetSFSObject("hurtAdd")); //伤害加成
        item.hurtavoidance = getnum_percent(effect.GetSFSObject("hurtAvoidance")); //伤害减免
    }
    /// <summary>
    /// 服务端取数值有两个字段 1个是值 1个是百分比 返回正确一个
    /// </summary>
    /// <param name="o"></param>
    /// <returns></returns>
    private double getnum_percent(ISFSObject o)
    {
        // number wins when it is non-zero: {number:30, percent:0.1} gives 30, {number:0,
        // percent:0.1} gives 0.1, and both zero gives 0.
        if (o == null)
            return 0d;
        if (o.GetDouble("number") != 0d)
            return o.GetDouble("number");
        if (o.GetDouble("percent") != 0d)
            return o.GetDouble("percent");
        return 0d;
    }
    /// <summary>
    /// 获取装备类型
    /// </summary>
    private int get_bb_equip_type(CitemInfo item)
    {
        // Subtypes below 8 show attack, 8 and 9 show defense, 10 shows life, and 11 shows
        // fight_speed; anything higher gives 0.
        if (item.subtype < 8)
        {
            return 1;
        }
        else if (item.subtype < 10)
        {
            return 2;
        }
        else if (item.subtype == 10)
        {
            return 3;
        }
        else if (item.subtype == 11)
        {
            return 4;
        }
        return 0;
    }
}
