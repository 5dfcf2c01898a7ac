using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The hero comparison panel ("Visit_Compare_UI"): the player's heroes beside the visited
/// friend's, a row each under "Self" and "Friend" (name, level, attack, defense, life). The
/// equipment whose details EquipShow shows is kept in equip_save.
/// </summary>
public class VisitCompareManager : MonoBehaviour
{
	public CitemInfo equip_save;

	private ISFSArray m_self = new SFSArray();
	private ISFSArray m_friend = new SFSArray();

	/// <summary>
	/// Friend.compareHero: selfHeroList and friendHeroList.
	/// </summary>
	public void SetDataFromSfs(ISFSObject result)
	{
		m_self = result.GetSFSArray("selfHeroList");
		m_friend = result.GetSFSArray("friendHeroList");
	}

	public void UpdateShowData()
	{
		ShowList(transform.FindChild("Self"), m_self);
		ShowList(transform.FindChild("Friend"), m_friend);
	}

	/// <summary>
	/// Once EquipShow has closed, no equipment is chosen any more.
	/// </summary>
	public void ResetChooseState()
	{
		Transform choose = transform.FindChild("Choose");
		if (choose != null)
		{
			UISystemManager.uiManager.set_enable(choose, false, true);
		}
	}

	/// <summary>
	/// The first row under the grid is the model of the others.
	/// </summary>
	private void ShowList(Transform grid, ISFSArray list)
	{
		Transform[] rows = Common_rank.GetRows(grid.GetChild(0), list.Count);
		for (int i = 0; i < list.Count; i++)
		{
			Transform row = rows[i];
			row.name = "item_" + i;
			ISFSObject o = list.GetSFSObject(i);
			row.FindChild("name").GetComponent<UILabel>().text = _System.pubElemt.GetQuali_Color(o.GetInt("quality")) + o.GetUtfString("name");
			row.FindChild("level").GetComponent<UILabel>().text = "Lv" + o.GetInt("level");
			row.FindChild("attack").GetComponent<UILabel>().text = o.GetInt("attack").ToString();
			row.FindChild("defense").GetComponent<UILabel>().text = o.GetInt("defense").ToString();
			row.FindChild("hitPoint").GetComponent<UILabel>().text = o.GetInt("hitPoint").ToString();
		}
		grid.GetComponent<UIGrid>().Reposition();
	}
}
