/*
 * Drives the arena ranking screen from server replies. set_info takes a ranking result and fills
 * in the player's own rank, challenge counts, win streak and rewards. It then lays out up to five
 * opponents under the "list" transform, showing either rank digits or treasure boxes depending on
 * whether the chest activity time is positive. Self-restarting coroutines tick the cooldown,
 * activity, chest and daily-reward timers once a second, and most start only when their label is
 * empty so repeated refreshes don't stack loops. The chosen opponent slot lives in save_atk_tag,
 * and attack_case sends it as the challenge post.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using System;

public class RankManager : MonoBehaviour 
{
	/// <summary>
	/// Static so it outlives this screen: attack_case sets it before a challenge, Awake clears it,
	/// and while it is true case_id ignores refresh notices.
	/// </summary>
	public static bool going_to_atk = false;
	
	/// <summary>
	/// Remaining purchases of extra challenges, loaded from leftAddCount; plus spends one and
	/// clears can_plus when it reaches zero.
	/// </summary>
	public int plus_num;

	public UILabel plusnum;
	/// <summary>
	/// Challenge count shown in plusnum; plus and minus move it by one, and can_attack follows
	/// whether it is positive.
	/// </summary>
	public int save_plus;
	public UILabel name;
	public UILabel ranking;
	public UILabel shengwang;
	public UILabel jianghun;
	
	public UILabel my_ranking;
	public UILabel my_shengwang;
	public UILabel my_jianghun;

	public UILabel lingjiang_time;
	/// <summary>
	/// Seconds until the daily reward, counted down by time_go and reloaded by set_info or
	/// reset_reward.
	/// </summary>
	private int reward_time;
	public UISprite gift;
	
	public int plus_times;
	
	public int cost;
	
	/// <summary>
	/// Last ranking reply; set_taginfo and set_active_type read opponent slots from it, so set_info
	/// must have run first.
	/// </summary>
	private ISFSObject save_result ;

	public bool can_attack;
	
	public bool have_men;
	
	public Transform atk_btn;

	/// <summary>
	/// Selected opponent slot, 1 to 5; -1 means none yet, which makes set_info select slot 1 once
	/// that slot is filled.
	/// </summary>
	public int save_atk_tag = -1;
	
	public Transform num;

	public Transform cool_down;

	public UILabel cool_down_label;
	
	public UILabel activity_change_label;

	public UILabel activity_overtime;

	/// <summary>
	/// Seconds of challenge cooldown, ticked down by cooldown_go; get_cooldowncost prices skipping
	/// it from this value.
	/// </summary>
	private int cooldown_time;

	/// <summary>
	/// Seconds left in the chest activity; a positive value switches the screen and each opponent
	/// slot to box mode.
	/// </summary>
	private int activity_time;

	public Transform window;

	public Transform window2;

	public UITexture gift_warmming;

	public bool can_plus = true;

	private int conwin;

	[SerializeField]
	private UILabel max_conwin;

	[SerializeField]
	public UISprite conwin_reward;

	[SerializeField]
	private UILabel conwin_rewardcount;
	
	[SerializeField]
	private UISprite ge;

	[SerializeField]
	private UISprite shi;

	[SerializeField]
	private UISprite bai;

	[SerializeField]
	private Transform Common_Rank;

	[SerializeField]
	private Transform active_Rank;

	/// <summary>
	/// Name of the child panel currently loaded, "Top_UI" or "recordscense", or empty while the
	/// plain ranking view is shown.
	/// </summary>
	private string change_p = string.Empty;

	//缓存对手的ID
	public int[] ids = new int[6];

	/// <summary>
	/// Box details per opponent, indexed by slot minus one and filled by Set_box in activity mode.
	/// </summary>
	public chest_reward[] chest_r = new chest_reward[5];

	/// <summary>
	/// Per-slot box countdown seconds and color prefix, shared between Set_box and the chest_time
	/// loops.
	/// </summary>
	private int[] box_time_count = new int[5];

	private string[] box_color = new string[5];

	//weak guide
	private int setps = -1;


	public void Awake()
	{
		going_to_atk = false;
	}

	/// <summary>
	/// Moves one purchasable challenge into the usable count, e.g. plus_num 1, save_plus 0 becomes
	/// 0 and 1, setting can_attack and clearing can_plus.
	/// </summary>
	public void plus()
	{
		plus_num--;
		save_plus++;
		plusnum.text = save_plus.ToString();
		//THE CLICK CASE
		if(save_plus > 0)
		{
			can_attack = true;
		}
		if(plus_num == 0)
		{
			can_plus = false;
		}
	}

	public void minus()
	{
		save_plus--;
		if(save_plus == 0)
		{
			can_attack = false;
		}
		plusnum.text = save_plus.ToString();
	}

	/// <summary>
	/// rankid[0] holds the player's own id and slots 1 to 5 the opponents; save_result is stored
	/// first because set_taginfo at the end reads it.
	/// </summary>
	public void set_info(ISFSObject result)
	{
		int[] rankid = new int[6];
		int huoguo = _System.gamedate.GetMainDate().userId;
		rankid [0] = huoguo;
		save_result = result;

		my_ranking.text = result.GetInt("myRank").ToString();

		save_plus = result.GetInt("challengeTimes");
		plusnum.text = save_plus.ToString();
		plus_num = result.GetInt("leftAddCount");

		cooldown_time = result.GetInt("challengeColdDown");
		conwin = result.GetInt ("currentKeepWin");
		set_conwin_num (conwin);
		max_conwin.text = result.GetInt("maxKeepWin").ToString() + "连胜";

		// A positive streak-reward count shows the gift sprite with an "X" count; otherwise only
		// the count text is cleared.
		int area = result.GetInt ("keepWinRewardCount");
		if(area > 0)
		{
			conwin_reward.spriteName = "icon_gift0";
			conwin_rewardcount.text = "X" + result.GetInt ("keepWinRewardCount");
		}
		else
		{
			conwin_rewardcount.text = string.Empty;
		}

		// The key is optional, and the tip appears only for a positive bonus.
		if(result.ContainsKey("challengeCountAdd"))
		{							
			int reward_ = result.GetInt("challengeCountAdd");

			if( reward_ > 0 )
			{
				Transform tran = UISystemManager.uiManager.transform;

				ShowTip tip_ = tran.GetComponent<ShowTip>();

				string mes = "奖励[00aeef]" + reward_ + "[-]次擂台挑战次数\n赶快抢夺最高品质宝箱吧!";

				tip_.InitTip(mes,tran,eShowTipType.one, 35);
			}
		}

		if( cooldown_time > 0 )
		{
			UISystemManager.uiManager.set_enable(cool_down,true,false);
			set_cooldown_time();
		}
		else
		{
			//不存在 默认是不显示的
			UISystemManager.uiManager.set_enable(cool_down,false,false);
		}
		
		//活动的时间！
		activity_time = result.GetInt("challengeChestActTime");

		// Zero or negative activity time shows the normal rank panel; otherwise the activity panel
		// is shown, its countdown started and its reward row filled.
		if(activity_time <= 0 )
		{
			Common_Rank.gameObject.SetActiveRecursively(true);
			active_Rank.gameObject.SetActiveRecursively(false);
		}
		else
		{
			Common_Rank.gameObject.SetActiveRecursively(false);
			active_Rank.gameObject.SetActiveRecursively(true);
			Set_activity_time();
			ISFSObject active_reward = result.GetSFSObject("challengeReward");
			Set_activeRank(active_reward);
		}
		if(plus_num == 0)
		{
			can_plus = false;
		}
		ISFSObject reward = result.GetSFSObject("myReward");
		my_shengwang.text = reward.GetInt("reputation").ToString();
		my_jianghun.text = reward.GetInt("jianghun").ToString();
		// A false dailyReward starts a leftTime countdown, but only if the label is empty so a
		// refresh doesn't start a second time_go loop; true marks the gift as claimable.
		bool reward_time_get = result.GetBool("dailyReward");
		if(!reward_time_get)
		{
			gift.spriteName = "icon_gift1";
			reward_time = result.GetInt("leftTime");
			if(lingjiang_time.text ==  string.Empty)
			{
				StartCoroutine(time_go());
			}
		}
		else
		{
			gift.spriteName = "icon_gift0";
			if(activity_time <= 0)
			{
				gift_warmming.enabled = true;
			}
			gift.transform.parent.FindChild("can").GetComponent<UISprite>().enabled = true;
		}
		
		ISFSObject allbody = result.GetSFSObject("ranking");
		

		
		Transform HHH = transform.FindChild("list");
		bool area_show = false;

		// Opponents are keyed "1" to "5"; a missing key skips the slot and leaves its visuals and
		// collider as they were.
		for(int i = 1 ;i < 6 ; i++)
		{
			Transform man = HHH.FindChild("top" + i.ToString());

			if(allbody.GetSFSObject(i.ToString()) == null)
			{
				continue;
			}
			have_men = true;
			man.GetComponent<BoxCollider>().enabled = true;
			ISFSObject one = allbody.GetSFSObject(i.ToString());	
			
			UISprite tou = man.FindChild("head").FindChild("head").GetComponent<UISprite>();
			tou.spriteName = _System.pubElemt.GetHeadName(Convert.ToInt32(one.GetUtfString("userHead")));
			tou.enabled = true;	

			if(activity_time > 0)
			{
				man.FindChild("rank").gameObject.SetActiveRecursively(false);
				activity_change_label.text = "宝箱";
				Set_box(man, one, i);
			}
			else
			{
				Transform paiming = man.FindChild("rank");
				int rank_ = one.GetInt("rankId");
				
				// Clamped so the rank fits the five digit sprites used by set_ranknum.
				if (rank_ > 99999)
				{
					rank_ = 99999;
				}
				set_ranknum(paiming,rank_,-166.1f);
			}

			Transform conwin_t = man.FindChild("conwin");
			int win_num = one.GetInt("keepWin");
			if(win_num > 0)
			{
				conwin_t.FindChild("Label").GetComponent<UILabel>().text = "[ffe346]连胜[-]" + win_num;
				UISystemManager.uiManager.set_enable(conwin_t,true,true);
			}



			man.FindChild("level").GetComponent<UILabel>().text = "Lv" + one.GetInt("userLevel").ToString();
			
			UILabel name_ = man.FindChild("name").GetComponent<UILabel>();
			string body = one.GetUtfString ("userName");
			// Names are cut to six characters before display.
			if (body.Length > 6)
			{
				body = body.Substring(0,6);
			}
			// The label carries the eight-character "[C4730A]" color prefix, so Substring(8)
			// recovers the previous name; if the selected slot now holds someone else, its details
			// are refreshed after the loop.
			if(name_.text != string.Empty && (name_.text.Substring(8) != body)
			   &&(save_atk_tag == i))
			{
				 area_show = true;
			}
			name_.text = "[C4730A]" + body;
			name_.enabled = true;
			int krt = one.GetInt ("userId");
			rankid[i] = krt;
		}

		// Slots with no opponent stay 0 in the cached ids that case_id compares against.
		ids = rankid;

		//save_ids 控制 点击事件
		BoxCollider bb = HHH.FindChild("top1").GetComponent<BoxCollider>();
		// An enabled collider on slot 1 means at least the first opponent arrived; it is selected
		// only when nothing has been chosen yet.
		if(bb.enabled)
		{
			if(save_atk_tag == -1)
			{
				set_taginfo (1);
			}

		}

		if(area_show)
		{
			set_taginfo(save_atk_tag);
		}


	}

	/// <summary>
	/// Packs each positive reward into the next free icon/reward pair from index 0, so gaps close
	/// up: reputation 0, gold 50, jianghun 3 fill icon0 with gold and icon1 with jianghun. Pairs
	/// not reached keep their previous content.
	/// </summary>
	private void Set_activeRank(ISFSObject result)
	{

		int i = 0;
		Transform tran = active_Rank.FindChild("reward_item");
		UISprite icon;


		int reputation = result.GetInt("reputation");
		if(reputation > 0)
		{
			icon = tran.FindChild("icon" + i).GetComponent<UISprite>();
			icon.spriteName = "icon_reputation";
			icon.enabled = true;

			tran.FindChild("reward" + i).GetComponent<UILabel>().text = reputation.ToString();
			i++;
		}

		int gold = result.GetInt("gold");
		if(gold > 0)
		{
			icon = tran.FindChild("icon" + i).GetComponent<UISprite>();
			icon.spriteName = "icon_gold";
			icon.enabled = true;
			
			tran.FindChild("reward" + i).GetComponent<UILabel>().text = gold.ToString();
			i++;
		}
		
		int assets = result.GetInt("assets");
		if(assets > 0)
		{			
			icon = tran.FindChild("icon" + i).GetComponent<UISprite>();
			icon.spriteName = "icon_assets";
			icon.enabled = true;
			
			tran.FindChild("reward" + i).GetComponent<UILabel>().text = assets.ToString();
			i++;
		}
		
		int jianghun = result.GetInt("jianghun");
		if(jianghun > 0)
		{			
			icon = tran.FindChild("icon" + i).GetComponent<UISprite>();
			icon.spriteName = "icon_jianghun";
			icon.enabled = true;
			
			tran.FindChild("reward" + i).GetComponent<UILabel>().text = jianghun.ToString();
		}
	}

	/// <summary>
	/// Splits the streak into digit sprites "n0" to "n9", e.g. 127 gives ge n7, shi n2, bai n1;
	/// only the digits used are enabled here.
	/// </summary>
	private void set_conwin_num(int num)
	{
		if(num > 99)
		{
			ge.spriteName = "n" + num%10;
			shi.spriteName = "n" + (num/10)%10;
			bai.spriteName = "n" + (num/100);

			ge.enabled = true;
			shi.enabled = true;
			bai.enabled = true;

		}
		else if(num > 9)
		{
			ge.spriteName = "n" + num%10;
			shi.spriteName = "n" + (num/10);

			ge.enabled = true;
			shi.enabled = true;
		}
		else
		{
			ge.spriteName = "n" + num;
			ge.enabled = true;
		}
	}

	/// <summary>
	/// An empty label means no cooldown loop is running, so only then is one started.
	/// </summary>
	private void set_cooldown_time()
	{
		UISystemManager.uiManager.set_enable(cool_down,true,false);

		if(cool_down_label.text == string.Empty)
		{
			StartCoroutine(cooldown_go ());
		}
	}

	/// <summary>
	/// Each pass shows mm:ss, waits one second, decrements and starts a fresh instance, e.g. 75
	/// shows "01:15". Below 1 it clears the label and hides the panel, letting set_cooldown_time
	/// start a new loop later.
	/// </summary>
	private IEnumerator cooldown_go()
	{
		if( cooldown_time < 1 )
		{
			cool_down_label.text = string.Empty;
			UISystemManager.uiManager.set_enable(cool_down,false,false);
			yield break;
		}

		cool_down_label.text = int_to_time(cooldown_time, false);

		yield return new WaitForSeconds(1.0f);

		cooldown_time --;

		StartCoroutine(cooldown_go() );
	}



	/// <summary>
	/// The non-empty label is the sign that an activity_go loop is already counting.
	/// </summary>
	private void Set_activity_time()
	{
		if(activity_overtime.text != string.Empty)
		{
			return;
		}
		StartCoroutine( "activity_go");
	}

	/// <summary>
	/// Counts down through 0, which still shows "00:00", and ends at -1. If the battle loading
	/// screen exists it ends silently; otherwise it shows the activity-ended tip and requests fresh
	/// main data.
	/// </summary>
	private IEnumerator activity_go()
	{
		if(activity_time < 0)
		{
			if(UISystemManager.uiManager.transform.FindChild("Loading_atk"))
			{
				yield break;
			}

			Transform ui_tran = UISystemManager.uiManager.transform;
			
			ShowTip t = ui_tran.GetComponent<ShowTip>();

			string mes = "擂台夺宝活动已结束\n\n[00CC00]温馨提示：擂台夺宝每天19:00分开启，持续1小时";
			t.InitTip(mes,ui_tran,eShowTipType.one, 30);

			_System.netWorld.SendQuestionScenceInfo("User.mainData");
			yield break;
		}
		activity_overtime.text = "活动结束:" + int_to_time(activity_time, false);

		yield return new WaitForSeconds(1.0f);
		
		activity_time --;
		
		StartCoroutine( "activity_go");
	}

	/// <summary>
	/// Quality 1 to 4 maps to box sprite suffix 0 to 3 and a color name; other values keep suffix
	/// "0" and an empty name. The per-slot entry is stored before the timer so set_active_type can
	/// read it.
	/// </summary>
	private void Set_box(Transform tran, ISFSObject man, int num)
	{
		UISprite btx = tran.FindChild("box").FindChild("box").GetComponent<UISprite>();
		UILabel type_n = tran.FindChild("box_name").GetComponent<UILabel>();
		UILabel time = tran.FindChild("box_time").GetComponent<UILabel>();

		int chestQual = man.GetInt("chestQuality");
		int chestType = man.GetInt("chestType");
		int chestTime = man.GetInt("chestColdDown");
		int chestNum = man.GetInt("rewardValue");

		string color = string.Empty;

		string box_qia = "0";
		string box_qia_name = string.Empty;

		switch(chestQual)
		{
		case 1:
			box_qia = "0";
			box_qia_name = "白色";
			break;
		case 2:
			box_qia = "1";
			box_qia_name = "绿色";
			break;
		case 3:
			box_qia = "2";
			box_qia_name = "蓝色";
			break;
		case 4:
			box_qia = "3";
			box_qia_name = "紫色";
			break;	
		}

		color = _System.pubElemt.GetQuali_Color (chestQual);
		btx.spriteName = "treasure_box" + box_qia;
		btx.enabled = true;

		string chestType_n = string.Empty;
		
		switch(chestType)
		{
		case 1 :
			chestType_n = "元宝";
			break;
		case 2 :
			chestType_n = "声望";
			break;
		case 3 :
			chestType_n = "银两";
			break;
		case 4 :
			chestType_n = "将魂";
			break;
		}

		type_n.text = color + chestType_n;

		chest_reward t = new chest_reward();
				
		t.name = color + box_qia_name + chestType_n + "宝箱";
		t.reward = color + chestType_n + chestNum;

		chest_r[num - 1] = t;

		box_color[num - 1] = color;
		box_time_count[num - 1] = chestTime;
		if(chestTime > 0)
		{
			// An empty label or one showing "--" means no chest_time loop runs for this slot, so
			// only then is one started.
			if(time.text == string.Empty || time.text.Contains("--"))
			{
				StartCoroutine(chest_time(time, num - 1));
			}
		}
		else
		{
			time.text = color + "--:--";
		}
	}

	/// <summary>
	/// At zero it requests a ranking refresh; for the quality-4 color it stops there, while other
	/// colors keep ticking and re-requesting each second until the loop is replaced.
	/// </summary>
	private IEnumerator chest_time(UILabel tx, int num)
	{
		if(box_time_count[num] <= 0 )
		{
			_System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking");
			if(box_color[num] == _System.pubElemt.GetQuali_Color(4))
			{
				yield break;
			}
		}

		tx.text = box_color[num] + int_to_time(box_time_count[num], false);
		
		yield return new WaitForSeconds(1.0f);

		if(box_time_count[num] > 0)
		{
			box_time_count[num] = box_time_count[num] -= 1;
		}
		StartCoroutine(chest_time(tx, num));
	}



	/// <summary>
	/// Counts decimal digits by repeated division: 305 gives 3, and 0 or a negative gives 0.
	/// </summary>
	private int get_num_int(int num)
	{
		int zhuang = 0;

		for(;num > 0; num /= 10)
		{
			zhuang ++;
		}

		return zhuang;
	}

	//当数值传入为0时无横幅
	public void set_ranknum(Transform tran , int num, float x_p)
	{
		// Ranks 1 to 3 show the top banner and zero num so no digits are drawn. For rank 42, num5
		// shows "num2" and num4 "num4", num3 to num1 are hidden, d is 2, and x becomes x_p minus
		// 30 to recenter.
		if(num < 4)
		{
			set_top(tran.parent, num);
			num = 0;
		}
		else
		{
			set_top(tran.parent, 0);
		}

		int bv = 0;
		int last = 0;
		int bq = 5;

		int d = get_num_int(num);
				
		Debug.Log(d);
		int c = 5;

		while ( num > 0 )
		{
			bv = num / 10;
			last = num % 10;
			UISprite num_k = tran.FindChild("num" + c.ToString()).GetComponent<UISprite>();
			num_k.spriteName = "num" + last.ToString();
			num_k.enabled = true;
			num = bv;
			bq --;
			c--;
		}

		for( ;bq > 0;bq--)
		{
			UISprite num_k = tran.FindChild("num" + bq.ToString()).GetComponent<UISprite>();
			num_k.enabled = false;
		}

		Vector3 pos = tran.localPosition;

		tran.localPosition = new Vector3(x_p - 10 * ( 5 - d ), pos.y , pos.z);
	}

	/// <summary>
	/// A positive num picks banner "top1" to "top3"; zero hides it.
	/// </summary>
	private void set_top(Transform tran, int num)
	{
		UISprite top = tran.FindChild("top").GetComponent<UISprite>();

		if(num>0)
		{
			top.spriteName = "top" + num.ToString();

			top.enabled = true;
		}
		else
		{
			top.enabled = false;
		}
	}

	/// <summary>
	/// Reads rank, rewards and name for slot type from save_result, marks the slot, then restarts
	/// set_mo. Because set_mo is started by name, StopCoroutine with the same string can end a
	/// running pass first.
	/// </summary>
	public void set_taginfo(int type)
	{		
		ISFSObject mess = save_result.GetSFSObject("ranking").GetSFSObject(type.ToString()).GetSFSObject("reward");
		

		ranking.text = save_result.GetSFSObject("ranking").GetSFSObject(type.ToString()).GetInt("rankId").ToString();

		shengwang.text = mess.GetInt("reputation").ToString();
		jianghun.text = mess.GetInt("jianghun").ToString();
		name.text = "[C4730A]" + save_result.GetSFSObject("ranking").GetSFSObject(type.ToString() ).GetUtfString("userName");

		choose_tag(type);

		save_atk_tag = type;

		set_active_type(type);
		StopCoroutine("set_mo");
		StartCoroutine("set_mo");
	}

	/// <summary>
	/// Only in activity mode; it needs chest_r filled for this slot by Set_box.
	/// </summary>
	private void set_active_type(int type)
	{
		if(activity_time > 0)
		{
			UILabel name_ = active_Rank.FindChild("name_info").GetComponent<UILabel>();
			name_.text = "[C4730A]" + save_result.GetSFSObject("ranking").GetSFSObject(type.ToString() ).GetUtfString("userName");


			UILabel box_name_ = active_Rank.FindChild("name").GetComponent<UILabel>();
			UILabel reward_ = active_Rank.FindChild("reward").GetComponent<UILabel>();

			Transform HHH = transform.FindChild("list");
			Transform man = HHH.FindChild("top" + type.ToString());

			box_name_.text = chest_r[type - 1].name;
			reward_.text = chest_r[type - 1].reward;
		}
	}

	/// <summary>
	/// Shows the box popup with the slot's current timer text for two seconds; stopping show_window
	/// first keeps an earlier pass from hiding the new popup early.
	/// </summary>
	private void set_window(int type)
	{
		if(activity_time > 0)
		{
			UILabel name = window.FindChild("name").GetComponent<UILabel>();
			UILabel reward = window.FindChild("reward").GetComponent<UILabel>();
			UILabel level_time = window.FindChild("level_time").GetComponent<UILabel>();
			
			Transform HHH = transform.FindChild("list");
			Transform man = HHH.FindChild("top" + type.ToString());
			level_time.text = man.FindChild("box_time").GetComponent<UILabel>().text;



			name.text = chest_r[type - 1].name;
			reward.text = chest_r[type - 1].reward;
			
			
			StopCoroutine("show_window");
			StartCoroutine("show_window");
		}
	}

	private IEnumerator show_window()
	{
		UISystemManager.uiManager.set_enable(window, true);

		yield return new WaitForSeconds(2.0f);

		UISystemManager.uiManager.set_enable(window, false);
	}

	/// <summary>
	/// Only on the plain ranking view, and a restart resets the three-second display.
	/// </summary>
	private void Set_windows()
	{
		if(change_p == string.Empty)
		{
			StopCoroutine("show_window2");
			StartCoroutine("show_window2");
		}

	}

	private IEnumerator show_window2()
	{
		
		Debug.Log("in");
		UISystemManager.uiManager.set_enable(window2, true,true);
		
		yield return new WaitForSeconds(3.0f);
		
		UISystemManager.uiManager.set_enable(window2, false,true);
	}
	
	/// <summary>
	/// A zero count also resets the sprite to icon_gift1.
	/// </summary>
	public void set_con_reward(int count)
	{
		if(count > 0)
		{
			conwin_rewardcount.text = "X" + count;
		}
		else
		{
			conwin_rewardcount.text = string.Empty;
			conwin_reward.spriteName = "icon_gift1";
		}
	}

	/// <summary>
	/// Starting from scale 1 it jumps to 5 with a transparent background, then every 0.05 s shrinks
	/// by 1 and adds 0.25 alpha: 5 to 4 to 3 to 2 to 1, reaching full alpha. It stops once scale 1
	/// is reached. If restarted mid-run, it continues shrinking from the current scale.
	/// </summary>
	private IEnumerator set_mo()
	{	

		UISprite j = atk_btn.FindChild("Background").GetComponent<UISprite>();
		if( atk_btn.localScale == new Vector3(1,1,1))
		{
			atk_btn.localScale = new Vector3(5,5,5);
			j.color = new Color(1,1,1,0);
		}
		yield return new WaitForSeconds(0.05f);		

		Vector3 pos = atk_btn.localScale;
		atk_btn.localScale = new Vector3(pos.x -= 1, pos.y -= 1, pos.z -= 1);
		
		j.color = new Color(1,1,1, j.color.a + 0.25f);

		if(pos.x > 1)
		{
			StartCoroutine( "set_mo");
		}
		

	}

	/// <summary>
	/// All five selection highlights are cleared before the chosen one is shown.
	/// </summary>
	private void choose_tag(int type)
	{
		Transform HHH = transform.FindChild("list");

		//关掉所有
		UISprite one = HHH.FindChild("top1").FindChild("xuanzhong").GetComponent<UISprite>();		
		UISprite tow = HHH.FindChild("top2").FindChild("xuanzhong").GetComponent<UISprite>();
		UISprite sen = HHH.FindChild("top3").FindChild("xuanzhong").GetComponent<UISprite>();
		UISprite for_ = HHH.FindChild("top4").FindChild("xuanzhong").GetComponent<UISprite>();
		UISprite file = HHH.FindChild("top5").FindChild("xuanzhong").GetComponent<UISprite>();

		tow.enabled = false;
		sen.enabled = false;
		for_.enabled = false;
		file.enabled = false;
		one.enabled = false;

		UISprite three = HHH.FindChild("top" + type.ToString()).FindChild("xuanzhong").GetComponent<UISprite>();
		three.enabled = true;

		//THE CLICK CASE
		if(plusnum.text != "0")
		{
			can_attack = true;
		}
	}

	/// <summary>
	/// After a claim, the gift goes back to the waiting sprite and a new countdown starts from
	/// leftTime.
	/// </summary>
	public void reset_reward(ISFSObject result)
	{
		gift.spriteName = "icon_gift1";
		gift.transform.parent.FindChild("can").GetComponent<UISprite>().enabled = false;
		reward_time = result.GetInt ("leftTime");
		StartCoroutine(time_go());
	}

	/// <summary>
	/// With hours it gives hh:mm:ss, so 3725 becomes "01:02:05"; without hours minutes are not
	/// capped, so 3725 becomes "62:05".
	/// </summary>
	private string int_to_time(int time, bool hours)
	{
		string result = string.Empty;
		int dec = 0;
		int mod = 0;

		if(hours)
		{
			mod = time % 60;
			if(mod < 10)
			{
				result = ":0" + mod.ToString();
			}
			else
			{
				result = ":" + mod.ToString();
			}

			dec = time/60;
			mod = dec % 60;
			if(mod < 10)
			{
				result = ":0" + mod.ToString() + result;
			}
			else
			{
				result = ":" + mod.ToString() + result;
			}

			dec = time/3600;

			if(dec < 10)
			{
				result = "0" + dec + result;
			}
			else
			{
				result = dec + result;
			}


		}
		else
		{
			dec = time/60;
			if(dec < 10)
			{
				result = "0" + dec.ToString();
			}
			else
			{
				result = dec.ToString();
			}

			dec = time % 60;
			if(dec < 10)
			{
				result = result + ":0" + dec.ToString();
			}
			else
			{
				result = result + ":" + dec.ToString();
			}
		}

	
		return result;
	}

	/// <summary>
	/// It keeps ticking only while the gift shows icon_gift1. At 0 it swaps to the claimable sprite
	/// and, after one more wait, does not restart.
	/// </summary>
	public IEnumerator time_go()
	{
		string left_time = int_to_time(reward_time, true);
		lingjiang_time.text = left_time;

		if(reward_time < 1)
		{
			gift.spriteName = "icon_gift0";
			gift.transform.parent.FindChild("can").GetComponent<UISprite>().enabled = true;
		}
		yield return new WaitForSeconds(1.0f);

		if(reward_time > 0 && gift.spriteName == "icon_gift1")
		{
			reward_time --;
			StartCoroutine(time_go());
		}
	}

	public void Set_top20(ISFSObject result)
	{
		transform.FindChild ("Top_UI").GetComponent<topManager> ().set_info (result);
	}

	public void set_record(ISFSObject result)
	{
		transform.FindChild ("recordscense").GetComponent<recordManager>().set_info (result);
	}


	/// <summary>
	/// Destroys the loaded child panel and returns to the plain ranking view.
	/// </summary>
	public void click_rank()
	{
		if(change_p == string.Empty)
		{
			return;
		}
		Destroy(transform.FindChild(change_p).gameObject);
		change_p = string.Empty;
	}
	/// <summary>
	/// Only one child panel exists at a time: an open record panel is destroyed before Top_UI is
	/// loaded.
	/// </summary>
	public void click_top()
	{
		if(change_p == "Top_UI")
		{
			return;
		}
		if(change_p == "recordscense")
		{
			Destroy(transform.FindChild ("recordscense").gameObject);
		}

		UISystemManager.uiManager.GetLoadUI("_Ranking", transform,"Top_UI");

		change_p = "Top_UI";

		_System.netWorld.SetLoading(true);
	}

	public void click_record()
	{
		if(change_p == "recordscense")
		{
			return ;
		}

		if(change_p == "Top_UI")
		{
			Destroy (transform.FindChild ("Top_UI").gameObject);
		}

		UISystemManager.uiManager.GetLoadUI("_Ranking", transform,"recordscense");
		change_p = "recordscense";

		_System.netWorld.SetLoading(true);
	}

	// 判断是否刷名次
	public void case_id(ISFSObject result)
	{
		// Ignored while heading into or inside battle. Every refreshed id that equals any cached
		// id, including the player's own at ids[0], sends its own ranking request.
		if(going_to_atk || BattlerUI.inbattle)
		{
			return ;
		}
		int[] newids = result.GetIntArray("challengeRefreshId");
		int newc = newids.Length;
		int oldc = ids.Length;
		for(int i =0 ; i < newc; i++)
		{
			int new_i = newids[i];

			for( int k =0 ; k < oldc; k ++)
			{
				if(new_i == ids[k])
				{
					_System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking");
				}
			}
		}
	}

	/// <summary>
	/// The cooldown cancel is sent before the ranking refresh.
	/// </summary>
	public void money_case ()
	{
		//退回去! 刷新
		_System.netWorld.SendQuestionScenceInfo("Challenge.cancelColdDown");
		_System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking");
	}

	/// <summary>
	/// The cost is 0 when there is no cooldown, so the gold check then passes for any non-negative
	/// balance; otherwise the loading screen opens and the selected slot is sent.
	/// </summary>
	public void attack_case()
	{
		int gold = (int)_System.gamedate.GetMainDate().gold;
		if(gold < get_cooldowncost())
		{
			UISystemManager.uiManager.Load_Tx_Warming("元宝不足",2);
			return ;
		}

		UIManager uim = UISystemManager.uiManager;
		uim.jump_ui = "ranking";
		uim.GetLoadUI(uim.transform,"Loading_atk");
		
		ISFSObject body = new SFSObject();
		
		body.PutInt("post",save_atk_tag);
		going_to_atk = true;
		_System.netWorld.Sendqestion("Challenge.challenge", body);

	}

	/// <summary>
	/// Tiered by remaining seconds, e.g. 150 gives 10, 60 gives 2 and 0 gives 0.
	/// </summary>
	public int get_cooldowncost()
	{
		int areawin = 0;

		if(cooldown_time > 240)
		{
			areawin = 20;
		}
		else if(cooldown_time > 180)
		{
			areawin = 15;
		}
		else if(cooldown_time > 120)
		{
			areawin = 10;
		}
		else if(cooldown_time > 60)
		{
			areawin = 5;
		}
		else if(cooldown_time > 0)
		{
			areawin = 2;
		}
		
		return areawin;
	}

	//weekguide
	void Start()
	{
		StartCoroutine(SetWeakGuide());
	}

	/// <summary>
	/// Runs only for a new player in weak-guide mode, re-checking every 0.1 s while the type is
	/// eWeak_3. setps keeps the arrow from being re-placed each pass; opening a child panel hides
	/// it and resets setps so it reappears on return. Any other type ends the loop.
	/// </summary>
	private IEnumerator SetWeakGuide()
	{
		if(WeakGuide.isWeakGuide == false || GameDate.isNewPlay == false)
		{
			yield break;
		}

		yield return new WaitForSeconds(0.1f);

		Transform weak_ = UISystemManager.uiManager.transform.FindChild("WeakGuide") ;
		WeakGuide w = weak_.GetComponent<WeakGuide>();

		eWeakGuideType weakId = WeakGuide.weakType;
		
		switch(weakId)
		{
			case eWeakGuideType.eWeak_3:
				Transform recordscense_ = transform.FindChild("recordscense_");
			
			Transform Top_UI_ = transform.FindChild("Top_UI");
			if(change_p != string.Empty)
			{
				setps = -1;
				w.arrow.active = false;
				break;
			}
			if(setps != 0)
			{
				w.SetArrow(atk_btn.transform.position, w.strDes[10], eArrowType.right);
				setps = 0;
			}
			break;
			default:
				yield break;
		}
		StartCoroutine(SetWeakGuide());
	}
}
