/*
 * Routes clicks on mail screen buttons to the mail UI by combining the button's UIType with its
 * GameObject name. Item buttons carry an index after the Item_ prefix; other names pick delete,
 * reply, send, friend choice or close actions.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailClick : MonoBehaviour {
	public enum UIType { 
		InboxUI,
		WriteUI,
		OutboxUI,
		ClientSetviceUI,
		FriendChooseUI,
		Others,
	};
	public UIType type;
    private static Dictionary<string, int> ua;

	/// <summary>
	/// Names that match none of the cases for their type are ignored.
	/// </summary>
	void OnClick()
	{
		string name=transform.name;
		if(type==UIType.FriendChooseUI)
		{
			// IndexOf returning 0 means the name starts with Item_.
			if(name.IndexOf("Item_")==0)
			{
				// Example: a button named Item_7 gives index 7. A non-numeric suffix makes
				// Convert.ToInt32 throw.
				int index=System.Convert.ToInt32(name.Substring("Item_".Length));
				UISystemManager.uiManager.mailUI.SetWriteUIName(index);
			}else if(name=="close"){
				UISystemManager.uiManager.mailUI.CloseFriendListUI();
			}
		}
		else if(type==UIType.OutboxUI)
		{
			if(name.IndexOf("Item_")==0)
			{
				int index=System.Convert.ToInt32(name.Substring("Item_".Length));
				UISystemManager.uiManager.mailUI.ClickOutboxItem(index);
			}else if(name=="Delete")
			{
				UISystemManager.uiManager.mailUI.OutBoxUIDeleteItem() ;
			}
		}
		else if(type==UIType.InboxUI)
		{
			if(name.IndexOf("Item_")==0)
			{
				int index=System.Convert.ToInt32(name.Substring("Item_".Length));
				UISystemManager.uiManager.mailUI.InboxClickItem(index);
			}else if(name=="Delete")
			{
				UISystemManager.uiManager.mailUI.InboxUIDeleteItem() ;
			}else if(name=="Btn_ReplyGet")
			{
				UISystemManager.uiManager.mailUI.InboxUIReplyGetItem();
			}
		}
		else if(type==UIType.ClientSetviceUI)
		{
			if(name=="Btn_send")
			{
				UISystemManager.uiManager.mailUI.OnClientServiceUIBtnSend();
			}
	}
		else {
			switch(name)
			{
			case "Close":
				_System.netWorld.SendQuestionScenceInfo("User.mainData",true);
				break;
			case "Btn_select_friend":
				UISystemManager.uiManager.mailUI.ClickChooseFriend();
				break;
			case "Btn_send":
				UISystemManager.uiManager.mailUI.OnWriteUIBtnSend();
				break;
			}
		}
	}
}
