/*
 * Drives a constellation progress screen from SmartFox data. Set_ui takes a result object, lays
 * out one of four point groups, joins the points with stretched line sprites, labels each reached
 * node with its stat bonuses and lights progress up to the current node. Set_UpGradeXingxiu
 * applies upgrade results, and the button handlers send the upgrade, challenge, wing-switch and
 * constellation-info requests. Set_ui must fill star_num and nodes_effect before it calls
 * Set_ChooseShow, because the layout chain (Set_X, SetPoint_insert, Set_line, Set_Stars) reads
 * both. The static battle_ditu keeps the chosen constellation through a challenge so that Awake
 * can request it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class XingXiu_UI : MonoBehaviour {

	[SerializeField]private Texture2D baihu;
	[SerializeField]private Texture2D xuanwu;
	[SerializeField]private Texture2D zhuque;
	[SerializeField]private Texture2D qinglong;
	
	[SerializeField]private Transform[] points = new Transform[0];
	[SerializeField]private Transform point_p;
	[SerializeField]private Transform baihu_p;
	[SerializeField]private Transform xuanwu_p;
	[SerializeField]private Transform zhuque_p;
	[SerializeField]private Transform qinglong_p;
	
	[SerializeField]private string point_name;
	[SerializeField]private Transform line;
	[SerializeField]private Transform tex;
	[SerializeField]private Transform tex_p;
	[SerializeField]private Transform choose_point;
	private Transform showing_tex;
	[SerializeField]private Transform window;
	[SerializeField]private UILabel window_tex;
	
	[SerializeField]private Transform ChooseXingXiu;
	[SerializeField]private UISprite choose_showname;
	
	[SerializeField]private UISprite show_allgou;
	
	[SerializeField]private UITexture shengshou_tx;
	[SerializeField]private BoxCollider _null;
	
	[SerializeField]private UILabel button_des;
	[SerializeField]private UILabel ui_info;
	[SerializeField]private Transform star;
	
	[SerializeField]private UILabel exp_f;
	[SerializeField]private UILabel exp_a;
	[SerializeField]private UISlider exp_bar;
	[SerializeField]private Transform huanhua_p;
	[SerializeField]private UILabel huanhua_title;
	
	[SerializeField]private UILabel gold;
	[SerializeField]private UILabel silver;
	[SerializeField]private UILabel jianghun;
	[SerializeField]private UILabel shengwang;
	
	/// <summary>
	/// 0 means the point-up request is sent at once. 1 means it first goes through the gold
	/// confirmation box with costNum. Set_ui and Set_UpGradeXingxiu set it from the server's
	/// costType, where 2 maps to 1 and any other value maps to 0.
	/// </summary>
	private int costType	= 0;
	private int costNum		= 0;
	
	
	
	/// <summary>
	/// Server "currentNode", a 1-based count of reached nodes. It stays -1 until the first Set_ui.
	/// Set_line, Set_Stars and Show_window all measure against it.
	/// </summary>
	private int star_num = -1;
	private string choose_name = string.Empty;
	public enum XingXiuType{none = -1,baihu=0,xuanwu=1,zhuque=2,qinglong=3,}
	private XingXiuType Now_XingXiuType = XingXiuType.none;
	/// <summary>
	/// Static, so the challenge mode read from "isFight" is visible outside this instance.
	/// DianXingEffect checks it to choose between challenge and point-up.
	/// </summary>
	public static bool isfight = false;
	private string equip 	= string.Empty;
	private string weapon 	= string.Empty;
	/// <summary>
	/// Set by DianXingFight before a challenge. Because it is static it survives this component,
	/// and the next Awake uses it to re-request that constellation and then clears it.
	/// </summary>
	public static string battle_ditu = string.Empty;
	[SerializeField]private UILabel dianxing_tex;//点星文字
	public void SetMoney()
	{
		CMainData main_temp = _System.gamedate.GetMainDate();
		_System.gamedate.SetMoney(gold,		main_temp.gold);
		_System.gamedate.SetMoney(silver,	main_temp.assets);
		_System.gamedate.SetMoney(jianghun,	main_temp.jianghun);
		_System.gamedate.SetMoney(shengwang,main_temp.reputation);
	}
	public XingXiuType get_nowtype()
	{
		return Now_XingXiuType;
	}
	/// <summary>
	/// Runs before Start, so the info request for a constellation left by a challenge goes out
	/// before the points are hidden.
	/// </summary>
	void Awake()
	{
		if(battle_ditu != string.Empty)
		{
			Set_BattleChooseShow(battle_ditu);
			battle_ditu = string.Empty;
		}
	}
	void Start () 
	{
		SetMoney();
		Set_PointShow(string.Empty);
		exp_bar.sliderValue = 0;
	}
	/// <summary>
	/// Maps the name to the server's 1..4 type, e.g. "zhuque" → 3. An unknown name sends type 0.
	/// </summary>
	private void Set_BattleChooseShow(string name)
	{
		int _type = 0;
		switch(name)
		{
			case "baihu":
				_type = 1;
			break;	
			case "xuanwu":
				_type = 2;
			break;
			case "zhuque":
				_type = 3;
			break;
			case "qinglong":
				_type = 4;
			break;
		}
		SFSObject _obj = new SFSObject();
		_obj.PutInt("type",_type);
        _System.netWorld.Sendqestion("Palace.getConstellationInfo",_obj);
	}
	
	/// <summary>
	/// Hides all four point groups and the selection marker, then shows only the named group and
	/// swaps in its texture. Start passes an empty string, which leaves every group hidden.
	/// </summary>
	private void Set_PointShow(string show_name)
	{
		baihu_p.gameObject.SetActiveRecursively(false);
		xuanwu_p.gameObject.SetActiveRecursively(false);
		zhuque_p.gameObject.SetActiveRecursively(false);
		qinglong_p.gameObject.SetActiveRecursively(false);
		choose_point.GetComponent<UISprite>().enabled = false;
		switch(show_name)
		{
			case "baihu":
				shengshou_tx.material.mainTexture = baihu;
				baihu_p.gameObject.SetActiveRecursively(true);
			break;	
			case "xuanwu":
				shengshou_tx.material.mainTexture = xuanwu;
				xuanwu_p.gameObject.SetActiveRecursively(true);
			break;
			case "zhuque":
				shengshou_tx.material.mainTexture = zhuque;
				zhuque_p.gameObject.SetActiveRecursively(true);
			break;
			case "qinglong":
				shengshou_tx.material.mainTexture = qinglong;
				qinglong_p.gameObject.SetActiveRecursively(true);
			break;
		}
	}
	/// <summary>
	/// Bonus text per node, where index i holds server node "node_(i+1)". Set_line copies entries
	/// into the tex_i labels for reached nodes.
	/// </summary>
	private string[] nodes_effect;
	/// <summary>
	/// Order matters here: star_num and nodes_effect are filled before Set_ChooseShow triggers the
	/// layout that reads them.
	/// </summary>
	public void Set_ui(ISFSObject result)
	{
		int cur_node		= result.GetInt("currentNode");
		star_num = cur_node;
		int cur_star		= result.GetInt("currentStar");
		int cur_exp			= result.GetInt("currentExperience");
		int max_exp			= result.GetInt("maxExperience");
		int _type			= result.GetInt("type");
		// Fill ratio, e.g. 30/120 gives 0.25. The float cast keeps the integer division from
		// collapsing to 0.
		exp_bar.sliderValue = (float)cur_exp/max_exp;
		exp_f.text			= cur_exp.ToString();
		exp_a.text			= max_exp.ToString();
		weapon				= result.GetUtfString("userRoleWeapon");
		equip				= result.GetUtfString("userRoleArmor");
		ISFSObject nodeAddEffect = result.GetSFSObject("nodeAddEffect");
		int nodenum = nodeAddEffect.Size();
		nodes_effect = new string[nodenum];
		// Server node keys are 1-based, so node_1 goes into nodes_effect[0].
		for(int i = 0;i < nodenum;i++)
		{
			CitemInfo _iteminfo = new CitemInfo();
			_System.netWorld.get_eqment_info(_iteminfo,nodeAddEffect.GetSFSObject("node_"+(i+1).ToString()));
			nodes_effect[i] = xingxiuvalue(_iteminfo);
		}
		int cost_type		= result.GetInt("costType");
		int cost			= result.GetInt("cost");
		int addExperience	= result.GetInt("addExperience");
		string cost_type_str = string.Empty;
		// The cost label is chosen by cost_type. Only type 2 stores costNum, for the confirmation
		// box used by DianXingEffect.
		if(cost_type == 2)
		{
			cost_type_str = "元宝";
			costType = 1;
			costNum = cost;
		}else{
			cost_type_str = "银两";
			costType = 0;
		}
		isfight				= result.GetBool("isFight");
		string button_text = string.Empty;
		if(isfight)
		{
			isfight = true;//发挥战斗
			dianxing_tex.text = "挑战星宿";
			button_text = "挑战胜利则获得\n对应星宿之翼";
		}else{
			isfight = false;//不发挥战斗
			dianxing_tex.text = "点 星";
			button_text = "花费"+cost+cost_type_str+"\n获得"+addExperience+"星宿经验";
		}
		button_des.text		= button_text;
		string _desc		= result.GetUtfString("desc");
		ui_info.text		= _desc;
		SetStar(cur_star);
		// The server type is 1..4 and the enum is 0..3, so type 3 becomes zhuque, whose name picks
		// the Set_ method in Set_ChooseShow. An out-of-range type turns into a number string that
		// matches no case.
		Set_ChooseShow(((XingXiuType)(_type-1)).ToString());
	}
	public void Set_UpGradeXingxiu(ISFSObject result)
	{	
		SetMoney();
		int critType = result.GetInt("critType");
		//0，普通1，暴击2，直接升星
		if(critType == 1)
		{
			UISystemManager.uiManager.GetLoadWondows("DJT/critType1");
		}
		else if(critType == 2)
		{
			UISystemManager.uiManager.GetLoadWondows("DJT/critType2");
		}
		bool isUpGradeNode	= result.GetBool("isUpGradeNode");
		// refreshData has the same keys as a Set_ui result. When a node was upgraded, the whole
		// screen is rebuilt from it.
		ISFSObject refreshData = result.GetSFSObject("refreshData");
		if(!isUpGradeNode)
		{
			int cur_star		= refreshData.GetInt("currentStar");
			int cur_exp			= refreshData.GetInt("currentExperience");
			int max_exp			= refreshData.GetInt("maxExperience");
			exp_bar.sliderValue = (float)cur_exp/max_exp;
			exp_f.text			= cur_exp.ToString();
			exp_a.text			= max_exp.ToString();
			int cost_type		= refreshData.GetInt("costType");
			int cost			= refreshData.GetInt("cost");
			int addExperience	= refreshData.GetInt("addExperience");
			string cost_type_str = string.Empty;
			if(cost_type == 2)
			{
				cost_type_str = "元宝";
				costType = 1;
				costNum = cost;
			}else{
				cost_type_str = "银两";
				costType = 0;
			}
			string button_text = string.Empty;
				button_text = "花费"+cost+cost_type_str+"\n获得"+addExperience+"星宿经验";
			button_des.text		= button_text;
			ISFSObject nodeAddEffect = refreshData.GetSFSObject("nodeAddEffect");
			int nodenum = nodeAddEffect.Size();
			// _star holds the star count last drawn. Only a change updates the effect for node
			// star_num (key node_star_num, array slot and label star_num-1) before the stars are
			// redrawn.
			if(_star != cur_star)
			{
				CitemInfo _iteminfo = new CitemInfo();
				_System.netWorld.get_eqment_info(_iteminfo,nodeAddEffect.GetSFSObject("node_"+star_num.ToString()));
				string _powervalue = xingxiuvalue(_iteminfo);
				nodes_effect[star_num-1] = _powervalue;
				tex_p.FindChild("tex_"+(star_num-1)).GetComponent<UILabel>().text = _powervalue;
				SetStar(cur_star);
			}
		}else{
			Set_ui(refreshData);
		}
	}
	/// <summary>
	/// Builds the multi-line bonus text. A positive stat shows its value inside an NGUI colour tag,
	/// a negative one shows 0, and a zero stat is left out. Flat stats are cast to int, dropping
	/// any fraction (120.7 shows as 120). Rate stats are scaled by 100 as percentages, so a hitrate
	/// of 0.05 shows as 5%.
	/// </summary>
	private string xingxiuvalue (CitemInfo fengmovalues)
	{
		string _userpower = string.Empty;
		if(fengmovalues.life > 0)
			_userpower		+= "血量+[00aeef]"+((int)fengmovalues.life)+"[-]\n";
		else if (fengmovalues.life < 0)
			_userpower		+= "血量+[00aeef]0[-]\n";
		
		if(fengmovalues.attack > 0)
			_userpower		+= "攻击+[00aeef]"+((int)fengmovalues.attack)+"[-]\n";
		else if (fengmovalues.attack < 0)
			_userpower		+= "攻击+[00aeef]0[-]\n";
		
		if(fengmovalues.defense > 0)
			_userpower		+= "防御+[00aeef]"+((int)fengmovalues.defense)+"[-]\n";
		else if (fengmovalues.defense < 0)
			_userpower		+= "防御+[00aeef]0[-]\n";
		
		if(fengmovalues.power > 0)
			_userpower		+= "武力+[00aeef]"+((int)fengmovalues.power)+"[-]\n";
		else if (fengmovalues.power < 0)
			_userpower		+= "武力+[00aeef]0[-]\n";

		if(fengmovalues.command > 0)
			_userpower		+= "统帅+[00aeef]"+((int)fengmovalues.command)+"[-]\n";
		else if (fengmovalues.command < 0)
			_userpower		+= "统帅+[00aeef]0[-]\n";
	
		if(fengmovalues.intelligence > 0)
			_userpower		+= "智力+[00aeef]"+((int)fengmovalues.intelligence)+"[-]\n";
		else if (fengmovalues.intelligence < 0)
			_userpower		+= "智力+[00aeef]0[-]\n";

		if(fengmovalues.hitrate > 0)
			_userpower		+= "命中+[00aeef]"+(fengmovalues.hitrate*100d)+"%[-]\n";
		else if (fengmovalues.hitrate < 0)
			_userpower		+= "命中+[00aeef]0%[-]\n";

		if(fengmovalues.critrate > 0)
			_userpower		+= "暴击+[00aeef]"+(fengmovalues.critrate*100d)+"%[-]\n";
		else if (fengmovalues.critrate < 0)
			_userpower		+= "暴击+[00aeef]0%[-]\n";

		if(fengmovalues.dodgerate > 0)
			_userpower		+= "闪避+[00aeef]"+(fengmovalues.dodgerate*100d)+"%[-]\n";
		else if (fengmovalues.dodgerate < 0)
			_userpower		+= "闪避+[00aeef]0%[-]\n";
		
		if(fengmovalues.fight > 0)
			_userpower		+= "斗志+[00aeef]"+((int)fengmovalues.fight)+"[-]\n";
		else if (fengmovalues.fight < 0)
			_userpower		+= "斗志+[00aeef]0[-]\n";
		
		if(fengmovalues.fight_speed > 0)
			_userpower		+= "斗志速度+[00aeef]"+((int)fengmovalues.fight_speed)+"[-]\n";
		else if (fengmovalues.fight_speed < 0)
			_userpower		+= "斗志速度+[00aeef]0[-]\n";
		
		if(fengmovalues.resist > 0)
			_userpower		+= "抵抗+[00aeef]"+(fengmovalues.resist*100d)+"%[-]\n";
		else if (fengmovalues.resist < 0)
			_userpower		+= "抵抗+[00aeef]0%[-]\n";
		
		if(fengmovalues.critHurt > 0)
			_userpower		+= "暴击伤害+[00aeef]"+(fengmovalues.critHurt*100d)+"%[-]\n";
		else if (fengmovalues.critHurt < 0)
			_userpower		+= "暴击伤害+[00aeef]0%[-]\n";

		if(fengmovalues.hurtavoidance > 0)
			_userpower		+= "免伤+[00aeef]"+(fengmovalues.hurtavoidance*100d)+"%[-]\n";
		else if (fengmovalues.hurtavoidance < 0)
			_userpower		+= "免伤+[00aeef]0%[-]\n";

		if(fengmovalues.hurtadd > 0)
			_userpower		+= "伤害加成+[00aeef]"+(fengmovalues.hurtadd*100d)+"%[-]\n";
		else if (fengmovalues.hurtadd < 0)
			_userpower		+= "伤害加成+[00aeef]0%[-]\n";
		return _userpower;
	}

	/// <summary>
	/// Only works out the neighbouring constellation and requests its info. Now_XingXiuType and the
	/// display are left unchanged here. Forward wraps from qinglong to baihu, and back wraps from
	/// baihu to qinglong. For example, num -1 from xuanwu gives (1-1)%4 = 0, which is baihu.
	/// </summary>
	public void Next_XingXiu(int num)
	{
		XingXiuType xingxiu_type = Now_XingXiuType;
		if(num > 0)
		{
			if(xingxiu_type != XingXiuType.qinglong)
			{
				xingxiu_type = (XingXiuType)((((int)xingxiu_type)+num)%4);
			}else{
				xingxiu_type = XingXiuType.baihu;
			}
		}else
		{
			if((int)xingxiu_type != 0)
			{
				xingxiu_type = (XingXiuType)Mathf.Abs((((int)xingxiu_type)+num)%4);
				Debug.Log("next_type="+xingxiu_type);
			}else{
				xingxiu_type = XingXiuType.qinglong;
			}
		}
		
		// Converts the enum name back to the server's 1..4 numbering, i.e. the enum value plus
		// one.
		int _type= 0;
		switch(xingxiu_type.ToString())
		{
			case "baihu":
				_type = 1;
			break;	
			case "xuanwu":
				_type = 2;
			break;
			case "zhuque":
				_type = 3;
			break;
			case "qinglong":
				_type = 4;
			break;
		}
		SFSObject _obj = new SFSObject();
		_obj.PutInt("type",_type);
        _System.netWorld.Sendqestion("Palace.getConstellationInfo",_obj);
	}

	/// <summary>
	/// Each of the four Set_ methods follows the same steps: show the group, record the type, clear
	/// points, then pick the line source. "line0" exists only once lines have been drawn for this
	/// group, so a first visit uses the "line" template and a later visit finds line0, which makes
	/// Set_line skip redrawing.
	/// </summary>
	public void Set_BaiHu()
	{
		Set_PointShow("baihu");
		Now_XingXiuType = XingXiuType.baihu;
		points = new Transform[0];
		point_p = baihu_p;
		line = point_p.FindChild("line0");
		if(line == null)
		{
			line = point_p.FindChild("line");
		}
		SetPoint_insert();
		Set_ChooseName();
	}
	public void Set_XuanWu()
	{
		Set_PointShow("xuanwu");
		Now_XingXiuType = XingXiuType.xuanwu;
		points = new Transform[0];
		point_p = xuanwu_p;
		line = point_p.FindChild("line0");
		if(line == null)
		{
			line = point_p.FindChild("line");
		}
		SetPoint_insert();
		Set_ChooseName();
	}
	public void Set_ZhuQue()
	{
		Set_PointShow("zhuque");
		Now_XingXiuType = XingXiuType.zhuque;
		points = new Transform[0];
		point_p = zhuque_p;
		line = point_p.FindChild("line0");
		if(line == null)
		{
			line = point_p.FindChild("line");
		}
		SetPoint_insert();
		Set_ChooseName();
	}
	public void Set_QingLong()
	{
		Set_PointShow("qinglong");
		Now_XingXiuType = XingXiuType.qinglong;
		points = new Transform[0];
		point_p = qinglong_p;
		line = point_p.FindChild("line0");
		if(line == null)
		{
			line = point_p.FindChild("line");
		}
		SetPoint_insert();
		Set_ChooseName();
	}
	/// <summary>
	/// choose_name is the spaced display name that Show_window prefixes to locked-node tooltips.
	/// The sprite name follows the enum, e.g. "name_zhuque".
	/// </summary>
	public void Set_ChooseName()
	{
		switch(Now_XingXiuType)
		{
			case XingXiuType.baihu		:choose_name = "白 虎";		break;
			case XingXiuType.xuanwu		:choose_name = "玄 武";		break;
			case XingXiuType.zhuque		:choose_name = "朱 雀";		break;
			case XingXiuType.qinglong	:choose_name = "青 龙";		break;
		}
		choose_showname.spriteName = "name_"+Now_XingXiuType.ToString();
	}
	/// <summary>
	/// Hides the chooser and enables the _null collider. Set_Stars turns the collider off again
	/// once the layout finishes.
	/// </summary>
	public void Set_ChooseShow(string name)
	{
		ChooseXingXiu.gameObject.SetActiveRecursively(false);
		_null.enabled = true;
		switch(name)
		{
			case "xuanwu":Set_XuanWu();		break;
			case "baihu":Set_BaiHu();		break;
			case "zhuque":Set_ZhuQue();		break;
			case "qinglong":Set_QingLong();	break;
		}
	}		
	
	/// <summary>
	/// Collects the children of point_p whose name contains point_name, in child order, growing
	/// points by one each time. Each match is renamed point_name_index and given that index as its
	/// XingxiuClick id. The new name still contains point_name, so a later scan matches the same
	/// children again.
	/// </summary>
	private void SetPoint_insert()
	{
		if(point_p.childCount > 0)
		{
			for(int i = 0;i < point_p.childCount;i++)
			{
				if(point_p.GetChild(i).name.Contains(point_name))
				{
					int point_num = points.Length;
					Transform[] temp = new Transform[point_num+1];
					for(int m = 0;m < point_num;m++)
					{
						temp[m] = points[m];
					}
					point_num = temp.Length - 1;
					temp[point_num] = point_p.GetChild(i);
					temp[point_num].name = point_name+"_"+point_num;
					temp[point_num].GetComponent<XingxiuClick>().id = point_num;
					points = temp;
				}
			}
		}
		Set_line();
	}
	private void Set_line()
	{
		// Captured before any changes here. It drives the wing tiers below.
		int cur_num = star_num;
		int point_num = points.Length;
		if(point_num > 1)
		{
			bool has = false;
			// A line0 under the line parent means the lines were built on an earlier visit, so the
			// segment loop exits at once.
			if(line.parent.FindChild("line0"))
			{
				has = true;
			}
			for(int m = 0;m < point_num-1;m++)
			{
				if(has)
					break;
				Vector2 p1 = points[m].localPosition;
				Vector2 p2 = points[m+1].localPosition;
	         
				float xDis = p2.x-p1.x;
				float yDis = p2.y-p1.y;
				// Each segment is sized, centred and turned to join two points. For points (0,0)
				// and (30,40) this gives length 50, midpoint (15,20) and an angle of about 53.13°.
				float lineLength = Mathf.Sqrt(xDis*xDis+yDis*yDis);
				float angle = Mathf.Atan2(yDis,xDis)*Mathf.Rad2Deg;
	         
				Transform _line = line;
				// The first segment reuses the template itself. Later ones are clones under the
				// same parent.
				if(m > 0)
				{
					GameObject obj = (GameObject)Instantiate(line.gameObject);
					_line = obj.transform;
					_line.parent = line.parent;
					_line.localRotation = new Quaternion(0,0,0,0);
				}else{
					line.GetComponent<UISlicedSprite>().enabled = true;
				}
				// The length goes into the x scale, and a scale of 10 sets the thickness.
				_line.localScale = new Vector3(lineLength,10,1);
				_line.localPosition = new Vector3(p1.x+(p2.x-p1.x)/2,p1.y+(p2.y-p1.y)/2,0);
				// Rotate adds to the current rotation instead of setting it.
				_line.Rotate(0,0,angle);
				// This naming is what the line0 check and the enable loop below look up.
				_line.name = "line"+m;
			}
			for(int m = 0;m < point_num;m++)
			{	
				Transform _tex = tex;
				if(m > 0)
				{
					// Labels are reused by their tex_ name when they already exist, so repeat
					// visits do not clone again.
					if(tex_p.FindChild("tex_"+m) == null)
					{
						GameObject obj = (GameObject)Instantiate(tex.gameObject);
						_tex = obj.transform;
						_tex.parent = tex.parent;
						_tex.localScale = new Vector3(24,24,1);
					}else{
						_tex = tex_p.FindChild("tex_"+m);
					}
				}
				// Puts the label 23 units below its point, at z -4.
				_tex.localPosition = new Vector3(points[m].localPosition.x,points[m].localPosition.y-23,-4);
				_tex.name = "tex_"+m;
				UILabel _temp_label = _tex.GetComponent<UILabel>();
				// Only reached nodes get text. With star_num 3, tex_0 to tex_2 show bonuses and
				// the rest stay empty.
				if(m > star_num-1)
				{
					_temp_label.text = string.Empty;
				}else{
					_temp_label.text = nodes_effect[m];
				}
				if(!texs_show)
				{
					_tex.gameObject.SetActiveRecursively(false);
				}
			}
		}
		// Picks how many of the 15 points to show from the reached count: 10 or more shows 15 plus
		// wing2 and wing3, 5 to 9 shows 10 plus wing2, and below 5 shows 5. For example, star_num
		// 7 shows points 0 to 9 and lines line0 to line8.
		int close_num = 10;
		Transform wing3 = point_p.FindChild("wing3");
		Transform wing2 = point_p.FindChild("wing2");
		if(cur_num >= 10)
		{
			close_num = 15;
			UISystemManager.uiManager.set_enable(wing2,true,true);
			UISystemManager.uiManager.set_enable(wing3,true,true);
		}else if(cur_num >= 5)
		{
			close_num = 10;
			UISystemManager.uiManager.set_enable(wing2,true,true);
			UISystemManager.uiManager.set_enable(wing3,false,true);
		}else if(cur_num < 5)
		{
			close_num = 5;
			UISystemManager.uiManager.set_enable(wing2,false,true);
			UISystemManager.uiManager.set_enable(wing3,false,true);
		}
		
		for(int m = 0;m < 15;m++)
		{	
			if(m >= close_num)
			{
				Transform _point = point_p.FindChild(point_name+"_"+m);
				// Line m-1 leads into point m, so it is hidden along with that point.
				Transform _line = point_p.FindChild("line"+(m-1));
					UISystemManager.uiManager.set_enable(_point,false,true);
					UISystemManager.uiManager.set_enable(_line,false,true);
			}else{
				Transform _point = point_p.FindChild(point_name+"_"+m);
				UISystemManager.uiManager.set_enable(_point,true,true);
				if(m > 0)
				{
					Transform _line = point_p.FindChild("line"+(m-1));
					UISystemManager.uiManager.set_enable(_line,true,true);
				}
			}
		}
		StartCoroutine(Set_Stars());
	}
	/// <summary>
	/// Runs after the layout. It gives the first cur_num points and the lines between them the
	/// constellation's ball and line sprites, then marks the last reached point.
	/// </summary>
	IEnumerator Set_Stars()
	{
		string sp_name	= string.Empty;
		string line_name= string.Empty;
		switch(Now_XingXiuType)
		{
			case XingXiuType.baihu	:
				sp_name		= "ball_baihu";
				line_name	= "line_baihu";
			break;
			case XingXiuType.xuanwu	:
				sp_name		= "ball_xuanwu";
				line_name	= "line_xuanwu";
				break;
			case XingXiuType.zhuque	:
				sp_name		= "ball_zhuque";
				line_name	= "line_zhuque";
				break;
			case XingXiuType.qinglong	:
				sp_name		= "ball_qinglong";
				line_name	= "line_qinglong";
			break;
		}
		
		int cur_num = star_num;
		int point_num = points.Length;
		// Caps the count at the number of points so the loop stays inside the points array.
		if(cur_num > point_num)cur_num = point_num;
		for(int m = 0;m < cur_num;m++)
		{	
			if(m > 0)
			{
				UISlicedSprite _line = point_p.FindChild("line"+(m-1)).GetComponent<UISlicedSprite>();
				_line.spriteName = line_name;
			}
			UISprite _ball = points[m].GetComponent<UISprite>();
			_ball.spriteName = sp_name;
		}
		// Moves the selection marker onto the current node and shows that node's label even when
		// the other labels are hidden.
		choose_point.localPosition = points[cur_num-1].localPosition;
		choose_point.GetComponent<UISprite>().enabled = true;
		showing_tex = tex_p.FindChild("tex_"+(cur_num-1));
		showing_tex.gameObject.SetActiveRecursively(true);
		// Turns off the collider that Set_ChooseShow turned on.
		_null.enabled = false;
		yield break;
	}
	/// <summary>
	/// Whether all node labels are visible. Set_line hides new or reused labels while it is false.
	/// </summary>
	bool texs_show = false;
	/// <summary>
	/// Toggles every node label, but keeps the current node's label (showing_tex) visible.
	/// </summary>
	public void Show_all_effect(bool type)
	{
		texs_show = type;
		tex_p.gameObject.SetActiveRecursively(type);
		showing_tex.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// num is a 0-based node index. Indices 4, 9 and 14 are the fifth, tenth and fifteenth points,
	/// the last node of each tier. Only those open a wing preview, keyed like "zhuque_2". Any node,
	/// including those three, also gets the 3-second tooltip.
	/// </summary>
	public void Show_window(int num)
	{
		string _test = string.Empty;
		string _title = string.Empty;
		int _type = 0;
		switch(num)
		{
			case 4:
				_type	= 1;
				_test	= Now_XingXiuType.ToString()+"_"+_type;
				_title	= "初阶-之翼预览";
			break;
			case 9:
				_type	= 2;
				_test	= Now_XingXiuType.ToString()+"_"+_type;
				_title = "中阶-之翼预览";
			break;
			case 14:
				_type = 3;
				_test	= Now_XingXiuType.ToString()+"_"+_type;
				_title = "高阶-之翼预览";
			break;
		}
		if(_test != string.Empty)
		{
			Vector3 _position = new Vector3(-24.1f,-78.1f,0);
			Vector3 _scale = new Vector3(1,1,0);
			switch(Now_XingXiuType)
			{
				case XingXiuType.baihu	:_title = _title.Replace("-","白虎");	break;
				case XingXiuType.xuanwu	:_title = _title.Replace("-","玄武");	break;
				case XingXiuType.zhuque	:_title = _title.Replace("-","朱雀");	break;
				case XingXiuType.qinglong:_title = _title.Replace("-","青龙");	break;
			}
			huanhua_title.text = _title;
			huanhua_p.FindChild("huanhua").GetComponent<XingxiuClick>().id = _type;
			bool isopen = true;
			// wingType runs 1..12 and equals enum value × 3 + tier, so 5 is xuanwu tier 2. When it
			// matches the previewed wing, the huanhua button is hidden.
			switch(GameDate.wingType)
			{
				case 1:if(_type == 1 && Now_XingXiuType == XingXiuType.baihu)isopen = false;break;
				case 2:if(_type == 2 && Now_XingXiuType == XingXiuType.baihu)isopen = false;break;
				case 3:if(_type == 3 && Now_XingXiuType == XingXiuType.baihu)isopen = false;break;
				case 4:if(_type == 1 && Now_XingXiuType == XingXiuType.xuanwu)isopen = false;break;
				case 5:if(_type == 2 && Now_XingXiuType == XingXiuType.xuanwu)isopen = false;break;
				case 6:if(_type == 3 && Now_XingXiuType == XingXiuType.xuanwu)isopen = false;break;
				case 7:if(_type == 1 && Now_XingXiuType == XingXiuType.zhuque)isopen = false;break;
				case 8:if(_type == 2 && Now_XingXiuType == XingXiuType.zhuque)isopen = false;break;
				case 9:if(_type == 3 && Now_XingXiuType == XingXiuType.zhuque)isopen = false;break;
				case 10:if(_type == 1 && Now_XingXiuType == XingXiuType.qinglong)isopen = false;break;
				case 11:if(_type == 2 && Now_XingXiuType == XingXiuType.qinglong)isopen = false;break;
				case 12:if(_type == 3 && Now_XingXiuType == XingXiuType.qinglong)isopen = false;break;
			}
			huanhua_p.FindChild("huanhua").gameObject.SetActiveRecursively(isopen);
			UISystemManager.uiManager.set_enable(huanhua_p,true,true);
			int avataid = _System.gamedate.GetMainDate().avataId;
			// Swaps avatar ids in pairs before building the preview model: 2 and 4 become 1, and 1
			// and 3 become 2.
			switch(avataid)
			{
				case 2:case 4:avataid = 1;break;
				case 1:case 3:avataid = 2;break;
			}
			_System.battle.showRole.SetHeroShow(_System.gamedate.GetMainDate().gender,avataid,equip,weapon,_position,_scale,_test,false);
			_System.Instance.SetBattleCamera(true);
		}

		// A locked node shows the display name, its 1-based number and a grey tag. A reached node
		// copies its label text.
		if(num > star_num-1)
		{
			window_tex.text = choose_name+(num+1)+"\n[6C6C6C](未开启)";
		}else{
			window_tex.text = tex_p.FindChild("tex_"+(num)).GetComponent<UILabel>().text;
		}
		Vector3 _point = points[num].localPosition;
		window.localPosition = new Vector3(_point.x,_point.y-5,-10);
		window.GetComponent<UIPanel>().enabled = true;
		// Restarts the 3-second hide timer, so a new tap keeps the window open. Both calls use the
		// string form, which lets StopCoroutine match.
		StopCoroutine("windows_wait");
		StartCoroutine("windows_wait");
	}
	/// <summary>
	/// Undoes the preview from Show_window by destroying the shown model and switching the battle
	/// camera off.
	/// </summary>
	public void close_show()
	{
		_System.battle.showRole.DestroyShoeRoleMod();
		_System.Instance.SetBattleCamera(false);
	}
	IEnumerator windows_wait()
	{
		yield return new WaitForSeconds(3);
		window.GetComponent<UIPanel>().enabled = false;
	}
	/// <summary>
	/// Star count last drawn by SetStar. It starts at -1 so the first call always draws.
	/// </summary>
	private int _star = -1;
	private void clear_star()
	{
		// Resets the nine star slots by turning off each one's "front" sprite.
		for(int i = 0;i < 9;i++)
		{
			star.GetChild(i).FindChild("front").GetComponent<UISprite>().enabled = false;
		}
	}
	/// <summary>
	/// Redraws only when the count changes, lighting the first curstar "front" sprites.
	/// </summary>
	private void SetStar(int curstar)
	{
		if(curstar != _star)
		{
			clear_star();
			for(int i = 0;i < curstar;i++)
			{
				star.GetChild(i).FindChild("front").GetComponent<UISprite>().enabled = true;
			}
			_star = curstar;
		}
	}
	/// <summary>
	/// -1 means no wing level, so nothing is sent. Otherwise it sends the type (enum value + 1) and
	/// the chosen level.
	/// </summary>
	public void Set_Huanhua(int num)
	{
		if(num == -1)
			return;
			int _type = (int)Now_XingXiuType+1;
			ISFSObject _info = new SFSObject();
			_info.PutInt("type",_type);
			_info.PutInt("level",num);
			_System.netWorld.Sendqestion("Palace.switchWing",_info);
	}
	
	/// <summary>
	/// Challenge mode goes straight to DianXingFight. A silver cost sends at once. A gold cost is
	/// handed to GoldUseMessageBox with costNum and the name of SendDianXing instead of being sent
	/// here.
	/// </summary>
	private void DianXingEffect()
	{
		if(isfight)
		{
			DianXingFight();
			return;
		}
		if(costType == 0)
		{
			SendDianXing();
		}else{
			UISystemManager.uiManager.GoldUseMessageBox(transform,"DianXingCost",costNum,"SendDianXing");
		}
	}
	/// <summary>
	/// Not referenced by name in the code shown except as the string passed to GoldUseMessageBox.
	/// It sends the point-up request for the current constellation.
	/// </summary>
	void SendDianXing()
	{
		int _type = (int)Now_XingXiuType+1;
		ISFSObject _info = new SFSObject();
		_info.PutInt("type",_type);
		_System.netWorld.Sendqestion("Palace.upgradeConstellation",_info);
	}
	public void DianXingFight()
	{
		// Stores the constellation before the challenge request, so that Awake can reopen it
		// later.
		battle_ditu = Now_XingXiuType.ToString();
		int _type = (int)Now_XingXiuType+1;
		ISFSObject _info = new SFSObject();
		_info.PutInt("type",_type);
		_System.netWorld.Sendqestion("Palace.challengeConstellation",_info);
	}
}
