/*
 * One monster row that CsvImporter fills from its named columns. DataBase stores these rows by id,
 * and when two rows share an id, only the first one read is kept.
 */
using UnityEngine;

[System.SerializableAttribute]
public class MonsterInfo
{
    [ColumnMappingAttribute("monsterid")]
    public int id;
    [ColumnMappingAttribute("mode")]
    public string mod;
    [ColumnMappingAttribute("skillid")]
    public int skillID;
    [ColumnMappingAttribute("monstername")]
    public string monsterName;
    [ColumnMappingAttribute("level")]
    public int level;
    [ColumnMappingAttribute("roleicon")]
    public string roleicon;
    [ColumnMappingAttribute("skillshow")]
    public string skillshow;
    [ColumnMappingAttribute("wingtype")]
    public string wingtype;
    [ColumnMappingAttribute("Atk_Type")]
    public int Atk_Type;
}
