/// <summary>
/// A friend's lucky tree as the player visits it (LuckyTreeManager.SetotherLuckTree).
/// </summary>
public class COtherLuckyTree
{
	public string roleName;
	public int level;
	public int experience;
	public int maxExperience;
	public int waterTime;
	public int waterReward;
	public int waterTimeOther;
	public int waterTimeOtherMax;
	public CFriendInfo[] friendInfo;
}
