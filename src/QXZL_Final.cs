using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The final of the camp team war (QXZL/QXZL_Final): the teams, each a row under list named 1, 2,
/// ... with its flowers, a "give_flower" button and a "buff" button that shows its buff.
/// </summary>
public class QXZL_Final : MonoBehaviour {
    /// <summary>
    /// Set while a refresh asked for by a push is on its way; the reply clears it.
    /// </summary>
    public static bool flower = false;

    [SerializeField]
    Transform list;
    [SerializeField]
    UILabel buff;

    int[] teams = new int[0];
    string[] buffs = new string[0];

    public void Set_ui(ISFSObject result) {
        flower = false;
        ISFSArray list_ = result.GetSFSArray("teamList");
        teams = new int[list_.Count];
        buffs = new string[list_.Count];
        for (int i = 0; i < list_.Count; i++) {
            ISFSObject team = list_.GetSFSObject(i);
            Transform row = list.FindChild((i + 1).ToString());
            teams[i] = team.GetInt("teamId");
            buffs[i] = team.GetUtfString("buffTips");
            row.FindChild("name").GetComponent<UILabel>().text = team.GetUtfString("teamName");
            row.FindChild("give_flower").GetComponent<QXZL_click>().zan_memberId = teams[i];
            show_flower(row, team.GetInt("flowerCount"));
        }
    }

    /// <summary>
    /// A push: a team has got flowers.
    /// </summary>
    public void set_flower(SFSObject result) {
        int index = System.Array.IndexOf(teams, result.GetInt("teamId"));
        if (index >= 0) {
            show_flower(list.FindChild((index + 1).ToString()), result.GetInt("flowerCount"));
        }
    }

    void show_flower(Transform row, int count) {
        row.FindChild("flower").GetComponent<UILabel>().text = count.ToString();
    }

    public void setBuff(string name) {
        buff.text = buffs[System.Convert.ToInt32(name) - 1];
    }
}
