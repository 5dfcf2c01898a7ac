/*
 * Runs the equipment hole-drilling panel. A hero's four equipment slots fill the slot icons, and
 * the chosen piece of equipment lays out its holes and asks the server for drilling info. That
 * reply fills the drill icon, the silver cost and the gold cost. The single and one-key drill
 * buttons reach once_dk and maxdk by message through YSTClick. Those two use drill_count, which is
 * -1 until info arrives, to choose between sending the request straight away and first confirming
 * a gold payment.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
public class DKManager : MonoBehaviour {

	[SerializeField] public WJ_head_List general_list;
	//---------------装备列表-----------
	public UISprite weapon;
	public UISprite fangju;
	public UISprite jewelry1;
	public UISprite jewelry2;
	/// <summary>
	/// Slot index 1 to 4 into heroequip.equipments; 0 means no equipment is chosen.
	/// </summary>
	public int choose_eq_type;  //选择 哪个 装备 1，主武器  2，防具  3，首饰1  4，首饰2

	[SerializeField] private Transform holes;   //孔的父物体
	[SerializeField] private UISprite icon;     //钻头图标
	[SerializeField] private UILabel icon_count; //钻头数量
	[SerializeField] private UILabel assets;     //钻孔消耗 银子
	[SerializeField] private UILabel gold;      //需要元宝
	[SerializeField] private UILabel gold_label; // 元宝
	[SerializeField] private UILabel icon_name;  //钻头 品质 和 名字
	[SerializeField] private UISprite choose;    //底板
	[SerializeField] private Transform one_time; //一次打孔 按钮
	[SerializeField] private Transform max_time;// 满级 打孔 按钮

	[SerializeField] private UILabel random_type;
	[SerializeField] private Transform drill_info;
	[SerializeField] private UILabel warm_tx;
	[SerializeField] private UILabel strong_tx;

	public  int hero_id=-1;
	public  int equip_id=-1;
	/// <summary>
	/// Static, so every panel shares it; max_con_dk does nothing while it is false.
	/// </summary>
	public static bool max_dk =false;
	/// <summary>
	/// Set to -1 by clear_hole and replaced by ownStoneCount in set_drillinfo; once_dk and maxdk
	/// treat -1 as "info not loaded yet".
	/// </summary>
	private int drill_count;  //钻头数量
	private int use_golde;
	private int vip_level;
    // Use this for initialization
	void Awake()
	{
		// VIP flags decide whether the gold-bonus text and the one-key button are visible at all.
		if(GameDate.vippower.gold_makehole){
			strong_tx.enabled=true;
		}else{
			strong_tx.enabled=false;
		}

		if (GameDate.vippower.onkey_makehole) {
			UISystemManager.uiManager.set_enable(max_time,true,true);
		}else{
			UISystemManager.uiManager.set_enable(max_time,false,true);
		}
	}
	public void  Set_main()
	{
		general_list.Set_head_List(UISystemManager.uiManager.ystUI.get_herolist());
		// Simulates a click on the first head so the first hero is selected and its equipment
		// loads through YSTClick.ChooseRole.
		general_list.transform.GetChild(0).GetChild(0).GetComponent<YSTClick>().OnClick();
	}
	public  void choose_eq(heroequip h)
	{
		// Picks the first filled slot in the order 1, 2, 3, 4; if all are empty, choose stays 0
		// and nothing else is loaded.
		int choose=0;
		if(h.equipments[1]!=null)choose=1;
		else if(h.equipments[2]!=null)choose=2;
		else if(h.equipments[3]!=null)choose=3;
		else if(h.equipments[4]!=null)choose=4;
		choose_eq_type=choose;
		if(choose !=0) {  //选择 默认 装备
			choose_eq_type=choose;
			SetHoles(h.equipments[choose],hero_id);
			eq_choose(choose);
		}
	}
	/// <summary>
	/// Reads hero_id, so callers must set it first; each filled slot button gets that id for its
	/// own clicks.
	/// </summary>
	public void setequipment(heroequip eq)
	{
		if(eq.equipments[1]!=null){
			weapon.enabled=true;
			weapon.transform.collider.enabled=true;
			Tools t=_System.dateBase.toolinfo[eq.equipments[1].toolIndexName];
			weapon.spriteName=t.tu_name;
			YSTClick ts=weapon.transform.GetComponent<YSTClick>();
			ts.SetId(hero_id);
		}else{
			weapon.enabled=false;
			// Disabling the collider as well as the sprite stops an empty slot from receiving
			// clicks.
			weapon.transform.collider.enabled=false;
		}
		if(eq.equipments[2]!=null){
			fangju.enabled=true;
			fangju.transform.collider.enabled=true;
			Tools t=_System.dateBase.toolinfo[eq.equipments[2].toolIndexName];
			fangju.spriteName=t.tu_name;
			YSTClick ts=fangju.transform.GetComponent<YSTClick>();
			ts.SetId(hero_id);
		}else{fangju.transform.collider.enabled=false;fangju.enabled=false;}
		if(eq.equipments[3]!=null){
			jewelry1.enabled=true;
			jewelry1.transform.collider.enabled=true;
			Tools t=_System.dateBase.toolinfo[eq.equipments[3].toolIndexName];
			jewelry1.spriteName=t.tu_name;
			YSTClick ts=jewelry1.transform.GetComponent<YSTClick>();
			ts.SetId(hero_id);
		}else{jewelry1.transform.collider.enabled=false;jewelry1.enabled=false;}
		if(eq.equipments[4]!=null){
			jewelry2.enabled=true;
			jewelry2.transform.collider.enabled=true;
			Tools t=_System.dateBase.toolinfo[eq.equipments[4].toolIndexName];
			jewelry2.spriteName=t.tu_name;
			YSTClick ts=jewelry2.transform.GetComponent<YSTClick>();
			ts.SetId(hero_id);
		}else{jewelry2.transform.collider.enabled=false;jewelry2.enabled=false;}

	}
  
	public void SetHoles (CitemInfo item ,int  heroid)  //设置装备的 槽
	{

		// Clears every hole and label first, so that state from the last equipment does not remain
		// when this one has fewer holes.
		clear_hole ();
		clear_info ();

		int holeall = holes.childCount;    //洞的总数
		int quality=item.quality;   //装备 品质
		int have_holes=0;   // 洞的 个数
		int holecount=item.holeCount;    // 装备的 洞数

		// Quality gives the number of holes allowed; a quality outside 1 to 4 leaves have_holes at
		// 0, and then neither drill branch below runs.
		switch (quality) {
			case 1: 
					have_holes=1;
					break;
			case 2: have_holes=2;break;
			case 3: have_holes=4;break;
			case 4: have_holes=6;break;
		}
		// Example: quality 3 gives have_holes 4. With holeCount 2, holes 0 and 1 are opened (with
		// gem art if filled), holes 2 and 3 are drillable, and holes from 4 up are inactive.
		for(int i=0;i<holecount;i++)
		{
			Transform t=holes.GetChild(i);
			t.FindChild("lock_off").GetComponent<UISprite>().enabled=true;
			
			UISprite sprite=t.FindChild("baoshi").FindChild("tx").GetComponent<UISprite>();
			CitemInfo jewel=item.holes[i];   //孔里面的 宝石
			if(jewel != null){
				sprite.spriteName=UISystemManager.uiManager.ystUI.yushi_subtype(jewel.toolIndexName);
				sprite.enabled=true;
			}else{
				sprite.enabled=false;
			}
		}
		for (int i = holecount; i < have_holes; i++) {
			Transform t=holes.GetChild(i);
			t.FindChild("lock_on").GetComponent<UISprite>().enabled=true;
		}
		for(int i=have_holes;i<holeall;i++)
		{
			Transform t=holes.GetChild(i);
			t.FindChild("nonactivated").GetComponent<UISprite>().enabled=true;
		}

		if (have_holes>holecount) {   // 能打孔
			// Places the highlight on the first undrilled hole, index holecount, adding the parent
			// offset because both are local positions.
			Vector3 s=holes.localPosition+holes.GetChild(holecount).localPosition;
			choose.transform.localPosition=s;
			choose.enabled=true;
			UISystemManager.uiManager.set_enable(drill_info,true,false);
		}else if (have_holes==holecount){    //不能打孔
			UISystemManager.uiManager.set_enable(drill_info,false,false);
			string s=string.Empty;
			// Says which quality unlocks the next hole or holes, or shows a completion message at
			// 6.
			switch(have_holes){
			case 1: s="需要[00CC00]优秀品质[-]装备\n开启[00CC00]孔"+(have_holes+1)+"";break;
			case 2: s="需要[00aeef]传说品质[-]装备\n开启[00aeef]孔"+(have_holes+1)+",孔"+(have_holes+2)+"";break;
			case 4: s="需要[ff3380]史诗品质[-]装备\n开启[ff3380]孔"+(have_holes+1)+"，孔"+(have_holes+2)+"";break;
			case 6: s="[c4730a]恭喜！\n装备已全部打孔";break;
			}
			warm_tx.text=s;
		}
		
		int id=item.myToolId;

		// Both drill buttons carry the hero and equipment ids; YSTClick uses equipid to decide
		// whether to forward the click.
		YSTClick yt=one_time.GetComponent<YSTClick>();
		yt.SetId(heroid);
		yt.equipid=id;  //装备id

		yt=max_time.GetComponent<YSTClick>();
		yt.SetId(heroid);
		yt.equipid=id;  //装备id
		equip_id=id;
		
		SFSObject p=new SFSObject();
		p.PutInt("myToolId",item.myToolId);
		// Asks the server for drilling info about this equipment by its myToolId.
		_System.netWorld.Sendqestion("Jade.getMakeHoleInfo",p);
		
	}
	string iconName;
	public  void  set_drillinfo(ISFSObject result)
	{
		UISystemManager.uiManager.ystUI.set_money();
		// Money is refreshed even when the reply carries no drill tool; the rest of the panel then
		// stays cleared.
		if (!result.ContainsKey ("toolIndexName"))return;
		Tools tool=_System.dateBase.toolinfo[result.GetUtfString("toolIndexName")];
		int type = result.GetInt("randomType");

		if(GameDate.vippower.dk_up){
			float add=result.GetFloat("vipSuccessAdd");

			// The bonus arrives as a fraction, for example 0.05 shows as "+5%".
			strong_tx.text="[00CC00]+"+(add*100)+"%";
		}

		// Any randomType other than 1 to 3 leaves the label empty, as clear_info left it.
		switch(type){
		case 1:random_type.text="高";break;
		case 2:random_type.text="中";break;
		case 3:random_type.text="低";break;
		}
		iconName=tool.name;
		icon_name.text=_System.pubElemt.GetQuali_Color(tool.quality)+iconName;

		drill_count=result.GetInt ("ownStoneCount");  //数量 为0  也 能打孔

		assets.text="银两"+result.GetInt("costAssets");

		// With drills owned, the icon and count are shown. With none, VIP gold drilling shows the
		// gold price; otherwise the icon shows "x0".
		if (drill_count>0) {
			icon.spriteName=tool.tu_name;
			icon_count.text=drill_count.ToString();
			icon.enabled=true;
			gold_label.enabled=false;
			gold.enabled=false;
		}else{
			if(GameDate.vippower.gold_makehole){
				use_golde=result.GetInt("costGold");

				gold.text=use_golde+"元宝购买打孔钻";
				icon_count.text=string.Empty;
				
				gold_label.enabled=true;
				gold.enabled=true;
				icon.enabled=false;
			}else{
				icon.spriteName=tool.tu_name;
				icon_count.text="x0";
				gold_label.enabled=false;
				gold.enabled=false;
				icon.enabled=true;
			}
		}
	}
	
   public void clear_hole()  //清空已凹模的 孔
	{
		int all = holes.childCount;
		// Resets the sentinels so drill clicks made before new info arrives skip the shortage
		// checks.
		drill_count=-1;
		use_golde=-1;
		for(int i=0;i<all;i++){
			Transform t=holes.GetChild(i);
			t.FindChild("lock_off").GetComponent<UISprite>().enabled=false;
			t.FindChild("lock_on").GetComponent<UISprite>().enabled=false;
			t.FindChild("nonactivated").GetComponent<UISprite>().enabled=false;
			UISprite sprite=t.FindChild("baoshi").FindChild("tx").GetComponent<UISprite>();
			sprite.enabled=false;
			
		}
		choose.enabled=false;
	}   
   public void clear_info()
	{
		icon_name.text=string.Empty;
		assets.text=string.Empty;
		icon_count.text=string.Empty;
		gold_label.enabled=false;
		icon.enabled=false;
		gold.enabled=false;
		random_type.text=string.Empty;
		warm_tx.text=string.Empty;
		strong_tx.text=string.Empty;
	}
 	public void clear_choose_tx ()
	{
		UISprite w=weapon.transform.parent.FindChild("Choose").GetComponent<UISprite>();
		UISprite f=fangju.transform.parent.FindChild("Choose").GetComponent<UISprite>();
		UISprite j1=jewelry1.transform.parent.FindChild("Choose").GetComponent<UISprite>();
		UISprite j2=jewelry2.transform.parent.FindChild("Choose").GetComponent<UISprite>();
		w.enabled=false;
		f.enabled=false;
		j1.enabled=false;
		j2.enabled=false;
	}

	public void  eq_choose(int type)
	{
		UISprite w=weapon.transform.parent.FindChild("Choose").GetComponent<UISprite>();
		UISprite f=fangju.transform.parent.FindChild("Choose").GetComponent<UISprite>();
		UISprite j1=jewelry1.transform.parent.FindChild("Choose").GetComponent<UISprite>();
		UISprite j2=jewelry2.transform.parent.FindChild("Choose").GetComponent<UISprite>();
		// Returns early when the requested slot is already highlighted; any other type clears all
		// four marks.
		if (type == 1 && w.enabled || type == 2 && f.enabled || type == 3 && j1.enabled || type == 4 && j2.enabled) {
			return ;
		}
		w.enabled=false;
		f.enabled=false;
		j1.enabled=false;
		j2.enabled=false;
		switch (type) {
		case 1:w.enabled=true;break;
		case 2:f.enabled=true;break;
		case 3:j1.enabled=true;break;
		case 4:j2.enabled=true;break;
		}
	}

	public  void max_con_dk()
	{
		if (!max_dk) {
			Debug.Log("asdf");
			return ;
		}
		StartCoroutine (ke());
	}
	/// <summary>
	/// Waits briefly before sending the same single-hole request that dk sends.
	/// </summary>
	IEnumerator  ke()
	{
		yield return new WaitForSeconds(0.01f);
		SFSObject p=new SFSObject();
		p.PutInt("myToolId",equip_id);
		p.PutInt("heroId",hero_id);
		Debug.Log(equip_id+"__"+hero_id);
		_System.netWorld.Sendqestion("Jade.makeHole",p);
	}

	private void maxdk_mothen()
	{
		SFSObject p=new SFSObject();
		p.PutInt("myToolId",equip_id);
		p.PutInt("heroId",hero_id);

		// With drill_count -1 or 0 the request asks to pay with gold.
		if(drill_count > 0){
			p.PutBool("useGold",false);
		}else{
			p.PutBool("useGold",true);
		}

		_System.netWorld.Sendqestion("Jade.oneKeyMakeHole",p);
	}

	private void maxdk()
	{

		// With no info loaded, the request is sent straight away and useGold is true.
		if (drill_count == -1) {
			maxdk_mothen();
			return;
		}

		if (drill_count<1) {
			if(GameDate.vippower.gold_makehole){
				// Asks for confirmation with the gold price; the string names maxdk_mothen as the
				// method to call on confirmation.
				UISystemManager.uiManager.GoldUseMessageBox(transform,"max_dk",use_golde,"maxdk_mothen","你确定使用","元宝/个 购买\n"+iconName+"[-]进行一键打孔?",28);
			}else{
				UISystemManager.uiManager.Load_Tx_Warming("[ff2222]"+iconName+"不足",2);
			}

		}else{
			maxdk_mothen();
		}
	}

	/// <summary>
	/// Works like maxdk but sends one drilling request through dk.
	/// </summary>
	private void once_dk()
	{
		if (drill_count == -1) {
			dk();
			return;
		}

		if (drill_count<1) {
			if(GameDate.vippower.gold_makehole){
				UISystemManager.uiManager.GoldUseMessageBox(transform,"once_dk",use_golde,"dk","你确定使用","元宝 购买\n"+iconName+"[-]进行打孔?",28);
			}else{
				UISystemManager.uiManager.Load_Tx_Warming("[ff2222]"+iconName+"不足",2);
			}
		}else{
			dk();
		}
	}

	private void dk(){
		SFSObject p=new SFSObject();
		p.PutInt("myToolId",equip_id);
		p.PutInt("heroId",hero_id);
		_System.netWorld.Sendqestion("Jade.makeHole",p);
	}

	public void show_dk_ef(int hole)
	{
		UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_dk");
		Transform dk_tx=UISystemManager.uiManager.transform.FindChild("Effect_dk");
		// Positions the effect over the given hole index, using the same offset sum as the
		// highlight in SetHoles.
		dk_tx.localPosition=holes.localPosition+holes.GetChild(hole).localPosition;
	}

}
