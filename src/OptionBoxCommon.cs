/*
 * Popup for acting on another player as friend or non-friend. SetData stores the target's name,
 * IDs, friendship type and whether visiting is allowed. UpdateData then renders the title and
 * turns the add, delete and visit buttons on or off. Button children run this same component, and
 * OnClick sends a method name to the parent box. The box sends a SmartFox request for the action
 * and then calls Close. Close destroys the box through uiManager and clears OptionBoxSaveData.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class OptionBoxCommon : MonoBehaviour
{
    private string m_name = string.Empty;
    private int m_userId;
    private int m_roleId;
    private int m_pos = -1;
    /// <summary>
    /// Visiting stays allowed unless a SetData overload passes false.
    /// </summary>
    private bool m_enableVisit = true;
    public UILabel Lable_Title;
    public UISprite Sprite_Visit_Bg;
    public Transform Tran_Visit;
    public UISlicedSprite SSprite_Add_Icon;
    public UISprite Sprite_Add_Text;
    public UISlicedSprite SSPrite_Del_Icon;
    public UISprite Sprite_Del_Text;
    public Transform Tran_Add;
    public Transform Tran_Del;

    public enum OptionType
    {
        NOT_FRIEND,
        IS_FRIEND,
    }
    private OptionType m_optionType;

	// Use this for initialization
	void Start ()
    {
	
	}

    /// <summary>
    /// Uses SendMessage's default option, so Unity reports an error if the parent has no method
    /// with that name.
    /// </summary>
    void OnClick()
    {
		string name = transform.name;
		switch (name) {
		case "Btn_Add_Friend":
			transform.parent.SendMessage("SendAddFriend");
			break;
		case "Btn_Chat_Friend":
			transform.parent.SendMessage("ChatToFriend");
			break;
		case "Btn_Visit_Friend":
			transform.parent.SendMessage("VisitFriend");
			break;
		case "Btn_Del_Friend":
				transform.parent.SendMessage("DeleteFriend");
			break;
		case "BG_Option":
			transform.parent.SendMessage("Close");
			break;
		default:
			break;
		}
    }

    /// <summary>
    /// Same as the five-argument form with visiting enabled.
    /// </summary>
    public void SetData(string name, int userId, int roleId, OptionType type)
    {
        SetData(name, userId, roleId, type, true);
    }

    public void SetData(string name, int userId, int roleId, OptionType type, bool enableVisit)
    {
        m_name = name;
        m_userId = userId;
        m_roleId = roleId;
        m_optionType = type;
        m_enableVisit = enableVisit;
    }

    public class SaveData
    {
        public Transform parent;
        public string name;
        public int userId;
        public int roleId;
        public bool enableVisit;
    }
    /// <summary>
    /// Copies name, IDs and enableVisit from the saved data. Its parent field is not taken over.
    /// </summary>
    public void SetData(SaveData data, OptionType type)
    {
        m_name = data.name;
        m_userId = data.userId;
        m_roleId = data.roleId;
        m_optionType = type;
        m_enableVisit = data.enableVisit;
    }

    /// <summary>
    /// Call this after SetData, because it only reads the stored fields. Example: name "A" with
    /// IS_FRIEND gives the title "【A】已经是你的好友！".
    /// </summary>
    public void UpdateData()
    {
        string typeDesc = string.Empty;
        switch (m_optionType)
        {
            case OptionType.NOT_FRIEND:
                typeDesc = "还不是你的好友！";
                break;
            case OptionType.IS_FRIEND:
                typeDesc = "已经是你的好友！";
                break;
            default:
                break;
        }
        Lable_Title.text = "【" + m_name + "】" + typeDesc;

        //按钮更新
        if (m_enableVisit)
        {
            Sprite_Visit_Bg.spriteName = "visit";
            // The collider is switched together with the sprite, so a greyed-out visit button
            // cannot be clicked.
            Tran_Visit.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            Sprite_Visit_Bg.spriteName = "visit_un";
            Tran_Visit.GetComponent<BoxCollider>().enabled = false;
        }

        // Add and delete are exclusive. Exactly one of them is shown and clickable, depending on
        // the friendship type.
        if (m_optionType == OptionType.IS_FRIEND)
        {
            SSprite_Add_Icon.enabled = false;
            Sprite_Add_Text.enabled = false;
            Tran_Add.GetComponent<BoxCollider>().enabled = false;
            SSPrite_Del_Icon.enabled = true;
            Sprite_Del_Text.enabled = true;
            Tran_Del.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            SSprite_Add_Icon.enabled = true;
            Sprite_Add_Text.enabled = true;
            Tran_Add.GetComponent<BoxCollider>().enabled = true;
            SSPrite_Del_Icon.enabled = false;
            Sprite_Del_Text.enabled = false;
            Tran_Del.GetComponent<BoxCollider>().enabled = false;
        }
    }
	
	//添加好友请求
	public void SendAddFriend()
    {
        SFSObject data = new SFSObject();
		data.PutInt("userId", m_userId);
		data.PutInt("roleId", m_roleId);

		_System.netWorld.Sendqestion("Friend.sendAddRequest", data,false);

        // The box closes right after sending, without waiting for the server's answer.
        Close();
    }
	
	public void ChatToFriend() {

        // The boss check uses the visited-friend IDs stored in ScenceManager, not this box's
        // target. The boss and its info panel are removed before the chat request.
        if (_System.gamedate.isShowBoss(ScenceManager.accessfrienduserID, ScenceManager.accessfriendroleID))
        {
            _System.scence.DestroyBoss();
            if (UISystemManager.uiManager.bossInfoUI != null)
            {
                Destroy(UISystemManager.uiManager.bossInfoUI.gameObject);
            }
        }

        SFSObject data = new SFSObject();
        data.PutInt("userId", m_userId);
        data.PutInt("roleId", m_roleId);
        _System.netWorld.Sendqestion("Chat.getPrivateChatInfo", data, false);
        
		_System.battle.showRole.DestroyShoeRoleMod();

        Close();
    }
	
	//删除好友
	public void DeleteFriend() {
        SFSObject data = new SFSObject();
		data.PutInt("roleId",m_roleId);
        if ((UISystemManager.uiManager.transform.FindChild("Visit_UI") != null)) {
            UISwitchLoading.g_bNotCloseOnce = 2;
            _System.netWorld.Sendqestion("Friend.deleteFriend", data,true);
			_System.battle.showRole.DestroyShoeRoleMod();

                _System.netWorld.SendQuestionScenceInfo("Friend.getFriendList", true);
        } else {
            _System.netWorld.Sendqestion("Friend.deleteFriend", data,false);
        }
        Close();
    }
	
	//拜访好友
	public void VisitFriend() {
        // Server keys here are friendUserId and friendRoleId, unlike the userId and roleId used by
        // add and chat.
        SFSObject data = new SFSObject();
		data.PutInt("friendUserId",m_userId);
		data.PutInt("friendRoleId",m_roleId);
        _System.netWorld.Sendqestion("Friend.visitFriend", data,false);
		_System.scence.DestroyBoss();
        _System.scence.Resoure.RequestOtherLuckyTree(m_userId);
        Close();
    }
	
    /// <summary>
    /// Every action above ends here, and OptionBoxSaveData is cleared along with the box.
    /// </summary>
    public void Close()
    {
        UISystemManager.uiManager.DestroyResources(gameObject);
        UISystemManager.uiManager.OptionBoxSaveData = null;
    }
}
