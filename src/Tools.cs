/*
 * One item row from CSV with Chinese headers. DataBase keys these rows by the string suoyin column
 * rather than by a number, and keeps the first row when an index repeats.
 */
using UnityEngine;

[System.SerializableAttribute]
public class Tools
{
    [ColumnMappingAttribute("图标编号")]
    public string tu_name;      //图标编号
    [ColumnMappingAttribute("道具索引")]
    public string suoyin;       //道具索引
    [ColumnMappingAttribute("道具名称")]
    public string name;         //道具名称
    [ColumnMappingAttribute("道具子类型")]
    public int subType;         //道具子类型
    [ColumnMappingAttribute("道具类型")]
    public int type;            //道具类型
    [ColumnMappingAttribute("道具品质")]
    public int quality;         //道具品质
    [ColumnMappingAttribute("道具描述")]
    public string desc;         //道具描述
    [ColumnMappingAttribute("售卖价格")]
    public int price;           //道具售卖价格


}
