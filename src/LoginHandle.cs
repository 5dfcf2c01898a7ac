/*
 * Drives the login screen. At start it sets per-channel flags. It then either loads a local
 * account scene or asks the native SDK to log in. When the SDK reports success, it turns the SDK's
 * parameter into channel-specific JSON and posts it to the verify server. The server reply fills
 * shared static state on SdkInit (server list, user name, login key) and then loads the Game
 * scene. SelsarenStartGame and SelsarenFastGame feed the same server request with channel 0 and
 * their own JSON, and the reply handler branches on the fast-game flag that the calling path
 * leaves on SdkInit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class LoginHandle : MonoBehaviour {
	public  UpdateHandle updateHandle;
	public  SplashHandle splashHandle;

    [SerializeField]
    UILabel m_Account;
    [SerializeField]
    UILabel m_Password;
	
	/// <summary>
	/// Set only for the cw channel; it makes SdkLogin also wait for m_sdkInitComplete before
	/// calling the native login.
	/// </summary>
	private bool m_needSdkInit;
	private bool	m_sdkInitComplete;
	private bool	m_localInitComplete;
	/// <summary>
	/// Defaults to true; the v91 channel turns it off in InitSDkInfo.
	/// </summary>
	private bool	m_needCheckVersion = true;
	
	public bool NeedCheckVersion{
		get{return m_needCheckVersion;}
		set{m_needCheckVersion = value;}
	}
	
	// Use this for initialization
	void Start () {
		SdkInit.g_externalLogin = true;
		InitSDkInfo();
		// Set last, so SdkLogin, which polls this flag, cannot call the SDK before the channel
		// flags above are in place.
		m_localInitComplete = true;
	}
	
	void InitSDkInfo(){
		switch (SdkInit.g_loginType) {
		case SdkInit.LoginType.v91:
			m_needCheckVersion = false;
			break;
        case SdkInit.LoginType.cw:
            m_needSdkInit = true;
            break;
		default:
		    break;
		}
	}
	
	void NotifySdkLoginSuccess(){
		if(updateHandle != null){
			updateHandle.OnLoginSuccess ();
		}
		
		if(splashHandle != null){
			splashHandle.LoginComplete();
		}
	}
	
	/// <summary>
	/// Entry point for a successful native login. It records the login-end step, tells the update
	/// and splash handles, and picks the JSON builder for the current channel. Anzhi and huawei
	/// share one builder, as do the two suishouwan types, and any unlisted channel falls to the
	/// default builder. The result is posted together with the raw param.
	/// </summary>
	public void OnSdkLoginSuccess(string param){
		SdkInit.SendClientRecord (SdkInit.RecordStep.LoginEnd);
		NotifySdkLoginSuccess();
		
		String jsonString = string.Empty;
		switch (SdkInit.g_loginType) {
		case SdkInit.LoginType.uc:
			jsonString = SdkInit.MakeUcJsonString (param);
			break;
		case SdkInit.LoginType.v91:
		    jsonString = SdkInit.Make91JsonString(param);
		    break;
		case SdkInit.LoginType.downjoy:
			jsonString = SdkInit.MakeDownjoyJsonString (param);
			break;
		case SdkInit.LoginType.mi:
			jsonString = SdkInit.MakeMiJsonString (param);
			break;
		case SdkInit.LoginType.anzhi:
		case SdkInit.LoginType.huawei:
			jsonString = SdkInit.MakeAnZhiJsonString (param);
			break;
		case SdkInit.LoginType.ggg:
			jsonString = SdkInit.MakegggJsonString (param);
			break;
		case SdkInit.LoginType.egame:
			jsonString = SdkInit.MakeEgameJsonString(param);
			break;
		case SdkInit.LoginType.baoruan:
			jsonString = SdkInit.MakeBaoRuanJsonString(param);
			break;
		case SdkInit.LoginType.duoku:
			jsonString = SdkInit.MakeDuokuJsonString(param);
			break;
		case SdkInit.LoginType.jifeng:
			jsonString = SdkInit.MakeJiFengJsonString(param);
			break;					
		case SdkInit.LoginType.wandoujia:
			jsonString = SdkInit.MakeWandoujiaJsonString(param);
			break;
		case SdkInit.LoginType.lenovo:
			jsonString = SdkInit.MakeLenovoSdkJsonString(param);
			break;
		case SdkInit.LoginType.suishouwan:
		case SdkInit.LoginType.suishouwan_1:			
			jsonString = SdkInit.MakesuishouwanSdkJsonString(param);
			break;
		case SdkInit.LoginType.cw:
			jsonString = SdkInit.MakeChangwanSdkJsonString(param);
			break;
		case SdkInit.LoginType.caixun:
			jsonString = SdkInit.MakeCaiXunSdkJsonString(param);
			break;
		case SdkInit.LoginType.MBG:
			jsonString = SdkInit.MakeMBGSdkJsonString(param);
			break;
		case SdkInit.LoginType.v360:
			jsonString = SdkInit.Make360SdkJsonString(param);
			break;
		default:
			jsonString = SdkInit.MakeFeiLiuJsonString(param);
			break;
		}
		
		ServerLogin(param, jsonString);
	}
	
	void ServerLogin(string param, string jsonString){
		// The channel number sent to the server is the LoginType enum's integer value, so
		// reordering that enum changes what the server receives.
		SdkInit.g_loginChanel = (int) SdkInit.g_loginType;
		SdkInit.g_loginInfo = param;
		
		WWWForm form = new WWWForm();
		form.AddField("loginChannel", SdkInit.g_loginChanel);
		form.AddField("loginParams", jsonString);
		
		StartCoroutine(WaitForServerListAndLoadLevel(form));
	}
	
	IEnumerator WaitForServerListAndLoadLevel(WWWForm form){
		// Every request through here, including the two Selsaren paths, gets the client version
		// added.
		form.AddField("version", SdkInit.version);
		
		WWW www = new WWW(SdkInit.g_VerifyServer, form);
		yield return www;
		// A network error shows a message box and stops, leaving SdkInit unchanged.
		if (www.error != null) {
			Debug.Log (www.error);
			SdkInit.MessageBox (transform, "获取服务器列表失败！", "OnCancelResponse");
			yield break;
		}
		
		SdkInit.VerifyResponse vr = JsonMapper.ToObject<SdkInit.VerifyResponse> (www.text);
		// Only success == 1 is accepted; anything else is treated as a refusal and reads
		// errorData.
		if (vr.success == 1) {
			SdkInit.g_serverList = vr.serverList;
		    SdkInit.g_userName = vr.loginData.userAccount;
            SdkInit.g_lastLogin = vr.lastLogin;

            Transform save_list = transform.FindChild("account_list");

            Debug.Log(SdkInit.g_loginType);
            if (SdkInit.m_isFastGame)
            {
                if (SdkInit.g_loginType == 0&&save_list!=null)
                {
                    transform.FindChild("account_list").GetComponent<accountlist>().save_account(SdkInit.g_userName);
                }
                // In fast-game mode the key carries the password after ",pid=". For "abc,pid=XYZ"
                // the index is 3, the base64 part from index + 5 is "XYZ", and the stored login
                // key becomes "abc".
                int index = vr.loginData.loginKey.IndexOf(",pid=");
                string pwdString = vr.loginData.loginKey.Substring(index + 5);
                pwdString = SdkInit.decodeByBase64(pwdString);
                // The decoded password and the account are kept in PlayerPrefs; the refusal branch
                // below deletes both keys.
                PlayerPrefs.SetString("userAccount", SdkInit.g_userName);
                PlayerPrefs.SetString("password", pwdString);
                SdkInit.g_loginKey = vr.loginData.loginKey.Substring(0, index);
            }
            else
            {
                // For channel 0 with an account_list child, the account list is saved; the fast
                // path above passes the user name instead of true.
                if ((int)SdkInit.g_loginType == 0 && save_list != null)
                {
                    transform.FindChild("account_list").GetComponent<accountlist>().save_account(true);
                }
				SdkInit.g_loginKey = vr.loginData.loginKey;
            }
			StartCoroutine (LoadIntoGame ());
			
		} else {
			Debug.Log ("Server Login fail: " + vr.errorData.errorMessage);
			SdkInit.MessageBox (transform, vr.errorData.errorMessage, "OnCancelResponse");

            // Stored credentials are removed on any server refusal, so the next start does not
            // find them.
            PlayerPrefs.DeleteKey("password");
            PlayerPrefs.DeleteKey("userAccount");
			yield break;
		}
	}
	
	public void Login(){
		// Channel 0 skips the native SDK: it reports success to updateHandle directly and opens
		// the Selsaren scene, where SelsarenStartGame or SelsarenFastGame later makes the server
		// request.
		if((int)SdkInit.g_loginType == 0) {
			updateHandle.OnLoginSuccess();
			StartCoroutine (LoadIntoSelsaren ());
			return;
		}
		StartCoroutine(SdkLogin());
	}
	
	IEnumerator SdkLogin(){
		// Polls each fixed step until Start has run, and for channels that need SDK init, also
		// until m_sdkInitComplete is set.
		while(!m_localInitComplete){
			yield return new WaitForFixedUpdate();
		}
		
		if(m_needSdkInit){
			while(!m_sdkInitComplete){
				yield return new WaitForFixedUpdate();
			}
		}
		
		SdkInit.CallAndroidSdkObjFun("login");
	}
	
	public void OnSdkLoginCancel(string param){
		_System.Exit();
	}
	
	public void OnSdkLoginFail(string param){
		SdkInit.MessageBox(transform, param, "OnCancelResponse");
	}
	
	public void OnCancelResponse(){
		_System.Exit();
	}
	
	/// <summary>
	/// Marks the update finished first. If a notice is pending, the flag is cleared and this call
	/// does not load the Game scene.
	/// </summary>
	IEnumerator LoadIntoGame(){
		UpdateHandle.update_fin = true;
		
		if (NoticeManager.notice_on) {
			NoticeManager.notice_on = false;
			yield break;
		}

		AsyncOperation syn = Application.LoadLevelAsync("Game");
		yield return syn;
	}
	
	IEnumerator LoadIntoSelsaren() {
		AsyncOperation syn = Application.LoadLevelAsync("Selsaren");
		yield return syn;
	}
    public void SelsarenStartGame()
    {
        SdkJsonParam.SelsarenLoginParam klp = new SdkJsonParam.SelsarenLoginParam();
        klp.userName = m_Account.text.Trim();
        klp.isQuickGame = 0;
        // The time is the UTC file time divided by 1000 and cast to int. The same value goes into
        // the JSON and into the hash, which is md5 of the trimmed password followed by that
        // number.
        klp.time = (int)(System.DateTime.UtcNow.ToFileTimeUtc() / 1000);
        klp.password = SdkInit.md5(m_Password.text.Trim() + klp.time.ToString());
        string jsonString = JsonMapper.ToJson(klp);

        WWWForm form = new WWWForm();
        form.AddField("loginChannel", 0);
        form.AddField("loginParams", jsonString);

        StartCoroutine(WaitForServerListAndLoadLevel(form));
    }
    public void SelsarenFastGame()
    {
        // Sets the shared fast-game flag, so WaitForServerListAndLoadLevel takes the branch that
        // splits the password out of the login key.
        SdkInit.m_isFastGame = true;
        SdkJsonParam.SelsarenLoginParam klp = new SdkJsonParam.SelsarenLoginParam();
        klp.userName = string.Empty;
        klp.isQuickGame = 1;
        klp.time = (int)(System.DateTime.UtcNow.ToFileTimeUtc() / 1000);
        klp.password = string.Empty;
        string jsonString = JsonMapper.ToJson(klp);

        WWWForm form = new WWWForm();
        form.AddField("loginChannel", 0);
        form.AddField("loginParams", jsonString);

        StartCoroutine(WaitForServerListAndLoadLevel(form));
    }
}
