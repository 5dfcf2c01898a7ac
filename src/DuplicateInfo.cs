/*
 * One CSV row filled column by column. DataBase groups these rows by id into lists in file order,
 * so many rows can share one id, unlike the other tables.
 */
using UnityEngine;

[System.SerializableAttribute]
public class DuplicateInfo
{
    [ColumnMappingAttribute("fbid")]
    public int id;
    [ColumnMappingAttribute("level")]
    public int level;
    [ColumnMappingAttribute("fbname")]
    public string dupName;
    [ColumnMappingAttribute("pointid")]
    public int pointId;
    [ColumnMappingAttribute("pointhead")]
    public string pointHead;
    [ColumnMappingAttribute("pointname")]
    public string pointName;
    [ColumnMappingAttribute("pointdec")]
    public string pointDes;
    [ColumnMappingAttribute("Combat background")]
    public string background;
}
