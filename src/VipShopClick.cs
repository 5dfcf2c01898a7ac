/*
 * Handles clicks on VIP shop buttons and reward slots. Named buttons close, jump or toggle the
 * four-unit option. Any other name is treated as a slot and buys through the parent VipShop, using
 * the id and cut_num that Set_ui stored.
 */
using UnityEngine;

public class VipShopClick : MonoBehaviour {

	public int id = -1;
	public int cut_num ;

	void OnClick()
	{
		string name = transform.name;

		switch (name) {
		case "close" :
			UISystemManager.uiManager.jump_to_ui(jump_type.MAIN,jump_from.None);
			break;
		case "buy_4":    				   
				Set_gou();
			break;
		case "click_xunbao":
			UISystemManager.uiManager.jump_to_ui(jump_type.XB,jump_from.None);
			break;
		default :
			Setbuy();
			break;
		}
	}

	private void Setbuy()
	{
		// An id of -1 means Set_ui never filled this slot, so the click is ignored.
		if (id == -1) {
			return;		
		}
		transform.parent.GetComponent<VipShop> ().Buy(transform.name ,id,cut_num);
	}


	/// <summary>
	/// The sprite's visibility acts as a checkbox, and buy_4 mirrors it.
	/// </summary>
	private void Set_gou()
	{
		VipShop Shop = transform.parent.GetComponent<VipShop> ();
		UISprite buy = transform.GetComponent<UISprite>();
		if (!buy.enabled) 
		{
			buy.enabled = true;
			Shop.buy_4 = true;		
		} else {
			buy.enabled = false;
			Shop.buy_4 = false;
		}

	}
}
