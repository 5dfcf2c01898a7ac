/*
 * Disables a jump icon whose feature is not open: the check depends on iconType, and a closed icon
 * loses its collider, switches its background to the "_U" sprite, and gets a warning label from
 * Resources showing warnTextString.
 */
using UnityEngine;

public class JumpIcon : MonoBehaviour
{
    public jump_type iconType = jump_type.FB;

    public string warnTextString = "需要主线开启";

    // Use this for initialization
	void Start ()
    {
        bool isOpen = false;

        switch(iconType)
        {
            // The legion kinds are open only when the player has joined a legion.
            case jump_type.JT:
            case jump_type.JT_JS:
            case jump_type.JT_YQ:
            case jump_type.ATW_LBOSS:
                isOpen = GameDate.isJoinLegion;
                break;
            case jump_type.FB_YXSL:
                // Requires level 20 first, and only then asks JumpManager.
                isOpen = _System.gamedate.GetMainDate().level >= 20 ;
                if(isOpen)
                    isOpen = JumpManager.CheckIfOpen(iconType);
                break;
            default:
                isOpen = JumpManager.CheckIfOpen(iconType);
                break;
        }

        if (!isOpen)
        {
            transform.GetComponent<BoxCollider>().enabled = false;
            UISprite bg = transform.FindChild("Background").GetComponent<UISprite>();
            bg.spriteName = bg.spriteName + "_U";

            GameObject objRes = Resources.Load("UI/freshman_book/warnText") as GameObject;
            GameObject iconGO = null;

            iconGO = Instantiate(objRes) as GameObject;
            iconGO.transform.parent = transform;
            iconGO.transform.localScale = objRes.transform.localScale;
            iconGO.transform.localPosition = objRes.transform.localPosition;
            iconGO.transform.GetComponent<UILabel>().text = warnTextString;
        }
	}
}
