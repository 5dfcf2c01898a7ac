/*
 * Fills an equipment tooltip from the item saved on the compare UI, then removes the tooltip after
 * three seconds. Awake starts SetDesTime, which fills the tooltip through setInfo, waits, clears
 * the saved item and the choose state, and destroys this object. setInfo writes the name,
 * description, level and one main stat chosen by subtype. It then fills rows under area for the
 * fengmo bonus and the holes, and stretches the layout by the number of hole lines. The UIPanel is
 * enabled at the end of setInfo, after all text is written.
 */
using UnityEngine;
using System.Collections;

public class EquipShow : MonoBehaviour {
	public UILabel shitou;
	public UILabel name;
	public UILabel info;
	public Transform area;
	public UILabel shuxing;
	/// <summary>
	/// Vertical step in layout units for each hole line after the first.
	/// </summary>
	public int fontsize=24;
	public UILabel lv;
	[SerializeField]
	private Transform line;
	[SerializeField]
	private Transform bg;
	/// <summary>
	/// Extra offset added to the layout when the fengmo row is filled.
	/// </summary>
	public int bg_size;
	/// <summary>
	/// Set once setInfo finishes, so later calls return at once.
	/// </summary>
	bool have_setInfo = false;

	// Use this for initialization
	void Awake () 
	{
		StartCoroutine(SetDesTime());
	}

	void Start ()
	{
	}

	/// <summary>
	/// setInfo runs before the first yield, so the tooltip is filled in the same frame as Awake.
	/// The object is destroyed after the wait whether or not the compare UI is still present.
	/// </summary>
	public IEnumerator SetDesTime()
	{
		setInfo (UISystemManager.uiManager.visitCompareUI.equip_save);
		yield return new WaitForSeconds(3);
		if(UISystemManager.uiManager.visitCompareUI != null)
		{
			UISystemManager.uiManager.visitCompareUI.equip_save = null;
			UISystemManager.uiManager.visitCompareUI.ResetChooseState();
		}
		UISystemManager.uiManager.DestroyResources(this.gameObject);
	}

	public void setInfo(CitemInfo equip)
	{
		if(have_setInfo)
		{
			return;
		}
		string ys = _System.pubElemt.GetQuali_Color(equip.quality);
		// The quality colour code comes first, then the name, then "[000000]" and the weapon kind
		// from change_weapon.
		name.text = ys + equip.name.ToString ()+"[000000]"+change_weapon(equip.subtype);
		info.text = equip.tooDesc;
		int equip_type = get_bb_equip_type(equip);
		// Type 0, which is subtype 12 or above, matches no case and leaves shuxing unchanged.
		switch (equip_type) {
		case 1:
        {
            shuxing.text = "攻击[00aeef]+" + equip.attack.ToString();
			break;
        }
		case 2:
        {
            shuxing.text = "防御[00aeef]+" + equip.defense.ToString();
			break;
        }
		case 3:
        {
            shuxing.text = "血量[00aeef]+" + equip.life.ToString();
			break;
        }
		case 4:
        {
            // fight_speed is multiplied by 100 to show it as a percentage, so 0.15 shows about
            // 15%.
            shuxing.text = "战意[00aeef]+" + equip.fight_speed*100 + "%";
			break;
        }
		}
		lv.text = "Lv" + equip.strengthenLevel.ToString ();
		// m indexes children of area and starts at 1, so child 0 is never written here. Only the
		// fengmo row advances m, so m is 2 exactly when that row was filled.
		int m = 1;
		string fengmo = fengmovalue (equip.fengmoValues);
		// fengmovalue returns empty when no bonus is positive, and then the row is skipped.
		if (fengmo != string.Empty) {
			fengmo = fengmo + "  (" + equip.fengmoLevel + "阶)";
			Transform fm_area = area.GetChild(m);
			m++;
			fm_area.FindChild("title").GetComponent<UILabel>().text = "封魔:";
			fm_area.FindChild("value").GetComponent<UILabel>().text = fengmo;
		}

		// j keeps holeCount, and the layout code below reads it.
		int j=0;
		if (equip.holeCount >0){
			Transform hl_area  = area.GetChild(m);
			hl_area.FindChild("title").GetComponent<UILabel>().text = "玉石:";
			UILabel hole = hl_area.FindChild("value").GetComponent<UILabel>();
			string des = string.Empty;
			j = equip.holeCount;
			// Each hole adds one line. An empty slot is listed as not inlaid.
			for (int i = 0; i < j; i++) {
					if(equip.holes[i] != null)
					{
						des += "[6C6C6C]孔"+(i+1)+"[-]  " + sub_plus(equip.holes[i].tooDesc) + "("+equip.holes[i].name+")[-]\n";
					}else
					{
						des += "[6C6C6C]孔"+(i+1)+"[-]  未镶嵌\n";
					}
			}
			hole.text = des;
		}
		// The first hole line fits the default layout, so only j-1 extra lines move things.
		// Example: 3 holes, fontsize 24, fengmo row present, bg_size 30. line and info move down
		// 2*24+30 = 78. bg grows by 78, or by 102 when the description is longer than 17
		// characters. With no holes, nothing is resized, even when the fengmo row is filled.
		if (j > 0)
		{
			j--;
			int size = 0;
			if(m == 2)
			{
				size +=bg_size;
			}
			Vector3 v3;
			v3 = line.localPosition;
			line.localPosition = new Vector3( v3.x,v3.y-j*fontsize-size,v3.z);
			Transform one = info.transform;
			v3 = one.localPosition;
			one.localPosition = new Vector3( v3.x,v3.y-j*fontsize-size,v3.z);
			// This check runs after line and info are moved, so it affects only the bg scale.
			if(info.text.Length >17)
			{
				size += fontsize;
			}
			v3 = bg.localScale;
			bg.localScale =new Vector3( v3.x,v3.y+j*fontsize+size,v3.z);
		}

		this.GetComponent<UIPanel>().enabled = true;
		have_setInfo = true;
	}

