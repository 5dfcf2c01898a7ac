/// <summary>
/// 声明角色信息
/// </summary>
public class CPlayerInfo
{
    /// <summary>
    /// Plain data holder with no logic; until something sets them, fields hold their defaults (0 or
    /// null).
    /// </summary>
    public int id;
    public string headName;
    public int gold;
    public int coin;
    public int level;
    public string name;
    public RoleCountry city;
    public CHero[] heros;
}

/// <summary>
/// 挑选角色性别信息
/// </summary>
public class CChooseCreateRoleInfo
{
    public string Name;
    public string ID;
    public string Des;
}
