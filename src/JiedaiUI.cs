using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The reception page of the relay screen: the receptions left today and the friends' caravans to
/// receive, one row each, named after the friend's user id.
/// </summary>
public class JiedaiUI : MonoBehaviour
{
	public UILabel m_count;
	public Transform copy;
	
	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.showReceiveFriend", false);
	}
	
	public void SetInfoFromSfs(ISFSObject result)
	{
		m_count.text = result.GetInt("leftCount").ToString();
		ISFSArray list = result.GetSFSArray("list");
		Transform[] rows = Common_rank.GetRows(copy, list.Count);
		for(int i = 0; i < list.Count; i++)
		{
			ISFSObject one = list.GetSFSObject(i);
			Transform row = rows[i];
			row.name = one.GetInt("userId").ToString();
			row.FindChild("name").GetComponent<UILabel>().text = one.GetUtfString("userRoleName");
			row.FindChild("type").GetComponent<UISprite>().spriteName = "caravan" + one.GetInt("caravanType");
		}
		copy.parent.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// A row tapped (UIButtonMessage): that friend's caravan is received.
	/// </summary>
	void Receive(GameObject row)
	{
		SFSObject obj = new SFSObject();
		obj.PutInt("userId", System.Convert.ToInt32(row.name));
		_System.netWorld.Sendqestion("Relay.receiveFriend", obj, false);
	}
	
	public void ShowRecvTips()
	{
		UISystemManager.uiManager.Load_Tx_Warming("接待成功", 1);
	}
}
