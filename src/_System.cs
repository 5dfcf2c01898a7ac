/*
 * Acts as a scene-wide locator: static properties look up and cache components on the GameObject
 * named "_System" or on other objects found by name, so first access must come after those objects
 * exist. The same object holds the scene and battle cameras and switches them on and off together
 * with scene effects, items and role movement. It also watches the Escape key to open or close an
 * exit prompt. It runs a chunked countdown that ends in a lucky-tree request to the server, and it
 * holds static shared player, enemy and bag data.
 */
using UnityEngine;

using System.Collections;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Entities.Data;
using Sfs2X.Exceptions;
using Sfs2X.Requests;
using Sfs2X.Bitswarm;

using System.Collections.Generic;
using System;
using System.Diagnostics; 

public class _System : MonoBehaviour
{
    /// <summary>
    /// Static readonly instances, so every caller reads and changes the same bag and player
    /// objects.
    /// </summary>
    public static readonly PackBag bagPack = new PackBag(); // 包裹信息
    public static readonly CPlayerInfo playerInfo = new CPlayerInfo();// 玩家个人信息
    public static readonly CPlayerInfo enemyInfo = new CPlayerInfo(); // 敌人信息
    private static _System s_instance;
    private static NetWorld s_netWorld;
    private static GameDate s_gamedate;
    private static PublicElement s_pubElemt;
    public static Chat_Date s_chatDate;
    public static LoadRes s_LoadRes;
    public static Music_Manager s_music_manager;
    public static BattlerManager s_battle;
    public static ScenceManager s_scence;
    private static DataBase s_dateBase;
    public Camera ScenceCamera;//场景中的摄像机
    public Camera BattlerCamera;//战斗场景中的摄像机
    public bool isSendLuckyTreeInfo = false;
    /// <summary>
    /// Seconds still to wait before the lucky-tree request; ScenceLuckyTreeTimer counts it down in
    /// steps of at most 60.
    /// </summary>
    public int LuckyTreeTimer;
    /// <summary>
    /// 系统单例
    /// </summary>
    public static _System Instance
    {
        get
        {
            // ReferenceEquals bypasses Unity's overloaded null check, so once set the cached
            // instance is returned as is and the Find runs only while the field is unset.
            if (ReferenceEquals(s_instance, null))
            {
                GameObject _a = GameObject.Find("_System");
                s_instance = _a.GetComponent<_System>();
            }
            return s_instance;
        }
    }
    public static NetWorld netWorld
    {
        get
        {
            // Each accessor below caches on first use; if the component is missing, the field
            // stays null and the lookup repeats on the next access.
            if (s_netWorld == null)
            {
                s_netWorld = Instance.GetComponent<NetWorld>();
            }
            return s_netWorld;
        }
    }
    public static GameDate gamedate
    {
        get
        {
            if (s_gamedate == null)
            {
                s_gamedate = Instance.GetComponent<GameDate>();
            }
            return s_gamedate;
        }
    }
    /// <summary>
    /// 获取共用物体控制器
    /// </summary>
    public static PublicElement pubElemt
    {
        get
        {
            if (s_pubElemt == null)
            {
                s_pubElemt = Instance.GetComponent<PublicElement>();
            }
            return s_pubElemt;
        }
    }
    /// <summary>
    /// 获取聊天管理器
    /// </summary>
    public static Chat_Date chatDate
    {
        get
        {
            if (s_chatDate == null)
            {
                s_chatDate = Instance.GetComponent<Chat_Date>();
            }
            return s_chatDate;
        }
    }
    /// <summary>
    /// 获取资源管理器
    /// </summary>
    public static LoadRes loadRes
    {
        get
        {
            if (s_LoadRes == null)
            {
                s_LoadRes = Instance.GetComponent<LoadRes>();
            }
            return s_LoadRes;
        }
    }
    /// <summary>
    /// 获取音乐管理器
    /// </summary>
    public static Music_Manager music_manager
    {
        get
        {
            if (s_music_manager == null)
            {
                s_music_manager = Instance.GetComponent<Music_Manager>();
            }
            return s_music_manager;
        }
    }
    /// <summary>
    /// 获取战斗管理器,当前是持续单例
    /// </summary>
    public static BattlerManager battle
    {
        get
        {
            if (s_battle == null)
            {
                // Found by name across loaded scenes, so an active object named "BattlerManager"
                // must exist at first access; afterwards the cached reference is reused.
                GameObject _goBattle = GameObject.Find("BattlerManager");//战斗场景管理器
                s_battle = _goBattle.GetComponent<BattlerManager>();
            }
            return s_battle;
        }
    }
    /// <summary>
    /// 获取场景管理器
    /// </summary>
    public static ScenceManager scence
    {
        get
        {           
            if (s_scence == null)
            {
                GameObject _go = GameObject.Find("Scence");//获取当前场景管理器
               // With no "Scence" object the getter returns null without caching, so it searches
               // again on the next call; SetScenceCamera treats that null as no scene loaded.
               if(_go!=null)
                    s_scence = _go.GetComponent<ScenceManager>();
            }
            return s_scence;
        }
        // Lets a scene manager register itself, or clears the cache with null so the next get
        // searches again.
        set
        {
            s_scence = value;
           
        }
    }
    public static DataBase dateBase
    {
        get
        {
            if (s_dateBase == null)
            {
                // Unlike the other accessors, this one searches the child named "DateBase" of the
                // _System object.
                s_dateBase = Instance.transform.FindChild("DateBase").GetComponent<DataBase>();
            }
            return s_dateBase;
        }
    }
    /// <summary>
    /// 初始化该两个摄像机
    /// </summary>
    public void SetCamera()
    {
        // Needs both managers to exist; the battle camera is the "Camera2D" child of the battle
        // manager.
        BattlerCamera = battle.transform.FindChild("Camera2D").GetComponent<Camera>();
        ScenceCamera = scence._camera;
    }
    /// <summary>
    /// 是否打开场景中的摄像机控制
    /// </summary>
    public bool SetScenceCamera(bool isTB,bool isScenceCamera)
    {
        // Set before the null checks, so this flag changes even when the method returns false.
        DropDownItemAttribute.isOpenPlay = isScenceCamera;
        if (scence == null)//场景管理器置空
            return false;
        // If the camera was not captured yet, it is only stored and the call returns false without
        // applying any switch, so a second call is needed for them to take effect.
        if (ScenceCamera == null)
        {
            ScenceCamera =scence._camera;      
            return false;
        }
        ScenceManager sceneMangar = scence;
        // Role movement, scene effects, scene items and the camera itself all follow
        // isScenceCamera, while isTB only toggles the drag-orbit component.
        sceneMangar.transform.FindChild("Path").GetComponent<Path>().SetScenceRoleMove(isScenceCamera);
        sceneMangar.scenceEffect.SetEffect(isScenceCamera);

        sceneMangar.Resoure.SetIsShowScecneItem(isScenceCamera);

        ScenceCamera.GetComponent<TBDragOrbit>().enabled = isTB;

        ScenceCamera.GetComponent<Camera>().enabled = isScenceCamera;
        return true;       
    }
    /// <summary>
    /// 是否打开战斗中的摄像机控制
    /// </summary>
    public bool SetBattleCamera(bool isBattlerCamera)
    {     
        if (BattlerCamera == null)
            BattlerCamera = battle.transform.FindChild("Camera2D").GetComponent<Camera>();
        // Turning the battle camera off also removes the model held by showRole.
        if (!isBattlerCamera)
        {
            battle.showRole.DestroyShoeRoleMod();
        }
        BattlerCamera.GetComponent<Camera>().enabled = isBattlerCamera;
        return true;
    }
    public IEnumerator SetBattleCameraCoroutine(bool isBattlerCamera)
    {
        if (BattlerCamera == null)
            BattlerCamera = battle.transform.FindChild("Camera2D").GetComponent<Camera>();
        UnityEngine.Debug.Log("is enable: " + BattlerCamera.GetComponent<Camera>().enabled);
        if (!isBattlerCamera)
        {
            battle.showRole.DestroyShoeRoleMod();
            // Waits one fixed update between removing the model and disabling the camera; enabling
            // skips the wait.
            yield return new WaitForFixedUpdate();
        }

        BattlerCamera.GetComponent<Camera>().enabled = isBattlerCamera;
        yield break;
    }

