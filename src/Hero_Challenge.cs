/*
 * Fills four labels from a server reply: the description, attempts left out of the total, the
 * highest level cleared, and the best star count.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class Hero_Challenge : MonoBehaviour
{
    [SerializeField]
    private UILabel info, times, stage, stars;

    public void Set_ui(ISFSObject result)
    {
        info.text = result.GetUtfString("desc");
        times.text = "可挑战次数:"+result.GetInt("challgeneCount")+"/"+result.GetInt("totalCount");
        stage.text = "(已闯过 " + result.GetInt("maxLevel") + "关)";
        stars.text = result.GetInt("maxStar").ToString();
    }
}
