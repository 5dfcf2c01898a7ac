using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Click handler of the hero challenge screens; the object's name picks the action and id is the
/// slot (one-based) of a buff or opponent row.
/// </summary>
public class Hero_ChallengeClick : MonoBehaviour
{
    public int id;

    void OnClick()
    {
        UIManager manager = UISystemManager.uiManager;
        switch (transform.name)
        {
            case "dum":
                // A buff costs stars; it is asked for only when enough are left.
                Hero_ChallengeBuff buff = manager.transform.FindChild("Hero_ChallengeBuff").GetComponent<Hero_ChallengeBuff>();
                if (buff.less_star < System.Convert.ToInt32(transform.FindChild("star").GetComponent<UILabel>().text))
                {
                    manager.Load_Tx_Warming("将星不足", 2);
                    return;
                }
                Send("HeroQuest.getBuff");
                break;
            case "start":
                _System.netWorld.SendQuestionScenceInfo("HeroQuest.startNewChallenge", false);
                break;
            case "challenge":
                Send("HeroQuest.challenge");
                break;
            case "skip":
                Send("HeroQuest.challengeWithoutFightRecord");
                break;
            case "reward":
                _System.netWorld.SendQuestionScenceInfo("HeroQuest.getReward", false);
                break;
            case "rank":
                manager.GetLoadUI("Hero_Challenge", manager.transform, "Hero_ChallengeRank", false);
                _System.netWorld.SendQuestionScenceInfo("HeroQuest.getRanking", false);
                break;
            case "close":
                Destroy(transform.parent.gameObject);
                break;
        }
    }

    void Send(string cmd)
    {
        SFSObject obj = new SFSObject();
        obj.PutInt("index", id);
        _System.netWorld.Sendqestion(cmd, obj, false);
    }
}
