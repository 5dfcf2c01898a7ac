/*
 * Runs the VIP shop page. It shows currency totals, fills numbered reward slots from a server item
 * list, and confirms a purchase before sending it. Set_ui writes each entry into a child
 * "reward_N" and stores its id and discount count on that slot's VipShopClick. A slot click calls
 * Buy, which prices the order and opens a confirmation box that names Send_buy. Set_BuySuccess
 * refreshes money and requests page 1 of the shop again.
 */
using UnityEngine;

public class VipShop : MonoBehaviour {

	[SerializeField]
	private UILabel des;
	[SerializeField]
	private UIAtlas reward_a;
	[SerializeField]
	private UIAtlas item_a;
	[SerializeField]
	private UIAtlas cailiao_a;

	[SerializeField]
	private UILabel assets;
	[SerializeField]
	private UILabel reputation;
	[SerializeField]
	private UILabel jianghun;
	[SerializeField]
	private UILabel gold;


	/// <summary>
	/// Toggled by the "buy_4" button in VipShopClick. When true, an order is for four units instead
	/// of one.
	/// </summary>
	public bool buy_4 = false;
	/// <summary>
	/// Set in Buy and sent by Send_buy. It stays -1 until the first Buy call.
	/// </summary>
	private int buy_id = -1;
	private int buy_count = 1;

	void Awake()
	{
		Set_money ();
	}

	private void Set_money()
	{
		CMainData main = _System.gamedate.GetMainDate();
		_System.gamedate.SetMoney(assets,main.assets);
		_System.gamedate.SetMoney(gold,main.gold);
		_System.gamedate.SetMoney(reputation,main.reputation);
		_System.gamedate.SetMoney(jianghun,main.jianghun);
	}

	public void Set_ui(Sfs2X.Entities.Data.ISFSObject result)
	{
		string desc = result.GetUtfString ("desc");
		des.text = desc;
		Sfs2X.Entities.Data.ISFSArray itemList = result.GetSFSArray ("itemList");

		int starp = 1;
		int aim = itemList.Count;
		// Entries fill slots from 1 upward, and the loop stops at the first missing slot. So 8
		// entries with 6 slots fill 6 slots.
		for (; starp <= aim; starp++) 
		{
			Sfs2X.Entities.Data.ISFSObject data = itemList.GetSFSObject(starp-1);
			Transform reward = transform.FindChild("reward_"+(starp));
			if(reward == null)break;
			

			UILabel name = reward.FindChild("name").GetComponent<UILabel>();
			name.text = data.GetUtfString("toolName");


			UISprite logo = reward.FindChild("logo").GetComponent<UISprite>();
			string resource_name = data.GetUtfString("toolIndexName");
			// Currency names are already sprite names. Every other index name is looked up in
			// toolinfo to get its sprite name.
			switch (resource_name) {

			case "assets":
			case "gold":
			case "reputation":
			case "jianghun":break;
			default :
				Tools tool = _System.dateBase.toolinfo[data.GetUtfString("toolIndexName")];
				resource_name = tool.tu_name ;break;
			}
			// The atlas is chosen before spriteName is set, so the sprite is found in that atlas.
			Set_atlas(logo,resource_name);
			logo.spriteName = resource_name;
			logo.enabled = true;
			string id = data.GetUtfString("id");
			VipShopClick vip_click =  reward.GetComponent<VipShopClick>();
			vip_click.id =  System.Convert.ToInt32(id);
			

			vip_click.cut_num = data.GetInt("discountCount");

			reward.FindChild("cost").GetComponent<UILabel>().text = data.GetUtfString("cost");
			string tx = data.GetUtfString("toolCount");

			// A count other than "1" is prefixed to the name, so "10" and "Gem" give "10Gem".
			if(tx != "1")
			{
				name.text = tx + name.text;
			}

			UISprite cost_type=  reward.FindChild("Sprite (gold)").GetComponent<UISprite>();
			string cost_name = data.GetUtfString("costType");
			// Only cost types "1" to "3" change the sprite. Any other value keeps the current one.
			switch(cost_name)
			{
			case "1":cost_type.spriteName = "assets";break;
			case "2":cost_type.spriteName = "gold";break;
			case "3":cost_type.spriteName = "jianghun";break;
			}

			UISprite cost_half =  reward.FindChild("half").GetComponent<UISprite>();
			bool isDiscount = data.GetBool("isDiscount");
			if(isDiscount)
			{
				cost_half.enabled = true;
			}
			else
			{
				cost_half.enabled = false;
			}

		}
    }

	public void Set_BuySuccess()
	{
		UISystemManager.uiManager.Load_Tx_Warming ("购买成功", 1);
		Sfs2X.Entities.Data.SFSObject toolInfo = new Sfs2X.Entities.Data.SFSObject ();
		toolInfo.PutInt ("page", 1);
		Set_money ();
		_System.netWorld.Sendqestion("VipShop.getShopItems",toolInfo,false);
	}


	/// <summary>
	/// Keeps the current atlas if it holds the sprite. Otherwise it tries reward_a, then item_a,
	/// then cailiao_a. If none has the sprite, the atlas is left unchanged.
	/// </summary>
	private void Set_atlas(UISprite uis,string name)
	{
		if (uis.atlas.GetSprite (name) != null)
			return;
		if (reward_a.GetSprite (name) != null)
		{
			uis.atlas = reward_a;
			return;
		}
		if (item_a.GetSprite (name) != null)
		{
			uis.atlas = item_a;
			return;
		}
		if (cailiao_a.GetSprite (name) != null)
		{
			uis.atlas = cailiao_a;
			return;
		}
	}

	public void Buy(string name,int num,int cut_count)
	{
		Transform reward = transform.FindChild(name);
		// The cost label must hold a plain integer for this parse to succeed.
		int cost = System.Convert.ToInt32 (reward.FindChild ("cost").GetComponent<UILabel> ().text);
		string goods_name =  reward.FindChild ("name").GetComponent<UILabel> ().text;
		buy_id = num;

		if (buy_4) {
			if(cut_count > 0)
			{
				// cut_count units are charged the listed cost, and the rest are charged cost/8*10
				// in integer math. Example: cost 36 with cut_count 1 gives 36 + 3*(4*10) = 156.
				cost = cut_count*cost + (4 -cut_count)*(cost/8*10);
			}
			else
				cost = cost*4;
			goods_name += "[-]X4";
		} 
		else 
		{

			goods_name += "[-]X1";
		}
		// Send_buy is referenced only by this string, so a rename must be matched here.
		UISystemManager.uiManager.GoldUseMessageBox (transform, "vipshop",cost , "Send_buy", "你确定花费", "元宝购买[00aeef]" +goods_name+"?", 32);

	}

	private void Send_buy()
	{
		// buy_4 is read again here, so toggling it between Buy and confirming changes the count
		// that is sent.
		if (buy_4) {
			buy_count = 4;

		}else
			buy_count = 1;

		Sfs2X.Entities.Data.SFSObject toolInfo = new Sfs2X.Entities.Data.SFSObject ();
		toolInfo.PutInt ("itemId", buy_id);
		toolInfo.PutInt ("buyCount", buy_count);

		_System.netWorld.Sendqestion("VipShop.buyShopItem",toolInfo,false);
	}


}
