/*
 * Help text rows, keyed in DataBase by the screen number string.
 */
using UnityEngine;

[System.SerializableAttribute]
public class instruction
{
    [ColumnMappingAttribute("界面编号")]
    public string scence_id;    //界面编号
    [ColumnMappingAttribute("说明内容")]
    public string des;          //说明内容
}
