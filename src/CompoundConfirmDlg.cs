using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The bag's compound dialog (under the bag): from Tool.getCompoundInfo, what the chosen item
/// compounds into and how many can be made; the player picks how many (Right/Left) and confirms.
/// </summary>
public class CompoundConfirmDlg : MonoBehaviour
{
	[SerializeField] private UILabel target;
	[SerializeField] private UILabel countLabel;
	[SerializeField] private UILabel costLabel;
	private int count = 1;
	private int maxCount = 1;
	private int cost;

	public void SetInfo(ISFSObject result)
	{
		target.text = result.GetUtfString("name");
		maxCount = System.Math.Max(1, result.GetInt("count"));
		cost = result.GetInt("cost");
		count = 1;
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
		costLabel.text = (cost * count).ToString();
	}

	public void ConfirmCompound()
	{
		transform.parent.GetComponent<BagManager>().ConfirmCompound(count);
	}

	public void Close()
	{
		UISystemManager.uiManager.DestroyResources(gameObject);
	}
}
