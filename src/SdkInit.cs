/*
 * Drives the startup and login screen: it checks the client version with a web service, then
 * starts the login that matches the static g_loginType, and finally loads either the Game or the
 * Update scene. The version reply sets m_md5, and in its success case hands off to SdkLogin.
 * SdkLogin either shows the built-in account panel, runs the guan fast-game request, or asks the
 * Android SDK object to log in. Coroutines poll once a second on shared flags (m_initComplete,
 * m_isLogining, m_loadingTime) until login can proceed and OnLoginSuccess runs LoadLevel. Static
 * helpers build the per-channel JSON login payloads and show message boxes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using LitJson;

public class SdkInit : MonoBehaviour
{
	/// <summary>
	/// Countdown in one-second ticks. Each pass of loading or GuanLoading subtracts one, and login
	/// may start only once it reaches zero. With the default of 2, the earliest start is the second
	/// tick, about two seconds in.
	/// </summary>
	[SerializeField]
	private int m_loadingTime = 2;
	
	/// <summary>
	/// Shows the animated dots; loading and GuanLoading write 0 to 3 dots into it each tick.
	/// </summary>
	[SerializeField]
	private UILabel m_labelLoadingPoint;
	
	[SerializeField]
    private UISprite m_spriteLoading;
	
	[SerializeField]
	private LoginType m_loginType;
	
	/// <summary>
	/// Container for the account panels. Its parent carries the TweenPosition that SdkLogin
	/// enables, and it must have a "passworld" child with a UIInput, which GetSaveAccount fills.
	/// </summary>
	[SerializeField] private Transform loginUI;
	
	[SerializeField] private string serverLost;
	
	[SerializeField]
	private UILabel m_Account; 
	[SerializeField]
	private UILabel m_Password;
	[SerializeField]
	private Transform popTranfrom;
	
	[SerializeField]
	private UITexture m_bg;
	
	/// <summary>
	/// message is what ParseVerifyRespon puts into the update tip's "Des" label.
	/// </summary>
	public string colon;
	public string message;
	
	public string errorCode = "errorCode";
	public string errorDesc = "errorDesc";
	public string downLoadLink = "downLoadLink";
	 
	public enum LoginStatus
	{
		Begin,
		VersionCheck,
		SdkLogin,
		SdkLoginEnd,
	}

	/// <summary>
	/// The numeric values are sent to the version server as platformId, so inserting or reordering
	/// members changes the ids. local shares 0 with selsaren, and counting on from there gives guan
	/// 11, delixin 66 and fl_cpa14 67. fl_resverse jumps to 70, so v360 is 71, and end is 201.
	/// </summary>
	public enum LoginType
	{
		selsaren,
		local = selsaren,
		uc,
		downjoy,
		v91,
		ggg,
		mi,
		ld,
		cw,
		egame,
		cmge,
		feiliu,
		guan,
		anzhi,
		jifeng,
		duoku,
		wandoujia,
		baoruan,
		pp,
		huawei,
		lenovo,
		v91ios,
		suishouwan,
		fl_nduo,
		fl_muzhiwang,
		fl_ONEKILOCHI,
		fl_MEIZU,
		fl_SANXIANG,
		fl_SHIZI,
		fl_JINLI,
		fl_GOOGLE,//29
		fl_ZTE,
		fl_ONEFIVE,
		fl_ONESEVENSY,
		fl_PIPA,
		fl_P9P9,	
		fl_youyi,
		fl_jinshan,
		fl_oupeng,
		fl_shouyouzhijia,
		fl_sikai	,//39
		fl_yunyou,
		fl_sougou,
		MBG,
		caixun,
		suishouwan_1,
		fl_htc,
		fl_zzky,
		fl_yxg,
		fl_kxsy,
		fl_djcs,//49
		fl_anfeng,
		fl_cpa1,
		fl_cpa2,
		fl_cpa3,
		fl_cpa4,
		fl_cpa5,
		fl_cpa6,
		fl_aoyou,
		fl_dahan,
		fl_cpa7,//59
		fl_cpa8,
		fl_cpa9,
		fl_cpa10,
		fl_cpa11,
		fl_cpa12,
		fl_cpa13,
		delixin,
		fl_cpa14,
		fl_resverse = 70,
		v360,
		resverse_200 = 200,
		end,
	}
        
	/// <summary>
	/// Values are sent as plain ints by SendClientRecord; the gaps of five leave the numbers
	/// independent of member order.
	/// </summary>
	public enum RecordStep
	{
		Startup = 0,		//启动
		UpdateBegin = 5,	//开始更新
		UpdateEnd = 10,		//更新结束
		BeforeLogin = 15,	//登录
		LoginEnd = 20,		//登录结束
		ChooseServerBegin = 25,	//开始选择服务器
		ChooseServerEnd = 30,	//选择服务器结束
	}
	

	/// <summary>
	/// Android-side SDK bridge. CallAndroidSdkObjFun checks it for null, but loading calls it
	/// directly.
	/// </summary>
	public static AndroidJavaObject g_sdkObject = null;
	
    public static string g_VerifyServer = "https://login.gamehost.example:8080/selsaren_login_new/clientLogin";
    public static string g_verificationServer = "https://login.gamehost.example:8080/selsaren_login_new/GetGameVersion";
    public static string g_noticeServer = "https://login.gamehost.example:8080/selsaren_login_new/GetGameNews";
    public static string g_updateServer = "http://dl.updatehost.example/Upload/game_updatepackage/jiangbaosanguo/Update_And_v13";
    /// <summary>
    /// Filled from a successful verify reply in GuanWaitForServerListAndLoadLevel, together with
    /// g_userName and g_lastLogin.
    /// </summary>
    public static _ServerData[] g_serverList = null;
    public static string g_userName = string.Empty;
    public static string g_password = string.Empty;
    /// <summary>
    /// For a fast game, only the part of the server's loginKey before ",pid=" is kept here;
    /// otherwise the whole key is kept.
    /// </summary>
    public static string g_loginKey = string.Empty;
    public static int g_lastLogin = 0;
    public static int g_serverChoosed = -1;
    /// <summary>
    /// Four comma-separated placeholders until OnResponseGetPhoneInfo replaces the whole string
    /// with the platform's reply.
    /// </summary>
    public static string g_phoneInfo = "null,null,null,null";
    public static  bool m_isFastGame = false;
    public static bool g_feiliuLogin = false;
	public static string version = "5";

	public static LoginType g_loginType = LoginType.selsaren;

	//chanel
	public static int g_loginChanel = 100;
	
	public static int g_chanelType = 0;
    public static string g_loginInfo = string.Empty;
	  
	public static bool g_externalLogin = false;
    
    /// <summary>
    /// Two-byte key for decodeByBase64: entry 0 applies to the first decoded byte, entry 1 to the
    /// last.
    /// </summary>
    private static byte[] g_code = new byte[] { 0x00, 0x00 };
	
	/// <summary>
	/// LitJson fills fields by matching JSON key names, so these names must equal the version
	/// server's keys. ParseVerifyRespon acts on errorCode 1 and 2 and logs any other value.
	/// </summary>
	public class VesionCheckRespon
	{
        public int errorCode;
        public string errorDesc;
        public string downLoadLink;
        public string md5;
	}
		
	//版本验证
	private UnityEngine.WWW m_verVerifyRespon;
	/// <summary>
	/// Number of dots shown. It wraps back to 0 once it passes 3, giving "", ".", "..", "...", then
	/// "" again.
	/// </summary>
	private int m_loadingPoint = 0;

        /// <summary>
        /// Returns false only when the request failed, after showing a box whose OK callback exits
        /// the game. Any parsed reply returns true, including unknown codes.
        /// </summary>
        private bool ParseVerifyRespon(WWW ver)
        {
            if (ver.error != null)
            {
                MessageBox(transform, "连接版本服务器失败！", "OnCancelResponse");
                ver = null;
                return false;
            }  
            // m_md5 is stored before the switch so that LoadLevel can later compare it with the
            // local files, whatever the code turns out to be.
            VesionCheckRespon result =  JsonMapper.ToObject<VesionCheckRespon>(ver.text);
            m_md5 = result.md5;
            switch (result.errorCode)
            {
                // Version accepted: go straight on to the channel-specific login.
                case 1:
                    SdkLogin();
                    break;
                // The ClickTip statics carry the tip type, text and download link to the tip
                // created here. The prefab is parented beside this object and reset to unit scale
                // at the origin.
                case 2:
                    //version is old
                    ClickTip.tipType = TipType.update;    
                    ClickTip.message = result.errorDesc;
                    GameObject obj = Resources.Load("UI/TipOne") as GameObject;
                    GameObject go = Instantiate(obj) as GameObject;
                    go.transform.parent = transform.parent;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    ClickTip.OpenURL = result.downLoadLink;
                    Transform desTran = go.transform.FindChild("GameObject");
                    if (desTran != null)
                    {
                        // The inner label gets this object's message field, while the server's
                        // errorDesc goes to ClickTip.message.
                        desTran.FindChild("Des").GetComponent<UILabel>().text = this.message;
                    }                
                    break;
                default:
                    UnityEngine.Debug.Log(ver.text);
                    break;
            }
            ver = null;
            return true;
        }
        
        /// <summary>
        /// Posts the client version and the numeric login type. Once the request finishes, it only
        /// stores the WWW in m_verVerifyRespon; ParseVerifyRespon is what acts on the reply.
        /// </summary>
        private IEnumerator CheckVersion()
        {
            m_needCheckVersion = true;

            WWWForm form = new WWWForm();
            form.AddField("version", version);
            form.AddField("platformId", (int)g_loginType);

            WWW ver = new WWW(g_verificationServer, form);

            yield return ver;

            m_verVerifyRespon = ver;
        }

	/// <summary>
	/// Chooses the login path from the static g_loginType. Types with no case of their own go to
	/// the Android SDK's "login", which does nothing when g_sdkObject is null.
	/// </summary>
	void SdkLogin()
	{
		switch (g_loginType)
		{
		case LoginType.selsaren:
			// Without a TweenPosition on the panel's parent, the break also skips restoring the
			// saved account.
			TweenPosition tp = loginUI.parent.GetComponent<TweenPosition>();
			if(tp == null)
			{
				break;
			}
			tp.enabled = true;
			
			//manage account
			GetSaveAccount();
			break;
		case LoginType.guan:
			GuanFastGame();
			break;
		default:
			CallAndroidSdkObjFun("login", new object[]{});
			break;
		}
	}
	
	/// <summary>
	/// PlayerPrefs.GetString returns an empty string for a missing key, so the saved-account panel
	/// replaces "NoAccount" only when both account and password were saved.
	/// GuanWaitForServerListAndLoadLevel writes these same keys after a fast game.
	/// </summary>
	void GetSaveAccount()
	{
		if(loginUI != null)
		{
			string acc = PlayerPrefs.GetString("userAccount");
			string pass = PlayerPrefs.GetString("password");
			if(acc != string.Empty && pass != string.Empty)
			{				
				if(loginUI.FindChild("NoAccount") != null)
				{
					Destroy(loginUI.FindChild("NoAccount").gameObject);
				}
				UnityEngine.Object obj = Resources.Load("UI/Login/HaveAccountSdk");
				GameObject go = Instantiate(obj) as GameObject;
				go.transform.parent = loginUI;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				
				Transform tran = go.transform;
				obj = null;
				if(tran != null)
				{
					// The saved password goes into the existing "passworld" input under loginUI,
					// not into the new prefab.
					loginUI.FindChild("passworld").GetComponent<UIInput>().label.text = pass;
					Transform guan = tran.FindChild("fastGame");
					// Lets the prefab's fastGame button call back into this instance.
					if(guan != null)
						guan.GetComponent<SdkClick>().m_SdkInit = this;
				}
			}
		}	
	}
	
    /// <summary>
    /// Tick coroutine for SDK channels whose login starts after the countdown. Each run draws the
    /// dots, waits one second, then starts a fresh copy of itself, so it keeps running after login
    /// has begun.
    /// </summary>
    public IEnumerator loading()
    {       
		if(m_loadingPoint > 3)
		{
			m_loadingPoint = 0;
		}


        string showStr = new string('.', m_loadingPoint);
		m_labelLoadingPoint.text = showStr;

		yield return new WaitForSeconds(1.0f);
		
		m_loadingPoint++;

        m_loadingTime--;
        
        // m_isLogining makes the SDK login fire only once. The cw case also waits for
        // OnInitComplete to set m_initComplete, and if it is not yet set the next tick checks
        // again.
        if(m_loadingTime <=0 && !m_isLogining)
        switch (g_loginType)
        {
            case LoginType.downjoy:
                m_isLogining = true;
                g_sdkObject.Call("DownjoyLogin");
				m_spriteLoading.enabled = false;
                break;

            case LoginType.cw:
                if (m_initComplete)
                {
				    m_isLogining = true;
                    g_sdkObject.Call("login");
					m_spriteLoading.enabled = false;
                }
                break;
            case LoginType.egame:
            case LoginType.cmge:
            case LoginType.feiliu:
				
                m_isLogining = true;
                g_sdkObject.Call("login");
				m_spriteLoading.enabled = false;
                break;
            default:
                break;
        }
		
        StartCoroutine(loading());
        }
	
	/// <summary>
	/// Reached from GuanLoading once the server reply has arrived and the countdown has ended.
	/// </summary>
	public void OnLoginSuccess()
	{
		StartCoroutine(LoadLevel());
	}
	

    /// <summary>
    /// Base64-decodes the text, then replaces the first and last bytes by their bitwise complement
    /// minus the matching g_code entry, and reads the result as UTF-8. It is used on the pid part
    /// of a fast-game loginKey.
    /// </summary>
    public static string decodeByBase64(string encodeString)
    {
        byte[] bytes = Convert.FromBase64String(encodeString);
        
        bytes[0] =(byte)(~bytes[0] - g_code[0]);
        bytes[bytes.Length - 1] = (byte)(~bytes[bytes.Length - 1] - g_code[1]);

        string decodeString = System.Text.Encoding.UTF8.GetString(bytes);

        return decodeString;
    }
    private bool m_needInit = false;
	
	private IEnumerator SelsarenFastGameCoroutine()
	{
		yield break;
		}

    /// <summary>
    /// Returns the hash as 32 uppercase hex characters: BitConverter gives "AB-CD-..." pairs and
    /// the dashes are removed.
    /// </summary>
    public static string md5(string ConvertString)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        string t2 = BitConverter.ToString(md5.ComputeHash(UTF8Encoding.Default.GetBytes(ConvertString)));
        t2 = t2.Replace("-", string.Empty);
        return t2;
    }

	/// <summary>
	/// When the local files match the server's md5, the Game scene loads directly; otherwise the
	/// Update scene loads.
	/// </summary>
	private IEnumerator LoadLevel()
	{
		if(UpdateHandle.checkLocalMd5Match(m_md5) == true)
		{
			
			AsyncOperation syn = Application.LoadLevelAsync("Game");
        	yield return syn;
		}
		else
		{
			AsyncOperation syn = Application.LoadLevelAsync("Update");
        	yield return syn;
		}
	}
	
    /// <summary>
    /// Passed by name as the callback of error and exit boxes, so renaming it breaks those buttons;
    /// _System.Exit() then ends the game.
    /// </summary>
    public void OnCancelResponse()//cancel
    {
        _System.Exit();
    }
	
	/// <summary>
	/// The second callback of the exit confirmation; its empty body lets play continue.
	/// </summary>
	public void OnYes()
	{
		
	}
    
    /// <summary>
    /// For v91, Escape is passed to the SDK's exitGame; every other type shows the exit
    /// confirmation.
    /// </summary>
    void LateUpdate()
    {                        
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if(g_loginType == LoginType.v91)
            {
                CallAndroidSdkObjFun("exitGame");
                return;
			}
           
            UIManager.ConfirmMessageBox(transform, "确定要退出游戏吗？", "OnCancelResponse", "OnYes");
        }
    }
    
   
	/// <summary>
	/// Static so other code can raise an error box. callback is a method name that MessageBox
	/// invokes on parent when confirmed.
	/// </summary>
	public static void MessageBox(Transform  parent,string text, string callback)
	{		
		GameObject obj = Resources.Load("UI/Common/MessageBox") as GameObject;
		GameObject go = Instantiate(obj.transform.gameObject) as GameObject;
		// Copying the prefab's name drops Unity's "(Clone)" suffix. The prefab's own local scale
		// and position are reused instead of unit values.
		go.name = obj.name;
		go.transform.parent = parent;
		go.layer = 8;
		go.transform.localScale = obj.transform.localScale;
		go.transform.localPosition = obj.transform.localPosition;
				
		go.transform.FindChild("Label").GetComponent<UILabel>().text = text;
       
        go.GetComponent<MessageBox>().SetConfirmEventHandler(parent, callback);

		obj = null;
	}
    
    /// <summary>
    /// Marks the SDK ready; both loading (cw) and GuanLoading wait on this flag.
    /// </summary>
    public void OnInitComplete(string param)
    {
        m_initComplete = true;
    }
    //get android phone info
    public void OnResponseGetPhoneInfo(string param)
    {
        g_phoneInfo = param;
    }
    
    /// <summary>
    /// Does nothing when no Android SDK object is set, so callers need no platform check.
    /// </summary>
    public static void CallAndroidSdkObjFun(string methodName, params object[] args)
    {
        if(g_sdkObject != null)
        {            
            g_sdkObject.Call(methodName, args);
        }
    }
    
    /// <summary>
    /// Reports a startup step to the SDK's "sendStatisticsInfo" as its int value.
    /// </summary>
    public static void SendClientRecord(RecordStep step)
    {
        CallAndroidSdkObjFun("sendStatisticsInfo", (int)step);
    }

    #region GuanFastGame

    private bool m_initComplete = false;
    private bool m_isLoginSucc = false;
    private bool m_isLogining = false;
    private bool m_needCheckVersion = true;
    /// <summary>
    /// Set from the version reply; LoadLevel compares it with the local update files.
    /// </summary>
    public string m_md5 = string.Empty;
	/// <summary>
	/// Same one-second tick as loading, but for guan. It stops and loads the next scene only when
	/// the countdown has ended, m_initComplete has been set by the server reply, and the type is
	/// still guan.
	/// </summary>
	public IEnumerator GuanLoading()
	{
		if(m_loadingPoint > 3)
		{
			m_loadingPoint = 0;
		}

        string showStr = new string('.', m_loadingPoint);
		m_labelLoadingPoint.text = showStr;
			
		yield return new WaitForSeconds(1.0f);
		
		m_loadingPoint++;

		m_loadingTime--;

		if(m_loadingTime <=0 && (!m_isLogining) && m_initComplete && g_loginType == LoginType.guan)
        {
			OnLoginSuccess();
            yield break;
        }
        StartCoroutine(GuanLoading());
	}

	/// <summary>
	/// Starts the polling coroutine and the login request side by side. With no saved credentials
	/// it asks for a quick game with empty fields; otherwise it sends the saved name and a hash of
	/// password plus time.
	/// </summary>
	public void GuanFastGame()
	{
		g_loginChanel = 100;
        StartCoroutine(GuanLoading());
		string save_account = PlayerPrefs.GetString("userAccount");
		string save_password = PlayerPrefs.GetString("password");
        UnityEngine.Debug.Log(save_account);
		if (save_account == null || save_account.Length == 0 ||
			save_password == null || save_password.Length == 0)
		{
			m_isFastGame = true;
            
            SdkJsonParam.SelsarenLoginParam para = new SdkJsonParam.SelsarenLoginParam();
            para.userName = string.Empty;
            para.isQuickGame = 1;
            // The file time (100-ns ticks) divided by 1000 and cast to int. The same value is sent
            // as time and mixed into the password hash, so both must come from this one field.
            para.time = (int)(DateTime.UtcNow.ToFileTimeUtc() / 1000L);
            para.password = string.Empty;
            
            string jsonStr = LitJson.JsonMapper.ToJson(para);
            
            WWWForm form = new WWWForm();
            // loginChannel is sent as 0 here even though g_loginChanel was just set to 100.
            form.AddField("loginChannel", 0);
            form.AddField("loginParams", jsonStr);
                        
			StartCoroutine(GuanWaitForServerListAndLoadLevel(form));
		}
		else
		{
            SdkJsonParam.SelsarenLoginParam para = new SdkJsonParam.SelsarenLoginParam();
            para.userName = save_account;
            para.isQuickGame = 0;
            para.time = (int)(DateTime.UtcNow.ToFileTimeUtc() / 1000L);
            // The password is trimmed before hashing, so any stored surrounding spaces do not
            // affect the hash.
            para.password = md5(save_password.Trim() + para.time.ToString());
            
            string jsonStr = LitJson.JsonMapper.ToJson(para);
            
            WWWForm form = new WWWForm();
            form.AddField("loginChannel", 0);
            form.AddField("loginParams", jsonStr);
			
			StartCoroutine(GuanWaitForServerListAndLoadLevel(form));
		}
	}
    

	/// <summary>
	/// Sends the login form with the version appended and fills the static login state from the
	/// reply. It does not load a level itself: it sets m_initComplete, which GuanLoading polls.
	/// </summary>
	private IEnumerator GuanWaitForServerListAndLoadLevel(WWWForm form)
	{
        form.AddField("version", version);

		WWW www = new WWW(g_VerifyServer, form);

		yield return www;

		if (www.error != null)
		{
            UnityEngine.Debug.Log(www.error);
			MessageBox(transform, "获取服务器列表失败！", "OnCancelResponse");
			yield break;
		}

        VerifyResponse vr = JsonMapper.ToObject<VerifyResponse>(www.text);
        
        // Anything other than success 1 shows the server's errorMessage, and exit is the only
        // action on that box.
        if (vr.success == 1)
		{
			g_serverList = vr.serverList;
			g_userName = vr.loginData.userAccount;
			g_lastLogin = vr.lastLogin;

			Transform save_list = transform.FindChild("account_list");

            UnityEngine.Debug.Log(g_loginType);

            if (m_isFastGame)
            {
                // Fast-game keys look like "key,pid=data". For "abc,pid=XYZ", index is 3; the
                // decoded password comes from position 8 ("XYZ"), and g_loginKey becomes "abc".
                int index = vr.loginData.loginKey.IndexOf(",pid=");
                
                string pwdString = vr.loginData.loginKey.Substring(index + 5);
                pwdString = decodeByBase64(pwdString);
                
                PlayerPrefs.SetString("userAccount", g_userName);
                // Saving the generated account means the next start takes the saved-credentials
                // branch of GuanFastGame.
                PlayerPrefs.SetString("password", pwdString);
                
                g_loginKey = vr.loginData.loginKey.Substring(0, index);
            }
            else
            {
                g_loginKey = vr.loginData.loginKey;
            }
            
            // Only set after the statics are filled, so GuanLoading never loads the scene with an
            // empty server list.
            m_initComplete = true;
		}
		else
		{
			MessageBox(transform, vr.errorData.errorMessage, "OnCancelResponse");
			yield break;
		}
	}

    #endregion

    #region json Param


    /// <summary>
    /// The builders below turn an SDK's login result into JSON for the matching SdkJsonParam class.
    /// Single-value ones use the whole string; the others split on commas and read fixed positions.
    /// </summary>
    public static string MakeUcJsonString(string param)
    {
        SdkJsonParam.UcLoginParam m = new SdkJsonParam.UcLoginParam();
        m.sid = param;
                
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string Make91JsonString(string param)
    {
        // Expects "sessionId,uin"; a string without a comma throws IndexOutOfRangeException on
        // strs[1].
        string[] strs = param.Split(',');
        SdkJsonParam.V91LoginParam m = new SdkJsonParam.V91LoginParam();
        m.sessionId = strs[0];
        m.uin = strs[1];
                
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string MakeDownjoyJsonString(string param)
    {
        SdkJsonParam.DcnLoginParam m = new SdkJsonParam.DcnLoginParam();
        string[] strs = param.Split(',');
        m.mid = strs[0];
        m.token = strs[1];
        
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string MakeMiJsonString(string param)
    {
        string[] strs = param.Split(',');
        SdkJsonParam.MiLoginParam m = new SdkJsonParam.MiLoginParam();
        m.session = strs[0];
        m.uid = strs[1];
        
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    /// <summary>
    /// Needs three comma-separated parts, in the order account, time, sign.
    /// </summary>
    public static string MakeAnZhiJsonString(string param)
    {
        string[] strs = param.Split(',');
        SdkJsonParam.AnZhiLoginParam m = new SdkJsonParam.AnZhiLoginParam();
        m.userAccount = strs[0];
        m.time = strs[1];
        m.sign = strs[2];
        
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string MakegggJsonString(string param)
    {
        SdkJsonParam.GGGLoginParam m = new SdkJsonParam.GGGLoginParam();
        m.sid = param;
                
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }
    
    public static string MakeFeiLiuJsonString(string param)
    {
        // Side effect: records that the feiliu path was used, even though nothing else is sent.
        g_feiliuLogin = true;
        string[] strs = param.Split(',');
        SdkJsonParam.FeiliuLoginParam m = new SdkJsonParam.FeiliuLoginParam();
        m.uuid = strs[0];
        m.sign = strs[1];
        m.timestamp = strs[2];
        
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string MakeEgameJsonString(string param)
    {
        string[] strs = param.Split(',');
        SdkJsonParam.EgameLoginParam m = new SdkJsonParam.EgameLoginParam();
        m.userAccount = strs[0];
        m.time = strs[1];
        m.sign = strs[2];
        
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }
    

    public static string MakeBaoRuanJsonString(string param)
    {
        SdkJsonParam.BaoRuanLoginParam m = new SdkJsonParam.BaoRuanLoginParam();
        m.token = param;
               
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string MakeDuokuJsonString(string param)
    {
        string[] strs = param.Split(',');
        SdkJsonParam.DuoKuSdkLoginParam m = new SdkJsonParam.DuoKuSdkLoginParam();
        m.sessionid = strs[0];
        m.uid = strs[1];
                
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string MakeJiFengJsonString(string param)
    {
        string[] strs = param.Split(',');
        SdkJsonParam.JiFengLoginParams m = new SdkJsonParam.JiFengLoginParams();
        m.uid = strs[0];
        m.token = strs[1];
        
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string MakeWandoujiaJsonString(string param)
    {
        string[] strs = param.Split(',');
        SdkJsonParam.WanDouJiaSdkLoginParam m = new SdkJsonParam.WanDouJiaSdkLoginParam();
        m.uid = strs[0];
        m.token = strs[1];
        
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string MakeLenovoSdkJsonString(string param)
    {
        SdkJsonParam.LenovoLoginParam m = new SdkJsonParam.LenovoLoginParam();
        m.st = param;
        
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string MakesuishouwanSdkJsonString(string param)
    {
        SdkJsonParam.SuishouwanLoginParam m = new SdkJsonParam.SuishouwanLoginParam();
        m.id = param;
                
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    /// <summary>
    /// Needs five parts in the order openId, ip, port, timestamp, sign; all stay strings in the
    /// JSON.
    /// </summary>
    public static string MakeChangwanSdkJsonString(string param)
    {
        string[] strs = param.Split(',');
        SdkJsonParam.CwLoginParam m = new SdkJsonParam.CwLoginParam();
        m.openId = strs[0];
        m.ip = strs[1];
        m.port = strs[2];
        m.timestamp = strs[3];
        m.sign = strs[4];

        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string MakeCaiXunSdkJsonString(string param)
    {
        SdkJsonParam.CaiXuLoginParam m = new SdkJsonParam.CaiXuLoginParam();
        m.sid = param;
                
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    public static string MakeMBGSdkJsonString(string param)
    {
        SdkJsonParam.MBGLoginParam m = new SdkJsonParam.MBGLoginParam();
        m.uid = param;
                
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }
    
    public static string Make360SdkJsonString(string param)
    {
        SdkJsonParam.qihu360Param m = new SdkJsonParam.qihu360Param();
        m.uid = param;
                
        string jsonstring = LitJson.JsonMapper.ToJson(m);
        return jsonstring;
    }

    #endregion


	public class _ErrorData
	{
		public int errorCode;
		public string errorMessage;
	}

	public class _LoginData
	{
		public string userAccount;
		public string loginKey;
	}

	/// <summary>
	/// Element of the server list; the field names must match the keys of each JSON entry.
	/// </summary>
	public class _ServerData
	{
		public int serverId;
		public string serverName;
		public string serverIp;
		public int serverPort;
		public int condition;	// 0 建议  1流畅 2繁忙
		public int isNew;		// 1 新
		public string description;
        public string zoneName;
	}

    /// <summary>
    /// Verify reply. errorData is read only when success is not 1, and loginData only when it is.
    /// </summary>
    public class VerifyResponse
	{
		public int success;
		public _ErrorData errorData;
		public _LoginData loginData;
		public int lastLogin;
		public _ServerData[] serverList;
	}
}

/// <summary>
/// Payload shapes for the loginParams field. LitJson writes each public field under its own name,
/// so renaming a field changes the JSON key.
/// </summary>
public class SdkJsonParam
{

    #region SdkJsonParam
    public class SelsarenLoginParam
    {
        public string userName;
        public string password;
        public int isQuickGame;
        public int time;
    }

    public class UcLoginParam
    {
        public string sid;
    }

    public class DcnLoginParam
    {
        public string token;
        public string mid;
    }
    public class V91LoginParam
    {
        public string sessionId;
        public string uin;
    }
    public class MiLoginParam
    {
        public string uid;
        public string session;
    }
    public class LeDouParam
    {
        public string openId;
        public string session_id;
    }

    public class CwLoginParam
    {
        public string openId;
        public string ip;
        public string port;
        public string timestamp;
        public string sign;
    }

    public class EgameLoginParam
    {
        public string userAccount;
        public string time;
        public string sign;
    }

    public class CmgeLoginParam
    {
        public string userId;
        public string timestamp;
        public string sign;
    }

    public class FeiliuLoginParam
    {
        public string uuid;
        public string sign;
        public string timestamp;
        
    }

    public class AnZhiLoginParam
    {
        public string userAccount;
        public string time;
        public string sign;
    }

    public class GGGLoginParam
    {
        public string sid;
    }

    public class BaoRuanLoginParam
    {
        public string token;
    }

    public class WanDouJiaSdkLoginParam
    {
        public string token;
        public string uid;
    }

    public class DuoKuSdkLoginParam
    {
        public string sessionid;
        public string uid;
    }

    public class JiFengLoginParams
    {
        public string token;
        public string uid;
    }

    public class LenovoLoginParam
    {
        public string st;
    }

    public class SuishouwanLoginParam
    {
        public string id;
    }

    public class CaiXuLoginParam
    {
        public string sid;
    }
    public class MBGLoginParam
    {
        public string uid;
    }
    /// <summary>
    /// A struct rather than a class, but LitJson serializes its public uid field the same way.
    /// </summary>
    public struct qihu360Param
    {
        public string uid;
    }

    #endregion
    

}
