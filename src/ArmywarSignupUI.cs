/*
 * Runs the enrollment screen. Start asks the server for the legion ranking, and the manager passes
 * that reply to SetDataFromSfs, which stores the enroll window, the seconds left and the enrolled
 * flag before UpdataData shows them. The button's status decides which request a click sends. A
 * coroutine counts the time down once a second and asks for the war state at zero.
 */
using UnityEngine;
using System.Collections;

public class ArmywarSignupUI : MonoBehaviour 
{
	public UILabel m_labelBeginTime;
	public UILabel m_labelEndTime;
	public Transform m_tranSignupBtn;
	public UILabel m_labelLeaveTime;
	
	private string m_beginTime = string.Empty;
	private string m_endTime = string.Empty;
	
	private int m_leftTime = 0;
	private bool m_isSignup = false;
	
	public enum SignupBtnStatus
	{
		signingup = 0,
		update,
		waring,
	}
	private class _SignupBtn
	{
		public BoxCollider collider;
		public UISlicedSprite bg;
		public UILabel label;
	}
	/// <summary>
	/// Built in Start, or on first use by ChangeSignBtnStatus if that runs first.
	/// </summary>
	private _SignupBtn m_SignupBtn;
	private SignupBtnStatus m_SignupBtnStatus;
	
	private int m_legionWarState = 0;
	
	// Use this for initialization
	void Start()
	{
		if(m_tranSignupBtn)
		{
			m_SignupBtn = new _SignupBtn();
			m_SignupBtn.collider = m_tranSignupBtn.GetComponent<BoxCollider>();
			m_SignupBtn.bg = m_tranSignupBtn.FindChild("Background").GetComponent<UISlicedSprite>();
			m_SignupBtn.label = m_tranSignupBtn.FindChild("Label").GetComponent<UILabel>();
		}
		// The enroll times and the war's state come with the ranking, so the screen opens on it.
		GetArmyRankList();
	}
	
	/// <summary>
	/// Each run shows m_leftTime as hh:mm:ss, then decrements it and restarts itself after a
	/// second; 3725 shows 01:02:05. At zero it requests the war state and stops.
	/// </summary>
	public IEnumerator time_go()
	{
		int hour = m_leftTime / 3600;
		int minute = (m_leftTime - hour * 3600) / 60;
		int second = m_leftTime - hour * 3600 - minute * 60;
		m_labelLeaveTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
		
		if(m_leftTime <= 0)
		{
			_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState", false);
			yield break;
		}
		
		--m_leftTime;
		
		yield return new WaitForSeconds(1);
		// Starts a fresh coroutine rather than looping, so StopAllCoroutines in UpdataData is what
		// ends the chain.
		StartCoroutine(time_go());
	}
	
	public void SetDataFromSfs(Sfs2X.Entities.Data.ISFSObject result)
	{
		Sfs2X.Entities.Data.ISFSObject time = result.GetSFSObject("enrollTime");
		m_beginTime = time.GetUtfString("startTime");
		// Keeps the first two colon-separated parts, so 20:30:00 shows as 20:30. Each time string
		// needs at least one colon.
		string[] strs = m_beginTime.Split(':');
		m_beginTime = strs[0] + ":" + strs[1];
		m_endTime = time.GetUtfString("endTime");
		strs = m_endTime.Split(':');
		m_endTime = strs[0] + ":" + strs[1];
		m_leftTime = result.GetInt("openLeaveTime");
		m_legionWarState = result.GetInt("legionWarState");
		m_isSignup = result.GetBool("isInEnroll");
		
		UpdataData();
	}
	
	public void UpdataData()
	{
		m_labelBeginTime.text = m_beginTime;
		m_labelEndTime.text = m_endTime;
		if(!m_isSignup)
		{
			ChangeSignBtnStatus(SignupBtnStatus.signingup);
		}
		else
		{
			ChangeSignBtnStatus(SignupBtnStatus.update);
		}
		
		// Stops any running countdown first, so repeated replies don't leave several timers all
		// decrementing m_leftTime.
		StopAllCoroutines();
		if(m_leftTime > 0)
		{
			StartCoroutine(time_go());
		}
		else
		{
			m_labelLeaveTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", 0, 0, 0);
		}
	}
	
	private void ChangeSignBtnStatus(SignupBtnStatus status)
	{
		if(m_SignupBtn == null)
		{
			m_SignupBtn = new _SignupBtn();
			m_SignupBtn.collider = m_tranSignupBtn.GetComponent<BoxCollider>();
			m_SignupBtn.bg = m_tranSignupBtn.FindChild("Background").GetComponent<UISlicedSprite>();
			m_SignupBtn.label = m_tranSignupBtn.FindChild("Label").GetComponent<UILabel>();
		}
		
		// OnClickSignupBtn switches on this stored status, so it must match the button shown.
		m_SignupBtnStatus = status;
		switch(status)
		{
		case SignupBtnStatus.signingup:
		{
			m_SignupBtn.collider.enabled = true;
			m_SignupBtn.bg.spriteName = "btn_yellow";
			m_SignupBtn.label.text = "报名军团战";
			break;
		}
		case SignupBtnStatus.update:
		{
			m_SignupBtn.collider.enabled = true;
			m_SignupBtn.bg.spriteName = "btn_yellow";
			m_SignupBtn.label.text = "更新战斗属性";
			break;
		}
		case SignupBtnStatus.waring:
		{
			m_SignupBtn.collider.enabled = true;
			m_SignupBtn.bg.spriteName = "btn_gray";
			m_SignupBtn.label.text = "军团战已经开始";
			break;
		}
		default:
		break;
		}
	}
	
	public void OnClickSignupBtn()
	{
		// Not enrolled sends the enroll request, enrolled sends the role data update, and the
		// war-started state only shows a warning.
		switch(m_SignupBtnStatus)
		{
		case SignupBtnStatus.signingup:
		{
			_System.netWorld.SendQuestionScenceInfo("LegionWar.applyLegionWarEnroll", false);
			break;
		}
		case SignupBtnStatus.update:
		{
			_System.netWorld.SendQuestionScenceInfo("LegionWar.updateLegionWarUserRoleData", false);
			break;
		}
		case SignupBtnStatus.waring:
		{
			UISystemManager.uiManager.Load_Tx_Warming("军团战已经开始，请关注下场战斗！", 1);
			break;
		}
		default:
		break;
		}
	}
	
	/// <summary>
	/// After enrollment succeeds, later clicks update role data instead of enrolling again.
	/// </summary>
	public void OnSignupSuccess()
	{
		ChangeSignBtnStatus(SignupBtnStatus.update);
	}
	
	public void GetArmyRankList()
	{
		/* 获取军团战军团排行榜数据 */
		_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarLegionRanking", false);
	}
	
	public void GetPersonalRankList()
	{
		/* 获取军团战个人排行榜数据 */
		_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarPersonalRanking", false);
	}
}
