/*
 * Holds the SmartFox connection settings and client for this partial NetWorld component. It opens
 * the link on Awake unless the SDK handles login externally, then pumps queued SmartFox events on
 * every physics step. Static fields carry the server address, port and zone, so every instance
 * shares them. The battle list, round map and message list are per-instance state. setstorybattle
 * starts a coroutine that sends the test battle request once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Sfs2X;
using Sfs2X.Requests;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Logging;
using EasyMotion2D;
using LitJson;

public partial class NetWorld : MonoBehaviour {
    public static string serverIp;
    /// <summary>
    /// 9933 is the standard SmartFoxServer port. serverIp has no default here.
    /// </summary>
    public static int serverPort = 9933;
    public static string zone = "Selsaren";
    public static bool isLinkServer;
    [SerializeField]
    string cmd;
    [SerializeField]
    string param;
    [SerializeField]
    private string comRequst;
    public bool debug = true;
    public SmartFox smartFox;

    void Awake()
    {
        // With an external SDK login the link is not opened here, so smartFox can stay null. The
        // null check in FixedUpdate covers that case.
        if (!SdkInit.g_externalLogin) {
            StartLink();
        }
    }
    void FixedUpdate()
    {
        if (smartFox != null) {
            // The SmartFox client queues incoming events, and its handlers only run when
            // ProcessEvents is called. Calling it here runs them on Unity's main thread at the
            // fixed timestep.
            smartFox.ProcessEvents();
        }
    }

    public static int OneType;

    [SerializeField]
    private string strutl;
    public static bool ingame;
    public bool haveTo = true;


    private List<SFSObject> battle = new List<SFSObject>();
    Dictionary<int, int> BattleRound = new Dictionary<int, int>();
    private MyActionInfo.CBattlerRoleInfo attackInfo;
    private MyActionInfo.CBattlerRoleInfo defendInfo;
    public static bool msgSock;
    List<Dictionary<string, ISFSObject>> Msglist = new List<Dictionary<string, ISFSObject>>();

    private static Dictionary<string, int> pt;
    private static Dictionary<string, int> pu;
    private static Dictionary<string, int> pv;
    private static Dictionary<string, int> pw;
    private static Dictionary<string, int> px;
    private static Dictionary<string, int> py;
    private static Dictionary<string, int> pz;
    private static Dictionary<string, int> qa;
    private static Dictionary<string, int> qb;
    private static Dictionary<string, int> qc;
    private static Dictionary<string, int> qd;
    private static Dictionary<string, int> qe;
    private static Dictionary<string, int> qf;
    private static Dictionary<string, int> qg;
    private static Dictionary<string, int> qi;
    private static Dictionary<string, int> qj;
    private static Dictionary<string, int> qk;
    private static Dictionary<string, int> ql;
    private static Dictionary<string, int> qm;
    private static Dictionary<string, int> qn;
    private static Dictionary<string, int> qo;
    private static Dictionary<string, int> qp;
    private static Dictionary<string, int> qq;
    private static Dictionary<string, int> qr;
    private static Dictionary<string, int> qs;
    private static Dictionary<string, int> qt;
    private static Dictionary<string, int> qu;
    private static Dictionary<string, int> qv;
    private static Dictionary<string, int> qw;
    private static Dictionary<string, int> qx;
    private static Dictionary<string, int> qy;
    private static Dictionary<string, int> ra;
    private static Dictionary<string, int> rb;
    private static Dictionary<string, int> rc;
    private static Dictionary<string, int> rd;
    private static Dictionary<string, int> re;
    private static Dictionary<string, int> rf;

    #region 忙绿问题
    public void setstorybattle()
    {
        // Goes through a coroutine, although the request is sent synchronously inside it.
        StartCoroutine(SetBattleTest());
    }

    /// <summary>
    /// Asks the server for the test battle; its "Battle.test" reply plays through SetBattle.
    /// </summary>
    IEnumerator SetBattleTest()
    {
        // The coroutine ends right after sending, without waiting for the reply.
        SendQuestionScenceInfo("Battle.test", false);
        yield break;
    }
    #endregion
}
