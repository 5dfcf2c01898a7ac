/*
 * Shows the world-boss panel from server replies. SetgetWorldBossInfo copies a reply into a
 * private WorldBoss, then SetBossInfo redraws the life bar, cooldown, additional cost and damage
 * ranks; a state of 2 also requests the dead-reward info. SetgetWorldBossDeadRewardInfo hands the
 * drops to the scene and hides the bars through BossDeath. The rank tabs change rank_mode and
 * request the info again. The statics auto_worldboss and challageCooldownLeaveTime are shared with
 * other classes, and Update destroys the panel once the parent UI it needs is gone.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class WorldBossManager : MonoBehaviour {
	#region Mono
	[SerializeField]
	private UISlider bossLife;
	[SerializeField]
	private UILabel coolTime;
	[SerializeField]
	private UILabel effect;
	[SerializeField]
	private UILabel cost;
	[SerializeField]
	private UILabel lifeVale;
	[SerializeField]
	private UILabel myDamage;	
	[SerializeField]
	private Transform DamageList;
	[SerializeField]
	private Transform DamageNameList;	
	[SerializeField]
	private string miaoStr;
	[SerializeField]
	private string myDamageStr;
	[SerializeField]
	private UILabel bossName;
	[SerializeField]
	private UISprite costIcon;
	[SerializeField]
	private UILabel exmain;
	[SerializeField]
	private string[] exmainStr;
	[SerializeField]
	private UILabel bossDeath;

	[SerializeField]
	private UILabel auto;

	[SerializeField]
	private UISprite auto_atk;

	[SerializeField]
	private BossClick b_c;

	[SerializeField]
	private UISlicedSprite my_rank;

	[SerializeField]
	private UISlicedSprite all_rank;
	#endregion

	/// <summary>
	/// Reused across replies; each SetgetWorldBossInfo call overwrites its fields.
	/// </summary>
	private WorldBoss boss = new WorldBoss();

	/// <summary>
	/// Public copy of the cooldown in seconds; SetCoolTime lowers it on each tick.
	/// </summary>
	public static int challageCooldownLeaveTime;

	/// <summary>
	/// 0 sends rankType 0 and 1 sends rankType 1; only Set_BossRankType sets it.
	/// </summary>
	int rank_mode;


	/// <summary>
	/// Holds 1 or -1. BossClick.ui_move uses it as the back button's x scale and negates it on each
	/// slide.
	/// </summary>
	public int isClick = -1;
	

	/// <summary>
	/// Auto-challenge flag shared with BossClick and WorldBossTip; it is updated from
	/// "autoChallenge" whenever a reply contains that key.
	/// </summary>
	public static bool auto_worldboss = false;

	public void SetgetWorldBossInfo(ISFSObject result)
	{
		// The key is optional, so the flag keeps its earlier value when the reply leaves it out.
		if(result.ContainsKey("autoChallenge")){
			auto_worldboss = result.GetBool("autoChallenge");
		}
		boss.bossId = result.GetInt("bossId");
		boss.bossName = result.GetUtfString("bossName");
		boss.state = result.GetInt("state");
		boss.hitPoint = result.GetLong("hitPoint");
		boss.baseHitPoint = result.GetLong("baseHitPoint");
		boss.myDamage = result.GetLong("myDamage");
		boss.challageCooldownLeaveTime = result.GetInt("challageCooldownLeaveTime");
		boss.autoChallageCostGold = result.GetInt("autoChallageCostGold");
		
		// Reset first so no values from an earlier reply remain, then filled from the nested
		// "additional" object.
		boss.addittional = default(Addittional);
		ISFSObject additional = result.GetSFSObject("additional");
		boss.addittional.costGold = additional.GetInt("costGold");
		boss.addittional.costJianghun = additional.GetInt("costJianghun");
		boss.addittional.effectTips = additional.GetUtfString("effectTips");
		boss.addittional.maxUseCount = additional.GetInt("maxUseCount");
		boss.addittional.useCount = additional.GetInt("useCount");
		
		ISFSArray hurtRankList = result.GetSFSArray("hurtRankList");
		boss.hurtRankList = new HurtRank[hurtRankList.Count];
		// foreach gives no index, so i tracks the slot. The array is sized to the reply's count,
		// so each entry gets its own slot.
		int i=0;
		foreach(ISFSObject it in hurtRankList)
		{
			boss.hurtRankList[i].rankId = it.GetInt("rankId");
			boss.hurtRankList[i].damage = it.GetLong("damage");
			boss.hurtRankList[i].userRoleName = it.GetUtfString("userRoleName");
			i++;
		}

		SetBossInfo();
		// State 2 is the dead state here: SetBossInfo skips the countdown for it, and the
		// dead-reward info is requested.
		if(boss.state == 2)
			_System.netWorld.SendQuestionScenceInfo("WorldBoss.getWorldBossDeadRewardInfo",false);

	
		challageCooldownLeaveTime = boss.challageCooldownLeaveTime;

		auto.text = "自动挑战(首充特权)";

		// A tick set earlier by BossClick.auto_boss stays shown after the panel is redrawn.
		if(UIManager.worldboss_lock){
			auto_atk.enabled = true;
		}
	}
	
	public void SetuseMyWorldBossAdditional(ISFSObject result)
	{
		// A failed use leaves the stored additional and its labels unchanged.
		if(!result.GetBool("isSuccess"))
			return;
		
		boss.addittional.costGold = result.GetInt("costGold");
		boss.addittional.costJianghun = result.GetInt("costJianghun");
		boss.addittional.effectTips = result.GetUtfString("effectTips");
		boss.addittional.maxUseCount = result.GetInt("maxUseCount");
		boss.addittional.useCount = result.GetInt("useCount");
		
		SetTitle();
	}

	void Start(){

		coolTime.text = exmainStr[2];

		// In boss mode the linked BossClick is clicked from code; what that does depends on that
		// button's name.
		if(_System.gamedate.isShowBoss()){
			b_c.OnClick();
		}
	
	}

	void Update(){

		// The panel stays only under a matching parent. Outside boss mode it needs a Visit_UI
		// child of the UI root, and in boss mode a Main_UI child; without it the panel destroys
		// itself.
		if(!_System.gamedate.isShowBoss()
		   &&UISystemManager.uiManager.transform.FindChild("Visit_UI")==null){
			Destroy(transform.gameObject);
			return;
		}

		if(_System.gamedate.isShowBoss() && UISystemManager.uiManager.transform.FindChild("Main_UI") == null){
			Destroy(transform.gameObject);
			return;
		}
	}

	/// <summary>
	/// 获得boss战死亡信息
	/// </summary>
	/// <param name="result">id,toolIndxName</param>
	public void SetgetWorldBossDeadRewardInfo(ISFSObject result)
	{
		
		// Each reward entry becomes a boss-type drop item.
		List<BossDropItem.CDropItem> list = new List<BossDropItem.CDropItem>();
		ISFSArray sfsarr = result.GetSFSArray("list");
		foreach(ISFSObject it in sfsarr)
		{
			var item=new BossDropItem.CDropItem();
			item.id = it.GetInt("id");
			item.toolIndexName = it.GetUtfString("toolIndexName");
			item.type = DropItemType.boss;
			list.Add(item);
		}

			Transform tBoss = _System.scence.transform.FindChild("Boss"); 
		// The Boss object is created when the scene lacks it, so the drop list always has a
		// holder.
		if(tBoss==null){
			tBoss =	_System.scence.InitBossTransfrom();
		}
		tBoss.GetComponent<BossDropItem>().ItemList = list;


		// The scene's BossDeath runs before the panel's own BossDeath, which also stops the
		// cooldown coroutine.
		_System.scence.BossDeath();
		BossDeath();
	}

	public void GetBossInfo(){
		SFSObject sfso = new SFSObject();
		// Any rank_mode other than 0 sends rankType 1.
		if(rank_mode == 0){
			sfso.PutInt("rankType", 0);
		}else{
			sfso.PutInt("rankType", 1);
		}
		_System.netWorld.Sendqestion("WorldBoss.getWorldBossInfo",sfso,false);
	}

	/// <summary>
	/// Swaps the highlighted tab sprite and requests the boss info again with the new rank type.
	/// </summary>
	public void Set_BossRankType(int type){
		if(type == 0){
			rank_mode = 0;
			my_rank.spriteName = "now_rank";
			all_rank.spriteName = "rank_bg";
		}else{
			rank_mode = 1;
			all_rank.spriteName = "now_rank";
			my_rank.spriteName = "rank_bg";
		}

		GetBossInfo();
	}
	
	void BossDeath(){

		StopAllCoroutines();
		coolTime.text = "已成功击败Boss";
		bossName.enabled = false;
		lifeVale.enabled = false;
		// Disables the UISlicedSprite on every child of the life slider, so each child must carry
		// one.
		for(int j = bossLife.transform.GetChildCount(),i=0;i<j;i++){
				bossLife.transform.GetChild(i).GetComponent<UISlicedSprite>().enabled = false;
		}
		bossDeath.enabled = true;
	}
	void SetBossInfo()
	{
		// StopAllCoroutines runs first so only one countdown chain is active. No countdown starts
		// for a zero cooldown or a dead boss.
		if(boss.challageCooldownLeaveTime>0 && boss.state != 2){
			StopAllCoroutines();
			StartCoroutine(SetCoolTime(boss.challageCooldownLeaveTime));
		}
		SetBossLife();
		SetTitle();
		SetDamage();
	}

	IEnumerator SetCoolTime(int time)
	{
		// The value is decremented before it is shown. Example: time 3 shows 2, a second later
		// shows 1, then reaches 0, shows exmainStr[2] and stops.
		time--;
		challageCooldownLeaveTime = time;
		if(boss.state == 2){
			coolTime.text = time.ToString()+miaoStr+exmainStr[0];
		}else
			coolTime.text = exmainStr[1] + time.ToString() + miaoStr ;
		if(time<=0){
			coolTime.text =exmainStr[2];
			yield break;
		}
		
		yield return new WaitForSeconds(1);
		// Each tick starts a fresh coroutine instead of looping, so StopAllCoroutines ends the
		// whole chain.
		StartCoroutine(SetCoolTime(time));
	}

	public bool isGoldTip(){
		// True when the additional's jianghun cost is more than the player's jianghun;
		// BossClick.Support then asks for gold instead.
		if(boss.addittional.costJianghun>_System.gamedate.GetMainDate().jianghun){
			return true;
		}
		
		return false;
	}
	
	void SetBossLife()
	{
		// Example: hitPoint 250 of baseHitPoint 1000 gives a slider value of 0.25 and the label
		// "25.0%".
		bossLife.sliderValue = (float)boss.hitPoint/(float)boss.baseHitPoint;
		lifeVale.text = ((float)boss.hitPoint/(float)boss.baseHitPoint*100).ToString("F1") + "%";
		bossName.text = boss.bossName;
	}
	
	void SetTitle()
	{
		// After at least one use the label shows "(useCount/10):" followed by the effect tips.
		// With zero uses it shows exmainStr[3].
		if(boss.addittional.useCount>0){
			effect.text = "(" + boss.addittional.useCount.ToString() +  "/10):" + boss.addittional.effectTips;
		}else{
			effect.text =exmainStr[3];
		}
		// A jianghun cost of -1 switches the icon to gold and shows the gold price. Otherwise the
		// jianghun cost is shown and the icon is left as it is.
		if(boss.addittional.costJianghun == -1){
			costIcon.spriteName = "gold";
			cost.text =boss.addittional.costGold.ToString();
		}else{
			cost.text =boss.addittional.costJianghun.ToString();
		}
	}
	
	void SetDamage()
	{
		// Example: myDamage 50 of baseHitPoint 1000 shows myDamageStr followed by "50(5.0%)".
		myDamage.text = myDamageStr + boss.myDamage.ToString() + "(" + ((float)boss.myDamage/(float)boss.baseHitPoint*100).ToString("F1") + "%)";
		
		int i=0;
		// DamageList and DamageNameList need at least as many children as there are ranking
		// entries. With 3 entries and 10 rows, rows 0 to 2 get text such as "1.name" and the next
		// loop clears rows 3 to 9.
		for(; i<boss.hurtRankList.Length; i++)
		{
			DamageList.GetChild(i).GetComponent<UILabel>().text = (i+1).ToString() + "." + boss.hurtRankList[i].userRoleName;
			DamageNameList.GetChild(i).GetComponent<UILabel>().text = boss.hurtRankList[i].damage.ToString() + "(" + ((float)boss.hurtRankList[i].damage/(float)boss.baseHitPoint*100).ToString("F1") + "%)";
		}
		for(int j=DamageList.childCount; i<j; i++)
		{
			DamageList.GetChild(i).GetComponent<UILabel>().text = string.Empty;
			DamageNameList.GetChild(i).GetComponent<UILabel>().text = string.Empty;
		}
	}

	public void SendAdditional(){
		// The cap is checked locally before asking the server, so a full count shows a warning and
		// sends nothing.
		if(boss.addittional.useCount >= boss.addittional.maxUseCount){
			UISystemManager.uiManager.Load_Tx_Warming("鼓舞效果已满", 2);
			return;
		}
		_System.netWorld.SendQuestionScenceInfo("WorldBoss.useMyWorldBossAdditional", false);
	}
	
	
	
}