    /// <summary>
    /// Get下一个几点
    /// </summary>
    public static string GetNextRestTime(int hour, int minute,int second)
    {
        DateTime now = System.DateTime.Now.ToLocalTime();
        // Builds today's date at the given time and moves it to tomorrow if that moment is now or
        // past. Example: at 22:00, (6, 0, 0) gives tomorrow 06:00, while at 05:00 it gives today
        // 06:00. Out-of-range arguments make the DateTime constructor throw.
        DateTime target = new DateTime(now.Year, now.Month, now.Day, hour, minute, second);
        if (target.CompareTo(now) <= 0)
        {
            target = target.AddDays(1);
        }
        return target.ToLocalTime().ToString();
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    void LateUpdate()
    {
        // Escape works as a toggle. With the v91 login type, exiting is handed to the Android SDK.
        // Otherwise a press while the exit prompt is open closes it, and a press without it opens
        // it.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (SdkInit.g_loginType == SdkInit.LoginType.v91)
            {
                SdkInit.CallAndroidSdkObjFun("exitGame");
            }
            else
            {
                Transform _UIManger = UISystemManager.uiManager.transform;
                Transform _TipTwo = _UIManger.transform.FindChild("TipTwo");//查找该窗口是否已经打开
                if (_TipTwo != null)
                {
                    string _destextTwo = _TipTwo.FindChild("GameObject").FindChild("Des").GetComponent<UILabel>().text;
                    // The open two-button tip counts as the exit prompt only if its description
                    // contains the same word used in the prompt text below, so changing that text
                    // changes this check.
                    if (_destextTwo.Contains("离开"))
                    {
                        UIManager.isClickScreen = true;
                        Destroy(_TipTwo.gameObject);
                        return;
                    }
                }
                ClickTip.tipType = TipType.exit;
                ShowTip agreTo = _UIManger.GetComponent<ShowTip>();
                agreTo.InitTip("你确定要离开游戏", _UIManger, eShowTipType.Two);
                ClickTip.message = "outgame";
                // Screen clicks stay disabled while the prompt is open and are re-enabled when
                // Escape closes it above.
                UIManager.isClickScreen = false;
            }

        } 
    }
    public void ScenceLuckyTree(int _time)
    {
        // A value of zero or less is stored but starts no countdown.
        LuckyTreeTimer = _time;
        if (LuckyTreeTimer <= 0)
            return;
        // StopCoroutine with a string only stops coroutines started with a string, which is why
        // the start here also uses the name.
        StopCoroutine("ScenceLuckyTreeTimer");
        StartCoroutine("ScenceLuckyTreeTimer");
    }

