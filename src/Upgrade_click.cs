using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The claim button of a level-up reward pack; Upgrade_presentManager sets which pack. The
/// recharge gift panel (Recharge_presentManager) has the same rows and claims with its own request.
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
		}
		_System.netWorld.Sendqestion(cmd, p, false);
	}
}
