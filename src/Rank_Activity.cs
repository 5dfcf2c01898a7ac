using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The arena chest activity panel (Activity/Rank_activity_UI): its rules, and whether it runs now
/// (a chest time left), which rank_activityclick checks before going to the arena.
/// </summary>
public class Rank_Activity : MonoBehaviour
{
	[SerializeField]
	private UILabel rule;
	public bool isActOn;
	
	public void Set_info(ISFSObject result)
	{
		rule.text = result.GetUtfString("desc");
		isActOn = result.GetInt("challengeChestActTime") > 0;
	}
}
