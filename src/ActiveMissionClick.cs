/*
 * Handles clicks on an activity panel element, choosing the action from the clicked GameObject's
 * own name. Objects named "icon" are routed further by their per-instance jumpType string to a UI
 * screen through UISystemManager. Other names start a lottery request, return to the main screen,
 * or pass rewardid up the hierarchy.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class ActiveMissionClick : MonoBehaviour
{
	/// <summary>
	/// Forwarded unchanged by the "reward" click, so an instance that never sets it sends -1.
	/// </summary>
	public int rewardid=-1;//定义一个奖励的id

    /// <summary>
    /// Read only by objects named "icon"; an empty or unmatched value makes the click do nothing.
    /// </summary>
    public string jumpType = string.Empty;

/// <summary>
/// Unity calls this by name on click; any name other than the four cases is ignored.
/// </summary>
void OnClick()
	{	string clickname=transform.name;
		switch (clickname)
		{
			case "draw":
			// While a draw is running, the request is not sent and a two-second warning is shown
			// instead, so clicks during a draw send nothing to the server.
			if (Lucky_drawManager.running)
				UISystemManager.uiManager.Load_Tx_Warming ("抽奖进行中", 2);
			else
				_System.netWorld.SendQuestionScenceInfo ("Task.getLotteryReward", false);
			break;
			case "close":
			UISystemManager.uiManager.jump_to_ui (jump_type.MAIN, jump_from.None);
			break;
			case "reward":
			// The receiver is exactly three levels up, so this element must keep that depth under
			// the object that implements Set_RewardShow; moving it changes which object gets the
			// message.
			transform.parent.parent.parent.SendMessage ("Set_RewardShow", rewardid);
			break;
			case "icon":
			  Jump_UI();
				break;
		}
	}
	void Jump_UI()
	{
		// Several keys share a screen: icon_zz and icon_sd both open FB, and icon_xyg and icon_zcs
		// both open ZCS; every jump passes jump_from.None.
		switch(jumpType)
		{
			case "icon_wBoss":
				UISystemManager.uiManager.jump_to_ui (jump_type.ATV_WBOSS, jump_from.None);
				break;
			case "icon_lBoss":
				UISystemManager.uiManager.jump_to_ui (jump_type.ATW_LBOSS, jump_from.None);
				break;
			case "icon_yq":
				UISystemManager.uiManager.jump_to_ui (jump_type.JT_YQ, jump_from.None);
				break;
			case "icon_jtz":
				UISystemManager.uiManager.jump_to_ui (jump_type.JT, jump_from.None);
				break;
			case "icon_js":
				UISystemManager.uiManager.jump_to_ui (jump_type.JT_JS, jump_from.None);
				break;
			case "icon_qh":
				UISystemManager.uiManager.jump_to_ui (jump_type.SBF_QH, jump_from.None);
				break;
			case "icon_lh":
				UISystemManager.uiManager.jump_to_ui (jump_type.DJT_LH, jump_from.None);
				break;
			case "icon_py":
				UISystemManager.uiManager.jump_to_ui (jump_type.DJT_PY, jump_from.None);
				break;
			case "icon_zz":
				UISystemManager.uiManager.jump_to_ui (jump_type.FB, jump_from.None);
				break;
			case "icon_fm":
				UISystemManager.uiManager.jump_to_ui (jump_type.SBF_FM, jump_from.None);
				break;
			case "icon_hc":
				UISystemManager.uiManager.jump_to_ui (jump_type.YST_HC, jump_from.None);
				break;
			case "icon_sd":
				UISystemManager.uiManager.jump_to_ui (jump_type.FB, jump_from.None);
				break;
			case "icon_ggzj":
				UISystemManager.uiManager.jump_to_ui (jump_type.FB_GGZJ, jump_from.None);
				break;
			case "icon_lt":
				UISystemManager.uiManager.jump_to_ui (jump_type.LT, jump_from.None);
				break;
			case "icon_xyg":
				UISystemManager.uiManager.jump_to_ui (jump_type.ZCS, jump_from.None);
				break;
			case "icon_zcs":
				UISystemManager.uiManager.jump_to_ui (jump_type.ZCS, jump_from.None);
				break;
			case "icon_qxzl":
				UISystemManager.uiManager.jump_to_ui (jump_type.ATV_QXZL, jump_from.None);
				break;
			case "icon_yz":
				UISystemManager.uiManager.jump_to_ui (jump_type.YZ, jump_from.None);
				break;
			case "icon_scyd":
				UISystemManager.uiManager.jump_to_ui (jump_type.ATV_SCYD, jump_from.None);
				break;
			case "icon_yxsl":
				UISystemManager.uiManager.jump_to_ui (jump_type.FB_YXSL, jump_from.None);
				break;	
			case "icon_qz":
				UISystemManager.uiManager.jump_to_ui (jump_type.GD_FL, jump_from.None);
				break;
			case "icon_bz":
				UISystemManager.uiManager.jump_to_ui (jump_type.GD_BZ, jump_from.None);
				break;
			case "icon_xx":
				UISystemManager.uiManager.jump_to_ui (jump_type.GD_XX, jump_from.None);
				break;
            
		}
	}
}
