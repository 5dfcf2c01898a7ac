/*
 * Routes clicks on the legion boss panel by the clicked object's name. "yes" toggles
 * auto-challenge locally, "gou" asks to confirm offline auto-join, and any other name is broadcast
 * to the parent as ClickEvent.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class ArmyBossClick : MonoBehaviour
{
	private void OnClick()
	{
		string name = base.transform.name;
		string text = name;
		switch (text)
		{
		case "yes":
			auto_boss();
			break;
		case "gou":
			SetAutoBoss();
			break;
		default:
			// DontRequireReceiver stops Unity from raising an error when no sibling handles
			// ClickEvent.
			base.transform.parent.BroadcastMessage("ClickEvent", name, SendMessageOptions.DontRequireReceiver);
			break;
		}
	}

	/// <summary>
	/// The request is the opposite of the checkmark's current state. Nothing is sent here: the
	/// SFSObject and the command name wait in ClickTip's static fields while the two-button tip is
	/// shown.
	/// </summary>
	private void SetAutoBoss()
	{
        SFSObject sFSObject = new SFSObject();
        UISprite checkmark = base.transform.GetComponent<UISprite>();
        bool autoJoin = false;
		if (checkmark.enabled)
		{
            autoJoin = false;
            ClickTip.tipType = TipType.message;
            sFSObject.PutBool("auto", autoJoin);
            ClickTip.o = sFSObject;
            ClickTip.message = "Auto.challengeLegionBoss";
			UISystemManager.uiManager.ShowTipManager.InitTip("你确定[ff2222]取消[-]自动参与军团boss活动？\n[00CC00]提示：勾选后系统将自动帮您鼓舞5层\n挑战boss，且离线有效", UISystemManager.uiManager.transform, eShowTipType.Two, 28f);
		}
		else
		{
			autoJoin = true;
            ClickTip.tipType = TipType.message;
            sFSObject.PutBool("auto", autoJoin);
            ClickTip.o = sFSObject;
            ClickTip.message = "Auto.challengeLegionBoss";
			UISystemManager.uiManager.ShowTipManager.InitTip("你确定[00CC00]启动[-]自动参与军团boss活动？\n[00CC00]提示：勾选后系统将自动帮您鼓舞5层\n挑战boss，且离线有效", UISystemManager.uiManager.transform, eShowTipType.Two, 28f);
		}
	}

	/// <summary>
	/// Players flagged firstpayed get a warning window and stop here, as do players with offline
	/// auto already on. Otherwise the checkmark toggles: turning it on sends the auto-challenge
	/// request, and turning it off resets legion_boss_time to 0. Both paths clear legiondboss_lock.
	/// </summary>
	private void auto_boss()
	{
		if (Main_Info.firstpayed)
		{
			UISystemManager.uiManager.GetLoadWondows("Common/autoboss_warm");
			UIManager.isClickScreen = false;
			return;
		}
		if (MyArmyGroup.autoArmyboss)
		{
			UISystemManager.uiManager.Load_Tx_Warming("离线挂机boss中", 2);
			return;
		}
		UISprite component = base.transform.GetComponent<UISprite>();
		if (!component.enabled)
		{
			component.enabled = true;
			UIManager.legiondboss_lock = false;
			_System.netWorld.SendQuestionScenceInfo("LegionBoss.autoChallageLegionBoss", false);
		}
		else
		{
			UIManager.legiondboss_lock = false;
			UISystemManager.uiManager.legion_boss_time = 0;
			component.enabled = false;
		}
	}
}
