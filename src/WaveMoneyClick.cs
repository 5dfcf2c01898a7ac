/*
 * Handles clicks in the money-tree panel. The speed-up button opens a paid confirmation, the tree
 * effect asks to join, and Close refreshes legion info and removes the panel. Each check reads the
 * state kept by WaveMoney.
 */
using UnityEngine;

public class WaveMoneyClick : MonoBehaviour {

	void OnClick()
	{
		switch(transform.name)
		{
		case "button":
			SetButton();
			break;
		case "Close":
			SetClose();
			break;
		case "effect":
			SetChoose();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Sets the button.
	/// </summary>
	private void SetButton()
	{
		Transform root = UISystemManager.uiManager.transform;
		// From this button, WaveMoney sits two levels up; for the effect it is the direct parent.
		int time = transform.parent.parent.GetComponent<WaveMoney>().GetCoolLeaveTime();
		if(time <= 0)
		{
			return;
		}
		int costDia = 0;
		// The price depends on whole hours left: under one hour costs 10, then 20, 30 and 40. From
		// four hours on, the price equals the hour count, so 5 hours costs 5.
		int h = time / 3600;
		switch(h)
		{
		case 0: costDia = 10;break;
		case 1: costDia = 20;break;
		case 2: costDia = 30;break;
		case 3: costDia = 40;break;
		default: costDia = h;break;
		}
		ShowTip tip = root.GetComponent<ShowTip>();
		string s = "你确定花费" + costDia + "元宝来取消冷却";
		ClickTip.tipType = TipType.message;
		// The confirmation sends this request name; only tipType and message are set here.
		ClickTip.message = "Legion.accelerateLegionMoneyTreeCooldownTime";
		tip.InitTip(s,root,eShowTipType.Two);
	}

	/// <summary>
	/// Sets the choose.
	/// </summary>
	private void SetChoose()
	{
		WaveMoney t = transform.parent.GetComponent<WaveMoney>();
		// Joining is refused with a warning while the cooldown runs, or once the player has joined
		// this round.
		if(t.GetCoolLeaveTime() > 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming("军团摇钱冷却中",2);
			return;
		}
		if(t.GetParticipateWaveMoney())
		{
			UISystemManager.uiManager.Load_Tx_Warming("你已参与了本次摇钱",2);
			return;
		}
		_System.netWorld.SendQuestionScenceInfo("Legion.joinMoneyTree",false);
	}
		
	/// <summary>
	/// Sets the close.
	/// </summary>
	private void SetClose()
	{
		_System.netWorld.SendQuestionScenceInfo("Legion.getMyLegionInfo",false);
		Destroy(transform.parent.gameObject);
	}
}
