/*
 * Server replies and pushes for a partial NetWorld class arrive here as ISFSObject payloads from
 * the SmartFoxServer client. Each handler reads fields from the payload and passes them to UI
 * panels reached through UISystemManager.uiManager, or sends a follow-up request through
 * SendQuestionScenceInfo or Sendqestion. Many handlers first look for a named child transform
 * under the UI manager, such as "Main_UI", "_Ranking", "Armywar" or "SaoDang", so a push that
 * arrives while that screen is closed is dropped or only refreshes money. State shared with other
 * code includes static flags on RankManager, SaoDang and ScenceManager, plus UIManager fields such
 * as jump_ui and saodang_list. Battle replies start the SetBattle coroutine, and tip lists are
 * shown over time by DelayShowTips.
 */
using System.Collections;
using Sfs2X.Entities.Data;
using UnityEngine;

public partial class NetWorld : MonoBehaviour
{
    /// <summary>
    /// The first four blocks test their keys with ContainsKey, so one payload can trigger several
    /// of them. The closing switch looks only at the first entry of GetKeys, so in a payload that
    /// holds both "pick" and "newMail", only whichever key comes first is acted on.
    /// </summary>
    private void SeverDeliveryNotice(ISFSObject dataObject)
    {
        if (dataObject.ContainsKey("refreshIcon"))
        {
            Debug.Log("get_refreshIcon");

            bool _refresh = dataObject.GetBool("refreshIcon");

            Transform _UI_Main = UISystemManager.uiManager.transform.FindChild("Main_UI");
            Transform _Rank = UISystemManager.uiManager.transform.FindChild("_Ranking");

			// The ranking list is re-requested whenever the ranking panel is open, whatever the
			// refreshIcon value is.
			if (_Rank != null) {
				_System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking", false);
			}
            // Main data is fetched again only when the flag is true and the main screen is open.
            if (_refresh == true && _UI_Main != null)
            {
                _System.netWorld.SendQuestionScenceInfo("User.mainData", false);
            }
        }

         if(dataObject.ContainsKey("challengeRefreshId"))
         {
             Transform mUIManager = UISystemManager.uiManager.transform;
             // These returns leave the whole method, not just this block, so a smartEarn entry or
             // first-key action in the same payload is skipped.
             if(RankManager.going_to_atk)
                 return;

             if(!mUIManager.FindChild("_Ranking"))
                 return;
             UISystemManager.uiManager.rankingUI.case_id(dataObject);
         }
        if (dataObject.ContainsKey("smartEarn"))
        {
            Transform easyearningUI;
            ISFSObject smartEarn = dataObject.GetSFSObject("smartEarn");
            int type = smartEarn.GetInt("type");
            // Type codes 1 to 7 each select one panel callback, and any other code is ignored.
            // Every case except 5 finds its panel through GetEasyEarningUIExist and skips the call
            // when that returns null.
            switch (type)
            {
                case 1:
                    easyearningUI = GetEasyEarningUIExist();
                    if (easyearningUI != null) { easyearningUI.GetComponent<YZEasyEarnIng_UI>().OnResponseUpdateMarketPrice(smartEarn); }
                    break;
                case 2:
                    easyearningUI = GetEasyEarningUIExist();
                    if (easyearningUI != null) { easyearningUI.GetComponent<YZEasyEarnIng_UI>().OnResponseUpdateBidPrice(smartEarn); }
                    break;
                case 3:
                    easyearningUI = GetEasyEarningUIExist();
                    if (easyearningUI != null) { easyearningUI.GetComponent<YZEasyEarnIng_UI>().OnResponseNotifyHighestInNotYou(smartEarn); }
                    break;
                case 4:
                    easyearningUI = GetEasyEarningUIExist();
                    if (easyearningUI != null) { easyearningUI.GetComponent<YZEasyEarnIng_UI>().OnResponseNotifyUpdateNewBid(smartEarn); }
                    break;
                case 5:
                    // Type 5 looks for "EasyEarn_UI" directly under yzUI and calls YZSmartEarnUI
                    // on it, not YZEasyEarnIng_UI.
                    if (UISystemManager.uiManager.yzUI != null)
                    {
                        easyearningUI = UISystemManager.uiManager.yzUI.transform.FindChild("EasyEarn_UI");
                        if (easyearningUI != null) { easyearningUI.GetComponent<YZSmartEarnUI>().OnResponseNotifyBegin(); }
                    }
                    break;
                case 6:
                    easyearningUI = GetEasyEarningUIExist();
                    if (easyearningUI != null) { easyearningUI.GetComponent<YZEasyEarnIng_UI>().OnResponseUpdateLeaveCount(smartEarn); }
                    break;
                case 7:
                    easyearningUI = GetEasyEarningUIExist();
                    if (easyearningUI != null) { easyearningUI.GetComponent<YZEasyEarnIng_UI>().OnResponseEnd(smartEarn); }
                    break;
            }
        }

        string[] keys = dataObject.GetKeys();
        // An empty payload skips the dispatch.
        if (keys.Length > 0)
        {
            switch (keys[0])
            {
                case "pick":
                    _System.scence.Resoure.SeverDeliveryNoticePick(dataObject.GetSFSObject("pick"));
                    break;
                case "newMail":
                    if (dataObject.GetBool("newMail"))
                    {
                        if (UISystemManager.uiManager.transform.FindChild("Main_UI"))
                        {
                            UISystemManager.uiManager.mainInfo.new_mes("mail");
                        }
                    }
                    break;
                case "newFriend":
                    if (UISystemManager.uiManager.transform.FindChild("Main_UI"))
                    {
                        UISystemManager.uiManager.mainInfo.new_mes("friend");
                    }
                    break;
                case "rechargeSuccess":
                    // The amount is added straight to the cached main data, so the shown balance
                    // rises without fetching main data again. For example, 60 produces the toast
                    // with 60 in it and adds 60 to gold.
                    int _rechargeSuccess = dataObject.GetInt("rechargeSuccess");
                    UISystemManager.uiManager.Load_Tx_Warming("充值成功！获得" + _rechargeSuccess + "元宝", 1);
                    _System.gamedate.GetMainDate().gold += _rechargeSuccess;

                    if (UISystemManager.uiManager.mainInfo != null)
                    {
                        UISystemManager.uiManager.mainInfo.update_money();
                    }
                    break;

            }
        }
    }

