/*
 * Fills the result labels once, on Start, from the manager's stored result, so that result must be
 * set before this screen is created. If none is stored, the labels stay unchanged.
 */
using UnityEngine;

public class ArmywarResultUI : MonoBehaviour 
{
	public UILabel m_labelArmyFirst;
	public UILabel m_labelArmySecond;
	public UILabel m_labelArmyThird;
	public UILabel m_labelArmyRank;
	public UILabel m_labelArmyScore;
	
	public UILabel m_labelPersonalFirst;
	public UILabel m_labelPersonalSecond;
	public UILabel m_labelPersonalThird;
	public UILabel m_labelPersonalyRank;
	public UILabel m_labelPersonalScore;
	
	// Use this for initialization
	void Start () 
	{
		// Null until a legion war result reply has been handled.
		ArmywarManager.ResultData data = UISystemManager.uiManager.armyWar.GetResultData();
		if(data != null)
		{
			m_labelArmyFirst.text = data.army.first;
			m_labelArmySecond.text = data.army.second;
			m_labelArmyThird.text = data.army.third;
			m_labelArmyRank.text = data.army.rank.ToString();
			m_labelArmyScore.text = data.army.score.ToString();
			
			m_labelPersonalFirst.text = data.me.first;
			m_labelPersonalSecond.text = data.me.second;
			m_labelPersonalThird.text = data.me.third;
			m_labelPersonalyRank.text = data.me.rank.ToString();
			m_labelPersonalScore.text = data.me.score.ToString();
		}
	}
}
