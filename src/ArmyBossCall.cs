/*
 * Runs the legion boss summon panel from server replies. SetcallLegionBossInfo copies a full info
 * reply into the Bosscall record and redraws every label, and legionBossState picks the layout.
 * The contribution and summon replies only update the parts they change, and only when isSuccess
 * is true. ClickEvent receives button names broadcast by child buttons and checks contribution
 * against its maximum before sending any request. While a boss is up, SetCallTime counts down once
 * a second and asks the server for the boss info again at zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class ArmyBossCall : MonoBehaviour
{
    [SerializeField]
	private UILabel tipsInfo;

	[SerializeField]
	private UILabel tipsCondition;

	[SerializeField]
	private UILabel tipsReward;

	[SerializeField]
	private UILabel tipsHurtRank;

	[SerializeField]
	private UISlider bar;

	[SerializeField]
	private UILabel num;

	[SerializeField]
	private UILabel armyTitle;

	[SerializeField]
	private UIImageButton addCon;

	[SerializeField]
	private UIImageButton clickcall;

	[SerializeField]
	private UILabel BosslevelTitle;

	[SerializeField]
	private UILabel Bosslevel;

	[SerializeField]
	private UILabel CallTime;

	[SerializeField]
	private UILabel tipsBossLevel;

	public string tip;

	[SerializeField]
	private string timeTip;

	[SerializeField]
	private UILabel strName;

	[SerializeField]
	private UILabel bossKill;

	[SerializeField]
	private Transform autoboss;

	[SerializeField]
	private UISprite gou;

	/// <summary>
	/// Last values received from the server. isfullContribution and the close text in SetBossState
	/// read from it.
	/// </summary>
	private CArmyBossCall Bosscall = new CArmyBossCall();

	private void Awake()
	{
		// The auto-boss row is shown only for VIP data that has vip_boss set.
		if (GameDate.vippower.vip_boss)
		{
			Set_autoboss(true);
		}
		else
		{
			Set_autoboss(false);
		}
	}

	private void Set_autoboss(bool type)
	{
		autoboss.gameObject.SetActiveRecursively(type);
	}

	public void SetcallLegionBossInfo(ISFSObject result)
	{
		Bosscall.legionBossLeaveStartTime = result.GetInt("legionBossLeaveStartTime");
		Bosscall.legionBossState = result.GetInt("legionBossState");
		Bosscall.nowLegionContribution = result.GetInt("nowLegionContribution");
		Bosscall.maxLegionContribution = result.GetInt("maxLegionContribution");
        UnityEngine.Debug.Log(Bosscall.nowLegionContribution + "__" + Bosscall.maxLegionContribution);
		Bosscall.tipsBossLevel = result.GetUtfString("tipsBossLevel");
		Bosscall.legionBossLevel = result.GetInt("legionBossLevel");
		Bosscall.legionBossIntro = result.GetUtfString("legionBossIntro");
		Bosscall.tipsCondition = result.GetUtfString("tipsCondition");
		Bosscall.tipsReward = result.GetUtfString("tipsReward");
		Bosscall.tipsHurtRank = result.GetUtfString("tipsHurtRank");
		Bosscall.legionBossId = result.GetInt("legionBossId");
		Bosscall.legionBossName = result.GetUtfString("legionBossName");
		Bosscall.tipsLegionBossClose = result.GetUtfString("tipsLegionBossClose");
		SetCallBossInfo();
		// autoChallenge is optional. When it is missing, the checkmark and
		// MyArmyGroup.autoArmyboss keep their current values.
		if (result.ContainsKey("autoChallenge"))
		{
			Set_AtuoBoss(result.GetBool("autoChallenge"));
		}
	}

	/// <summary>
	/// Keeps the checkmark sprite and the static auto flag in step.
	/// </summary>
	public void Set_AtuoBoss(bool type)
	{
		gou.enabled = type;
		MyArmyGroup.autoArmyboss = type;
	}

	public void SetsupplyLegionBossContribution(ISFSObject result)
	{
		// A failed reply changes neither the record nor the display.
		if (!result.GetBool("isSuccess"))
		{
			return;
		}
		Bosscall.nowLegionContribution = result.GetInt("nowLegionBossContribution");
		Bosscall.maxLegionContribution = result.GetInt("maxLegionBossContribution");
		SetContribution(Bosscall.nowLegionContribution, Bosscall.maxLegionContribution);
	}

	public void SetcallLegionBoss(ISFSObject result)
	{
		if (!result.GetBool("isSuccess"))
		{
			return;
		}
		// A successful summon switches straight to the running layout, using the level and time
		// from this reply instead of Bosscall.
		SetBossState(false, false, true);
		Bosslevel.text = result.GetInt("legionBossLevel").ToString();
		StartCoroutine(SetCallTime(result.GetInt("legionBossLeaveStartTime")));
	}

	/// <summary>
	/// The three flags pick the layout. start covers every contribution and summon widget,
	/// colliders included, so hidden buttons cannot be clicked. end shows the close text, and ing
	/// shows the level and timer. The GetChild indexes depend on the child order of each button and
	/// of the bar.
	/// </summary>
	private void SetBossState(bool end, bool start, bool ing)
	{
		armyTitle.enabled = start;
		addCon.enabled = start;
		addCon.GetComponent<BoxCollider>().enabled = start;
		addCon.transform.GetChild(0).GetComponent<UISlicedSprite>().enabled = start;
		bar.enabled = start;
		bar.transform.GetChild(0).GetComponent<UISlicedSprite>().enabled = start;
		bar.transform.GetChild(1).GetComponent<UISlicedSprite>().enabled = start;
		clickcall.enabled = start;
		clickcall.GetComponent<BoxCollider>().enabled = start;
		clickcall.transform.GetChild(0).GetComponent<UISlicedSprite>().enabled = start;
		clickcall.transform.GetChild(1).GetComponent<UILabel>().enabled = start;
		num.enabled = start;
		bossKill.enabled = end;
		bossKill.text = Bosscall.tipsLegionBossClose;
		BosslevelTitle.enabled = ing;
		Bosslevel.enabled = ing;
		CallTime.enabled = ing;
	}

	/// <summary>
	/// The time is decremented before it is shown, so a start value of N first shows N-1. Each tick
	/// starts a fresh coroutine with the reduced value.
	/// </summary>
	private IEnumerator SetCallTime(int _time)
	{
		_time--;
		// The seconds are not zero-padded. Example: 124 shows as "2:4" followed by timeTip.
		CallTime.text = (_time / 60).ToString() + ":" + (_time % 60).ToString() + timeTip;
		yield return new WaitForSeconds(1f);
		if (_time <= 0)
		{
			_System.netWorld.SendQuestionScenceInfo("LegionBoss.getLegionBossInfo", false);
		}
		else
		{
			StartCoroutine(SetCallTime(_time));
		}
	}

	private void SetCallBossInfo()
	{
		Bosslevel.text = Bosscall.legionBossLevel.ToString();
		tipsInfo.text = Bosscall.legionBossIntro;
		tipsCondition.text = Bosscall.tipsCondition;
		tipsReward.text = Bosscall.tipsReward;
		// The bracketed hex code is an NGUI colour tag that colours the rank text green.
		tipsHurtRank.text = "[00CC00]" + Bosscall.tipsHurtRank;
		strName.text = "Lv." + Bosscall.legionBossLevel + " " + Bosscall.legionBossName;
		tipsBossLevel.text = Bosscall.tipsBossLevel;
		SetContribution(Bosscall.nowLegionContribution, Bosscall.maxLegionContribution);
		// States other than 0, 1 and 3 leave the widget visibility as it was.
		switch (Bosscall.legionBossState)
		{
		case 0:
			SetBossState(false, true, false);
			break;
		case 1:
			SetBossState(false, false, true);
			StartCoroutine(SetCallTime(Bosscall.legionBossLeaveStartTime));
			break;
		case 3:
			SetBossState(true, false, false);
			break;
		}
	}

	/// <summary>
	/// Example: 30 of 50 shows "30/50" and sets the bar to 0.6. With a max of 0, the float division
	/// gives Infinity or NaN instead of throwing.
	/// </summary>
	private void SetContribution(int now, int max)
	{
		num.text = now.ToString() + "/" + max.ToString();
		UnityEngine.Debug.Log((float)now / (float)max);
		bar.sliderValue = (float)now / (float)max;
	}

	/// <summary>
	/// A contribution above the maximum also counts as full.
	/// </summary>
	public bool isfullContribution()
	{
		if (Bosscall.nowLegionContribution >= Bosscall.maxLegionContribution)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Its name is passed as a string to GoldUseMessageBox in ClickEvent, together with this
	/// transform.
	/// </summary>
	private void SendAddContribution()
	{
		_System.netWorld.SendQuestionScenceInfo("LegionBoss.supplyLegionBossContribution", false);
	}

	/// <summary>
	/// Adding contribution is refused once it is full; otherwise a gold confirmation with a cost of
	/// 50 is shown first.
	/// </summary>
	private void ClickEvent(string _name)
	{
		switch (_name)
		{
		case "Close":
			_System.netWorld.SendQuestionScenceInfo("Legion.isInLegion", true);
			break;
		case "AddContribution":
			if (isfullContribution())
			{
				UISystemManager.uiManager.Load_Tx_Warming("军团贡献已满", 2);
				return;
			}
			UISystemManager.uiManager.GoldUseMessageBox(base.transform, "ArmyBossCall", 50, "SendAddContribution", tip);
			break;
		case "ClickCall":
			// Summoning is allowed only when contribution has reached its maximum.
			if (!isfullContribution())
			{
				UISystemManager.uiManager.Load_Tx_Warming("军团贡献不足", 2);
			}
			else
			{
				_System.netWorld.SendQuestionScenceInfo("LegionBoss.callLegionBoss", false);
			}
				break;
		}
	}
}
