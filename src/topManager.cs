using UnityEngine;
using Sfs2X.Entities.Data;
using System;

/// <summary>
/// The arena's hero ranking page (Top_UI in the _Ranking screen): asks for the ranking when
/// RankManager opens it, then shows one row per hero.
/// </summary>
public class topManager : MonoBehaviour
{
	[SerializeField]
	private Transform copy;
	
	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("Challenge.getHeroRanking", false);
	}
	
	public void set_info(ISFSObject result)
	{
		ISFSArray list = result.GetSFSArray("heroRanking");
		Transform[] rows = Common_rank.GetRows(copy, list.Count);
		for (int i = 0; i < list.Count; i++)
		{
			ISFSObject one = list.GetSFSObject(i);
			Transform row = rows[i];
			row.FindChild("rank").GetComponent<UILabel>().text = one.GetInt("rankId").ToString();
			row.FindChild("name").GetComponent<UILabel>().text = one.GetUtfString("userName");
			row.FindChild("level").GetComponent<UILabel>().text = "Lv" + one.GetInt("userLevel");
			row.FindChild("head").GetComponent<UISprite>().spriteName = _System.pubElemt.GetHeadName(Convert.ToInt32(one.GetUtfString("userHead")));
		}
		copy.parent.GetComponent<UIGrid>().Reposition();
	}
}
