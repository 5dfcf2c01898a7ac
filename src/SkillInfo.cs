/*
 * One skill row from CSV. It carries up to two effects, each with an effect name, a target and a
 * value, plus a duration, a buff id and icon names. DataBase keys these rows by skillID, not
 * roleID, so several rows with the same roleID are all kept.
 */
using UnityEngine;

[System.SerializableAttribute]
public class SkillInfo
{  
    [ColumnMappingAttribute("roleID")]
    public int roleID;
    [ColumnMappingAttribute("rolename")]
    public string name;         //角色名
    [ColumnMappingAttribute("skillID")]
    public int skillID;         //技能ID
    [ColumnMappingAttribute("skillicon")]
    public string texture;      //技能贴图
    [ColumnMappingAttribute("skillname")]
    public string skillName;    //技能名
    [ColumnMappingAttribute("explain")]
    public string des;          //技能描述
    [ColumnMappingAttribute("magic1")]
    public string modName1;     //作用特效名1
    [ColumnMappingAttribute("target1")]
    public int Obj1;            //影响谁1
    [ColumnMappingAttribute("change1")]
    public int chang1;          //作用数值(伤害数值)1
    [ColumnMappingAttribute("time")]
    public int time;            //持续时间
    [ColumnMappingAttribute("magic2")]
    public string modName2;     //作用特效名2
    [ColumnMappingAttribute("target2")]
    public int Obj2;            //影响谁2
    [ColumnMappingAttribute("change2")]
    public int chang2;          //作用数值(伤害数值)2
    [ColumnMappingAttribute("BUFFID")]  
    public int buffID;          //技能BUFFID
    /// <summary>
    /// Only the second effect has a speed column; the first effect has none.
    /// </summary>
    [ColumnMappingAttribute("speed2")]
    public int speed2;          //技能2速度
    [ColumnMappingAttribute("picture")]
    public string pic;          //技能Buff图片
}
