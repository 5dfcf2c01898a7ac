/*
 * Handles clicks in the recharge-rebate panel. "close" destroys the panel, and if jump_ui was not
 * "recharge_rebate" it first requests User.mainData. Any other button's name, its numId, is parsed
 * and sent as rewardType to claim that tier.
 */
using UnityEngine;

public class RechargeRebate_Click : MonoBehaviour {

    void OnClick()
	{
		string name = transform.name;
		switch(name)
		{
		case "close":
            // When the panel was opened by a jump, the marker is cleared and main data is not
            // requested.
            if (UISystemManager.uiManager.jump_ui == "recharge_rebate")
            {
                UISystemManager.uiManager.jump_ui = string.Empty;
                Destroy(transform.parent.gameObject);
                return;
            }
            _System.netWorld.SendQuestionScenceInfo("User.mainData", true);
			Destroy(transform.parent.gameObject);
			break;			
			
		default:                 
			Sfs2X.Entities.Data.SFSObject data = new Sfs2X.Entities.Data.SFSObject();           
			data.PutInt("rewardType", System.Convert.ToInt32(name));

			_System.netWorld.Sendqestion("Activities.getRechargeActivityReward", data, false);
			
			break;
        }
	}
}
