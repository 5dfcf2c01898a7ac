using UnityEngine;

/// <summary>
/// Keyed by buffid in DataBase.externBuff, and the first row for an id wins.
/// </summary>
public class ExternalBuffInfo
{
    /// <summary>
    /// Buff的ID
    /// </summary>
    [ColumnMappingAttribute("buffid")]
    public int id;
    /// <summary>
    /// 额外Buff的名字
    /// </summary>
    [ColumnMappingAttribute("name")]
    public string name;
    /// <summary>
    /// 标题，按我理解就是描述的前部分
    /// </summary>
    [ColumnMappingAttribute("title")]
    public string title;
    /// <summary>
    /// 额外Buff的图标
    /// </summary>
    [ColumnMappingAttribute("icon")]
    public string icon;
}
