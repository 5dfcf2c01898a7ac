using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The ranking board panel (Common_rank), filled from a Ranking.getRanking reply: my rank and one
/// row per ranked player.
/// </summary>
public class Common_rank : MonoBehaviour
{
	[SerializeField]
	private Transform copy;
	[SerializeField]
	private UILabel my_rank;
	
	public void Get_list(ISFSObject result)
	{
		my_rank.text = result.GetInt("myRank").ToString();
		ISFSArray list = result.GetSFSArray("list");
		Transform[] rows = GetRows(copy, list.Count);
		for (int i = 0; i < list.Count; i++)
		{
			ISFSObject one = list.GetSFSObject(i);
			Transform row = rows[i];
			row.FindChild("rank").GetComponent<UILabel>().text = one.GetInt("rankId").ToString();
			row.FindChild("name").GetComponent<UILabel>().text = one.GetUtfString("userRoleName");
			row.FindChild("level").GetComponent<UILabel>().text = "Lv" + one.GetInt("userLevel");
			row.FindChild("value").GetComponent<UILabel>().text = one.GetInt("value").ToString();
		}
		copy.parent.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// The rows of a list whose first child is the template row copy: the children there are reused,
	/// clones of copy added up to count and rows left over removed; with none, copy is hidden.
	/// </summary>
	public static Transform[] GetRows(Transform copy, int count)
	{
		Transform parent = copy.parent;
		Transform[] rows = new Transform[count];
		copy.gameObject.active = true;
		for (int i = 0; i < parent.childCount; i++)
		{
			if (i < count)
			{
				rows[i] = parent.GetChild(i);
			}
			else if (i > 0)
			{
				Object.Destroy(parent.GetChild(i).gameObject);
			}
		}
		for (int i = parent.childCount; i < count; i++)
		{
			Transform tran = (Object.Instantiate(copy.gameObject) as GameObject).transform;
			tran.parent = parent;
			tran.localPosition = copy.localPosition;
			tran.localScale = copy.localScale;
			rows[i] = tran;
		}
		copy.gameObject.active = count > 0;
		return rows;
	}
}
