/*
 * Routes clicks on the lucky-tree screen by the clicked object's name. Most cases send a server
 * request through _System.netWorld or call into UISystemManager.uiManager.lucktree, and any
 * unlisted name is taken as a friend row whose name is a user id. State is shared through
 * lucktree: ClickFriendID records the chosen friend in save_firendid and choose_num, which
 * ClickGround and VisitFriend read later, and Set_Onekey_water sets the water_all flag that
 * ClickGround checks.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using System;
/// <summary>
/// 搖錢樹Click
/// </summary>
public class LuckyTreeClick : MonoBehaviour {
	
	void OnClick () {
		switch(transform.name)
		{
			case "close":
                ClickClose();                
			    break;
			case "LuckyFruit":
			    ClickLuckyFruit();
			    break;
			case "Ground":
			    ClickGround();
			    break;
			case "btn":
                ClickBtn();//领取;
			break;
			case "btnRecord":
			 ClickBtnRecord();//取消
			     break;
			case "wenzi_jintianjiaoshui":
			Clickjintianjiaoshui();
			break;
            case "help":
                break;
			case "NOFriendBtn":
			ClickNOFriendBtn();
			break;
			case "visit":
			VisitFriend();//访问好友
			break;
            case "onekey_water":
                Set_Onekey_water();
                break;
            // Any name not matched above ends here, such as a friend row named by its userId; a
            // non-numeric name makes Convert.ToInt32 throw.
            default:
                ClickFriendID();//好友浇水
                break;
        }
    }
    /// <summary>
    /// Set_s the onekey_water.
    /// 设置单双浇水
    /// </summary>
    private void Set_Onekey_water()
    {
        UISprite noe = transform.GetComponent<UISprite>();
        // The checkbox sprite's visibility and lucktree.water_all are flipped together, so the
        // tick on screen matches the mode ClickGround uses.
        if(noe.enabled==false)
        {
            noe.enabled=true;
            UISystemManager.uiManager.lucktree.water_all =true;
        }
         else
		{
			noe.enabled=false;
            UISystemManager.uiManager.lucktree.water_all =false;
        }

    }
    // 好友列表搖錢樹Click
	private void ClickNOFriendBtn()
	{
		_System.netWorld.SendQuestionScenceInfo("Friend.getFriendList", true);
	}
	 // 賬單搖錢樹Click
	private void ClickLuckyTree()
	{
		UISystemManager.uiManager.lucktree.SetLuckyTreeExplain();
	}
   //今日澆水記錄Click
	private void Clickjintianjiaoshui()
	{
		UISystemManager.uiManager.lucktree.SetRecord();
	}
	// 搖錢樹顯示獎品信息后的Click
	private void ClickBtn()
	{
		// The fruit is requested only when lucktree reports one, but the panel above this button
		// closes in both cases.
		if(UISystemManager.uiManager.lucktree.isHaveLuckyFruit==true)
		{
		
		
		_System.netWorld.SendQuestionScenceInfo("LuckyTree.getRuyiguo", false);//传送如意果
		}
		UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
	}
	private void ClickBtnRecord()
	{
		
		UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
	}
	private void ClickClose()
	{
		_System.netWorld.SendQuestionScenceInfo("User.mainData", true);
	}
	private void ClickLuckyFruit()
	{
		UISystemManager.uiManager.lucktree.SetLuckyTreeReward();
	}
	private void ClickGround()
	{
		// Order matters: the own tree is watered without a target, then one-key watering, else
		// only the selected friend.
		int save_ID = UISystemManager.uiManager.lucktree.save_firendid; // cuurent request roleID
			if(UISystemManager.uiManager.lucktree.type == LuckyTreeType.onself)
			{
				_System.netWorld.SendQuestionScenceInfo("LuckyTree.waterTree", false);
			    return;
			}
			if(UISystemManager.uiManager.lucktree.water_all)
			{
				_System.netWorld.SendQuestionScenceInfo("LuckyTree.OneKeyWaterTree", false);
				return;
			}
			// The target is the friend last chosen in ClickFriendID, sent as userId.
			ISFSObject aSFSObject = new SFSObject();
			aSFSObject.PutInt("userId", save_ID);
			_System.netWorld.Sendqestion("LuckyTree.waterTree",aSFSObject,false);
		
		
	}
	//搖錢樹Assets Click
	private void ClickFriendID()
	{
		CFriendInfo[] info = UISystemManager.uiManager.lucktree.GetFriendListInfo();
		for(int i = 0;i < info.Length; i++)
		{
			// A name of -1 means the player's own tree, so the selection is reset and the main
			// info requested. This check runs inside the loop, so with an empty friend list
			// nothing is sent.
			if(Convert.ToInt32(name) == -1)
			{
				UISystemManager.uiManager.lucktree.choose_num = -1;
				_System.netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeMainInfo", false);
				return;
			}
			// On a match, the id is stored for later watering and visiting, and also as
			// choose_num, which LuckyTreeFriendList uses to highlight the row.
			if(info[i].userId ==Convert.ToInt32(name))
			{
				int save_ID = info[i].userId;
				UISystemManager.uiManager.lucktree.save_firendid=save_ID;
				UISystemManager.uiManager.lucktree.choose_num = save_ID;
				ISFSObject aSFSObject = new SFSObject();
				aSFSObject.PutInt("userId",save_ID);
				_System.netWorld.Sendqestion("LuckyTree.getLuckyTreeMainInfoOther",aSFSObject,false);
				return;
			}
		}
		
			
		
	}
	/// <summary>
	/// 访问好友
	/// </summary>
	private void VisitFriend()
	{
		CFriendInfo[] info = UISystemManager.uiManager.lucktree.GetFriendListInfo();
		for(int i = 0;i < info.Length; i++)
		{
			// Visits the friend stored by ClickFriendID; if that id is no longer in the list,
			// nothing is sent.
			if(info[i].userId ==UISystemManager.uiManager.lucktree.save_firendid)
			{
				ISFSObject aSFSObject = new SFSObject();
				aSFSObject.PutInt("friendRoleId",info[i].userRoleId);
				aSFSObject.PutInt("friendUserId",info[i].userId);
				_System.netWorld.Sendqestion("Friend.visitFriend",aSFSObject,true);
				_System.scence.DestroyBoss();
				_System.scence.Resoure.RequestOtherLuckyTree(info[i].userId); // 请求加载 other luckyTree
				return;
			}
		}
	}
}
