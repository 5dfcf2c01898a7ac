using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The hero hall (点将台): the recruit page (its default page), soul refining, inheritance and
/// training pages loaded by the tabs, the player's money, and the hero records the pages show: the
/// heroes on offer and the heroes owned with their equipment.
/// </summary>
public class DJTManeger : MonoBehaviour
{
	/// <summary>
	/// Set by the new-hero tip before it asks for the recruit list; that hero is chosen when the
	/// list arrives, then it is cleared.
	/// </summary>
	public static int g_defaultChooseHeroId = -1;

	/// <summary>
	/// Free refreshes of the recruit list left today.
	/// </summary>
	public int free_cost;

	public string ChooseUI = "Choose_general_UI";
	public string LianHunUI = "LianHun_UI";
	public string ChuanchengUI = "Chuancheng_UI";
	public string PeiYangUI = "PeiYang_UI";
	/// <summary>
	/// Path of the inheritance page's hero list.
	/// </summary>
	public string ChuanchengList = "Chuancheng_UI/general_list";

	[SerializeField] private UILabel gold;
	[SerializeField] private UILabel assets;
	[SerializeField] private UILabel jianghun;
	[SerializeField] private UILabel reputation;
	[SerializeField] private UILabel lianhun_free;

	private Dictionary<int, CHero> chooseList = new Dictionary<int, CHero>();
	private Dictionary<int, CHero> haveList = new Dictionary<int, CHero>();
	private Dictionary<int, heroequip> equipList = new Dictionary<int, heroequip>();
	private int chooseHeroId = -1;

	void Start()
	{
		resetmoney();
	}

	public Transform GetChildChoose()
	{
		return transform.FindChild(ChooseUI);
	}

	public Transform GetChildLianHun()
	{
		return transform.FindChild(LianHunUI);
	}

	public Transform GetChildChuancheng()
	{
		return transform.FindChild(ChuanchengUI);
	}

	/// <summary>
	/// Removes the default recruit page, so a page opened by a jump takes its place.
	/// </summary>
	public void DeleteObject()
	{
		Transform choose = GetChildChoose();
		if (choose != null)
		{
			UISystemManager.uiManager.DestroyResources(choose.gameObject);
		}
	}

	public void resetmoney()
	{
		CMainData main = _System.gamedate.GetMainDate();
		_System.gamedate.SetMoney(gold, main.gold);
		_System.gamedate.SetMoney(assets, main.assets);
		_System.gamedate.SetMoney(jianghun, main.jianghun);
		_System.gamedate.SetMoney(reputation, main.reputation);
	}

	public void set_lianhun_free_times(int times)
	{
		lianhun_free.text = times.ToString();
	}

	#region 招募
	/// <summary>
	/// The heroes on offer. The one the new-hero tip asked for is chosen, else the first.
	/// </summary>
	public void SetChooseDate(Dictionary<int, CHero> heros)
	{
		chooseList = heros;
		chooseHeroId = heros.ContainsKey(g_defaultChooseHeroId) ? g_defaultChooseHeroId : -1;
		g_defaultChooseHeroId = -1;
		ShowChooseList();
	}

	/// <summary>
	/// A recruited hero leaves the offer.
	/// </summary>
	public void RemoveChooseHero(CHero hero)
	{
		chooseList.Remove(hero.id);
		if (chooseHeroId == hero.id)
		{
			chooseHeroId = -1;
		}
		ShowChooseList();
	}

	/// <summary>
	/// An entry of the recruit list (named by hero id) is chosen.
	/// </summary>
	public void ChooseHero(GameObject entry)
	{
		chooseHeroId = System.Convert.ToInt32(entry.name);
		ShowChooseList();
	}

	/// <summary>
	/// The recruit button: the chosen hero is recruited.
	/// </summary>
	public void Recruit()
	{
		SFSObject p = new SFSObject();
		p.PutInt("heroId", chooseHeroId);
		_System.netWorld.Sendqestion("hero.recruitHero", p, false);
	}

