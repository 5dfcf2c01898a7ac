using UnityEngine;



/// <summary>
/// Has no fields or members; the guild list records follow in this file.
/// </summary>
public class ArmyClass {
	public ArmyClass(){}

}

/// <summary>
/// 军团LIST
/// </summary>
public class CgetLegionInfoList
{
    /// <summary>
    /// Guild ranking row, filled outside CsvImporter because these fields carry no
    /// ColumnMappingAttribute.
    /// </summary>
    public int rankId;             //军团排名
    public int legionId;           //军团ID
    public string legionName;          //军团名字
    public int legionLevel;               //军团等级
    public int ownMemberCount;        //当前成员数量
    public int maxMemberCount;        //成员上限数量
    public string contryName;      //国家名字
    public string leaderUserRoleName;  //军团长名字

}
/// <summary>
/// 军团申请LIST
/// </summary>
public class CgetMyLegionApplyList
{
    /// <summary>
    /// Guild application row, built in code like the ranking row.
    /// </summary>
    public int numId;
    public int legionApplyId;
    public string legionName;
    public string leaderUserRoleName;
    public int legionLevel;
    public int leaveTime;
}
