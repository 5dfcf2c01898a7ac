using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The palace panel ("Ground"). Its tabs load their pages under it by name: salary and levy
/// (FengLu_UI, FengluUI), generals (General_UI), formation (BuZhen_UI, BuZhenManager) and
/// constellations (XingXiu_UI); the promotion page is a GZManager. A Palace reply fills its page
/// once the page is there, since the reply can come before the tab has loaded it.
/// </summary>
public class GDManager : MonoBehaviour
{
	/// <summary>
	/// The equipment whose details the tooltip (windowmanager) shows.
	/// </summary>
	public CitemInfo equip_save;

	private Dictionary<int, CHero> hero_list = new Dictionary<int, CHero>();
	private Dictionary<int, heroequip> hero_equip = new Dictionary<int, heroequip>();
	private Dictionary<int, CitemInfo> equiplist = new Dictionary<int, CitemInfo>();
	private int hero_id = -1;
	private CitemInfo choose_equip;

	public XingXiu_UI get_xingxiu()
	{
		return transform.FindChild("XingXiu_UI").GetComponent<XingXiu_UI>();
	}

	public BuZhenManager get_buzhen()
	{
		return transform.FindChild(Constants.BuZhen_UI).GetComponent<BuZhenManager>();
	}

	/// <summary>
	/// Palace.getPalacePage: post, salary and levy (the FLDate fields, by their names).
	/// </summary>
	public void SetFengluUI(ISFSObject result)
	{
		FLManager.FLDate date = new FLManager.FLDate();
		date.Postion = result.GetUtfString(Constants.Postion);
		date.CurReputation = result.GetInt(Constants.CurReputation);
		date.CanGetSalary = result.GetBool(Constants.CanGetSalary);
		date.CanForce = result.GetBool(Constants.CanForce);
		date.Coin = result.GetInt(Constants.Coin);
		date.Jianghun = result.GetInt(Constants.Jianghun);
		date.UseGold = result.GetInt(Constants.UseGold);
		date.UseGold10 = result.GetInt(Constants.UseGold10);
		date.UseGold20 = result.GetInt(Constants.UseGold20);
		date.Event = result.GetUtfString(Constants.Event);
		date.qiangzheng_money = result.GetInt("qiangzheng_money");
		date.haveForce = result.GetInt("haveForce");
		date.maxForce = result.GetInt("maxForce");
		StartCoroutine(OnPage(Constants.GuanZhi_UI, delegate(Transform page)
		{
			FengluUI fenglu = page.GetComponent<FengluUI>();
			fenglu.SetUI(date);
			fenglu.SetLingqu(date.CanGetSalary);
		}));
	}

	/// <summary>
	/// Palace.getSalaryReply: the salary is taken; it can't be taken again today.
	/// </summary>
	public void SetLingqu(ISFSObject result)
	{
		StartCoroutine(OnPage(Constants.GuanZhi_UI, delegate(Transform page)
		{
			FengluUI fenglu = page.GetComponent<FengluUI>();
			fenglu.SetLingqu(false);
			fenglu.Setmoney();
		}));
	}

	public void QZ_Event(FLManager.QZDate date)
	{
		StartCoroutine(OnPage(Constants.GuanZhi_UI, delegate(Transform page)
		{
			page.GetComponent<FengluUI>().SetQZUI(date);
		}));
	}

	/// <summary>
	/// The promotion page: the current and the next post, with their reputation, coin and message.
	/// </summary>
	public void SetShengGuanUI(SGMannager.SGDate date)
	{
		GZManager gz = GetComponentInChildren<GZManager>();
		if (gz == null)
		{
			return;
		}
		Transform cur = gz.transform.FindChild(gz.current);
		Transform aft = gz.transform.FindChild(gz.after);
		cur.FindChild(gz.cur_gz).GetComponent<UILabel>().text = date.CurPostion;
		cur.FindChild(gz.cur_sw).GetComponent<UILabel>().text = date.CurReputation.ToString();
		cur.FindChild(gz.cur_jb).GetComponent<UILabel>().text = date.CurCoin.ToString();
		cur.FindChild(gz.cur_sx).GetComponent<UILabel>().text = date.CurMsg;
		aft.FindChild(gz.aft_gz).GetComponent<UILabel>().text = date.NextPostion;
		aft.FindChild(gz.aft_sw).GetComponent<UILabel>().text = date.NextReputation.ToString();
		aft.FindChild(gz.aft_jb).GetComponent<UILabel>().text = date.NextCoin.ToString();
		aft.FindChild(gz.aft_sx).GetComponent<UILabel>().text = date.NextMsg;
		if (date.Upgrade)
		{
			UISystemManager.uiManager.Load_Tx_Warming("晋升为" + date.CurPostion, 1);
		}
	}

