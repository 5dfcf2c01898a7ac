using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The mail panel ("Mail"): inbox and outbox lists ("Item_" + index rows under each box's "List",
/// the first row the model of the others), the mail read, the write page with its friend chooser,
/// and the page that writes to customer service. MailClick passes each click here; each action
/// is an Email request whose reply comes back through NetWorld.
/// </summary>
public class MailManager : MonoBehaviour
{
	public Transform InboxUI;
	public Transform OutboxUI;
	public Transform WriteUI;
	public Transform FriendChooseUI;
	/// <summary>
	/// The mail read: sender, title, content, attachment.
	/// </summary>
	public UILabel read_name;
	public UILabel read_title;
	public UILabel read_content;
	public UILabel read_tool;
	/// <summary>
	/// The write page's inputs and the customer service page's input.
	/// </summary>
	public UILabel write_name;
	public UILabel write_title;
	public UILabel write_content;
	public UILabel service_content;

	private ISFSArray m_inbox = new SFSArray();
	private ISFSArray m_outbox = new SFSArray();
	private ISFSArray m_friends = new SFSArray();
	/// <summary>
	/// The mail read (its id, its list) and whether its attachment is still to take.
	/// </summary>
	private int m_mailId = -1;
	private ISFSArray m_readList;
	private bool m_haveTool;
	private int m_receiverRoleId;

	/// <summary>
	/// Email.getMailListReceive: mailList (mailId, name, title, time, isRead).
	/// </summary>
	public void InboxSetList(ISFSObject result)
	{
		m_inbox = result.GetSFSArray("mailList");
		ShowList(InboxUI, m_inbox);
	}

	/// <summary>
	/// "outbox" (UIButtonMessage): the mails sent, Email.getMailListSend.
	/// </summary>
	void ClickOutbox()
	{
		_System.netWorld.SendQuestionScenceInfo("Email.getMailListSend", false);
	}

	public void SetOutboxList(ISFSObject result)
	{
		m_outbox = result.GetSFSArray("mailList");
		ShowList(OutboxUI, m_outbox);
	}

	public void InboxClickItem(int index)
	{
		ReadMail(m_inbox, index);
	}

	public void ClickOutboxItem(int index)
	{
		ReadMail(m_outbox, index);
	}

	/// <summary>
	/// Email.readMail: the mail (name, title, content) and its attachment (toolName, toolCount,
	/// isGetTool).
	/// </summary>
	public void SetContentData(ISFSObject result)
	{
		read_name.text = result.GetUtfString("name");
		read_title.text = result.GetUtfString("title");
		read_content.text = result.GetUtfString("content");
		m_haveTool = result.ContainsKey("toolName") && !result.GetBool("isGetTool");
		read_tool.text = m_haveTool ? result.GetUtfString("toolName") + "x" + result.GetInt("toolCount") : string.Empty;
	}

	public void InboxUIDeleteItem()
	{
		DeleteMail();
	}

	public void OutBoxUIDeleteItem()
	{
		DeleteMail();
	}

	/// <summary>
	/// Email.deleteMail: the mail read goes from its list.
	/// </summary>
	public void OnDeleteItemSuccess()
	{
		ISFSArray rest = new SFSArray();
		for (int i = 0; i < m_readList.Count; i++)
		{
			if (m_readList.GetSFSObject(i).GetInt("mailId") != m_mailId)
			{
				rest.AddSFSObject(m_readList.GetSFSObject(i));
			}
		}
		if (m_readList == m_inbox)
		{
			m_inbox = rest;
			ShowList(InboxUI, m_inbox);
		}
		else
		{
			m_outbox = rest;
			ShowList(OutboxUI, m_outbox);
		}
		m_mailId = -1;
		read_name.text = read_title.text = read_content.text = read_tool.text = string.Empty;
	}

	/// <summary>
	/// "Btn_ReplyGet": takes the attachment of the mail read, or if it has none answers it.
	/// </summary>
	public void InboxUIReplyGetItem()
	{
		if (m_mailId == -1)
		{
			return;
		}
		if (m_haveTool)
		{
			SFSObject obj = new SFSObject();
			obj.PutInt("mailId", m_mailId);
			_System.netWorld.Sendqestion("Email.getMailTool", obj, false);
			return;
		}
		write_name.text = read_name.text;
		m_receiverRoleId = 0;
		UISystemManager.uiManager.set_enable(WriteUI, true, true);
	}

	/// <summary>
	/// Email.getMailTool: the attachment is taken.
	/// </summary>
	public void InboxUIOnGetAttachmentSuccess()
	{
		m_haveTool = false;
		read_tool.text = string.Empty;
		UISystemManager.uiManager.Load_Tx_Warming("领取成功", 1);
	}

	public void ClickChooseFriend()
	{
		_System.netWorld.SendQuestionScenceInfo("Email.getFriendList", false);
	}

	/// <summary>
	/// Email.getFriendList: friendList (name, roleId) to choose the receiver from.
	/// </summary>
	public void SetFriendList(ISFSObject result)
	{
		m_friends = result.GetSFSArray("friendList");
		UISystemManager.uiManager.set_enable(FriendChooseUI, true, true);
		ShowList(FriendChooseUI, m_friends);
	}

	public void SetWriteUIName(int index)
	{
		ISFSObject friend = m_friends.GetSFSObject(index);
		write_name.text = friend.GetUtfString("name");
		m_receiverRoleId = friend.GetInt("roleId");
		CloseFriendListUI();
	}

	public void CloseFriendListUI()
	{
		UISystemManager.uiManager.set_enable(FriendChooseUI, false, true);
	}

	public void OnWriteUIBtnSend()
	{
		if (write_name.text == string.Empty || write_content.text == string.Empty)
		{
			UISystemManager.uiManager.Load_Tx_Warming("请填写收件人和内容", 2);
			return;
		}
		SFSObject obj = new SFSObject();
		obj.PutUtfString("name", write_name.text);
		obj.PutInt("roleId", m_receiverRoleId);
		obj.PutUtfString("title", write_title.text);
		obj.PutUtfString("content", write_content.text);
		_System.netWorld.Sendqestion("Email.sendMail", obj, false);
	}

	/// <summary>
	/// A mail to customer service: no receiver, the type says where it goes.
	/// </summary>
	public void OnClientServiceUIBtnSend()
	{
		if (service_content.text == string.Empty)
		{
			return;
		}
		SFSObject obj = new SFSObject();
		obj.PutInt("type", 1);
		obj.PutUtfString("content", service_content.text);
		_System.netWorld.Sendqestion("Email.sendMail", obj, false);
	}

	/// <summary>
	/// Email.sendMail: the mail is sent; the pages are emptied.
	/// </summary>
	public void OnSendMailSucc()
	{
		write_name.text = write_title.text = write_content.text = service_content.text = string.Empty;
		m_receiverRoleId = 0;
		UISystemManager.uiManager.Load_Tx_Warming("发送成功", 1);
	}

	private void ReadMail(ISFSArray list, int index)
	{
		m_readList = list;
		m_mailId = list.GetSFSObject(index).GetInt("mailId");
		SFSObject obj = new SFSObject();
		obj.PutInt("mailId", m_mailId);
		_System.netWorld.Sendqestion("Email.readMail", obj, false);
	}

	private void DeleteMail()
	{
		if (m_mailId == -1)
		{
			return;
		}
		SFSObject obj = new SFSObject();
		obj.PutInt("mailId", m_mailId);
		_System.netWorld.Sendqestion("Email.deleteMail", obj, false);
	}

	/// <summary>
	/// A row a mail (sender and title) or a friend (name).
	/// </summary>
	private void ShowList(Transform page, ISFSArray list)
	{
		Transform grid = page.FindChild("List");
		Transform[] rows = Common_rank.GetRows(grid.GetChild(0), list.Count);
		for (int i = 0; i < list.Count; i++)
		{
			Transform row = rows[i];
			row.name = "Item_" + i;
			ISFSObject o = list.GetSFSObject(i);
			row.FindChild("name").GetComponent<UILabel>().text = o.GetUtfString("name");
			Transform title = row.FindChild("title");
			if (title != null)
			{
				title.GetComponent<UILabel>().text = o.GetUtfString("title");
			}
		}
		grid.GetComponent<UIGrid>().Reposition();
	}
}
