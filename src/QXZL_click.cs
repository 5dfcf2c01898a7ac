/*
 * Handles clicks on the team war panels by dispatching on the clicked GameObject's name. Numbered
 * buttons open a reward popup; other names send server requests, toggle a check mark, apply a
 * buff, close the panel or give support. The check mark state is held in the static battle_report,
 * so every instance shares it and Start restores it.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class QXZL_click : MonoBehaviour {

    /// <summary>
    /// Static, so the check state survives the panel being rebuilt; state_to reapplies it to a new
    /// "gou" sprite.
    /// </summary>
    public static bool battle_report = false;

    /// <summary>
    /// Sent as campTeamWarInfoId when giving support and as teamId when giving flowers.
    /// </summary>
    public int zan_memberId;

    void OnClick() {
        string text = transform.name;
        switch (text) {
            // Buttons named "1" to "6" expect a QXZL_Join component three parents up.
            case "1": case "2": case "3": case "4": case "5": case "6":
                haixuan_join_box(text);
                break;
            case "join":
                _System.netWorld.SendQuestionScenceInfo("CampTeamWar.applyCampTeamWarEnroll", false);
                break;

            case "update_atribilite":
            case "Update":
                _System.netWorld.SendQuestionScenceInfo("CampTeamWar.updateMyCampTeamWarUserRoleData", false);
                break;
            case "gou":
                change_battlereport();
                break;
            case "close":
                ClickClose();
                break;
            case "zan":
                gei_zan();
                break;
            case "give_flower":
                get_flower();
                break;
            case "buff":
                buff_set();
                break;
        }
    }

    void buff_set() {
        // The final panel is tried first; the audition-over panel is used only when no final panel
        // exists. The buff key is the parent object's name.
        Transform Final = UISystemManager.uiManager.transform.FindChild("QXZL_Final");
        if (Final != null)
        {
            Final.GetComponent<QXZL_Final>().setBuff(transform.parent.name);
            return;
        }
        Final = UISystemManager.uiManager.transform.FindChild("QXZL_Audition_Over");
        if (Final != null)
        {
            Final.GetComponent<QXZL_Audition_Over>().setBuff(transform.parent.name);
        }
    }
    void haixuan_join_box(string num) {
        int number = System.Convert.ToInt32(num);
        transform.parent.parent.parent.GetComponent<QXZL_Join>().Show_box(number);
    }

    void Start() {
        state_to();
    }

    void state_to() {
        if (transform.name != "gou")
            return;
        UISprite sp = transform.GetComponent<UISprite>();
        if (battle_report) {
            sp.enabled = true;

            battle_report = true;
        }
        else {
            sp.enabled = false;
            battle_report = false;
        }
    }

    void change_battlereport() {
        UISprite sp = transform.GetComponent<UISprite>();
        // The sprite's visibility holds the current state; a click flips both it and the shared
        // flag.
        bool can_change = sp.enabled;
        if (can_change) {
            sp.enabled = false;
            battle_report = false;
        }
        else {
            sp.enabled = true;
            battle_report = true;
        }
    }

    void ClickClose() {
        // When the panel was opened from the activity jump, closing clears the jump and asks for
        // the activity list with type 1; otherwise main data is requested.
        if (UISystemManager.uiManager.jump_ui == "qxzl")
        {
            UISystemManager.uiManager.jump_ui = string.Empty;
            SFSObject obj = new SFSObject();
            obj.PutInt("type", 1);
            _System.netWorld.Sendqestion("Activities.getActivitiesList", obj, true);
        }
        else
        {
            _System.netWorld.SendQuestionScenceInfo("User.mainData", true);
        }
    }

    void gei_zan() {

        QXZL_Audition_Over over = transform.parent.parent.parent.GetComponent<QXZL_Audition_Over>();
        // A my_bingo of 3 or more blocks the request locally and shows the limit warning instead.
        if (over.my_bingo > 2)
        {
            UISystemManager.uiManager.Load_Tx_Warming("给赞已达上限", 2);
            return;
        }


        SFSObject obj = new SFSObject();
        obj.PutInt("campTeamWarInfoId", zan_memberId);
        _System.netWorld.Sendqestion("CampTeamWar.supportCampTeamWarStageOnePlayer", obj, false);
    }

    void get_flower() {
        SFSObject obj = new SFSObject();
        obj.PutInt("teamId", zan_memberId);
        _System.netWorld.Sendqestion("CampTeamWar.giveFlowerCampTeamWarStageTwo", obj, false);
    }
}
