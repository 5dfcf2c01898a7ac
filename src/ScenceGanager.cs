/*
 * Turns taps and clicks on the 3D city scene into game actions. LateUpdate filters input by
 * platform, by shared static flags and by screen regions reserved for UI. It then passes the click
 * to ClickScreeen for the player's own city (NetWorld.OneType 0) or ClickotherScreeen for a
 * visited city (OneType 1). Both raycast from the main camera and act on the hit object's name: a
 * building request, an item pickup or a world boss challenge. Static flags and the visited
 * player's ids are shared with other classes. The class also spawns, animates and removes the
 * world boss model under its own transform.
 */
using UnityEngine;
using System.Collections;
using System;
using Sfs2X.Entities.Data;


public class ScenceManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the last instance awakened. Other classes reach this
    /// component through it.
    /// </summary>
    public static ScenceManager Instation;
    public static BuildingManager Building;
    /// <summary>
    /// Whether the city's buildings take taps: UIManager sets it as each panel opens (true on the
    /// main, visit and world boss panels), which ends the wait that a building tap began
    /// (isTheResources).
    /// </summary>
    public static bool isClickScenceBuilding
    {
        // The value is stored inverted in isTheResources: setting this to true clears that flag
        // and lets LateUpdate accept scene clicks again.
        get { return !isTheResources; }
        set { isTheResources = !value; }
    }
    /// <summary>
    /// Its newDropDownList is what the dying boss drops in DeleteBoss.
    /// </summary>
    public LuckyTreeScence Resoure;
    public Camera _camera;

    /// <summary>
    /// Maximum length, in world units, of both click raycasts.
    /// </summary>
    public int dis=200;

    public ScenceEffic scenceEffect;
    private Vector2 pos;
    public static bool isClickScence = false;
    /// <summary>
    /// The visited-city handler fills both ids on lucky tree, item and boss hits. ClickScreeen
    /// resets both to 0 when the player's own lucky tree is clicked.
    /// </summary>
    public static int accessfrienduserID = 0;//保存一开始点进来查看玩家的userID
    public static int accessfriendroleID = 0;//保存一开始点进来查看玩家的roleID
    /// <summary>
    /// Time of the last mouse click that passed the flag check, used by the desktop 0.5 second
    /// debounce.
    /// </summary>
    private float clicktime = 0;
    /// <summary>
    /// While this is true, LateUpdate ignores every scene click. ClickScreeen sets it for non-item
    /// hits, and setting isClickScenceBuilding clears it.
    /// </summary>
    public static bool isTheResources = false;

    /// <summary>
    /// Set before a boss challenge request is queued; this class never clears it.
    /// </summary>
    public static bool isClickBossBattle = false;
    /// <summary>
    /// Set when the boss model is spawned and cleared by DestroyBoss. While it is true and
    /// worldBoss.isClick is -1, the bottom-left boss panel area counts as UI.
    /// </summary>
    private bool isShowBoss = false;
    /// <summary>
    /// Holds the last result of isClickUI.
    /// </summary>
    public static bool isClickUi = true;

    private float ScenceW;
    private float ScenceH;
    /// <summary>
    /// Warning text shown when a boss challenge is refused because the player is below level 10.
    /// </summary>
    [SerializeField]
    private string strBattleBossLevel;
    /// <summary>
    /// Warning text shown when a boss challenge is refused because the cooldown still has time
    /// left.
    /// </summary>
    [SerializeField]
    private string strBattleBossTime;

    /// <summary>
    /// The camera's local pose is recorded in Start, so it is relative to the camera's parent.
    /// </summary>
    public Vector3 ScenceStartPos;
    public Quaternion ScenceStartRot;
    public Vector3 ScenceStartFarPos;
    private GameObject boss;
    private AnimationState state;


    void Awake()
    {
        Instation = this;
    }

    void Start()
    {
        ScenceW = Screen.width;
        ScenceH = Screen.height;

        // Starts the delayed lucky tree request; Start continues without waiting for it.
        StartCoroutine(SendLuckyTreeMessage());
        ScenceStartPos = _camera.transform.localPosition;
        ScenceStartRot = _camera.transform.localRotation;
    }

    /// <summary>
    /// Layer mask passed to both click raycasts, so only colliders on layers whose bits are set in
    /// it can be hit.
    /// </summary>
    int layerMask = -327681;
    // updae 用来写点击功能

    void LateUpdate()
    {
        // On Android, single-touch taps are handled at the Began phase. Every other platform uses
        // the left mouse button with a 0.5 second debounce.
        if (Application.platform == RuntimePlatform.Android)
        {
            // A click passes only when UIManager allows screen clicks, no building click is
            // waiting for its panel, and the camera is not moving.
            if (!(UIManager.isClickScreen && (!isTheResources) && (!CameraMove.isMove)))
            {
                return;
            }

            // The && short-circuit makes isClickUI run only when exactly one touch exists, so its
            // GetTouch(0) calls are valid.
            if (Input.touchCount == 1 && (!isClickUI()))
            {


                // A OneType other than 0 or 1 drops the tap.
                if (NetWorld.OneType == 0)
                {
                    // Requiring a tapCount of 1 skips the second tap of a double tap.
                    if (Input.GetTouch(0).tapCount == 1)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            // _camera only gates the click; the rays themselves come from
                            // Camera.main.
                            if (!_camera.enabled)
                            {
                                return;
                            }
                            // 点击方法
                            StartCoroutine(ClickScreeen());
                        }
                    }
                }
                else if (NetWorld.OneType == 1)
                {
                    if (Input.GetTouch(0).tapCount == 1)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            if (!_camera.enabled)
                            {
                                return;
                            }
                            //点击好友方法
                            ClickotherScreeen();
                        }
                    }
                }

            }
        }
        else //电脑端
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (!(UIManager.isClickScreen && (!isTheResources) && (!CameraMove.isMove)))
                {
                    return;
                }

                // Debounce example: with the last accepted click at 10.2 s, a click at 10.6 s
                // gives 0.4 < 0.5 and is dropped. clicktime is updated before the camera and
                // UI-region checks, so a click those checks reject still restarts the window.
                if (Time.time - clicktime < 0.5f)
                {
                    return;
                }

                clicktime = Time.time;

                if (NetWorld.OneType == 0)
                {
                    if (!_camera.enabled)
                    {
                        return;
                    }
                    // isMouseClickUI returns true when the click is outside the UI regions, the
                    // opposite sense of isClickUI.
                    if (!isMouseClickUI())
                    {
                        return;
                    }

                    StartCoroutine(ClickScreeen());
                }
                else if (NetWorld.OneType == 1)
                {

                    if (!isMouseClickUI())
                    {
                        return;
                    }

                    if (!_camera.enabled)
                    {
                        return;
                    }
                    ClickotherScreeen();
                }

            }

        }
    }


    void ClickotherScreeen() //点击好友场景方法
    {

        // Dispatch goes by the hit object's name, so these cases rely on the scene objects keeping
        // exactly these names.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, dis, layerMask))
        {
            switch (hit.transform.name)
            {
                // Records which player is being visited, asks for that player's lucky tree and
                // removes the displayed role model.
                case "LuckyTreeUI":
                    accessfrienduserID = UISystemManager.uiManager.visitUI.getUserId();
                    accessfriendroleID = UISystemManager.uiManager.visitUI.getRoleId();

                    SFSObject obj = new SFSObject();
                    obj.PutInt("userId", accessfrienduserID);
                    _System.netWorld.Sendqestion("LuckyTree.getLuckyTreeMainInfoOther", obj, true);
                    _System.battle.showRole.DestroyShoeRoleMod();
                    break;
                // Sends the pickup with the visited player's id, then removes the item locally at
                // once, without waiting for the reply.
                case "item":
                    accessfrienduserID = UISystemManager.uiManager.visitUI.getUserId();
                    accessfriendroleID = UISystemManager.uiManager.visitUI.getRoleId();

                    SFSObject obj1 = new SFSObject();
                    DropDownItemAttribute m = hit.transform.GetComponent<DropDownItemAttribute>();
                    obj1.PutUtfString("toolIndexName", m.item.indexName);
                    obj1.PutInt("count", m.item.count);
                    obj1.PutInt("userId", accessfrienduserID);

                    _System.netWorld.Sendqestion("LuckyTree.getDropDownReward", obj1, false);

                    UnityEngine.Object.Destroy(hit.transform.gameObject);

                    break;
                case "Boss":
                    Debug.Log(UIManager.worldboss_lock);
                    // A running automatic boss challenge blocks manual ones; the return skips the
                    // rest of this handler.
                    if (UIManager.worldboss_lock)
                    {
                        UISystemManager.uiManager.Load_Tx_Warming("自动挑战Boss中", 2);
                        return;
                    }
                    // A challenge needs the cooldown at zero or below and level 10 or higher;
                    // otherwise the matching warning is shown.
                    if (WorldBossManager.challageCooldownLeaveTime <= 0)
                    {
                        if (_System.gamedate.GetMainDate().level >= 10)
                        {
                            _System.battle.showRole.DestroyShoeRoleMod();
                            isClickBossBattle = true;
                            UIManager uiManager = UISystemManager.uiManager;
                            accessfrienduserID = UISystemManager.uiManager.visitUI.getUserId();
                            accessfriendroleID = UISystemManager.uiManager.visitUI.getRoleId();
                            // The request goes out one second later; see SendBattleToBoss.
                            StartCoroutine(SendBattleToBoss());
                        }
                        else
                        {
                            UISystemManager.uiManager.Load_Tx_Warming(strBattleBossLevel, 2);
                        }
                    }
                    else
                    {
                        UISystemManager.uiManager.Load_Tx_Warming(strBattleBossTime, 2);
                    }
                    break;
                case "bossItem":
                    SFSObject obj2 = new SFSObject();
                    DropDownItemAttribute p = hit.transform.GetComponent<DropDownItemAttribute>();
                    // The item's count field is sent as the reward index.
                    obj2.PutInt("index", p.item.count);

                    _System.netWorld.Sendqestion("WorldBoss.pickupWorldBossDeadReward", obj2, false);
                    UnityEngine.Object.Destroy(hit.transform.gameObject);
                    break;
                default:
                    break;
            }

        }
    }

    /// <summary>
    /// This is the own-city click handler. It runs as a coroutine so it can pause between the click
    /// effect and the request.
    /// </summary>
    IEnumerator ClickScreeen()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, dis, layerMask))
        {
            // Item pickups skip the lock and the delay and are handled at once.
            if ((hit.transform.name != "item"))
            {
                // Set for every non-item hit, including the default case, and blocks further scene
                // clicks until a panel that allows them opens (isClickScenceBuilding).
                isTheResources = true;
                ClickBuildingEffect();
                // The request below is sent 0.5 seconds after the effect starts.
                yield return new WaitForSeconds(0.5f);
            }

            // Each building name maps to one SendQuestionScenceInfo request. A name not listed
            // here only leaves the lock set above.
            switch (hit.transform.name)
            {


                case "DJT":
                    _System.netWorld.SendQuestionScenceInfo("Hero.getRecruitHeroList", true);
                    break;
                case "Ground":
                    _System.netWorld.SendQuestionScenceInfo("Palace.getPalacePage", true);
                    break;
                case "SBF":
                    _System.netWorld.SendQuestionScenceInfo("Blacksmith.getHeroList", true);

                    break;
                case "_Ranking":
                    _System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking", true);
                    break;
                case "Duplicate":
                    _System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage", true);
                    break;
                case "YZ":
                    _System.netWorld.SendQuestionScenceInfo("Relay.showCaravan", true);
                    break;
                // Zero ids mark the lucky tree as the player's own rather than a visited one.
                case "LuckyTreeUI":
                    accessfrienduserID = 0;
                    accessfriendroleID = 0;
                    _System.netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeMainInfo", true);
                    break;
                case "item":
                    SFSObject obj1 = new SFSObject();
                    DropDownItemAttribute m = hit.transform.GetComponent<DropDownItemAttribute>();
                    // Unlike the visited-city pickup, no userId is sent.
                    obj1.PutUtfString("toolIndexName", m.item.indexName);
                    obj1.PutInt("count", m.item.count);

                    _System.netWorld.Sendqestion("LuckyTree.getDropDownReward", obj1, false);

                    UnityEngine.Object.Destroy(hit.transform.gameObject);
                    break;

                case "Boss":
                    if (UIManager.worldboss_lock)
                    {
                        UISystemManager.uiManager.Load_Tx_Warming("自动挑战Boss中", 2);
                        // Ends the coroutine; isTheResources stays true from the step above.
                        yield break;
                    }
                    if (WorldBossManager.challageCooldownLeaveTime <= 0)
                    {
                        if (_System.gamedate.GetMainDate().level >= 10)
                        {
                            _System.battle.showRole.DestroyShoeRoleMod();
                            isClickBossBattle = true;
                            UIManager uiManager = UISystemManager.uiManager;
                            StartCoroutine(SendBattleToBoss());
                        }
                        else
                        {
                            UISystemManager.uiManager.Load_Tx_Warming(strBattleBossLevel, 2);
                        }
                    }
                    else
                    {
                        UISystemManager.uiManager.Load_Tx_Warming(strBattleBossTime, 2);
                    }
                    break;
                case "bossItem":
                    SFSObject obj2 = new SFSObject();
                    DropDownItemAttribute p = hit.transform.GetComponent<DropDownItemAttribute>();
                    obj2.PutInt("index", p.item.count);

                    _System.netWorld.Sendqestion("WorldBoss.pickupWorldBossDeadReward", obj2, false);
                    UnityEngine.Object.Destroy(hit.transform.gameObject);
                    break;
                case "YST":
                    _System.netWorld.SendQuestionScenceInfo("Jade.getHeroList", true);
                    break;
                default:
                    break;
            }

        }
        yield break;
    }

    /// <summary>
    /// Returns true when both coordinates differ by strictly less than 0.3, and also stores the
    /// result in isClickScence. For example, (1.0, 2.0) against (1.2, 2.1) is true. (1.0, 2.0)
    /// against (1.3, 2.0) is false, because 1.0 &gt; 1.0 fails.
    /// </summary>
    bool isClickGoToSence(Vector2 _pos1, Vector2 _pos2)
    {
        if (_pos1.x > _pos2.x - 0.3f && _pos1.x < _pos2.x + 0.3f
            && _pos1.y > _pos2.y - 0.3f && _pos1.y < _pos2.y + 0.3f)
        {
            isClickScence = true;
            return true;
        }
        isClickScence = false;
        return false;
    }


    /// <summary>
    /// Returns true when the single touch lands in a screen area reserved for UI, in pixels from
    /// the bottom-left corner. &amp;&amp; binds tighter than ||, so each line of the condition is
    /// one rectangle.
    /// </summary>
    bool isClickUI()
    {
        if (Main_Info.tool_bar_type == true)
        {
            // With the toolbar shown, three areas are reserved. One is a left strip 100 wide and
            // 350 high. Another is a right strip 100 wide and 250 + 50 per activity icon high,
            // which is 400 for 3 icons. The third is the bottom 80 pixels.
            if (Input.GetTouch(0).position.x < 100 && Input.GetTouch(0).position.y < 350 ||
            Input.GetTouch(0).position.x > Screen.width - 100 && Input.GetTouch(0).position.y < 250 + Main_Info.activity_icon_cout * 50 ||
            Input.GetTouch(0).position.y < 80) //头顶toolbar刷新问题
            {
                isClickUi = true;
                return true;
            }
        }
        else
        {
            // Without the toolbar, the left area shrinks to 100 by 100 and the bottom strip is not
            // reserved.
            if (Input.GetTouch(0).position.x < 100 && Input.GetTouch(0).position.y < 100 ||
            Input.GetTouch(0).position.x > Screen.width - 100 && Input.GetTouch(0).position.y < 250 + Main_Info.activity_icon_cout * 50)
            {
                isClickUi = true;
                return true;
            }
        }
        // While the boss is shown and worldBoss.isClick is -1, the area left of 305 and below 370
        // is also reserved.
        if (isShowBoss && UISystemManager.uiManager.worldBoss.isClick == -1)
        {
            if (Input.GetTouch(0).position.x < 305)
            {
                if (Input.GetTouch(0).position.y < 370)
                {
                    return isClickUi = true;
                }
            }
        }
        isClickUi = false;
        return false;
    }

    /// <summary>
    /// Works in the opposite sense to isClickUI: it returns false when the mouse is in a reserved
    /// area and true when the click may reach the scene.
    /// </summary>
    bool isMouseClickUI()
    {
        // For a 1280-wide screen with 2 activity icons, a click at (1200, 150) has x > 1180 and y
        // < 200, so it is refused.
        if (Input.mousePosition.x < 600 && Input.mousePosition.y < 100 ||
            Input.mousePosition.x > Screen.width - 100 && Input.mousePosition.y < 100 + Main_Info.activity_icon_cout * 50 ||
            Input.mousePosition.x < 50 && Input.mousePosition.y < 200)
        {
            return false;
        }

        if (Input.mousePosition.x < 100 && Input.mousePosition.y < 50 ||
            Input.mousePosition.x > Screen.width - 50 && Input.mousePosition.y < 50)
        {
            return false; // 屏蔽会话按钮和 技能栏。
        }

        if (isShowBoss && UISystemManager.uiManager.worldBoss.isClick == -1)
        {
            if (Input.mousePosition.x < 305)
            {
                if (Input.mousePosition.y < 370)
                {
                    return false;
                }
            }
        }

        return true;

    }


    /// <summary>
    /// Waits one second, then asks for lucky tree info unless the player is new.
    /// </summary>
    IEnumerator SendLuckyTreeMessage()
    {
        yield return new WaitForSeconds(1.0f);

        if (GameDate.isNewPlay == true)
        {
            yield break;
        }
        else
        {
            _System.netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeInfo", false);
        }
    }

    void ClickBuildingEffect()
    {
        UISystemManager.uiManager.ClickScenceEff.GetComponent<ClickScenceEffect>().SetShowScenceEffect();
    }

    #region Boss
    /// <summary>
    /// Returns at once if a Boss child exists; otherwise it spawns the boss after 0.5 seconds. The
    /// name "Boss" lets FindChild detect it and matches the Boss case in both click handlers.
    /// </summary>
    public IEnumerator InitBoss()
    {
        if (transform.FindChild("Boss"))
        {
            yield break;
        }
        yield return new WaitForSeconds(0.5f);
        GameObject o = Resources.Load("BossMod/Boss") as GameObject;
        boss = Instantiate(o) as GameObject;
        boss.transform.parent = transform;
        boss.name = "Boss";

        Animation ani = boss.GetComponent<Animation>();
        ani.Play("idle");
        state = ani["idle"];
        // Loop keeps the idle animation running until another clip plays.
        state.wrapMode = WrapMode.Loop;
        isShowBoss = true;
    }

    /// <summary>
    /// Immediate form of InitBoss that returns the existing boss transform or a newly spawned one.
    /// </summary>
    public Transform InitBossTransfrom()
    {
        Transform i = transform.FindChild("Boss");
        if (i != null)
        {
            return i;
        }
        GameObject o = Resources.Load("BossMod/Boss") as GameObject;
        boss = Instantiate(o) as GameObject;
        boss.transform.parent = transform;
        boss.name = "Boss";

        Animation ani = boss.GetComponent<Animation>();
        ani.Play("idle");
        state = ani["idle"];
        state.wrapMode = WrapMode.Loop;
        isShowBoss = true;
        return boss.transform;

    }

    /// <summary>
    /// Starts the death sequence in DeleteBoss without waiting for it.
    /// </summary>
    public void BossDeath()
    {
        StartCoroutine(DeleteBoss());
    }

    /// <summary>
    /// Removes the boss at once and clears isShowBoss; does nothing when no boss is held.
    /// </summary>
    public void DestroyBoss()
    {
        if (boss == null)
        {
            return;
        }

        Destroy(boss);
        isShowBoss = false;
    }
    IEnumerator DeleteBoss()
    {
        if (boss == null)
        {
            yield break;
        }
        // Disabling the collider keeps the dying boss out of the click raycasts.
        boss.GetComponent<BoxCollider>().enabled = false;
        Animation ani = boss.GetComponent<Animation>();
        ani.Play("death");
        // The death animation plays for 30 seconds before drops appear.
        yield return new WaitForSeconds(30);

        // Waits on the drop routine with the lucky tree's drop list, then removes the boss info
        // panel and the model.
        yield return boss.GetComponent<BossDropItem>().BossInstanceDropItem(Resoure.newDropDownList);
        UIManager uim = UISystemManager.uiManager;
        UISystemManager.uiManager.DestroyResources(uim.bossInfoUI.gameObject);

        Destroy(boss);
    }

    #endregion

    /// <summary>
    /// Delays the challenge request by one second after the click.
    /// </summary>
    IEnumerator SendBattleToBoss()
    {
        yield return new WaitForSeconds(1.0f);
        _System.netWorld.SendQuestionScenceInfo("WorldBoss.challageWorldBoss", false);
    }

    void ErrorInfo()
    {
    }
}
