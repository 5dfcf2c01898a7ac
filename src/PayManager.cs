/*
 * Drives the recharge window. Start selects the first checkbox, and ClickCheckbox keeps exactly
 * one box marked, tracked by m_curClick. ClickConfirm turns the chosen index into an amount, then
 * PayRequest stores it in the static g_chooseRmb and g_openFromScence and sends
 * ActivityOpen.checkFirstRecharge before the window closes. Pay is separate: given an amount, it
 * makes the SDK payment call that matches the current login type.
 */
using UnityEngine;

/// <summary>
/// 充值界面控制器
/// </summary>
public class PayManager : MonoBehaviour
{
    /// <summary>
    /// 组件列表
    /// </summary>
    public Transform[] m_CheckBox;

    public static bool g_openFromScence = true;

    /// <summary>
    /// -1 means no box is chosen yet, so the first selection has nothing to switch off.
    /// </summary>
    private int m_curClick = -1;
    /// <summary>
    /// 所选的充值金额
    /// </summary>
    public static int g_chooseRmb = 0;

    void Start()
    {
        UIManager.isClickScreen = false;
        // Preselecting box 0 makes a plain confirm pay 10.
        ClickCheckbox(0);
    }

    /// <summary>
    /// 改变checkbox状态
    /// </summary>
    private void ChangeCheckBoxStatus(Transform tran, bool enable)
    {
        tran.FindChild("yes").GetComponent<UISprite>().enabled = enable;
    }

    public void ClickCheckbox(int pos)
    {
        // Positions at or past Length and repeat clicks on the current box are ignored. With box 0
        // chosen, clicking 2 turns box 2 on and box 0 off and sets m_curClick to 2.
        if (pos < m_CheckBox.Length && pos != m_curClick)
        {
            ChangeCheckBoxStatus(m_CheckBox[pos], true);
            if (m_curClick != -1)
            {
                ChangeCheckBoxStatus(m_CheckBox[m_curClick], false);
            }
            m_curClick = pos;
        }
    }

    public void ClickConfirm()
    {
        int rmb = 0;
        // Index 2 gives 50; any index outside 0 to 5 falls back to 10.
        switch (m_curClick)
        {
            case 0:
                rmb = 10;
                break;
            case 1:
                rmb = 20;
                break;
            case 2:
                rmb = 50;
                break;
            case 3:
                rmb = 100;
                break;
            case 4:
                rmb = 500;
                break;
            case 5:
                rmb = 1000;
                break;            
            default:
                rmb = 10;
                break;
        }
        g_chooseRmb = rmb;
        PayRequest(rmb, true);
        // Close runs after the request is sent, so the window is gone before any reply arrives.
        Close();
    }

    public static void PayRequest(int mon, bool openFromScense)
    {
        g_chooseRmb = mon;
        g_openFromScence = openFromScense;
        // Only the request is sent here; no SDK payment happens in this method.
        _System.netWorld.SendQuestionScenceInfo("ActivityOpen.checkFirstRecharge", false);
        return;
    }

    public void Close()
    {
        Destroy(transform.gameObject);
        UIManager.isClickScreen = true;
        // Unused assets are unloaded after the window is destroyed.
        Resources.UnloadUnusedAssets();
    }

    public static void Pay(int mon)
    {
        switch (SdkInit.g_loginType)
        {
            case SdkInit.LoginType.mi:
            case SdkInit.LoginType.ld:
            case SdkInit.LoginType.selsaren:
            case SdkInit.LoginType.uc:
            case SdkInit.LoginType.downjoy:
            case SdkInit.LoginType.v91:
            case SdkInit.LoginType.ggg:
            case SdkInit.LoginType.cw:
            case SdkInit.LoginType.anzhi:
            case SdkInit.LoginType.jifeng:  
            case SdkInit.LoginType.duoku:   
            case SdkInit.LoginType.wandoujia:
            case SdkInit.LoginType.baoruan:
            case SdkInit.LoginType.huawei:
            case SdkInit.LoginType.lenovo:
            case SdkInit.LoginType.suishouwan:
            case SdkInit.LoginType.MBG:
            case SdkInit.LoginType.caixun:
            case SdkInit.LoginType.suishouwan_1:
            case SdkInit.LoginType.v360:
                // Argument order: user id, role id, chosen server, amount, role name.
                SdkInit.CallAndroidSdkObjFun("pay", 
                _System.gamedate.GetMainDate().userId, _System.gamedate.GetMainDate().userRoleId,
                SdkInit.g_serverChoosed, mon, _System.gamedate.GetMainDate().userRoleName);
                break;
            case SdkInit.LoginType.feiliu:
                // feiliu also appends g_loginChanel after the role name.
                SdkInit.CallAndroidSdkObjFun("pay", 
                _System.gamedate.GetMainDate().userId, _System.gamedate.GetMainDate().userRoleId,
                SdkInit.g_serverChoosed, mon,
                _System.gamedate.GetMainDate().userRoleName, SdkInit.g_loginChanel);
                break;
            case SdkInit.LoginType.egame: // 爱游戏应该通过弹出的窗口选择
                // g_payType picks paySms or pay; both pass string.Empty where the other types pass
                // the role name.
                if (EgamePayManager.g_payType == EgamePayManager.PayType.sms)
                {
                    SdkInit.CallAndroidSdkObjFun("paySms",
                    _System.gamedate.GetMainDate().userId, _System.gamedate.GetMainDate().userRoleId,
                    SdkInit.g_serverChoosed, mon, string.Empty);
                }
                else
                {
                    SdkInit.CallAndroidSdkObjFun("pay",
                    _System.gamedate.GetMainDate().userId, _System.gamedate.GetMainDate().userRoleId,
                    SdkInit.g_serverChoosed, mon, string.Empty);
                }
                break;
            // v91ios makes no SDK call.
            case SdkInit.LoginType.v91ios:
                break;
            default:
                // Every login type not listed above uses the same argument shape as feiliu,
                // including g_loginChanel.
                SdkInit.CallAndroidSdkObjFun("pay", 
                    _System.gamedate.GetMainDate().userId, _System.gamedate.GetMainDate().userRoleId,
                                        SdkInit.g_serverChoosed, mon, _System.gamedate.GetMainDate().userRoleName, SdkInit.g_loginChanel);
                break;
        }
    }
}
