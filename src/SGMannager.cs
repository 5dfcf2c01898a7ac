/// <summary>
/// Holds the record of the palace's promotion (升官) page; GZManager shows it.
/// </summary>
public class SGMannager
{
	/// <summary>
	/// One Palace.getPostionPage reply: the current and the next post with the reputation,
	/// treasury and army-soul they need and bring, and whether promotion is possible now.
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
}
