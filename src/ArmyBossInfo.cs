/*
 * Drives the legion boss panel. Server replies come in through the public Set… methods, are copied
 * into the ArmyBoss data object, and are then pushed to the labels, sprites and damage-ranking
 * rows. Two self-restarting coroutines count down the challenge cooldown and the activity time
 * once per second. SetArmyBossUIInfo stops all coroutines before restarting them, so each refresh
 * has at most one countdown of each kind. ClickEvent switches on a name string and checks local
 * state, gold or jianghun before sending a LegionBoss request. SetgetLegionBossInfo must run
 * before the support handlers, because it is the only shown place that creates
 * ArmyBoss.addittional.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ArmyBossInfo : MonoBehaviour {
	[SerializeField]
	private UILabel CoolTime;//冷却时间
	[SerializeField]
	private UILabel effectEx;
	[SerializeField]
	private UILabel experience;
	[SerializeField]
	private UILabel num;
	[SerializeField]
	private UILabel prestige;
	[SerializeField]
	private UILabel Countdown;
	[SerializeField]
	private UISprite expand;
	[SerializeField]
	private Transform DamgeRank;
	[SerializeField]
	private UIDragPanelContents Dragnum;
	[SerializeField]
	private UILabel damge;
	[SerializeField]
	private UILabel BossName;
	[SerializeField]
	private UILabel percentage;
	[SerializeField]
	private Transform CoolTimeIcon;
	[SerializeField]
	private UILabel auto;
	[SerializeField]
	private UILabel bossIntro;
	[SerializeField]
	private UISprite auto_atk;
	public string[] strEx;
	public string[] TipExplain;
	[SerializeField]
	private Transform autoboss;
	[SerializeField]
	private UISprite gou;
	/// <summary>
	/// Filled field by field from server replies; its addittional field stays null until
	/// SetgetLegionBossInfo runs.
	/// </summary>
	public CArmyBossInfo ArmyBoss = new CArmyBossInfo();
	private bool isUpdateTime;
	/// <summary>
	/// Number of fake ranking entries that StartTest builds.
	/// </summary>
	public int hh = 10;
	
	void Awake()
	{
		if (GameDate.vippower.vip_boss)
		{
			Set_autoboss(true);
		}
		else
		{
			Set_autoboss(false);
		}
	}
	void Set_autoboss(bool type)
	{
		autoboss.gameObject.SetActiveRecursively(type);	
	}
	
	void StartTest()
	{
		ArmyBoss.baseHitPoint = 10000;
		ArmyBoss.hurtRankList = new HurtRank[hh];
		for (int i = 0; i < hh; i++) {
			ArmyBoss.hurtRankList[i] = new HurtRank();
			
			ArmyBoss.hurtRankList[i].damage = (100-i)*10;
			ArmyBoss.hurtRankList[i].rankId = i;
			ArmyBoss.hurtRankList[i].userRoleName = Random.Range(0,100)+"sssss";
		}
		StartCoroutine (SetDamgeRank());
	}
	
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.A))
		{
		}
	}
	
	public void Set_AtuoBoss( bool type )
	{
		gou.enabled =type;
		MyArmyGroup.autoArmyboss = type;
	}
	
	public  void SetgetLegionBossInfo(Sfs2X.Entities.Data.ISFSObject result)
	{
		ArmyBoss.bossId = result.GetInt ("bossId");
		ArmyBoss.bossName = result.GetUtfString ("bossName");
		ArmyBoss.state = result.GetInt ("state");
		ArmyBoss.hitPoint = result.GetLong ("hitPoint");
		ArmyBoss.bossLevel = result.GetInt ("bossLevel");
		ArmyBoss.baseHitPoint = result.GetLong ("baseHitPoint");
		ArmyBoss.bossIntro = result.GetUtfString ("bossIntro");
        if (result.ContainsKey("autoChallenge"))
        {
            Set_AtuoBoss(result.GetBool("autoChallenge"));
        }
		
		// When the reply has no hurtRankList, the previous ranking array is kept.
		Sfs2X.Entities.Data.ISFSArray iSFSArray = result.GetSFSArray ("hurtRankList");
		if (iSFSArray != null) {
			int count = iSFSArray.Count;
			ArmyBoss.hurtRankList = new HurtRank[count];
			for (int i = 0; i < count; i++) {
				ArmyBoss.hurtRankList[i] = new HurtRank ();
				
				ArmyBoss.hurtRankList[i].damage = iSFSArray.GetSFSObject (i).GetLong ("damage");
				ArmyBoss.hurtRankList[i].rankId = iSFSArray.GetSFSObject (i).GetInt ("randId");
				ArmyBoss.hurtRankList[i].userRoleName = iSFSArray.GetSFSObject (i).GetUtfString ("userRoleName");
			}
		}

		Sfs2X.Entities.Data.ISFSObject additional = result.GetSFSObject ("additional");
		// A new Addittional is created on every reply. If the additional object is missing, all
		// support values fall back to its defaults and the old counts are discarded.
		ArmyBoss.addittional = new Addittional ();
        if (additional != null)
        {
            if (additional.ContainsKey("costGold"))
            {
                ArmyBoss.addittional.costGold = additional.GetInt("costGold");
            }
            ArmyBoss.addittional.maxUseCount = additional.GetInt("maxUseCount");
            if (additional.ContainsKey("costJianghun"))
            {
                ArmyBoss.addittional.costJianghun = additional.GetInt("costJianghun");
            }
            ArmyBoss.addittional.useCount = additional.GetInt("useCount");
            if (additional.ContainsKey("effectTips"))
            {
                ArmyBoss.addittional.effectTips = additional.GetUtfString("effectTips");
            }
        }
		
		ArmyBoss.myDamage = result.GetLong ("myDamage");
		ArmyBoss.challageCooldownLeaveTime = result.GetInt ("challageCooldownLeaveTime");
		ArmyBoss.battleTotalExperience = result.GetInt ("battleTotalExperience");
		ArmyBoss.activityLeaveTime = result.GetInt ("activityLeaveTime");
		ArmyBoss.battleTotalReputation = result.GetInt ("battleTotalReputation");
		ArmyBoss.challageCooldownCostGold = result.GetInt ("challageCooldownCostGold");
		ArmyBoss.autoChallageCostGold = result.GetInt ("autoChallageCostGold");
		auto.text = "自动挑战(首充特权)";
		// While the auto-challenge lock is on, the auto_atk sprite is shown; this method only ever
		// enables it.
		if(UIManager.legiondboss_lock)
		{
			auto_atk.enabled = true;	
		}
		SetArmyBossUIInfo ();
	}
	
    public  void SetuseMyLegionBossAdditional(Sfs2X.Entities.Data.ISFSObject result)
	{
		if (!result.GetBool ("isSuccess")) {
			return;
		}
        if (result.ContainsKey("costGold"))
        {
            ArmyBoss.addittional.costGold = result.GetInt("costGold");
        }
        ArmyBoss.addittional.maxUseCount = result.GetInt("maxUseCount");
        if (result.ContainsKey("costJianghun"))
        {
            ArmyBoss.addittional.costJianghun = result.GetInt("costJianghun");
        }
        ArmyBoss.addittional.useCount = result.GetInt("useCount");
        if (result.ContainsKey("effectTips"))
        {
            ArmyBoss.addittional.effectTips = result.GetUtfString("effectTips");
        }
		SetSupport ();
	}
	public void SetaccelerateLegionBossChallageCooldownTime(Sfs2X.Entities.Data.ISFSObject result)
	{
		if (!result.GetBool ("isSuccess")) {
			return;
		}
		ArmyBoss.challageCooldownLeaveTime = 0;
		if(UIManager.legiondboss_lock)
		{
			_System.netWorld.SendQuestionScenceInfo("LegionBoss.autoChallageLegionBoss",false);//自动挑战
		}
	}
	//判断是否还可以使用神力	
	public bool isCanSupport()
	{
		// Example: with useCount 3 and maxUseCount 3 this returns false; a maxUseCount of 0 blocks
		// support from the start.
		if (ArmyBoss.addittional.useCount >= ArmyBoss.addittional.maxUseCount) {
			return false;
		}
		return true;
	}
	IEnumerator SetchallageCooldownLeaveTime()
	{
		CoolTime.text = strEx[3]+"  "+(ArmyBoss.challageCooldownLeaveTime/60).ToString()+":"+(ArmyBoss.challageCooldownLeaveTime%60).ToString();
		yield return new WaitForSeconds (1.0f);
		ArmyBoss.challageCooldownLeaveTime --;

		if (ArmyBoss.challageCooldownLeaveTime <= 0) {
			CoolTime.text = string.Empty;
			CoolTimeIcon.GetComponent<BoxCollider>().enabled = false;
			CoolTimeIcon.GetChild(0).GetComponent<UISlicedSprite>().enabled = false;
			yield break;
		}
			
		StartCoroutine (SetchallageCooldownLeaveTime());
	}

	private void SetArmyBossUIInfo()
	{
		SetSupport ();
		damge.text = ArmyBoss.myDamage.ToString()+"("+(((float)ArmyBoss.myDamage/(float)ArmyBoss.baseHitPoint)*100.0f).ToString("F2")+"%)";
		BossName.text = "Lv."+ArmyBoss.bossLevel.ToString()+" "+ArmyBoss.bossName;
		experience.text = strEx[0] + ArmyBoss.battleTotalExperience.ToString();
		prestige.text = strEx[1] + ArmyBoss.battleTotalReputation.ToString();
		percentage.text = "(" + (((float)ArmyBoss.hitPoint/(float)ArmyBoss.baseHitPoint)*100.0f).ToString("F2")+ "%)";
		bossIntro.text = ArmyBoss.bossIntro;
        // Stopping every coroutine first keeps a repeated refresh from running two countdowns that
        // would each decrement the same counter once per second. It also halts a ranking rebuild
        // in progress.
        StopAllCoroutines();

        if (ArmyBoss.challageCooldownLeaveTime > 0)
        {
            CoolTime.text = string.Empty;
            CoolTimeIcon.GetComponent<BoxCollider>().enabled = true;
            CoolTimeIcon.GetChild(0).GetComponent<UISlicedSprite>().enabled = true;
            // Started by name, so the string must match the coroutine method's name.
            StartCoroutine("SetchallageCooldownLeaveTime");
        }

		if (ArmyBoss.activityLeaveTime > 0) {
			StartCoroutine("SetactivityLeaveTime");
		}

		if (ArmyBoss.hurtRankList != null) {
			StartCoroutine (SetDamgeRank());
		}

        // State 3 opens a single-button popup showing TipExplain[4] with the activityClose action;
        // other states open nothing.
        switch (ArmyBoss.state)
        {
            case 3:
                Transform shop_pop = UISystemManager.uiManager.GetComponent<PopUpsManager>().InstancePopUps();
                PopUps pop = shop_pop.GetComponent<PopUps>();
                pop.InitInfo("确定", "chance", TipExplain[4], PopUps.EnType.singleType, PopUps.EnScence.Scenc, PopUps.ActionType.activityClose);
                break;
        }
    }
    private void SetSupport()
    {
        effectEx.text = "效果(" + ArmyBoss.addittional.useCount + "/" + ArmyBoss.addittional.maxUseCount + "):\n" + ArmyBoss.addittional.effectTips;
        if (ArmyBoss.addittional.costJianghun == -1)
        {
            expand.spriteName = "gold";
            num.text = ArmyBoss.addittional.costGold.ToString();
        }
        else
        {
            expand.spriteName = "jianghun";
            num.text = ArmyBoss.addittional.costJianghun.ToString();
        }
	}
	IEnumerator SetactivityLeaveTime()
	{
		Countdown.text = (ArmyBoss.activityLeaveTime / 60).ToString() + ":" + (ArmyBoss.activityLeaveTime % 60).ToString();
		yield return new WaitForSeconds (1.0f);
		ArmyBoss.activityLeaveTime --;
		if (ArmyBoss.activityLeaveTime <= 0) {
			Countdown.text = string.Empty;
			yield break;
		}
		StartCoroutine (SetactivityLeaveTime());
	}
	IEnumerator SetDamgeRank()
	{
		int count = DamgeRank.GetChildCount ();
		string _color = string.Empty;
		if (count == ArmyBoss.hurtRankList.Length) {
			for (int i = 0; i < count; i++) {
				Transform tr = DamgeRank.GetChild(i);
				UILabel uName = ((Transform)tr.transform.FindChild("name")).GetComponent<UILabel>();
				UILabel uDamge = ((Transform)tr.transform.FindChild("damge")).GetComponent<UILabel>();
				// The first three ranks get their own NGUI color tag; every later rank is gray.
				switch(i){
				case 0: _color = "[dd23ff]";
					break;
				case 1: _color = "[239fff]";
					break;
				case 2: _color = "[2eff42]";
					break;
				default : _color = "[c0c0c0]";
					break;
				}
				uName.text = _color+(i+1)+"."+ArmyBoss.hurtRankList[i].userRoleName;
				uDamge.text = _color+ArmyBoss.hurtRankList[i].damage.ToString()+"("+(((float)ArmyBoss.hurtRankList[i].damage/(float)ArmyBoss.baseHitPoint)*100.0f).ToString("F2")+"%)";
				}
			yield break;
		}
			// Destroy takes effect at the end of the frame. Yielding the returned bool resumes the
			// coroutine on the next frame, after the old rows are gone and before the new ones are
			// added.
			yield return isDeleteChild(count);
		Vector3 pos = Dragnum.transform.localPosition;
		for (int i = 0; i < ArmyBoss.hurtRankList.Length; i++) {
			GameObject tempObject = Instantiate(Dragnum.transform.gameObject) as GameObject;
			tempObject.transform.parent = DamgeRank;
			tempObject.transform.localScale = Vector3.one;
			// Each clone sits 30 units below the previous one, starting 30 below the template: a
			// template at y 0 puts rows at -30, -60, -90.
			pos.y += (-30);
			tempObject.transform.localPosition = pos;
			tempObject.name = i.ToString();
			UILabel uName = ((Transform)tempObject.transform.FindChild("name")).GetComponent<UILabel>();
			UILabel uDamge = ((Transform)tempObject.transform.FindChild("damge")).GetComponent<UILabel>();
			switch(i){
			case 0: _color = "[dd23ff]";
				break;
			case 1: _color = "[239fff]";
				break;
			case 2: _color = "[2eff42]";
				break;
			default : _color = "[c0c0c0]";
				break;
			}
			uName.text = _color+(i+1)+"."+ArmyBoss.hurtRankList[i].userRoleName;
			uDamge.text = _color+ArmyBoss.hurtRankList[i].damage.ToString()+"("+(((float)ArmyBoss.hurtRankList[i].damage/(float)ArmyBoss.baseHitPoint)*100.0f).ToString("F2")+"%)";
		}
		
		yield break;
	}
	bool isDeleteChild(int count)
	{
		for (int i = 0; i < count; i++) {
			Destroy(DamgeRank.GetChild (i).gameObject);
		}
		return true;
	}
	void SendCoolTime()
	{
		if (_System.gamedate.GetMainDate().gold < 50) {//消费金币不足
			UISystemManager.uiManager.Warm_Less_gold();return;
		}
		_System.netWorld.SendQuestionScenceInfo("LegionBoss.accelerateLegionBossChallageCooldownTime",false);
	}
	
	void SendSupport()
	{
		if (_System.gamedate.GetMainDate().gold < ArmyBoss.addittional.costGold) {//消费金币不足
			UISystemManager.uiManager.Load_Tx_Warming(TipExplain[4],1);return;
		}
		_System.netWorld.SendQuestionScenceInfo("LegionBoss.useMyLegionBossAdditional",false);
	}
	void ClickEvent(string _name)
	{
		switch(_name)
		{
		case "Battle" :		
			if (MyArmyGroup.autoArmyboss) {
				UISystemManager.uiManager.Load_Tx_Warming("离线挂机boss中",2);
				return ;
			}
			if(UIManager.legiondboss_lock)
			{
				UISystemManager.uiManager.Load_Tx_Warming("自动挑战Boss中",2);return;
			}
			//冷却中...
			if(ArmyBoss.challageCooldownLeaveTime > 0)
			{
				UISystemManager.uiManager.Load_Tx_Warming(TipExplain[0],2);return;
			}
			ScenceManager.isClickBossBattle = true;
			//请求挑战
			_System.netWorld.SendQuestionScenceInfo("LegionBoss.challageLegionBoss",true);			
			break;
		case "Close" :			
			_System.netWorld.SendQuestionScenceInfo("Legion.isInLegion",true);
			break;
		case "CoolTime":
			if (ArmyBoss.challageCooldownLeaveTime <= 0) {
				return ;
			}
			// The shown price is the remaining seconds times challageCooldownCostGold: 120 seconds
			// at 2 reads 240.
			UISystemManager.uiManager.GoldUseMessageBox(transform,"ArmyBossCollTime",50,"SendCoolTime",TipExplain[1]+(ArmyBoss.challageCooldownLeaveTime*ArmyBoss.challageCooldownCostGold).ToString()+TipExplain[5]);
			break;
		case "Support":
			if(!isCanSupport())
			{
				UISystemManager.uiManager.Load_Tx_Warming(TipExplain[2],2);return;
			}
			// Without enough jianghun, a gold confirmation box offers SendSupport instead; with
			// enough, the request goes out directly.
			if (_System.gamedate.GetMainDate().jianghun < ArmyBoss.addittional.costJianghun) {
				UISystemManager.uiManager.GoldUseMessageBox(transform,"ArmyBossSupport",50,"SendSupport",TipExplain[3]);
				return ;
			}
			_System.netWorld.SendQuestionScenceInfo("LegionBoss.useMyLegionBossAdditional",false);
			break;
		}
	}
}
/// <summary>
/// Plain data holder for one boss-info reply; the two time fields are seconds, counted down in
/// place by the panel's coroutines.
/// </summary>
public class CArmyBossInfo{
	public int bossId;
	public string bossName;
	public int state;
	public long hitPoint;
	public long baseHitPoint;
	public int bossLevel; 		//挑战中boss等级
	public string bossIntro; 	//挑战中boss介绍
	public HurtRank[] hurtRankList;
	public Addittional addittional;
	public long myDamage;
	public int challageCooldownLeaveTime;//剩余冷却时间
	public int activityLeaveTime; //本期到期时间
	public int battleTotalExperience;//本期经验
	public int battleTotalReputation;//本期声望
	public int challageCooldownCostGold; //冷却花费元宝
	public int autoChallageCostGold; //自动挑战花费
}
