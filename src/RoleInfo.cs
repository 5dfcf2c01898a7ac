/*
 * One character row filled by CsvImporter from columns with Chinese headers. DataBase keys these
 * rows by id and keeps the first row when an id repeats.
 */
using UnityEngine;

[System.SerializableAttribute]
public class RoleInfo
{
    [ColumnMappingAttribute("ID")]
    public int id;
    [ColumnMappingAttribute("名字")]
    public string name;
    [ColumnMappingAttribute("头像")]
    public string headName;
    [ColumnMappingAttribute("技能ID")]
    public int skillId;
    [ColumnMappingAttribute("模型名字")]
    public string MoName;
    [ColumnMappingAttribute("国家")]
    public int city;
    [ColumnMappingAttribute("描述")]
    public string des;
    [ColumnMappingAttribute("Atk_Type")]
    public int Atk_Type;
}
