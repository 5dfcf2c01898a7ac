using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The relay screen (YZ): the money bar and three tab pages, the caravan (Shangdui_UI), the
/// reception (Jiedai_UI) and the market (EasyEarn_UI). Each page asks for its data when it opens,
/// so a reply for a page that is not open is dropped.
/// </summary>
public class YZManager : MonoBehaviour
{
	public UILabel gold;
	public UILabel assets;
	
	void Start()
	{
		resetmoney();
	}
	
	public void resetmoney()
	{
		CMainData data = _System.gamedate.GetMainDate();
		gold.text = data.gold.ToString();
		assets.text = data.assets.ToString();
	}
	
	public Transform getShangduiTransfrom()
	{
		return transform.FindChild("Shangdui_UI");
	}
	
	public Transform getJiedatTransfrom()
	{
		return transform.FindChild("Jiedai_UI");
	}
	
	public void SetShangduiInfoFromSfs(ISFSObject result)
	{
		Transform tran = getShangduiTransfrom();
		if(tran != null)
		{
			tran.GetComponent<ShangduiUI>().SetInfoFromSfs(result);
		}
	}
	
	public void SetShangduiType(ISFSObject result)
	{
		Transform tran = getShangduiTransfrom();
		if(tran != null)
		{
			tran.GetComponent<ShangduiUI>().SetType(result);
		}
	}
	
	public void SetJiedaiInfoFromSfs(ISFSObject result)
	{
		Transform tran = getJiedatTransfrom();
		if(tran != null)
		{
			tran.GetComponent<JiedaiUI>().SetInfoFromSfs(result);
		}
	}
	
	public void OnResponseGetSmartEarnPage(ISFSObject result)
	{
		Transform tran = transform.FindChild("EasyEarn_UI");
		if(tran != null)
		{
			tran.GetComponent<YZSmartEarnUI>().SetPage(result);
		}
	}
	
	public void OnResponseSmartEarnBuy(ISFSObject result)
	{
		OnResponseSmartEarnTrade(result);
	}
	
	public void OnResponseSmartEarnBid(ISFSObject result)
	{
		OnResponseSmartEarnTrade(result);
	}
	
	public void OnResponseSmartEarnGetBackCoin(ISFSObject result)
	{
		OnResponseSmartEarnTrade(result);
	}
	
	public void OnResponseSmartEarnGetBackGoods(ISFSObject result)
	{
		OnResponseSmartEarnTrade(result);
	}
	
	/// <summary>
	/// A market trade is answered with its tip; the market page is asked for again to show it.
	/// </summary>
	private void OnResponseSmartEarnTrade(ISFSObject result)
	{
		UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("tips"), 1);
		_System.netWorld.SendQuestionScenceInfo("Relay.getSmartEarnPage", false);
	}
}
