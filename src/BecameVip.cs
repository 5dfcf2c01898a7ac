/*
 * Shows the player's VIP rank badge and a count of up to two digits. Awake fills them once from
 * GameDate. Start clears UIManager.isClickScreen, and VipClick sets it back to true when this
 * popup is closed.
 */
using UnityEngine;

public class BecameVip : MonoBehaviour {

	[SerializeField]
	private Transform vip_rank ;
	[SerializeField]
	private UISprite num1;
	[SerializeField]
	private UISprite num2;
	[SerializeField]
	private UISprite num3;


	void Awake()
	{
		Setvip ();
	}

	// Use this for initialization
	void Start () {
		UIManager.isClickScreen = false;
	}
	

	private void Setvip()
	{
		// The real rank and count are shown only when vippower exists and its count is nonzero.
		// Otherwise rank 0 and count 0 are shown.
		if (GameDate.vippower != null && GameDate.vippower.PowerCount != 0) {
			Set_VipRank(_System.gamedate.GetMainDate().vipLevel);
			Set_PowerCount(GameDate.vippower.PowerCount);		
		}
		else 
		{
			Set_VipRank(0);
			Set_PowerCount(0);
		}
	}


	/// <summary>
	/// Ranks map to four badge sprites in groups of three, so 5 gives "rank2" and 10 gives "rank4".
	/// Any rank outside 1 to 10, 0 included, shows "rank1" and "num1".
	/// </summary>
	private void Set_VipRank(int rank)
	{
		UISprite vip_sprite =  vip_rank.FindChild("Vip").GetComponent<UISprite>();
		switch (rank) 
		{
		case 1:
		case 2:
		case 3: 
			vip_sprite.spriteName = "rank1";
			break;
		case 4:
		case 5:
		case 6:
			vip_sprite.spriteName = "rank2";
			break;
		case 7:
		case 8:
		case 9:
			vip_sprite.spriteName = "rank3";
			break;
		case 10:
			vip_sprite.spriteName = "rank4";
			break;
		default:
			vip_sprite.spriteName = "rank1";
			break;
		}
		if (rank > 0 && rank <= 10) {
			vip_rank.FindChild("num").GetComponent<UISprite> ().spriteName = "num" + rank;	
		} else {
			vip_rank.FindChild("num").GetComponent<UISprite>().spriteName = "num1";
		}


	}

	/// <summary>
	/// Counts below 10 use num1 alone. From 10 up, num2 shows the tens and num3 the units, so 37
	/// shows "n3" and "n7".
	/// </summary>
	private void Set_PowerCount(int num)
	{
		if (num < 10) {
			num1.spriteName = "n" + num;
			num1.enabled = true;
			num2.enabled = false;
			num3.enabled = false;
		} 
		else 
		{
			num2.spriteName = "n" + (num/10);
			num3.spriteName = "n" + (num%10);
			num1.enabled = false;
			num2.enabled = true;
			num3.enabled = true;
		}
	}
}
