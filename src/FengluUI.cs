/*
 * FLManager only nests two data holders, FLDate and QZDate, that FengluUI uses to fill the salary
 * screen. SetUI takes an FLDate, shows salary, position and reputation, and caches the levy costs,
 * the flag qz and the remaining count in cha. SetQZUI refreshes that same cache from a QZDate.
 * More_Qiangzheng checks qz and cha against qiangzhengTimes before it opens a gold-spend dialog.
 * That dialog names Qiangzheng or Qiangzheng_n, which compare the cost with the player's gold and
 * send Palace.getForceReplyBatch with the batch count.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class FLManager : MonoBehaviour {
	public class FLDate{
		public string Postion;
		public int CurReputation;//下一级的声望
		public bool CanGetSalary;
		public bool CanForce;
		public int Coin;
		public int Jianghun;//下一级的
		public int UseGold;
		public int UseGold10;
		public int UseGold20;
		public string Event;
		public int qiangzheng_money;
		public int haveForce;
		public int maxForce;
	}
	public class QZDate{
		public int UseGold;
		public int UseGold10;
		public int UseGold20;
		public bool CanForce;
		public string Event;
		public int haveForce;
		public int maxForce;
	}
}
public class FengluUI : MonoBehaviour {
	public UILabel effect_explain;
	/// <summary>
	/// 奉禄银两
	/// </summary>
	public UILabel fenglu_yingliang;
	/// <summary>
	/// 强征应该使用的元宝
	/// </summary>
	public UILabel qiangzheng_yuanbao;
	public int qiangzheng_money_1;
	public int qiangzheng_money_10;
	public int qiangzheng_money_20;
	/// <summary>
	/// 声望
	/// </summary>
	public UILabel shengwang;
	/// <summary>
	/// 职位
	/// </summary>
	public UILabel zhiwei;
	public Transform lingqu;
	public UIImageButton qiangzheng;
	public UILabel qiangzheng_assets;
	public UILabel assets;
	public UILabel gold;
	public UILabel reputation;
	public UILabel jianghun;
	public UITexture warmming1;
	public UITexture warmming2;
	private int fenglu;
	private int qiangzheng_money;
	/// <summary>
	/// This is the batch size. SetUI resets it to 1, and the levy methods branch on 1, 10 or 20.
	/// </summary>
	public int qiangzhengTimes = 1;
	public UILabel strong_times;
	/// <summary>
	/// Set from Set_strong_time as max minus min, so min 3 and max 10 gives 7; it is 999 when max
	/// is -1.
	/// </summary>
	private int cha;
	private bool qz;
	void Start () {
		 
	}
	
	public void Set_strong_time(int min, int max){
		if(max != -1){
			strong_times.text = "今天可强征：" + min + "/" + max;
			cha = max - min;
		}else{
			strong_times.text = "今天可强征：无限次";
			cha = 999;
		}
	}
	/// <summary>
	/// Copies the four currency totals from main data into their labels through gamedate.SetMoney.
	/// </summary>
	public void Setmoney(){
		CMainData m = _System.gamedate.GetMainDate();
		_System.gamedate.SetMoney(assets, m.assets);
		_System.gamedate.SetMoney(gold, m.gold);
		_System.gamedate.SetMoney(reputation, m.reputation);
		_System.gamedate.SetMoney(jianghun, m.jianghun);
	}
	/// <summary>
	/// 设置相关UI
	/// </summary>
	public void SetUI(FLManager.FLDate _DATE){
		qiangzhengTimes = 1;
		Setmoney();
		fenglu_yingliang.text = _DATE.Coin.ToString();
		fenglu = _DATE.Coin;
		qiangzheng_money = _DATE.qiangzheng_money;
		bool lq = _DATE.CanGetSalary;
		qz = _DATE.CanForce;
		// Costs and the event text change only when a levy is allowed; otherwise the earlier
		// values stay.
		if(qz){
			qiangzheng_money_1 = _DATE.UseGold;
			qiangzheng_money_10 = _DATE.UseGold10;
			qiangzheng_money_20 = _DATE.UseGold20;
			qiangzheng_yuanbao.text = _DATE.UseGold.ToString();
			qiangzheng_assets.text = qiangzheng_money.ToString();
			effect_explain.text = _DATE.Event.ToString();
		}else{
			qiangzheng_yuanbao.text = "当日强征次数已用完";
		}
		int wangwang = _DATE.CurReputation;
		int myShenwang = _System.gamedate.GetMainDate().reputation;
		// A CurReputation of 0 marks the top position. Otherwise the requirement shows green with
		// warmming1 on when the player's reputation reaches it, for example 500 needed and 620
		// held, and red with it off when it does not.
		if(wangwang == 0){
			shengwang.text = "[00CC00]已达最高官职";
		}else if(wangwang<= myShenwang){
			shengwang.text = "[00CC00]" + wangwang.ToString();
			warmming1.enabled = true;
		}else{
			shengwang.text = "[ff2222]" + wangwang.ToString();
			warmming1.enabled = false;
		}
		zhiwei.text = _DATE.Postion.ToString();
		if(lq){
			warmming2.enabled = true;
		}else{
			warmming2.enabled = false;
		}
		Set_strong_time(_DATE.haveForce, _DATE.maxForce);
	}
	/// <summary>
	/// 是否可以领取
	/// </summary>
	public void SetLingqu(bool lq){
		// This only greys out and disables the button; passing true leaves the button as it was.
		if(!lq){
			lingqu.transform.collider.enabled = false;
			UISlicedSprite _spr = lingqu.transform.FindChild("Background").GetComponent<UISlicedSprite>();
			lingqu.GetComponent<UIImageButton>().normalSprite = "btn_grey";
			_spr.spriteName = "btn_grey";
		}
	}
	/// <summary>
	/// 是否可以强征
	/// </summary>
	private void SetButton(bool lq, bool qz){
		if(!qz){
			UISlicedSprite _spr = qiangzheng.transform.FindChild("Background").GetComponent<UISlicedSprite>();
			_spr.spriteName = "btn_grey";
			qiangzheng.transform.collider.enabled = qz;
		}
	}
	/// <summary>
	/// 强征相关UI
	/// </summary>
	public void SetQZUI(FLManager.QZDate qzdate){
		Setmoney();
		qiangzheng_money_1 = qzdate.UseGold;
		qiangzheng_money_10 = qzdate.UseGold10;
		qiangzheng_money_20 = qzdate.UseGold20;
		set_qiangzhenguse();
		Set_strong_time(qzdate.haveForce, qzdate.maxForce);
		// A null Event keeps the previous explanation text.
		if(qzdate.Event != null){
			effect_explain.text = qzdate.Event.ToString();
			
		}
		qz = qzdate.CanForce;
		if(!qz){
			qiangzheng_yuanbao.text = "当日强征次数已用完";
			effect_explain.text = string.Empty;
		}
		
	}
	/// <summary>
	/// 强征
	/// </summary>
	void Qiangzheng(){
		// Only the single-levy cost is checked against current gold before the request is sent.
		if(qiangzheng_money_1 > _System.gamedate.GetMainDate().gold){
			UISystemManager.uiManager.Warm_Less_gold();
			return;
		}
		SFSObject qz = new SFSObject();
		qz.PutInt("times", 1);
		_System.netWorld.Sendqestion("Palace.getForceReplyBatch", qz, false);
	}
	void Qiangzheng_n(){
		// Any qiangzhengTimes other than 10 is checked and sent as a batch of 20.
		if(qiangzhengTimes == 10){
			if(qiangzheng_money_10 > _System.gamedate.GetMainDate().gold){
				UISystemManager.uiManager.Warm_Less_gold();
				return;
			}
			SFSObject qz = new SFSObject();
			qz.PutInt("times", 10);
			_System.netWorld.Sendqestion("Palace.getForceReplyBatch", qz, false);
		}else{
			if(qiangzheng_money_20 > _System.gamedate.GetMainDate().gold){
				UISystemManager.uiManager.Warm_Less_gold();
				return;
			}
			SFSObject qz = new SFSObject();
			qz.PutInt("times", 20);
			_System.netWorld.Sendqestion("Palace.getForceReplyBatch", qz, false);
		}
	}
	/// <summary>
	/// 弹出强征框
	/// </summary>
	public void More_Qiangzheng(){
		if(!qz){
			UISystemManager.uiManager.Load_Tx_Warming("强征次数已用完", 2);
			return;
		}
		// cha must cover the whole batch, so cha 7 blocks 10 but allows 1. Values other than 1, 10
		// and 20 skip this check, and no dialog opens for them below.
		switch(qiangzhengTimes){
			case 1:
				if(cha < 1){
					UISystemManager.uiManager.Load_Tx_Warming("强征次数不足", 2);
					return;
				}
				break;
			case 10:
				if(cha < 10){
					UISystemManager.uiManager.Load_Tx_Warming("强征次数不足", 2);
					return;
				}
				break;
			case 20:
				if(cha < 20){
					UISystemManager.uiManager.Load_Tx_Warming("强征次数不足", 2);
					return;
				}
				break;
		}
		if(qiangzhengTimes == 1){
			// Names Qiangzheng for a single levy and Qiangzheng_n for batches, matching the
			// methods below.
			UISystemManager.uiManager.GoldUseMessageBox(base.transform, "Qiangzheng", qiangzheng_money_1, "Qiangzheng" , "你确定花费","元宝强征1次?", 32);
		}else if(qiangzhengTimes == 10){
			UISystemManager.uiManager.GoldUseMessageBox(base.transform, "Qiangzheng", qiangzheng_money_10, "Qiangzheng_n" , "你确定花费","元宝强征10次?", 32);
		}else if(qiangzhengTimes == 20){
			UISystemManager.uiManager.GoldUseMessageBox(base.transform, "Qiangzheng", qiangzheng_money_20, "Qiangzheng_n", "你确定花费", "元宝强征20次?", 32);
		}
	}
	/// <summary>
	/// The assets figure scales the single-levy amount linearly, so 200 per levy shows 2000 for 10.
	/// Only SetUI sets qiangzheng_money.
	/// </summary>
	void set_qiangzhenguse(){
		if(qiangzhengTimes == 1){
			if(qz){
				qiangzheng_yuanbao.text = qiangzheng_money_1.ToString();
			}else{
				qiangzheng_yuanbao.text = "当日强征次数已用完";
			}
			qiangzheng_assets.text = qiangzheng_money.ToString();
		}else if(qiangzhengTimes == 10){
			if(qz){
				qiangzheng_yuanbao.text = qiangzheng_money_10.ToString();
			}else{
				qiangzheng_yuanbao.text = "当日强征次数已用完";
			}
			qiangzheng_assets.text = (qiangzheng_money * 10).ToString();
		}else{
			if(qz){
				qiangzheng_yuanbao.text = qiangzheng_money_20.ToString();
			}else{
				qiangzheng_yuanbao.text = "当日强征次数已用完";
			}
			qiangzheng_assets.text = (qiangzheng_money * 20).ToString();
		}
	}
}
