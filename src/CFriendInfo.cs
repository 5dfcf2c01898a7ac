/// <summary>
/// A friend on the lucky-tree screen; the player's own entry has userId -1.
/// </summary>
public class CFriendInfo
{
	public int userId;
	public int userRoleId;
	public string name;
	public int level;
	public int avataId;
	public int country;
	public bool waterAble;
	public bool pickAble;
}
