using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The window shown once a hero challenge run has failed: NetWorld keeps the failure data here
/// (result) and opens the window while haveresult is set; the window takes it as it opens, so it
/// opens once.
/// </summary>
public class Hero_Challenge_FinalReward : MonoBehaviour
{
    public static bool haveresult = false;
    public static ISFSObject result;

    [SerializeField]
    private UILabel pass, star, reward;

    void Awake()
    {
        haveresult = false;
        Hero_ChallengeReward.Show(result, pass, star, reward);
    }
}
