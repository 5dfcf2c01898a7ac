/// <summary>
/// 获取 成员列表
/// </summary>
public class CgetLegionMemberList
{
    /// <summary>
    /// Filled in ArmyGroup.SetLegionMemberList from reply keys that carry the same names as these
    /// fields.
    /// </summary>
    public int legionMemberId;
    public int legionId;
    public string userRoleName;
    public int userRoleLevel;
    public string jobName;
    public int rankId;
    public int contribution;
    public int legionMemberLevel;
    public string lastLoginTime;
    public bool isOnline;
}
