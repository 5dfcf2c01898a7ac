/*
 * A buff row; DataBase keys it by ID, and buffName holds the BUFFicon column.
 */
using UnityEngine;

[System.SerializableAttribute]
public class buffInfo
{
    [ColumnMappingAttribute("ID")]
    public int ID;
    [ColumnMappingAttribute("BUFFicon")]
    public string buffName;
    [ColumnMappingAttribute("BUFF")]
    public int isBuff;
    [ColumnMappingAttribute("des")]
    public string des;
}
