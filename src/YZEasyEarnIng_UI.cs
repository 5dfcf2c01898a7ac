using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The bidding page inside the market page, kept up to date by the server's smartEarn pushes: the
/// market price, my bid, the highest bid and its bidder, and the lots left.
/// </summary>
public class YZEasyEarnIng_UI : MonoBehaviour
{
	public UILabel m_price;
	public UILabel m_myBid;
	public UILabel m_highest;
	public UILabel m_count;
	/// <summary>
	/// The price to bid.
	/// </summary>
	public UILabel m_bid;
	
	/// <summary>
	/// The page's buttons (UIButtonMessage): a bid at the price written, and the bidding's state
	/// asked for.
	/// </summary>
	void Bid()
	{
		int price;
		int.TryParse(m_bid.text, out price);
		SFSObject obj = new SFSObject();
		obj.PutInt("price", price);
		_System.netWorld.Sendqestion("Relay.smartEarnBid", obj, false);
	}
	
	void GetBidInfo()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.smartEarnGetBidInfo", false);
	}
	
	public void OnResponseUpdateMarketPrice(ISFSObject result)
	{
		m_price.text = result.GetInt("marketPrice").ToString();
	}
	
	public void OnResponseUpdateBidPrice(ISFSObject result)
	{
		m_myBid.text = result.GetInt("bidPrice").ToString();
	}
	
	public void OnResponseNotifyHighestInNotYou(ISFSObject result)
	{
		UISystemManager.uiManager.Load_Tx_Warming("您的出价已被超过", 2);
		OnResponseNotifyUpdateNewBid(result);
	}
	
	public void OnResponseNotifyUpdateNewBid(ISFSObject result)
	{
		m_highest.text = result.GetUtfString("highestName") + " " + result.GetInt("highestPrice");
	}
	
	public void OnResponseUpdateLeaveCount(ISFSObject result)
	{
		m_count.text = result.GetInt("leaveCount").ToString();
	}
	
	/// <summary>
	/// The bidding is over: its tip is shown, this page closes and the market page is asked for
	/// again.
	/// </summary>
	public void OnResponseEnd(ISFSObject result)
	{
		UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("tips"), 1);
		Destroy(gameObject);
		_System.netWorld.SendQuestionScenceInfo("Relay.getSmartEarnPage", false);
	}
}