	private void OnChatGetPrivateChatInfo(ISFSObject result)
    {
        sender _sendre = new sender();
        _sendre.userAccount = result.GetUtfString("userAccount");
        _sendre.sexal = FriendManager.getSexMark(result.GetInt("sex"));
        _sendre.userroleId = result.GetInt("roleId");
        _sendre.userid = result.GetInt("userId");
        _sendre.name = result.GetUtfString("name");
        _sendre.contry = _System.pubElemt.GetCountryName(result.GetInt("country"));
        string countryName = string.Empty;
        // The short code from GetCountryName is mapped to one display character. Any other code
        // leaves contry as an empty string.
        switch (_sendre.contry)
        {
            case "shu":
                countryName = "蜀";
                break;
            case "wu":
                countryName = "吴";
                break;
            case "wei":
                countryName = "魏";
                break;
        }
		_sendre.contry = countryName;

		UISystemManager.uiManager.Friend_to_Chat (_sendre, null);
    }

    private void OnRelayShowCaravanResponse(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.SetShangduiInfoFromSfs(result);
    }

    private void OnRelayRecruitCaravanResponse(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.SetShangduiType(result);
    }
    /// <summary>
    /// Once the caravan is sent, the caravan list is requested again so the panel shows its new
    /// state.
    /// </summary>
    private void OnRelaySendCaravanResponse(ISFSObject result)
    {
        SendQuestionScenceInfo("Relay.showCaravan", false);
    }

    private void OnRelayShowReceiveFriend(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.SetJiedaiInfoFromSfs(result);
    }

    private void OnRelayGetReward(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.getShangduiTransfrom().GetComponent<ShangduiUI>().ShowSendingGetRewardTips(result);
    }

