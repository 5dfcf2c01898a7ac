/*
 * A component whose id, world and des fields are mapped to the CSV columns of the same names.
 */
using UnityEngine;

public class SuperManInfo : MonoBehaviour {
    /// <summary>
    /// 某属性管随机动态显示配置
    /// </summary>
    [ColumnMappingAttribute("id")]
    public int id;              //地图ID

    [ColumnMappingAttribute("world")]
    public string world;      //世界地图

    [ColumnMappingAttribute("des")]
    public string des;              //描述
}
