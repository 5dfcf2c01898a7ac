using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

/// <summary>
/// The caravan page of the relay screen: the caravan's kind, the sendings left today and, while
/// one is on its way, the time until it is back.
/// </summary>
public class ShangduiUI : MonoBehaviour
{
	public UISprite m_type;
	public UILabel m_count;
	public UILabel m_time;
	
	private int m_leftTime;
	
	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.showCaravan", false);
	}
	
	public void SetInfoFromSfs(ISFSObject result)
	{
		SetType(result);
		m_count.text = result.GetInt("leftCount").ToString();
		m_leftTime = result.GetInt("leftTime");
		StopAllCoroutines();
		StartCoroutine(time_go());
	}
	
	public void SetType(ISFSObject result)
	{
		m_type.spriteName = "caravan" + result.GetInt("caravanType");
	}
	
	/// <summary>
	/// Once the caravan is back, the page is asked for again.
	/// </summary>
	IEnumerator time_go()
	{
		if(m_leftTime <= 0)
		{
			m_time.text = string.Empty;
			yield break;
		}
		while(m_leftTime > 0)
		{
			m_time.text = string.Format("{0:D2}:{1:D2}", m_leftTime / 60, m_leftTime % 60);
			yield return new WaitForSeconds(1);
			--m_leftTime;
		}
		_System.netWorld.SendQuestionScenceInfo("Relay.showCaravan", false);
	}
	
	/// <summary>
	/// The page's buttons (UIButtonMessage): another caravan kind, the caravan sent on its way,
	/// the reward of the one that is back.
	/// </summary>
	void Recruit()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.recruitCaravan", false);
	}
	
	void Send()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.sendCaravan", false);
	}
	
	void GetRewards()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.getRewards", false);
	}
	
	public void ShowSendingGetRewardTips(ISFSObject result)
	{
		UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("tips"), 1);
		_System.netWorld.SendQuestionScenceInfo("Relay.showCaravan", false);
	}
}
