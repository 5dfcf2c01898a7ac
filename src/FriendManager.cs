using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The friend panel ("Friend"): shows the friend list, the requests received or the recommended
/// players, whichever the server sent last, as rows under "List" (name, level, sex mark), and the
/// friend count.
/// </summary>
public class FriendManager : MonoBehaviour
{
	private enum ListType
	{
		friend,
		request,
		recommend
	}

	private ListType m_type = ListType.friend;
	private ISFSArray m_friends = new SFSArray();
	private ISFSArray m_requests = new SFSArray();
	private ISFSArray m_recommends = new SFSArray();
	/// <summary>
	/// The row whose player the option box is about.
	/// </summary>
	private int m_choose = -1;

	public static string getSexMark(int sex)
	{
		// 1 is male; anything else, missing data included, shows as female.
		return sex == 1 ? "♂" : "♀";
	}

	public void SetFriendList(ISFSObject result)
	{
		m_friends = result.GetSFSArray("friendList");
		m_type = ListType.friend;
	}

	public void SetRequestList(ISFSObject result)
	{
		m_requests = result.GetSFSArray("requestList");
		m_type = ListType.request;
	}

	public void SetRecommendList(ISFSObject result)
	{
		m_recommends = result.GetSFSArray("recommendList");
		m_type = ListType.recommend;
	}

	public void ClearRequestList()
	{
		m_requests = new SFSArray();
	}

	/// <summary>
	/// Friend.deleteFriend: the chosen friend goes from the list.
	/// </summary>
	public void DeleteItem()
	{
		if (m_choose < 0 || m_choose >= m_friends.Count)
		{
			return;
		}
		ISFSArray rest = new SFSArray();
		for (int i = 0; i < m_friends.Count; i++)
		{
			if (i != m_choose)
			{
				rest.AddSFSObject(m_friends.GetSFSObject(i));
			}
		}
		m_friends = rest;
		m_choose = -1;
		UpdateShowList();
	}

	/// <summary>
	/// The friend count that each Friend reply carries (friendCount of maxFriendCount).
	/// </summary>
	public void UpdateCurrentData(ISFSObject result)
	{
		if (result.ContainsKey("friendCount"))
		{
			transform.FindChild("num").GetComponent<UILabel>().text = result.GetInt("friendCount") + "/" + result.GetInt("maxFriendCount");
		}
	}

	/// <summary>
	/// Rows for the list shown: the first row under "List" is the model of the others.
	/// </summary>
	public void UpdateShowList()
	{
		ISFSArray list = ShownList();
		Transform grid = transform.FindChild("List");
		Transform[] rows = Common_rank.GetRows(grid.GetChild(0), list.Count);
		for (int i = 0; i < list.Count; i++)
		{
			Transform row = rows[i];
			row.name = "Item_" + i;
			ISFSObject o = list.GetSFSObject(i);
			row.FindChild("name").GetComponent<UILabel>().text = o.GetUtfString("name");
			row.FindChild("level").GetComponent<UILabel>().text = "Lv" + o.GetInt("level");
			row.FindChild("sex").GetComponent<UILabel>().text = getSexMark(o.GetInt("sex"));
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// A row tapped: the option box (add, chat, visit, delete) for its player.
	/// </summary>
	public void ClickItem(int index)
	{
		ISFSObject o = ShownList().GetSFSObject(index);
		m_choose = m_type == ListType.friend ? index : -1;
		UISystemManager.uiManager.OptionBox(transform, o.GetUtfString("name"), o.GetInt("userId"), o.GetInt("roleId"), true);
	}

	/// <summary>
	/// Friend.chatToUser: private chat with that player opens in place of this panel.
	/// </summary>
	public void OnResponseChatToUser(ISFSObject result)
	{
		sender s = new sender();
		s.userid = result.GetInt("userId");
		s.userroleId = result.GetInt("roleId");
		s.userAccount = result.GetUtfString("userAccount");
		s.name = result.GetUtfString("name");
		s.sexal = getSexMark(result.GetInt("sex"));
		UISystemManager.uiManager.Friend_to_Chat(s, transform);
	}

	/// <summary>
	/// The panel's buttons (UIButtonMessage): the friends, the requests received or the players
	/// recommended; every request accepted, a request sent to every player recommended, the
	/// requests cleared.
	/// </summary>
	void ClickFriends()
	{
		_System.netWorld.SendQuestionScenceInfo("Friend.getFriendList", false);
	}

	void ClickRequests()
	{
		_System.netWorld.SendQuestionScenceInfo("Friend.getRequestList", false);
	}

	void ClickRecommends()
	{
		_System.netWorld.SendQuestionScenceInfo("Friend.getRecommendList", false);
	}

	void ApplyAll()
	{
		_System.netWorld.SendQuestionScenceInfo("Friend.applyRequestBatch", false);
	}

	void SendAll()
	{
		_System.netWorld.SendQuestionScenceInfo("Friend.sendRequestBatch", false);
	}

	void ClearRequests()
	{
		_System.netWorld.SendQuestionScenceInfo("Friend.clearRequest", false);
	}

	/// <summary>
	/// A row's chat button (UIButtonMessage): Friend.chatToUser for that row's player.
	/// </summary>
	void ChatToUser(GameObject button)
	{
		string row = button.transform.parent.name;
		ISFSObject o = ShownList().GetSFSObject(System.Convert.ToInt32(row.Substring("Item_".Length)));
		SFSObject obj = new SFSObject();
		obj.PutInt("userId", o.GetInt("userId"));
		obj.PutInt("roleId", o.GetInt("roleId"));
		_System.netWorld.Sendqestion("Friend.chatToUser", obj, false);
	}

	private ISFSArray ShownList()
	{
		return m_type == ListType.request ? m_requests : m_type == ListType.recommend ? m_recommends : m_friends;
	}

	/// <summary>
	/// Called back by the message box that shows a Friend reply's message: the list shown is asked
	/// for again.
	/// </summary>
	void RereshList()
	{
		switch (m_type)
		{
			case ListType.request:
				_System.netWorld.SendQuestionScenceInfo("Friend.getRequestList", false);
				break;
			case ListType.recommend:
				_System.netWorld.SendQuestionScenceInfo("Friend.getRecommendList", false);
				break;
			default:
				_System.netWorld.SendQuestionScenceInfo("Friend.getFriendList", false);
				break;
		}
	}
}