    /// <summary>
    /// The order is: show the receive tip, request the list again, then refresh the money display.
    /// </summary>
    private void OnRelayReceiveFriendResponse(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.getJiedatTransfrom().GetComponent<JiedaiUI>().ShowRecvTips();
        _System.netWorld.SendQuestionScenceInfo("Relay.showReceiveFriend", false);

        UISystemManager.uiManager.yzUI.resetmoney();
    }

    private void OnRelayGetSmartEarnPageResponse(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.OnResponseGetSmartEarnPage(result);
    }

    /// <summary>
    /// Buy, bid and coin-refund replies are followed by resetmoney. The goods-refund reply below is
    /// not.
    /// </summary>
    private void OnRelaySmartEarnBuyResponse(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.OnResponseSmartEarnBuy(result);
        UISystemManager.uiManager.yzUI.resetmoney();
    }

    private void OnRelaySmartEarnBidResponse(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.OnResponseSmartEarnBid(result);
        UISystemManager.uiManager.yzUI.resetmoney();
    }
    private void OnRelaySmartEarnGetBackCoin(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.OnResponseSmartEarnGetBackCoin(result);
        UISystemManager.uiManager.yzUI.resetmoney();
    }
    private void OnRelaySmartEarnGetBackGoods(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.OnResponseSmartEarnGetBackGoods(result);
    }
    /// <summary>
    /// Walks yzUI, then EasyEarn_UI, then EasyEarnIng_UI, and stops silently at any missing level.
    /// It then reuses the same new-bid callback that smartEarn type 4 uses.
    /// </summary>
    private void OnRelaySmartEarnGetBidInfo(ISFSObject result)
    {
        if (UISystemManager.uiManager.yzUI != null)
        {
            Transform easyearningUI = UISystemManager.uiManager.yzUI.transform.FindChild("EasyEarn_UI");
            if (easyearningUI != null)
            {
                easyearningUI = easyearningUI.FindChild("EasyEarnIng_UI");
                if (easyearningUI != null)
                {
                    easyearningUI.GetComponent<YZEasyEarnIng_UI>().OnResponseNotifyUpdateNewBid(result);
                }
            }
        }
    }

    private void SetTask(ISFSObject result)
    {
        UISystemManager.uiManager.taskUI.GetTask(result);
    }

    private void SetActiveMission(ISFSObject result)
    {
        UISystemManager.uiManager.ActiveMissionUI.SetInfo(result);
    }

    private void getDrawNum(ISFSObject result)
    {
        int _index = result.GetInt("lotteryIndex");
        // SendMessage calls the receiver's method by name, so a renamed GetDrawNum or SetDrawTime
        // shows up only at runtime. The index is sent before the count.
        UISystemManager.uiManager.ActiveMissionUI.SendMessage("GetDrawNum", _index);

        int _count = result.GetInt("lotteryCount");
        UISystemManager.uiManager.ActiveMissionUI.SendMessage("SetDrawTime", _count);
    }

    private void GetDrawReward(ISFSObject result)
    {
        string _info = result.GetUtfString("tips");

        UISystemManager.uiManager.Load_Tx_Warming(_info, 1);
    }

    //----背包--
    private void OnToolGetListResponse(ISFSObject result)
    {
        // The data is stored first, and only then is the view rebuilt from it.
        UISystemManager.uiManager.bagUI.SetDataFromSfs(result);
        UISystemManager.uiManager.bagUI.UpdateShowData();
    }

    private void OnToolSellResponse(ISFSObject result)
    {
        UISystemManager.uiManager.bagUI.OnDoneSell();
    }
    private void OnToolUseResponse(ISFSObject result)
    {
        UISystemManager.uiManager.bagUI.OnDoneUse(result);
    }
    private void OnToolGetCompoundInfoResponse(ISFSObject result)
    {
        UISystemManager.uiManager.bagUI.OnGetCompoundInfoResponse(result);
    }
    private void OnToolCompoundToolResponse(ISFSObject result)
    {
        UISystemManager.uiManager.bagUI.OnCompoundToolResponse(result);
    }

