using UnityEngine;

/// <summary>
/// A link in the chat panel. "more" (with _name set) shows the whole of a shortened line; a name
/// link (named after its link_type) opens the option box of a world or legion sender, or chooses
/// a private sender as the partner; an entry of the choose list chooses its player as the partner.
/// </summary>
public class link_click : MonoBehaviour
{
	public string _name = string.Empty;
	[System.NonSerialized]
	public name_link info = new name_link();

	public void setinfo(name_link _info)
	{
		info = _info;
	}

	void OnClick()
	{
		UIManager m = UISystemManager.uiManager;
		ChatManager chat = m.chatUI;
		if (_name != string.Empty)
		{
			chat.windows_box.text = _name;
			m.set_enable(chat.win_pan, true, true);
			return;
		}
		sender s = info.sender_info;
		// System lines and the player's own lines name nobody to talk to.
		if (s == null || s.own_mes || s.userid == 0)
		{
			return;
		}
		if (transform.name == link_type.world_name.ToString() || transform.name == link_type.legion_name.ToString())
		{
			m.OptionBox(chat.transform, s.name, s.userid, s.userroleId, true);
			return;
		}
		chat.setinfo(info);
		m.set_enable(chat.transform.FindChild("ChooseList"), false, true);
		chat.change_sendType();
	}
}
