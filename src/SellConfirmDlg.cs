using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The bag's sell dialog (UI/Bag/SellConfirmDlg, under the bag): how many of the chosen item to
/// sell (Right/Left, up to the count held) and what they sell for; Yes sells them with Tool.sell.
/// </summary>
public class SellConfirmDlg : MonoBehaviour
{
	[SerializeField] private UILabel countLabel;
	[SerializeField] private UILabel priceLabel;
	private int count = 1;
	private int maxCount = 1;
	private int price;

	void Start()
	{
		BagManager.GoodsInfo goods = transform.parent.GetComponent<BagManager>().GetCurSelectInfo();
		maxCount = goods.count;
		price = _System.dateBase.toolinfo[goods.toolIndexName].price;
		ShowCount();
	}

	void AddCount()
	{
		if (count < maxCount)
		{
			count++;
			ShowCount();
		}
	}

	void MinusCount()
	{
		if (count > 1)
		{
			count--;
			ShowCount();
		}
	}

	private void ShowCount()
	{
		countLabel.text = count.ToString();
		priceLabel.text = (price * count).ToString();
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
