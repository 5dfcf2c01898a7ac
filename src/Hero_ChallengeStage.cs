using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The hero challenge stage panel: how far this run has come and the opponents to choose from,
/// rows dum1, dum2, ... each with the stars it gives and a "challenge" and a "skip" (no fight
/// shown) button.
/// </summary>
public class Hero_ChallengeStage : MonoBehaviour
{
    [SerializeField]
    private UILabel pass, star;
    [SerializeField]
    private Transform choose;

    public void Set_ui(ISFSObject result)
    {
        pass.text = "已闯过[00CC00]" + result.GetInt("currentLevel") + "关";
        star.text = result.GetInt("totalStar").ToString();
        ISFSArray list = result.GetSFSArray("challengeList");
        for (int i = 0; i < list.Count; i++)
        {
            Transform chil = choose.FindChild("dum" + (i + 1));
            chil.FindChild("star").GetComponent<UILabel>().text = list.GetSFSObject(i).GetInt("star").ToString();
            chil.FindChild("challenge").GetComponent<Hero_ChallengeClick>().id = i + 1;
            chil.FindChild("skip").GetComponent<Hero_ChallengeClick>().id = i + 1;
        }
    }
}
