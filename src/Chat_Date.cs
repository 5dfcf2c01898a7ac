using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The chat store on _System (_System.chatDate): each channel's latest lines, kept while the chat
/// panel is closed or shows another channel, so the panel shows them when it opens; the unread
/// counts of legion and private chat; and the lines as plain text.
/// </summary>
public class Chat_Date : ChatDate
{
	public Dictionary<int, chat_mesage> world_mesage = new Dictionary<int, chat_mesage>();
	public Dictionary<int, chat_mesage> legion_mesage = new Dictionary<int, chat_mesage>();
	public Dictionary<int, chat_mesage> private_mesage = new Dictionary<int, chat_mesage>();

	public ArrayList save_world_mes = new ArrayList();
	public ArrayList save_legion_mes = new ArrayList();
	public ArrayList save_private_mes = new ArrayList();

	public int legion_new_num;
	public int private_new_num;
	/// <summary>
	/// Lines kept a channel, and lines in the panel's list.
	/// </summary>
	public int max_num = 50;

	private int mes_id;

	/// <summary>
	/// Keeps a line under its channel's link type (system and world lines share the world store),
	/// dropping the oldest past max_num.
	/// </summary>
	public void save_chat_mes(link_type type, string mes, sender sender_info)
	{
		Dictionary<int, chat_mesage> store;
		ArrayList text;
		switch (type)
		{
			case link_type.legion_name:
				store = legion_mesage;
				text = save_legion_mes;
				break;
			case link_type.private_name:
				store = private_mesage;
				text = save_private_mes;
				break;
			default:
				store = world_mesage;
				text = save_world_mes;
				break;
		}
		chat_mesage c_m = new chat_mesage();
		c_m.mes = mes;
		c_m.sender_info = sender_info;
		store.Add(mes_id++, c_m);
		text.Add(mes);
		while (store.Count > max_num)
		{
			foreach (int key in store.Keys)
			{
				store.Remove(key);
				break;
			}
			text.RemoveAt(0);
		}
	}

	/// <summary>
	/// A chat packet that the panel does not show: kept, and counted as unread in legion and
	/// private chat. With the panel closed, its announcements (area 2 and 3) show here as the
	/// panel would show them.
	/// </summary>
	public void outset(ISFSObject result)
	{
		UIManager m = UISystemManager.uiManager;
		bool panel = m.transform.FindChild("_Chat") != null;
		bool on_list = false;
		string txt = result.GetUtfString("content");
		ISFSArray area = result.GetSFSArray("area");
		for (int i = 0; i < area.Count; i++)
		{
			switch (area.GetInt(i))
			{
				case 1:
					on_list = true;
					break;
				case 2:
					txt = txt.Replace("\n", string.Empty);
					if (!panel && m.AnnouncementUI != null) m.AnnouncementUI.Set_ann1(txt);
					break;
				case 3:
					if (!panel && m.AnnouncementUI != null) m.AnnouncementUI.Set_ann2(txt);
					break;
			}
		}
		if (!on_list) return;

		int channel = result.GetInt("channel");
		sender sender_info = null;
		if (channel != (int)Chat_Type.system)
		{
			ISFSObject s = result.GetSFSObject("sender");
			sender_info = new sender();
			sender_info.own_mes = s.GetInt("userId") == _System.gamedate.GetMainDate().userId;
			sender_info.userid = s.GetInt("userId");
			sender_info.account = s.GetUtfString("userAccount");
			sender_info.userAccount = s.GetUtfString("userAccount");
			sender_info.roleid = s.GetInt("userRoleId");
			sender_info.userroleId = s.GetInt("userRoleId");
			sender_info.name = s.GetUtfString("userRoleName");
			sender_info.contry = s.GetUtfString("contryName");
			sender_info.legion = s.GetUtfString("legionName");
			sender_info.vip_level = s.GetBool("isAdmin") ? 10000 : s.GetInt("vipLevel");
			sender_info.sexal = FriendManager.getSexMark(s.GetInt("gender"));
		}
		string mes = set_mes((Chat_Type)channel, result.GetUtfString("content"), sender_info, channel);
		switch (channel)
		{
			case (int)Chat_Type.legion:
				save_chat_mes(link_type.legion_name, mes, sender_info);
				legion_new_num++;
				if (panel) m.chatUI.show_new_chat(Chat_Type.legion);
				break;
			case (int)Chat_Type.Private:
				save_chat_mes(link_type.private_name, mes, sender_info);
				// The server echoes the player's own private lines; those are not unread.
				if (sender_info.own_mes) break;
				private_new_num++;
				if (panel) m.chatUI.show_new_chat(Chat_Type.Private);
				else if (m.transform.FindChild("Main_UI")) m.mainInfo.new_mes("chat");
				break;
			default:
				save_chat_mes(link_type.world_name, mes, sender_info);
				break;
		}
	}
}
