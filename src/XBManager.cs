/*
 * Drives the treasure-search (xunbao) window. set_startinfo fills reward icons, prices and the
 * free count from the opening reply. xunbao_case confirms a search of 1, 12 or 50 draws, xunbao
 * sends it, and set_xunbao_info adds each result to the top of a growing log. The final-reward
 * number is drawn with up to five digit sprites, and each num_change call schedules a
 * "XunBao.getFinalReward" request five seconds later. A weak-guide coroutine checks every half
 * second and points an arrow at the single-search button.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class XBManager : MonoBehaviour{

		public UILabel cost_1;
		public UILabel cost_12;
		public UILabel cost_50;

		public Transform btn_12;
		public Transform btn_50;

		public int cost1;
		public int cost12;
		public int cost50;
		
		/// <summary>
		/// pos keeps the log label's starting position. save_pos and save_pos2 keep the reward
		/// panel's position and clip range, which are restored after each result.
		/// </summary>
		private Vector3 pos = new Vector3();
		private Vector3 save_pos = new Vector3();
		private Vector4 save_pos2 = new Vector4();
		/// <summary>
		/// Last final-reward value drawn; num_change redraws only when the value differs.
		/// </summary>
		private int save_num = 0;
		public int time_save = 0;
		public UILabel xunbao_info;
		private string xunbao_tx;
		
		/// <summary>
		/// Counts log lines across all results and is never reset here. Above 13 lines the log's
		/// collider is resized to fit the label.
		/// </summary>
		private int line_height = 0;

		public int xunbao_type = 0;

		/// <summary>
		/// Set from the opening reply's "ask" flag, inverted.
		/// </summary>
		public bool dontwarm = false;

		public long _yuanbao = new long();

		public int free_cost_time = 0;

		[SerializeField]
		private UILabel gold;
		[SerializeField]
		private UILabel assets;
		[SerializeField]
		private UILabel jianghun;
		[SerializeField]
		private UILabel reputation;


		[SerializeField]
		private Transform vipShop;

		private int vip_level = 0;
	
		/// <summary>
		/// -1 until the guide arrow is first placed, then 0.
		/// </summary>
		private int setps = -1;




		void Awake(){

			// The positions are recorded in Awake, before any scrolling, so they can be restored
			// later.
			pos = xunbao_info.transform.localPosition;
			Transform rewarl = transform.FindChild("reward");
			save_pos = rewarl.localPosition;
			save_pos2 = rewarl.GetComponent<UIPanel>().clipRange;
			Setmoney();
			// VIP privileges enable the 12 and 50 search buttons. The VIP shop is enabled or
			// disabled explicitly.
			if(GameDate.vippower.vip_xb12){
				UISystemManager.uiManager.set_enable(btn_12, true, true);
			}
			if(GameDate.vippower.vip_xb50){
				UISystemManager.uiManager.set_enable(btn_50, true, true);
			}

			if(GameDate.vippower.vip_xb){
				UISystemManager.uiManager.set_enable(vipShop, true, true);
			}else{
				UISystemManager.uiManager.set_enable(vipShop, false, true);
			}

		}

		public void Setmoney(){
			CMainData d = _System.gamedate.GetMainDate();
			_System.gamedate.SetMoney(assets, d.assets);

			_System.gamedate.SetMoney(gold, d.gold);

			_System.gamedate.SetMoney(reputation, d.reputation);

			_System.gamedate.SetMoney(jianghun, d.jianghun);

			// Caches the player's gold at the time of this call.
			_yuanbao = d.gold;
		}


		public void set_startinfo(ISFSObject result){
				
			num_change(result.GetInt("finalReward"));

			ISFSArray result1 = result.GetSFSArray("rewardList");

			dontwarm = !result.GetBool("ask");
		
			
			int sum_ = result1.Count;
			// Reward slots are looked up by the names reward_1 to reward_N, so the window needs
			// one child for each list entry. Tool icons come from the local tool table by index
			// name.
			for(int i=0;i<sum_;++i)
			{
				Transform reward = transform.FindChild("reward_"+(i+1).ToString());
				ISFSObject item1 = result1.GetSFSObject(i);	

				Tools tool = _System.dateBase.toolinfo[item1.GetUtfString("toolIndexName")];

				UISprite icon_toolitem = reward.FindChild("logo").GetComponent<UISprite>();

				icon_toolitem.spriteName = tool.tu_name;
				
				icon_toolitem.enabled = true;
				reward.FindChild("name").GetComponent<UILabel>().text =item1.GetUtfString("toolName");
			}

			ISFSObject cost =result.GetSFSObject("xunbaoType");

			// Keys "1", "2" and "3" hold the prices for 1, 12 and 50 searches.
			cost1 = cost.GetSFSObject("1").GetInt("cost");
			cost12 = cost.GetSFSObject("2").GetInt("cost");
			cost50 = cost.GetSFSObject("3").GetInt("cost");
			int free = result.GetInt("freeCount");
			free_cost_time = free;
			// While free searches are left, the single-search label shows the free count instead
			// of the price.
			if(free >0){
				set_free_count(free);
			}else{
			cost_1.text = "【"+cost1.ToString()+"元宝】"; 	
			}
			cost_12.text =  "【"+cost12.ToString()+"元宝】";
			cost_50.text =  "【"+cost50.ToString()+"元宝】";
						

		}

		public void set_free_count(int times){
			// Counts below 1 leave the label unchanged.
			if(times<1){
				return ;
			}
			cost_1.text = "[00CC00]今天免费"+times+"次";
		}



		private void set_finalreward(int num){
			// The value is capped at five digits to fit the five sprites. The branches choose the
			// digit count and the leading divisor: 305 gives 3 digits with divisor 100, and 0
			// gives 1 digit with divisor 1.
			if(num >99999){
				num = 99999;
			}

			int num_type=0;
			int num_danwei = 10000;
			if(num/10000 >0){
				num_type = 5;
				num_danwei= 10000 ;
			}else if(num/1000 >0){
				num_type = 4;
				num_danwei= 1000 ;
			}else if(num/100 >0){
				num_type = 3;
				num_danwei= 100 ;
			}else if(num/10 >0){
				num_type = 2;
				num_danwei= 10 ;
			}else if(num/1 >0){
				num_type = 1;
				num_danwei= 1 ;
			}else if(num == 0){
				num_type = 1;
				num_danwei= 1 ;
			}

			clear_num();
			set_num(num,num_type,num_danwei);

		}
	
		/// <summary>
		/// Counts type down, so the leading digit goes to the sprite "num"+type. Example: 305 with
		/// type 3 sets num3 to num_3, num2 to num_0 and num1 to num_5, applying num % danwei and
		/// danwei / 10 at each step.
		/// </summary>
		private void set_num(int num,int type,int danwei ){
			Transform rewardRoot = transform.FindChild("final_rewarl");
			for(int i=0;i<type;type--){

				rewardRoot.FindChild("num"+(type.ToString())).GetComponent<UISprite>().enabled = true;;
	
				rewardRoot.FindChild("num"+(type.ToString())).GetComponent<UISprite>().spriteName = "num_" + (num/danwei).ToString();
				num%=danwei;
				danwei/=10;
			}
			
		}

		/// <summary>
		/// Hides all five digit sprites so a shorter number leaves no old digits showing.
		/// </summary>
		private void clear_num(){
			Transform rewardRoot = transform.FindChild("final_rewarl");
			for(int i=1;i<6;i++){
				
				rewardRoot.FindChild("num"+i).GetComponent<UISprite>().enabled = false;
			}
		}

		public void num_change(int num){//要JAVA的num

			if(num  != save_num){
				save_num = num;
				set_finalreward(save_num);
			}
			// Every call schedules another request, whether or not the value changed.
			StartCoroutine( num_plus());


			
		}


		public IEnumerator num_plus(){
			
			
			yield return new WaitForSeconds(5);
			
			_System.netWorld.SendQuestionScenceInfo("XunBao.getFinalReward",false);
		
		}	




		public void set_xunbao_info(ISFSObject result){
			Setmoney();
			string color = "[FFCC66]";
			string color2 = "[ffebcd]";
			UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_xb");
			save_num = result.GetInt("finalReward");
			int free = result.GetInt("freeCount");
			free_cost_time = free;
			if(free >0){
				set_free_count(free);
			}else{
				cost_1.text = "【"+cost1.ToString()+"元宝】"; 	
			}
			set_finalreward(save_num);
			ISFSArray result1 = result.GetSFSArray("rewardList");
			string reward = string.Empty ;  
			reward += color + result.GetUtfString("xunbaoType") + ":\n" + color2;


				// Counts the header line.
				line_height +=1;


			int sum_ = result1.Count;
			for(int i=0;i<sum_;++i)
			{
				ISFSObject item = result1.GetSFSObject(i);

				// Quality levels are remapped before colouring: 0 becomes 1 and 1 becomes 2, and
				// other levels stay as they are.
				int qualit = item.GetInt("level");
				if(qualit == 1){
					qualit = 2;
				}
				if(qualit == 0){
					qualit = 1;

				
				}
				string 	color1 = _System.pubElemt.GetQuali_Color(qualit);
			
				reward += color1 + item.GetUtfString("toolName")+ color2 + "X" +item.GetInt("toolCount").ToString()+ "\n" ;
				line_height +=1;
			}
			// The newest result goes above the earlier log.
			xunbao_tx = reward +xunbao_tx ;
			xunbao_info.text = xunbao_tx;
			BoxCollider bc = xunbao_info.gameObject.GetComponent<BoxCollider>();
			if(line_height >13){
				bc.size =new Vector3(9,xunbao_info.relativeSize.y,1);
				bc.center = new Vector3(4,-xunbao_info.relativeSize.y/2,0);
			}
			// Restores the scroll panel to the position and clip range that Awake recorded from
			// the "reward" child.
			xunbao_info.transform.parent.localPosition = save_pos;
			xunbao_info.transform.parent.GetComponent<UIPanel>().clipRange = save_pos2;
		
		}

		public void xunbao_case(int type){
			// Stored before the dialog opens because xunbao reads the type from this field, not
			// from a parameter.
			xunbao_type = type;
			// A free single search skips the confirmation and is sent at once.
			if(type==1 &&　UISystemManager.uiManager.xunbaoUI.free_cost_time>0){
				xunbao();
				return;
			}

			int cost = 0;
			int time = 0;
			switch(type){
			case 1:
				// The confirmation text uses the same server prices as the labels: cost1, cost12 and
				// cost50.
				cost = cost1;
				time = 1;
				break;
			case 2:
				cost = cost12;
				time = 12;
				break;
			case 3:
				cost = cost50;
				time = 50;
				break;
			}

			UISystemManager.uiManager.GoldUseMessageBox(transform, "xunbao", cost, "xunbao", "你确定花费" ,"元宝寻宝"+time+"次",40);
		}

		private void xunbao(){
			// Only types 1 to 3 are sent; 0 means no search has been chosen.
			if(xunbao_type == 0 || xunbao_type > 3){
				return;
			}
			
			SFSObject m = new SFSObject();

			m.PutInt("type", xunbao_type);

			_System.netWorld.Sendqestion("XunBao.xunbao",m, false);
		}	

		void Start(){
			StartCoroutine(SetWeakGuide());
		}
	public IEnumerator SetWeakGuide(){
		// Runs only for a new player during the weak guide; otherwise it ends at once.
		if(!WeakGuide.isWeakGuide || !GameDate.isNewPlay)
			yield break;

		yield return new WaitForSeconds(0.5f);
		Transform weak_ = UISystemManager.uiManager.transform.FindChild("WeakGuide");
		WeakGuide w = weak_.GetComponent<WeakGuide>();
		
		eWeakGuideType WeakGuideType = WeakGuide.weakType;
		if(WeakGuideType == eWeakGuideType.eWeak_10)
		{
			// The arrow is placed the first time and again whenever it has been hidden, not on
			// every check.
			if(setps != 0 ||(setps == 0 && !w.arrow.active))
			{
				
				w.SetArrow(transform.FindChild("find_1").position, w.strDes[20], eArrowType.left); 
				setps = 0;
			}	
		}else
			yield break;

		// Restarts itself, so the check repeats every 0.5 seconds while the guide type stays
		// eWeak_10.
		StartCoroutine(SetWeakGuide());
	}
}
