/*
 * Plain data shared by the chat screen. A sender profile starts with empty strings, zero numbers
 * and own_mes false. Two enums give the channel kinds and the chat-link kinds. name_link pairs a
 * link kind with a sender, and the remaining classes hold a point and private-chat records.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using UnityEngine;

public class name_link : MonoBehaviour
{
    public link_type type;

    public sender sender_info;

    /// <summary>
    /// Creating the sender here means sender_info is never null right after construction, so
    /// callers can set its fields at once, as set_chooselist does.
    /// </summary>
    public name_link()
    {
        sender_info = new sender();
    }
}

public class sender
{
    public string account;
    public string contry;
    public string head;
    public string headcolor;
    public string legion;
    public string name;
    public bool own_mes;
    public string sexal;
    public int userid;
    public string userAccount;
    public int userbase;
    public int userlevel;
    public int usermaxlevel;
    public int roleid;
    public int userroleId;
    public int vip_level;

    /// <summary>
    /// Every text field starts as an empty string and every number as zero, so a fresh sender reads
    /// as having no name and userid 0, which send_chat treats as no usable private target.
    /// </summary>
    public sender()
    {
        own_mes = false;
        sexal = string.Empty;
        name = string.Empty;
        head = string.Empty;
        headcolor = string.Empty;
        legion = string.Empty;
        contry = string.Empty;
        userAccount = string.Empty;
        account = string.Empty;
        roleid = 0;
        userbase = 0;
        userlevel = 0;
        usermaxlevel = 0;
        userroleId = 0;
        vip_level = 0;
    }
}

/// <summary>
/// The numeric values match the "channel" integers sent to and read from the server, and
/// ChatManager casts between them directly; for example, channel 4 is Private.
/// </summary>
public enum Chat_Type
{
    none = 0,
    system = 1,
    world = 2,
    legion = 3,
    Private = 4
}

public enum link_type
{
    none,
    item_id,
    item_name,
    sys_link,
    world_name,
    legion_name,
    private_name,
    move_link
}

public class protocle_point
{
    public float X;
    public float Y;

    public void reset()
    {
        X = 0f;
        Y = 0f;
    }
}

public class private_chat_son
{
    /// <summary>
    /// Fixed at six slots, each null until assigned.
    /// </summary>
    public sender[] senders = new sender[6];

    public int unread; // 未读消息
}

public class private_chat_total : MonoBehaviour
{
    public Hashtable _p_chat = new Hashtable(); // 私聊记录

    public int g_hide_unreadNum; // 隐藏的未读消息数
}