    //-----好友相关
    private void OnFriendGetFriendList(ISFSObject result)
    {
        // The list is stored and shown before UpdateCurrentData runs with the same payload.
        UISystemManager.uiManager.friendUI.SetFriendList(result);
        UISystemManager.uiManager.friendUI.UpdateShowList();

        //update currentuser
        UISystemManager.uiManager.friendUI.UpdateCurrentData(result); 
    }

    
	private void OnFriendDeleteFriend(ISFSObject result)
    {
        // The Unity object-to-bool check skips everything when the friend panel is missing or
        // destroyed.
        if (UISystemManager.uiManager.friendUI)
        {
            UISystemManager.uiManager.friendUI.DeleteItem();
            UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
        }
    }

	private void OnFriendSendAddRequest(ISFSObject result)
    {
        string _msg = result.GetUtfString("msg");
		if (UISystemManager.uiManager.friendUI)
        {
            UISystemManager.uiManager.MessageBox(UISystemManager.uiManager.friendUI.transform, _msg, "RereshList");
            UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
        }
    }

	private void OnFriendApplyRequestBatch(ISFSObject result)
    {
        string _msg = result.GetUtfString("msg");


		// A null or empty msg skips both the box and UpdateCurrentData. OnFriendSendAddRequest
		// above shows the box with whatever msg holds.
		if (UISystemManager.uiManager.friendUI && _msg != null && _msg.Length > 0)
        {
            UISystemManager.uiManager.MessageBox(UISystemManager.uiManager.friendUI.transform, _msg, "RereshList");
            UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
        }
    }

	private void OnFriendSendRequestBatch(ISFSObject result)
    {
        string _msg = result.GetUtfString("msg");
		  
        if (UISystemManager.uiManager.friendUI && _msg != null && _msg.Length > 0)
        {
            UISystemManager.uiManager.MessageBox(UISystemManager.uiManager.friendUI.transform, _msg, "RereshList");
            UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
        }
    }

    private void OnFriendApproveAddRequest(ISFSObject result)
    {
    }

    private void OnFriendGetRequestList(ISFSObject result)
    {
        UISystemManager.uiManager.friendUI.SetRequestList(result);
        UISystemManager.uiManager.friendUI.UpdateShowList();

        UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
    }

    private void OnFriendGetRecommendList(ISFSObject result)
    {
        UISystemManager.uiManager.friendUI.SetRecommendList(result);
        UISystemManager.uiManager.friendUI.UpdateShowList();

        UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
    }

    private void OnFriendChatToUser(ISFSObject result)
    {
        Debug.Log("OnFriendChatToUser");
        UISystemManager.uiManager.friendUI.OnResponseChatToUser(result);
    }

    /// <summary>
    /// When no scene exists yet, the city is loaded from this payload before the visit panel is
    /// filled.
    /// </summary>
    private void OnFriendVisitFriend(ISFSObject result)
    {
        if (_System.scence == null)
        {
            LoadCity(result);
        }

        UISystemManager.uiManager.visitUI.SetDataFromSfs(result);
        UISystemManager.uiManager.visitUI.UpdateData();
    }

    /// <summary>
    /// The shown role model and battle camera are torn down before the comparison view is filled.
    /// </summary>
    private void OnFriendCompareHero(ISFSObject result)
    {
        _System.battle.showRole.DestroyShoeRoleMod();
        _System.Instance.SetBattleCamera(false);

         UISystemManager.uiManager.visitCompareUI.SetDataFromSfs(result);
         UISystemManager.uiManager.visitCompareUI.UpdateShowData();
    }


