/*
 * Handles the close and go buttons of a new-hero popup by object name. Both flag the hero through
 * SetNoTips so it is not shown again.
 */
using UnityEngine;

/// <summary>
/// 控制新手提示 放这里一起一便维护
/// </summary>
public class Newhero_click : MonoBehaviour
{
    private void OnClick()
    {
        string ob_s = transform.name;
        switch (ob_s)
        {
            case "close":
                UIManager.isClickScreen = true;
                Destroy(transform.parent.parent.gameObject);
                // Unity delays Destroy until the end of the frame, so the New_Hero component can
                // still be reached here.
                transform.parent.parent.gameObject.GetComponent<New_Hero>().SetNoTips();
                // The next scan skips this hero, because its key was just written.
                New_Hero.ShowNextHero();
                break;
            case "go":
                    transform.parent.parent.gameObject.GetComponent<New_Hero>().SetNoTips();
                UIManager.isClickScreen = true;
                // Before the recruit hero list is requested, this popup's hero id is stored;
                // unlike close, go does not move on to the next hero.
                DJTManeger.g_defaultChooseHeroId = transform.parent.parent.GetComponent<New_Hero>().GetHeroId();
                _System.netWorld.SendQuestionScenceInfo("Hero.getRecruitHeroList", true);
                Destroy(transform.parent.parent.gameObject);
                break;
        }
    }
}
