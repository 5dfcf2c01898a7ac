/*
 * Handles clicks for the jade panels, choosing what to do by the clicked GameObject's name. Head
 * buttons select a hero, and slot buttons select equipment on the drilling or inlay panel. Drill
 * buttons forward to DKManager by message, and other names page jade lists, open the bag or merge
 * jade. id and equipid are set on each button by the panels, so a click always acts on the hero or
 * item last assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
public class YSTClick: MonoBehaviour {
	/// <summary>
	/// -1 means no hero; a RoleHead click with id -1 is ignored.
	/// </summary>
	public int id=-1;   //对应hero的myid
	/// <summary>
	/// Has no initializer, so it starts at 0 until SetHoles assigns it.
	/// </summary>
	public int equipid;    //对应装备的myid
	private XQManager xq;
	
	public void SetId (int _id)  //为YST 底下的 角色 设置  id
	{
		id=_id;
	}
	public int GetId()
	{
		return id;
	}
	public void OnClick()
	{
		string name=transform.name;
		switch(name)
		{
		case "hole":
			break;
		case "RoleHead":   //玩家选择头像
			if(id==-1){
				return ;
			}
			ChooseRole();
			break;
		case "RoleHead_b":
			Choose_b_Role();
			break;
		case "weapon":     //装备list 点击 主武器
			equip_info(1,true);
			break;
		case "fangju":    //装备list 点击 防具
			equip_info(2,true);
			break;
		case "jewelry1":    //装备list 点击 首饰1
			equip_info(3,true);
			break;
		case "jewelry2":    //装备list 点击 首饰2
			equip_info(4,true);
			break;
		case "one_time":    //凹模 一次 按钮
			dkmothen();
			break;
		case "max_time":   // 一键 凹模 按钮
			maxdk_mothen();
			break;
		case "BB_UI":    // 点击 加载 背包界面
			Click_BB_btn();
			Dictionary<int ,CitemInfo > dic=new Dictionary<int, CitemInfo>();
			dic=UISystemManager.uiManager.ystUI.get_have_equip() ;
			UISystemManager.uiManager.ystUI.SetBBDate(dic);
			break;
		case "_close":
			bag_close();
			Destroy(transform.parent.gameObject);
			break;
		case "Up":
			xq=UISystemManager.uiManager.ystUI.xq();
			// Pages back by 4 only while not already on the first page.
			if(xq.yushi_info_count != 0){
				xq.Set_yushi_info(xq.yushi_info_count-4);
			}
			break;
		case "Down":
			xq=UISystemManager.uiManager.ystUI.xq();
			Dictionary<int,CitemInfo> jewel=new Dictionary<int, CitemInfo>();
			jewel=UISystemManager.uiManager.ystUI.get_numjewellist();
			// Pages forward by 4 only while items remain beyond the next page, for example index 4
			// with 10 jewels moves to 8 because 8 < 10.
			if(xq.yushi_info_count+4 < jewel.Count  ){
				xq.Set_yushi_info(xq.yushi_info_count+4);
			}
			break;
		case "Baoshi_role":   //点击玉石 角色头像
			Choose_jewel_Role();
			break;
		case "hecheng":  // 合成
			hecheng();
			break;
		case "onekey_hc":
			Set_Onekey_hc();
			break;
		}
	}
	private void Set_Onekey_hc()
	{
		UISprite sprite=transform.GetComponent<UISprite>();
		// The sprite's visibility and hc().onekey_hc are switched together, so the check mark
		// shows the flag.
		if (!sprite.enabled) {
			sprite.enabled=true;
			UISystemManager.uiManager.ystUI.hc().onekey_hc=true;
		}else{
			sprite.enabled=false;
			UISystemManager.uiManager.ystUI.hc().onekey_hc=false;
		}
	}
	private void bag_close()  //关闭按钮 执行
	{
		yst_ui_type ui_type= UISystemManager.uiManager.ystUI.ui_type;	
		switch(ui_type)
		{
		case yst_ui_type.dk:
			DKManager d=UISystemManager.uiManager.ystUI.dk();
			// Re-clicks the currently chosen head so the drilling panel refreshes after the bag
			// closes.
			d.general_list.choose.GetComponent<YSTClick>().OnClick();
			break;
		}
	}
	private void ChooseRole()     // 从 头像 那得到 id   刷新 装备栏   在点击装备栏
	{
		WJ_head_List parent=transform.parent.parent.GetComponent<WJ_head_List>();
		parent.Set_Head_Choose(transform );

		yst_ui_type ui_type= UISystemManager.uiManager.ystUI.ui_type;
		heroequip choose_herolist=UISystemManager.uiManager.ystUI.getchoosec_heroequip(id);//得到 上次点击的装备列表
		switch(ui_type)
		{
		case yst_ui_type.dk:
			DKManager d=transform.parent.parent.parent.GetComponent<DKManager>();
			// Clicking the hero already shown does nothing. hero_id is set before setequipment
			// because that method tags the slot buttons with it.
			if(d.hero_id==id)return;
			d.hero_id=id;
			d.equip_id=0;
			d.clear_hole();
			d.clear_info();
			d.clear_choose_tx();
			d.setequipment(choose_herolist);
			d.choose_eq(choose_herolist);
			break;
		case yst_ui_type.xq:
			XQManager xq=transform.parent.parent.parent.GetComponent<XQManager>();
			if(xq.hero_id==id)return;
			xq.hero_id=id;
			xq.equip_id=0;
			xq.clear_choose_tx();
			xq.setequipment(choose_herolist);
			xq.choose_eq(choose_herolist);
			break;
		case yst_ui_type.hc:
			QHManager qh=transform.parent.parent.parent.GetComponent<QHManager>();
			if(qh.hero_id==id)return;
			qh.hero_id=id;
			qh.role_hero_id=id;
			qh.equip_id=0;
			qh.clear_tx();
			qh.setequipment(choose_herolist,id);
			UISystemManager.uiManager.sbfUI.choose_eq(choose_herolist);
			break;
		}
	}

	public void equip_info(int type,bool check)    // 从装备栏得到 装备id   刷新洞栏   在点击洞栏
	{
		yst_ui_type ui_type= UISystemManager.uiManager.ystUI.ui_type;
		heroequip choose_herolist=UISystemManager.uiManager.ystUI.getchoosec_heroequip(id);//得到 选择的装备列表
		DKManager d=UISystemManager.uiManager.ystUI.dk();
		XQManager x=UISystemManager.uiManager.ystUI.xq();
		switch(ui_type)
		{
		case yst_ui_type.dk:
			d.clear_choose_tx();  //先清除所有 选择标志
			d.choose_eq_type=type;
			// Clears the old selection marks before highlighting this button's sibling "Choose"
			// sprite.
			d.SetHoles(choose_herolist.equipments[type],id);
			UISprite sprite=transform.parent.FindChild("Choose").GetComponent<UISprite>();
			
			sprite.enabled=true;		
			load_equip(choose_herolist.equipments[type]);
			break;
		case yst_ui_type.xq:
			x.choose_eq_type=type;
			x.clear_choose_tx();
			x.set_choose_info(choose_herolist.equipments[type]);
			x.eq_choose(type);
			load_equip(choose_herolist.equipments[type]);
			break;
		case yst_ui_type.hc:
			break;
		}
	}

	private void  dkmothen()
	{
		if (equipid == -1)  return;
		// SendMessage finds the method by name, so it reaches the private once_dk.
		UISystemManager.uiManager.ystUI.dk().SendMessage("once_dk");
	}
	private void maxdk_mothen()
	{
		if (equipid == -1)  return;
		UISystemManager.uiManager.ystUI.dk().SendMessage("maxdk");
	}

	private void Click_BB_btn()
	{
		Transform parents=UISystemManager.uiManager.ystUI.transform;
		UISystemManager.uiManager.GetLoadUI(parents.name, parents, "BB_UI", false);
	}

	private void Choose_b_Role()//选择背包 角色头像
	{  
		EquipListChoose ss=transform.parent.parent.GetComponent<EquipListChoose>();
		if(ss==null) return;
		ss.SetChooseRolePos (transform);
		CitemInfo equip=UISystemManager.uiManager.ystUI.getitem_equip(id);
		int kind=UISystemManager.uiManager.ystUI.get_bb_equip_type(equip);
		yst_ui_type ui_type= UISystemManager.uiManager.ystUI.ui_type;	
		switch(ui_type)
		{
		case yst_ui_type.dk:
			DKManager d=UISystemManager.uiManager.ystUI.dk();
			d.clear_choose_tx();
			// Bag items belong to no hero, so the drill buttons get -1 as their hero id.
			d.SetHoles(equip,-1);
			load_equip(equip);
			break;
		case yst_ui_type.xq:
			XQManager xq=transform.parent.parent.parent.parent.FindChild("XQ_UI").GetComponent<XQManager>();
			xq.hero_id= -1;
			xq.equip_id=equip.myToolId;
			xq.set_choose_info(equip);
			load_equip(equip);
			break;
		}
	}
	private void load_equip(CitemInfo equip)
	{
		UISystemManager.uiManager.ystUI.equip_save=equip;
		// Any open details window is destroyed before a new one is loaded, so only one remains;
		// the new one is moved under the jade UI.
		if(UISystemManager.uiManager.ystUI.transform.FindChild("windows"))
			UISystemManager.uiManager.DestroyResources(UISystemManager.uiManager.ystUI.transform.FindChild("windows").gameObject);
		UISystemManager.uiManager.GetLoadWondows("Ground/windows");

		UISystemManager.uiManager.transform.FindChild("windows").parent=UISystemManager.uiManager.ystUI.transform;

	}
   	//------------------------------------玉石--------------------------------
	private void Choose_jewel_Role()
	{
		EquipListChoose ss=transform.parent.parent.GetComponent<EquipListChoose>();
		if(ss==null) return;
		ss.SetChooseRolePos (transform);
		YSTClick yst_choose=UISystemManager.uiManager.ystUI.hc().transform.FindChild("hecheng").GetComponent<YSTClick>();
		CitemInfo equip=UISystemManager.uiManager.ystUI.getitem_yushi(id);
		yst_choose.id=id;
		HCManager hc=UISystemManager.uiManager.ystUI.hc();
		// The hecheng button is given this jade's id, which hecheng later sends with the merge
		// confirmation.
		hc.choose_id=equipid;
		hc.Setbaoshi_info(equip);

		SFSObject p=new SFSObject();
		p.PutInt("myToolId",id);
		_System.netWorld.Sendqestion("Jade.compoundJade",p);
	}
	private void hecheng()
	{
		HCManager hc=transform.parent.GetComponent<HCManager>();
		SFSObject p=new SFSObject();
		p.PutInt("myToolId",id);
		Debug.Log(hc.onekey_hc);
		if(hc.onekey_hc){
			p.PutBool("oneKey",true);
		}
		_System.netWorld.Sendqestion("Jade.confirmCompoundJade",p);
		// Marks the panel as unable to merge again once the request has been sent.
		hc.canhecheng=false;
	}
}
