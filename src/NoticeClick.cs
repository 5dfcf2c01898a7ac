/*
 * Routes clicks in the notice window by object name; id is set per instance. A notice tab hides
 * its new badge and asks the NoticeManager to show notice id. Close destroys the window when in
 * game; otherwise it hides the window and starts loading the Game scene if the update has
 * finished. The effect button acts on id.
 */
using UnityEngine;

/// <summary>
/// 公告中间选择部分点击事件
/// </summary>
/// 
public class NoticeClick : MonoBehaviour
{

    public int id;
    private void OnClick()
    {
        string name = transform.name;
        switch (name)
        {
            case "not":
            // Copies made by Instantiate get the "(Clone)" suffix, so both names mean a notice
            // tab.
            case "not(Clone)":
                set_not();
                break;
            case "close":
                set_close();
                break;
            case "get_p":

                UIManager m = UISystemManager.uiManager;
                m.jump_ui = "main";
                m.DeleteObJ();
                m.GetLoadWondows("Activity/Get_Present");
                Destroy(transform.parent.gameObject);  
                break;
            case "effect":
                set_effect();
                break;
        }
    }
    private void set_not()
    {
        UISprite nex = transform.FindChild("icon_new").GetComponent<UISprite>();
        if (nex.enabled)
        {
            // The label is recentred only on the first click, because the badge stays disabled
            // after that.
            transform.FindChild("Label").localPosition = new Vector3(0f, 3.79f, -1);
            nex.enabled = false;
        }
        // Tabs sit two levels under the NoticeManager, while the close button at set_close is a
        // direct child.
        NoticeManager n = transform.parent.parent.GetComponent<NoticeManager>();
        n.set_tx(id);
        n.set_effect(id);
    }
    private void set_close()
    {
        NoticeManager n = transform.parent.GetComponent<NoticeManager>();
        if (NetWorld.ingame)
        {
            UIManager.isClickScreen = true;
            Destroy(transform.parent.gameObject);
        }
        else
        {
            // Before entering the game, the window is hidden rather than destroyed, and notice_on
            // is cleared.
            n.gameObject.SetActiveRecursively(false);
            if (UpdateHandle.update_fin)
            {
                // The Game scene loads here only if the update has already finished.
                Application.LoadLevelAsync("Game");
            }
            NoticeManager.notice_on = false;
        }

    }
    private void set_effect()
    {
        // Ids other than 0 and 1 do nothing.
        switch (id)
        {
            case 0:
                UISystemManager.uiManager.set_enable(transform, false, true);
                break;
            case 1:
                Destroy(transform.parent.gameObject); 
                UIClickEvent.ClickPayEvent();
                break;
        }
    }
}
