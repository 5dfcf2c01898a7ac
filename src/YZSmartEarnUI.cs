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
	/// A push: a bidding has begun, so the page is asked for again.
	/// </summary>
	public void OnResponseNotifyBegin()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.getSmartEarnPage", false);
	}
}
