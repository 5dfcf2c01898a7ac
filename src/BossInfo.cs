/*
 * One boss row filled by CsvImporter; DataBase keys these rows by ID in both the world boss table
 * and the army boss table.
 */
using UnityEngine;

[System.SerializableAttribute]
public class BossInfo
{
    [ColumnMappingAttribute("BossID")]
    public int ID;
    [ColumnMappingAttribute("name")]
    public string bossName;
    [ColumnMappingAttribute("mod")]
    public string modPath;
    [ColumnMappingAttribute("magic")]
    public string magic;
    [ColumnMappingAttribute("target")]
    public int target;
    [ColumnMappingAttribute("time")]
    public int time;
}
