/*
 * Handles clicks in the dungeon selection screen and its hero dungeon panel, and picks the action
 * from the clicked object's name. Named buttons go back, open or close the hero dungeon page,
 * start a hero quest, or pass attack and one-click requests to a DupHeroManager on the parent. Any
 * other name is read as a 1-based stronghold number and opens that city. The chosen city is stored
 * in the static Duplicate.ClickChengID and InnerCity.ChengID, which InnerCity and InnerCityClick
 * read later.
 */
using Sfs2X.Entities.Data;
using System;
using UnityEngine;

public class DuplicateClick : MonoBehaviour
{
	/// <summary>
	/// Chooses which handler OnClick runs: name-based buttons, or hero dungeon items whose
	/// DupHeroManager sits two levels up instead of one.
	/// </summary>
	public enum ClickType
	{
		others,
		heroDungeonsItem
	}

	public DuplicateClick.ClickType m_type;

	public void OnClick()
	{
		if (this.m_type == DuplicateClick.ClickType.others)
		{
			string name;
			switch (name = base.transform.name)
			{
			case "Back":
				this.ClickBack();
				break;
			case "HeroDungeons":
				this.ClickHeroDungeonsEntry();
				break;
			case "HeroClose":
				this.ClickHeroDungeonsClose();
				break;
			case "HeroAttack":
				base.transform.parent.GetComponent<DupHeroManager>().ClickAttack();
				break;
			case "Hero_Challenge":
				UISwitchLoading.g_bNotCloseOnce = 2;
				UISwitchLoading.StartLoading();
				_System.netWorld.SendQuestionScenceInfo("HeroQuest.getMainData", false);
				break;
			case "HeroOneClick":
				base.transform.parent.GetComponent<DupHeroManager>().ClickOneClick();
				break;
			default:
				// Any name not listed here reaches ClickComeIn, so it must parse as an integer or
				// Convert.ToInt32 throws.
				this.ClickComeIn(base.transform.name);
				break;
			}
		}
		else if (this.m_type == DuplicateClick.ClickType.heroDungeonsItem)
		{
			base.transform.parent.parent.GetComponent<DupHeroManager>().ClickItem(base.transform.name);
		}
	}

	private void ClickBack()
	{
		Duplicate duplicate = UISystemManager.uiManager.duplicate;
		// An open InnerCity child means back closes it and restores the two entry buttons that
		// InnerCity.Awake hid; with no city open, back asks the server for main data.
		Transform transform = duplicate.transform.FindChild(duplicate.strInnerCity);
		if (transform != null)
		{
			UISystemManager.uiManager.DestroyResources(transform.gameObject);
			duplicate.ShowHeroDungeonsEntry(true);
			duplicate.ShowHeroQuestEntry(true);
		}
		else
		{
			if (duplicate.transform != null)
			{
				_System.netWorld.SendQuestionScenceInfo("User.mainData", false);
			}
		}
	}

	private void ClickComeIn(string name)
	{
		Duplicate duplicate = UISystemManager.uiManager.duplicate;
		// Names are 1-based, so status is indexed with num - 1. For example, "3" checks status[2]:
		// it warns when curfight < 3 and status is 1, warns with the level requirement when status
		// is 0, and otherwise opens city 3.
		int num = Convert.ToInt32(name);
		if (duplicate.duInfo.curfight < num && duplicate.duInfo.status[num - 1] == 1)
		{
			UISystemManager.uiManager.Load_Tx_Warming("需要通关前一副本", 2);
		}
		else if (duplicate.duInfo.status[num - 1] == 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming("需要等级" + _System.dateBase.duplicate[num][0].level.ToString(), 2);
		}
		else
		{
			Duplicate.ClickChengID = num;
			// When the clicked city matches InnerCity_ChengID, the existing city data is reused
			// for the clear request; otherwise the InnerCity view is loaded and its page is
			// requested.
			if (num == UISystemManager.uiManager.InnerCity_ChengID)
			{
				InnerCity.ChengID = num;
				this.Set_con_battle();
			}
			else
			{
				Transform transform = duplicate.transform;
				_System.netWorld.SetLoading(true);
				UISystemManager.uiManager.GetLoadUI("Duplicate", transform, "InnerCity", false);
				SFSObject sFSObject = new SFSObject();
				sFSObject.PutInt("mainid", num);
				_System.netWorld.Sendqestion("Dungeons.getStrongHoldPage", sFSObject, false);
			}
		}
	}

	private void Set_con_battle()
	{
		Debug.Log(UISystemManager.uiManager.InnerCity_ChengID);
		// An InnerCity_ChengID of -1 lets the clear-page request through whatever
		// InnerCity.ChengID holds; any other value must match it, or a warning is shown instead.
		if (UISystemManager.uiManager.InnerCity_ChengID != -1 && InnerCity.ChengID != UISystemManager.uiManager.InnerCity_ChengID)
		{
			UISystemManager.uiManager.Load_Tx_Warming("正在扫荡中", 2);
		}
		else
		{
			SFSObject sFSObject = new SFSObject();
			sFSObject.PutInt("mainId", UISystemManager.uiManager.InnerCity_ChengID);
			sFSObject.PutInt("subId", UISystemManager.uiManager.InnerCity_ChooseID);
			_System.netWorld.Sendqestion("Dungeons.getStrongHoldClearPage", sFSObject, true);
		}
	}

	private void ClickHeroDungeonsEntry()
	{
		_System.netWorld.SendQuestionScenceInfo("Dungeons.getHeroDungeonsPage", true);
	}

	private void ClickHeroDungeonsClose()
	{
		_System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage", true);
	}
}
