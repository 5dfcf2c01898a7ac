/*
 * Connects a SmartFox client, carries the player through login into the game, and routes server
 * extension replies to per-module handlers. StartLink registers the event handlers and connects.
 * OnConnection then either shows the login UI or sends a login with SDK credentials, and OnLogin
 * starts UDP and chooses between loading an existing role and the new-player guide.
 * OnExtensionResponse advances loading progress, stops error replies, and hands "commandRequest"
 * replies to the SystemMessage coroutine. SystemMessage applies main-data updates, sets ingame,
 * loads the UI for the request type and calls HandleMsg, which picks a Set...Msg switch by the
 * name's prefix. Other server pushes are handled only after ingame has been set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using Sfs2X;
using Sfs2X.Controllers;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using UnityEngine;
using Sfs2X.Logging;
using System.Threading;

public partial class NetWorld : MonoBehaviour
{
    /// <summary>
    /// 连接服务器
    /// </summary>
    public void StartLink()
    {
        // Keeps the game running while the window or app is unfocused, so connection work is not
        // paused when the player switches away.
        Application.runInBackground = true;
        // Each call creates a fresh SmartFox instance. The handlers are attached before Connect so
        // that the CONNECTION event produced by Connect reaches OnConnection.
        smartFox = new SmartFox();
        smartFox.AddEventListener(SFSEvent.CONNECTION, new EventListenerDelegate(OnConnection));
        smartFox.AddEventListener(SFSEvent.LOGIN, new EventListenerDelegate(OnLogin));
        smartFox.AddEventListener(SFSEvent.LOGIN_ERROR, new EventListenerDelegate(OnloginError));
        smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, new EventListenerDelegate(OnExtensionResponse));
        smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, new EventListenerDelegate(OnConnectionLost));
        smartFox.AddEventListener(SFSEvent.UDP_INIT, new EventListenerDelegate(OnUdpInit));
        // The result arrives later through OnConnection. serverIp and serverPort are reused by
        // InitUDP in OnLogin, so UDP targets the same endpoint as this TCP connection.
        smartFox.Connect(serverIp, serverPort);
	}

    /// <summary>
    /// Holds the keep-alive thread so that a repeated UDP_INIT event can check IsAlive and avoid
    /// starting a second send loop.
    /// </summary>
    private Thread udpKeepThread;

    public void OnUdpInit(BaseEvent evt)
    {
        // The "success" parameter is unboxed directly, so the event must carry it as a bool.
        if ((bool)evt.Params["success"])
        {
            Debug.Log("udp init success!");
            // The keep-alive runs on its own thread so that Thread.Sleep never blocks Unity's main
            // thread. Only one such thread runs at a time, and it ends once the connection closes.
            if (udpKeepThread == null || !udpKeepThread.IsAlive)
            {
                udpKeepThread = new Thread(UdpKeepThreadHandle);
                // A background thread does not keep the process alive, so quitting the game is
                // never held up by the 45-second sleep below.
                udpKeepThread.IsBackground = true;
                udpKeepThread.Start();
            }
        }
        else
        {
            Debug.Log("udp init fail!");
        }
    }

    /// <summary>
    /// Runs on the keep-alive thread. It sends one UDP packet, then sleeps, and repeats until the
    /// client is gone or disconnected.
    /// </summary>
    public void UdpKeepThreadHandle()
    {
        // The connection is checked before every send. After a disconnect the loop therefore ends
        // at its next wake-up, which can be up to 45 seconds later.
        while (smartFox != null && smartFox.IsConnected)
        {
            ISFSObject datavalu = new SFSObject();
            // Sends an empty parameter object to the extension command "udp" with no room. The
            // final true sends the request over UDP instead of TCP.
            smartFox.Send(new ExtensionRequest("udp", datavalu, null, true));

            // The first packet goes out as soon as the thread starts. Later packets follow at
            // 45-second intervals.
            Thread.Sleep(TimeSpan.FromSeconds(45));
        }
        
    }
	
    public void OnLogDebug(BaseEvent evt)
    {
         
        // Writes the event's "message" parameter to the Unity console and does nothing else.
        Debug.Log((string)evt.Params["message"]);
    }

    public void OnConnection(BaseEvent evt)
    {
        // Both parameters are read before branching, but on failure the library's error text is
        // replaced by a fixed message before it is shown.
        bool success = (bool)evt.Params["success"];
        string error = (string)evt.Params["error"];
        if (success)
        {
            // Stores the connected client in SmartFoxConnection.Connection and marks the link as
            // up, before either login path starts.
            SmartFoxConnection.Connection = smartFox;
            isLinkServer = true;
            // Without external login, the login screen is shown and login happens from there. With
            // external login, the SDK credentials are sent at once, with no screen.
            if (SdkInit.g_externalLogin == false)
            {
                _System.loadRes.LoadLogin();
            }
            else
            {
                ISFSObject dataObj = new SFSObject();
                dataObj.PutBool("isQuickGame", false);
                dataObj.PutUtfString("loginKey", SdkInit.g_loginKey);
                // Logs in with the SDK user name and an empty password. The SDK login key and
                // isQuickGame=false travel in the parameter object.
                smartFox.Send(new LoginRequest(SdkInit.g_userName, string.Empty, zone, dataObj));
            }
        }
        else
        {
            isLinkServer = false;
            error = "连接服务器失败";
            // A failed connect only shows the message and clears isLinkServer. Nothing here
            // retries the connection.
            SeverMessage(error);
        }
    }

    public void OnLogin(BaseEvent evt)
	{
		// The reply object sits under "data", and its own "success" flag decides the outcome, so a
		// LOGIN event can still be a rejected login.
		ISFSObject data	= (SFSObject)evt.Params["data"];
		if (data.GetBool("success"))
		{
			// UDP is started on the same host and port as TCP, only after a successful login.
			smartFox.InitUDP(serverIp,serverPort);

            // The pre-login UI is destroyed only once the login has succeeded.
            _System.loadRes.DestryMain();

            string userAccount = data.GetUtfString("userAccount");
			// The reply's isExistUserRole flag picks the route: existing players go to the main
			// UI, and new players go to the guide.
			LoadIntoGame(data.GetBool("isExistUserRole"));
		}
		else
		{
			// A rejected login shows a fixed message and leaves the connection open for another
			// attempt.
			SeverMessage("登录失败");
		}
	}

	public void LoadIntoGame(bool isExistRole)
	{
        // Both branches start coroutines and return at once, so OnLogin finishes before any
        // loading has completed.
        if (isExistRole)
        {
            StartCoroutine(ExistRoleRoutine());
        }
        else
        {
            UISwitchLoading.StartLoading();
            // New players get the loading screen first, then the guide loaded with the name "Plot"
            // under the UI root object.
            StartCoroutine(BeginnersguideManager.LoadGuide(UISystemManager.uiManager.transform.gameObject, "Plot"));
        }
	}
   
    IEnumerator LoadStory()
    {
        // Each step waits for the previous one: the camera switch, then the resource load, and
        // only then instantiation from the loaded result.
        yield return StartCoroutine(UISystemManager.uiManager.SetCamera("Story"));
        yield return StartCoroutine(UpdateSystem.Load("UI/Story", true));
        // GetLoadResult is valid only after the Load coroutine above has finished. The as-cast
        // gives null if the loaded asset is not a GameObject.
        GameObject resObj = UpdateSystem.GetLoadResult("UI/Story") as GameObject;
        GameObject obj = UnityEngine.Object.Instantiate(resObj) as GameObject;
        // Copying the prefab's name drops the "(Clone)" suffix that Instantiate adds to the new
        // object's name.
        obj.name = resObj.name;
        // Setting transform.parent keeps the world position, so local position and scale are reset
        // afterwards to place the panel at the UI root's origin at unit scale.
        obj.transform.parent = UISystemManager.uiManager.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        
        yield break;
    }

    IEnumerator ExistRoleRoutine()
    {
        // LoadMain runs synchronously first. LoadScencManager is then started as its own coroutine
        // and not awaited, so this coroutine ends on its first step while scene loading goes on.
        _System.loadRes.LoadMain();
        
        StartCoroutine(_System.loadRes.LoadScencManager());
        yield break;
    }

    private void OnloginError(BaseEvent evt)
    {
        // Server-side login rejections arrive here with their own "errorMessage" text, which is
        // shown unchanged.
        string error = (string)evt.Params["errorMessage"];
        SeverMessage(error);
    }

    public void OnExtensionResponse(BaseEvent evt)
    {
        // Two different "cmd" values are involved. The event's cmd names the extension channel,
        // for example "commandRequest". The payload's cmd names the request type, for example
        // "Legion.getMyLegionInfo".
        string cmd = (string)evt.Params["cmd"];
        ISFSObject dataObject = (SFSObject)evt.Params["params"];
        string msgType = dataObject.GetUtfString("cmd");
        // Only replies that name a request type report timing to Monitor and advance the loading
        // bar by one step.
        if (msgType != null && msgType.Length > 0)
        {
            Monitor.RecvEnd(msgType);
            Monitor.SetServerUseTime(msgType, dataObject.GetLong("sysUseTime"));
            UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().NextBar();
        }
        // Role-creation replies stop here after the progress step, so neither error handling nor
        // dispatch below touches them.
        if (msgType == "User.createUserRoleInfo" || msgType == "User.createUserRole")
        {
            return;
        }

        string responseMsg    = dataObject.GetUtfString("responseMsg");
		int responseMsgType = dataObject.GetInt("responseMsgType");
		// A responseMsgType of 3 shows the message as a warning popup and also stops the loading
		// screen. It then clears the pending message list and calls DeleteLoadAtk, and the reply
		// is not dispatched.
		if (responseMsgType == 3)
		{
			UISystemManager.uiManager.Load_Tx_Warming(responseMsg, 2);
			SetLoading(false);//用于界面按钮防连点，与协议123456无关
			UISwitchLoading.StopLoading();
			ClearDicMsgList();
			DeleteLoadAtk();
			return;
		}

        // Any other non-empty responseMsg is treated as a server error. It is shown through
        // SeverMessage, the button lock is released, the lists are cleared and dispatch is
        // skipped. Unlike the branch above, the loading screen is left running.
        if (responseMsg !=string.Empty && responseMsg!=null)
        {
            SeverMessage(responseMsg);
            SetLoading(false);//用于界面按钮防连点，与协议123456无关
			ClearDicMsgList();
			DeleteLoadAtk();
            return;
        }

        //服务器主动发送
        if (cmd == "commandRequest")
        {
            // Replies to the client's own requests go through SystemMessage whether or not ingame
            // is set. That coroutine is what first sets ingame.
            StartCoroutine(SystemMessage(dataObject));
        }
        else if (ingame)
        {
            // Pushes on the other channels are handled only once ingame is true, so pushes that
            // arrive before the first commandRequest are dropped. Unknown channel names are
            // ignored.
            switch (cmd)
            {
                case "chatRequest":
                    ChatMessageAccept(dataObject);
                    break;
                case "notifyRequest":
                    SeverDeliveryNotice(dataObject);
                    break;
                case "legionWarRequest":
                    OnResponseLegionWarRequest(dataObject);
                    break;
                case "worldBossRequest":
                    OnResponseworldBossRequest(dataObject);
                    break;
                case "legionBossRequest":
                    OnResponselegionBossRequest(dataObject);
                    break;
                case "campTeamWarRequest":
                    // This handler takes the concrete SFSObject type, so the interface reference
                    // is cast. The cast throws if the payload is a different ISFSObject
                    // implementation.
                    campTeamWarRequest((SFSObject)dataObject);
                    break;
                case "tipsRequest":
                    // Started by method name, which looks up a coroutine named "tipsRequest" on
                    // this component and passes dataObject as its single argument. A coroutine
                    // started this way can be stopped by name.
                    StartCoroutine("tipsRequest", dataObject);
                    break;
            }
        }
    }

    IEnumerator SystemMessage(ISFSObject dataObject)
    {
        // "result" is the payload handed to the module handler. "update" carries main-data
        // changes, which are applied first so handlers and UI see the new values.
        ISFSObject result = dataObject.GetSFSObject("result");
        int keys = result.GetKeys().Length;
        string msgType = dataObject.GetUtfString("cmd");
        ISFSObject updataInfo = dataObject.GetSFSObject("update");
        yield return _System.gamedate.SetMainDate(updataInfo);

           // From here on OnExtensionResponse also accepts server pushes such as chat and notices.
           ingame = true;
          
        // The panel for this request type is loaded and awaited before the handler runs, so
        // handlers that look up their panels by name can find them.
        yield return StartCoroutine(UISystemManager.uiManager.GetCurLoadUI(msgType));
		Monitor.LoadUIEnd(msgType);
		UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().OverBar();
        // HandleMsg runs synchronously. Yielding its bool only makes Unity resume this coroutine
        // on the next frame, and the return value is not checked.
        yield return HandleMsg(msgType, result);
		// The bar is forced to full, followed by a 0.1-second wait before the loading screen is
		// stopped.
		UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().bar.sliderValue = 1;
		yield return new WaitForSeconds(0.1f);
		yield return UISwitchLoading.StopLoading();
		Monitor.HandleEnd(msgType);
		SetLoading(false);//用于界面按钮防连点，与协议123456无关
		// Cleanup runs only after the handler and the loading screen have finished. The button
		// lock is released, and ReMoveDicMsg gets the same request type name that was dispatched.
		ReMoveDicMsg(msgType);

    }

    //返回true为正确响应
    bool HandleMsg(string msgType, ISFSObject result)
    {
        // The module prefix is the text before the first dot. "LegionWar.getLegionWarList" gives
        // index 9 and prefix "LegionWar", which matches exactly and so is not routed to "Legion".
        int index = msgType.IndexOf(".");
        if (index == -1)
        {
            // A name without a dot cannot be routed. It is logged as an error and false is
            // returned.
            UnityEngine.Debug.LogError("msg structure is error");
            return false;
        }
        // Prefixes not listed fall through with no handler, yet the method still returns true.
        switch (msgType.Substring(0, index))
        {
            case "User":
                 SetUserMsg(msgType,result);
                break;
            case "LuckyTree":
                 SetLuckyTreeMsg(msgType, result);
                break;
            case "hero":
            // Both casings go to the same switch because SetheroMsg lists names starting with
            // "hero." as well as "Hero.".
            case "Hero":
                SetheroMsg(msgType,result);
                break;
            case "Battle":
                SetBattleMsg(msgType,result);
                break;
            case "Palace":
                 SetPalaceMsg(msgType,result);
                break;
            case "Blacksmith":
                 SetBlacksmithMsg(msgType,result);
                break;
            case "Dungeons":
                 SetDungeonsMsg(msgType,result);
                break;
            case "Legion":
                 SetLegionMsg(msgType,result);
                break;
            case "Challenge":
                 SetChallengeMsg(msgType,result);
                break;
            case "XunBao":
                 SetXunBaoMsg(msgType,result);
                break;
            case "Chat":
                 SetChatMsg(msgType,result);
                break;
            case "Relay":
                 SetRelayMsg(msgType,result);
                break;
            case "Task":
                 SetTaskMsg(msgType,result);
                break;
            case "Tool":
                 SetToolMsg(msgType,result);
                break;
            case "Friend":
                 SetFriendMsg(msgType,result);
                break;
            case "Email":
                 SetEmailMsg(msgType,result);
                break;
            case "LegionWar":
                 SetLegionWarMsg(msgType,result);
                break;
            case "WorldBoss":
                 SetWorldBossMsg(msgType,result);
                break;
            case "Activities":
                 SetActivitiesMsg(msgType,result);
                break;
            case "LegionBoss":
                SetLegionBoss(msgType,result);
                break;
            case "ActivityOpen":
                Set_OpenActivity(msgType,result);
                break;
            case "Ranking":
                Set_Common_Rank(msgType,result);
                break;
            case "CampTeamWar":
                Set_CampTeamWar(msgType,result);
                break;
            case "HeroQuest":
                Set_HeroQuest(msgType,result);
                break;
            case "Jade":
                Set_YST(msgType,result);
                break;
            case "VipShop":
                Set_VipShop(msgType,result);
                break;
            case "Auto":
                Set_Auto(msgType, result);
                break;
        }
        return true;
    }

    void SetUserMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "User.mainData":
                // The city is loaded only when no scene exists yet, so later mainData replies do
                // not load it again.
                if (_System.scence == null)
                {
                    LoadCity(result);
                }
                // The Transform is used as a bool through Unity's object conversion. If Main_UI is
                // missing, the rest of the update is skipped, though city loading above has
                // already run.
                if (!UISystemManager.uiManager.transform.FindChild("Main_UI"))
                {
                    Debug.Log("找不到主界面");
                    break;
                }
                UISystemManager.uiManager.mainInfo.SetMainData();
                // The activity list is filled by a coroutine that is not awaited. The lucky-tree
                // cooldown check runs straight after, without waiting for it.
                StartCoroutine(UISystemManager.uiManager.mainInfo.Set_Main_Activitys(result));
                _System.Instance.CheckSenceLuckyTreeColdDown();
                break;
            //更换国家
            case "User.setUserRoleContry":
                set_country(result);
                break;
            //每日登录界面
            case "User.loginData":
                set_login_reward(result);
                break;
            //连续登录领取奖励
            case "User.getKeepLoginReward":
                set_get_keepreward(result);
                break;
            //7天礼品
            case "User.getFirstSevenDayInfo":
                set_sevenday_sp(result);
                break;
            //Vip登录礼包信息
            case "User.getVipLoginTreasureInfo":
                Set_VipLogin(result);
                break;
            //vip登录礼包领取
            case "User.getVipLoginTreasureReward":
                GetVipLogin(result);
                break;
            //拉取VIP
            case "User.getUserVipPrivilegeInfo":
                Set_VipUI(result);
                break;
			case "User.getUserRoleContryInfo":
				// The reply is used only when ContryInfoType is 2 and a GuideDES child is present.
				// Otherwise it is dropped with no message.
				if(UIManager.ContryInfoType == 2)
				{
					Transform trans = UISystemManager.uiManager.transform.FindChild("GuideDES");
					if(trans != null)
					{
						trans.GetComponent<GuideDESManager>().set_choose_present(result);
					}
				}
				break;
        }
    }

    void SetLuckyTreeMsg(string msg,ISFSObject result)
    {
        switch (msg)
        {
            case "LuckyTree.getLuckyTreeMainInfo":
                // The own-tree, other-player-tree and watering replies all go to the lucktree
                // component on the UI manager.
                UISystemManager.uiManager.lucktree.SetOneselfLuckTree(result);
                break;
            case "LuckyTree.getLuckyTreeMainInfoOther":
                UISystemManager.uiManager.lucktree.SetotherLuckTree(result);
                break;
            case "LuckyTree.waterTree":
                UISystemManager.uiManager.lucktree.SetwaterTree(result);
                break;
            case "LuckyTree.OneKeyWaterTree":
                UISystemManager.uiManager.lucktree.Set_waterAll(result);
                break;
                //给其他玩家送如意果
            case "LuckyTree.getRuyiguo":
                UISystemManager.uiManager.lucktree.SetgetRuyiguo(result);
                break;
            //掉落物拾取
            case "LuckyTree.getDropDownReward":
                // Drop pickup and tree info go to _System.scence.Resoure, so these replies need a
                // loaded scene.
                _System.scence.Resoure.SetGetDropDownReward(result);
                break;
            case "LuckyTree.getLuckyTreeInfo":
                _System.scence.Resoure.SetGetLuckyTreeInfo(result);
                break;
            case "LuckyTree.oneKeyPickUp":
                set_onkey_get(result);
                break;
        }
    }

    void set_onkey_get(ISFSObject result)
    {
        // An empty pickup only adds a warning. The UI reset and item destruction below still run
        // in either case.
        if (!result.GetBool("pickUp"))
        {
            UISystemManager.uiManager.Load_Tx_Warming("资源已被捡光", 1);
        }
        // Main_UI is checked before Visit_UI and only the first one found is updated. Only the
        // main screen also refreshes money.
        if (UISystemManager.uiManager.transform.FindChild("Main_UI"))
        {
            UISystemManager.uiManager.mainInfo.set_onekey_get(false);
            UISystemManager.uiManager.mainInfo.update_money();
        }
        else if (UISystemManager.uiManager.transform.FindChild("Visit_UI"))
        {
            UISystemManager.uiManager.visitUI.set_onekey_get(false);
        }
        // Every dropped item in the scene is destroyed through ScenceManager.Instation, whichever
        // screen was updated.
        ScenceManager.Instation.Resoure.DestroyAllitem();
    }


    void SetheroMsg(string msg,ISFSObject result)
    {
        // Names here are matched with exact case, and both "hero." and "Hero." forms occur, so
        // each request name must use the casing listed.
        switch (msg)
        {
            case "hero.getHeroList":
                SethaveHeroList(result);
                break;
            //武将炼魂
            case "hero.lianHun":
                SetHeroLianHun(result);
                break;
            //设置武将
            case "hero.recruitHero":
                SetHero(result);
                break;
            //获取武将列表信息
            case "Hero.getRecruitHeroList":
                SetHeroList(result);
                break;
            //确认炼魂替换
            case "hero.conFirmLianHun":
                SetHeroLiHunTiHuan(result);
                break;
            //确认继承传承
            case "hero.heritage":
                SetChuanchengDate(result);
                break;
            case "hero.confirmHeritage":
                SetRoleDate(result);
                break;
            case "Hero.getHeroFosterInfo":
                Set_PeiYang(result);
                break;
            case "Hero.fosterHero":
                Set_NextPeiyang(result);
                break;
        }
    }

    void SetBattleMsg(string msg,ISFSObject result)
    {
        switch (msg)
        {
            case "Battle.getHeader":
                // getHeader starts SetBattlerInfo with an empty second argument. None of these
                // battle coroutines are awaited, so SystemMessage's cleanup runs while battle
                // setup continues.
                StartCoroutine(SetBattlerInfo(result, string.Empty));
                break;
            case "Battle.test":
                StartCoroutine(SetBattle(result));
                break;
            // "Battle.show" takes the same SetBattle path as "Battle.test" and only adds a console
            // log.
            case "Battle.show":
                UnityEngine.Debug.Log("in");
                StartCoroutine(SetBattle(result));
                break;
        }
    }

    void SetPalaceMsg(string msg,ISFSObject result)
    {
        switch (msg)
        {
            case "Palace.getFormationPage":
                SetBuZhenInfo(result);
                break;
            case "Palace.saveFormation":
                SetSaveFormation(result);
                break;
            case "Palace.getPalacePage":
                SetGDMainData(result);//刷天赋界面
                break;
            case "Palace.getSalaryReply":
                SetLingqu(result);//领取军饷
                break;
            case "Palace.getForceReplyBatch":
                SetQZ(result);//强征
                break;
            case "Palace.getPostionPage":
                // Both the position page reply and the upgrade reply go to SetPostion, so a
                // promotion redraws the same position view.
                SetPostion(result);
                break;
            case "Palace.getUpgradeReply":
                SetPostion(result);//晋升
                break;
            case "Palace.getHeroPage":
                SetWJHeroList(result);
                break;
            case "Palace.changeEquip":
                Set_change_equip(result);
                break;
            case "Palace.getConstellationInfo":
                Set_XingXiu(result);
                break;
            case "Palace.upgradeConstellation":
                Set_UpGradeXingxiu(result);
                break;
            case "Palace.switchWing":
                Set_Huanhua(result);
                break;
            case "Palace.challengeConstellation":
                Set_xingxiuFight(result);
                break;
        }
    }

    void SetBlacksmithMsg(string msg,ISFSObject result)
    {
        switch (msg)
        {
            case "Blacksmith.getToolList":
                GettoolList(result);
                break;
            //武器坊
            case "Blacksmith.getHeroList":
                Set_SBF_hero_equip(result);
                break;
            case "Blacksmith.strengthen":
                Set_strengthen(result);
                break;
            case "Blacksmith.confirmStrengthen":
                // Single and one-key strengthening share Set_strengeh_equip and are told apart
                // only by the mode argument, 1 or 2.
                Set_strengeh_equip(result,1);
                break;
            case "Blacksmith.oneKeyStrengthen":
                Set_strengeh_equip(result, 2);
                break;
            case "Blacksmith.castMetal":
                Set_castMetalinfo(result);
                break;
            case "Blacksmith.confirmCastMetal":
                Set_confirmCast(result);
                break;
            //附魔殿
            case "Blacksmith.getEquipmentFengmoStatus":
                Set_FMInfo(result);
                break;
            case "Blacksmith.confirmFengmo":
                Set_FM_return(result);
                break;
            case "Blacksmith.replaceBless":
                Set_FM_zhufu(result);
                break;
        }
    }

    void SetDungeonsMsg(string msg,ISFSObject result)
    {
        switch (msg)
        {
            case "Dungeons.getLevyRequest":
                SetDuplicateLevyRequest(result);
                break;
            case "Dungeons.getDungeonsPage":
                SetDuplicate(result);
                break;
            case "Dungeons.getStrongHoldPage":
                SetDupStrongHoldPage(result);
                break;
            case "Dungeons.putLevyRequest":
                SetputLevyRequest(result);
                break;
            case "Dungeons.attackStrongHold":
                // Single stronghold and hero-dungeon attacks are played through SetBattle as a
                // coroutine. The batch attack has its own handler.
                StartCoroutine(SetBattle(result));
                break;
            case "Dungeons.attackHeroDungeons":
                StartCoroutine(SetBattle(result));
                break;
            case "Dungeons.attackHeroDungeonsBatch":
                OnResponseDungeonsAttackHeroDungeonsBatch(result);
                break;
            case "Dungeons.getMasterInfo":
                OnResponseDungeonsGetMasterInfo(result);
                break;
            case "Dungeons.attackMaster":
                OnResponseDungeonsAttackMaster(result);
                break;
            case "Dungeons.checkHaveOwnCity":
                OnResponseDungeonsCheckHaveOwnCity(result);
                break;
            case "Dungeons.showFeastArmyResult":
                showFeastArmyResult(result);
                break;
            case "Dungeons.getFeastArmyResult":
                getFeastArmyResult(result);
                break;
            case "Dungeons.getHeroDungeonsPage":
                OnResponseDungeonsGetHeroDungeonsPage(result);
                break;
            case "Dungeons.getScoreReward":
                // get_full_reward takes no data from the reply. The reply's result object is not
                // used for this request.
                get_full_reward();
                break;
                //副本扫荡
            case "Dungeons.getStrongHoldClearPage":
                Set_con_battle(result);
                break;
            case "Dungeons.clearStrongHoldOnce":
                Set_SaoDang_Once(result);
                break;
            case "Dungeons.clearStrongHoldBatch":
                Set_SaoDang_All(result);
                break;
        }
    }

    void SetLegionMsg(string msg,ISFSObject result)
    {
        // Each Legion.* name maps to one handler. Names not listed are ignored without any
        // message.
        switch (msg)
        {
            case "Legion.isInLegion":
                SetAtmyGroup(result);
                break;
            case "Legion.getLegionInfoList":
                SetgetLegionInfoList(result);
                break;
            case "Legion.getMyLegionApplyList":
                SetMyLegionApplyList(result);
                break;
            case "Legion.sendLegionApply":
                SetsendLegionApply(result);
                break;
            case "Legion.cancelLegionApply":
                SetcancelLegionApply(result);
                break;
            case "Legion.createLegion":
                SetCreateLegion(result);
                break;
            case "Legion.getMyLegionInfo":
                SetgetMyLegionInfo(result);
                break;
            case "Legion.getLegionMemberList":
                SetgetLegionMemberList(result);
                break;
            case "Legion.getLegionApplyList":
                SetgetLegionApplyList(result);
                break;
            case "Legion.dismissLegion":
                SetDismissLegion(result);
                break;
            case "Legion.modifyLegionNotice":
                SetModifyLegionNotice(result);
                break;
            case "Legion.riseMemberToDeputy":
                SetRiseMemberToDeputy(result);
                break;
            case "Legion.kickoutLegionMember":
                SetKickoutLegionMember(result);
                break;
            case "Legion.demotionDeputyToMember":
                SetDemotionDeputyToMember(result);
                break;
            case "Legion.approveLegionMemberApply":
                SetApproveLegionMemberApply(result);
                break;
            case "Legion.refuseLegionMemberApply":
                SetRefuseLegionMemberApply(result);
                break;
            case "Legion.exitLegion":
                SetExitLegion(result);
                break;
            case "Legion.getLegionOfferingGodInfo":
                SetOfferingGodInfo(result);
                break;
            case "Legion.offeringGod":
                SetofferingGod(result);
                break;
            case "Legion.callWarlord":
                SetcallWarlord(result);
                break;
            case "Legion.getLegionMoneyTreeDataList":
                SetWaveMoney(result);
                break;
            case "Legion.joinMoneyTree":
                SetjoinMoneyTree(result);
                break;
            case "Legion.accelerateLegionMoneyTreeCooldownTime":
                SetCooldownTime(result);
                break;
            case "Legion.getLegionLogList":
                SetLegionLogList(result);
                break;
            case "Legion.transferLegionLeader":
                SetTransferLegionLeader(result);
                break;

        }
    }

    void SetChallengeMsg(string msg,ISFSObject result)
    {
        switch (msg)
        {
            //斗武界面排行榜
            case "Challenge.getChallengeRanking":
                set_rankinginfo(result);
                break;
            //增加挑战次数 消费元宝显示
            case "Challenge.getAddChangeCost":
                set_queren_yuanbao(result);
                break;
            //确定购买挑战次数
            case "Challenge.addChallengeCount":
                set_addtimes(result);
                break;
            //斗武排行榜 领取奖励
            case "Challenge.getDailyReward":
                set_reward(result);
                break;
            //英雄排行榜
            case "Challenge.getHeroRanking":
                set_topinfo(result);
                break;
            //战斗
            case "Challenge.challenge":
                // A live challenge and the replay from the record below share the SetBattle
                // coroutine.
                StartCoroutine(SetBattle(result));
                break;
            //战绩查询
            case "Challenge.getChallengeRecord":
                set_record(result);
                break;
            //战绩查询 战斗回放
            case "Challenge.getFightReplay":
                StartCoroutine(SetBattle(result));
                break;
            //活动面板
            case "Challenge.challengeActRule":
                // The panel is found by name under the UI root. If it is absent, the case logs and
                // leaves the switch without updating anything.
                Transform trans = UISystemManager.uiManager.transform.FindChild("Rank_activity_UI");
                if (trans == null)
                {
                    Debug.Log("找不到擂台活动界面");
                    break;
                }
                trans.GetComponent<Rank_Activity>().Set_info(result);
                break;
            case "Challenge.getKeepWinRewards":
                // Only the rewCount integer is passed on, not the whole reply object.
                UISystemManager.uiManager.rankingUI.set_con_reward(result.GetInt("rewCount"));
                break;
        }
    }

    void SetXunBaoMsg(string msg,ISFSObject result)
    {
        // Each XunBao reply goes to its own handler. Names not listed are ignored.
        switch (msg)
        {
            case "XunBao.showXunbao":
                Set_xunbao_info(result);
                break;
            case "XunBao.getFinalReward":
                set_finalreward(result);
                break;
            case "XunBao.xunbao":
                set_xunbao(result);
                break;
        }
    }

    void SetChatMsg(string msg, ISFSObject result)
    {
        // Chat replies here answer the client's own requests. Pushed chat goes through
        // ChatMessageAccept in OnExtensionResponse.
        switch (msg)
        {
            case "Chat.chat":
                get_chat_re(result);
                break;
            case "Chat.getPrivateChatInfo":
                OnChatGetPrivateChatInfo(result);
                break;
            case "Chat.getChatFriendList":
                set_chatfriendlist(result);
                break;
        }
    }

    void SetRelayMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Relay.showCaravan":
                OnRelayShowCaravanResponse(result);
                break;
            case "Relay.recruitCaravan":
                OnRelayRecruitCaravanResponse(result);
                break;
            case "Relay.sendCaravan":
                OnRelaySendCaravanResponse(result);
                break;
            case "Relay.showReceiveFriend":
                OnRelayShowReceiveFriend(result);
                break;
            case "Relay.getRewards":
                OnRelayGetReward(result);
                break;
            case "Relay.receiveFriend":
                OnRelayReceiveFriendResponse(result);
                break;

            case "Relay.getSmartEarnPage":
                OnRelayGetSmartEarnPageResponse(result);
                break;
            case "Relay.smartEarnBuy":
                OnRelaySmartEarnBuyResponse(result);
                break;
            case "Relay.smartEarnSell":
                // Selling reuses the buy handler, so both replies must have a shape
                // OnRelaySmartEarnBuyResponse can read.
                OnRelaySmartEarnBuyResponse(result);
                break;
            case "Relay.smartEarnBid":
                OnRelaySmartEarnBidResponse(result);
                break;
            case "Relay.smartEarnGetBackCoin":
                OnRelaySmartEarnGetBackCoin(result);
                break;
            case "Relay.smartEarnGetBackGoods":
                OnRelaySmartEarnGetBackGoods(result);
                break;
            case "Relay.smartEarnGetBidInfo":
                OnRelaySmartEarnGetBidInfo(result);
                break;
        }
    }

    void SetTaskMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            ///////////////////任务引导
            case "Task.getTaskList":
                SetTask(result);
                break;
            case "Task.getDailyTaskList":
                // Both daily-task cases look up the "_DayTask" panel by name each time and require
                // it to be present under the UI root.
                UISystemManager.uiManager.transform.FindChild("_DayTask").GetComponent<DayTaskManager>().Set_task(result);
                break;
            case "Task.getDailyTaskActiveReward":
                UISystemManager.uiManager.transform.FindChild("_DayTask").GetComponent<DayTaskManager>().Get_hydReward(result);
                break;
            case "Task.getActiviteTaskList":
                SetActiveMission(result);
                break;
            case "Task.getLotteryReward":
                getDrawNum(result);
                break;
            case "Task.getFinalLotteryReward":
                GetDrawReward(result);
                break;
        }
    }

    void SetToolMsg(string msg, ISFSObject result )
    {
        // Tool replies map one-to-one to handlers. Unknown names are ignored.
        switch (msg)
        {
            case "Tool.getList":
                OnToolGetListResponse(result);
                break;
            case "Tool.sell":
                OnToolSellResponse(result);
                break;
            case "Tool.useTool":
                OnToolUseResponse(result);
                break;
            case "Tool.getCompoundInfo":
                OnToolGetCompoundInfoResponse(result);
                break;
            case "Tool.compoundTool":
                OnToolCompoundToolResponse(result);
                break;
        }
    }

    void SetFriendMsg(string msg, ISFSObject result)
    {
        // Friend replies map one-to-one to handlers. Unknown names are ignored.
        switch (msg)
        {
            case "Friend.getFriendList":
                OnFriendGetFriendList(result);
                break;
            case "Friend.getRequestList":
                OnFriendGetRequestList(result);
                break;
            case "Friend.sendAddRequest":
                OnFriendSendAddRequest(result);
                break;
            case "Friend.applyRequestBatch":
                OnFriendApplyRequestBatch(result);
                break;
            case "Friend.sendRequestBatch":
                OnFriendSendRequestBatch(result);
                break;
            case "Friend.getRecommendList":
                OnFriendGetRecommendList(result);
                break;
            case "Friend.deleteFriend":
                OnFriendDeleteFriend(result);
                break;
            case "Friend.chatToUser":
                OnFriendChatToUser(result);
                break;
            case "Friend.visitFriend":
                OnFriendVisitFriend(result);
                break;
            case "Friend.compareHero":
                OnFriendCompareHero(result);
                break;
            case "Friend.getOptionInfo":
                OnFriendGetOptionInfo(result);
                break;
            case "Friend.clearRequest":
                OnFriendClearRequest(result);
                break;
        }
    }

    void SetEmailMsg(string msg, ISFSObject result)
    {
        // Mail replies map one-to-one to handlers. Unknown names are ignored.
        switch (msg)
        {
            case "Email.getFriendList":
                OnEmailGetFirendList(result);
                break;
            case "Email.getMailListSend":
                OnEmailGetMailListSend(result);
                break;
            case "Email.readMail":
                OnEmailReadMail(result);
                break;
            case "Email.deleteMail":
                OnEmailDeleteMail(result);
                break;
            case "Email.getMailListReceive":
                OnEmailGetMailListReceive(result);
                break;
            case "Email.getMailTool":
                OnEmailGetMailTool(result);
                break;
            case "Email.sendMail":
                OnEmailSendMail(result);
                break;
        }
    }

    void SetLegionWarMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "LegionWar.getLegionWarState":
                OnResponseGetLegionWarState(result);
                break;
            case "LegionWar.getLegionWarPersonalRanking":
                OnResponseGetLegionWarPersonalRanking(result);
                break;
            case "LegionWar.getLegionWarLegionRanking":
                OnResponseGetLegionWarLegionRanking(result);
                break;
            case "LegionWar.applyLegionWarEnroll":
                // Enrolment is handled inline: a confirmation toast, then the Signup_UI panel
                // under armyWar is told about the success. This requires that panel to exist.
                UISystemManager.uiManager.Load_Tx_Warming("成功报名军团战，请留意军团战开启时间！", 1);
                UISystemManager.uiManager.armyWar.transform.FindChild("Signup_UI").GetComponent<ArmywarSignupUI>().OnSignupSuccess();
                break;
            case "LegionWar.updateLegionWarUserRoleData":
                // Only a confirmation toast is shown, and the reply data is not read.
                UISystemManager.uiManager.Load_Tx_Warming("更新军团战战斗角色数据成功！", 1);
                break;
            case "LegionWar.getLegionWarList":
                OnResponseGetLegionWarList(result);
                break;
            case "LegionWar.chooseLegionWarRival":
                OnResponseChooseLegionWarRival(result);
                break;
            case "LegionWar.getLegionWarFightingData":
                OnResponseLegionWarGetFightData(result);
                break;
            case "LegionWar.getLegionWarResult":
                OnResponseGetLegionWarResult(result);
                break;
            case "LegionWar.getLegionWarEnrollInfo":
                // The enrolment info reply goes to armyWar.ViewTypeRequest with the full result
                // object.
                UISystemManager.uiManager.armyWar.ViewTypeRequest(result);
                break;
        }
    }

    void SetWorldBossMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "WorldBoss.getWorldBossInfo":
                UISystemManager.uiManager.worldBoss.SetgetWorldBossInfo(result);
                break;
            case "WorldBoss.useMyWorldBossAdditional":
                UISystemManager.uiManager.worldBoss.SetuseMyWorldBossAdditional(result);
                break;
            case "WorldBoss.challageWorldBoss":
                // The boss-battle click flag is cleared before the reply is handled, so a new
                // challenge click is accepted again.
                ScenceManager.isClickBossBattle = false;
                SetchallageWorldBoss(result);
                break;
            case "WorldBoss.getWorldBossDeadRewardInfo":
                UISystemManager.uiManager.worldBoss.SetgetWorldBossDeadRewardInfo(result);
                break;
            case "WorldBoss.pickupWorldBossDeadReward":
                // The pickup reply is matched but not acted on. Its result is ignored.
                break;
            case "WorldBoss.getWorldBossActivityIntro":
                UISystemManager.uiManager.worldBossTip.SetgetWorldBossActivityIntro(result);
                break;
            case "WorldBoss.getWorldBossState":
                UISystemManager.uiManager.worldBossTip.SetgetWorldBossState(result);
                break;
            case "WorldBoss.autoChallageWorldBoss":
                auto_boss(result);
                break;
        }
    }

    void SetActivitiesMsg(string msg, ISFSObject result)
    {
        // Activity replies map one-to-one to handlers. Unknown names are ignored.
        switch (msg)
        {
            case "Activities.getActivitiesList":
                UISystemManager.uiManager.activity.set_activity(result);
                break;
            case "Activities.getRechargeActivityInfo":
                Set_RebateInfo(result);
                break;
            case "Activities.getRechargeActivityReward":
                Update_RebateInfo(result);
                break;
            case "Activities.getDungeonRewardActivityIntro":
                SetXiaoGui(result);
                break;
        }
    }

}
