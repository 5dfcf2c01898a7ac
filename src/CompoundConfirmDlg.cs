using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The bag's compound dialog (under the bag): from Tool.getCompoundInfo, what the chosen item
/// compounds into and how many can be made; the player picks how many (Right/Left) and confirms.
/// </summary>
public class CompoundConfirmDlg : CountConfirmDlg
{
	[SerializeField] private UILabel target;

	public void SetInfo(ISFSObject result)
	{
		target.text = result.GetUtfString("name");
		maxCount = System.Math.Max(1, result.GetInt("count"));
		unit = result.GetInt("cost");
		count = 1;
		ShowCount();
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
