/*
 * Runs the Android start-up screen: channel lookup, version check, background slideshow and
 * hand-off to login. Start binds the current activity as SdkInit.g_sdkObject and asks the SDK for
 * the client channel; the answer arrives through OnSdkGetLoginType, which stores the channel and
 * enters VersionCheck. The channel's splash images then cycle every 1.5 seconds while
 * VarifyVersion queries the verification server. After the last image, ShowBgFlash waits for
 * m_checkVersionComplete before moving to SdkLogin, and LoginComplete ends the sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 启动界面处理，1 判断来源 2 检查版本更新，3 登录，4 登录结果
/// </summary>
public class SplashHandle : MonoBehaviour
{
    [SerializeField]
    private SdkInit.LoginType m_loginType;

    public enum Type
    {
        normal,
        feiliu       //飞流
    }

    [SerializeField] UILabel    m_labelLoadingPoint;
    [SerializeField] UITexture  m_bg;
    [SerializeField] LoginHandle loginHandle;

    [SerializeField] private Type m_type;

    /// <summary>
    /// Set only by VarifyVersion, on success or when the check is skipped. Until then ShowBgFlash
    /// keeps waiting and never reaches SdkLogin.
    /// </summary>
    private bool m_checkVersionComplete = false;

    /// <summary>
    /// Next image in the channel's background list; it only increases, so each image is shown once.
    /// </summary>
    private int m_curBgShowIndex = 0;


    #region SDK登录需要添加的图片
    //SDK登录启动界面, texture
    private string[][] m_loadingTextures = new string[201][];

    #endregion

    /// <summary>
    /// Background table indexed by channel id, which is the login type cast to int, with 201 slots.
    /// Any id without an entry gets the single "prinorel" image, so ShowNextBackground never sees a
    /// null list for ids 0 to 200. An id outside that range throws instead.
    /// </summary>
    public SplashHandle()
    {
        m_loadingTextures[1] = new string[2]{ "prinorel", "uc"};
        m_loadingTextures[2] = new string[2]{ "prinorel", "downjoy"};
        m_loadingTextures[3] = new string[1]{ "prinorel"};
        m_loadingTextures[4] = new string[1]{ "prinorel"};
        m_loadingTextures[5] = new string[1]{ "prinorel"};
        m_loadingTextures[7] = new string[2]{ "changwan", "prinorel" };
        m_loadingTextures[8] = new string[2]{ "egame", "prinorel" };
        m_loadingTextures[10] = new string[1]{ "prinorel"};
        m_loadingTextures[12] = new string[1]{ "prinorel"};
        m_loadingTextures[13] = new string[1]{ "prinorel"};
        m_loadingTextures[14] = new string[2]{ "duoku", "prinorel"};
        m_loadingTextures[15] = new string[1]{ "prinorel"};
        m_loadingTextures[16] = new string[1]{ "prinorel"};

        //init SDK loading Image
        for (int i = 0; i < m_loadingTextures.Length; i++)
        {
            if (m_loadingTextures[i] == null)
                m_loadingTextures[i] = new string[1] { "prinorel" };
        }
    }

    void Start( )
    {
        InitSdkCompoent();

        // Both start types send the same request; the answer comes back later through
        // OnSdkGetLoginType.
        switch (m_type)
        {
            case Type.normal:
                SdkInit.CallAndroidSdkObjFun("UnityReadClientChannel");
                break;
            case Type.feiliu:
                SdkInit.CallAndroidSdkObjFun("UnityReadClientChannel");
                break;
        }
    }


    #region start sdk

    /// <summary>
    /// 平台检查
    /// </summary>
    public void OnSdkGetLoginType(string param)
    {
        // The SDK passes the channel id as text, and a non-numeric string makes Convert.ToInt32
        // throw. The id is later used as an index into m_loadingTextures.
        SdkInit.g_loginType = (SdkInit.LoginType)System.Convert.ToInt32(param);
        m_loginType = SdkInit.g_loginType;
        SetStatus(SdkInit.LoginStatus.VersionCheck);
    }

    void InitSdkCompoent()
    {
        // The thread is attached to the JVM before any Java object is touched. Every later
        // CallAndroidSdkObjFun call goes through the activity stored here.
        AndroidJNI.AttachCurrentThread();
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        SdkInit.g_sdkObject = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        
        //get phone info
        SdkInit.CallAndroidSdkObjFun("getPhoneInfo");
    }


    void SetStatus(SdkInit.LoginStatus status)
    {
        switch (status)
        {
            case SdkInit.LoginStatus.Begin:
                SetTips(string.Empty);
            break;
            case SdkInit.LoginStatus.VersionCheck:
                SetTips(string.Empty);
                // The first background is shown before the version request starts, so the
                // slideshow and the network check overlap.
                ShowNextBackground();
                BeginVarifyVersion();
            break;
            case SdkInit.LoginStatus.SdkLogin:
                // Without a LoginHandle, the Update scene is loaded instead of starting an SDK
                // login.
                if (loginHandle != null)
                {
                    SetTips("正在初始化登陆...");
                    loginHandle.Login();
                }
                else
                {
                    StartCoroutine(LoadToUpdate());
                }
            break;
            case SdkInit.LoginStatus.SdkLoginEnd:
                m_bg.enabled = false;
                SetTips("正在进入游戏...");
            break;
            default:
            break;
        }
    }

    void BeginVarifyVersion()
    {
        StartCoroutine(VarifyVersion());
    }

    /// <summary>
    /// 检测版本
    /// </summary>
    public IEnumerator VarifyVersion()
    {
        // Skips the check but still sets m_checkVersionComplete, and that flag is the only thing
        // that lets ShowBgFlash start login.
        if (SdkInit.g_loginType == 0)
        {
            m_checkVersionComplete = true;
            yield break;
        }

        // Posts the client version and numeric channel id as form fields. Error code 1 marks the
        // check complete, and code 2 opens an update tip with the download link. In every case
        // other than 1, including a network error, the flag stays unset, so ShowBgFlash never
        // moves on to login.
        WWWForm f = new WWWForm();
        f.AddField("version", SdkInit.version);
        f.AddField("platformId", (int)SdkInit.g_loginType);

        WWW ver = new WWW(SdkInit.g_verificationServer, f);

        yield return ver;
        if (ver.error != null)
        {
            Debug.Log("varify version fail: "+ver.error);
            SdkInit.MessageBox(transform, "连接版本服务器失败！", "OnCancelResponse");
            ver = null;
            yield break;
        }

        SdkInit.VesionCheckRespon vr = JsonMapper.ToObject<SdkInit.VesionCheckRespon>(ver.text);
        switch (vr.errorCode)
        {
            case 1:
                m_checkVersionComplete = true;
            break;
            case 2:
            {
                ClickTip.tipType = TipType.update;
                ClickTip.message = vr.errorDesc;

                GameObject go = Resources.Load("UI/TipOne") as GameObject;
                GameObject obj = Instantiate(go) as GameObject;
                obj.transform.parent = transform.parent;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;

                ClickTip.OpenURL = vr.downLoadLink;

                Transform tf = obj.transform.FindChild("GameObject");
                if (tf != null)
                {
                    tf.FindChild("Des").GetComponent<UILabel>().text = "有新版本可以下载！";
                }
            }
            break;
            default:
                Debug.Log(ver.text);
                SdkInit.MessageBox(transform, ver.text, "OnCancelResponse");
            break;
        }
        ver = null;

        yield break;
    }

    IEnumerator LoadToUpdate()
    {
        AsyncOperation syn = Application.LoadLevelAsync("Update");
        yield return syn;
    }

    void SetTips(string tips)
    {
        if (m_labelLoadingPoint != null)
        {
            m_labelLoadingPoint.text = tips;
        }
    }

    bool ShowNextBackground()
    {
        // A false return, given once the list is used up, is what tells ShowBgFlash to stop
        // cycling and move on.
        string[] bgs = m_loadingTextures[(int)SdkInit.g_loginType];
        if (bgs == null || m_curBgShowIndex >= bgs.Length || m_bg == null)
        {
            return false;
        }
        Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));

        mat.mainTexture = Resources.Load("SDK/background/" + bgs[m_curBgShowIndex]) as Texture;
        m_bg.material = mat;
        m_bg.MakePixelPerfect();
        
        m_curBgShowIndex++;
        StartCoroutine(ShowBgFlash());
        return true;
    }

    IEnumerator ShowBgFlash()
    {
        // Each image stays up for 1.5 s. If another image remains, ShowNextBackground starts a new
        // ShowBgFlash and this one ends, so only the last one waits on the version flag.
        yield return new WaitForSeconds(1.5f);
        if (!ShowNextBackground())
        {
            while(!m_checkVersionComplete)
            {
                // Polls once per physics step until the version check sets the flag.
                yield return new WaitForFixedUpdate();
            }

            SetStatus(SdkInit.LoginStatus.SdkLogin);
        }
        yield break;
    }

    #endregion


    /// <summary>
    /// sdk登录完成回调 
    /// </summary>
    public void LoginComplete()
    {
        SetStatus(SdkInit.LoginStatus.SdkLoginEnd);
    }

    void LateUpdate()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // The v91 channel hands the exit to the SDK; every other channel asks for confirmation
            // first.
            if (SdkInit.g_loginType == SdkInit.LoginType.v91)
            {
                SdkInit.CallAndroidSdkObjFun("exitGame");
            }
            else
            {
                UIManager.ConfirmMessageBox(transform, "确定要退出游戏吗？", "OnCancelResponse", "OnYes");
            }
        }
    }
}