    public IEnumerator ScenceLuckyTreeTimer()
    {
        //time控制在60秒以内
        if (LuckyTreeTimer <= 0)
        {
            if (UISystemManager.uiManager.transform.FindChild("Main_UI"))
                netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeInfo", false);
            yield break;
        }
        // Waits in chunks of at most 60 s and restarts itself after each one. Example: 150 runs as
        // 60, 60 and 30, then the next run sees 0 and sends the request, but only if the Main_UI
        // child is present.
        int time = LuckyTreeTimer > 60 ? 60 : LuckyTreeTimer;
        yield return new WaitForSeconds(time);
        LuckyTreeTimer -= time;
        StartCoroutine(ScenceLuckyTreeTimer());
    }
    public void CheckSenceLuckyTreeColdDown()
    {
        if(LuckyTreeTimer <= 0)
        {
            // Fresh lucky-tree info is requested only once the countdown has run out and the
            // building has a luckyTree child.
            Transform _luckyTree = ScenceManager.Building.transform.FindChild("luckyTree");
            if(_luckyTree != null)
            {
                netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeInfo", false);
            }
        }
    }

    static string mesout = string.Empty;
    private GUIStyle gs = new GUIStyle();

    public static void GuiDebug(string des)
    {
        // Each call appends one line to a static text buffer shared by all instances.
        mesout += des + "\n";
    }

    void Awake()
    {
        // Prepares a GUI text style: size 20, black.
        gs.fontSize = 20;
        gs.normal.textColor = Color.black;
    }
    public static void Exit()
    {
        // Notifies the Android SDK first, then kills the current process outright instead of going
        // through Unity's quit path.
        SdkInit.CallAndroidSdkObjFun("exitGame");
        Process.GetCurrentProcess().Kill();
    }
}
