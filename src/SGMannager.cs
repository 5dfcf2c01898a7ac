using UnityEngine;

/// <summary>
/// The promotion (升官) page of the palace: the current and the next post with the reputation,
/// treasury and army-soul they need and bring, and whether promotion is possible now.
/// </summary>
public class SGMannager : MonoBehaviour
{
	/// <summary>
	/// One Palace.getPostionPage reply.
	/// </summary>
	public class SGDate
	{
		public string CurPostion;
		public int CurReputation;
		public int CurCoin;
		public int CurJianghun;
		public string CurMsg;
		public string NextPostion;
		public int NextReputation;
		public int NextCoin;
		public int NextJianghun;
		public string NextMsg;
		public bool Upgrade;
	}

	/// <summary>
	/// Post, reputation, treasury, army-soul and message: current and next.
	/// </summary>
	[SerializeField] private UILabel[] cur;
	[SerializeField] private UILabel[] next;
	[SerializeField] private Transform upgrade_btn;

	public void SetShengGuan(SGDate date)
	{
		string[] now = { date.CurPostion, date.CurReputation.ToString(), date.CurCoin.ToString(), date.CurJianghun.ToString(), date.CurMsg };
		string[] after = { date.NextPostion, date.NextReputation.ToString(), date.NextCoin.ToString(), date.NextJianghun.ToString(), date.NextMsg };
		for (int i = 0; i < now.Length; i++)
		{
			cur[i].text = now[i];
			next[i].text = after[i];
		}
		UISystemManager.uiManager.set_enable(upgrade_btn, date.Upgrade, true);
	}
}
