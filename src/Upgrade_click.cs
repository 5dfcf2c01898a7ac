using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The claim button of a level-up reward pack; Upgrade_presentManager sets which pack.
/// </summary>
public class Upgrade_click : MonoBehaviour
{
	public int reward_id;

	void OnClick()
	{
		SFSObject p = new SFSObject();
		p.PutInt("numId", reward_id);
		_System.netWorld.Sendqestion("ActivityOpen.getActivityOpenUpgradeLevelReward", p, false);
	}
}
