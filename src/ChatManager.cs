/*
 * Runs the chat window. It switches between the world, legion and private tabs, turns incoming
 * server chat objects into rows of a scrolling list, and builds outgoing chat requests. Incoming
 * data enters through outset. Messages for another tab go to the shared store _System.chatDate;
 * the rest get a sender built for them, are formatted and saved, the list is trimmed, and a row is
 * added through Set_chatitem. Set_chattype clears the list, marks the chosen tab button and
 * redraws stored messages for that tab. The info field holds the current private-chat target;
 * setinfo writes it, and send_chat and change_sendType read it. The VIP colour choice lives in the
 * static vipcolor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using Random = UnityEngine.Random;

public class ChatManager : MonoBehaviour
{
    // 聊天组件*******************************************

    [SerializeField]
    private Transform list; // 聊天组件列表(包括size等)

    [SerializeField]
    private Transform copy; //  聊天组复制项

    public Chat_Type _ChatType; // 聊天类型
    public UILabel send_tx; // 聊天发送输入文本

    public UILabel out_tx; //  聊天输出文本

    public UILabel send_name; // 对话人输入文本

    public int reader_id; // 对话人

    public int mes_count; // 聊天消息条数
    private string nomal = "[000000]";
    private string green = "[119311]";
    private string blue = "[00aeef]";
    private string yellow = "[FFF200]";
    private string orange = "[c4730a]";
    private string pink = "[ff3380]";
    private string zi = "[00067f]";
    private string grey = "[CCCCCC]";
    private string xian = "[CCCCCC]______________________________________________________________________[-]\n";
    private string link_xian = "__________";

    // 选框事件
    public UILabel windows_box;

    public Transform win_pan;

    //  聊天框颜色选择
    public Transform font_color;

    public Transform choose_color;
    public UISlicedSprite now_color;
    /// <summary>
    /// The ChatDate component on this same object, assigned in Start; both SendChatMessage
    /// overloads format text through it, so they need Start to have run first.
    /// </summary>
    private ChatDate cdate;
    /// <summary>
    /// Tracks whether the colour picker is shown. Set_choose_color toggles on it, and Set_color and
    /// SetVip_Chat reset it to false whenever they hide the picker.
    /// </summary>
    private bool choose_color_on; // 颜色选择开关;

    // 好友世界全局聊天list
    [SerializeField]
    private Transform choose_friend;
    /// <summary>
    /// Clip range restored by Set_chattype on every tab switch; Set_chatitem shifts it row by row
    /// afterwards.
    /// </summary>
    private Vector4 ui_p_save_pos = new Vector4(-75.8f, -4.9f, 800f, 441.45f);

    /// <summary>
    /// The current private-chat target. Its initial sender has an empty name and userid 0, so
    /// send_chat refuses private sends until setinfo supplies a real one.
    /// </summary>
    private name_link info = new name_link();

    // 全局变量

    private ArrayList world_mes = new ArrayList();

    // vip 动态聊天
    public static int vipcolor = 0;

    /// <summary>
    /// Sets the world tab before SetVip_Chat runs, because that method hides the colour button on
    /// the private tab.
    /// </summary>
    private void Awake()
    {
        _ChatType = Chat_Type.world;
        SetVip_Chat();
    }

    public void Set_choose_color()
    {
        if (!choose_color_on)
        {
            UISystemManager.uiManager.set_enable(choose_color, true);
            choose_color_on = true;
        }
        else
        {
            UISystemManager.uiManager.set_enable(choose_color, false);
            choose_color_on = false;
        }
    }

    /// <summary>
    /// A value outside 0 to 3 is still stored in vipcolor but leaves the swatch colour unchanged.
    /// The picker is closed in every case.
    /// </summary>
    public void Set_color(int num)
    {
        vipcolor = num;
        switch (vipcolor)
        {
            case 0:
                now_color.color = Color.white;
                break;
            case 1:
                now_color.color = choose_color.FindChild("color1").GetComponent<UISprite>().color;
                break;
            case 2:
                now_color.color = choose_color.FindChild("color2").GetComponent<UISprite>().color;
                break;
            case 3:
                now_color.color = choose_color.FindChild("color3").GetComponent<UISprite>().color;
                break;
        }
        UISystemManager.uiManager.set_enable(choose_color, false);
        choose_color_on = false;
    }

    /// <summary>
    /// The colour button shows only when VIP power allows coloured chat and the tab is not private.
    /// Otherwise both the button and the picker are hidden, and the flag is reset so the next
    /// toggle opens the picker.
    /// </summary>
    private void SetVip_Chat()
    {
        if (GameDate.vippower.chat_color && _ChatType != Chat_Type.Private)
        {
            UISystemManager.uiManager.set_enable(font_color, true);
            if (vipcolor == 0)
            {
                now_color.color = Color.white;
            }
            else
            {
                switch (vipcolor)
                {
                    case 1:
                        now_color.color = choose_color.FindChild("color1").GetComponent<UISprite>().color;
                        break;
                    case 2:
                        now_color.color = choose_color.FindChild("color2").GetComponent<UISprite>().color;
                        break;
                    case 3:
                        now_color.color = choose_color.FindChild("color3").GetComponent<UISprite>().color;
                        break;
                }
            }
        }
        else
        {
            UISystemManager.uiManager.set_enable(font_color, false);
            UISystemManager.uiManager.set_enable(choose_color, false);
            choose_color_on = false;
        }
    }

    private void Start()
    {
        // 防止世界Boss界面残留到其他场景
        if (UISystemManager.uiManager.transform.FindChild("WorldBossInfoUI"))
        {
            Destroy(UISystemManager.uiManager.transform.FindChild("WorldBossInfoUI").gameObject);
        }

        // Fetched before any redraw below, because the formatting paths depend on it.
        cdate = GetComponent<ChatDate>();

        // Redraws the world list only when the store already holds world messages and the tab is
        // still world. This transform is passed as the root of the tab buttons, with "world" as
        // the button to select.
        if ((_System.chatDate.world_mesage.Count > 0) && (_ChatType == Chat_Type.world))
            Set_chattype(Chat_Type.world, transform, "world");

        // 消息盒子状态

        if (_System.chatDate.private_new_num > 0)
            show_new_chat(Chat_Type.Private);
        if (_System.chatDate.legion_new_num > 0)
            show_new_chat(Chat_Type.legion);
    }

    /// <summary>
    /// Shows the unread badge for legion or private with the count kept in the shared store; other
    /// types are ignored. The badge nodes are looked up by name under this transform.
    /// </summary>
    public void show_new_chat(Chat_Type type)
    {
        switch (type)
        {
            case Chat_Type.legion:
                Transform tran_l = null;
                tran_l = transform.FindChild("legion_warm");

                tran_l.FindChild("legion_warm").GetComponent<UISprite>().enabled = true;
                tran_l.FindChild("Label").GetComponent<UILabel>().text = _System.chatDate.legion_new_num.ToString();
                break;
            case Chat_Type.Private:
                Transform tran_p = null;
                tran_p = transform.FindChild("private_warm");

                tran_p.FindChild("private_warm").GetComponent<UISprite>().enabled = true;
                tran_p.FindChild("Label").GetComponent<UILabel>().text = _System.chatDate.private_new_num.ToString();
                break;
        }
    }

    /// <summary>
    /// Reverses show_new_chat: hides the badge sprite and empties its count label.
    /// </summary>
    public void delete_new_chat(Chat_Type type)
    {
        switch (type)
        {
            case Chat_Type.legion:
                Transform tran_l = null;
                tran_l = transform.FindChild("legion_warm");

                tran_l.FindChild("legion_warm").GetComponent<UISprite>().enabled = false;
                tran_l.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
                break;
            case Chat_Type.Private:
                Transform tran_p = null;
                tran_p = transform.FindChild("private_warm");

                tran_p.FindChild("private_warm").GetComponent<UISprite>().enabled = false;
                tran_p.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Stores the given object itself rather than a copy. change_sendType shows its name, and
    /// send_chat addresses private messages with its ids.
    /// </summary>
    public void setinfo(name_link _info)
    {
        info = _info;
    }

    public name_link get_info()
    {
        return info;
    }

    /// <summary>
    /// Builds a local object with area 1 and channel 1 and passes it through outset, which drives
    /// the system-message display path without the server.
    /// </summary>
    private void set()
    {
        ISFSObject o = new SFSObject();
        ISFSArray arr = new SFSArray();
        arr.AddInt(1);
        o.PutSFSArray("area", arr);
        o.PutInt("channel", 1); // 聊天类通道
        o.PutUtfString("content",
                       "【系统】你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么\n" +
                       "你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么你么\n" +
                       "你么你么你么你么你么你么你么你么你么你么你么你\n" +
                       "你么你么你么你么你么你么你么你么你么你么你么你\n" +
                       "你么你么你么你么你么你么你么你么你么你么你么你你么你么你么你么你么你么你么你么你么");
        outset(o);
    }

    /// <summary>
    /// Used only for area code 2, where the announcement must be a single line.
    /// </summary>
    private string repace_n(string tx)
    {
        string System_txt = tx.Replace("\n", string.Empty);

        return System_txt;
    }

    /// <summary>
    /// "area" is a list of display codes, and several can apply to one message. Code 1 sends it to
    /// the list, code 2 to the first announcement with newlines removed, and code 3 to the second
    /// announcement unchanged. For example, area [2,1] sends the stripped text to Set_ann1 and also
    /// lists the message.
    /// </summary>
    public void outset(ISFSObject result)
    {
        ISFSArray area = result.GetSFSArray("area");
        int len = area.Count;
        int[] t = new int[len];
        for (int i = 0; i < len; i++)
        {
            t[i] = area.GetInt(i);
        }

        bool on_list = false;
        string txt = result.GetUtfString("content");
        for (int i = 0; i < t.Length; i++)
        {
            switch (t[i])
            {
                case 1:
                    on_list = true;
                    break;
                case 2:
                    txt = repace_n(txt);
                    UISystemManager.uiManager.AnnouncementUI.Set_ann1(txt);
                    break;
                case 3:
                    UISystemManager.uiManager.AnnouncementUI.Set_ann2(txt);
                    break;
            }
        }
        // Without code 1 the message appears only as an announcement, if at all.
        if (!on_list) return;


        // 通道库处理与内容发送

        int channel = result.GetInt("channel");
        sender sender_save = new sender();

        // Read again from result, so the list keeps the newlines even when area 2 stripped them
        // from txt.
        string mes = result.GetUtfString("content");
        Debug.Log(mes);
        // Messages that belong to another tab are handed to the shared store's outset instead of
        // being drawn. On the world tab, both channel 1 and channel 2 count as this tab.
        if (!in_true_channal(channel))
        {
            _System.chatDate.outset(result);
        }
        else
        {
            // System messages carry no sender object, so sender_save keeps its defaults and is
            // later replaced by null.
            if (channel != (int)Chat_Type.system)
            {
                ISFSObject sender = result.GetSFSObject("sender");
                int user_m_id = _System.gamedate.GetMainDate().userId;
                // A private message whose sender id is the local user is the user's own echo. It
                // is filled from info.sender_info, the current target, instead of from the
                // server's sender object, and its vip_level stays 0.
                if ((channel == (int)Chat_Type.Private)
                    &&
                    (sender.GetInt("userId") ==
                     user_m_id)
                    )
                {
                    // 自己的信息
                    sender_save.own_mes = true;
                    sender_save.userid = info.sender_info.userid;
                    sender_save.account = info.sender_info.userAccount;
                    sender_save.roleid = info.sender_info.roleid;
                    sender_save.name = info.sender_info.name;
                    sender_save.contry = info.sender_info.contry;
                    sender_save.userAccount = info.sender_info.userAccount;
                    sender_save.userroleId = info.sender_info.userroleId;
                    sender_save.sexal = info.sender_info.sexal;
                    sender_save.legion = info.sender_info.legion;
                }
                else
                {
                    sender_save.own_mes = false;
                    sender_save.userid = sender.GetInt("userId");
                    sender_save.account = sender.GetUtfString("userAccount");
                    sender_save.roleid = sender.GetInt("userRoleId");
                    sender_save.name = sender.GetUtfString("userRoleName");
                    sender_save.contry = sender.GetUtfString("contryName");
                    sender_save.userAccount = sender.GetUtfString("userAccount");
                    sender_save.userroleId = sender.GetInt("userRoleId");
                    sender_save.legion = sender.GetUtfString("legionName");
                    sender_save.vip_level = sender.GetInt("vipLevel");
                    // The admin flag overrides the VIP level with 10000, which Set_chatitem shows
                    // with the "kf" sprite.
                    if (sender.GetBool("isAdmin"))
                    {
                        sender_save.vip_level = 10000;
                    }

                    // 性别
                    int gender = sender.GetInt("gender");
                    // Gender 1 gives ♂; any other value, including 0, gives ♀.
                    if (gender == 1)
                    {
                        sender_save.sexal = "♂";
                    }
                    else
                    {
                        sender_save.sexal = "♀";
                    }
                }
            }

            // 聊天类型
            name_link new_info = new name_link();
            Chat_Type type = channal_to_type(channel);
            new_info.type = change_type(type);
            new_info.sender_info = sender_save;
            // A null sender makes Set_chatitem skip the VIP badge for system rows.
            if (channel == (int)Chat_Type.system)
                new_info.sender_info = null;
            // 显示聊天内容
            SendChatMessage(mes, new_info.sender_info, channel);
        }
    }


    /// <summary>
    /// Maps a tab to its link kind; system and unknown values share world_name. Set_chatitem also
    /// renames each row's link node to this value.
    /// </summary>
    private link_type change_type(Chat_Type _ChatType)
    {
        switch (_ChatType)
        {
            case Chat_Type.system:
            case Chat_Type.world:
                return link_type.world_name;

            case Chat_Type.legion:
                return link_type.legion_name;

            case Chat_Type.Private:
                return link_type.private_name;

            default:
                return link_type.world_name;
        }
    }

    /// <summary>
    /// Any channel other than 1 to 4 stays system.
    /// </summary>
    private Chat_Type channal_to_type(int channal)
    {
        Chat_Type type = Chat_Type.system;
        switch (channal)
        {
            case 1:
                type = Chat_Type.system;
                break;
            case 2:
                type = Chat_Type.world;
                break;
            case 3:
                type = Chat_Type.legion;
                break;
            case 4:
                type = Chat_Type.Private;
                break;
        }
        return type;
    }

    /// <summary>
    /// Same mapping as change_type composed with channal_to_type, taken straight from the integer:
    /// 1 and 2 and unknown give world_name.
    /// </summary>
    private link_type channal_to_link(int channal)
    {
        switch (channal)
        {
            case 1:
            case 2:
                return link_type.world_name;

            case 3:
                return link_type.legion_name;

            case 4:
                return link_type.private_name;

            default:
                return link_type.world_name;
        }
    }

    /// <summary>
    /// Removes only the oldest entry, and only when Count exceeds 100. Called once after each
    /// single add, the list therefore settles at 100.
    /// </summary>
    private void ReMoveMessage(ArrayList messages)
    {
        if (messages.Count > 100)
            messages.RemoveAt(0);
    }

    /// <summary>
    /// On the world tab, channels 2 and 1 both match. Other tabs match only their own number, so on
    /// the legion tab channel 1 returns false and goes to the store.
    /// </summary>
    private bool in_true_channal(int channal)
    {
        if (_ChatType == Chat_Type.world)
        {
            if ((channal == (int)Chat_Type.world) || (channal == (int)Chat_Type.system))
                return true;
        }
        if ((int)_ChatType == channal)
            return true;
        return false;
    }

    /// <summary>
    /// The order matters. The type is set first so SetVip_Chat and the redraw see the new tab. The
    /// rows are cleared before redrawing, and the scroll and clip are reset before rows are
    /// re-added, because Set_chatitem shifts them per row.
    /// </summary>
    public void Set_chattype(Chat_Type _type, Transform _tran, string name)
    {
        _ChatType = _type;
        SetVip_Chat();
        // 删除****************************/
        for (int i = 0; i < list.GetChildCount(); i++)
        {
            // Destroy takes effect only at the end of the frame, so childCount stays stable while
            // this loop runs.
            Transform item = list.GetChild(i);
            Destroy(item.gameObject);
        }

        // Detaching empties the list at once, so the redraw below starts counting rows from zero
        // even though the destroyed objects still exist this frame.
        list.DetachChildren();

        //被选框选值变化

        delete_choose(_tran, name);


        // Undoes the per-row shifts that Set_chatitem applied to the position and clip range.
        list.localPosition = new Vector3(7.42f, 0f, -2f);
        list.GetComponent<UIPanel>().clipRange = ui_p_save_pos;
        send_tx.text = string.Empty;

        SendChatMessage();
        change_sendType();
    }

    public void change_sendType()
    {
        Vector3 before_size = send_name.relativeSize;


        Vector3 send_pos = send_tx.transform.localPosition;
        // World and legion hide the target prefix and widen the input. Private shows "你对【name】:"
        // and narrows the input. The system tab changes neither, and the text is cleared for every
        // tab.
        switch (_ChatType)
        {
            case Chat_Type.world:
            case Chat_Type.legion:
                send_name.enabled = false;
                send_tx.transform.localPosition = new Vector3(8f, send_pos.y, send_pos.z);
                send_tx.lineWidth = 569;
                UISystemManager.uiManager.set_enable(choose_friend, false);
                break;
            case Chat_Type.Private:
                if (info.sender_info == null)
                    send_name.text = "[ff3380]你对【】:";
                else
                    send_name.text = "[ff3380]你对【" + info.sender_info.name + "】:";
                UISystemManager.uiManager.set_enable(choose_friend, true);
                send_name.enabled = true;
                // The input moves right by the prefix width: a relativeSize.x of 3 gives x = 8 + 3
                // × 31 = 101.
                send_tx.transform.localPosition = new Vector3(8f + (send_name.relativeSize.x * 31f),
                                                              send_pos.y,
                                                              send_pos.z);
                send_tx.lineWidth = 360;
                break;
        }
        send_tx.text = string.Empty;
    }


    /// <summary>
    /// Deselects all three tab buttons, then selects the one named. name must be a child of _tran,
    /// such as "world".
    /// </summary>
    private void delete_choose(Transform _tran, string name)
    {
        Set_btn_type(_tran.FindChild("world"), 2);
        Set_btn_type(_tran.FindChild("legion"), 2);
        Set_btn_type(_tran.FindChild("private"), 2);
        Set_btn_type(_tran.FindChild(name), 1);
    }

    /// <summary>
    /// Type 1 shows the selected background and icon; any other value shows the unselected pair.
    /// </summary>
    private void Set_btn_type(Transform tran, int type)
    {
        if (type == 1)
        {
            tran.FindChild("Bg_Selected").GetComponent<UISprite>().enabled = true;
            tran.FindChild("Bg_Unselect").GetComponent<UISprite>().enabled = false;
            tran.FindChild("Icon1").GetComponent<UISprite>().enabled = true;
            tran.FindChild("Icon2").GetComponent<UISprite>().enabled = false;
        }
        else
        {
            tran.FindChild("Bg_Selected").GetComponent<UISprite>().enabled = false;
            tran.FindChild("Bg_Unselect").GetComponent<UISprite>().enabled = true;
            tran.FindChild("Icon1").GetComponent<UISprite>().enabled = false;
            tran.FindChild("Icon2").GetComponent<UISprite>().enabled = true;
        }
    }

    /// <summary>
    /// Replays the plain strings buffered for the current tab into the output label. The system tab
    /// reads the world buffer but leaves it uncleared, while the other tabs empty their buffer
    /// after the replay.
    /// </summary>
    private void get_outmes()
    {
        // 展示信息传递
        ArrayList save_mes = new ArrayList();
        switch (_ChatType)
        {
            case Chat_Type.system:
            case Chat_Type.world:
                save_mes = _System.chatDate.save_world_mes;
                break;
            case Chat_Type.legion:
                save_mes = _System.chatDate.save_legion_mes;
                break;
            case Chat_Type.Private:
                save_mes = _System.chatDate.save_private_mes;
                break;
        }
        if (save_mes.Count == 0) return;

        foreach (string mes in save_mes)
        {
            SendChatMessage(mes);
        }

        switch (_ChatType)
        {
            case Chat_Type.system:
                break;
            case Chat_Type.world:
                _System.chatDate.save_world_mes.Clear();
                break;
            case Chat_Type.legion:
                _System.chatDate.save_legion_mes.Clear();
                break;
            case Chat_Type.Private:
                _System.chatDate.save_private_mes.Clear();
                break;
        }
    }

    // 发送信息*******************************************

    // (客户世界)聊天框信息传递

    public void send_chat()
    {
        // Sends the input text as a chat request. Empty input does nothing, and the commands below
        // are handled locally and never reach the server.
        if (send_tx.text == string.Empty)
            return;
        // Only exact matches count; these toggle announcement monitoring or show the login type,
        // then clear the input.
        switch (send_tx.text)
        {
            case "*notice_on*":
                UISystemManager.uiManager.AnnouncementUI.set_monitor(true);
                send_tx.text = string.Empty;
                return;
            case "*notice_off*":
                UISystemManager.uiManager.AnnouncementUI.set_monitor(false);
                send_tx.text = string.Empty;
                return;
            case "*login_type*":
                UISystemManager.uiManager.Load_Tx_Warming(SdkInit.g_loginType.ToString(), 1);
                send_tx.text = string.Empty;
                return;
        }

        // 跳转接口
        if (send_tx.text.Contains("*jump_"))
        {
            // "*jump_12*" loses its marker and asterisks to become "12", then 12. Text left over
            // that is not a number makes Convert.ToInt32 throw a FormatException. A negative id is
            // sent as ordinary chat.
            string jump_str = send_tx.text;
            jump_str = jump_str.Replace("*jump_", string.Empty);
            jump_str = jump_str.Replace("*", string.Empty);
            int jump_id = Convert.ToInt32(jump_str);
            Debug.Log(jump_id);
            if (jump_id > -1)
            {
                JumpManager.jump_to(jump_id);
                return;
            }
        }


        ISFSObject sfsobj = new SFSObject();

        // Defaults to 2, so the system tab sends on the world channel.
        int channal = 2;
        switch (_ChatType)
        {
            case Chat_Type.world:
                channal = 2;
                break;
            case Chat_Type.legion:
                channal = 3;
                break;
            case Chat_Type.Private:
                channal = 4;
                // A private send needs a target with a non-null sender, a non-empty name and a
                // non-zero userid; otherwise the cant_chat window opens and nothing is sent.
                if (info.sender_info == null)
                {
                    Debug.Log("in");
                    UISystemManager.uiManager.GetLoadWondows("_Chat/cant_chat");
                    return;
                }
                if (info.sender_info.name == string.Empty)
                {
                    Debug.Log("in");
                    UISystemManager.uiManager.GetLoadWondows("_Chat/cant_chat");
                    return;
                }
                if (info.sender_info.userid == 0)
                {
                    Debug.Log("in");
                    UISystemManager.uiManager.GetLoadWondows("_Chat/cant_chat");
                    return;
                }
                // The "reader" object tells the server who receives the private message.
                SFSObject reader = new SFSObject();
                reader.PutInt("userId", info.sender_info.userid);
                reader.PutUtfString("userAccount", info.sender_info.userAccount);
                reader.PutInt("userRoleId", info.sender_info.userroleId);
                sfsobj.PutSFSObject("reader", reader);
                break;
        }
        sfsobj.PutInt("channel", channal);
        // "colorId" is added only outside private chat and only when VIP power allows coloured
        // chat.
        if (channal != (int)Chat_Type.Private)
            if (GameDate.vippower.chat_color)
                sfsobj.PutInt("colorId", vipcolor);


        sfsobj.PutUtfString("content", send_tx.text);
        // The input is not cleared here; send_success clears it.
        _System.netWorld.Sendqestion("Chat.chat", sfsobj);
    }

    public void send_success()
    {
        send_tx.text = string.Empty;
    }

    /// <summary>
    /// Resends o every half second and restarts itself with i one higher, stopping once i passes 9.
    /// Starting from 0, that makes ten sends, 5 seconds apart in total.
    /// </summary>
    private IEnumerator con_send(ISFSObject o, int i)
    {
        if (i > 9) yield break;

        yield return new WaitForSeconds(0.5f);
        _System.netWorld.Sendqestion("Chat.chat", o);
        i += 1;
        StartCoroutine(con_send(o, i));
    }

    #region 发送文本信息

    /// <summary>
    /// Rebuilds every row for the current tab from the stored messages.
    /// </summary>
    private void SendChatMessage()
    {
        change_messhow();
    }

    /// <summary>
    /// The system tab and unknown values read the world store. Rows are added in the dictionary's
    /// enumeration order.
    /// </summary>
    private void change_messhow()
    {
        Dictionary<int, chat_mesage> mesge;
        switch (_ChatType)
        {
            case Chat_Type.world:
                mesge = _System.chatDate.world_mesage;
                break;
            case Chat_Type.legion:
                mesge = _System.chatDate.legion_mesage;
                break;
            case Chat_Type.Private:
                mesge = _System.chatDate.private_mesage;
                break;
            default:
                mesge = _System.chatDate.world_mesage;
                break;
        }
        foreach (chat_mesage c_m in mesge.Values)
        {
            Set_chatitem(c_m);
        }
    }

    /// <summary>
    /// The height difference before and after appending goes to instance_link. For example, a label
    /// growing from 40 to 58 passes 18 for the new text.
    /// </summary>
    private void SendChatMessage(string mes)
    {
        float yn = out_tx.relativeSize.y;
        out_tx.text = cdate.add_mes(_ChatType, mes);
        dragable(out_tx);
        cdate.instance_link((int)(out_tx.relativeSize.y - yn), _ChatType);
        send_tx.text = string.Empty;
    }

    private void SendChatMessage(string mes, sender sender_info, int channal)
    {
        string n_mes = cdate.set_mes(_ChatType, mes, sender_info, channal);
        // Saved in the shared store under its channel's link kind, so the message can be redrawn
        // after a tab switch.
        _System.chatDate.save_chat_mes(channal_to_link(channal), n_mes, sender_info);

        chat_mesage c_m = new chat_mesage();
        c_m.mes = n_mes;
        c_m.sender_info = sender_info;

        // The oldest rows are trimmed so that the new row fits within max_num.
        int max_num = _System.chatDate.max_num;

        // 超过上限时移除多余项
        if (list.childCount > max_num)
        {
            // With max_num 50 and 53 rows, the first 3 are destroyed. With exactly 50, only the
            // first is destroyed. Because Destroy is deferred, these rows still count in
            // childCount during this call.
            int delet_num = list.childCount - max_num;


            for (int i = 0; i < delet_num; i++)
            {
                Destroy(list.GetChild(i).gameObject);
            }
        }
        else
        {
            if (list.childCount == max_num)
            {
                Destroy(list.GetChild(0).gameObject);
            }
        }

        Set_chatitem(c_m);
    }

    /// <summary>
    /// Clones the row template under the list and resets its local position and scale, so the grid
    /// can place it.
    /// </summary>
    private void Set_chatitem(chat_mesage c_m)
    {
        // 添加到list上*******************************************
        string mes = c_m.mes;
        sender sender_info = c_m.sender_info;
        GameObject newTip = Instantiate(copy.gameObject) as GameObject;

        // 控制导航***************
        Transform newTipTransform = newTip.transform;
        newTipTransform.parent = list;
        newTipTransform.localPosition = Vector3.zero;
        newTipTransform.localScale = Vector3.one;

        // 控制截取和查看按钮****************
        string _laber = string.Empty;
        // A system message over 100 characters or containing a newline gets a preview. A
        // 120-character message shows its first 50 characters plus "......", and the full text
        // goes to the "more" button. "[-n]" markers become real newlines.
        if (((mes.Length > 100) || (mes.Contains("\n"))) && mes.Contains("系统"))
        {
            if (mes.Length > 50)
            {
                _laber = mes.Substring(0, 50) + "......";
            }
            else
            {
                _laber = mes + ".....";
            }
            newTipTransform.FindChild("tex").GetComponent<UILabel>().text = _laber.Replace("[-n]", "\n");

            Transform nt = newTipTransform.FindChild("more");
            UISystemManager.uiManager.set_enable(nt, true);

            Transform nt2 = newTipTransform.FindChild("more2");
            UISystemManager.uiManager.set_enable(nt2, true);

            nt.GetComponent<link_click>()._name = mes.Replace("[-n]", "\n");
        }
        else
            newTipTransform.FindChild("tex").GetComponent<UILabel>().text = mes.Replace("[-n]", "\n");
        // 设置级别
        if (sender_info != null)
        {
            UISprite vip = newTipTransform.FindChild("vip").GetComponent<UISprite>();
            // The badge shows only for a positive level outside private chat. Level 3 uses "vip3";
            // 10000 uses "kf".
            if (c_m.sender_info.vip_level > 0 && _ChatType != Chat_Type.Private)
            {
                vip.spriteName = "vip" + c_m.sender_info.vip_level;
                if (c_m.sender_info.vip_level == 10000) vip.spriteName = "kf";
                vip.enabled = true;
            }
            else
            {
                vip.enabled = false;
            }
        }


        // 设置信息***************
        link_click link_co = newTipTransform.FindChild("link").GetComponent<link_click>();
        // The link node carries the sender and is renamed to the tab's link kind, for example
        // "legion_name", for the click handler to use.
        link_co.info.sender_info = sender_info;
        newTipTransform.FindChild("link").name = change_type(_ChatType).ToString();
        list.GetComponent<UIGrid>().Reposition();
        // Once there is more than one row and the list is below max_num, the clip range moves down
        // by one cell height and the list moves up by the same amount. With a cellHeight of 30,
        // clip y drops by 30 and list y rises by 30, keeping the newest row in view.
        if ((list.GetChildCount() > 1) && (list.childCount < _System.chatDate.max_num))
        {
            UIPanel pan = list.GetComponent<UIPanel>();
            Vector4 ve = new Vector4();
            ve = pan.clipRange;
            float y = list.transform.GetComponent<UIGrid>().cellHeight;
            pan.clipRange = new Vector4(ve.x, ve.y - y, ve.z, ve.w);

            Vector3 move = list.localPosition;
            list.localPosition = new Vector3(move.x, move.y + y, move.z);
        }
    }

    private void dragable(UILabel label)
    {
        UIDragPanelContents _scrollDrag = label.GetComponent<UIDragPanelContents>();
        BoxCollider _collider = label.GetComponent<BoxCollider>();
        // Labels taller than 18 become draggable, with the collider matched to the text. A height
        // of 60 gives a collider centre y of 30 and a size y of 60.
        if (label.relativeSize.y > 18f)
        {
            _scrollDrag.enabled = true;
            _collider.center = new Vector3(_collider.center.x, label.relativeSize.y / 2, _collider.center.z);
            _collider.size = new Vector3(_collider.size.x, label.relativeSize.y, _collider.size.z);
        }
        else
        {
            _scrollDrag.enabled = false;
        }
    }

    #endregion

    #region 选择器

    /// <summary>
    /// Fills the friend picker from the server "list". An empty list only shows the "none" label.
    /// </summary>
    public void set_chooselist(ISFSObject result)
    {
        ISFSArray ary = result.GetSFSArray("list");
        int len = ary.Count;
        Debug.Log(len);
        if (len == 0)
        {
            transform.FindChild("ChooseList").FindChild("none").GetComponent<UILabel>().enabled = true;
            return;
        }
        Transform grid = transform.FindChild("ChooseList").FindChild("head_list");
        Transform model = grid.GetChild(0);
        Transform _copy = null;
        for (int i = 0; i < len; i++)
        {
            ISFSObject o = ary.GetSFSObject(i);
            // The first entry reuses the template child 0 and makes it visible; later entries
            // clone it, keeping its name, position and scale.
            if (i == 0)
            {
                _copy = model;
                UISystemManager.uiManager.set_enable(model, true);
            }
            else
            {
                GameObject newTip = Instantiate(model.gameObject) as GameObject;
                _copy = newTip.transform;
                _copy.parent = grid;
                _copy.localScale = model.localScale;
                _copy.localPosition = model.localPosition;

                _copy.name = model.name;
            }

            // The head arrives as a string and is converted to an int before being mapped to a
            // sprite name.
            _copy.FindChild("head").GetComponent<UISprite>().spriteName =
                _System.pubElemt.GetHeadName(Convert.ToInt32(o.GetUtfString("head")));
            _copy.FindChild("name").GetComponent<UILabel>().text = o.GetUtfString("name");

            // 点击信息
            name_link newl = new name_link();
            newl.sender_info.userAccount = o.GetUtfString("userAccount");
            newl.sender_info.userid = o.GetInt("userId");
            newl.sender_info.userroleId = o.GetInt("roleId");
            newl.sender_info.name = o.GetUtfString("name");
            newl.sender_info.legion = o.GetUtfString("legionName");
            newl.sender_info.contry = o.GetUtfString("contryName");
            // 性别
            int gender = o.GetInt("sex");
            // This payload uses "sex", not "gender". The value 1 gives ♂ and anything else gives
            // ♀.
            if (gender == 1)
            {
                newl.sender_info.sexal = "♂";
            }
            else
            {
                newl.sender_info.sexal = "♀";
            }

            // Each entry keeps its own name_link, holding the ids that a private send needs.
            _copy.GetComponent<link_click>().setinfo(newl);
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
    #endregion
}
