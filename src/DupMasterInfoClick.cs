/*
 * Sends a UI click to the panel that owns this button, chosen by m_type. Each case reaches its
 * target through a fixed number of parent steps, so the button must sit at that depth.
 */
using UnityEngine;

public class DupMasterInfoClick : MonoBehaviour
{

    public enum ClickType
    {

        none = 0,
        battle = 1,
        info_close = 2,
        show_item = 3,
        confirm_ok = 4,
        confirm_cancel = 5,
    }
    /// <summary>
    /// With none, or any value not handled below, the click does nothing.
    /// </summary>
    public ClickType m_type = ClickType.none;

    void OnClick()
    {
        switch (m_type)
        {
            case ClickType.battle:
                {
                    transform.parent.GetComponent<DupMasterInfo>().Battle();
                }
                break;
            case ClickType.info_close:
                {
                    transform.parent.GetComponent<DupMasterInfo>().Close();
                }
                break;
            case ClickType.show_item:
                {
                    // Head items are created under m_showList, so the panel is three levels up.
                    transform.parent.parent.parent.GetComponent<DupMasterInfo>().ClickItem(transform.name);
                }
                break;
            // Runs InnerCity's confirm action first, then destroys the confirm box, which is this
            // button's parent.
            case ClickType.confirm_ok:
                {
					//执行攻占政令
					transform.parent.parent.GetComponent<InnerCity>().ConfirmBoxOk();
					//关闭窗口
					Object.Destroy(transform.parent.gameObject);
                }
                break;
            case ClickType.confirm_cancel:
                {
                    // Cancel only destroys the confirm box.
                    Object.Destroy(transform.parent.gameObject);
                }
                break;
            default:
                break;
        }
    }
}
