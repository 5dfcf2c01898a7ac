using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// Inlay (镶嵌) screen, in the pattern of DKManager: the chosen hero's four equipment slots, the
/// chosen equipment's holes with the jades set in them, and the owned jades four to a page.
/// </summary>
public class XQManager : MonoBehaviour
{
	//---------------装备列表-----------
	public UISprite weapon;
	public UISprite fangju;
	public UISprite jewelry1;
	public UISprite jewelry2;
	/// <summary>
	/// 1 weapon, 2 armour, 3 and 4 jewellery; 0 none.
	/// </summary>
	public int choose_eq_type;
	public int hero_id = -1;
	public int equip_id = -1;
	/// <summary>
	/// Index in the numbered jade list of the first jade on the page.
	/// </summary>
	public int yushi_info_count;

	[SerializeField] private Transform holes;    //孔的父物体
	[SerializeField] private Transform[] yushi;  //玉石 一页四个
	[SerializeField] private UILabel warm_tx;

	public void setequipment(heroequip eq)
	{
		UISprite[] slots = { null, weapon, fangju, jewelry1, jewelry2 };
		for (int i = 1; i < slots.Length; i++)
		{
			bool have = eq.equipments[i] != null;
			slots[i].enabled = have;
			slots[i].transform.collider.enabled = have;
			if (have)
			{
				slots[i].spriteName = _System.dateBase.toolinfo[eq.equipments[i].toolIndexName].tu_name;
				slots[i].transform.GetComponent<YSTClick>().SetId(hero_id);
			}
		}
	}

	/// <summary>
	/// Chooses the first filled slot and shows its holes.
	/// </summary>
	public void choose_eq(heroequip h)
	{
		choose_eq_type = 0;
		for (int i = 1; i < h.equipments.Length; i++)
		{
			if (h.equipments[i] != null)
			{
				choose_eq_type = i;
				set_choose_info(h.equipments[i]);
				eq_choose(i);
				return;
			}
		}
	}

	/// <summary>
	/// Shows the equipment's holes: each drilled one with its jade, or empty.
	/// </summary>
	public void set_choose_info(CitemInfo item)
	{
		if (item == null)
		{
			return;
		}
		equip_id = item.myToolId;
		for (int i = 0; i < holes.childCount; i++)
		{
			Transform hole = holes.GetChild(i);
			hole.FindChild("lock_off").GetComponent<UISprite>().enabled = i < item.holeCount;
			UISprite jade = hole.FindChild("baoshi").FindChild("tx").GetComponent<UISprite>();
			CitemInfo set = i < item.holeCount ? item.holes[i] : null;
			jade.enabled = set != null;
			if (set != null)
			{
				jade.spriteName = UISystemManager.uiManager.ystUI.yushi_subtype(set.toolIndexName);
			}
		}
	}

	/// <summary>
	/// Shows the page of four jades starting at that index of the numbered jade list.
	/// </summary>
	public void Set_yushi_info(int start)
	{
		yushi_info_count = start;
		YSTManager yst = transform.parent.GetComponent<YSTManager>();
		Dictionary<int, CitemInfo> list = yst != null ? yst.get_numjewellist() : UISystemManager.uiManager.sbfUI.get_numjewellist();
		for (int i = 0; i < yushi.Length; i++)
		{
			CitemInfo jade;
			bool have = list.TryGetValue(start + i, out jade);
			UISprite icon = yushi[i].FindChild("icon").GetComponent<UISprite>();
			UILabel name = yushi[i].FindChild("name").GetComponent<UILabel>();
			icon.enabled = have;
			name.text = have ? _System.pubElemt.GetQuali_Color(jade.quality) + jade.name + "x" + jade.count : string.Empty;
			if (have)
			{
				icon.spriteName = _System.dateBase.toolinfo[jade.toolIndexName].tu_name;
			}
		}
	}

	/// <summary>
	/// A jade of the page (its entry named by its place on the page) is set in the chosen
	/// equipment of the hero shown.
	/// </summary>
	public void Mount(GameObject entry)
	{
		CitemInfo jade = UISystemManager.uiManager.ystUI.get_numjewellist()[yushi_info_count + System.Convert.ToInt32(entry.name)];
		SFSObject p = new SFSObject();
		p.PutInt(Constants.heroID, hero_id);
		p.PutInt(Constants.myToolId_equipment, equip_id);
		p.PutInt(Constants.myToolId_jade, jade.myToolId);
		_System.netWorld.Sendqestion(Constants.Jade_mountJade, p, false);
	}

	/// <summary>
	/// After a jade was set: tells which hole took it.
	/// </summary>
	public void set_warm(int changeHole)
	{
		warm_tx.text = "[00CC00]孔" + (changeHole + 1) + "镶嵌成功";
	}

	public void clear_choose_tx()
	{
		warm_tx.text = string.Empty;
		foreach (UISprite slot in new UISprite[] { weapon, fangju, jewelry1, jewelry2 })
		{
			slot.transform.parent.FindChild("Choose").GetComponent<UISprite>().enabled = false;
		}
	}

	public void eq_choose(int type)
	{
		UISprite[] slots = { weapon, fangju, jewelry1, jewelry2 };
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].transform.parent.FindChild("Choose").GetComponent<UISprite>().enabled = i + 1 == type;
		}
	}
}
