/*
 * Handles taps on the buttons and stage slots of the city view, dispatching on the tapped object's
 * name. Named buttons start an attack, open the clear page, start levy, fetch master info or
 * handle the full-score reward popup. Any other name is a numeric stage slot whose grandparent
 * holds the InnerCity, which then updates the selected stage. Requests read the static
 * InnerCity.ChengID and ChooseID set by InnerCity.
 */
using Sfs2X.Entities.Data;
using System;
using UnityEngine;

public class InnerCityClick : MonoBehaviour
{
	public static UISprite u;

	public void OnClick()
	{
		string name;
		switch (name = base.transform.name)
		{
		case "Attack":
			// jump_ui is set before SetAttackType checks anything, so it stays set even when a
			// warning blocks the attack.
			UISystemManager.uiManager.jump_ui = "fuben";
			this.SetAttackType();
			break;
		case "con_atk":
			this.Set_con_battle();
			break;
		case "zhengji":
			this.ClickZhengJi();
			break;
		case "Master":
			{
				SFSObject sFSObject = new SFSObject();
				sFSObject.PutInt("mainId", Duplicate.ClickChengID);
				_System.netWorld.Sendqestion("Dungeons.getMasterInfo", sFSObject, false);
				break;
			}
		case "full_reward":
			UISystemManager.uiManager.GetLoadUI("Duplicate", base.transform.parent.parent, "inner_full_reward", false);
			break;
		case "close":
			// close and get_reward sit inside a popup, so destroying the parent removes that
			// popup.
			UnityEngine.Object.Destroy(base.transform.parent.gameObject);
			break;
		case "get_reward":
		{
			SFSObject sFSObject2 = new SFSObject();
			sFSObject2.PutInt("id", InnerCity.ChengID);
			_System.netWorld.Sendqestion("Dungeons.getScoreReward", sFSObject2, false);
			UnityEngine.Object.Destroy(base.transform.parent.gameObject);
			break;
		}
		default:
		{
			Transform parent = base.transform.parent.parent;
			InnerCity component = parent.GetComponent<InnerCity>();
			this.set_choose();
			// The slot name must be a number; InnerCity.SetEnemyInfo maps values outside 1..7 to
			// 7.
			int clickid = Convert.ToInt32(base.transform.name);
			component.SetEnemyInfo(clickid);
			break;
		}
		}
	}

	public void set_choose()
	{
		// Moves the shared choose marker, a sibling of the slots, onto this slot. Slot "7"
		// enlarges it to 1.6. Other slots reset it to 1 only if it is still at 1.6, so other
		// scales are kept.
		Transform transform = base.transform.parent.FindChild("choose");
		transform.localPosition = base.transform.localPosition;
		if (base.transform.name == "7")
		{
			transform.localScale = new Vector3(1.6f, 1.6f, 1f);
		}
		else if (transform.localScale.x == 1.6f)
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
		}
		transform.GetChild(0).GetComponent<UISprite>().enabled = true;
		transform.GetChild(1).GetComponent<UISprite>().enabled = true;
	}

	private void SetAttackType()
	{
		Debug.Log(UISystemManager.uiManager.InnerCity_ChengID);
		// Any InnerCity_ChengID other than -1 blocks the attack, and so does a ration count of
		// zero or less.
		if (UISystemManager.uiManager.InnerCity_ChengID != -1)
		{
			UISystemManager.uiManager.Load_Tx_Warming("正在扫荡中", 2);
		}
		else if (UISystemManager.uiManager.duplicate.curRation <= 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming("军粮不足", 2);
		}
		else
		{
			UISwitchLoading.StartLoading();
			// The button is disabled and greyed before the request so that repeated taps can't
			// send the attack twice.
			base.transform.GetComponent<BoxCollider>().enabled = false;
			base.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_yellow1";
			SFSObject sFSObject = new SFSObject();
			sFSObject.PutInt("mainid", InnerCity.ChengID);
			sFSObject.PutInt("subid", InnerCity.ChooseID);
			_System.netWorld.Sendqestion("Dungeons.attackStrongHold", sFSObject, false);
		}
	}

	private void Set_con_battle()
	{
		// Same check as DuplicateClick.Set_con_battle, but it sends InnerCity.ChengID instead of
		// InnerCity_ChengID as the main id.
		if (UISystemManager.uiManager.InnerCity_ChengID != -1 && InnerCity.ChengID != UISystemManager.uiManager.InnerCity_ChengID)
		{
			UISystemManager.uiManager.Load_Tx_Warming("正在扫荡中", 2);
		}
		else
		{
			SFSObject sFSObject = new SFSObject();
			sFSObject.PutInt("mainId", InnerCity.ChengID);
			sFSObject.PutInt("subId", InnerCity.ChooseID);
			_System.netWorld.Sendqestion("Dungeons.getStrongHoldClearPage", sFSObject, true);
		}
	}

	private void ClickZhengJi()
	{
		// The cooldown comes from a DuInfo on the parent; any positive value shows a warning
		// instead of opening the levy UI.
		if (base.transform.parent.GetComponent<DuInfo>().GetCoolTime() > 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming("征集冷却中", 2);
		}
		else
		{
			Duplicate duplicate = UISystemManager.uiManager.duplicate;
			UISystemManager.uiManager.GetLoadUI("Duplicate", duplicate.transform, "ZhengjiUI", false);
			_System.netWorld.SendQuestionScenceInfo("Dungeons.getLevyRequest", false);
		}
	}
}