    /// <summary>
    /// Acts only when a caller has stored OptionBoxSaveData; otherwise the reply is ignored.
    /// </summary>
    private void OnFriendGetOptionInfo(ISFSObject result)
    {
        if (UISystemManager.uiManager.OptionBoxSaveData != null)
        {
            OptionBoxCommon.SaveData _savedata = UISystemManager.uiManager.OptionBoxSaveData;
            GameObject _prefab = Resources.Load("UI/Common/Option_Box_Common") as GameObject;
            GameObject _obj = Instantiate(_prefab.transform.gameObject) as GameObject;
            _obj.name = _prefab.name;
            // Setting parent keeps the world transform, so scale and local position are then reset
            // to the prefab's own values.
            _obj.transform.parent = _savedata.parent;
            _obj.layer = 8;
            _obj.transform.localScale = _prefab.transform.localScale;
            _obj.transform.localPosition = _prefab.transform.localPosition;

            bool _isfriend = result.GetBool("isFriend");
            // A friend gets the IS_FRIEND option set, and anyone else the NOT_FRIEND set.
            OptionBoxCommon.OptionType _fiendType = _isfriend ? OptionBoxCommon.OptionType.IS_FRIEND : OptionBoxCommon.OptionType.NOT_FRIEND;
            _obj.transform.GetComponent<OptionBoxCommon>().SetData(_savedata, _fiendType);
            _obj.transform.GetComponent<OptionBoxCommon>().UpdateData();

            _prefab = null;
        }
    }

	private void OnFriendClearRequest(ISFSObject result)
	{
		UISystemManager.uiManager.friendUI.ClearRequestList();
		UISystemManager.uiManager.friendUI.UpdateShowList();

		UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
	}

	//----邮件
	private void OnEmailGetFirendList(ISFSObject result)
	{
		UISystemManager.uiManager.mailUI.SetFriendList(result);
	}

	private void OnEmailGetMailListReceive(ISFSObject result)
	{
		UISystemManager.uiManager.mailUI.InboxSetList(result);
	}

	private void OnEmailGetMailListSend(ISFSObject result)
	{
		UISystemManager.uiManager.mailUI.SetOutboxList(result);
	}

	private void OnEmailReadMail(ISFSObject result)
	{
		UISystemManager.uiManager.mailUI.SetContentData(result);
	}

	private void OnEmailDeleteMail(ISFSObject result)
	{
		UISystemManager.uiManager.mailUI.OnDeleteItemSuccess();
	}

	private void OnEmailGetMailTool(ISFSObject result)
	{
		UISystemManager.uiManager.mailUI.InboxUIOnGetAttachmentSuccess();
	}

	private void OnEmailSendMail(ISFSObject result)
	{
		UISystemManager.uiManager.mailUI.OnSendMailSucc();
	}

	private void set_country(ISFSObject _result)
	{
		Debug.Log(_result.GetBool("isSuccess"));
		if (_result.GetBool("isSuccess"))
		{
			UISystemManager.uiManager.mainInfo.set_contry(_System.gamedate.GetMainDate().contryId);
            // After a successful country choice, the guide object is sent "goto_strong", and money
            // is refreshed only if the main screen is open.
            UISystemManager.uiManager.transform.FindChild("GuideDES").SendMessage("goto_strong");

			if (UISystemManager.uiManager.transform.FindChild("Main_UI") != null) {
				UISystemManager.uiManager.mainInfo.update_money ();
			}
		}
	}

	//军团战
	private void OnResponseGetLegionWarState(ISFSObject result)
	{
		int _state = result.GetInt ("legionWarState");
		UISystemManager.uiManager.armyWar.HandleGetRegionWarStateRequest (result);
	}

	private void OnResponseGetLegionWarLegionRanking(ISFSObject result)
	{
		UISystemManager.uiManager.armyWar.HandleGetArmyListRequest (result);
	}
	
	private void OnResponseGetLegionWarPersonalRanking(ISFSObject result)
	{
		UISystemManager.uiManager.armyWar.HandleGetPersonalListRequest (result);
	}

	private void OnResponseGetLegionWarList(ISFSObject result)
	{
		// Loading is switched on and off around a handling call that runs synchronously in this
		// frame.
		SetLoading(true);
		UISystemManager.uiManager.armyWar.HandleChoosingRequest (result);
		SetLoading(false);
	}
	
	private void OnResponseChooseLegionWarRival(ISFSObject result)
	{
	}

