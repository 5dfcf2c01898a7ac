using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The market page of the relay screen (EasyEarn_UI): the market price and my goods and coins in
/// it; while a bidding runs its own page (EasyEarnIng_UI) opens inside.
/// </summary>
public class YZSmartEarnUI : MonoBehaviour
{
	public UILabel m_price;
	public UILabel m_goods;
	public UILabel m_coin;
	/// <summary>
	/// How many goods to buy or sell.
	/// </summary>
	public UILabel m_num;
	
	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.getSmartEarnPage", false);
	}
	
	public void SetPage(ISFSObject result)
	{
		m_price.text = result.GetInt("marketPrice").ToString();
		m_goods.text = result.GetInt("goodsCount").ToString();
		m_coin.text = result.GetInt("coin").ToString();
		if(result.GetBool("isBidding"))
		{
			UISystemManager.uiManager.GetLoadUI("YZ", transform, "EasyEarnIng_UI", false);
			transform.FindChild("EasyEarnIng_UI").GetComponent<YZEasyEarnIng_UI>().OnResponseNotifyUpdateNewBid(result);
		}
	}
	
	/// <summary>
	/// The page's buttons (UIButtonMessage): goods bought or sold at the market price, and my coin
	/// or goods taken back out of the market.
	/// </summary>
	void Buy()
	{
		Trade("Relay.smartEarnBuy");
	}
	
	void Sell()
	{
		Trade("Relay.smartEarnSell");
	}
	
	void GetBackCoin()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.smartEarnGetBackCoin", false);
	}
	
	void GetBackGoods()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.smartEarnGetBackGoods", false);
	}
	
	private void Trade(string cmd)
	{
		int count;
		int.TryParse(m_num.text, out count);
		SFSObject obj = new SFSObject();
		obj.PutInt("count", count);
		_System.netWorld.Sendqestion(cmd, obj, false);
	}
	
	/// <summary>
	/// A push: a bidding has begun, so the page is asked for again.
	/// </summary>
	public void OnResponseNotifyBegin()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.getSmartEarnPage", false);
	}
}
