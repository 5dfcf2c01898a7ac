/*
 * Holds a jump target kind; change_tab finds a child tab by name and clicks its TabItem_loadOnly.
 */
using UnityEngine;

public class FreshManBookManager : MonoBehaviour
{
    public jumpSprite jumpType = FreshManBookManager.jumpSprite.strengthen;

    void CloseUI()
    {

    }

    public void change_tab(string name)
    {
        Transform tab = this.transform.FindChild(name);
        TabItem_loadOnly tabif = tab.GetComponent<TabItem_loadOnly>();
        tabif.OnClick();
    }

    public enum jumpSprite
    {
        strengthen,
        cast
    }
}
