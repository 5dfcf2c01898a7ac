using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Text side of the chat panel (beside ChatManager): writes a received message as a chat line
/// with its channel and sender, and keeps each channel's running text for the panel's output
/// label with a name link over each line added.
/// </summary>
public class ChatDate : MonoBehaviour
{
	private Dictionary<Chat_Type, string> texts = new Dictionary<Chat_Type, string>();
	private Dictionary<Chat_Type, int> link_top = new Dictionary<Chat_Type, int>();

	/// <summary>
	/// Appends a line to the channel's text and returns the whole text.
	/// </summary>
	public string add_mes(Chat_Type type, string mes)
	{
		string text;
		texts.TryGetValue(type, out text);
		text = (text ?? string.Empty) + mes + "\n";
		texts[type] = text;
		return text;
	}

	/// <summary>
	/// Lays a name link, as high as the text just added, under the output label's last link.
	/// </summary>
	public void instance_link(int height, Chat_Type type)
	{
		UILabel out_tx = GetComponent<ChatManager>().out_tx;
		int top;
		link_top.TryGetValue(type, out top);
		GameObject link = new GameObject();
		link.name = change_type(type).ToString();
		link.transform.parent = out_tx.transform;
		link.transform.localPosition = new Vector3(0f, -top - height / 2f, 0f);
		link.transform.localScale = Vector3.one;
		BoxCollider box = link.AddComponent<BoxCollider>();
		box.size = new Vector3(out_tx.lineWidth, height, 0f);
		link.AddComponent<link_click>();
		link_top[type] = top + height;
	}

	/// <summary>
	/// The line for a message received on the given channel (Chat_Type numbers): the channel's
	/// tag, then the sender's name with their sex mark, then the content. System lines have no
	/// sender. In private chat the player's own line reads "you to ...", another's "... to you".
	/// </summary>
	public string set_mes(Chat_Type type, string mes, sender sender_info, int channal)
	{
		switch (channal)
		{
			case (int)Chat_Type.system:
				return "[c4730a]" + mes + "[-]";
			case (int)Chat_Type.legion:
				return "[119311]【军团】[-][00aeef]" + sender_info.name + "[-]" + sender_info.sexal + ":[000000]" + mes + "[-]";
			case (int)Chat_Type.Private:
				if (sender_info.own_mes)
				{
					return "[ff3380]你对【" + sender_info.name + "】说:[-][000000]" + mes + "[-]";
				}
				return "[ff3380]【" + sender_info.name + "】" + sender_info.sexal + "对你说:[-][000000]" + mes + "[-]";
			default:
				return "[00067f]【世界】[-][00aeef]" + sender_info.name + "[-]" + sender_info.sexal + ":[000000]" + mes + "[-]";
		}
	}

	private link_type change_type(Chat_Type type)
	{
		switch (type)
		{
			case Chat_Type.legion:
				return link_type.legion_name;
			case Chat_Type.Private:
				return link_type.private_name;
			default:
				return link_type.world_name;
		}
	}
}
