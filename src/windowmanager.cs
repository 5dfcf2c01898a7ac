/*
 * Shows an equipment tooltip that closes itself. Awake starts SetDesTime, which fills the labels
 * once through setInfo from the equip_save of the first open screen among Ground, SBF and YST. It
 * then waits three seconds, clears that equip_save and destroys the window. Pressing the mouse
 * stops the timer and releasing it restarts it, and setInfo grows the layout to fit the number of
 * jade holes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
///  弹窗
/// </summary>

public class windowmanager : MonoBehaviour {
	public UILabel name; //名称
	public UILabel info; //描述
	public Transform area; // 布局
	public UILabel shuxing; //属性
	public UILabel lv;//加强等级
	
	
	[SerializeField] private Transform line; 
	[SerializeField] private Transform bg;
	public int bg_size;
	[SerializeField] private BoxCollider box;
	
	private bool isClicking = false;
	/// <summary>
	/// Set at the end of setInfo, after which later calls return at once. A restarted SetDesTime
	/// that passes an already cleared equip_save therefore changes nothing.
	/// </summary>
	private bool have_setInfo = false; // 是含有信息
	
	public int fontsize=24;
	private void Awake()
	{
		UISystemManager.uiManager.setlayer(transform,GameLayer.Tip);
		StartCoroutine(SetDesTime());

	}
	/// <summary>
	/// Static, so each new window opens where the last one stood when it was released or closed.
	/// </summary>
	static Vector3 pos = new Vector3(0,117,-200);
	private void Start()
	{
		transform.localPosition = pos;
	}
	void LateUpdate()
	{
		if(Input.GetMouseButtonUp(0) || (Input.touchCount==1 && Input.GetTouch(0).tapCount ==1 && Input.GetTouch(0).phase==TouchPhase.Began))
		{
			pos = transform.localPosition;

			isClicking = false;
			StartCoroutine(SetDesTime());
		}else if(Input.GetMouseButtonDown(0) || (Input.touchCount==1 && Input.GetTouch(0).tapCount ==1 && Input.GetTouch(0).phase==TouchPhase.Ended))
		{
			isClicking = true;
			// Stopping all coroutines halts the close timer for as long as the press lasts.
			StopAllCoroutines();
		}
	}
	
	#region 外部调取
		
	public IEnumerator SetDesTime()
	{
		
			// If none of the three screens is open, the window is destroyed at once without being
			// filled.
			if(UISystemManager.uiManager.transform.FindChild("Ground"))
		{
			
			
			setInfo(UISystemManager.uiManager.gdUI.equip_save);
			yield return new WaitForSeconds(3);
			UISystemManager.uiManager.gdUI.equip_save = null;
		}
		else if(UISystemManager.uiManager.transform.FindChild("SBF"))
		{
			setInfo(UISystemManager.uiManager.sbfUI.equip_save);
			yield return new WaitForSeconds(3);
			UISystemManager.uiManager.sbfUI.equip_save = null;
		}
		else if(UISystemManager.uiManager.transform.FindChild("YST"))
		{
			
			setInfo(UISystemManager.uiManager.ystUI.equip_save);
			yield return new WaitForSeconds(3);
			UISystemManager.uiManager.ystUI.equip_save = null;
		}
		pos = transform.localPosition;
		UISystemManager.uiManager.DestroyResources(gameObject);
	}
	
	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name='equip'>
	/// 装备信息
	/// </param>
	public void setInfo(CitemInfo equip){
		
		if(have_setInfo==true)
		{
			return;
		}
		
		// The name gets the prefix from GetQuali_Color, and for subtypes 1 to 7 a suffix from
		// change_weapon.
		string qua =_System.pubElemt.GetQuali_Color(equip.quality);

		
		name.text = qua + equip.name.ToString() + "[000000]"+ change_weapon(equip.subtype);
		
		info.text = equip.tooDesc;
		int b_type=get_bb_equip_type(equip);
		// A type of 0 from get_bb_equip_type leaves the attribute label as it was.
		switch(b_type)
		{
		case 1:
			shuxing.text = "攻击" + "[00aeef]" + "+" + equip.attack.ToString();
			break;
		case 2:
			shuxing.text = "防御" + "[00aeef]" + "+" + equip.defense.ToString();
			break;
		case 3:
			shuxing.text = "血量" + "[00aeef]" + "+" + equip.life.ToString();
			break;
		case 4:
			shuxing.text = "战意" + "[00aeef]" + "+" + equip.fight_speed*100+"%";
			break;
		}

		lv.text = "Lv" + equip.strengthenLevel.ToString();
		// Row index in area: a fengmo row, if present, takes child 1 and the jade row takes the
		// next one, so add_num equal to 2 means a fengmo row was used.
		int add_num=1;
		//1、封魔 set
		string _fengmo_value = fengmovalue(equip.fengmoValues);
		if(_fengmo_value!=string.Empty)
		{
			_fengmo_value=_fengmo_value+"  ("+equip.fengmoLevel+"阶)";
			Transform yuShi = area.GetChild(add_num);
			add_num++;
			
			
			
			(yuShi.FindChild("title").GetComponent<UILabel>()).text = "封魔:";
			
			(yuShi.FindChild("value").GetComponent<UILabel>()).text = _fengmo_value;

		}
	
		
		//2、玉石set
		int i=0;
		if(equip.holeCount>0)
		{
		  Transform yuShi = area.GetChild(add_num);
		  
		  (yuShi.FindChild("title").GetComponent<UILabel>()).text = "玉石:";
		  
		  UILabel v = (yuShi.FindChild("value").GetComponent<UILabel>());
		  string yushi="";
		  i = equip.holeCount;
		  for(int m=0; m < i; m++)
		  {
				// A null hole still gets its own numbered line, with fixed text in place of a gem.
				if(equip.holes[m]!=null)
				{
					yushi +="[6C6C6C]"+"孔"+(m+1)+"[-]" + "  "+sub_plus(equip.holes[m].tooDesc)+"("+equip.holes[m].name+")"+"[-]"+"\n";
				}
				else
				{
					yushi += "[6C6C6C]"+"孔"+(m+1)+"[-]" + "  "+"未镶嵌"+"\n";
					
				}
		  }
		
		  v.text = yushi;

		}
	   // The layout grows only when there are holes, by one font line per hole beyond the first.
	   // With 3 holes, fontsize 24 and a fengmo row, the line and description move down 2*24 plus
	   // bg_size. The background grows by that same amount, plus 24 more if the description is
	   // longer than 17 characters.
	   if(i>0)
		{
		i=i-1;
		  int o=0;//增高
		  if(add_num==2)
		  {
			o+=bg_size;	
		  }
		  //调节 line 线
		  Vector3 vec = line.localPosition;
		  line.localPosition = new Vector3(vec.x,vec.y - i*fontsize-o,vec.z);
		
		  //调节 文字描述 位置
		  Transform info_t = info.transform;
		  vec = info_t.localPosition;
		  info_t.localPosition = new Vector3(vec.x,vec.y - i*fontsize-o,vec.z);
		  if(info.text.Length>17)
		  {
			  o+=fontsize;
		  }
		  //增加背景高度
		  vec = bg.localScale;
		  bg.localScale = new Vector3(vec.x,vec.y + i*fontsize+o, vec.z);
		  
			//增加碰撞范围
			vec = bg.localScale;
			// The collider takes the background's size, and its centre moves up from a base y of
			// 117 by half of any height beyond 149.
			box.size = vec;
			float des_y = bg.localScale.y - 149;
			
		 
			 vec = box.center;
			if(des_y > 0)
			{
				 box.center = new Vector3(bg.localPosition.x,117+des_y/2,0);
			}
		}
	   	
		GetComponent<UIPanel>().enabled = true;
		have_setInfo = true;

	}
	
	
	#endregion
	public int get_bb_equip_type(CitemInfo item)
	{
		// Subtypes below 8 give attack, 8 and 9 give defense, 10 gives life, 11 gives the
		// fight_speed percentage, and anything else gives 0.
		if(item.subtype < 8)
		{
			return 1;	
		}
		else if(item.subtype < 10)
		{
			return 2;	
		}
		else if(item.subtype == 10)
		{
			return 3;		
		}
		else if(item.subtype == 11)
		{
			return 4;		
		}
		
		return 0;
	}
	//武器类型
	string change_weapon(int i)
	{
		switch(i)
		{
		case 1:
			return "(剑)";	
		case 2:
			return "(刀)";	
		case 3:
			return "(大刀)";
		case 4:
			return "(长枪)";
		case 5:
			return "(扇)";	
		case 6:
			return "(拳套)";		
		case 7:
			return "(弓)";	
		}
		return string.Empty;
	}
	
	string sub_plus(string des)
	{
		if(des == string.Empty || des == null) return string.Empty;
		int i = des.IndexOf("+");
		string s = des;
	  	// Colours from the first "+" to the end; a string with no "+" stays as it is.
		if(i < 0) return s;
	  	// For example, the description "Attack+10" becomes "Attack[00aeef]+10[-]".
	  	s = s.Insert(i,"[00aeef]") + "[-]";
		return s;
	}
	
	string fengmovalue(CitemInfo fengmovalues)
	{
		// Only the first positive stat in this order is shown, cast to an int. If none is
		// positive, the result stays empty and setInfo adds no fengmo row.
		string _fengmo_value = string.Empty; // 得到封魔值
			
		if(fengmovalues.life > 0)
		{
			_fengmo_value = "血量+[00aeef]"+(int)fengmovalues.life+"[-]";
		}
		else if(fengmovalues.attack > 0)
		{
			_fengmo_value = "攻击+[00aeef]"+(int)fengmovalues.attack+"[-]";
		}
		else if(fengmovalues.defense > 0)
		{
			_fengmo_value = "防御+[00aeef]"+(int)fengmovalues.defense+"[-]";
		}
		else if(fengmovalues.power > 0)
		{
			_fengmo_value = "武力+[00aeef]"+(int)fengmovalues.power+"[-]";
		}
		else if(fengmovalues.command > 0)
		{
			_fengmo_value = "统帅+[00aeef]"+(int)fengmovalues.command+"[-]";
		}
		else if(fengmovalues.intelligence > 0)
		{
			_fengmo_value = "智力+[00aeef]"+(int)fengmovalues.intelligence+"[-]";
		}
		else if(fengmovalues.hitrate > 0)
		{
			_fengmo_value = "命中+[00aeef]"+(int)fengmovalues.hitrate+"[-]";
		}
		else if(fengmovalues.critrate > 0)
		{
			_fengmo_value = "暴击+[00aeef]"+(int)fengmovalues.critrate+"[-]";
		}
		else if(fengmovalues.dodgerate > 0)
		{
			_fengmo_value = "闪避+[00aeef]"+(int)fengmovalues.dodgerate+"[-]";
		}
		else if(fengmovalues.fight > 0)
		{
			_fengmo_value = "斗志+[00aeef]"+(int)fengmovalues.fight+"[-]";
		}
		else if(fengmovalues.fight_speed > 0)
		{
			_fengmo_value = "斗志速度+[00aeef]"+(int)fengmovalues.fight_speed+"[-]";
		}
		return _fengmo_value;
	}
}