	private void OnResponseLegionWarGetFightData(ISFSObject result)
	{
		ISFSObject _battle = result.GetSFSObject("battlemsg");
		
		// A non-empty battlemsg plays the battle, and jump_ui records "legionwar" before the
		// battle starts. An empty one requests the war state again.
		if (_battle.Size () > 0)
		{
			UISystemManager.uiManager.jump_ui = "legionwar";
			 StartCoroutine (SetBattle(result));
		}
		else
		{
			_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState", false);
		}
	}
	//获取军团战结果
	private void OnResponseGetLegionWarResult(ISFSObject result)
	{
		UISystemManager.uiManager.armyWar.HandleGetLegionWarResult (result);
	}

	private void OnResponseLegionWarRequest(ISFSObject result)
	{
		string _msgType = result.GetUtfString ("msgType");
		switch (_msgType) 
		{
		// Attack and defend counts reach the war panel only when both "Armywar" and its
		// "Waring_UI" child exist.
		case "sendData":
			Transform _war = UISystemManager.uiManager.transform.FindChild ("Armywar");
			if (_war == null)
				break;

			int _a = result.GetInt ("attack");
			int _d = result.GetInt ("defend");

			if (UISystemManager.uiManager.armyWar != null)
			{
				Transform _child = UISystemManager.uiManager.armyWar.transform.FindChild("Waring_UI");
				if (_child != null)
				{
					_child.GetComponent<ArmywarWaringUI>().OnResponseChooseChangeNotify(_a, _d);
				}
			}
			break;
			
		// This case and the three after it clear the loading indicator first, even when the war
		// panel is closed.
		case "battleResult":
			_System.netWorld.SetLoading(false);
			Transform _chooing = UISystemManager.uiManager.transform.FindChild ("Armywar");
			if (_chooing != null) {
				UISystemManager.uiManager.armyWar.HandleBattleResultRequest (result); 
			}
			break;
		// An open "Waring_UI" reloads its choose list. Otherwise an open "Signup_UI" triggers a
		// fresh war-state request. With neither open, nothing happens.
		case "battleSelect":
			_System.netWorld.SetLoading(false);
			Transform _chooe = UISystemManager.uiManager.transform.FindChild ("Armywar");
			if (_chooe != null) 
			{
				if (_chooe.FindChild("Waring_UI") != null)
				{
					_chooe.FindChild("Waring_UI").GetComponent<ArmywarWaringUI>().GetChooseList();
				}
				else if (_chooe.FindChild("Signup_UI") != null)
				{
					SendQuestionScenceInfo("LegionWar.getLegionWarState", false);
				}
			}
			break;
		case "battleClose":
			_System.netWorld.SetLoading(false);
			if (UISystemManager.uiManager.transform.FindChild ("Armywar")) {
				UISystemManager.uiManager.armyWar.HandleBattleCloseRequest (result); 
			}
			break;
		case "battleOpen":
			_System.netWorld.SetLoading(false);
			Transform _open = UISystemManager.uiManager.transform.FindChild ("Armywar");
			if (_open != null) {
				if (_open.FindChild ("Waring_UI") != null) {
					_open.FindChild ("Waring_UI").GetComponent<ArmywarWaringUI> ().GetChooseList ();
				} else if (_open.FindChild ("Signup_UI") != null) {
					SendQuestionScenceInfo ("LegionWar.getLegionWarState", false);
				}
			} else 
			{
				// battleOpen differs from battleSelect only here: with the war panel closed, it
				// creates the unique ArmywarTips asset under the UI manager.
				UIManager.CreateAssestUnique("UI/Armywar/ArmywarTips", string.Empty, UISystemManager.uiManager.transform);
			}
			break;
		}
	}

	//副本----------
    private void OnResponseDungeonsGetMasterInfo(ISFSObject result)
    {
        UISystemManager.uiManager.duplicate.SetInnerCityMasterInfo(result);
    }

