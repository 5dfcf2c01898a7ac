/*
 * Routes clicks on the sweep panel's buttons, chosen by GameObject name, to the linked SaoDang
 * through SendMessage, which also reaches its private methods. Closing clears the stored results
 * and ids when no time is pending or no run is active. It then reloads the dungeon page while a
 * run is active, and otherwise calls InstrRecordTransform.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class saodangClick : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
    public SaoDang s;
    private void OnClick()
    {
        string click_name = transform.name;
        switch (click_name)
        {
            case "close":
                if (SaoDang.times == 0|| ! SaoDang.time_can_go)
                { UISystemManager.uiManager.saodang_list.Clear(); UISystemManager.uiManager.InnerCity_ChengID = -1; UISystemManager.uiManager.InnerCity_ChooseID = -1; }
                if (SaoDang.time_can_go)
                {
                    _System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage", true);
                }
                else
                {
                    UISystemManager.uiManager.InstrRecordTransform();
                }
                break;
            case "common_saodang":
                s.SendMessage("comm_saodang");
                break;
            case "speed_up":
                s.SendMessage("speed_up_Click");
                break;
            case "quickly_saodang":
                s.SendMessage("saodang_all_Click");
                break;
            case "Stop":
                s.SendMessage("SaoDang_stop");
                break;
        }
    }
}
