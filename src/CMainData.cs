/// <summary>
/// The player's main record, rebuilt from the server's "update" object by GameDate.SetMainDate.
/// </summary>
public class CMainData
{
	public int userId;
	public string userAccount;
	public int userRoleId;
	public string userRoleName;
	public int gender;
	public int occupationId;
	public int avataId;
	public int level;
	public int curExperience;
	public int maxExperience;
	/// <summary>
	/// Currency amounts are long, unlike the int stats, so totals beyond the int range still fit.
	/// </summary>
	public long gold;
	public long assets;
	public long jianghun;
	public int reputation;
	public int contryId;
	public int legionId;
	public int vipLevel;
	public string newbirdtaskid;
	public int userOwnTaskNum;

	public int worldBossState;
	public int worldBossInUserRoleId;
	public int worldBossInUserId;

	public bool isNewBird;
	public int newbieGuideType;
	public int newbieGuideStrongStageId;
	public int newbieGuideWeakStageId;
}
