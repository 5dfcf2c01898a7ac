using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The arena's record page (recordscense in the _Ranking screen): asks for my fights when
/// RankManager opens it, then shows one row per fight, named after its record id.
/// </summary>
public class recordManager : MonoBehaviour
{
	[SerializeField]
	private Transform copy;
	
	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRecord", false);
	}
	
	public void set_info(ISFSObject result)
	{
		ISFSArray list = result.GetSFSArray("recordList");
		Transform[] rows = Common_rank.GetRows(copy, list.Count);
		for (int i = 0; i < list.Count; i++)
		{
			ISFSObject one = list.GetSFSObject(i);
			Transform row = rows[i];
			row.name = one.GetInt("recordId").ToString();
			row.FindChild("record").GetComponent<UILabel>().text = one.GetUtfString("resultString");
		}
		copy.parent.GetComponent<UIGrid>().Reposition();
	}
}
