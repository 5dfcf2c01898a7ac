using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The lucky tree's side of the city (ScenceManager.Resoure): the items dropped around the tree
/// that the player taps to pick up, for the player's own city or the friend's city being visited,
/// and whether the tree can be watered. Picked items go back to the server by their index name
/// and count (ScenceManager, boss_test).
/// </summary>
public class LuckyTreeScence : MonoBehaviour
{
	public static bool isWaterAble = false;

	/// <summary>
	/// Parent of the tree's dropped items.
	/// </summary>
	public Transform DropDownList;
	/// <summary>
	/// Parent of the items that a dying world boss drops (BossDropItem).
	/// </summary>
	public Transform newDropDownList;
	/// <summary>
	/// How far from the tree the items fall.
	/// </summary>
	public float dropRadius = 3f;

	/// <summary>
	/// True while the items shown are the player's own, false in a visited friend's city.
	/// </summary>
	private bool isOnself = true;

	/// <summary>
	/// Asks for a friend's tree and items; the answer (LuckyTree.getLuckyTreeInfo) replaces the
	/// player's own items.
	/// </summary>
	public void RequestOtherLuckyTree(int userId)
	{
		DestroyAllitem();
		ResetGetStatus(false);
		SFSObject obj = new SFSObject();
		obj.PutInt("userId", userId);
		_System.netWorld.Sendqestion("LuckyTree.getLuckyTreeInfo", obj, false);
	}

	public void ResetGetStatus(bool onself)
	{
		isOnself = onself;
	}

	/// <summary>
	/// LuckyTree.getLuckyTreeInfo: the tree's dropped items (dropDownList: toolIndexName, count),
	/// whether it can be watered (waterAble) and the seconds until it drops again (coldDown), after
	/// which the city asks again. The one-key pick-up button shows while items lie around.
	/// </summary>
	public void SetGetLuckyTreeInfo(ISFSObject result)
	{
		DestroyItems(DropDownList);
		ISFSArray list = result.GetSFSArray("dropDownList");
		for (int i = 0; i < list.Count; i++)
		{
			ISFSObject o = list.GetSFSObject(i);
			CreateItem(o.GetUtfString("toolIndexName"), o.GetInt("count"), i, list.Count);
		}
		isWaterAble = result.GetBool("waterAble");
		if (_System.scence != null)
		{
			_System.scence.scenceEffect.SetIsWater(isWaterAble);
		}
		if (isOnself)
		{
			_System.Instance.ScenceLuckyTree(result.GetInt("coldDown"));
		}
		SetOnekeyGet();
	}

	/// <summary>
	/// LuckyTree.getDropDownReward: the item picked (toolIndexName, count) was given.
	/// </summary>
	public void SetGetDropDownReward(ISFSObject result)
	{
		string indexName = result.GetUtfString("toolIndexName");
		if (indexName != null && _System.dateBase.toolinfo.ContainsKey(indexName))
		{
			UISystemManager.uiManager.Load_Tx_Warming("获得" + _System.dateBase.toolinfo[indexName].name + "x" + result.GetInt("count"), 1);
		}
		if (UISystemManager.uiManager.transform.FindChild("Main_UI"))
		{
			UISystemManager.uiManager.mainInfo.update_money();
		}
		SetOnekeyGet();
	}

	/// <summary>
	/// Server notice "pick": someone else picked up one of the items shown (toolIndexName, count).
	/// </summary>
	public void SeverDeliveryNoticePick(ISFSObject pick)
	{
		string indexName = pick.GetUtfString("toolIndexName");
		int count = pick.GetInt("count");
		for (int i = 0; i < DropDownList.childCount; i++)
		{
			DropDownItemAttribute item = DropDownList.GetChild(i).GetComponent<DropDownItemAttribute>();
			if (item != null && item.item.indexName == indexName && item.item.count == count)
			{
				Destroy(item.gameObject);
				break;
			}
		}
	}

	public void DestroyAllitem()
	{
		DestroyItems(DropDownList);
		DestroyItems(newDropDownList);
	}

	/// <summary>
	/// Shows or hides the items with the city (the city camera on or off).
	/// </summary>
	public void SetIsShowScecneItem(bool show)
	{
		DropDownList.gameObject.SetActiveRecursively(show);
		newDropDownList.gameObject.SetActiveRecursively(show);
	}

	private void CreateItem(string indexName, int count, int i, int all)
	{
		GameObject model = Resources.Load("Building/item") as GameObject;
		GameObject o = Instantiate(model) as GameObject;
		o.name = "item";
		Transform t = o.transform;
		t.parent = DropDownList;
		// Spread evenly round the tree.
		double angle = i * System.Math.PI * 2 / all;
		t.localPosition = new Vector3((float)System.Math.Cos(angle) * dropRadius, 0f, (float)System.Math.Sin(angle) * dropRadius);
		DropDownItemAttribute item = o.GetComponent<DropDownItemAttribute>();
		if (item == null)
		{
			item = o.AddComponent<DropDownItemAttribute>();
		}
		item.item.indexName = indexName;
		item.item.count = count;
		o.SetActiveRecursively(DropDownItemAttribute.isOpenPlay);
	}

	private void DestroyItems(Transform list)
	{
		for (int i = 0; i < list.childCount; i++)
		{
			Destroy(list.GetChild(i).gameObject);
		}
		// Destroy waits for the end of the frame; the items leave the list now.
		list.DetachChildren();
	}

	private void SetOnekeyGet()
	{
		UIManager m = UISystemManager.uiManager;
		bool have = DropDownList.childCount > 0 || newDropDownList.childCount > 0;
		if (m.transform.FindChild("Main_UI"))
		{
			m.mainInfo.set_onekey_get(have);
		}
		else if (m.transform.FindChild("Visit_UI"))
		{
			m.visitUI.set_onekey_get(have);
		}
	}
}
