using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The special activities tab of the activity screen: one row per activity, named after its id so
/// that Activity_Click opens it, with the "present" badge on while it has a reward to take.
/// </summary>
public class Special_Activity : MonoBehaviour
{
	public Transform copy;
	
	public void Set_Date(ISFSObject result)
	{
		ISFSArray list = result.GetSFSArray("activitiesList");
		Transform[] rows = Common_rank.GetRows(copy, list.Count);
		for (int i = 0; i < list.Count; i++)
		{
			ISFSObject temp = list.GetSFSObject(i);
			Transform tran = rows[i];
			tran.name = temp.GetInt("id").ToString();
			tran.FindChild("name").GetComponent<UILabel>().text = temp.GetUtfString("name");
			tran.FindChild("present").GetComponent<UISprite>().enabled = temp.GetBool("rewardAble");
		}
		copy.parent.GetComponent<UIGrid>().Reposition();
	}
}
