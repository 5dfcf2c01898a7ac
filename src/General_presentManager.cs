using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The recruit-heroes reward panel, laid out like Upgrade_presentManager: one row per reward pack
/// with its title, name and whether it can be claimed or has been.
/// </summary>
public class General_presentManager : MonoBehaviour
{
	[SerializeField] private UILabel main_name;
	[SerializeField] private Transform[] persent_list;

	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("ActivityOpen.getActivityOpenRecruitHeroInfo", false);
	}

	public void SetInfo(ISFSObject result)
	{
		main_name.text = result.GetUtfString("activityName");
		ISFSArray rewards = result.GetSFSArray("rewardList");
		for (int i = 0; i < rewards.Count && i < persent_list.Length; i++)
		{
			ISFSObject reward = rewards.GetSFSObject(i);
			Transform row = persent_list[i];
			Transform btn = row.FindChild("btn_get");
			int state = reward.GetInt("state");
			// State 1 is claimable, 2 claimed; any other greys the button.
			if (state != 1)
			{
				btn.GetComponent<BoxCollider>().enabled = false;
				btn.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "btn_grey";
			}
			if (state == 2)
			{
				row.FindChild("get").GetComponent<UISprite>().enabled = true;
				btn.FindChild("label").GetComponent<UILabel>().text = "已领";
			}
			btn.GetComponent<Upgrade_click>().reward_id = reward.GetInt("numId");
			row.FindChild("day").GetComponent<UILabel>().text = "第" + reward.GetInt("numId") + "重";
			row.FindChild("name").GetComponent<UILabel>().text = reward.GetUtfString("libaoName");
		}
	}
}
