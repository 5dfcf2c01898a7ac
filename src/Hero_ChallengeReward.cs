using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The hero challenge reward panel, at the end of a run: how far it came and what it earns; its
/// "reward" button takes it.
/// </summary>
public class Hero_ChallengeReward : MonoBehaviour
{
    [SerializeField]
    private UILabel pass, star, reward;

    public void Set_ui(ISFSObject result)
    {
        Show(result, pass, star, reward);
    }

    /// <summary>
    /// Level, stars and one line per rewarded tool ("name x count").
    /// </summary>
    public static void Show(ISFSObject result, UILabel pass, UILabel star, UILabel reward)
    {
        pass.text = "已闯过[00CC00]" + result.GetInt("currentLevel") + "关";
        star.text = result.GetInt("totalStar").ToString();
        string text = string.Empty;
        foreach (ISFSObject tool in result.GetSFSArray("rewardList"))
        {
            text += tool.GetUtfString("toolName") + "x" + tool.GetInt("toolCount") + "\n";
        }
        reward.text = text;
    }
}
