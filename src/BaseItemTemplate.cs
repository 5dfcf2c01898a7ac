/*
 * Holds one GameObject field filled from the SpriteAnimation_ column.
 */
using UnityEngine;

[System.SerializableAttribute]
//技能数据的基类
public class BaseItemTemplate
{
    [ColumnMappingAttribute("SpriteAnimation_", ImportParam = @"SpriteAnimation/{0}")]
    public GameObject aninmation;
}
