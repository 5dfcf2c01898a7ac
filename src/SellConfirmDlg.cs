using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The bag's sell dialog (UI/Bag/SellConfirmDlg, under the bag): how many of the chosen item to
/// sell (Right/Left, up to the count held) and what they sell for; Yes sells them with Tool.sell.
/// </summary>
public class SellConfirmDlg : CountConfirmDlg
{
	void Start()
	{
		BagManager.GoodsInfo goods = transform.parent.GetComponent<BagManager>().GetCurSelectInfo();
		maxCount = goods.count;
		unit = _System.dateBase.toolinfo[goods.toolIndexName].price;
		ShowCount();
	}

	void ClickYes()
	{
		BagManager bag = transform.parent.GetComponent<BagManager>();
		SFSObject parm = new SFSObject();
		parm.PutInt("myToolId", bag.GetCurSelectInfo().myToolId);
		parm.PutInt("count", count);
		bag.SetSellData(count);
		_System.netWorld.Sendqestion(Constants.Tool_sell, parm, false);
		UISystemManager.uiManager.DestroyResources(gameObject);
	}
}