    /// <summary>
    /// Tips are shown on a delay, each id in kills is marked killed, and a "fail" key selects the
    /// item with that id.
    /// </summary>
    private void OnResponseDungeonsAttackHeroDungeonsBatch(ISFSObject result)
    {
        string[] _tipsResult = result.GetUtfStringArray("msgs");
        int[] _kills = result.GetIntArray("kills");

        if (_tipsResult != null)
        {
            StartCoroutine(DelayShowTips(_tipsResult));
        }
        if (_kills != null)
        {
            foreach (int _k in _kills)
            {
                UISystemManager.uiManager.heroDungeons.SetItemStatus(_k, DupHeroManager.STATUS_KILLED);
            }
        }
        if (result.ContainsKey("fail"))
        {
            UISystemManager.uiManager.heroDungeons.ClickItem(result.GetInt("fail"));
        }
    }
    //先等1.5秒，之后每隔0.5秒弹出一条提示
    IEnumerator DelayShowTips(string[] msgs)
    {
        Debug.Log(msgs.Length);
        if (msgs == null)
        {
            yield break;
        }

        // With three messages, the tips appear at 1.5, 2.0 and 2.5 seconds, and the coroutine ends
        // at 3.0 seconds.
        yield return new WaitForSeconds(1.5f);
        foreach (string msg in msgs)
        {
            UISystemManager.uiManager.Load_Tx_Warming(msg, 1);

            yield return new WaitForSeconds(0.5f);
        }
    }

    private void OnResponseDungeonsAttackMaster(ISFSObject result)
    {
        UIManager _ui = UISystemManager.uiManager;
        // The attack loading screen is opened before the battle coroutine starts.
        _ui.GetLoadUI(_ui.transform, "Loading_atk", false);

        StartCoroutine(SetBattle(result));
    }
    

    private void OnResponseDungeonsCheckHaveOwnCity(ISFSObject result)
    {
        bool _ishave = result.GetBool("isOwn");
        if (_ishave)
        {
            // If the player already owns a city, confirm box 2 is shown and no attack is sent.
            UISystemManager.uiManager.duplicate.transform.FindChild("InnerCity").GetComponent<InnerCity>().ShowConfirmBox(2);
        }
        else
        {
            // If not, the role model and battle camera are dropped, jump_ui is set to "fuben",
            // loading is shown, and attackMaster is sent with the clicked city id and giveupOwn
            // true.
            _System.battle.showRole.DestroyShoeRoleMod();
            _System.Instance.SetBattleCamera(false);
            UISystemManager.uiManager.jump_ui = "fuben";
            UIManager _ui = UISystemManager.uiManager;
            _ui.GetLoadUI(_ui.transform, "Loading_atk", false);
            SFSObject _data = new SFSObject();
            _data.PutInt("mainId", Duplicate.ClickChengID);
            _data.PutBool("giveupOwn", true);
            _System.netWorld.Sendqestion("Dungeons.attackMaster", _data, false);
        }
    }

	private void showFeastArmyResult(ISFSObject result)
	{
		// The window is loaded and then looked up by name. If the lookup fails, the reply is only
		// logged.
		UISystemManager.uiManager.GetLoadWondows ("Activity/FeastArmy_UI");
		Transform _feast = UISystemManager.uiManager.transform.FindChild ("FeastArmy_UI");
		if (_feast == null) {
			Debug.Log ("找不到犒赏三军界面");
			return;
		}
		
		_feast.GetComponent<Activity_Part_Manager> ().SetFeast (result);
	}
	
	private void getFeastArmyResult(ISFSObject result)
	{
		int _ration = result.GetInt ("ration");
		UISystemManager.uiManager.Load_Tx_Warming ("获得军粮x"+_ration, 1);
	}

    //副本精英副本列表
    private void OnResponseDungeonsGetHeroDungeonsPage(ISFSObject result)
    {
        UISystemManager.uiManager.heroDungeons.transform.GetComponent<DupHeroManager>().SetDataFromSfs(result);
    }
	
	/// <summary>
	/// The sweep info is applied only while the "SaoDang" panel exists.
	/// </summary>
	private void Set_con_battle(ISFSObject result)
	{
		if (UISystemManager.uiManager.transform.FindChild("SaoDang") == null) 
		{
			Debug.Log ("找不到扫荡界面");
			return;
		}
		
		UISystemManager.uiManager.SaoDang.SetInfo (result);
	}


