using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The hero challenge ranking window: my rank and one row per player with the furthest level and
/// the stars of the best run.
/// </summary>
public class Hero_ChallengeRank : MonoBehaviour
{
    [SerializeField]
    private Transform copy;
    [SerializeField]
    private UILabel my_rank;

    public void Set_ui(ISFSObject result)
    {
        my_rank.text = result.GetInt("myRank").ToString();
        ISFSArray list = result.GetSFSArray("ranking");
        Transform[] rows = Common_rank.GetRows(copy, list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            ISFSObject one = list.GetSFSObject(i);
            Transform row = rows[i];
            row.FindChild("rank").GetComponent<UILabel>().text = one.GetInt("rankId").ToString();
            row.FindChild("name").GetComponent<UILabel>().text = one.GetUtfString("userName");
            row.FindChild("level").GetComponent<UILabel>().text = one.GetInt("maxLevel").ToString();
            row.FindChild("star").GetComponent<UILabel>().text = one.GetInt("maxStar").ToString();
        }
        copy.parent.GetComponent<UIGrid>().Reposition();
    }
}