	/// <summary>
	/// Subtype below 8 maps to 1 (attack), 8 or 9 to 2 (defense), 10 to 3 (life), 11 to 4 (fight
	/// speed), and anything else to 0. Negative subtypes also map to 1.
	/// </summary>
	public int get_bb_equip_type(CitemInfo item)
	{
		if(item.subtype <8)
		{
			return 1;
		}
		if(item.subtype <10)
		{
			return 2;
		}
		if(item.subtype == 10)
		{
			return 3;
		}
		if(item.subtype == 11)
		{
			return 4;
		}
		return 0;

	}

	/// <summary>
	/// Subtypes 1 to 7 name a weapon kind. Any other subtype adds nothing to the name.
	/// </summary>
	private string change_weapon(int i)
	{
		switch (i) {
		case 1: return "(剑)";
		case 2: return "(刀)";
		case 3: return "(大刀)";
		case 4: return "(长枪)";
		case 5: return "(扇)";
		case 6: return "(拳套)";
		case 7: return "(弓)";
		}
		return string.Empty;
	}

	/// <summary>
	/// Colours the text from the first "+" on; a string without "+" stays as it is.
	/// </summary>
	private string sub_plus(string des)
	{
		if(des == string.Empty || des ==null )
		{
			return string.Empty;
		}
		int pos = des.IndexOf("+");
		string newdes = des;
		if(pos < 0)
		{
			return newdes;
		}
		// The colour code goes just before "+", and "[-]" closes it at the end. For example,
		// "攻击+5" becomes "攻击[00aeef]+5[-]".
		newdes = newdes.Insert(pos,"[00aeef]")+"[-]";
		return newdes;
	}

	/// <summary>
	/// Only the first positive stat, in this fixed order, is reported. The int cast drops the
	/// fraction, so 12.9 shows as 12.
	/// </summary>
	private string fengmovalue(CitemInfo fengmovalues)
	{
		string des = string.Empty;

		if(fengmovalues.life>0 )
		{
			des = "血量+[00aeef]"+(int)fengmovalues.life+"[-]";
		}
		else if(fengmovalues.attack>0)
		{
			des = "攻击+[00aeef]"+(int)fengmovalues.attack+"[-]";
		}
		else if(fengmovalues.defense>0)
		{
			des = "防御+[00aeef]"+(int)fengmovalues.defense+"[-]";
		}
		else if(fengmovalues.power>0)
		{
			des = "武力+[00aeef]"+(int)fengmovalues.power+"[-]";
		}
		else if(fengmovalues.command>0)
		{
			des = "统帅+[00aeef]"+(int)fengmovalues.command+"[-]";
		}
		else if(fengmovalues.intelligence>0)
		{
			des = "智力+[00aeef]"+(int)fengmovalues.intelligence+"[-]";
		}
		else if(fengmovalues.hitrate>0)
		{
			des = "命中+[00aeef]"+(int)fengmovalues.hitrate+"[-]";
		}
		else if(fengmovalues.critrate>0)
		{
			des = "暴击+[00aeef]"+(int)fengmovalues.critrate+"[-]";
		}
		else if(fengmovalues.dodgerate>0)
		{
			des = "闪避+[00aeef]"+(int)fengmovalues.dodgerate+"[-]";
		}
		else if(fengmovalues.fight>0)
		{
			des = "斗志+[00aeef]"+(int)fengmovalues.fight+"[-]";
		}
		else if(fengmovalues.fight_speed>0)
		{
			des = "斗志速度+[00aeef]"+(int)fengmovalues.fight_speed+"[-]";
		}

		return des;
	}





}
