using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The claim button of a level-up reward pack; Upgrade_presentManager sets which pack. The
/// recharge gift panel (Recharge_presentManager) and the recruit-heroes panel (General_presentManager)
/// have the same rows and claim with their own requests.
/// </summary>
public class Upgrade_click : MonoBehaviour
{
	public int reward_id;

	void OnClick()
	{
		SFSObject p = new SFSObject();
		p.PutInt("numId", reward_id);
		string cmd = "ActivityOpen.getActivityOpenUpgradeLevelReward";
		for (Transform t = transform; t != null; t = t.parent)
		{
			if (t.GetComponent<Recharge_presentManager>() != null)
			{
				cmd = "ActivityOpen.getActivityOpenRechargeReward";
			}
			if (t.GetComponent<General_presentManager>() != null)
			{
				cmd = "ActivityOpen.getActivityOpenRecruitHeroReward";
			}
		}
		_System.netWorld.Sendqestion(cmd, p, false);
	}
}
