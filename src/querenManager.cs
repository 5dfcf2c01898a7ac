/*
 * Confirms buying extra challenges: Awake requests the cost, and set_info shows it beside the
 * ranking screen's remaining purchase count.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class querenManager : MonoBehaviour {

	public UILabel yuanbao;
	public UILabel times;

	void Awake () 
	{
		_System.netWorld.SendQuestionScenceInfo("Challenge.getAddChangeCost");
	}
	
	public void set_info(ISFSObject result)
	{
		yuanbao.text = result.GetInt("cost").ToString();
		times.text = UISystemManager.uiManager.rankingUI.plus_num.ToString();
	}

	void Start () {
	
	}

	void Update () {
	
	}
}
