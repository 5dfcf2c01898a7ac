/*
 * ID and text rows; DataBase keys them by id, first row wins.
 */
using UnityEngine;

[System.SerializableAttribute]
public class WarmmingInfo
{
    [ColumnMappingAttribute("ID")]
    public int id;
    [ColumnMappingAttribute("内容")]
    public string tex;
}