	private void Set_SaoDang_Once(ISFSObject result)
	{
		// The current Count becomes the key for the next stored result, so keys run 0, 1, 2 and so
		// on while nothing is removed.
		int _index = UISystemManager.uiManager.saodang_list.Count;
		// The per-use time is copied to the static field, and the UI is told, only when the value
		// differs from the stored one.
		if(result.ContainsKey("perUseTime"))
		{
			int _t = result.GetInt("perUseTime");
			if(_t != SaoDang.perusetime)
			{
				SaoDang.perusetime = _t;
				UISystemManager.uiManager.SetChange_SaodangTimes();
			}
		}

		// While saodang_last is set, this one result is not stored and the flag is cleared, so
		// only the next result is skipped.
		if (!SaoDang.saodang_last) 
		{
			UISystemManager.uiManager.saodang_list.Add (_index, result);
		}
		else
		{
			SaoDang.saodang_last = false;
		}

		// With the sweep panel closed, the result is still stored above, but only the money
		// display is refreshed.
		if (UISystemManager.uiManager.transform.FindChild ("SaoDang") == null) 
		{
			if (UISystemManager.uiManager.transform.FindChild("Main_UI") != null)
			{
				UISystemManager.uiManager.mainInfo.update_money();
			}
			return;
		}

		// A single result is played, with one ration taken off, only when sao_count is zero.
		if (UISystemManager.uiManager.SaoDang.sao_count == 0) 
		{
			UISystemManager.uiManager.SaoDang._ration--;
			UISystemManager.uiManager.SaoDang.SaoDang_Once (result);
		}
	}

	private void Set_SaoDang_All(ISFSObject result)
	{
		// time_can_go is cleared before the panel check, so it ends false even when the panel is
		// closed.
		SaoDang.time_can_go = false;

		if (UISystemManager.uiManager.transform.FindChild ("SaoDang") == null) 
		{
			UnityEngine.Debug.Log ("找不到扫荡界面");
			return;
		}
		
		UISystemManager.uiManager.SaoDang.set_quickly ();
		UISystemManager.uiManager.SaoDang.SaoDangAll (result);
	}

	private void get_full_reward()
	{
		UISystemManager.uiManager.duplicate.transform.FindChild("InnerCity").GetComponent<InnerCity>().close_full_reward();
	}

    // worldboss
    private void OnResponseworldBossRequest(ISFSObject result)
    {
        // 野外打BOSS的时候，收到活动通知，会弹出“活动已经开启”，这时候点击会出错
        if (ScenceManager.isClickBossBattle)
            return;


        Transform _trans = UISystemManager.uiManager.transform;

        // && binds tighter than ||. Either the boss is shown for the player with the main screen
        // open, or it is shown for the visited friend's user and role ids with the visit screen
        // open; both branches also require that no battle UI exists.
        if (_System.gamedate.isShowBoss() && _trans.FindChild("Main_UI") != null && _trans.FindChild("BattlerUI") == null||
            _System.gamedate.isShowBoss(ScenceManager.accessfrienduserID,ScenceManager.accessfriendroleID) &&_trans.FindChild("Visit_UI") != null && _trans.FindChild("BattlerUI") == null)
        {
            switch (result.GetUtfString("msgType"))
            {
                case "activityOpen":
                    SFSObject _objReq1 = new SFSObject();
                    // The open notice asks for boss info with rankType 0. The update notice
                    // refreshes the boss panel, and the close notice requests the dead-boss reward
                    // info.
                    _objReq1.PutInt("rankType", 0);
                    Sendqestion("WorldBoss.getWorldBossInfo", _objReq1, false);
                    break;
                case "activityUpdate":
                    UISystemManager.uiManager.worldBoss.GetBossInfo();
                    break;
                case "activityClose":
                    SendQuestionScenceInfo("WorldBoss.getWorldBossDeadRewardInfo", false);
                    break;
            }
        }
    }
}
