///军团活动面板 脚本

using UnityEngine;
using System.Collections.Generic;

using Sfs2X.Entities.Data;

/// <summary>
/// Fills a legion info panel from a CgetMyLegionInfo record, turns on action buttons by the
/// member's job, passes list data to child panels found by name, and sends an edited notice to the
/// server. Child lookups go through the transform cached in Awake, so GetChild and every method
/// that uses it need Awake to have run first. Notice editing has two steps: SetAnnouncementType
/// takes a snapshot of the text and raises a flag, and LateUpdate later sends
/// "Legion.modifyLegionNotice" once the input is no longer selected and the text differs from that
/// snapshot.
/// </summary>
public class ActivitieUI : MonoBehaviour {


    [SerializeField]
    private UILabel name;
    [SerializeField]
    private UILabel rank;
    [SerializeField]
    private UILabel Num;
    [SerializeField]
    private UILabel level;
    [SerializeField]
    private UIInput input;
    [SerializeField]
    private UISlider bar;
    [SerializeField]
    private UILabel experience;

    [SerializeField]
    private UILabel _warm;

    /// <summary>
    /// Cached in Awake; GetChild searches under this transform.
    /// </summary>
    private Transform onself;

    //各职业用到的图片组
    public string HelpUI;
    [SerializeField]
    private string Dissolution;//解散
    [SerializeField]
    private string Transfer;//转让
    [SerializeField]
    private string TransferUI;

    [SerializeField]
    private string ExitArmy;//退出工会

    public UITexture js_warmming;
    public UITexture yq_warmming;
    public UITexture jtz_warmming;
    void Awake()
    {
        onself = this.transform;

    }

    /// <summary>
    /// 获得子类
    /// </summary>
    /// <param name="_childName">名字</param>
    /// <returns></returns>
    public Transform GetChild(string _childName)
    {
        // Returns null when no child matches, so callers must check the result.
        return onself.FindChild(_childName);
    }

    public void SetHelpUIListInfo(List<string> _up)
    {

        Transform help = GetChild(HelpUI);

        if (help == null)
        {
            Debug.LogError("ActivitieUI/SetHelpUIListInfo()/h is null");
            return;
        }

        // The child is assumed to carry a HelpUIinfo component; the result is not checked.
        HelpUIinfo hupinfo = help.GetComponent<HelpUIinfo>();

        hupinfo.SetListInfo(_up);
    }

    public void SetActiviteUIinfo(CgetMyLegionInfo _info)
    {
  
        name.text = _info.legionName;
        rank.text = _info.rankId.ToString();
        Num.text = _info.ownMemberCount.ToString() + "/" + _info.maxMemberCount.ToString();
        level.text = "军团" + " Lv" + _info.legionLevel.ToString();
        input.label.text = _info.legionNotice;

        // Builds the remaining-characters hint from a 70-character limit, e.g. a 20-character
        // notice shows 50 and an 80-character one shows -10. The bracketed hex prefix is an NGUI
        // colour tag.
        string str = "[6C6C6C]还可以输入" + (70 - _info.legionNotice.Length) + "字";

        js_warmming.enabled = _info.canOffer;
        yq_warmming.enabled = _info.canJoinMoney;
        jtz_warmming.enabled = _info.canSignWar;

        // Only ever enables the marker under the parent's "Audit/Texture"; a false flag leaves its
        // current state unchanged.
        if (_info.hadApply)
        {
            UITexture re = transform.parent.FindChild("Audit").FindChild("Texture").GetComponent<UITexture>();
            re.enabled = true;
        }


        _warm.text = str;

        // Division runs before the zero check; float division by zero does not throw, and the
        // result goes unused in that branch. Example: 30 / 120 gives 0.25.
        float slider = (float)_info.experience / (float)_info.maxExperience;

        // A zero maximum means the level is capped, so the bar is shown full with a text label
        // instead of a ratio.
        if (_info.maxExperience == 0)
        {
            bar.sliderValue = 1;
            experience.text = "经验已满";
        }
        else
        {

            bar.sliderValue = slider;
            experience.text = _info.experience.ToString() + "/" + _info.maxExperience.ToString();
        }


    }

    /// <summary>
    /// 设置权限
    /// </summary>
    /// <param name="_job"></param>
    public void SetMemberAuthority(int _job)
    {
        // With JobName values members=1, deputy=2, scouts=3, job 3 gets dissolve, transfer and an
        // editable notice, while 1 and 2 get the exit button. Any other value changes nothing, and
        // no case turns anything off.
        switch (_job)
        {
            //管理员
            case (int)JobName.scouts:

                Transform Dissolutiontwo = GetChild(Dissolution);
                UISystemManager.uiManager.set_enable(Dissolutiontwo, true, true);

                Transform Transfertwo = GetChild(Transfer);
                UISystemManager.uiManager.set_enable(Transfertwo, true, true);
                input.GetComponent<BoxCollider>().enabled = true;

                break;

            //队员
            case (int)JobName.members:
            case (int)JobName.deputy:
                Transform ExitArmyM = GetChild(ExitArmy);
                UISystemManager.uiManager.set_enable(ExitArmyM, true, true);
                break;
        }
    }


    public void SetMemberList(List<CgetLegionMemberList> _list)
    {

        // Assumes the TransferUI child exists and has a TransferUIInfo; neither is checked.
        TransferUIInfo rinfo = GetChild(TransferUI).GetComponent<TransferUIInfo>();
        rinfo.SetMemberList(_list);

    }


    public void SetAnnouncement(string _des)
    {
        input.label.text = _des;

        // Same 70-character hint as SetActiviteUIinfo, recomputed for the new text.
        string str = "[6C6C6C]还可以输入" + (70 - _des.Length) + "字";
        _warm.text = str;
    }

    /// <summary>
    /// Set by SetAnnouncementType and cleared in LateUpdate only after a send.
    /// </summary>
    private bool isSetAnnouncement = false;
    private string strAnnouncement;
    /// <summary>
    /// Snapshots the label text that LateUpdate compares against before it sends.
    /// </summary>
    private void SetAnnouncementType()
    {
        isSetAnnouncement = true;
        strAnnouncement = input.label.text;

    }

    void LateUpdate()
    {

        // While the flag is down nothing is polled.
        if (!isSetAnnouncement) return;

        // Waits until editing ends, so nothing is sent while the field still has focus.
        if (input.selected) return;

        // Compares the current text plus "|" with the snapshot. For example, snapshot "abc|" and
        // current "abc" count as unchanged, so nothing is sent and the flag stays set.
        if (input.label.text + "|" == strAnnouncement) return;

        Debug.Log(input.label.text);

        ISFSObject otherUserRoleIds = new SFSObject();

        otherUserRoleIds.PutUtfString("notice", input.label.text);

        // Sends the new notice under the key "notice"; the reply is handled elsewhere.
        _System.netWorld.Sendqestion("Legion.modifyLegionNotice", otherUserRoleIds, false);

        // Cleared only after a send, so every early return above keeps checking on each frame.
        isSetAnnouncement = false;

    }

    /// <summary>
    /// Numbering starts at 1, so deputy is 2 and scouts is 3, matching the integers passed to
    /// SetMemberAuthority.
    /// </summary>
    public enum JobName
    { 
        members=1,deputy,scouts
    }
}
