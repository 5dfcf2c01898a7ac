/*
 * Drives the main-screen HUD, fed by the main data and by server result objects. Start saves a
 * one-time local account label, clears world-boss objects when the boss is off, starts the
 * weak-guide loop, sets up per-login-type panels and then fills the player info through
 * Set_Main_Info. Server results come in through Set_Main_Activitys: it first runs
 * HandleMainDataNewTips for markers, clock and building tips, then waits for "Main_UI" and
 * rebuilds the activity icons from a template child. Markers, blinking icons, the clock,
 * countdowns and the guide loop each restart themselves by starting a new coroutine at their end,
 * so they keep running on this component once begun.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Main_Info : MonoBehaviour
{
	public UISprite head;
	public UILabel name;
	public UILabel level;
	public UILabel gold;
	public UILabel silver;
	public UILabel shengwang;
	public UILabel jianghun;
	public UILabel exp;
	public UISprite contry;
	public UISlider exp_bar;
	public Transform back;
	public UISprite _task;
	public UISprite _freshman_book;
	public int task_level = 0;
	public int book_level = 0;
	public Transform activity_list;
	public Transform activity_copy;
	public Transform freshman_book;
	[SerializeField]
	private Transform book_warm;
	[SerializeField]
	private UILabel book_tx;
	[SerializeField]
	private Transform _pay;
	[SerializeField]
	private Transform first_pay;
	[SerializeField]
	private Transform seven_present;
	[SerializeField]
	public Transform vip_money;
	[SerializeField]
	private Effect_Player fr_ep;
	[SerializeField]
	private Transform sys_time;
	[SerializeField]
	private Transform activity_enter;
	[SerializeField]
	private Transform onekey_get;
	[SerializeField]
	private UILabel s_time;
	[SerializeField]
	private Transform up_tool;
	[SerializeField]
	private UISprite Vip;
	
	/// <summary>
	/// Static, so the last "firstRecharge" value seen by HandleMainDataNewTips is shared by every
	/// instance.
	/// </summary>
	public static bool firstpayed = false;
	private bool newtask_show = false;
	/// <summary>
	/// Size of the last "currentActivities" array read in Set_Main_Activitys.
	/// </summary>
	public static int activity_icon_cout;
	/// <summary>
	/// New-player task id copied from the main data in Set_Main_Info, then compared with
	/// uiManager.taskid in freshman_task.
	/// </summary>
	private string _taskid = string.Empty;
	/// <summary>
	/// Names of markers that already have a jump loop running; new_mes adds to it and nothing here
	/// removes from it, so each name animates once per component.
	/// </summary>
	private ArrayList mothen = new ArrayList();
	/// <summary>
	/// Server clock in seconds since the epoch; -1 means no result has arrived yet, which
	/// HandleMainDataNewTips uses to start the clock loop only once.
	/// </summary>
	private int _sys_time = -1;
	/// <summary>
	/// Delay in seconds between the frames of icon_jump.
	/// </summary>
	private float speed = 0.075f;
	/// <summary>
	/// Scale step used by icon_jump: four steps up from 0.955 reach 1.015.
	/// </summary>
	private Vector3 sc = new Vector3 (0.015f, 0.015f, 0.015f);
	/// <summary>
	/// Last one-shot guide prompt shown by this instance (0 to 3), checked together with the static
	/// weak_step.
	/// </summary>
	private int setps = -1;
	
	public static bool tool_bar_type = true;
	/// <summary>
	/// Names of tool_h children that SetShowMainUI keeps visible for new players.
	/// </summary>
	public static ArrayList strTool = new ArrayList();
	
	/// <summary>
	/// Static, so unlike setps it survives new instances; it holds 4, 9, 12 or 15 once the matching
	/// guide prompt has been shown.
	/// </summary>
	private static int weak_step = 0;
	void Start ()
	{
		// The "local" key is a one-shot flag: the role name, a country tag and the server name are
		// stored under the account key, and the flag is deleted. For example, country 2 with a
		// valid server gives name + "|" + tag + "|" + "/" + serverName.
		if (PlayerPrefs.HasKey("local")) {
			string str = _System.gamedate.GetMainDate().userRoleName;
			int contry = _System.gamedate.GetMainDate().contryId;
			switch (contry) {
			case 1:
				str += "|" +"蜀"+"|";
				break;
			case 2:
				str += "|" +"魏"+"|";
				break;
			case 3:
				str += "|" +"吴"+"|";
				break;
			}
			// An out-of-range chosen index gets the fixed placeholder text appended instead of a
			// server name.
			if (SdkInit.g_serverList.Length > SdkInit.g_serverChoosed) {
				str +="/"+ SdkInit.g_serverList[SdkInit.g_serverChoosed].serverName;
			}else{
				str += "/"+"未定义";
			}
				
			PlayerPrefs.SetString (_System.gamedate.GetMainDate().userAccount, str);
			PlayerPrefs.DeleteKey ("local");
		}
		
		Transform worldBossInfoObj = UISystemManager.uiManager.transform.FindChild("WorldBossInfoUI");
		// With the boss hidden, the world-boss UI object is destroyed if present, and the scene
		// boss is cleared in either branch.
		if (!_System.gamedate.isShowBoss () && worldBossInfoObj != null) {
			Destroy (worldBossInfoObj.gameObject);
			_System.scence.DestroyBoss ();
		} else if (!_System.gamedate.isShowBoss () && _System.scence != null) {
			_System.scence.DestroyBoss ();
		}
		// SetWeakGuide waits 0.1 s before acting, so it runs after the rest of Start has finished.
		StartCoroutine (SetWeakGuide());
		SetShowMainUI();
		// Each login type loads its own prefabs under up_tool, and the user-center panel is
		// renamed "InitPanel" so it can be found by that name.
		if (SdkInit.g_loginType == SdkInit.LoginType.v91) {
			Transform init_sdk = UIManager.CreateAssestUnique ("SDK/v91_user_center", "InitPanel", up_tool);
			init_sdk.gameObject.name = "InitPanel";
			init_sdk.name = "InitPanel";
			Transform v91_18183 = UIManager.CreateAssestUnique ("SDK/v91_18183", string.Empty, up_tool);
			Transform v91_feedback = UIManager.CreateAssestUnique ("SDK/v91_user_feedback", string.Empty, up_tool);
		} else if (SdkInit.g_loginType == SdkInit.LoginType.v91ios) {
			Transform init_sdk = UIManager.CreateAssestUnique ("SDK/v91IOS_user_center", "InitPanel", up_tool);
			init_sdk.gameObject.name = "InitPanel";
			init_sdk.name = "InitPanel";
		} else if (SdkInit.g_loginType == SdkInit.LoginType.ggg) {
			Transform init_sdk = UIManager.CreateAssestUnique ("SDK/ggg_user_center", "InitPanel", up_tool);
			init_sdk.gameObject.name = "InitPanel";
			init_sdk.name = "InitPanel";
		}
		Set_Main_Info ();
		// When the boss is shown, world-boss info is requested from the server and the scene boss
		// is set up in a coroutine.
		if (_System.gamedate.isShowBoss ()) {
			_System.netWorld.SendQuestionScenceInfo ("WorldBoss.getWorldBossInfo", false);
			StartCoroutine (_System.scence.InitBoss ());
		}
		if (_System.scence != null) {
			_System.scence.scenceEffect.SetIsWater (LuckyTreeScence.isWaterAble);
		}
		// The activity entry appears only after the weak guide has ended and from level 15 upward.
		if (!WeakGuide.isWeakGuide && _System.gamedate.GetMainDate ().level > 14) {
			UISystemManager.uiManager.set_enable (activity_enter, true , true );
		}
	}
	public void Set_newTask ()
	{
		// newtask_show is set only after the panel is made, so later calls return at once; an
		// existing "New_Task" child also blocks creation.
		if (newtask_show) {
			return;
		}
		if (UISystemManager.uiManager.transform.FindChild ("New_Task") == null) {
			GameObject obj = Resources.Load ("Guide/New_Task") as GameObject;
			GameObject new_login = Instantiate (obj) as GameObject;
			// Setting the parent keeps world placement, so the prefab's local position and scale
			// are copied back afterwards.
			new_login.transform.parent = transform;
			new_login.transform.localPosition = obj.transform.localPosition;
			new_login.transform.localScale = obj.transform.localScale;
			new_login.name = obj.name;
			obj = null;
			newtask_show = true;
		}
	}
	public void Set_man_instruct (bool type)
	{
		// The instruction panel and screen clicks are toggled in opposite ways: while the panel
		// shows, screen clicks are off.
		if (type) {
			UISystemManager.uiManager.set_enable (transform.FindChild ("main_instruct"), true , true );
			UIManager.isClickScreen = false;
		} else {
			UISystemManager.uiManager.set_enable (transform.FindChild ("main_instruct"), false , true );
			UIManager.isClickScreen = true;
		}
	}
	public void update_money ()
	{
		CMainData main = _System.gamedate.GetMainDate ();
		_System.gamedate.SetMoney (gold, main.gold);
		_System.gamedate.SetMoney (silver, main.assets);
		_System.gamedate.SetMoney (jianghun, main.jianghun);
		_System.gamedate.SetMoney (shengwang, main.reputation);
	}

	public void update_value ()
	{
		update_money ();
		CMainData main = _System.gamedate.GetMainDate();
		level.text = main.level.ToString ();
		int _cur = main.curExperience;
		int _max = main.maxExperience;
		exp.text = _cur.ToString () + "/" + _max.ToString ();
		// The bar takes the ratio below level 100, for example 300/1200 gives 0.25; from level 100
		// it is empty.
		if (main.level < 100) {
			exp_bar.sliderValue = (float)_cur / ((float)_max);
		} else {
			exp_bar.sliderValue = 0;
		}
	}

	private void fresh_type (bool type)
	{
		// Sends the new-player state to the server, mirrors it into GameDate.isNewPlay and clears
		// uiManager.taskid, so the next freshman_task call is not skipped by a matching id.
		Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		sfsObject.PutBool("isNewBird", type);
		_System.netWorld.Sendqestion ("User.setUserRoleNewBirdState", sfsObject, false);
		GameDate.isNewPlay = type;
		UISystemManager.uiManager.taskid = string.Empty;;
	}

	private void Set_Main_Info ()
	{
		CMainData main = _System.gamedate.GetMainDate();
		head.spriteName = _System.pubElemt.GetHeadName (main.avataId);
		head.enabled = true;
		name.text = main.userRoleName;
		level.text = main.level.ToString ();
		int _cur = main.curExperience;
		int _max = main.maxExperience;
		// Below level 70 the label shows current/max and the bar the ratio, for example 450/900
		// gives 0.5; from level 70 a fixed text and a full bar are shown.
		if (main.level < 70) {
			exp.text = _cur.ToString () + "/" + _max.ToString ();
	
			if (main.level < 100) {
				exp_bar.sliderValue = (float)_cur / ((float)_max);
			} else {
				exp_bar.sliderValue = 0;
			}
		} else {
			exp.text = "经验已满";
			exp_bar.sliderValue = 1f;
		}
		int _country = main.contryId; 
		_System.gamedate.SetMoney (gold, main.gold);
		_System.gamedate.SetMoney (silver, main.assets);
		_System.gamedate.SetMoney (jianghun, main.jianghun);
		_System.gamedate.SetMoney (shengwang, main.reputation);
		Transform tool_h = transform.FindChild ("tool").FindChild ("tool_h");
		set_contry (_country);
		// Must be set before freshman_task runs below, which compares it with uiManager.taskid.
		_taskid = main.newbirdtaskid;
		_System.music_manager.Play (music_name.main);
		if (_System.chatDate.private_new_num > 0) {
			new_mes ("chat");
		}
	
		// set_contry just above clears the "freshamn" id for countries 1 to 3, so this early
		// return happens only for other country ids. It skips the task tips, the mission cleanup
		// and the new-task panel.
		if (UISystemManager.uiManager.taskid == "freshamn") {
			return;
		}
		freshman_task ();
		// For new players, any leftover "mission_complate" panel is removed.
		if (GameDate.isNewPlay) {
			Transform mission = UISystemManager.uiManager.transform.FindChild ("mission_complate");
			if (mission != null) {
				Destroy (mission.gameObject);
			}
		}
		if (WeakGuide.isWeakGuide) {
			Set_newTask();
		}
	}

	void New_Notice ( string des)
	{
		// Opens the notice by calling the notice button's click handler when no stored value
		// exists or it differs from des; storing des afterwards stops the same value from opening
		// it again.
		if (PlayerPrefs.HasKey ("NoticeTime")) {
			if (PlayerPrefs.GetString ("NoticeTime") != des) {
				up_tool.FindChild("tool").FindChild("notice").GetComponent<mainClick> ().OnClick ();
			}
		} else {
			up_tool.FindChild("tool").FindChild("notice").GetComponent<mainClick> ().OnClick ();
		}
		PlayerPrefs.SetString("NoticeTime",des);
	}
	void set_icon_move ()
	{
		int _level = _System.gamedate.GetMainDate ().level;
		int task = _System.gamedate.GetMainDate ().userOwnTaskNum;
		// Each call with owned tasks starts another endless blink loop on the task icon.
		if (task > 0) {
			StartCoroutine (icon_change (_task, "task0", "task2", 2F, 0.2F));
		}
	}
	public IEnumerator Set_Main_Activitys (Sfs2X.Entities.Data.ISFSObject result)
	{
		// Tips are handled before the strong-guide check, so markers and the clock update even
		// when the activity list is skipped.
		HandleMainDataNewTips(result);
		if (StrongGuidanceManager.isStrongGuide) {
			yield break;
		}
		// If the main UI does not exist yet, it is checked again every 0.1 s before the list is built.
		while (UISystemManager.uiManager.transform.FindChild ("Main_UI") == null) {
			yield return new WaitForSeconds(0.1F);
		}
		// Destroy is deferred to the end of the frame, and yielding the bool waits a frame. The
		// old clones are therefore gone before GetChild indices are used below.
		yield return reset_activity_list ();
		// Without the key the method logs and stops, and the template stays hidden from the reset.
		if (!result.ContainsKey ("currentActivities")) {
			Debug.Log ("找不到进行中活动列表");
			yield break;
		}
		Sfs2X.Entities.Data.ISFSArray activitys = result.GetSFSArray ("currentActivities");
		int list_count = activitys.Size ();
		activity_icon_cout = list_count;
		// The template is reused as the first entry (i == 0), so it is shown only when there is at
		// least one activity.
		if (list_count > 0) {
			UISystemManager.uiManager.set_enable (activity_copy, true , true );
		}
		bool isGetRewardAble = result.GetBool ("rewardAble");
		bool ishave = result.ContainsKey ("rewardAble");
		if (isGetRewardAble) {
			new_mes ("activity_enter");
		} 
		int[] ids = new int[list_count];
		Transform tran = activity_copy;
		for (int i = 0; i<list_count; i++) {
			if (i>0) {
				// Clones share the template's parent, position and scale, and their effect is
				// marked not playing so Play_Effect starts it; the grid lays them out later.
				GameObject obj = Instantiate (activity_copy.gameObject) as GameObject;
				tran = obj.transform;
				tran.parent = activity_copy.parent;
				tran.localPosition = activity_copy.localPosition;
				tran.localScale = activity_copy.localScale;
				tran.FindChild ("Effect_Activity").GetComponent <Effect_Player> ().isplaying = false;
			}
			Material m = new Material (tran.FindChild("Effect_Activity").GetComponent<Effect_Player>().effect.material);
			m.mainTexture = null;
			
			UILabel tx = tran.FindChild ("tx").GetComponent <UILabel> ();
			UISprite icon = tran.FindChild ("icon").GetComponent <UISprite> ();
		
			Sfs2X.Entities.Data.ISFSObject item = activitys.GetSFSObject (i);
			int id = item.GetInt ("id");
			ids [i] = id;
			int left_time = item.GetInt ("leftTime");
			icon.spriteName = activity_id_to_icon (id);
			BoxCollider box = tran.GetComponent <BoxCollider> ();
			// Each entry gets its own countdown coroutine, which keeps its label and effect.
			StartCoroutine (time_set (box, icon, tx, left_time, id));
			tran.FindChild ("Effect_Activity").GetComponent <Effect_Player> ().Play_Effect ();
		}
		activity_list.GetComponent <UIGrid> ().Reposition ();
		// Renaming by child index assumes the grid's children are the template followed by the
		// clones in creation order, matching ids.
		for (int i = 0; i < list_count; i++) {
			activity_list.GetChild (i).name = ids [i].ToString ();
		}
	}
	bool reset_activity_list ()
	{
		// Child 0 is the template and is kept; every other child has its effect coroutines stopped
		// and is destroyed.
		int _count  = activity_list.GetChildCount ();
		if (_count > 1) {
			for(int i = 1 ; i < _count;i++){
				
				activity_list.GetChild (i).FindChild ("Effect_Activity").GetComponent <Effect_Player> ().StopAllCoroutines ();
				
				Destroy (activity_list.GetChild (i).gameObject);
			}
		}
		if (activity_copy == null) {
			Debug.Log ("找不到activity_copy");
			// Always returns true; the value only serves as a yield in Set_Main_Activitys.
			return true;
		}
		UISystemManager.uiManager.set_enable (activity_copy, false , true );
		return true;
	}
	string activity_id_to_icon (int id)
	{
		string result = string.Empty;
		// Maps activity ids to sprite names, for example 8 to "world_boss_on"; any unlisted id
		// gets the default icon. Id 17 depends on MoneygoType, and a type other than 1 or 2 leaves
		// an empty name.
		switch (id) {
		case 1:
		case 4:
		case 6:
			result = "FeastArmy_on";
			break;
		case 2:
		case 8:
			result = "world_boss_on";
			break;
		case 9:
			result = "legion_boss_on";
			break;
		case 3:
			result = "earm_money_on";
			break;
		case 5:
			result = "pvp_item_on";
			break;
		case 7:
			result = "legion_war_on";
			break;
		case 16:
			result = "qxzl_on";
			break;
		case 17:
			if(GameDate.MoneygoType == 1) {
				result = "moneygo_assets";
			} else if(GameDate.MoneygoType == 2) {
				result = "moneygo_reputation";
			}
			break;
		default:
			result = "activity_icon_on";
			break;
		}
		return result;
	}
	IEnumerator time_set (BoxCollider box, UISprite icon, UILabel tex, int _time, int id)
	{
		// Every second a new coroutine continues the countdown with the time one lower. At 0 it
		// shows the in-progress text and plays the entry effect unless it is already playing, and
		// then stops.
		if (tex == null) {
			yield break;	
		} 
		if (_time == 0) {
			tex.text = "进行中";
			Effect_Player e_p = tex.transform.parent.FindChild ("Effect_Activity").GetComponent <Effect_Player> ();
			if (e_p.isplaying) {
				yield break;
			}
			e_p.Play_Effect ();
			yield break;
		} else {
			// Minutes and seconds are not zero-padded: 125 seconds shows as "2:5".
			tex.text = (_time / 60).ToString () + ":" + (_time % 60).ToString ();
		}
		yield return new WaitForSeconds(1F);
		_time--;
		StartCoroutine (time_set (box, icon, tex, _time, id));
	}
	public void set_contry (int contryid)
	{
		// Only ids 1 to 3 set and show the country sprite and clear the "freshamn" task marker;
		// other ids change nothing.
		switch (contryid) {
		case 1:
			contry.spriteName = "shu";
			contry.enabled = true;
			reset_taskid ();
			break;
		case 2:
			contry.spriteName = "wei";
			contry.enabled = true;
			reset_taskid ();
			break;
		case 3:
			contry.spriteName = "wu";
			contry.enabled = true;
			reset_taskid ();
			break;
		}
	}

	void reset_taskid ()
	{
		if (UISystemManager.uiManager.taskid == "freshamn") {
			UISystemManager.uiManager.taskid = string.Empty;
		}
	}
	/// <summary>
	/// The speed parameter hides the field of the same name. Each cycle shows name2 and name1
	/// twice, each frame for speed seconds, then waits; with 0.2 and 2 a cycle lasts 2.6 s.
	/// </summary>
	public IEnumerator  icon_change (UISprite sp, string name1, string name2, float wait, float speed)
	{
		sp.spriteName = name2;
		yield return new WaitForSeconds(speed);
		sp.spriteName = name1;
		yield return new WaitForSeconds(speed);
		sp.spriteName = name2;
		yield return new WaitForSeconds(speed);
		sp.spriteName = name1;
		yield return new WaitForSeconds(wait);
		StartCoroutine (icon_change (sp, name1, name2, wait, speed));		
	}
	
	public void new_mes (string name)
	{
		// The first call for a name starts its jump loop; later calls with the same name do
		// nothing.
		if (!find_mothen (name)) {
			StartCoroutine (icon_jump (name));
			mothen.Add (name);
		}
	}
	bool find_mothen (string name)
	{
		if (mothen.Contains (name)) {
			return true;	
		}
		return false;
	}

	IEnumerator icon_jump (string name)
	{
		// The marker is looked up as a direct child first, then under tool/tool_h, then under
		// tool/tool_s.
		Transform _tran = transform.FindChild (name);
		if(_tran == null) {
			_tran = transform.FindChild("tool").FindChild("tool_h").FindChild(name);
		}
		if(_tran == null) {
			_tran = transform.FindChild("tool").FindChild("tool_s").FindChild(name);
		}
		// One cycle: 0.955 grows four steps to 1.015, snaps to (1.03, 1.15, 1), then shrinks four
		// steps to (0.97, 1.09, 0.94). Ten waits of 0.075 s make about 0.75 s per cycle.
		_tran.localScale = new Vector3(0.955f,0.955f,0.955f);
		yield return new WaitForSeconds(speed);
		_tran.localScale += sc;
		yield return new WaitForSeconds(speed);
		_tran.localScale += sc;
		yield return new WaitForSeconds(speed);
		_tran.localScale += sc;
		yield return new WaitForSeconds(speed);
		_tran.localScale += sc;
		yield return new WaitForSeconds(speed);
		_tran.localScale = new Vector3(1.03f,1.15f,1f);
		yield return new WaitForSeconds(speed);
		_tran.localScale -= sc;
		yield return new WaitForSeconds(speed);
		_tran.localScale -= sc;
		yield return new WaitForSeconds(speed);
		_tran.localScale -= sc;
		yield return new WaitForSeconds(speed);
		_tran.localScale -= sc;
		yield return new WaitForSeconds(speed);
		StartCoroutine (icon_jump (name));
	}
	
	void freshman_task ()
	{
		string _tid = UISystemManager.uiManager.taskid;
		// When the id is already recorded in uiManager.taskid, nothing happens. Otherwise ids
		// 20001 to 20013 pick the matching tips step, and any other id goes to set_no_newbird. The
		// id is then recorded so repeat calls return early.
		if (_taskid == _tid) {
			return;
		}
		switch (_taskid) {
		case "20001" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_1_over;
			break;
		case "20002" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_2_over;
			break;
		case "20003" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_3_over;
			break;
		case "20004" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_4_over;
			break;
		case "20005" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_5_over;
			break;
		case "20006" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_6_over;
			break;
		case "20007" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_7_over;
			break;
		case "20008" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_8_over;
			break;
		case "20009" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_9_over;
			break;
		case "20010" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_10_over;
			break;
		case "20011" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_11_over;
			break;
		case "20012" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_12_over;
			break;
		case "20013" :
			UISystemManager.uiManager.tips_step = (int)NewBirdTask.task_13_over;
			break;
		default:
			set_no_newbird();
			break;
		}
		UISystemManager.uiManager.taskid = _taskid;
	}
	void set_no_newbird ()
	{
		if (GameDate.isNewPlay) {
		}
	}
	public IEnumerator  sy_time_go ()
	{
		// Shows the server clock in local time and picks the night icon for hours after 18 or
		// before 6, that is 19:00 to 05:59. It then advances the stored seconds by one each
		// second.
		GetTime (_sys_time.ToString ());
		int hour = GetTime (_sys_time.ToString ()).Hour;
		s_time.text = GetTime (_sys_time.ToString ()).ToShortTimeString ();
		if (hour > 18 || hour < 6) {
			sys_time.FindChild ("icon").GetComponent <UISprite> ().spriteName = "icon_night";
		} else {
			sys_time.FindChild ("icon").GetComponent <UISprite> ().spriteName = "icon_day";
		}
		_sys_time++;
		yield return new WaitForSeconds(1F);
		StartCoroutine (sy_time_go ());
	}
	private System.DateTime GetTime (string timeStamp)
	{
		// Seven zeros appended multiply the seconds by 10^7, which turns them into 100-nanosecond
		// TimeSpan ticks: "60" gives 600000000 ticks, or 60 s, added to the epoch in local time. A
		// non-numeric string makes long.Parse throw.
		System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1));
		long lTime = long.Parse (timeStamp + "0000000");
		System.TimeSpan toNow = new System.TimeSpan (lTime);
		return dtStart.Add (toNow);
	}

	private int ConvertDateTimeInt (System.DateTime time)
	{
		// The reverse of GetTime: whole seconds from the local-time epoch to time, truncated to
		// int.
		System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1));
		return (int)(time - startTime).TotalSeconds;
	}
	/// <summary>
	///     处理第一次登陆时候的推送
	/// </summary>
	/// <param name="result">Result.</param>
	public void HandleMainDataNewTips(Sfs2X.Entities.Data.ISFSObject result)
	{
		bool _isok = false;
		// Only the first call finds -1, so the clock loop starts once; later calls just overwrite
		// _sys_time, and the running loop goes on from the new value.
		if (_sys_time == -1) {
			_isok = true;
		}
		_sys_time = result.GetInt ("curSysTime");
		System.DateTime _newTime = GetTime (_sys_time.ToString ());
		int hour = _newTime.Hour;
		// Only the night icon is set here; the day icon is set by sy_time_go on its first pass.
		if (hour > 18 || hour < 6) {
			sys_time.FindChild ("icon").GetComponent <UISprite> ().spriteName = "icon_night";
		} 
		if(_isok){
			StartCoroutine (sy_time_go ());
		}
		if (result.ContainsKey ("newFriend") && result.GetBool ("newFriend")) {
			new_mes ("friend");
		}
		if (result.ContainsKey ("newMail") && result.GetBool ("newMail")) {
			new_mes ("mail");
		}
		if (result.GetBool ("legionTips")) {
			new_mes ("legion");
		}

		// true shows the first-pay entry with its effect, false shows the pay entry, and a missing
		// key shows neither.
		if (result.ContainsKey("firstRecharge")) {
			firstpayed = result.GetBool("firstRecharge");
			if(firstpayed){
				UISystemManager.uiManager.set_enable(first_pay , true , true );
				fr_ep.enabled = true;
			}else{
				UISystemManager.uiManager.set_enable(_pay , true , true );
			}
		}
		int vip_level = _System.gamedate.GetMainDate ().vipLevel;
		if (vip_level > 0) {
			// For example, VIP level 3 selects "vip3"; level 0 or below selects the off sprite.
			Vip.spriteName = "vip" + vip_level;
		} else {
			Vip.spriteName = "vip_off";
		}
		// The VIP login item shows only when the VIP power allows it and the server reports it has
		// not been collected.
		if (GameDate.vippower.vip_login && result.ContainsKey("isGetVipLoginTreasure")) {
			bool _b = result.GetBool("isGetVipLoginTreasure");
			if (!_b) {
				UISystemManager.uiManager.set_enable (vip_money, true , true );
			}
		}
		if(result.ContainsKey("firstSevenDay") && result.GetBool("firstSevenDay")) {
			UISystemManager.uiManager.set_enable (seven_present, true , true );
		}
		// Runs as a coroutine because it must wait until the scene buildings are created.
		StartCoroutine(ShowBuildingTips(result));
		if(result.ContainsKey( "recruitAbleHero" )) {
			new_hero(result.GetSFSArray("recruitAbleHero"));
		}
		if (result.ContainsKey("haveNewEquipment") && result.GetBool("haveNewEquipment")) {
			new_equip(result.GetSFSObject("newEquipment"));
		}
		if (result.ContainsKey("hadActiviteTask") && result.GetBool("hadActiviteTask")) {
			Show_Active();
		}
		if (result.ContainsKey ("hadTaskActiviteLotteryCount") && result.GetBool ("hadTaskActiviteLotteryCount")) {
			new_mes ("freshman_book");
		}

		if(GameDate.isOpenXX) {
			OpenXingXiu();
		}
	}
	
	IEnumerator ShowBuildingTips(Sfs2X.Entities.Data.ISFSObject result)
	{
		// Nine tip flags indexed by slot, passed together to OpenBuildingTip. A flag is read from
		// the result only when its building node exists. Index 2 is never assigned and stays
		// false.
		bool[] receiveRewords = new bool[9];
		
		Transform Building = _System.scence.transform.FindChild("Building");
		while(ScenceManager.Building.isCreating) {
			yield return new WaitForFixedUpdate();
		}
	
		if(Building.FindChild("dungeons")) {
			receiveRewords[7] = result.GetBool("canLevy"); // 副本
		} else {
			receiveRewords[7] = false;
		}	
		
		if(Building.FindChild("palace")) {
			// When the palace can be upgraded, the salary tip is suppressed so only the upgrade
			// tip shows.
			receiveRewords[4] = result.GetBool("canUpgrade"); // 升级
			receiveRewords[1] = result.GetBool("canGetSalary");
			if(receiveRewords[4])  {
				receiveRewords[1] = false; // 可升级时
			}
		} else {
			receiveRewords[4] = false;
			receiveRewords[1] = false;
		}
		
		if(Building.FindChild("relay")) {
			receiveRewords[3] = result.GetBool("canSendCaravan");
			receiveRewords[8] = result.GetBool("isCaravanDone");
		} else {
			receiveRewords[3] = false;
			receiveRewords[8] = false;
		}
		
		if(Building.FindChild("challenge")) {
			receiveRewords[0] = result.GetBool("challenge_reward");// 比武奖励
			receiveRewords[5] = result.GetBool("challenge_able"); 
			if(receiveRewords[0]) {
				receiveRewords[5] = false; // 有比武可领取奖励，挑战按钮不可用
			}
		} else {
			receiveRewords[0] = false;
			receiveRewords[5] = false;
		}
		
		if(Building.FindChild("luckyTree")) {
			receiveRewords[6] = result.GetBool("luckyTree_ruyiguo"); // 如意果
			// The lucky-tree flag is also written to a static on ScenceEffic, false when the tree
			// node is missing.
			ScenceEffic.isHaveruyiguo = receiveRewords[6];
		} else {
			receiveRewords[6] = false;
			ScenceEffic.isHaveruyiguo = receiveRewords[6];
		}
		if (_System.scence != null) {
			_System.scence.scenceEffect.OpenBuildingTip (receiveRewords);
		}
	}
	
	void Show_Active ()
	{
		// The freshman book entry is shown on every call, before the one-time checks below.
		Show_NewActive();
		// The tip shows once per role name, using a PlayerPrefs key. It is also skipped without
		// "Main_UI" or when a "NewBuildingTitle" is already a child.
		if(PlayerPrefs.HasKey(_System.gamedate.GetMainDate ().userRoleName + "ShowActive")) {
			return;
		}
		if(UISystemManager.uiManager.transform.FindChild("Main_UI") == null) {
			return;
		}
		if (UISystemManager.uiManager.mainInfo.transform.FindChild ("NewBuildingTitle")) {
			return;
		}	
		Transform _itemtran = UIManager.CreateAssestUnique ("Guide/NewBuildingTitle", string.Empty, UISystemManager.uiManager.mainInfo.transform);	
		string s = "活跃度[ff2222]每日必做[-]，每完成1个活跃度任务都能获得丰厚奖励，还能获得[ff2222]豪华奖品抽奖[-]机会"; 
		_itemtran.GetComponent<NewBuildingTitle>().SetInfo(s, "HYD");
		// z depends on NewBuildingTitle._num: a value of 2 gives -520.
		_itemtran.localPosition = new Vector3(0, 0, -500 - 10 * NewBuildingTitle._num);
		
		PlayerPrefs.SetInt(_System.gamedate.GetMainDate().userRoleName + "ShowActive", 1);
	}

	void OpenXingXiu()
	{
		// Same one-time title as Show_Active, with its own key, but without the existing-title
		// check.
		if(PlayerPrefs.HasKey(_System.gamedate.GetMainDate ().userRoleName + "XingXiu")) {
			return;
		}
		if(UISystemManager.uiManager.transform.FindChild("Main_UI") == null) {
			return;
		}

		Transform _itemtran = UIManager.CreateAssestUnique ("Guide/NewBuildingTitle", string.Empty, UISystemManager.uiManager.mainInfo.transform);	
		string s = "白虎、玄武、朱雀、青龙4大星宿，奖励[ff2222]强力PK属性[-]，还有拉风[ff2222]星宿之翼[-]帅气登场！";
		_itemtran.GetComponent<NewBuildingTitle>().SetInfo(s, "GD_XX");
		_itemtran.localPosition = new Vector3(0, 0, -500 - 10 * NewBuildingTitle._num);
		
		PlayerPrefs.SetInt(_System.gamedate.GetMainDate().userRoleName + "XingXiu", 1);
	}

	void new_equip (Sfs2X.Entities.Data.ISFSObject result)
	{
		// No equipment popup while a "StrongGuide" object exists.
		if( UISystemManager.uiManager.transform.FindChild("StrongGuide") ) {
			return;
		}
		Transform _listNode  = UIManager.CreateAssestUnique("UI/New_Weapon" , string.Empty , transform);
		_listNode.GetComponent<NewEquipment>().Set_Info(result);
	}
	

	void new_hero (Sfs2X.Entities.Data.ISFSArray result)
	{
		int hero_count = result.Size ();

		// Skipped under the strong guide or for an empty list; otherwise the list goes to
		// New_Hero, which shows the next hero.
		if((StrongGuidanceManager.isStrongGuide || hero_count == 0 )) {
			return;
		}
		New_Hero.sfsList = result;
		New_Hero.ShowNextHero();
	}
	public  void Show_NewActive ()
	{
		UISystemManager.uiManager.set_enable (freshman_book, true , true );
	}
	public void set_onekey_get (bool type)
	{
		UISystemManager.uiManager.set_enable (onekey_get, type , true );
	}
	
	private void SetShowMainUI() {
		// Only for new players: every tool_h child is deactivated, then only the names in strTool
		// that exist are reactivated.
		if(!GameDate.isNewPlay) {
			return;
		}
		Transform tool_h = transform.FindChild("tool/tool_h");
		SetObjectChildActive(tool_h.gameObject, false);
		for(int i=0; i<strTool.Count; i++) {
			Transform object_t = tool_h.FindChild(strTool[i].ToString());
			if(object_t != null) {
				SetActive(object_t.gameObject, true);
			}
		}
	}
	
	private void SetObjectChildActive(GameObject _o, bool _b) {
		for(int i=0; i<_o.transform.GetChildCount(); i++) {
			_o.transform.GetChild(i).gameObject.SetActiveRecursively(_b);
		}
	}
	
	private void SetActive(GameObject _o, bool _b) {
		_o.SetActiveRecursively(_b);
	}
	
	public void SetMainData() {
		LuckyTreeScence lucky = ScenceManager.Instation.Resoure;
		// Turns the one-key button on when either drop list has children; it never turns it off
		// here.
		if(lucky.DropDownList.childCount>0 || lucky.newDropDownList.childCount>0) {
			set_onekey_get(true);
		}
	}
	
	public void StartWeakGuide() {
		StartCoroutine (SetWeakGuide());
	}
	private IEnumerator SetWeakGuide() {
		// With the weak guide over, the WeakGuide object is destroyed and the loop stops.
		// Otherwise, every 0.1 s, the current guide type shows its building prompt once.
		if(!WeakGuide.isWeakGuide) {
			Transform weak_ = UISystemManager.uiManager.transform.FindChild("WeakGuide");
			if(weak_ != null) {
				Destroy(weak_.gameObject);
			}
			yield break;
		}
		yield return new WaitForSeconds(0.1F);
		Transform weak_2 = UISystemManager.uiManager.transform.FindChild("WeakGuide");
		WeakGuide w = weak_2.GetComponent<WeakGuide>();
		switch(WeakGuide.weakType) {
		case eWeakGuideType.eWeak_2:
			// PlayerPrefs keeps one string per role name. Each type that uses it overwrites it
			// with its own name, so only the last such type is remembered across sessions.
			if(PlayerPrefs.GetString(_System.gamedate.GetMainDate().userRoleName) != "eWeak_2") {
				w.SetNewBuildingEnable(true);
				w.SetNewBuildingInfo(eBuildingName.eDTJ_LH);
				PlayerPrefs.SetString(_System.gamedate.GetMainDate().userRoleName, "eWeak_2");
			}
			break;
		case eWeakGuideType.eWeak_3:
			// These types use in-memory guards instead: setps per instance and the static
			// weak_step across instances.
			if(weak_step == 4) {
				break;
			}
			if(setps != 0) {
				w.SetNewBuildingEnable(true);
				w.SetNewBuildingInfo(eBuildingName.eLT);
				setps = 0;
				weak_step = 4;
			}
			break;
		case eWeakGuideType.eWeak_4:
			if(PlayerPrefs.GetString(_System.gamedate.GetMainDate().userRoleName) != "eWeak_4") {
				w.SetNewBuildingEnable(true);
				w.SetNewBuildingInfo(eBuildingName.eDJT_PY);
				PlayerPrefs.SetString(_System.gamedate.GetMainDate().userRoleName, "eWeak_4");
			}
			break;
		case eWeakGuideType.eWeak_7:
			if(PlayerPrefs.GetString(_System.gamedate.GetMainDate().userRoleName) != "eWeak_7") {
				w.SetNewBuildingEnable(true);
				w.SetNewBuildingInfo(eBuildingName.eSBF_FM);
				PlayerPrefs.SetString(_System.gamedate.GetMainDate().userRoleName, "eWeak_7");
			}
			break;
		case eWeakGuideType.eWeak_8:
			if(weak_step == 9) {
				break;
			}
			if(setps != 1) {
				w.SetNewBuildingEnable(true);
				w.SetNewBuildingInfo(eBuildingName.eYZ);
				setps = 1;
				weak_step = 9;
			}
			break;
		case eWeakGuideType.eWeak_11:
			if(weak_step == 12) {
				break;
			}
			if(setps != 2) {
				
				w.SetNewBuildingEnable(true);
				w.SetNewBuildingInfo(eBuildingName.eYST_HC);
				setps = 2;
				weak_step = 12;
			}
			break;
		case eWeakGuideType.eWeak_13:
			if(PlayerPrefs.GetString(_System.gamedate.GetMainDate().userRoleName) != "eWeak_13") {
				w.SetNewBuildingEnable(true);
				w.SetNewBuildingInfo(eBuildingName.eSBF_ZC);
				PlayerPrefs.SetString(_System.gamedate.GetMainDate().userRoleName, "eWeak_13");
			}
			break;
		case eWeakGuideType.eWeak_14:
			if(_System.gamedate.GetMainDate().level >= 11) {
				if(weak_step == 15) {
					break;
				}
				if(setps != 3) {
					w.SetNewBuildingEnable(true);
					w.SetNewBuildingInfo(eBuildingName.eZCS);
					setps = 3;
					weak_step = 15;
				}
			} else {
				// Below level 11 the loop ends here and resumes only through StartWeakGuide.
				yield break;
			}
			break;
		}
		// The guide arrow is hidden on every pass that reaches here.
		if(w.arrow.active) {
			w.arrow.SetActiveRecursively(false);
		}
		
		StartCoroutine(SetWeakGuide());
	}
}
