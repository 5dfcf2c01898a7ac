/*
 * Creates, tracks and destroys the game's NGUI windows as children of this object, keyed by child
 * name. A server command name given to GetCurLoadUI is reduced by GetUIName and mapped through
 * UIMessage, or taken as is from SingleInterface, into UIName. SetCamera then switches cameras and
 * removes the previous window, and StartShowUI instantiates the prefab at LoadPath plus UIName and
 * caches its component. deleTran and deledTran record the current window for DeleteObJ, while lazy
 * properties find windows by name when their cache is empty. Queued popup texts, message and
 * gold-cost boxes, and one-second sweep and boss countdown coroutines share the same object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using System.Text;

/// <summary>
/// 界面的加载与切换
/// 提供记录可返回的界面
/// 向界面提供不同操作
/// </summary>
public class UIManager : MonoBehaviour
{
    //=============================================================================
    //以下为界面名字
    private const string battlerName = "BattlerUI";
    private const string _chatName = "_Chat";//聊天
    private const string _bagName = "Bag";//背包
    private const string _friendName = "Friend";//好友
    private const string _visitName = "Visit_UI";//造访
    private const string _visitCompareName = "Visit_Compare_UI";//比较
    private const string _mailName = "Mail";//邮箱
    private const string _djtName = "DJT";//
    private const string _mainUI = "Main_UI";
    private const string _gdName = "Ground";//宫殿
    private const string _sbfName = "SBF";//锻造
    private const string _duplicateName = "Duplicate";//AI副本
    private const string _rankingName = "_Ranking";//排名
    private const string _armyName = "ArmyGroup";//军团
    // 战斗奖励
    private const string _battleRewardName = "BattleReward";
    // 寻宝名字
    private const string _xunbaoName = "XB_UI";
    private const string _yzName = "YZ";//训练
    private const string _taskName = "_Task";//任务
    private const string _ActiveMissionName = "ActiveMission";//活跃任务
    private const string _AnnouncementName = "Announcement";//在线奖励
    private const string _freshman_bookName = "freshman_book_new";//新手训练书
    private const string _luckytreeName = "LuckyTreeUI";//福缘树
    private const string _freshman_instrustionName = "freshman_instrustion";//新手指导
    public const string _comBatName = "CombatWindow";//战力比较
    public const string _armyWarName = "Armywar";//军团战
    public const string _worldBossName = "WorldBossInfoUI";//世界Boss
    public const string _activityName = "Activity_UI";//精彩活动
    private const string _ArmyBossName = "ArmyBossInfo";//军团
    private const string _ArmyBossCallName = "ArmyBoss";//军团
    private const string _worldBossTipName = "WorldBossTip";//世界Bossinfo
    public const string _heroDungeonsName = "HeroDungeons";//英雄
    public const string _SaoDangName = "SaoDang";//扫荡层
    public const string _Common_rankName = "Common_rank";//通用排名
    private const string _ystName = "YST";//玉石堂
    //=============================================================================

    [SerializeField]
    private string LoadPath;
    /// <summary>
    /// Own transform, cached in Start. Every lazy window property and GetCurLoadUI call FindChild
    /// on it, so none of them may run before Start has assigned it. FindChild only looks at direct
    /// children, which is why every window is parented straight under this object.
    /// </summary>
    private Transform onself;
    /// <summary>
    /// Cleared by GetCurLoadUI when it leaves a running battle, so a pending jump target does not
    /// survive the switch.
    /// </summary>
    public string jump_ui;
    public int tips_step;
    public bool tips_lock;
    public string taskid;
    public string mission_complate;
    public string level_up_g;
    public string main_ui;
    public UISprite ClickScenceEff;
    public Camera tip_cam_p;
    public float click_wait;
    public string enemy_head = string.Empty;
    /// <summary>
    /// Resolved window name of the last GetCurLoadUI call. StartShowUI builds its prefab path and
    /// picks its cache field from this value, not from its own argument, so the two calls must run
    /// in that order.
    /// </summary>
    private string UIName = string.Empty;

    public static bool firsttime_in = true;// 目前没用到
    /// <summary>
    /// Shared flag that allows or blocks taps on the scene. StartShowUI sets it from the window
    /// kind, and GetLoadUI, OpenArmywar and one GoldUseMessageBox overload clear it.
    /// </summary>
    public static bool isClickScreen = false;
    /// <summary>
    /// The world and legion locks gate the boss auto-challenge coroutines. stop_autoboss and
    /// auto_legion_boss end their countdown as soon as the matching lock is false.
    /// </summary>
    public static bool worldboss_lock = false;
    public static bool legiondboss_lock = false;
    public static bool new_man_in = false;//判断是否新手 true
    public static int ContryInfoType = 1;

    /// <summary>
    /// Static, so every UIManager instance and getwarm_list share the same dictionary.
    /// </summary>
    public static Dictionary<float, Transform> warm_save_list = new Dictionary<float, Transform>();

    private void Start()
    {
        // The chooser prefab is instantiated first. The three table builders must then fill
        // UIMessage, SingleInterface and returnName before any GetCurLoadUI call, because window
        // lookup reads nothing else.
        LoadChooseServer();
        //
        SetUIMessage();
        SetSingleInterface();
        SetreturnName();
        onself = transform;
        // Expects a ShowTip component on this same GameObject. GetComponent yields null if there
        // is none.
        ShowTipManager = GetComponent<ShowTip>();

    }

    /// <summary>
    /// Places the server-choice prefab under this object with the prefab's own local position and
    /// scale, then hides the loading overlay. The prefab must exist at this Resources path, because
    /// the result of Load is used without a null check.
    /// </summary>
    private void LoadChooseServer()
    {
        GameObject prefab = Resources.Load("UI/Login/ChooseServer") as GameObject;
        GameObject tempGO = Instantiate(prefab) as GameObject;
        tempGO.name = prefab.name;
        tempGO.transform.parent = transform;
        tempGO.transform.localPosition = prefab.transform.localPosition;
        tempGO.transform.localScale = prefab.transform.localScale;
        UISwitchLoading.StopLoading();
    }

    /// <summary>
    /// Each run waits 5 seconds and starts a fresh copy of itself before doing its work, so once
    /// started it repeats for the object's lifetime. Dividing by 1024*1024 turns bytes into
    /// megabytes: 3221225472 bytes gives 3072.
    /// </summary>
    IEnumerator caching_deb()
    {
        yield return new WaitForSeconds(5f);
        StartCoroutine(caching_deb());
        long x = Caching.maximumAvailableDiskSpace / (1024 * 1024);
    }

    /// <summary>
    /// A value of -1 means no city or layer is selected. Both ids go into each sweep request and
    /// are reset to -1 when the sweep finishes.
    /// </summary>
    public int InnerCity_ChengID = -1;                            // 城的id
    public int InnerCity_ChooseID = -1;							// 选择层id
    /// <summary>
    /// The window that DeleteObJ destroys and whose cached component DeleteLastUI clears.
    /// StartShowUI, Friend_to_Chat and JumpToUI set it.
    /// </summary>
    public Transform deleTran;	 									// 需要删除的脚本
    /// <summary>
    /// The window destroyed at the start of the next StartShowUI, unless that call opens the world
    /// boss info overlay.
    /// </summary>
    public Transform deledTran;// 记录删除的脚本						// 记录可回退删除的脚本


    // 扫荡监听
    //  扫荡UI 更改扫荡层的对象
    public IEnumerator Saodang_go()
    {
        // One tick of the per-second sweep. When time_can_go is false the chain stops without
        // sending or resetting anything.
        if (!SaoDang.time_can_go)
            yield break;

        // One sweep request goes out each time the tick counter reaches perusetime. Trace with
        // Saodang_Times 3 and perusetime 5: SetChange_SaodangTimes sets times to 15, and requests
        // are sent on the ticks where time_count has reached 5. The third request is sent in the
        // same tick that finds times at 0, because this check runs before the finish check.
        if (SaoDang.time_count >= SaoDang.perusetime)
        {
            Saodang_Times--;
            SFSObject _temp = new SFSObject();
            _temp.PutInt("mainId", this.InnerCity_ChengID);
            _temp.PutInt("subId", this.InnerCity_ChooseID);
            _System.netWorld.Sendqestion("Dungeons.clearStrongHoldOnce", _temp);
            SaoDang.time_count = 0;
        }


        // The sweep window's timer text is refreshed only while that window exists as a child of
        // the manager, so the countdown keeps running with the window closed.
        Transform tran = ((Transform)UISystemManager.uiManager.transform.FindChild(_SaoDangName));
        if (tran != null)
        {
            UISystemManager.uiManager._SaoDang.set_tme();
        }


        // When the seconds budget is used up, all sweep state is cleared, the ids return to -1,
        // the collected list is emptied, and a completion text is queued.
        if (SaoDang.times == 0)
        {
            Saodang_Times = 0;
            this.InnerCity_ChengID = -1;// 城的id
            this.InnerCity_ChooseID = -1;							// 选择层id
            SaoDang.time_can_go = false;
            saodang_list.Clear();
            SaoDang.saodang_last = true;
            SaoDang.SaodangTimesSave = 0;//
            UISystemManager.uiManager.Load_Tx_Warming("扫荡已完成", 1);
            yield break;
        }
        yield return new WaitForSeconds(1);
        SaoDang.times--;
        SaoDang.time_count++;
        // Continues by starting a new coroutine each second rather than looping, so stopping the
        // sweep only requires time_can_go to be false at the next tick.
        StartCoroutine(Saodang_go());
    }

    public int Saodang_Times = 0;
    public int times = 0;

    /// <summary>
    /// Turns a number of sweeps into a total of seconds: 3 sweeps at perusetime 5 give times 15.
    /// The tick counter also restarts, so this must be called before Saodang_go starts.
    /// </summary>
    public void SetChange_SaodangTimes()
    {
        SaoDang.times = Saodang_Times * SaoDang.perusetime;
        SaoDang.time_count = 0;
    }

    public ISFSArray saodang_monsters;
    /// <summary>
    /// Filled elsewhere by sweep id and emptied by Saodang_go when the sweep completes.
    /// </summary>
    public Dictionary<int, ISFSObject> saodang_list = new Dictionary<int, ISFSObject>();

    /// <summary>
    /// Scale given to windows created by StartShowUI. Only x and y are used, and z is forced to 1.
    /// </summary>
    Vector3 size = Vector3.one;


    IEnumerator black_out(float wait , GameObject _obj)
    {
        yield return new WaitForSeconds(wait);
    }

    /// <summary>
    /// Re-enables scene taps through the shared static flag.
    /// </summary>
    public void sure_click_screen()
    {
        isClickScreen = true;
    }

    public void load_level_up()
    {
        StartCoroutine(level_up());
    }

    /// <summary>
    /// Waits 0.2 seconds, then loads the prefab named in the inspector field level_up_g under this
    /// object.
    /// </summary>
    IEnumerator level_up()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject g = Resources.Load(level_up_g) as GameObject;
        load_gameobject(g);
    }

    /// <summary>
    /// Parents the copy under this object with the prefab's local position and a unit scale. The
    /// copy takes the prefab's name so that a later FindChild by that name finds it; Show_Warmming
    /// depends on this when it looks up "tx_warm".
    /// </summary>
    void load_gameobject(GameObject g)
    {
        GameObject tempGO = Instantiate(g) as GameObject;
        tempGO.name = g.name;
        tempGO.transform.parent = transform;
        tempGO.transform.localPosition = g.transform.localPosition;
        tempGO.transform.localScale=  Vector3.one;

        tempGO.name = g.name;
    }

    /// <summary>
    /// After half a second it turns the scene camera on and sets OneType to 0. StopCoroutine with a
    /// string only affects coroutines started by that name.
    /// </summary>
    public IEnumerator open_cam()
    {
        yield return new WaitForSeconds(0.5f);
        _System.Instance.SetScenceCamera(true, true);
        NetWorld.OneType = 0;
        StopCoroutine("open_cam");

    }


    public void GetLoadUI(string name)
    {
    }

    /// <summary>
    /// StartShowUI runs synchronously during this call. Yielding the GameObject it returns makes
    /// Unity wait one frame before the coroutine ends.
    /// </summary>
    IEnumerator StartCreateUi(string _name)
    {
        yield return StartShowUI(_name);

        if (_name != battlerName)
        {
        }
    }

    /// <summary>
    /// The _name argument is not part of the path; it only decides the world-boss-info handling. If
    /// the prefab is missing, the method returns null before touching any window.
    /// </summary>
    GameObject StartShowUI(string _name)
    {
        GameObject LoadWindow = Resources.Load(LoadPath + UIName) as GameObject;

        if (LoadWindow == null)
        {
            return null;
        }
        //公共业务界面处理
        if (deledTran != null && _name != "WorldBoss.getWorldBossInfo")   // 保留好友面板用于处理造访返回
        {
            // Destroy is deferred to the end of the frame, so the previous window is still present
            // while the new one is built.
            Destroy(deledTran.gameObject);
        }

        //创建新UI
        GameObject tempGO = (GameObject)Instantiate(LoadWindow);

        tempGO.transform.parent = transform;
        tempGO.transform.name = LoadWindow.name;
        // Moves the new root onto the NGUI layer so the UI camera renders it. Only the root is
        // changed here; setlayer can also change direct children.
        tempGO.layer = (int)GameLayer.NGUI;

        tempGO.transform.localPosition = new Vector3(0, 0, 0);
        tempGO.transform.localScale = new Vector3(size.x, size.y, 1);


		//此处脚本设置
        if (deledTran != null && _name != "WorldBoss.getWorldBossInfo")   // 保留好友面板用于处理造访返回
        {
			Destroy(deledTran.gameObject);
        }

        
        // Caches the new window's component so its property getter skips FindChild. Windows
        // without a case, such as Friend, Visit_UI and Mail, are found lazily by name instead.
        switch (UIName)
        {
            case _mainUI:
                _mainInfo = tempGO.GetComponent<Main_Info>();
                // Clears NGUI's static current-checkbox reference when the main window opens.
                UICheckbox.current = null;
                break;
            case battlerName:
                battlerUI = tempGO.GetComponent<BattlerUI>();
                break;
            case _chatName:
                _chat = tempGO.GetComponent<ChatManager>();
                break;
            case _bagName:
                _bag = tempGO.GetComponent<BagManager>();
                break;
            case _djtName:
                _djt = tempGO.GetComponent<DJTManeger>();
                break;
            case _gdName:
                _gd = tempGO.GetComponent<GDManager>();
                break;
            case _sbfName:
                _sbf = tempGO.GetComponent<SBFManager>();
                break;
            case _duplicateName:
                _duplicate = tempGO.GetComponent<Duplicate>();
                break;
            case _rankingName:
                _ranking = tempGO.GetComponent<RankManager>();
                break;
            case _battleRewardName:
                _battleReward = tempGO.GetComponent<BattleRewardManager>();
                break;
            case _xunbaoName:
                _xunbao = tempGO.GetComponent<XBManager>();
                break;
            case _yzName:
                _yz = tempGO.GetComponent<YZManager>();
                break;
            case _taskName:
                _task = tempGO.GetComponent<TaskManager>();
                break;
            case _ActiveMissionName:
                _ActiveMission = tempGO.GetComponent<ActiveMissionManager>();
                break;
            case _AnnouncementName:
                _Announcement = tempGO.GetComponent<AnnouncementManager>();
                break;
            case _freshman_bookName:
                _freshman_book = tempGO.GetComponent<FreshManBookManager>();
                break;
            case _luckytreeName:
                _luckytree = tempGO.GetComponent<LuckyTreeManager>();
                break;
            case _freshman_instrustionName:
                _freshman_instrustion = tempGO.GetComponent<freshman_instrustion>();
                break;
            case _worldBossName:
                _worldBoss = tempGO.GetComponent<WorldBossManager>();
                break;
            case _activityName:
                _activity = tempGO.GetComponent<Activity_Manager>();
                break;
            case _ArmyBossName:
                _armyBoss = tempGO.GetComponent<ArmyBossInfo>();
                break;
            case _ArmyBossCallName:
                _armyBosscall = tempGO.GetComponent<ArmyBossCall>();
                break;
            case _worldBossTipName:
                _worldBossInfo = tempGO.GetComponent<WorldBossTip>();
                break;
            case _heroDungeonsName:
                _heroDungeons = tempGO.GetComponent<DupHeroManager>();
                break;
            case _SaoDangName:
                _SaoDang = tempGO.GetComponent<SaoDang>();
                break;
            case _Common_rankName:
                _Common_rank = tempGO.GetComponent<Common_rank>();
                break;
            case _ystName:
                _yst = tempGO.GetComponent<YSTManager>();
                break;
            default:
                break;
        }
		//是否退场界面记录
		if(_name=="WorldBoss.getWorldBossInfo"){
			bossInfoUI=tempGO.transform;
		}else{
			deleTran = tempGO.transform;
			deledTran = deleTran;
		}

        // Scene and building taps stay allowed for the main, visit and world boss windows. Every
        // other window turns both flags off.
        if (UIName==_mainUI || UIName==_visitName || UIName == _worldBossName)
        {
            isClickScreen = true;
            ScenceManager.isClickScenceBuilding = true;
        }
        else
        {
            isClickScreen = false;
            ScenceManager.isClickScenceBuilding = false;
        }

        LoadWindow = null;

        return tempGO;
    }
	
	public Transform bossInfoUI;
    public GameObject LoadUI_child;
	
    /// <summary>
    /// Resolves a command into a window name and opens it. For example, "Bag" is in SingleInterface
    /// and is used as is. "Dungeons.getDungeonsPage" reduces to "Dungeons" and maps to "Duplicate".
    /// "Friend.visitFriend" is in returnName, stays whole and maps to "Visit_UI".
    /// </summary>
    public IEnumerator GetCurLoadUI(string _name)
    {
        if (SingleInterface.Contains(_name))
        {
            UIName = _name;
        }
        else
        {
            // Unknown commands stop here without any change. A name with no dot reduces to an
            // empty string, which is never a key.
            if (!UIMessage.ContainsKey(GetUIName(_name)))
            {
                yield break;
            }

            UIName = UIMessage[GetUIName(_name)];
        }

        // Refuses to create a second copy of a window that is already open. UIName has already
        // been overwritten at this point even though nothing is created.
        if (onself.FindChild(UIName) != null)
        {
            yield break;
        }

        // Leaving a battle waits for the battle data to be cleared, then drops the pending jump
        // and the battle flag before the new window is built.
        if (BattlerUI.inbattle)
        {
            Debug.Log("in");
            yield return _System.battle.actionInfo.ClearAllBattleInfo();
            UISystemManager.uiManager.jump_ui = string.Empty;
            BattlerUI.inbattle = false;
        }

        // The world boss info overlay skips the resource release that every other switch performs.
        if (_name!="WorldBoss.getWorldBossInfo")
        {
            UpdateSystem.DestroyResource();
        }
        // SetCamera must finish before the window is created. It calls DeleteObJ, and after
        // creation deleTran points at the new window, so reversing the order would destroy the
        // window just opened.
        yield return StartCoroutine(SetCamera(_name));

        yield return StartCoroutine(StartCreateUi(_name));
    }

    /// <summary>
    /// Prepares cameras and clears old UI according to the command. Visiting a friend turns on the
    /// scene and battle cameras and re-initialises CameraMove. Battle commands switch to the battle
    /// camera only and destroy the shown role model and the boss overlay. Main and login data
    /// return to the scene camera.
    /// </summary>
    public IEnumerator SetCamera(string _name)
    {
        switch (_name)
        {
            case "Friend.visitFriend":
            case "Friend.getOptionInfo":
                yield return _System.Instance.SetScenceCamera(true, true);
                NetWorld.OneType = 1;
                yield return _System.Instance.SetBattleCamera(true);
                yield return DeleteObJ();
                DeleteLoadUI();
                Camera ca = _System.Instance.ScenceCamera;
                if (ca != null)
                {
                    // The scene camera must carry a CameraMove component, because the result of
                    // GetComponent is used directly.
                    ca.GetComponent<CameraMove>().StartCameraInit();
                }
                break;
            case "Friend.sendAddRequest":
            case "LuckyTree.getDropDownReward":
            case "LuckyTree.getLuckyTreeInfo":
            case "User.createUserRole":
            case "WorldBoss.pickupWorldBossDeadReward":
                // These commands only remove the current window; cameras and OneType are left as
                // they are.
                yield return DeleteObJ();
                break;
            case "Challenge.getFightReplay":
            case "LegionWar.getLegionWarFightingData":
            case "CampTeamWar.getCampTeamWarFightingData":
            case "HeroQuest.challenge":
            case "Dungeons.attackMaster":
            case "Dungeons.attackHeroDungeons":
            case "Palace.challengeConstellation":
            case "Challenge.challenge":
            case "Dungeons.attackStrongHold":
            case "Battle.getHeader":
            case "WorldBoss.challageWorldBoss":
            case "LegionBoss.challageLegionBoss":
            case "Battle.show":
                NetWorld.OneType = 1;
                yield return _System.Instance.SetBattleCamera(true);
                yield return _System.Instance.SetScenceCamera(false, false);
                _System.battle.showRole.DestroyShoeRoleMod();
                yield return DeleteObJ();
                if (bossInfoUI != null)
                {
                    Destroy(bossInfoUI.gameObject);
                    bossInfoUI = null;
                }
				break;
            case "User.mainData":
            case "User.loginData":
                yield return _System.Instance.SetScenceCamera(true, true);
                yield return _System.Instance.SetBattleCamera(false);
                NetWorld.OneType = 0;
                yield return DeleteObJ();
                DeleteLoadUI();
                break;
            // Opening the world boss info changes nothing here, so the window under it stays open
            // as the overlay's backdrop.
            case "WorldBoss.getWorldBossInfo":
                break;
            default:
                // Any other command removes the current window, hides the scene camera, destroys
                // the boss overlay through the null-guarded helper and drops the last loaded
                // child.
                yield return DeleteObJ();
                NetWorld.OneType = 1;
                yield return _System.Instance.SetScenceCamera(false, false);
                if (bossInfoUI != null)
                {
                    DestroyResources(bossInfoUI.gameObject);
                    bossInfoUI = null;
                }
                DeleteLoadUI();
                break;
        }
    }

    public void InstrRecordTransform()
    {
        StartCoroutine(InstrRecord());
    }

    /// <summary>
    /// Opens the dungeon window first, because GetJumpLoadUI needs duplicate.transform as its
    /// parent. It then requests the page, adds the "InnerCity" sub-panel under the window and asks
    /// for the stronghold data of Duplicate.ClickChengID. If Duplicate was already open,
    /// GetCurLoadUI returns early and the existing window is reused.
    /// </summary>
    IEnumerator InstrRecord()
    {
        yield return UISwitchLoading.StartLoading();
        yield return StartCoroutine(GetCurLoadUI(_duplicateName));

        _System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage");

        // GetJumpLoadUI works synchronously. Yielding its bool result just waits one frame.
        yield return GetJumpLoadUI(_duplicateName, duplicate.transform, "InnerCity");


        SFSObject o = new SFSObject();
        o.PutInt("mainid", Duplicate.ClickChengID);

        _System.netWorld.Sendqestion("Dungeons.getStrongHoldPage", o);//城 层数据

    }

    /// <summary>
    /// Runs the coroutine on the shared UISystemManager.uiManager instance rather than on this
    /// component.
    /// </summary>
    public void set_jump_dup(int id)
    {
        UIManager my = UISystemManager.uiManager;
        StartCoroutine(my.InstrRecord(id));
    }
    /// <summary>
    /// Same sequence as the parameterless version, except that the chosen city id is stored only
    /// after the sub-panel is loaded and just before the stronghold request that sends it.
    /// </summary>
    IEnumerator InstrRecord(int id)
    {
        yield return UISwitchLoading.StartLoading();
        yield return StartCoroutine(GetCurLoadUI(_duplicateName));

        _System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage");
        Debug.Log("in");
        yield return GetJumpLoadUI(_duplicateName, duplicate.transform, "InnerCity");


        Duplicate.ClickChengID = id;
        SFSObject o = new SFSObject();
        o.PutInt("mainid", Duplicate.ClickChengID);
        Debug.Log("asdf");
        _System.netWorld.Sendqestion("Dungeons.getStrongHoldPage", o);//城 层数据

    }

    private Dictionary<float, Transform> getwarm_list()
    {
        return warm_save_list;
    }

    public ArrayList tx_warming = new ArrayList();//
    /// <summary>
    /// A queue of texts waiting to be shown, held in two parallel arrays. Index i of warmming_txs
    /// pairs with index i of warmming_types, so both must keep the same length.
    /// </summary>
    private string[] warmming_txs = new string[0];
    private int[] warmming_types = new int[0];

    /// <summary>
    /// While a text is on screen, the new one is appended by copying both arrays into arrays one
    /// longer. For example, a queue ["a"] plus "b" becomes ["a","b"]. When nothing is showing,
    /// display starts at once with a 0.3 second gap.
    /// </summary>
    public void Load_Tx_Warming_auto(string tex, int type)
    {
        if (iswarmming)
        {
            int count = warmming_txs.Length + 1;
            string[] tex_temp = new string[count];
            int[] temp = new int[count];
            for (int i = 0; i < count - 1; i++)
            {
                tex_temp[i] = warmming_txs[i];
                temp[i] = warmming_types[i];
            }
            tex_temp[count - 1] = tex;
            temp[count - 1] = type;
            warmming_txs = tex_temp;
            warmming_types = temp;
        }
        else
        {
            StartCoroutine(warmming_Wait(tex, type, 0.3f));
        }
    }


    private bool iswarmming = false;
    private bool txs_using = false;
    private string temp_tex;

    /// <summary>
    /// Shows one text, waits, then hands the head of the queue to a new coroutine and shifts the
    /// arrays down by one. The new coroutine runs to its first wait inside StartCoroutine, so the
    /// head is shown before the shift. iswarmming stays true across the chain and only turns false
    /// when a wait ends with an empty queue.
    /// </summary>
    private IEnumerator warmming_Wait(string tex, int type, float wait_time)
    {
        iswarmming = true;
        Show_Warmming(tex, type);

        yield return new WaitForSeconds(wait_time);


        // For example, with the queue ["b","c"], "b" is shown next and the queue becomes ["c"].
        if (warmming_txs.Length > 0)
        {
            StartCoroutine(warmming_Wait(warmming_txs[0], warmming_types[0], wait_time));
            int count = warmming_txs.Length - 1;
            string[] tex_temp = new string[count];
            int[] temp = new int[count];
            for (int i = 1; i < warmming_txs.Length; i++)
            {
                tex_temp[i - 1] = warmming_txs[i];
                temp[i - 1] = warmming_types[i];
            }
            warmming_types = temp;
            warmming_txs = tex_temp;
        }
        else
        {
            iswarmming = false;
        }
    }

    /// <summary>
    /// Type 1 selects the first colour tag in Show_Warmming; callers that omit the type get it.
    /// </summary>
    public void Load_Tx_Warming(string tex, int type = 1)
    {
        Load_Tx_Warming_auto(tex, type);
    }

    private bool rewarming = false;

    public void Warm_Less_gold()
    {
        Load_Tx_Warming("元宝不足", 2);
    }

    /// <summary>
    /// Reads two parallel arrays of item keys and counts. Gold, assets, reputation and jianghun are
    /// skipped, and every other key is looked up in toolinfo for its display name. For example,
    /// keys ["gold","k"] with counts [100,2] queue one text: the name of tool k followed by "x2".
    /// gcount must be at least as long as good.
    /// </summary>
    public void Warm_get_item(ISFSObject reward)
    {
        string[] good = reward.GetUtfStringArray("goodsindex");
        int[] gcount = reward.GetIntArray("goodscount");
        for (int i = 0; i < good.Length; i++)
        {
            string name = good[i];
            if (name != "gold" && name != "assets" && name != "reputation" && name != "jianghun")
            {
                Tools h = (Tools)_System.dateBase.toolinfo[name];
                name = h.name;
                Load_Tx_Warming(name + "x" + gcount[i], 1);
            }
        }
    }

    /// <summary>
    /// Creates a tx_warm prefab copy and moves it into a "warm_object" holder, which is created
    /// once. The copy is then renamed to its text, so the next FindChild("tx_warm") finds the next
    /// new copy and not this one. A type other than 1 or 2 leaves the label's prefab text
    /// unchanged.
    /// </summary>
    public void Show_Warmming(string tex, int type)
    {
        load_gameobject(tx_warm);

        Transform g = base.transform.FindChild("warm_object");
        if (g == null)
        {
            GameObject tempGO = new GameObject();
            g = tempGO.transform;
            g.name = "warm_object";
            g.transform.parent = this.transform;
            g.localPosition = Vector3.zero;
            g.localScale = Vector3.one;
        }

        // The prefab must be named "tx_warm", because load_gameobject names the copy after it and
        // this lookup depends on that name.
        Transform g_temp = UISystemManager.uiManager.transform.FindChild("tx_warm");
        g_temp.parent = g;
        UILabel tx = g_temp.GetComponent<tx_warm_manager>().tx;
        if (type == 1)
        {
            tx.text = "[00CC00]" + tex;
        }
        else if (type == 2)
        {
            tx.text = "[ff2222]" + tex;
        }
        g_temp.name = tex;
    }

    public void re_warm()
    {
        if (!rewarming)
        {
            StartCoroutine(rewarm());
        }
    }

    /// <summary>
    /// Reactivates each child of the holder in turn, 0.2 seconds apart. childcount is read once
    /// before the loop, so children added during the run are not reached. SetActiveRecursively
    /// activates each child together with its descendants.
    /// </summary>
    IEnumerator rewarm()
    {

        Transform warm_g = base.transform.FindChild("warm_object");
        if (warm_g == null)
        {
            yield break;
        }

        int childcount = warm_g.childCount;

        if (childcount > 0)
        {
            for (int i = 0; i < childcount; i++)
            {
                yield return new WaitForSeconds(0.2f);
                if (warm_g.GetChild(i) != null)
                {
                    warm_g.GetChild(i).gameObject.SetActiveRecursively(true);
                }
            }
        }
    }

    //好友向聊天界面发送命令
    public void Friend_to_Chat(sender sinfo, Transform tran)
    {
        if (tran != null)
        {
            DestroyResources(tran.gameObject);
        }
        name_link link = new name_link();
        link.sender_info = sinfo;
        DeleteObJ();
        GetLoadUI(transform, _chatName);
        // The getter finds the new child named "_Chat" because GetLoadUI has just placed it under
        // this object.
        ChatManager chat = UISystemManager.uiManager.chatUI;
        deleTran = chat.transform;

        chat.setinfo(link);

        _System.chatDate.private_new_num = 0;
        chat.Set_chattype(Chat_Type.Private, chat.transform, "private");
        Debug.Log("in");
        UISystemManager.uiManager.chatUI.delete_new_chat(Chat_Type.Private);

        chat.change_sendType();
        Debug.Log("in");
    }

    /// <summary>
    /// Forwards the jump to the JumpManager set in the inspector.
    /// </summary>
    public void jump_to_ui(jump_type type, jump_from from = jump_from.None)
    {
        jump_manager.Set_JumpUI(type, from);
    }

    [SerializeField]
    private JumpManager jump_manager;

    /// <summary>
    /// Opens a window by its plain name and then one of its sub-panels, without going through
    /// SetCamera, so cameras stay as they were. The final call loads LoadPath + _name + "/" +
    /// sub_name; "Ground" with "General_UI", for example, loads LoadPath + "Ground/General_UI"
    /// after selecting tab 1.
    /// </summary>
    public IEnumerator JumpToUI(string _name, string sub_name)
    {
        yield return UISwitchLoading.StartLoading();
        UISystemManager.uiManager.DeleteObJ();
        UISystemManager.uiManager.GetLoadUI(transform, _name);
        UISystemManager.uiManager.deleTran = transform.FindChild(_name);
        switch (_name)
        {
            case _gdName:
                // Sub-panel names choose the palace tab: "BuZhen_UI" gives 2, "General_UI" gives
                // 1, and any other name gives 0.
                int gd_tap_type = 0;
                switch (sub_name)
                {
                    case "BuZhen_UI":
                        gd_tap_type = 2;
                        break;
                    case "General_UI":
                        gd_tap_type = 1;
                        break;
                }
                if (UISystemManager.uiManager.gdUI.gameObject.GetComponent<TabManager_h>())
                {
                    UISystemManager.uiManager.gdUI.gameObject.GetComponent<TabManager_h>().set_first(gd_tap_type);
                }
                else
                {
                    Debug.LogError("找不到标签");
                }
                gdUI.DeleteObject();
                break;
            case _ystName:
                if (sub_name == "XQ_UI")
                {
                    if (UISystemManager.uiManager.ystUI.gameObject.GetComponent<TabManager_h>())
                    {
                        UISystemManager.uiManager.ystUI.Click_XQ();
                        // For "XQ_UI" the jade window switches its own tab and the method returns,
                        // so no sub-panel is loaded.
                        yield break;
                    }
                    else
                    {
                        Debug.LogError("找不到标签");
                    }
                }
                break;
            case _yzName:
                if (sub_name == "EasyEarn_UI")
                {
                    UISystemManager.uiManager.yzUI.gameObject.GetComponent<TabManager_h>().set_first(2);
                }
                break;
            default:
                break;
        }
        UISystemManager.uiManager.GetLoadUI(_name, transform.FindChild(_name), sub_name);
    }

    /// <summary>
    /// Builds the path from a folder and a name under LoadPath. It returns null either when the
    /// name already exists under parent or when the prefab is missing. Unlike the (Transform,
    /// string) overload, it does not touch LoadUI_child, the click flag or the guide.
    /// </summary>
    public Transform GetLoadUI(string _path, Transform parent, string _name, bool closeLoading = false)
    {
        if (parent.FindChild(_name) != null) return null;     // 不允许重复创建
        GameObject LoadWindow = Resources.Load(LoadPath + _path + "/" + _name) as GameObject;

        if (LoadWindow == null)
        {
            return null;
        }
        // 实例化一个新的UI
        GameObject tempGO = (GameObject)Instantiate(LoadWindow.transform.gameObject);
        tempGO.transform.parent = parent;
        tempGO.layer = (int)GameLayer.NGUI;
        tempGO.transform.localScale = LoadWindow.transform.localScale;
        tempGO.transform.localPosition = LoadWindow.transform.localPosition;
        tempGO.transform.name = _name;

        LoadWindow = null;
        if (closeLoading)
        {
            UISwitchLoading.StopLoading();
        }
        return tempGO.transform;
    }
    /// <summary>
    /// World countdowns are started as independent coroutines, so repeated calls run side by side.
    /// The legion countdown lives in a field and is restarted by name, which keeps a single chain
    /// running.
    /// </summary>
    public void auto_boss(bool open, int times, string name)
    {
        if (open)
        {
            if (name == "world")
            {
                StartCoroutine(autoboss(times, name));
            }
            else if (name == "legion")
            {
                legion_boss_time = times;
                StopCoroutine("auto_legion_boss");
                StartCoroutine("auto_legion_boss");
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Counts down once per second and sends the auto-challenge when the count reaches 0. Trace
    /// with time 3: the counts 3, 2 and 1 each wait, 0 sends and waits, and -1 ends the chain, so
    /// the request goes out after 3 seconds. A lock turned off ends the chain at the next tick.
    /// </summary>
    private IEnumerator autoboss(int time, string name)
    {
        if (time < 0 || stop_autoboss(name))
        {
            yield break;
        }
        if (time == 0)
        {
            if (name == "world")
            {
                _System.netWorld.SendQuestionScenceInfo("WorldBoss.autoChallageWorldBoss");
            }
            else if (name == "legion")
            {
                _System.netWorld.SendQuestionScenceInfo("LegionBoss.autoChallageLegionBoss");
                legiondboss_lock = false;
            }
        }

        yield return new WaitForSeconds(1);
        time--;
        StartCoroutine(autoboss(time, name));
    }
    public int legion_boss_time = 0;
    /// <summary>
    /// Does the same as autoboss for the legion, but keeps its count in legion_boss_time. It needs
    /// legiondboss_lock to be true, and it clears that lock after sending, so the chain ends at the
    /// next tick.
    /// </summary>
    private IEnumerator auto_legion_boss()
    {
        if (legion_boss_time < 0 || !legiondboss_lock)
        {
            yield break;
        }
        if (legion_boss_time == 0)
        {
                _System.netWorld.SendQuestionScenceInfo("LegionBoss.autoChallageLegionBoss");
                legiondboss_lock = false;
        }

        yield return new WaitForSeconds(1);
        legion_boss_time--;
        // StopCoroutine by name works only because the chain is started with a string. It removes
        // any other running copy before the next one starts.
        StopCoroutine("auto_legion_boss");
        StartCoroutine("auto_legion_boss");
    }
    /// <summary>
    /// Returns true when the lock for the named boss is off. Names other than "world" and "legion"
    /// never stop.
    /// </summary>
    private bool stop_autoboss(string name)
    {
        if ((!worldboss_lock && name == "world") || (!legiondboss_lock && name == "legion"))
        {
            return true;
        }
        return false;
    }
    private int world_boss_time = 0;
    public ShowTip ShowTipManager;

    public UnityEngine.GameObject m_uiSwitchLoading;

    /// <summary>
    /// Uses the full Resources path without LoadPath. An empty or null name falls back to the
    /// prefab's name, so the uniqueness check and the created name only agree when name was given.
    /// </summary>
    public static Transform CreateAssestUnique(string _path, string name, UnityEngine.Transform parent)
    {
        if (parent.FindChild(name) != null)
        {
            return null;     // 不允许重复创建
        }
        UnityEngine.GameObject LoadWindow = UnityEngine.Resources.Load(_path) as UnityEngine.GameObject;
        if (LoadWindow == null)
        {
            Debug.LogError("LoadUI is null--" + _path);
            return null;
        }

        // 实例化一个新的UI
        UnityEngine.GameObject tempGO = (UnityEngine.GameObject)Instantiate(LoadWindow.transform.gameObject); 
        tempGO.layer = (int)GameLayer.NGUI;
        if (name == null || name == string.Empty)
        {
            name = LoadWindow.name;
        }
        tempGO.transform.name = name;
		tempGO.transform.parent = parent;
        tempGO.transform.localScale = LoadWindow.transform.localScale;
        tempGO.transform.localPosition = LoadWindow.transform.localPosition;

        return tempGO.transform;
    }


    /// <summary>
    /// Works like the string-path GetLoadUI overload but returns whether a window was created and
    /// logs the path. It returns false for a duplicate or a missing prefab.
    /// </summary>
    public bool GetJumpLoadUI(string _path, Transform parent, string _name)
    {
        Debug.Log("in");
        if (parent.FindChild(_name) != null)
        {
            Debug.Log("have");
            return false;     // 不允许重复创建

        }
        GameObject LoadWindow = Resources.Load(LoadPath + _path + "/" + _name) as GameObject;

        if (LoadWindow == null)
        {
            Debug.LogError("LoadUI is null--" + LoadPath + _path + "/" + _name);
            return false;
        }
        Debug.Log(LoadPath + _path + "/" + _name);
        // 实例化一个新的UI
        GameObject tempGO = (GameObject)Instantiate(LoadWindow.transform.gameObject);
        tempGO.transform.parent = parent;
        tempGO.layer = (int)GameLayer.NGUI;
        tempGO.transform.localScale = LoadWindow.transform.localScale;
        tempGO.transform.localPosition = LoadWindow.transform.localPosition;
        tempGO.transform.name = _name;

        LoadWindow = null;
        return true;

    }

    /// <summary>
    /// Changes the layer of the object and of its direct children only; grandchildren keep their
    /// own layer.
    /// </summary>
    public void setlayer(Transform _tran, GameLayer layer)
    {
        _tran.gameObject.layer = (int)layer;

        int _num = _tran.GetChildCount();

        if (_num == 0)
            return;

        for (int i = 0; i < _num; i++)
        {
            if (_tran.GetChild(i).gameObject.layer != (int)layer)
            {
                _tran.GetChild(i).gameObject.layer = (int)layer;
            }
        }

        return;
    }

    /// <summary>
    /// Toggles UI components down the whole hierarchy. Recursion passes set_own false because the
    /// loop has already set each child, so every node is set once. For A with child B and
    /// grandchild C, A is set first, then B in A's loop and C in B's loop.
    /// </summary>
    public void set_enable(Transform _tran, bool type = false, bool set_own = true)
    {
        if (_tran == null)
        {
            return;
        }

        int _num = _tran.GetChildCount();
        if (set_own)
        {
            Set_objectEnable(_tran, type);
        }

        if (_num == 0)
        {
            return;
        }
        for (int i = 0; i < _num; i++)
        {
            Transform obj = _tran.GetChild(i);
            Set_objectEnable(obj, type);
            set_enable(obj, type, false);
        }
        return;
    }

    /// <summary>
    /// Switches only the listed NGUI widgets, panels and box colliders. The GameObject stays active
    /// and other components are untouched.
    /// </summary>
    private void Set_objectEnable(Transform tran, bool type)
    {
        if (tran.GetComponent<UIPanel>())
        {
            tran.GetComponent<UIPanel>().enabled = type;
        }
        if (tran.GetComponent<UILabel>())
        {
            tran.GetComponent<UILabel>().enabled = type;
        }
        if (tran.GetComponent<UISprite>())
        {
            tran.GetComponent<UISprite>().enabled = type;
        }
        if (tran.GetComponent<UISlicedSprite>())
        {
            tran.GetComponent<UISlicedSprite>().enabled = type;
        }
        if (tran.GetComponent<BoxCollider>())
        {
            tran.GetComponent<BoxCollider>().enabled = type;
        }
        if (tran.GetComponent<UITexture>())
        {
            tran.GetComponent<UITexture>().enabled = type;
        }

    }

    /// <summary>
    /// Loads LoadPath + _name under the given parent and records it in LoadUI_child, which
    /// DeleteLoadUI later destroys. Creation also blocks scene taps and hides the weak guide when
    /// that guide is on.
    /// </summary>
    public bool GetLoadUI(Transform parent, string _name, bool closeLoading = false)
    {
        if (parent.FindChild(_name) != null)
        {
            return false;     // 不允许重复创建
        }
        // The main window comes from the inspector path main_ui and is parented under this object
        // whatever parent was passed. The method then returns false even though the window was
        // created.
        if (_name == _mainUI)
        {
            GameObject LoadWindow_one = Resources.Load(main_ui) as GameObject;
            load_gameobject(LoadWindow_one);
            return false;
        }

        GameObject LoadWindow = Resources.Load(LoadPath + _name) as GameObject;

        if (LoadWindow == null)
        {
            Debug.LogError("LoadUI is null--" + LoadPath + "/" + _name);
            return false;
        }

        LoadUI_child = (GameObject)Instantiate(LoadWindow.transform.gameObject);
        LoadUI_child.transform.name = _name;
        LoadUI_child.transform.parent = parent;
        LoadUI_child.transform.localScale = LoadWindow.transform.localScale;
        LoadUI_child.transform.localPosition = LoadWindow.transform.localPosition;

        isClickScreen = false;
        
        LoadWindow = null;
        if (closeLoading)
        {
            UISwitchLoading.StopLoading();
        }
        if (WeakGuide.isWeakGuide)
        {
            WeakGuide.SetGuideObjShow(false);
        }

        return true;

    }

    //广播提示:组建提示字段
    public void GetLoadWondows(string name)
    {
        GameObject LoadWindow = Resources.Load(LoadPath + name) as GameObject;
        GameObject tempGO =
        UnityEngine.Object.Instantiate(LoadWindow) as GameObject;
        tempGO.name = LoadWindow.name;
        tempGO.transform.parent = transform;
        tempGO.transform.localPosition = LoadWindow.transform.localPosition;
        tempGO.transform.localScale = LoadWindow.transform.localScale;

        name = GetName(name);

        LoadWindow = null;
    }
    /// <summary>
    /// Parents under the given transform and forces a unit scale instead of the prefab's scale.
    /// </summary>
    public void GetLoadWondows(string name, Transform tran)
    {
        GameObject LoadWindow = Resources.Load(LoadPath + name) as GameObject;
        GameObject tempGO =
        UnityEngine.Object.Instantiate(LoadWindow) as GameObject;
        tempGO.name = LoadWindow.name;
        tempGO.transform.parent = tran;
        tempGO.transform.localPosition = LoadWindow.transform.localPosition;
        tempGO.transform.localScale = Vector3.one;
        name = GetName(name);

        LoadWindow = null;
    }

    /// <summary>
    /// Same placement as GetLoadWondows with a unit scale, but hands back the created transform.
    /// </summary>
    public Transform GetLoadinstruction(string name)
    {
        GameObject LoadWindow = Resources.Load(LoadPath + name) as GameObject;
        GameObject tempGO =
        UnityEngine.Object.Instantiate(LoadWindow) as GameObject;
        tempGO.name = LoadWindow.name;
        tempGO.transform.parent = transform;
        tempGO.transform.localPosition = LoadWindow.transform.localPosition;
        tempGO.transform.localScale = Vector3.one;
        name = GetName(name);

        LoadWindow = null;

        return tempGO.transform;
    }

    /// <summary>
    /// The MessageBox prefab must have a child named "Label" with a UILabel, which receives the
    /// text.
    /// </summary>
    public void MessageBox(Transform parent, string text)
    {
        var messsageBoxPrefab = UnityEngine.Resources.Load("UI/Common/MessageBox") as UnityEngine.GameObject;
        var go = (GameObject)Instantiate(messsageBoxPrefab.transform.gameObject);
        go.name = messsageBoxPrefab.name;
        go.transform.parent = parent;
        go.layer = (int)GameLayer.NGUI;
        go.transform.localScale = messsageBoxPrefab.transform.localScale;
        go.transform.localPosition = messsageBoxPrefab.transform.localPosition;

        var messageBox = go.transform.FindChild("Label");
        messageBox.GetComponent<UILabel>().text = text;


        messsageBoxPrefab = null;
    }
    /// <summary>
    /// Also registers a confirm callback name with the box's MessageBox component, together with
    /// the parent it belongs to.
    /// </summary>
    public void MessageBox(Transform parent, string text, string callback)
    {
        var messsageBoxPrefab = UnityEngine.Resources.Load("UI/Common/MessageBox") as UnityEngine.GameObject;
        var go = (GameObject)Instantiate(messsageBoxPrefab.transform.gameObject);
        go.name = messsageBoxPrefab.name;
        go.transform.parent = parent;
        go.layer = (int)GameLayer.NGUI;
        go.transform.localScale = messsageBoxPrefab.transform.localScale;
        go.transform.localPosition = messsageBoxPrefab.transform.localPosition;

        var messageBox = go.transform.FindChild("Label");

        messageBox.GetComponent<UILabel>().text = text;
        go.transform.GetComponent<MessageBox>().SetConfirmEventHandler(parent, callback);
        messsageBoxPrefab = null;
    }

    /// <summary>
    /// Static, so it can be called without a manager instance. Both the confirm and the cancel
    /// callback names are registered on the box.
    /// </summary>
    public static void ConfirmMessageBox(Transform parent, string text, string confirmCallback, string cancelCallback)
    {
        var messsageBoxPrefab = UnityEngine.Resources.Load("UI/Common/ConfirmMessageBox") as UnityEngine.GameObject;
        var go = (GameObject)Instantiate(messsageBoxPrefab.transform.gameObject);
        go.name = messsageBoxPrefab.name;
        go.transform.parent = parent;
        go.layer = (int)GameLayer.NGUI;
        go.transform.localScale = messsageBoxPrefab.transform.localScale;
        go.transform.localPosition = messsageBoxPrefab.transform.localPosition;

        var messageBox = go.transform.FindChild("Label");
        messageBox.GetComponent<UILabel>().text = text;

        go.transform.GetComponent<MessageBox>().SetConfirmEventHandler(parent, confirmCallback);
        go.transform.GetComponent<MessageBox>().SetCancelEventHandler(parent, cancelCallback);

        messsageBoxPrefab = null;
    }

    /// <summary>
    /// Resets the "do not ask" flag saveName to 0 when no expiry is stored under saveName +
    /// "_Time", or when the stored time has passed. DateTime.Now is already local, so ToLocalTime
    /// leaves it unchanged. A stored text that DateTime.Parse cannot read throws.
    /// </summary>
    void RefreshGoldUseTipTime(string saveName)
    {
        var timestr = UnityEngine.PlayerPrefs.GetString(saveName + "_Time");
        if (timestr != string.Empty)
        {
            var time = DateTime.Parse(timestr);
            var localtime = DateTime.Now.ToLocalTime();
            if (localtime.CompareTo(time) > 0)
            {
                UnityEngine.PlayerPrefs.SetInt(saveName, 0);
            }
        }
        else
        {
            UnityEngine.PlayerPrefs.SetInt(saveName, 0);
        }
    }

    //yuanbao xian shi xiao xi gong ge liao shi
    public Transform GoldUseMessageBox(Transform parent, string saveName, int gold, string yesHandler)
    {
        RefreshGoldUseTipTime(saveName);

        var p = UnityEngine.PlayerPrefs.GetInt(saveName);
        if (0 == p)
        {
            var messsageBoxPrefab = UnityEngine.Resources.Load("UI/Common/GoldUseTips") as UnityEngine.GameObject;
            var go = (GameObject)Instantiate(messsageBoxPrefab.transform.gameObject);
            go.name = messsageBoxPrefab.name;
            go.transform.parent = parent;
            go.layer = (int)GameLayer.NGUI;
            go.transform.localScale = messsageBoxPrefab.transform.localScale;
            go.transform.localPosition = messsageBoxPrefab.transform.localPosition;

            var messageBox = go.transform.FindChild("Gold");
            messageBox.GetComponent<UILabel>().text = "" + gold;

            go.transform.GetComponent<GoldUseTips>().saveName = saveName;
            go.transform.GetComponent<GoldUseTips>().yesEventHandler = yesHandler;


            messsageBoxPrefab = null;
            return go.transform;
        }
        else
        {
            parent.SendMessage(yesHandler);
        }
        return null;
    }

    /// <summary>
    /// Shows caller text instead of the gold amount: the label moves to a fixed spot, and "Label1"
    /// and "Gold" are blanked. Scene taps are blocked only when the box is actually shown.
    /// </summary>
    public Transform GoldUseMessageBox(Transform parent, string saveName, int gold, string yesHandler, string text)
    {
        RefreshGoldUseTipTime(saveName);

        var p = UnityEngine.PlayerPrefs.GetInt(saveName);
        if (0 == p)
        {
            isClickScreen = false;
            var messsageBoxPrefab = UnityEngine.Resources.Load("UI/Common/GoldUseTips") as UnityEngine.GameObject;
            var go = (GameObject)Instantiate(messsageBoxPrefab.transform.gameObject);
            go.name = messsageBoxPrefab.name;
            go.transform.parent = parent;
            go.layer = (int)GameLayer.NGUI;
            go.transform.localScale = messsageBoxPrefab.transform.localScale;
            go.transform.localPosition = messsageBoxPrefab.transform.localPosition;

            var Label = go.transform.FindChild("Label");
            var messageshow = Label.GetComponent<UILabel>();
            (Label.transform).localPosition = new Vector3(3f, 61.5f, 0f);
            messageshow.text = text;
            go.transform.FindChild("Label1").GetComponent<UILabel>().text = "";
            var messageBox = go.transform.FindChild("Gold");
            messageBox.GetComponent<UILabel>().text = "";

            go.transform.GetComponent<GoldUseTips>().saveName = saveName;
            go.transform.GetComponent<GoldUseTips>().yesEventHandler = yesHandler;


            messsageBoxPrefab = null;
            return go.transform;
        }
        else
        {
            parent.SendMessage(yesHandler);
        }
        return null;
    }
    /// <summary>
    /// Prefixes every key with the role name, so the suppression is kept per character. The expiry
    /// check is inlined here. Label2 gets tx1, the gold in a colour tag closed by "[-]", then tx2;
    /// for example "Spend ", 50, " more" gives "Spend [ff2222]50[-] more". scale sets x and y.
    /// </summary>
    public Transform GoldUseMessageBox(Transform parent, string saveName, int gold, string yesHandler, string tx1, string tx2,int scale)
    {
        var p_name = _System.gamedate.GetMainDate().userRoleName;
        var timestr = UnityEngine.PlayerPrefs.GetString(p_name + saveName + "_Time");
        if (timestr != string.Empty)
        {
            var time = DateTime.Parse(timestr);
            var localtime = DateTime.Now.ToLocalTime();
            if (localtime.CompareTo(time) > 0)
            {
                UnityEngine.PlayerPrefs.SetInt(p_name + saveName, 0);
            }
        }
        else
        {
            UnityEngine.PlayerPrefs.SetInt(p_name + saveName, 0);
        }

        var p = UnityEngine.PlayerPrefs.GetInt(p_name + saveName);
        if (0 == p)
        {
            var messsageBoxPrefab = UnityEngine.Resources.Load("UI/Common/GoldUseTips") as UnityEngine.GameObject;
            var go = (GameObject)Instantiate(messsageBoxPrefab.transform.gameObject);
            go.name = messsageBoxPrefab.name;
            go.transform.parent = parent;
            go.layer = (int)GameLayer.NGUI;
            go.transform.localScale = messsageBoxPrefab.transform.localScale;
            go.transform.localPosition = messsageBoxPrefab.transform.localPosition;

            go.transform.FindChild("Gold").GetComponent<UILabel>().text = "";
            go.transform.FindChild("Label").GetComponent<UILabel>().text = "";
            go.transform.FindChild("Label1").GetComponent<UILabel>().text = "";
            var messageBox = go.transform.FindChild("Label2");
            messageBox.GetComponent<UILabel>().text = tx1 + "[ff2222]" + gold + "[-]" + tx2;
            (messageBox.transform).localScale = new Vector3(scale, scale, 1);
            // GoldUseTips gets the prefixed key, the same one read above, so both sides use the
            // per-role flag.
            go.transform.GetComponent<GoldUseTips>().saveName = p_name + saveName;
            go.transform.GetComponent<GoldUseTips>().yesEventHandler = yesHandler;


            messsageBoxPrefab = null;
            return go.transform;
        }
        else
        {
            parent.SendMessage(yesHandler);
        }
        return null;
    }
	
	/// <summary>
	/// Opened under the manager with the prefab's name. Nothing happens when a child of that name
	/// already exists.
	/// </summary>
	public static void OpenFirstPayTips(){
		 CreateAssestUnique("UI/Common/FirstPay", string.Empty, UISystemManager.uiManager.transform);
	}
    // 军团战入口
    public void OpenArmywar()
    {
        
         // Requests the legion war state, clears battle info and blocks scene taps.
         _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState", true);
        _System.battle.actionInfo.ClearAllBattleInfo();
       isClickScreen = false;
    }
    //options
    public OptionBoxCommon.SaveData OptionBoxSaveData;
    /// <summary>
    /// Keeps the option parameters on the manager, overwritten by each call, and then asks the
    /// server for the option info of that user and role.
    /// </summary>
    public void OptionBox(Transform parent, string name, int userId, int roleId, bool enableVisit)
    {
        OptionBoxSaveData = new OptionBoxCommon.SaveData();
        OptionBoxSaveData.parent = parent;
        OptionBoxSaveData.name = name;
        OptionBoxSaveData.userId = userId;
        OptionBoxSaveData.roleId = roleId;
        OptionBoxSaveData.enableVisit = enableVisit;
        var o = new SFSObject();
        o.PutInt("userId", userId);
        o.PutInt("roleId", roleId);
        _System.netWorld.Sendqestion("Friend.getOptionInfo", o);
    }

    //生成名称
    private string GetName(string _name)
    {
        int num = _name.IndexOf("/");

        if (num == -1)
            return null;

        _name = _name.Substring(num + 1, _name.Length - num - 1);

        return _name;
    }

    /// <summary>
    /// Nulls the cached component that matches deleTran's name, so the lazy getters search again
    /// instead of returning a component whose object Destroy only removes at the end of the frame.
    /// Closing the battle window also clears the battle reward cache.
    /// </summary>
    private void DeleteLastUI()
    {
        if (deleTran == null)
            return;

        switch (deleTran.name)
        {
            case _mainUI:
                _mainInfo = null;
                break;
            case battlerName:
                battlerUI = null;
                _battleReward = null;
                break;
            case _chatName:
                _chat = null;
                break;
            case _bagName:
                _bag = null;
                break;
            case _djtName:
                _djt = null;
                break;
            case _gdName:
                _gd = null;
                break;
            case _sbfName:
                _sbf = null;
                break;
            case _duplicateName:
                _duplicate = null;
                break;
            case _rankingName:
                _ranking = null;
                break;
            case _battleRewardName:
                _battleReward = null;
                break;
            case _xunbaoName:
                _xunbao = null;
                break;
            case _yzName:
                _yz = null;
                break;
            case _taskName:
                _task = null;
                break;
            case _ActiveMissionName:
                _ActiveMission = null;
                break;
             case _AnnouncementName:
                _Announcement = null;
                break;
              case _freshman_bookName:
                _freshman_book = null;
                break;
            case _friendName:
                _friend = null;
                break;
            case _visitName:
                _visit = null;
                break;
            case _visitCompareName:
                _visitCompare = null;
                break;
            case _luckytreeName:
                _luckytree = null;
                break;
            case _freshman_instrustionName:
                _freshman_instrustion = null;
                break;
            case _ArmyBossCallName:
                _armyBosscall = null;
                break;
            case _ArmyBossName:
                _armyBoss = null;
                break;
            case _heroDungeonsName:
                _heroDungeons = null;
                break;
            case _armyWarName:
                _armyWar = null;
                break;
            case _activityName:
                _activity = null;
                break;
            case _worldBossName:
                _worldBoss = null;
                break;
            case _worldBossTipName:
                _worldBossInfo = null;
                break;
            case _SaoDangName:
                _SaoDang = null;
                break;
            case _comBatName:
                _comBat = null;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns false when no window is recorded. deleTran is not cleared, but Unity's null
    /// comparison treats it as null once destruction completes, so a call in a later frame returns
    /// false.
    /// </summary>
    public bool DeleteObJ()
    {
        if (deleTran == null)
            return false;

        DeleteLastUI();

        Destroy(deleTran.gameObject);
        return true;
    }
	
	 /// <summary>
	 /// During the new-player flow the loaded child is kept, unless it is the "Loading_atk" object;
	 /// outside that flow it is always destroyed.
	 /// </summary>
	 public void DeleteLoadUI()
    {
        if (LoadUI_child == null)
        {
            return;
        }
        if (!GameDate.isNewPlay || LoadUI_child.name == "Loading_atk")
        {
            Destroy(LoadUI_child);
        }
    }

    /// <summary>
    /// Returns the live table itself, so changes made by callers affect every later lookup.
    /// </summary>
    public Dictionary<string, string> GetUIMessage()
    {
        return UIMessage;
    }

    public void NoviceProcessEnd()
    {
        _System.netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeInfo", true);
        return;
    }

    /// <summary>
    /// StartLoading is called without waiting for it, unlike in InstrRecord, and window resolution
    /// begins in the same frame.
    /// </summary>
    public void CreateUIName(string _name)
    {
        UISwitchLoading.StartLoading();
        StartCoroutine(GetCurLoadUI(_name));
    }

    #region
    /// <summary>
    /// Maps module prefixes or full command names to window names. Values with a slash, such as
    /// "Activity/Rank_activity_UI", are subfolders under LoadPath.
    /// </summary>
    private Dictionary<string, string> UIMessage = new Dictionary<string, string>();
    private List<string> SingleInterface = new List<string>();
    private List<string> returnName = new List<string>();
    private static Dictionary<string, int> vh;
    private static Dictionary<string, int> vi;
    private static Dictionary<string, int> vj;
    private static Dictionary<string, int> vk;
    private static Dictionary<string, int> vl;
    private Dictionary<string, bool> newiconshow = new Dictionary<string, bool>();

    /// <summary>
    /// Keys must be unique because Dictionary.Add throws on a repeat; "hero" and "Hero" count as
    /// different keys. A full-command key is reached only when returnName keeps that command whole.
    /// "Battle.show" is not in returnName, for example, so it reduces to "Battle", which maps to
    /// the same window.
    /// </summary>
    private void SetUIMessage()
    {
        UIMessage.Add("User", _mainUI);
        UIMessage.Add("Legion", _armyName);
        UIMessage.Add("Dungeons", _duplicateName);
        UIMessage.Add("XunBao", _xunbaoName);
        UIMessage.Add("Challenge", _rankingName);
        UIMessage.Add("Palace", _gdName);
        UIMessage.Add("hero", _djtName);
        UIMessage.Add("Hero", _djtName);
        UIMessage.Add("Blacksmith", _sbfName);
        UIMessage.Add("Jade", _ystName);
        UIMessage.Add("Battle", battlerName);
        UIMessage.Add("Relay", _yzName);
        UIMessage.Add("Challenge.challenge", battlerName);
        UIMessage.Add("Task.getTaskList", _taskName);
        UIMessage.Add("Task.getDailyTaskList","_DayTask");
        UIMessage.Add("Dungeons.attackStrongHold", battlerName);
        UIMessage.Add("Tool", _bagName);
        UIMessage.Add(_friendName, _friendName);
        UIMessage.Add("Friend.visitFriend", _visitName);
        UIMessage.Add("Friend.compareHero", _visitCompareName);
        UIMessage.Add("Email", _mailName);
        UIMessage.Add("LuckyTree", _luckytreeName);
        UIMessage.Add("LegionWar", _armyWarName);
        UIMessage.Add("LegionWar.getLegionWarFightingData", battlerName);
        UIMessage.Add("CampTeamWar.getCampTeamWarFightingData", battlerName);
        UIMessage.Add("HeroQuest.challenge", battlerName);
        UIMessage.Add("Challenge.getFightReplay", battlerName);
        UIMessage.Add("WorldBoss.getWorldBossInfo", _worldBossName);
        UIMessage.Add("WorldBoss.challageWorldBoss", battlerName);
        UIMessage.Add("Dungeons.attackMaster", battlerName);
        UIMessage.Add("Dungeons.attackHeroDungeons", battlerName);
        UIMessage.Add("Activities", _activityName);
        UIMessage.Add("LegionBoss", _ArmyBossName);
        UIMessage.Add("Battle.show", battlerName);
        UIMessage.Add("LegionBoss.challageLegionBoss", battlerName);
        UIMessage.Add("LegionBoss.callLegionBossInfo", _ArmyBossCallName);
        UIMessage.Add("Challenge.challengeActRule", "Activity/Rank_activity_UI");
        UIMessage.Add("WorldBoss.getWorldBossActivityIntro", _worldBossTipName);
        UIMessage.Add("WorldBoss.getWorldBossState", _worldBossTipName);
        UIMessage.Add("Dungeons.getHeroDungeonsPage", _heroDungeonsName);
        UIMessage.Add("Dungeons.attackHeroDungeonsBatch",_heroDungeonsName);
        UIMessage.Add("Dungeons.getStrongHoldClearPage", _SaoDangName);
        UIMessage.Add("Ranking.getRanking", _Common_rankName);
        UIMessage.Add("User.getUserVipPrivilegeInfo", "Vip");
        UIMessage.Add("VipShop.getShopItems", "VipShop_UI");
        UIMessage.Add("Task.getActiviteTaskList", _ActiveMissionName);
        UIMessage.Add("Palace.challengeConstellation", battlerName);
        UIMessage.Add("Activities.getDungeonRewardActivityIntro", "Activity/MoneyGo_UI");
    }
    /// <summary>
    /// Names in this list are used directly as window names, with no reduction or table lookup.
    /// </summary>
    private void SetSingleInterface()
    {
        SingleInterface.Add(_bagName);
        SingleInterface.Add(_mailName);
        SingleInterface.Add(_duplicateName);
        SingleInterface.Add(_worldBossTipName);
        SingleInterface.Add("Activity/Rank_activity_UI");
        SingleInterface.Add("Activity/MoneyGo_UI");
        SingleInterface.Add("Story");
        SingleInterface.Add(_yzName);
    }
    /// <summary>
    /// Commands in this list are kept whole by GetUIName instead of being cut at the dot.
    /// List.Contains is unaffected by an entry that appears twice.
    /// </summary>
    private void SetreturnName()
    {
        returnName.Add("Challenge.challenge");
        returnName.Add("Task.getDailyTaskList");
        returnName.Add("Dungeons.attackStrongHold");
        returnName.Add("Friend.visitFriend");
        returnName.Add("Friend.compareHero");
        returnName.Add("Friend.getOptionInfo");
        returnName.Add("Friend.sendAddRequest");
        returnName.Add("LuckyTree.getDropDownReward");
        returnName.Add("LuckyTree.getLuckyTreeInfo");
        returnName.Add("WorldBoss.pickupWorldBossDeadReward");
        returnName.Add("LegionWar.getLegionWarFightingData");
        returnName.Add("Challenge.getFightReplay");
        returnName.Add("Dungeons.attackMaster");
        returnName.Add("Dungeons.attackHeroDungeons");
        returnName.Add("WorldBoss.challageWorldBoss");
        returnName.Add("Dungeons.showFeastArmyResult");
        returnName.Add("CampTeamWar.getCampTeamWarFightingData");
        returnName.Add("HeroQuest.challenge");
        returnName.Add("Dungeons.getFeastArmyResult");
        returnName.Add("LegionBoss.callLegionBossInfo");
        returnName.Add("LegionBoss.supplyLegionBossContribution");
        returnName.Add("LegionBoss.getLegionBossState");
        returnName.Add("LegionBoss.callLegionBoss");
        returnName.Add("LegionBoss.challageLegionBoss");
        returnName.Add("Challenge.challengeActRule");
        returnName.Add("WorldBoss.getWorldBossActivityIntro");
        returnName.Add("WorldBoss.getWorldBossState");
        returnName.Add("Dungeons.getHeroDungeonsPage");
        returnName.Add("Dungeons.attackHeroDungeons");
        returnName.Add("Dungeons.attackHeroDungeonsBatch");
        returnName.Add("Dungeons.getStrongHoldClearPage");
        returnName.Add("Dungeons.clearStrongHoldOnce");
        returnName.Add("Dungeons.clearStrongHoldBatch");
        returnName.Add("Task.getDailyTaskActiveReward");
        returnName.Add("Ranking.getRanking");
        returnName.Add("User.createUserRole");
        returnName.Add("WorldBoss.autoChallageWorldBoss");
        returnName.Add("LegionBoss.autoChallageLegionBoss");
        returnName.Add("WorldBoss.getWorldBossInfo");
        returnName.Add("User.loginData");
        returnName.Add("XunBao.getFinalReward");
        returnName.Add("LuckyTree.oneKeyPickUp");
        returnName.Add("Blacksmith.replaceBless");
        returnName.Add("User.getUserVipPrivilegeInfo");
        returnName.Add("VipShop.getShopItems");
        returnName.Add("User.getUserRoleContryInfo");
        returnName.Add("Task.getActiviteTaskList");
        returnName.Add("Task.getTaskList");
        returnName.Add("Palace.challengeConstellation");
        returnName.Add("Activities.getDungeonRewardActivityIntro");
    }
    /// <summary>
    /// "Friend.visitFriend" is in returnName and comes back whole. "Tool.use" gives "Tool". "Bag"
    /// has no dot and gives an empty string.
    /// </summary>
    public string GetUIName(string _name)
    {
        if (returnName.Contains(_name))
        {
            return _name;
        }
        int rDirt = _name.IndexOf(".");
        if (rDirt == -1)
        {
            return string.Empty;
        }
        return _name.Substring(0, rDirt);
    }
    #endregion

    #region public Object
    public void ShowBattler()
    {
        GetLoadUI(battlerName);
    }

    /// <summary>
    /// Null-guarded wrapper around Destroy, used where the target may already be gone.
    /// </summary>
    public void DestroyResources(GameObject _obj)
    {
        if (_obj == null)
            return;

        Destroy(_obj);
    }

    // 释放没有使用的冗余资源
    public void ReleaseAsset()
    {
        // Starts unloading assets that nothing references, without waiting for it, then forces a
        // managed garbage collection.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    #endregion

    #region 界面名字管理
    private BattlerUI _battlerUI;
    /// <summary>
    /// Every window property below follows this lazy pattern: while the cache is null, the direct
    /// child with the window's name is searched and its component is cached. The getter returns
    /// null when the window is not open.
    /// </summary>
    public BattlerUI battlerUI
    {
        get
        {
            if (_battlerUI == null)
            {
                Transform tempTran = onself.FindChild(battlerName);
                if (tempTran != null)
                {
                    _battlerUI = tempTran.GetComponent<BattlerUI>();
                }
                else
                {
                }
            }
            return _battlerUI;
        }
        set
        {
            _battlerUI = value;
        }
    }

    // 聊天界面
    private ChatManager _chat;
    /// <summary>
    /// Unlike the battle getter, a missing chat window is reported through Debug.LogError before
    /// null is returned.
    /// </summary>
    public ChatManager chatUI
    {
        get
        {
            if (_chat == null)
            {

                Transform tempTran = onself.FindChild(_chatName);
                if (tempTran != null)
                {
                    _chat = tempTran.GetComponent<ChatManager>();
                }
                else
                {
                    Debug.LogError("---find child is nul to chatUI---");
                }
            }
            return _chat;
        }
        set
        {
            _chat = value;
        }
    }
    // 背包界面
    private BagManager _bag;
    public BagManager bagUI
    {
        get
        {
            if (_bag == null)
            {
                Transform tempTran = onself.FindChild(_bagName);
                if (tempTran != null)
                {
                    _bag = tempTran.GetComponent<BagManager>();
                }
                else
                {
                    Debug.LogError("---find child is nul to chatUI---");
                }
            }
            return _bag;
        }
        set
        {
            _bag = value;
        }
    }
    // 好友界面
    private FriendManager _friend;
    public FriendManager friendUI
    {
        get
        {
            if (_friend == null)
            {

                Transform tempTran = onself.FindChild(_friendName);
                if (tempTran != null)
                {
                    _friend = tempTran.GetComponent<FriendManager>();
                }
                else
                {
                }
            }
            return _friend;
        }
        set
        {
            _friend = value;
        }
    }
    // 造访界面
    private VisitManager _visit;
    public VisitManager visitUI
    {
        get
        {
            if (_visit == null)
            {

                Transform tempTran = onself.FindChild(_visitName);
                if (tempTran != null)
                {
                    _visit = tempTran.GetComponent<VisitManager>();
                }
                else
                {
                }
            }
            return _visit;
        }
        set
        {
            _visit = value;
        }
    }
    // 比较界面
    private VisitCompareManager _visitCompare;
    public VisitCompareManager visitCompareUI
    {
        get
        {
            if (_visitCompare == null)
            {

                Transform tempTran = onself.FindChild(_visitCompareName);
                if (tempTran != null)
                {
                    _visitCompare = tempTran.GetComponent<VisitCompareManager>();
                }
                else
                {
                }
            }
            return _visitCompare;
        }
        set
        {
            _visitCompare = value;
        }
    }
    // 邮件界面
    private MailManager _mail;
    public MailManager mailUI
    {
        get
        {
            if (_mail == null)
            {
                Transform tempTran = onself.FindChild(_mailName);
                if (tempTran != null)
                {
                    _mail = tempTran.GetComponent<MailManager>();
                }
                else
                {
                    Debug.LogError("---find child is nul to mailUI---");
                }
            }
            return _mail;
        }
        set
        {
            _mail = value;
        }
    }

    // 武将堂界面
    private DJTManeger _djt;
    public DJTManeger djtUI
    {
        get
        {
            if (_djt == null)
            {
                Transform tempTran = onself.FindChild(_djtName);
                if (tempTran != null)
                {
                    _djt = tempTran.GetComponent<DJTManeger>();
                }
            }
            return _djt;
        }
        set {
            _djt = value;
        }
    }

    private Main_Info _mainInfo;
    /// <summary>
    /// Read-only. The cache is filled by StartShowUI or by a search, and DeleteLastUI clears it
    /// when the main window closes.
    /// </summary>
    public Main_Info mainInfo
    {
        get
        {
            if (_mainInfo == null)
            {
                Transform tempTran = onself.FindChild(_mainUI);
                if (tempTran != null)
                {
                    _mainInfo = tempTran.GetComponent<Main_Info>();
                }
            }
            return _mainInfo;
        }
    }

    private GDManager _gd;
    public GDManager gdUI
    {
        get
        {
            if (_gd == null)
            {
                Transform tempTran = onself.FindChild(_gdName);
                if (tempTran != null)
                {
                    _gd = tempTran.GetComponent<GDManager>();
                }
            }
            return _gd;
        }
        set
        {
            _gd = value;
        }
    }

    private SBFManager _sbf;
    public SBFManager sbfUI
    {
        get
        {
            if (_sbf == null)
            {
                Transform tempTran = onself.FindChild(_sbfName);
                if (tempTran != null)
                {
                    _sbf = tempTran.GetComponent<SBFManager>();
                }
            }
            return _sbf;
        }
        set
        {
            _sbf = value;
        }
    }

    private Duplicate _duplicate;
    public Duplicate duplicate
    {
        get
        {
            if (_duplicate == null)
            {
                Transform tempTran = onself.FindChild(_duplicateName);
                if (tempTran != null)
                {
                    _duplicate = tempTran.GetComponent<Duplicate>();
                }
            }
            return _duplicate;
        }
        set
        {
            _duplicate = value;
        }
    }

    private RankManager _ranking;
    public RankManager rankingUI
    {
        get
        {
            if (_ranking == null)
            {
                Transform tempTran = onself.FindChild(_rankingName);
                if (tempTran != null)
                {
                    _ranking = tempTran.GetComponent<RankManager>();
                }
            }
            return _ranking;
        }
        set
        {
            _ranking = value;
        }
    }

    public void LoadDuplicate()
    {
        GetLoadUI(_duplicateName);
    }


    ArmyGroup _army;
    public ArmyGroup army
    {
        get
        {
            if (_army == null)
            {
                var a = onself.FindChild(_armyName);
                if (a != null)
                {
                    _army = a.GetComponent<ArmyGroup>();
                }
            }
            return _army;
        }
        set
        {
            _army = value;
        }
    }


    // 战斗开始界面
    BattleRewardManager _battleReward;
    public BattleRewardManager battleReward
    {
        get
        {
            if (_battleReward == null)
            {
                var a = onself.FindChild(_battleRewardName);
                if (a != null)
                {
                    _battleReward = a.GetComponent<BattleRewardManager>();
                }
            }
            return _battleReward;
        }
        set
        {
            _battleReward = value;
        }
    }

    // 寻宝界面
    private XBManager _xunbao;
    public XBManager xunbaoUI
    {
        get
        {
            if (_xunbao == null)
            {
                Transform tempTran = onself.FindChild(_xunbaoName);
                if (tempTran != null)
                {
                    _xunbao = tempTran.GetComponent<XBManager>();
                }
            }
            return _xunbao;
        }
        set
        {
            _xunbao = value;
        }
    }
    // 训练界面
    private YZManager _yz;
    public YZManager yzUI
    {
        get
        {
            if (_yz == null)
            {
                Transform tempTran = onself.FindChild(_yzName);
                if (tempTran != null)
                {
                    _yz = tempTran.GetComponent<YZManager>();
                }
            }
            return _yz;
        }
        set
        {
            _yz = value;
        }
    }
    // 任务界面
    private TaskManager _task;
    public TaskManager taskUI
    {
        get
        {
            if (_task == null)
            {
                Transform tempTran = onself.FindChild(_taskName);
                if (tempTran != null)
                {
                    _task = tempTran.GetComponent<TaskManager>();
                }
            }
            return _task;
        }
        set
        {
            _task = value;
        }
    }
    // 活跃界面
    private ActiveMissionManager _ActiveMission;
    public ActiveMissionManager ActiveMissionUI
    {
        get
        {
            if (_ActiveMission == null)
            {
                Transform tempTran = onself.FindChild(_ActiveMissionName);
                if (tempTran != null)
                {
                    _ActiveMission = tempTran.GetComponent<ActiveMissionManager>();
                }
            }
            return _ActiveMission;
        }
        set
        {
            _ActiveMission = value;
        }
    }
    // 在线奖励界面
    private AnnouncementManager _Announcement;
    public AnnouncementManager AnnouncementUI
    {
        get
        {
            if (_Announcement == null)
            {
                Transform tempTran = onself.FindChild(_AnnouncementName);
                if (tempTran != null)
                {
                    _Announcement = tempTran.GetComponent<AnnouncementManager>();
                }
            }
            return _Announcement;
        }
        set
        {
            _Announcement = value;
        }
    }
    // 新手书界面
    private FreshManBookManager _freshman_book;
    public FreshManBookManager freshman_bookUI
    {
        get
        {
            if (_freshman_book == null)
            {
                Transform tempTran = onself.FindChild(_freshman_bookName);
                if (tempTran != null)
                {
                    _freshman_book = tempTran.GetComponent<FreshManBookManager>();
                }
            }
            return _freshman_book;
        }
        set
        {
            _freshman_book = value;
        }
    }

    // 幸运树界面
    private LuckyTreeManager _luckytree;
    public LuckyTreeManager lucktree
    {
        get
        {
            if (_luckytree == null)
            {
                Transform tempTran = onself.FindChild(_luckytreeName);
                if (tempTran != null)
                {
                    _luckytree = tempTran.GetComponent<LuckyTreeManager>();
                }
            }
            return _luckytree;
        }
        set
        {
            _luckytree = value;
        }
    }

    // 新手指导界面
    private freshman_instrustion _freshman_instrustion;
    public freshman_instrustion freshman_instrustionUI
    {
        get
        {
            if (_freshman_instrustion == null)
            {
                Transform tempTran = onself.FindChild(_freshman_instrustionName);
                if (tempTran != null)
                {
                    _freshman_instrustion = tempTran.GetComponent<freshman_instrustion>();
                }
            }
            return _freshman_instrustion;
        }
        set
        {
            _freshman_instrustion = value;
        }
    }
    public UnityEngine.GameObject tx_warm;
    //战斗力排名
    private ComBat _comBat;
    /// <summary>
    /// StartShowUI does not fill this cache, so a ComBat window is found only through the name
    /// search.
    /// </summary>
    public ComBat combat
    {
        get
        {
            if (_comBat == null)
            {
                Transform tempTran = onself.FindChild(_comBatName);
                if (tempTran != null)
                {
                    _comBat = tempTran.GetComponent<ComBat>();
                }
            }
            return _comBat;
        }
        set
        {
            _comBat = value;
        }
    }
    //军团战
    public bool m_haveResultTips; // 是否又有结算
    private ArmywarManager _armyWar;
    public ArmywarManager armyWar
    {
        get
        {
            if (_armyWar == null)
            {
                Transform tempTran = onself.FindChild(_armyWarName);
                if (tempTran != null)
                {
                    _armyWar = tempTran.GetComponent<ArmywarManager>();
                }
            }
            return _armyWar;
        }
        set
        {
            _armyWar = value;
        }
    }

    // 世界BOSS
    public WorldBossManager _worldBoss;
    /// <summary>
    /// The backing field is public, so other classes can write the cache directly as well as
    /// through the setter.
    /// </summary>
    public WorldBossManager worldBoss
    {
        get
        {
            if (_worldBoss == null)
            {
                Transform tempTran = onself.FindChild(_worldBossName);
                if (tempTran != null)
                {
                    _worldBoss = tempTran.GetComponent<WorldBossManager>();
                }
            }
            return _worldBoss;
        }
        set
        {
            _worldBoss = value;

        }
    }
    // 活动
    public Activity_Manager _activity;
    public Activity_Manager activity
    {
        get
        {
            if (_activity == null)
            {
                Transform tempTran = onself.FindChild(_activityName);
                if (tempTran != null)
                {
                    _activity = tempTran.GetComponent<Activity_Manager>();
                }
            }
            return _activity;
        }
        set
        {
            _activity = value;

        }
    }

    //军团
    private ArmyBossInfo _armyBoss;
    public ArmyBossInfo armyBossInfo
    {
        get
        {
            if (_armyBoss == null)
            {
                Transform tempTran = onself.FindChild(_ArmyBossName);
                if (tempTran != null)
                {
                    _armyBoss = tempTran.GetComponent<ArmyBossInfo>();
                }
            }
            return _armyBoss;
        }
        set
        {
            _armyBoss = value;
        }
    }

    private ArmyBossCall _armyBosscall;
    public ArmyBossCall armyBosscall
    {
        get
        {
            if (_armyBosscall == null)
            {
                Transform tempTran = onself.FindChild(_ArmyBossCallName);
                if (tempTran != null)
                {
                    _armyBosscall = tempTran.GetComponent<ArmyBossCall>();
                }
            }
            return _armyBosscall;
        }
        set
        {
            _armyBosscall = value;
        }
    }
    // world boss info

    private WorldBossTip _worldBossInfo;
    /// <summary>
    /// Has no search fallback. It returns only what StartShowUI or a setter stored, and null before
    /// that.
    /// </summary>
    public WorldBossTip worldBossTip
    {
        get
        {
            return _worldBossInfo;
        }
        set
        {
            _worldBossInfo = value;
        }
    }
    //武将的对象
    private DupHeroManager _heroDungeons;
    public DupHeroManager heroDungeons
    {
        get
        {
            if (_heroDungeons == null)
            {
                Transform tempTran = onself.FindChild(_heroDungeonsName);
                if (tempTran != null)
                {
                    _heroDungeons = tempTran.GetComponent<DupHeroManager>();
                }
            }
            return _heroDungeons;
        }
        set
        {
            _heroDungeons = value;
        }
    }
    // 扫荡对象
    private SaoDang _SaoDang;
    public SaoDang SaoDang
    {
        get
        {
            if (_SaoDang == null)
            {
                Transform tempTran = onself.FindChild(_SaoDangName);
                if (tempTran != null)
                {
                    _SaoDang = tempTran.GetComponent<SaoDang>();
                }
            }
            return _SaoDang;
        }
        set
        {
            _SaoDang = value;
        }
    }
    // 通用排行榜
    private Common_rank _Common_rank;
    public Common_rank Common_rank
    {
        get
        {
            if (_Common_rank == null)
            {
                Transform tempTran = onself.FindChild(_Common_rankName);
                if (tempTran != null)
                {
                    _Common_rank = tempTran.GetComponent<Common_rank>();
                }
            }
            return _Common_rank;
        }
        set
        {
            _Common_rank = value;
        }
    }
    // 玉石堂
    private YSTManager _yst;
    public YSTManager ystUI
    {
        get
        {
            if (_yst == null)
            {
                Transform tempTran = onself.FindChild(_ystName);
                if (tempTran != null)
                {
                    _yst = tempTran.GetComponent<YSTManager>();
                }
            }
            return _yst;
        }
        set
        {
            _yst = value;

        }
    }
    #endregion
    /// <summary>
    /// Logs every non-empty key of the object, one per line.
    /// </summary>
    public static void debug_object(ISFSObject result)
    {
        foreach (string r in result.GetKeys())
        {
            if (r != "") { Debug.Log(r + "___"); }
        }
    }

    /// <summary>
    /// Registers a name as not yet animated. A name already present keeps its current state.
    /// </summary>
    public void AddNewShow(string name)
    {
        if (newiconshow.ContainsKey(name))
        {
            return;
        }
        newiconshow.Add(name,false);
    }
    /// <summary>
    /// Returns true only for a registered name whose pulse has not yet run. For example, after
    /// AddNewShow("x") it returns true, and once icon_jump has run for "x" it returns false; an
    /// unknown name gives false.
    /// </summary>
    public bool GetKey(string name)
    {
        if (newiconshow.ContainsKey(name))
        {
            if (newiconshow[name])
            {
                return false;
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 功能开放时运行
    /// </summary>
    /// <param name="tran"></param>
    public void Set_NewIcon(Transform tran,string name)
    {
        float speed = 0.01f;
        float sc = 0.015f;
        StartCoroutine(icon_jump(tran,speed,sc,name));
    }

    /// <summary>
    /// Adds a new TweenScale that ping-pongs between the current scale and 1.25 times it in x and y
    /// every 0.5 seconds; (1,1,1) pulses to (1.25,1.25,1). The name is marked as shown through the
    /// indexer, which adds it if it is missing. After 5 seconds the tween is disabled and the scale
    /// restored, and the component itself stays on the object.
    /// </summary>
    private IEnumerator icon_jump(Transform tran, float speed, float sc,string name)
    {
        if (tran == null)
        {
            yield break;
        }

        Vector3 pos =tran.localScale;

        
        TweenScale t = tran.gameObject.AddComponent<TweenScale>();
        t.enabled = false;
        t.style = UITweener.Style.PingPong;
        t.duration = 0.5f;
        t.from = pos;
        t.to = new Vector3(pos.x * 1.25f, pos.y * 1.25f, pos.z);
        t.enabled = true;
        newiconshow[name] = true;
        yield return new WaitForSeconds(5f);
        if (tran != null)
        {
            t.enabled = false;
            tran.localScale = pos;
        }
    }
}
