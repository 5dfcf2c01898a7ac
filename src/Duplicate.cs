/*
 * Drives the dungeon screen from server replies. SetDuplicate stores the dungeon summary in duInfo
 * and pushes it to the info panel and the city background. SetDuplicateChengInfo and
 * SetInnerCityMasterInfo feed the inner city view, and the levy methods feed the ration panel and
 * the levy UI. Each of these UI updates finds its child through GetDuplicateChild, which needs
 * onself, so before Awake has run they only log an error. Start hides or offers the hero challenge
 * entry. SetWeakGuide polls every 0.1 seconds to place tutorial arrows, with setps remembering the
 * step already shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Sfs2X;
using Sfs2X.Util;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Core;

public class Duplicate : MonoBehaviour {

	/// <summary>
	/// SetDuplicate enables this tween only when the reply has haveHeroDungeons set.
	/// ShowHeroDungeonsEntry toggles the collider and sprite below separately from it.
	/// </summary>
	public TweenScale m_heroDungeonsIcon;
	public BoxCollider m_heroDungeonsCollider;
	public UISlicedSprite m_heroDungeonsSprite;

	/// <summary>
	/// Enabled by SetDuplicate from haveQuest. ShowHeroQuestEntry toggles the collider and sprite
	/// separately.
	/// </summary>
	public TweenScale m_heroQuestIcon;
	public BoxCollider m_heroQuestCollider;
	public UISlicedSprite m_heroQuestSprite;

	/// <summary>
	/// Built in SetDuplicateChengInfo only to carry the current fight and ration through that call;
	/// it is not stored afterwards.
	/// </summary>
	public class CStrongHoldPage
	{
		public int curfight;
		public int curration;
	}

	/// <summary>
	/// Owner details of a city, filled by SetInnerCityMasterInfo and held in m_masterInfo by the
	/// time OpenMasterInfo is called.
	/// </summary>
	public class MasterInfo
	{
		public string roleName;
		public int time;
		public int wins;
		public int coinPerHour;
		public int sex;
		public int type;
		public bool self;
		public int wing;
		/// <summary>
		/// Cleared and refilled in server order on each SetInnerCityMasterInfo call.
		/// </summary>
		public List<VisitManager.HeroInfo> heros = new List<VisitManager.HeroInfo>();
	}

	public static bool first_set = true; 
	/// <summary>
	/// Keeps its defaults, including status -1, until a reply carrying a scoreReward object reaches
	/// SetDuplicateChengInfo.
	/// </summary>
	public scoreReward score_reward = new scoreReward();
	public static bool hero_challenge_state = true;

	/// <summary>
	/// Dungeon summary from the last SetDuplicate reply. dungeons and status are read with the same
	/// index per city by the city list, and masterMap maps a dungeon id to its owner name.
	/// </summary>
	public struct CDuplicateInfo
	{
		public int ration;
		public int maxration;
		public bool canlevy;
		public int remaintime;
		public string levyTips;
		public int curfight;
		public int[] dungeons;
		public int[] status;
		public Dictionary<int, string> masterMap;
	}
	public CDuplicateInfo duInfo;

	/// <summary>
	/// Holds the ration from whichever of SetDuplicate or SetDuplicateChengInfo ran last.
	/// </summary>
	public int curRation = 0;

	public MasterInfo m_masterInfo;

	/// <summary>
	/// Activity type from the latest reply. While it is non-zero, the city list shows the isS
	/// sprite on each city.
	/// </summary>
	public int activeid;

	/// <summary>
	/// Set in Awake; GetDuplicateChild returns null until then.
	/// </summary>
	private Transform onself;
	/// <summary>
	/// These strings are child paths looked up through GetDuplicateChild: the city background, the
	/// info panel, the inner city and the levy UI.
	/// </summary>
	public string duplicateBG;
	public string info;
	public string strInnerCity;
	public string ZhengjiUI;

	/// <summary>
	/// 将数据储存
	/// </summary>
	/// <param name="_result"></param>
	public void SetDuplicate(ISFSObject _result)
	{
		duInfo.ration = _result.GetInt("ration");
		duInfo.maxration = _result.GetInt("maxration");
		duInfo.canlevy = _result.GetBool("canlevy");
		duInfo.remaintime = _result.GetInt("remaintime");
		duInfo.dungeons = _result.GetIntArray("dungeons");
		duInfo.status = _result.GetIntArray("status");
		duInfo.curfight = _result.GetInt("curfight");
		duInfo.levyTips = _result.GetUtfString("levyColdTips");
		ISFSArray master = _result.GetSFSArray("master");
		activeid = _result.GetInt("activityType");
		// A new map is built on each call, so owners from an earlier reply don't linger. A
		// repeated id keeps the last name read.
		duInfo.masterMap = new Dictionary<int, string>();
		foreach (ISFSObject item in master)
		{
			int id = item.GetInt("id");
			string name = item.GetUtfString("name");

			duInfo.masterMap[id] = name;
		}

		curRation = duInfo.ration;

		m_heroDungeonsIcon.enabled = _result.GetBool("haveHeroDungeons");
		m_heroQuestIcon.enabled = _result.GetBool("haveQuest");

		// Pushes the stored summary into the info panel first, then into the city background.
		SetDuplicateMsg(duInfo);
	}

	public void SetDuplicateChengInfo(ISFSObject _result)
	{
		// Without a scoreReward key, score_reward keeps the values from the previous reply.
		if(_result.ContainsKey("scoreReward"))
		{
			ISFSObject score = _result.GetSFSObject("scoreReward");
			score_reward.status = score.GetInt("status");
			score_reward.asset = score.GetLong("asset");
			score_reward.jianghun = score.GetInt("jianghun");
			score_reward.gold = score.GetLong("gold");
			score_reward.reputation = score.GetInt("reputation");
		}
		
		CStrongHoldPage p = new CStrongHoldPage();
		p.curfight = _result.GetInt("curfight");
		Debug.Log (_result.GetInt("activityType"));
		activeid = _result.GetInt("activityType");
		p.curration = _result.GetInt("ration");
		int[] scores = _result.GetIntArray("scores");
		string master = _result.GetUtfString("master");

		curRation = p.curration;

		// Passes the static ClickChengID as the city id, together with this reply's fight, scores
		// and owner.
		SetInnerCity(p.curfight, scores, master);
		SetZhengJiJunLiang(p.curration);

		if (p.curfight > 7) //大于7关说明副本已通关。
		{
			_System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage", false);
		}
	}

	public void SetInnerCity(int curfight, int[] scores, string master)
	{
		// Logs and returns if the inner city child is missing or onself is not set yet.
		Transform _city = GetDuplicateChild(strInnerCity);
		if (_city == null)
		{
			Debug.LogError("Duplicate/SetInnerCity()/city is null");
			return;
		}
		InnerCity _scity = (InnerCity)_city.GetComponent(typeof(InnerCity));
		_scity.SetCityInfo(ClickChengID, curfight, scores, master);
	}

	public void SetInnerCityMasterInfo(ISFSObject result)
	{
		Transform _city = GetDuplicateChild(strInnerCity);
		if (_city == null)
		{
			Debug.LogError("Duplicate/SetInnerCityMasterInfo()/city is null");
			return;
		}
		InnerCity _scity = (InnerCity)_city.GetComponent(typeof(InnerCity));
		// flag为1表示未开启掠夺
		if (result.ContainsKey("flag") && result.GetInt("flag") == 1)
		{
			_scity.ShowConfirmBox(1);
			return;
		}

		// Assigns a new object rather than mutating the old one, so any reference to the previous
		// MasterInfo keeps the old data.
		m_masterInfo = new MasterInfo();
		m_masterInfo.roleName = result.GetUtfString("name");
		m_masterInfo.time = result.GetInt("lastTime");
		m_masterInfo.wins = result.GetInt("winTimes");
		m_masterInfo.self = result.GetBool("self");
		m_masterInfo.coinPerHour = result.GetInt("coin");
		m_masterInfo.sex = result.GetInt("sex");
		m_masterInfo.type = result.GetInt("type");
		m_masterInfo.wing = result.GetInt("wing");

		ISFSArray heroList = result.GetSFSArray("heroList");
		m_masterInfo.heros.Clear();
		foreach (ISFSObject item in heroList)
		{
			VisitManager.HeroInfo hero = new VisitManager.HeroInfo();
			// id为0则是主角
			hero.id = item.GetInt("heroId");
			// With id 0 the name key of the entry is not read at all.
			if (hero.id == 0)
			{
				hero.name = m_masterInfo.roleName;
			}
			else
			{
				hero.name = item.GetUtfString("name");
			}


			hero.head = item.GetUtfString("head");
			hero.quality = item.GetInt("quality");
			hero.level = item.GetInt("level");
			
			ISFSObject equips = item.GetSFSObject("equipments");
			
			// Slot key 1 fills weapon and key 2 fills armor, each from toolIndexName. A missing
			// slot leaves that field at the new HeroInfo's default.
			if (equips.ContainsKey("1"))
			{
				ISFSObject weapon = equips.GetSFSObject("1");
				hero.weapon = weapon.GetUtfString("toolIndexName");
			}
			
			if (equips.ContainsKey("2"))
			{
				ISFSObject armor = equips.GetSFSObject("2");
				hero.armor = armor.GetUtfString("toolIndexName");
			}

			m_masterInfo.heros.Add(hero);
		}



		// Opens the owner panel only once m_masterInfo and its hero list are complete.
		_scity.OpenMasterInfo();
	}

	public struct CLevyRequest
	{
		public int id;
		public int ration;
		public int waittime;
	}

	/// <summary>
	/// 征集
	/// </summary>
	/// <param name="_result"></param>
	public void SetCLevyRequest(ISFSObject _result)
	{
		// Fixed at four slots. A levylist with more than four entries throws
		// IndexOutOfRangeException. With fewer, the remaining slots stay zeroed and are passed to
		// SetZhengJiUI that way.
		CLevyRequest[] _clRequest = new CLevyRequest[4];
		ISFSArray levylist = _result.GetSFSArray("levylist");
		int i = 0;
		foreach (ISFSObject data in levylist)
		{
			_clRequest[i].id = data.GetInt("id");
			_clRequest[i].ration = data.GetInt("ration");
			_clRequest[i].waittime = data.GetInt("waittime");
			i++;
		}

		SetZhengJiUI(_clRequest);
	}

	public struct CputLevyRequest
	{
		public int remaintime;
		public int ration;
	}

	public void SetCputLevyRequest(ISFSObject _result)
	{
		CputLevyRequest _clRequest;
		_clRequest = new CputLevyRequest();
		_clRequest.ration = _result.GetInt("ration");
		_clRequest.remaintime = _result.GetInt("remaintime");
	
		// Only the info panel receives this reply; curRation is not updated here.
		SetZhengJi(_clRequest);
	}

	/// <summary>
	/// 获取副本子物体
	/// </summary>
	/// <param name="_childName"></param>
	/// <returns></returns>
	public Transform GetDuplicateChild(string _childName)
	{
		// FindChild accepts slash-separated paths, so nested names such as Info/HeroDungeons
		// resolve from onself.
		if (onself == null)
		{
			return null;
		}
		return onself.FindChild(_childName);
	}

	/// <summary>
	/// 设置副本参数
	/// </summary>
	/// <param name="_dup"></param>
	void SetDuplicateMsg(CDuplicateInfo cd)
	{
		SetDupJunLiangInfo(cd);
		SetDupBgInfo(cd.status, cd.dungeons,cd.curfight,cd.masterMap);
	}

	void SetDupBgInfo(int[] _status, int[] _dungenons, int _curfigth, Dictionary<int, string> masterMap)
	{
		Transform _dup = GetDuplicateChild(duplicateBG);
		if (_dup == null)
		{
			Debug.LogError("Duplicate/SetDupBgInfo()/_dup is null");
			return;
		}
		duplicateBGInfo _la_dupInfo = (duplicateBGInfo)(_dup.GetComponent(typeof(duplicateBGInfo)));
		_la_dupInfo.SetInfoComIn(0.3f, _status, _dungenons, _curfigth,masterMap);
	}

	void SetDupJunLiangInfo(CDuplicateInfo cd)
	{
		Transform _info = GetDuplicateChild(info);
		if (_info == null)
		{
			Debug.LogError("Duplicate/SetDupJunLiangInfo()/_info is null");
			return;
		}
		DuInfo _la_duInfo = (DuInfo)(_info.GetComponent(typeof(DuInfo)));
		// SetJunLiang is overloaded: here it gets the whole summary, in SetZhengJi the levy reply,
		// and in SetZhengJiJunLiang a bare ration count.
		_la_duInfo.SetJunLiang(cd);
	}

	void SetZhengJi(CputLevyRequest p)
	{
		Transform _info = GetDuplicateChild(info);
		if (_info == null)
		{
			Debug.LogError("Duplicate/SetZhengJi/_info is null");
			return;
		}
		DuInfo _la_duInfo = (DuInfo)(_info.GetComponent(typeof(DuInfo)));
		_la_duInfo.SetJunLiang(p);
	}

	void SetZhengJiJunLiang(int curRantion)
	{
		Transform _info = GetDuplicateChild(info);
		if (_info == null)
		{
			Debug.LogError("Duplicate/SetZhengJi/_info is null");
			return;
		}
		DuInfo _la_duInfo = (DuInfo)(_info.GetComponent(typeof(DuInfo)));
		_la_duInfo.SetJunLiang(curRantion);
	}

	public void SetZhengJiUI(CLevyRequest[] _lrInfo)
	{
		Transform _zhengji = GetDuplicateChild(ZhengjiUI);
		if(_zhengji == null)
		{
			Debug.LogError("Duplicate/SetZhengJiUI/zhengji is null");
			return;
		}
		ZhenJI _la_zhengji = (ZhenJI)_zhengji.GetComponent(typeof(ZhenJI)) ;
		_la_zhengji.SetZhengJiInfo(_lrInfo);
	}

	/// <summary>
	/// Sets onself, which every child lookup needs, and resets DupHeroManager.g_selected to -1 each
	/// time this screen wakes.
	/// </summary>
	private void Awake()
	{
		onself = this.transform;

		DupHeroManager.g_selected = -1;

		// The strong guide hides both hero entries. The weak guide hides only HeroDungeons while
		// its step is earlier than eWeak_7 in the enum's declared order.
		if (StrongGuidanceManager.isStrongGuide)
		{
			SetActive(onself.FindChild("Info/Hero_Challenge").gameObject, false);
			SetActive(onself.FindChild("Info/HeroDungeons").gameObject, false);
		}
		if (WeakGuide.isWeakGuide && WeakGuide.weakType < eWeakGuideType.eWeak_7)
		{
			SetActive(onself.FindChild("Info/HeroDungeons").gameObject, false);
		}
	}

	void Start()
	{
		// Start runs after Awake. A player at level 20 or above with the opened key stored
		// therefore gets Hero_Challenge shown again, even if Awake hid it for the strong guide.
		StartCoroutine(SetWeakGuide());


		if (_System.gamedate.GetMainDate().level < 20)
		{
			SetActive(onself.FindChild("Info/Hero_Challenge").gameObject, false);
		}
		else if (PlayerPrefs.HasKey(SdkInit.g_userName + "_heroChangeOpened"))
		{
			SetActive(onself.FindChild("Info/Hero_Challenge").gameObject, true);
		}
		else
		{
			// The PlayerPrefs key is per user name and is written only by OpenHeroChallenge, so
			// this prompt reappears on each Start until that handler has run once.
			SetActive(onself.FindChild("Info/Hero_Challenge").gameObject, false);

			Transform title = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, transform);
			title.GetComponent<NewBuildingTitle>().SetInfo("[00aeef]英雄试炼\n[000000]无限闯关，每5关根据将星结算1次奖励，可得到大量[ff2222]银两和将魂", "YXSL");
			// The handler name refers to OpenHeroChallenge below, which shows the entry and stores
			// the key.
			title.GetComponent<NewBuildingTitle>().SetRecvHandler("OpenHeroChallenge");
		}
	}

	public void ShowHeroDungeonsEntry(bool show)
	{
		m_heroDungeonsCollider.enabled = show;
		m_heroDungeonsSprite.enabled = show;
	}

	public void ShowHeroQuestEntry(bool show)
	{
		m_heroQuestCollider.enabled = show;
		m_heroQuestSprite.enabled = show;
	}

	/// <summary>
	/// Static, so it is shared by every instance; SetInnerCity passes it on as the city id.
	/// </summary>
	public static int ClickChengID = 0;

	/// <summary>
	/// Runs only for a new player with the weak guide active, after a 0.1 second wait. Each pass
	/// handles the current weakType and then starts a fresh copy of itself. Polling continues until
	/// the player is no longer new, the guide ends, or the default case is reached.
	/// </summary>
	public IEnumerator SetWeakGuide()
	{
		if (!GameDate.isNewPlay)
		{
			yield break;
		}

		yield return new WaitForSeconds(0.1f);

		if (!WeakGuide.isWeakGuide)
		{
			yield break;
		}
		
		Transform weak_ = UISystemManager.uiManager.transform.FindChild("WeakGuide");
		WeakGuide w = weak_.GetComponent<WeakGuide>();
		// The cases below treat a null arrack_ as the city list stage and point at a city entry. A
		// found Attack child is treated as the inner city stage and gets the arrow.
		Transform arrack_ = transform.FindChild("InnerCity/Attack");
		
		switch (WeakGuide.weakType)
		{
		case eWeakGuideType.eWeak_0:
		{
			if (arrack_ == null)
			{
				Transform cheng1_ = transform.FindChild("duplicateBG/Panel/List/1");
				if (cheng1_ != null)
				{
					// setps records the step whose arrow was last placed, so the arrow is set once
					// rather than on every poll. When the arrow has become inactive, setps returns
					// to -1 and the next poll places it again.
					if (setps != 0)
					{
						w.SetArrow(cheng1_.position, w.strDes[2], eArrowType.left);
						setps = 0;
						
						UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/BG").GetComponent<BoxCollider>().enabled = false;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
				else
				{
					w.SetArrowEnable(false);
					setps = -1;
				}
			}
			else
			{
				// If a city other than the one this step expects is open, the arrow is hidden and
				// setps is reset.
				if (InnerCity.ChengID != 1)
				{
					w.SetArrowEnable(false);
					setps = -1;
					break;
				}
				
				if (InnerCity.ChooseID == 7)
				{
					if (setps != 1)
					{
						w.SetArrow(arrack_.position, w.strDes[3], eArrowType.right);
						setps = 1;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
				else
				{
					if (setps != 1)
					{
						// Example: ChooseID 4 gives markNum 3, inserted between strDes[28] and
						// strDes[29]. ChooseID 7 takes the branch above with its own text.
						int markNum = 7 - InnerCity.ChooseID;
						w.SetArrow(arrack_.position, w.strDes[28] + markNum + w.strDes[29], eArrowType.right);
						setps = 1;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
			}
			break;
		}
		case eWeakGuideType.eWeak_1:
		{
			if (setps != 8)
			{
				// setps 8 makes this instantiate only once per step. The prefab's local scale and
				// position are copied after reparenting under the weak guide root, because
				// assigning parent keeps the world transform.
				GameObject WeakG_fbClear = Resources.Load("Guide/WeakGuide/WeakG_fbClear") as GameObject;
				GameObject oFMG = null;
				oFMG = Instantiate(WeakG_fbClear) as GameObject;
				Transform tran = oFMG.transform;
				tran.parent = weak_;
				tran.name = WeakG_fbClear.name;
				tran.localScale = WeakG_fbClear.transform.localScale;
				tran.localPosition = WeakG_fbClear.transform.localPosition;
				tran.FindChild("tex").GetComponent<UILabel>().text = w.strDes[32];
				
				setps = 8;
			}
			
			break;
		}
		case eWeakGuideType.eWeak_5:
		{
			if (arrack_ == null)
			{
				Transform cheng2_ = transform.FindChild("duplicateBG/Panel/List/2");
				if (cheng2_ != null)
				{
					if (setps != 2)
					{
						w.SetArrow(cheng2_.position, w.strDes[13], eArrowType.left);
						setps = 2;
						
						UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/BG").GetComponent<BoxCollider>().enabled = false;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
				else
				{
					w.SetArrowEnable(false);
					setps = -1;
				}
			}
			else
			{
				if (InnerCity.ChengID != 2)
				{
					w.SetArrowEnable(false);
					setps = -1;
					break;
				}
				
				if (InnerCity.ChooseID == 7)
				{
					if (setps != 3)
					{
						w.SetArrow(arrack_.position, w.strDes[14], eArrowType.right);
						setps = 3;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
				else
				{
					if (setps != 3)
					{
						int markNum = 7 - InnerCity.ChooseID;
						w.SetArrow(arrack_.position, w.strDes[28] + markNum + w.strDes[30], eArrowType.right);
						setps = 3;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
			}
			break;
		}
		case eWeakGuideType.eWeak_6:
		{
			if (arrack_ == null)
			{
				// On the city list this step points at the HeroDungeons entry. Inside the inner
				// city it shows the clear prefab with strDes[33] once, guarded by setps 9.
				Transform HeroDungeons_ = transform.FindChild("Info/HeroDungeons");
				if (HeroDungeons_ != null)
				{
					if (setps != 4)
					{
						w.SetArrow(HeroDungeons_.position, w.strDes[15], eArrowType.left);
						setps = 4;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
				else
				{
					setps = -1;
					w.SetArrowEnable(false);
				}
			}
			else
			{
				if (setps != 9)
				{
					GameObject WeakG_fbClear = Resources.Load("Guide/WeakGuide/WeakG_fbClear") as GameObject;
					GameObject oFMG = null;
					oFMG = Instantiate(WeakG_fbClear) as GameObject;
					Transform tran = oFMG.transform;
					tran.parent = weak_;
					tran.name = WeakG_fbClear.name;
					tran.localScale = WeakG_fbClear.transform.localScale;
					tran.localPosition = WeakG_fbClear.transform.localPosition;
					tran.FindChild("tex").GetComponent<UILabel>().text = w.strDes[33];
					
					setps = 9;
				}
			}
			break;
		}
		case eWeakGuideType.eWeak_12:
		{
			if (arrack_ == null)
			{
				Transform cheng3_ = transform.FindChild("duplicateBG/Panel/List/3");
				if (cheng3_ != null)
				{
					if (setps != 5)
					{
						w.SetArrow(cheng3_.position, w.strDes[21], eArrowType.left);
						setps = 5;
						
						UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/BG").GetComponent<BoxCollider>().enabled = false;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
				else
				{
					w.SetArrowEnable(false);
					setps = -1;
				}
			}
			else
			{
				if (InnerCity.ChengID != 3)
				{
					w.SetArrowEnable(false);
					setps = -1;
					break;
				}
				
				if (InnerCity.ChooseID == 7)
				{
					if (setps != 6)
					{
						w.SetArrow(arrack_.position, w.strDes[22], eArrowType.right);
						setps = 6;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
				else
				{
					if (setps != 6)
					{
						int markNum = 7 - InnerCity.ChooseID;
						w.SetArrow(arrack_.position, w.strDes[28] + markNum + w.strDes[31], eArrowType.right);
						setps = 6;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
			}
			break;
		}
		case eWeakGuideType.eWeak_16:
		{
			if (arrack_ == null)
			{
				// Same pattern as eWeak_12, but for the fourth city, with setps 11 and 12.
				Transform cheng3_ = transform.FindChild("duplicateBG/Panel/List/4");
				if (cheng3_ != null)
				{
					if (setps != 11)
					{
						w.SetArrow(cheng3_.position, w.strDes[34], eArrowType.left);
						setps = 11;
						
						UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/BG").GetComponent<BoxCollider>().enabled = false;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
				else
				{
					w.SetArrowEnable(false);
					setps = -1;
				}
			}
			else
			{
				if (InnerCity.ChengID != 4)
				{
					w.SetArrowEnable(false);
					setps = -1;
					break;
				}
				
				if (InnerCity.ChooseID == 7)
				{
					if (setps != 12)
					{
						w.SetArrow(arrack_.position, w.strDes[36], eArrowType.right);
						setps = 12;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
				else
				{
					if (setps != 12)
					{
						int markNum = 7 - InnerCity.ChooseID;
						w.SetArrow(arrack_.position, w.strDes[28] + markNum + w.strDes[35], eArrowType.right);
						setps = 12;
					}
					else
					{
						if (!w.arrow.active)
						{
							setps = -1;
						}
					}
				}
			}
			break;
		}
		// On the city list this step hides the arrow. Inside the inner city it shows the
		// saodangGuidee prefab at most once per role name, remembered in PlayerPrefs, so later
		// sessions skip it as well.
		case eWeakGuideType.eWeak_13:
		{
			if (arrack_ == null)
			{
				w.SetArrowEnable(false);
			}
			else
			{
				if (setps != 10)
				{
					string username = _System.gamedate.GetMainDate().userRoleName;
					if (PlayerPrefs.HasKey(username + "saodangGuidee"))
					{
						// This break leaves only the switch, so the restart below still runs and
						// polling continues.
						break;
					}
					
					GameObject WeakG_fbClear = Resources.Load("Guide/WeakGuide/saodangGuidee") as GameObject;
					GameObject oFMG = null;
					oFMG = Instantiate(WeakG_fbClear) as GameObject;
					Transform tran = oFMG.transform;
					tran.parent = weak_;
					tran.name = WeakG_fbClear.name;
					tran.localScale = WeakG_fbClear.transform.localScale;
					tran.localPosition = WeakG_fbClear.transform.localPosition;
					
					setps = 10;
					
					PlayerPrefs.SetString(username + "saodangGuidee", username + "saodangGuidee");
				}
			}
			break;
		}
		default:
		{
			// Any other weakType hides the arrow and ends polling, because the restart below is
			// never reached.
			w.SetArrowEnable(false);
			yield break;
		}
		}
		
		// Each pass starts a new coroutine rather than looping, and the 0.1 second wait at the top
		// spaces the passes.
		StartCoroutine(SetWeakGuide()); // 循环检测界面变化
	}
	
	int setps = -1; // 记录执行过了哪一步
	/// <summary>
	/// Does nothing when the object's active flag already matches the requested state.
	/// </summary>
	void SetActive(GameObject _o, bool _isShow)
	{
		if(_o.active == _isShow)
		{
			return;
		}
		_o.SetActiveRecursively(_isShow);	
	}

	/// <summary>
	/// Named in Start as the title's receive handler. Stores the per-user key, so later Starts show
	/// Hero_Challenge without the prompt.
	/// </summary>
	public void OpenHeroChallenge()
	{
		SetActive(transform.FindChild("Info/Hero_Challenge").gameObject, true);
		PlayerPrefs.SetInt(SdkInit.g_userName + "_heroChangeOpened", 1);
	}
}

/// <summary>
/// Score reward values copied from a scoreReward reply; status stays -1 until SetDuplicateChengInfo
/// copies a value in.
/// </summary>
public class scoreReward
{
	public long status = -1;
	public long asset;
	public int jianghun;
	public long gold;
	public int reputation;
}
