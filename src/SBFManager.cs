using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The workshop (锻造坊): strengthening (QH_UI, its default page), forging (ZZ_UI), sealing (FM_UI),
/// inlay (XQ_UI) and compound (HC_UI) pages loaded by the tabs, and the records they share: the
/// heroes, their equipment, the equipment in the bag and the jades.
/// </summary>
public class SBFManager : MonoBehaviour
{
	/// <summary>
	/// The equipment whose details window is open.
	/// </summary>
	public CitemInfo equip_save;

	private Dictionary<int, CHero> hero_list = new Dictionary<int, CHero>();
	private Dictionary<int, heroequip> equip_list = new Dictionary<int, heroequip>();
	private Dictionary<int, CitemInfo> equiplist = new Dictionary<int, CitemInfo>();
	private Dictionary<int, CitemInfo> jewellist = new Dictionary<int, CitemInfo>();
	private Dictionary<int, CitemInfo> numjewellist = new Dictionary<int, CitemInfo>();

	/// <summary>
	/// The tabs ask for the heroes, whose equipment their page shows.
	/// </summary>
	public void GetHeroList()
	{
		_System.netWorld.SendQuestionScenceInfo("Blacksmith.getHeroList", false);
	}

	/// <summary>
	/// Removes the default strengthening page, so a page opened by a jump takes its place.
	/// </summary>
	public void DeleteObject()
	{
		Transform qh = transform.FindChild("QH_UI");
		if (qh != null)
		{
			UISystemManager.uiManager.DestroyResources(qh.gameObject);
		}
	}

	public void set_hero_list(Dictionary<int, CHero> list)
	{
		hero_list = list;
	}

	public void set_equip_list(Dictionary<int, heroequip> list)
	{
		equip_list = list;
	}

	public Dictionary<int, heroequip> get_equip_list()
	{
		return equip_list;
	}

	/// <summary>
	/// The first equipment that a hero of the list wears, and that hero; null with none.
	/// </summary>
	public CitemInfo FirstEquipment(out int heroId)
	{
		heroId = -1;
		foreach (heroequip hero in equip_list.Values)
		{
			for (int i = 1; i < hero.equipments.Length; i++)
			{
				if (hero.equipments[i] != null)
				{
					heroId = hero.heroid;
					return hero.equipments[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The equipment in the bag, by tool id.
	/// </summary>
	public void set_equiplist(Dictionary<int, CitemInfo> list)
	{
		equiplist = list;
	}

	public Dictionary<int, CitemInfo> get_equiplist()
	{
		return equiplist;
	}

	public void set_jewellist(Dictionary<int, CitemInfo> list)
	{
		jewellist = list;
	}

	/// <summary>
	/// The jades by list position, as the inlay page pages through them.
	/// </summary>
	public void set_numjewellist(Dictionary<int, CitemInfo> list)
	{
		numjewellist = list;
	}

	public Dictionary<int, CitemInfo> get_numjewellist()
	{
		return numjewellist;
	}

	/// <summary>
	/// The heroes for the strengthening ("qh") or inlay ("xq") page; the first hero is shown with
	/// its default equipment, and the inlay page asks for the jades.
	/// </summary>
	public void SetQHDate(Dictionary<int, CHero> list, string type)
	{
		hero_list = list;
		foreach (CHero hero in list.Values)
		{
			heroequip equip;
			if (!equip_list.TryGetValue(hero.id, out equip))
			{
				continue;
			}
			if (type == "qh")
			{
				QHManager qh = transform.FindChild("QH_UI").GetComponent<QHManager>();
				qh.hero_id = hero.id;
				qh.clear_tx();
				qh.setequipment(equip, hero.id);
				choose_eq(equip);
			}
			else
			{
				XQManager xq = transform.FindChild("XQ_UI").GetComponent<XQManager>();
				xq.hero_id = hero.id;
				xq.clear_choose_tx();
				xq.setequipment(equip);
				xq.choose_eq(equip);
				SFSObject p = new SFSObject();
				p.PutInt("requestType", 4);
				_System.netWorld.Sendqestion("Blacksmith.getToolList", p, false);
			}
			return;
		}
	}

	/// <summary>
	/// Chooses the hero's first filled slot on the strengthening page.
	/// </summary>
	public void choose_eq(heroequip h)
	{
		QHManager qh = transform.FindChild("QH_UI").GetComponent<QHManager>();
		for (int i = 1; i < h.equipments.Length; i++)
		{
			if (h.equipments[i] != null)
			{
				qh.choose_eq_type = i;
				qh.eq_choose(i);
				qh.SetEquip(h.equipments[i]);
				return;
			}
		}
		qh.choose_eq_type = 0;
	}

	public void setQH_Strengthen(QHManager.QHDate date)
	{
		Transform qh = transform.FindChild("QH_UI");
		if (qh != null)
		{
			qh.GetComponent<QHManager>().SetStrengthen(date);
		}
	}

	public void Set_castMetaLinfo(ZZManager.ZZDate date)
	{
		Transform zz = transform.FindChild("ZZ_UI");
		if (zz != null)
		{
			zz.GetComponent<ZZManager>().SetInfo(date);
		}
	}

	/// <summary>
	/// After a bag item was strengthened or forged: the strengthening page shows it anew.
	/// </summary>
	public void reset_b_equipinfo(int myToolId)
	{
		CitemInfo item;
		Transform qh = transform.FindChild("QH_UI");
		if (qh != null && equiplist.TryGetValue(myToolId, out item))
		{
			qh.GetComponent<QHManager>().SetEquip(item);
		}
	}

	/// <summary>
	/// After a worn item was strengthened or forged: the chosen hero's slots and item are shown
	/// anew from the refreshed list; the forging page shows the forged item.
	/// </summary>
	public void reset_equipinfo()
	{
		Transform page = transform.FindChild("QH_UI");
		if (page == null)
		{
			Transform zz = transform.FindChild("ZZ_UI");
			if (zz != null)
			{
				zz.GetComponent<ZZManager>().SetStart();
			}
			return;
		}
		QHManager qh = page.GetComponent<QHManager>();
		heroequip equip;
		if (!equip_list.TryGetValue(qh.hero_id, out equip))
		{
			return;
		}
		qh.setequipment(equip, qh.hero_id);
		CitemInfo item = qh.choose_eq_type > 0 ? equip.equipments[qh.choose_eq_type] : null;
		if (item != null)
		{
			qh.SetEquip(item);
		}
	}
}
