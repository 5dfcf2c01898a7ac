using UnityEngine;

/// <summary>
/// The bag's dialogs that ask how many of the chosen item (its sell and compound dialogs): Right and
/// Left (BagClick) step the count between 1 and maxCount, and the dialog shows what that many come
/// to at unit each.
/// </summary>
public class CountConfirmDlg : MonoBehaviour
{
	[SerializeField] private UILabel countLabel;
	[SerializeField] private UILabel totalLabel;
	protected int count = 1;
	protected int maxCount = 1;
	protected int unit;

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

	protected void ShowCount()
	{
		countLabel.text = count.ToString();
		totalLabel.text = (unit * count).ToString();
	}
}