	/// <summary>
	/// Palace.getFormationPage: the heroes, the formation and how many can fight.
	/// </summary>
	public void SetBuZhenUI(Dictionary<int, CHero> heros, int[] lineUp, int maxWarCount)
	{
		StartCoroutine(OnPage(Constants.BuZhen_UI, delegate(Transform page)
		{
			BuZhenManager buzhen = page.GetComponent<BuZhenManager>();
			buzhen.SetMaxWarCount(maxWarCount);
			buzhen.SetGeneraList(heros, lineUp);
			buzhen.SetBuZhenList(lineUp);
		}));
	}

	/// <summary>
	/// Marks on the formation's slots in use (slot numbers, -1 for none).
	/// </summary>
	public void show_num(int[] slots)
	{
		get_buzhen().GetComponentInChildren<BuZhen_num_show>().Set_icon_pos(slots);
	}

	public void set_hero_list(Dictionary<int, CHero> heros)
	{
		hero_list = heros;
	}

	public void set_equip_list(Dictionary<int, heroequip> equips)
	{
		hero_equip = equips;
	}

	public void set_equiplist(Dictionary<int, CitemInfo> equips)
	{
		equiplist = equips;
	}

	/// <summary>
	/// The generals page on the pos-th hero: its name, level and equipment (slots 1 to 4), and the
	/// equipment in the bag to put on, one entry each named by its tool id.
	/// </summary>
	public void SetWJDate(Dictionary<int, CHero> heros, int pos)
	{
		hero_list = heros;
		StartCoroutine(OnPage(Constants.General_UI, delegate(Transform page)
		{
			int n = 0;
			foreach (CHero hero in hero_list.Values)
			{
				if (n++ != pos) continue;
				hero_id = hero.id;
				page.FindChild("name").GetComponent<UILabel>().text = _System.pubElemt.GetQuali_Color(hero.quality) + hero.name;
				page.FindChild("level").GetComponent<UILabel>().text = "Lv" + hero.level;
				heroequip worn;
				hero_equip.TryGetValue(hero.id, out worn);
				for (int i = 1; i < 5; i++)
				{
					CitemInfo item = worn == null ? null : worn.equipments[i];
					page.FindChild("equip" + i).GetComponent<UILabel>().text = item == null ? string.Empty : _System.pubElemt.GetQuali_Color(item.quality) + item.name;
				}
			}
			page.FindChild("bag").GetComponent<UILabel>().text = equiplist.Count.ToString();
			Transform copy = page.FindChild("bag_list").GetChild(0).GetChild(0);
			// The page's entries and equip button send to this panel.
			copy.GetComponent<UIButtonMessage>().target = gameObject;
			page.FindChild("equip_btn").GetComponent<UIButtonMessage>().target = gameObject;
			Transform[] rows = Common_rank.GetRows(copy, equiplist.Count);
			n = 0;
			foreach (CitemInfo item in equiplist.Values)
			{
				rows[n].name = item.myToolId.ToString();
				rows[n++].FindChild("name").GetComponent<UILabel>().text = _System.pubElemt.GetQuali_Color(item.quality) + item.name;
			}
		}));
	}

	/// <summary>
	/// An equipment of the bag (its entry named by tool id) is chosen: its details window opens.
	/// </summary>
	public void ChooseEquip(GameObject entry)
	{
		equiplist.TryGetValue(System.Convert.ToInt32(entry.name), out equip_save);
		choose_equip = equip_save;
		UISystemManager.uiManager.GetLoadWondows("Ground/windows");
	}

	/// <summary>
	/// The equip button: the hero shown puts the chosen equipment on.
	/// </summary>
	public void ChangeEquip()
	{
		SFSObject p = new SFSObject();
		p.PutInt(Constants.heroID, hero_id);
		p.PutInt(Constants.myToolId, choose_equip.myToolId);
		_System.netWorld.Sendqestion(Constants.Palace_changeEquip, p, false);
	}

	/// <summary>
	/// The tabs ask for their page's data: salary and levy, the generals, the formation.
	/// </summary>
	public void GetPalacePage()
	{
		_System.netWorld.SendQuestionScenceInfo(Constants.Palace_getPalacePage, false);
	}

	public void GetHeroPage()
	{
		_System.netWorld.SendQuestionScenceInfo(Constants.Palace_getHeroPage, false);
	}

	public void GetFormationPage()
	{
		_System.netWorld.SendQuestionScenceInfo(Constants.getFormationPage, false);
	}

	/// <summary>
	/// Palace.changeEquip: the equipment is on; the generals page is asked for again.
	/// </summary>
	public void Set_change_equip_info(ISFSObject result)
	{
		UISystemManager.uiManager.Load_Tx_Warming("更换装备成功", 1);
		_System.netWorld.SendQuestionScenceInfo(Constants.Palace_getHeroPage, false);
	}

	/// <summary>
	/// Takes away the hero model that a page showed in 3D.
	/// </summary>
	public void DeleteObject()
	{
		_System.battle.showRole.DestroyShoeRoleMod();
		_System.Instance.SetBattleCamera(false);
	}

	private IEnumerator OnPage(string name, System.Action<Transform> fill)
	{
		Transform page;
		while ((page = transform.FindChild(name)) == null)
		{
			yield return null;
		}
		fill(page);
	}
}
