/*
 * Routes button clicks in the pay windows by m_type, which is set per button instance. Most types
 * send a message up to the parent window, such as ClickCheckbox, ClickConfirm or Close on
 * PayManager. Unity's SendMessage logs an error when no receiver has the method. The first-pay
 * confirm, go-recharge and close types act directly and destroy the parent window.
 */
using UnityEngine;

/// <summary>
/// 点击事件
/// </summary>
/// 
public class PayClick : MonoBehaviour
{
    /// <summary>
    /// none and paynosetconfirm have no case in OnClick, so buttons of those types do nothing.
    /// </summary>
    public enum ClickType
    {
        none = 0,
        checkbox = 1,
        ok = 2,
        cancel = 3,
        cancelself = 4,
        first_pay_btn_left = 5,
        first_pay_btn_right = 6,
        first_pay_btn_confirm = 7,
        sms_pay = 8,
        go_recharge = 9,//前往平台充值
        others_pay = 10, // 选择其它支付方式
        close = 11, // 关闭抬头提示
        paynosetconfirm = 12,
    }
    public ClickType m_type;
    /// <summary>
    /// The checkbox index sent to ClickCheckbox; PayManager ignores indexes at or past its box
    /// count.
    /// </summary>
    public int m_checkboxId = -1;
    private void OnClick()
    {
        switch (m_type)
        {
            case ClickType.checkbox:
                if (SdkInit.g_loginType == SdkInit.LoginType.egame) // 爱游戏充值页面
                {
                    // In the egame recharge page the checkbox sits one level deeper, so the
                    // message goes to the grandparent.
                    transform.parent.parent.SendMessage("ClickCheckbox", m_checkboxId);
                }
                else
                {
                    transform.parent.SendMessage("ClickCheckbox", m_checkboxId);
                }
                break;
            case ClickType.ok:
                transform.parent.SendMessage("ClickConfirm");
                break;
            case ClickType.cancel:
                transform.parent.SendMessage("Close");
                break;
            case ClickType.cancelself:
                // Sends Close to this object itself, so this object needs its own Close method.
                transform.SendMessage("Close");
                break;
            case ClickType.first_pay_btn_left:
                transform.parent.SendMessage("ClickLeft");
                break;
            case ClickType.first_pay_btn_right:
                transform.parent.SendMessage("ClickRight");
                break;
            case ClickType.first_pay_btn_confirm:
                if (SdkInit.g_loginType == SdkInit.LoginType.egame) // 爱游戏充值页面
                {
                    // The egame SDK pay call here passes no amount; other login types go through
                    // UIClickEvent.ClickPayEvent.
                    SdkInit.CallAndroidSdkObjFun("pay", 
                       _System.gamedate.GetMainDate().userId, _System.gamedate.GetMainDate().userRoleId,
                        SdkInit.g_serverChoosed, _System.gamedate.GetMainDate().userRoleName);
                }
                else
                {
                    UIClickEvent.ClickPayEvent();
                }
                UIManager.isClickScreen = true;
                Destroy(transform.parent.gameObject);
                break;
            case ClickType.sms_pay:
            case ClickType.others_pay:
                // The button's own name tells the receiver which tab was chosen.
                transform.parent.SendMessage("ClickTab", transform.name);
                break;
            case ClickType.go_recharge:
                // If the recharge window is already open, the click does nothing.
                if (UISystemManager.uiManager.transform.FindChild("Recharge_present"))
                {
                    break;
                }
                UISystemManager.uiManager.jump_ui = "main";
                UISwitchLoading.StartLoading();
                if (UISystemManager.uiManager.transform.FindChild("Main_UI"))
	            {
                    // The main UI is destroyed before other windows are cleared and the recharge
                    // window is loaded.
                    Destroy(UISystemManager.uiManager.mainInfo.gameObject);                    
	            }
                UISystemManager.uiManager.DeleteObJ();
                UISystemManager.uiManager.GetLoadWondows("Activity/Recharge_present");
                Destroy(transform.parent.gameObject);
                break;
            case ClickType.close:
                UIManager.isClickScreen = true;
                Destroy(transform.parent.gameObject);
                break;
        }
    }
}
