using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The audition results of the camp team war (QXZL/QXZL_Audition_Over): the players who went
/// through, each a row under list named 1, 2, ... with the likes it has, a "zan" button that
/// likes it and a "buff" button that shows its buff; my_bingo is how many likes I gave.
/// </summary>
public class QXZL_Audition_Over : MonoBehaviour {
    [SerializeField]
    Transform list;
    [SerializeField]
    UILabel buff;

    public int my_bingo;
    string[] buffs = new string[0];

    public void Set_ui(ISFSObject result) {
        my_bingo = result.GetInt("mySupportCount");
        ISFSArray users = result.GetSFSArray("userList");
        buffs = new string[users.Count];
        for (int i = 0; i < users.Count; i++) {
            ISFSObject user = users.GetSFSObject(i);
            Transform row = list.FindChild((i + 1).ToString());
            row.FindChild("name").GetComponent<UILabel>().text = user.GetUtfString("userRoleName");
            row.FindChild("count").GetComponent<UILabel>().text = user.GetInt("supportCount").ToString();
            row.FindChild("zan").GetComponent<QXZL_click>().zan_memberId = user.GetInt("campTeamWarInfoId");
            buffs[i] = user.GetUtfString("buffTips");
        }
    }

    /// <summary>
    /// Shows the buff of the row of that name.
    /// </summary>
    public void setBuff(string name) {
        buff.text = buffs[System.Convert.ToInt32(name) - 1];
    }
}
