/*
 * One weapon row. DataBase keys it by the weaponindex string, and WeaponsList searches sprite
 * frame names for its ModA text.
 */
using UnityEngine;

[System.SerializableAttribute]
public class WeaponsInfo
{
    [ColumnMappingAttribute("weaponindex")]
    public string weaponInfo;   //武器索引
    [ColumnMappingAttribute("weapontype")]
    public int type;            //武器类型
    [ColumnMappingAttribute("weaponmodnameA")]
    public string ModA;         //武器模型名
    [ColumnMappingAttribute("quality")]
    public int quality;         //武器品质
}
