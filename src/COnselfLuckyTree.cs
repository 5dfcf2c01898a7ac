/// <summary>
/// The player's own lucky tree (LuckyTreeManager.SetOneselfLuckTree).
/// </summary>
public class COnselfLuckyTree
{
	public string roleName;
	public int level;
	public int experience;
	public int maxExperience;
	public int waterTime;
	public int waterReward;
	public int ruyiguoCount;
	public LuckyTreeReward[] luckyReward;
	public LuckyTreeReward[] NextluckyReward;
	public string[] record;
	public CFriendInfo[] friendInfo;
}