	private void ShowChooseList()
	{
		Transform page = GetChildChoose();
		if (page == null)
		{
			return;
		}
		if (chooseHeroId == -1)
		{
			foreach (int id in chooseList.Keys)
			{
				chooseHeroId = id;
				break;
			}
		}
		Transform[] rows = ShowList(page, chooseList, true);
		int i = 0;
		foreach (CHero hero in chooseList.Values)
		{
			rows[i++].FindChild("choose").GetComponent<UISprite>().enabled = hero.id == chooseHeroId;
		}
	}

	/// <summary>
	/// One entry per hero in the page's list grid (general_list's first child, whose first child is
	/// the template), named by hero id, with its name and level (the level a recruit needs, or the
	/// hero's). Returns the entries.
	/// </summary>
	private Transform[] ShowList(Transform page, Dictionary<int, CHero> heros, bool recruit)
	{
		Transform copy = page.FindChild("general_list").GetChild(0).GetChild(0);
		Transform[] rows = Common_rank.GetRows(copy, heros.Count);
		int index = 0;
		foreach (CHero hero in heros.Values)
		{
			Transform entry = rows[index++];
			entry.name = hero.id.ToString();
			entry.FindChild("name").GetComponent<UILabel>().text = _System.pubElemt.GetQuali_Color(hero.quality) + hero.name;
			entry.FindChild("level").GetComponent<UILabel>().text = "Lv" + (recruit ? hero.requireLevel : hero.level);
		}
		copy.parent.GetComponent<UIGrid>().repositionNow = true;
		return rows;
	}
	#endregion

	#region 拥有的武将
	/// <summary>
	/// The heroes owned, listed on the open refining, inheritance or training page; the refining or
	/// training page then redraws itself.
	/// </summary>
	public void SetLianHunDate(Dictionary<int, CHero> heros)
	{
		haveList = heros;
		foreach (string name in new string[] { LianHunUI, ChuanchengUI, PeiYangUI })
		{
			Transform page = transform.FindChild(name);
			if (page != null)
			{
				ShowList(page, haveList, false);
			}
		}
	}

	public Dictionary<int, CHero> GetGenHaveList()
	{
		return haveList;
	}

	public CHero GetGenHave(int id)
	{
		CHero hero;
		haveList.TryGetValue(id, out hero);
		return hero;
	}

	public void set_equip_list(Dictionary<int, heroequip> list)
	{
		equipList = list;
	}

	/// <summary>
	/// The hero's stats with its equipment worn, or null.
	/// </summary>
	public heroequip GetGenEquip(int id)
	{
		heroequip equip;
		equipList.TryGetValue(id, out equip);
		return equip;
	}

	/// <summary>
	/// The changes a soul refining would make, shown on the refining page for that hero.
	/// </summary>
	public void SetChangValue(int power, int command, int intelligence, int heroId)
	{
		Transform page = GetChildLianHun();
		if (page == null)
		{
			return;
		}
		LianHun lianhun = page.GetComponent<LianHun>();
		lianhun.hero_id = heroId;
		lianhun.UpdateRoleDate(false);
		lianhun.SetChangValue(power, command, intelligence);
	}

	public void ReplaceRoleDate_LianHun(CHero hero)
	{
		haveList[hero.id] = hero;
		Transform page = GetChildLianHun();
		if (page != null)
		{
			page.GetComponent<LianHun>().UpdateRoleDate(false);
		}
	}

	/// <summary>
	/// After an inheritance: the hero that gave (before) and the one that received (after).
	/// </summary>
	public void ReplacRoleDate_Chuancheng(CHero before, CHero after)
	{
		haveList[before.id] = before;
		haveList[after.id] = after;
		SetLianHunDate(haveList);
	}

	/// <summary>
	/// Hides (true) or shows the inheritance preview.
	/// </summary>
	public void close_show(bool close)
	{
		Transform page = GetChildChuancheng();
		Transform show = page == null ? null : page.FindChild("show");
		if (show != null)
		{
			show.gameObject.SetActiveRecursively(!close);
		}
	}
	#endregion
}
