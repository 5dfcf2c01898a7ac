using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// Click handler of the shared buttons, by the clicked object's name (the names in Constants):
/// the main city's tool bar, the chat panel's channel and send buttons, the bag's tabs, the arena's
/// buttons and the panels' close button. Each button that asks the server for something sends the
/// request whose reply opens its panel (UIManager.SetUIMessage).
/// </summary>
public class UIClickEvent : MonoBehaviour
{
	public void OnClick()
	{
		UIManager m = UISystemManager.uiManager;
		switch (transform.name)
		{
			// 关闭界面, back to the city
			case Constants.Close:
				_System.netWorld.SendQuestionScenceInfo("User.mainData", true);
				break;
			// 关闭弹窗
			case Constants.close:
				UIManager.isClickScreen = true;
				Destroy(transform.parent.gameObject);
				break;
			case Constants.bag:
			case Constants.Bag:
			case Constants._Bag:
			case Constants.props:
				BagManager.GetBagList(BagManager.ToolType.tool);
				break;
			case Constants.weapon:
				BagManager.GetBagList(BagManager.ToolType.equitment);
				break;
			case Constants.material:
				BagManager.GetBagList(BagManager.ToolType.material);
				break;
			case Constants.jade:
				BagManager.GetBagList(BagManager.ToolType.jewel);
				break;
			case Constants.task:
			case Constants._Task:
				_System.netWorld.SendQuestionScenceInfo("Task.getTaskList", true);
				break;
			case Constants.day_task:
				_System.netWorld.SendQuestionScenceInfo("Task.getDailyTaskList", true);
				break;
			case Constants.friend:
				_System.netWorld.SendQuestionScenceInfo("Friend.getFriendList", true);
				break;
			case Constants.mail:
				_System.netWorld.SendQuestionScenceInfo("Email.getMailListReceive", true);
				break;
			// The chat panel's legion channel has the same name as the tool bar's legion button; the
			// channel is the one with the world channel beside it.
			case Constants.legion:
				if (transform.parent.FindChild(Constants.World) != null)
				{
					ChooseChannel(Chat_Type.legion);
				}
				else
				{
					_System.netWorld.SendQuestionScenceInfo("Legion.isInLegion", true);
				}
				break;
			case Constants.activities:
				SFSObject activity = new SFSObject();
				activity.PutInt("type", 1);
				_System.netWorld.Sendqestion("Activities.getActivitiesList", activity, true);
				break;
			case Constants.freshman_book:
				m.GetLoadUI(m.transform, "freshman_book_new");
				break;
			case Constants.help:
				m.GetLoadUI(m.transform, "freshman_instrustion");
				break;
			case Constants.Prepaid:
				ClickPayEvent();
				break;
			// 宫殿: the salary, the rank page and the promotion
			case Constants.LQ:
				_System.netWorld.SendQuestionScenceInfo(Constants.Palace_getSalaryReply, false);
				break;
			case Constants.GZ:
				_System.netWorld.SendQuestionScenceInfo(Constants.Palace_getPostionPage, false);
				break;
			case Constants.SG:
				_System.netWorld.SendQuestionScenceInfo(Constants.Palace_getUpgradeReply, false);
				break;
			// 聊天频道, the buttons sit side by side under the chat panel's channel root
			case Constants.World:
				ChooseChannel(Chat_Type.world);
				break;
			case Constants.Private:
				ChooseChannel(Chat_Type.Private);
				break;
			case Constants.Send:
				m.chatUI.send_chat();
				break;
			// The private channel's partner button: the players to talk to (ChatManager.set_chooselist).
			case "choose_friend":
				m.set_enable(m.chatUI.transform.FindChild("ChooseList/head_list"), true, true);
				_System.netWorld.SendQuestionScenceInfo("Chat.getChatFriendList", false);
				break;
			// 演武, the arena's buttons (RankManager): challenge the chosen opponent, its hero ranking
			// and record pages and back from them, the daily reward, the keep-win gift, and plus, which
			// opens queren (querenManager) while attempts are left to buy, whose yes buys one
			case Constants.challenge:
				m.rankingUI.attack_case();
				break;
			case Constants.top:
				m.rankingUI.click_top();
				break;
			case Constants.record:
				m.rankingUI.click_record();
				break;
			case Constants.back:
				m.rankingUI.click_rank();
				break;
			case Constants.gift:
				_System.netWorld.SendQuestionScenceInfo(Constants.Challenge_getDailyReward, false);
				break;
			case "conwin_reward":
				_System.netWorld.SendQuestionScenceInfo("Challenge.getKeepWinRewards", false);
				break;
			case Constants.plus:
				if (m.rankingUI.can_plus)
				{
					m.GetLoadUI("_Ranking", m.transform, "queren");
				}
				break;
			case "yes":
				_System.netWorld.SendQuestionScenceInfo(Constants.Challenge_addChallengeCount, false);
				Destroy(transform.parent.gameObject);
				break;
			// 排行榜
			case Constants.ranking:
				_System.netWorld.SendQuestionScenceInfo(Constants.Ranking_getRanking, true);
				break;
			default:
				// A row of the friend panel's list.
				if (transform.name.StartsWith("Item_") && m.friendUI != null)
				{
					m.friendUI.ClickItem(System.Convert.ToInt32(transform.name.Substring("Item_".Length)));
				}
				// An opponent of the arena (top1..top5), or a fight of its record, named after its id.
				else if (transform.name.StartsWith(Constants.top) && m.rankingUI != null)
				{
					m.rankingUI.set_taginfo(System.Convert.ToInt32(transform.name.Substring(Constants.top.Length)));
				}
				else if (transform.parent.parent.GetComponent<recordManager>() != null)
				{
					SFSObject replay = new SFSObject();
					replay.PutInt(Constants.recordId, System.Convert.ToInt32(transform.name));
					_System.netWorld.Sendqestion(Constants.Challenge_getFightReplay, replay, false);
				}
				break;
		}
	}

	/// <summary>
	/// Shows the channel and clears its unread count and badge.
	/// </summary>
	private void ChooseChannel(Chat_Type type)
	{
		ChatManager chat = UISystemManager.uiManager.chatUI;
		if (type == Chat_Type.legion)
		{
			_System.chatDate.legion_new_num = 0;
			chat.delete_new_chat(type);
		}
		else if (type == Chat_Type.Private)
		{
			_System.chatDate.private_new_num = 0;
			chat.delete_new_chat(type);
		}
		chat.Set_chattype(type, transform.parent, transform.name);
	}

	/// <summary>
	/// 充值: opens the recharge window (PayManager, or the egame page with its pay-type tabs).
	/// </summary>
	public static void ClickPayEvent()
	{
		if (SdkInit.g_loginType == SdkInit.LoginType.egame)
		{
			UISystemManager.uiManager.GetLoadWondows("Common/Pay_egame");
		}
		else
		{
			UISystemManager.uiManager.GetLoadWondows("Common/Pay");
		}
		UIManager.isClickScreen = false;
	}
}
