/*
 * When the popup starts, fills the full-score reward slots from the duplicate's score_reward data:
 * slot 0 asset, 1 jianghun, 2 gold, 3 reputation. A slot is enabled and labeled only when its
 * value is above zero; otherwise it is left as it is. The rewards array needs four entries for
 * every positive value to have a slot.
 */
using UnityEngine;

public class Inner_full_reward : MonoBehaviour
{
	[SerializeField]
	private Transform[] rewards;

	private void Start()
	{
		scoreReward scoreReward = UISystemManager.uiManager.duplicate.score_reward;
		if (scoreReward.asset > 0L)
		{
			Transform assetSlot = this.rewards[0];
			UISystemManager.uiManager.set_enable(assetSlot, true, false);
			assetSlot.FindChild("Label").GetComponent<UILabel>().text = scoreReward.asset.ToString();
		}
		if (scoreReward.jianghun > 0)
		{
			Transform jianghunSlot = this.rewards[1];
			UISystemManager.uiManager.set_enable(jianghunSlot, true, false);
			jianghunSlot.FindChild("Label").GetComponent<UILabel>().text = scoreReward.jianghun.ToString();
		}
		if (scoreReward.gold > 0L)
		{
			Transform goldSlot = this.rewards[2];
			UISystemManager.uiManager.set_enable(goldSlot, true, false);
			goldSlot.FindChild("Label").GetComponent<UILabel>().text = scoreReward.gold.ToString();
		}
		if (scoreReward.reputation > 0)
		{
			Transform reputationSlot = this.rewards[3];
			UISystemManager.uiManager.set_enable(reputationSlot, true, false);
			reputationSlot.FindChild("Label").GetComponent<UILabel>().text = scoreReward.reputation.ToString();
		}
	}
}
