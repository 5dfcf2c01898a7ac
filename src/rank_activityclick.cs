/*
 * Handles two buttons by name and ignores all others. "btn_go" asks for the challenge ranking only
 * while the parent Rank_Activity reports isActOn, and shows a warning otherwise. "close" returns
 * to the activities list if jump_ui is "activity", and otherwise asks for the main data.
 */
using UnityEngine;

public class rank_activityclick : MonoBehaviour
{
	private void OnClick()
	{
		string name = base.transform.name;
		string text = name;
		if (text != null)
		{
			if (!(text == "close"))
			{
				if (!(text == "btn_go"))
				{
					return;
				}
				bool isActOn = base.transform.parent.GetComponent<Rank_Activity>().isActOn;
				if (!isActOn)
				{
					UISystemManager.uiManager.Load_Tx_Warming("活动未开始，敬请期待", 2);
				}
				else
				{
					_System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking", true);
				}
				return;
			}
			if (UISystemManager.uiManager.jump_ui == "activity")
			{
				// jump_ui is cleared first, so a later close goes to the main data instead.
				UISystemManager.uiManager.jump_ui = string.Empty;
				Sfs2X.Entities.Data.SFSObject sFSObject = new Sfs2X.Entities.Data.SFSObject();
				sFSObject.PutInt("type", 1);
				_System.netWorld.Sendqestion("Activities.getActivitiesList", sFSObject, true);
			}
			else
			{
				_System.netWorld.SendQuestionScenceInfo("User.mainData", false);
			}
		}
	}
}
