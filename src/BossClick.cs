/*
 * Handles clicks for the world-boss buttons: one handler is shared by many buttons and picks its
 * action from the clicked GameObject's name. Actions send server requests through
 * _System.netWorld, open or destroy windows, toggle a check sprite, or forward to the
 * WorldBossManager held by UISystemManager.uiManager. The auto-challenge state is shared with
 * WorldBossManager and WorldBossTip through the static flags WorldBossManager.auto_worldboss and
 * UIManager.worldboss_lock.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using Sfs2X.Entities;
using LitJson;

public class BossClick : MonoBehaviour {
	/// <summary>
	/// Names that are not listed in the switch do nothing.
	/// </summary>
	public void OnClick(){
		switch(transform.name){
		case "back":
			StartCoroutine(ui_move(0.1f));
		break;
		case "Support":
			Support();
		break;
		case "close":
			ClickClose();
		break;
		case "btn_go":
			ClickBtn_Go();
		break;
		case "yes":
			auto_boss();
		break;
		case "Chance":
		UIManager.isClickScreen = true;
			// Removes the grandparent window and sets isClickScreen back to true, which auto_boss
			// sets to false when it opens the autoboss_warm window.
			Destroy(transform.parent.parent.gameObject);
		break;
		case "OK":
			_System.battle.showRole.DestroyShoeRoleMod();
			boss_warm();
		break;
		case "gou":
			SetAutoBoss();
		break;
		case "my_rank":
			Set_BossType(0);
		break;
		case "all_rank":
			Set_BossType(1);
		break;
		}
	}

	void Set_BossType(int type)
	{
		if(type == 0){
			UISystemManager.uiManager.worldBoss.Set_BossRankType(0);
		}else{
			UISystemManager.uiManager.worldBoss.Set_BossRankType(1);
		}
	}

	void SetAutoBoss(){
		SFSObject o = new SFSObject();
		UISprite gou = transform.GetComponent<UISprite>();
		bool type = false;
		// An enabled check sprite means auto-challenge is on, so the prepared request carries
		// "auto" false. The request object and message are stored in the ClickTip statics before
		// the two-button tip opens.
		if(gou.enabled){
			type = false;
			ClickTip.tipType = TipType.message;
			o.PutBool("auto", type);
			ClickTip.o = o;
			ClickTip.message = "Auto.challengeWorldBoss";
			UISystemManager.uiManager.ShowTipManager.InitTip("你确定[ff2222]取消[-]自动参与世界boss活动？\n[00CC00]提示：勾选后系统将自动帮您鼓舞5层\n挑战boss，且离线有效",UISystemManager.uiManager.transform, eShowTipType.Two, 28);
		}else{
			type = true;
			ClickTip.tipType = TipType.message;
			o.PutBool("auto", type);
			ClickTip.o = o;
			ClickTip.message = "Auto.challengeWorldBoss";
			UISystemManager.uiManager.ShowTipManager.InitTip("你确定[00CC00]启动[-]自动参与世界boss活动？\n[00CC00]提示：勾选后系统将自动帮您鼓舞5层\n挑战boss，且离线有效",UISystemManager.uiManager.transform, eShowTipType.Two, 28);
		}
	}

	void boss_warm(){
		UISystemManager.uiManager.jump_ui = "main";
		// jump_ui is set first, then the window is removed and the FirstPay window loads.
		Destroy(transform.parent.parent.gameObject);
		UISystemManager.uiManager.GetLoadWondows("Common/FirstPay");
	}

	IEnumerator ui_move(float wait){

		TweenPosition ui = transform.parent.parent.FindChild("bosswar_ui").GetComponent<TweenPosition>();
		// The x scale takes the current sign of isClick (1 or -1), which mirrors this button
		// before the sign is flipped below.
		this.transform.localScale = new Vector3(UISystemManager.uiManager.worldBoss.isClick * 1, 1, 1);
		// Runs only when the tween is idle, so repeated clicks during a slide neither flip the
		// sign twice nor restart the tween.
		if(!ui.enabled){
			UISystemManager.uiManager.worldBoss.isClick = -UISystemManager.uiManager.worldBoss.isClick;
			ui.enabled = true;
			// The tween starts in PingPong and switches to Once after `wait` seconds (0.1 when
			// called from OnClick).
			ui.style = UITweener.Style.PingPong;
			yield return new WaitForSeconds(wait);
			ui.style = UITweener.Style.Once;
		}

	}

	void Support(){
		WorldBossManager boss = UISystemManager.uiManager.worldBoss;
		// If the additional's jianghun cost is more than the player has, a 10-gold confirmation
		// box opens instead of sending the request. Otherwise the request goes out at once.
		if(boss.isGoldTip()){
			Transform warm = UISystemManager.uiManager.GoldUseMessageBox(boss.transform,"SendAdditional" ,10,"SendAdditional","你的将魂不足\n是否消耗10元宝进行本次鼓舞？");
			// A null box means no dialog was created, so there is nothing to position.
			if(warm == null){
				return;
			}
			warm.localPosition = new Vector3(480,-130,-360);
		}else{
			boss.SendAdditional();
		}

	}

	void ClickClose(){
		// A close after a jump from "world_boss" clears the jump marker and asks for activity list
		// type 1. Any other close asks for the main data.
		if(UISystemManager.uiManager.jump_ui == "world_boss"){
			UISystemManager.uiManager.jump_ui = string.Empty;
			SFSObject o = new SFSObject();
			o.PutInt("type", 1);
			_System.netWorld.Sendqestion("Activities.getActivitiesList", o, true);
			return;
		}
			_System.netWorld.SendQuestionScenceInfo("User.mainData", true);
	}
	void ClickBtn_Go(){
		_System.gamedate.ClickBossBtn_Go();
	}

	
	void auto_boss(){
		// Players with firstpayed get the autoboss_warm window. Other players toggle the check
		// sprite directly.
		if((Main_Info.firstpayed)){
			UISystemManager.uiManager.GetLoadWondows("Common/autoboss_warm");
			UIManager.isClickScreen = false;
		}else{
			// While auto_worldboss is set, the click only shows a warning and changes nothing.
			if(WorldBossManager.auto_worldboss){
				UISystemManager.uiManager.Load_Tx_Warming("离线挂机boss中",2);
				return;
			}
			UISprite gou = transform.GetComponent<UISprite>();
			// Ticking the box sets worldboss_lock and sends the auto-challenge request. Unticking
			// only clears the lock and the sprite and sends no request.
			if(!gou.enabled){
				gou.enabled = true;
				UIManager.worldboss_lock = true;
				_System.netWorld.SendQuestionScenceInfo("WorldBoss.autoChallageWorldBoss", false);
			}else{
				UIManager.worldboss_lock = false;
				gou.enabled = false;
			}
		}
	}
	

}
