using UnityEngine;

/// <summary>
/// Full-score reward popup: shows only the reward kinds with a positive amount.
/// </summary>
public class Inner_full_reward : MonoBehaviour
{
	/// <summary>
	/// Slots in a fixed order: asset, jianghun, gold, reputation; at least four are needed.
	/// </summary>
	[SerializeField]
	private Transform[] rewards;

	private void Start()
	{
		scoreReward scoreReward = UISystemManager.uiManager.duplicate.score_reward;
		if (scoreReward.asset > 0L)
		{
			Transform transform = this.rewards[0];
			UISystemManager.uiManager.set_enable(transform, true, false);
			transform.FindChild("Label").GetComponent<UILabel>().text = scoreReward.asset.ToString();
		}
		if (scoreReward.jianghun > 0)
		{
			Transform transform2 = this.rewards[1];
			UISystemManager.uiManager.set_enable(transform2, true, false);
			transform2.FindChild("Label").GetComponent<UILabel>().text = scoreReward.jianghun.ToString();
		}
		if (scoreReward.gold > 0L)
		{
			Transform transform3 = this.rewards[2];
			UISystemManager.uiManager.set_enable(transform3, true, false);
			transform3.FindChild("Label").GetComponent<UILabel>().text = scoreReward.gold.ToString();
		}
		if (scoreReward.reputation > 0)
		{
			Transform transform4 = this.rewards[3];
			UISystemManager.uiManager.set_enable(transform4, true, false);
			transform4.FindChild("Label").GetComponent<UILabel>().text = scoreReward.reputation.ToString();
		}
	}
}
