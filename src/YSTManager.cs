using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The jade hall (玉石堂): the drilling (DK_UI), inlay (XQ_UI) and compound (HC_UI) pages, the bag
/// page (BB_UI), the player's money, and the records the pages share: the heroes with their
/// equipment, the equipment in the bag and the jades. ui_type says which page is shown.
/// </summary>
public class YSTManager : MonoBehaviour
{
	public yst_ui_type ui_type = yst_ui_type.dk;
	/// <summary>
	/// The equipment whose details window is open.
	/// </summary>
	public CitemInfo equip_save;
	/// <summary>
	/// The server's parameter for the price of setting a jade.
	/// </summary>
	public int xiangqian_param;

	[SerializeField] private UILabel gold;
	[SerializeField] private UILabel assets;
	[SerializeField] private string[] pages = { "DK_UI", "XQ_UI", "HC_UI" };

	private Dictionary<int, CHero> herolist = new Dictionary<int, CHero>();
	private Dictionary<int, heroequip> eqlist = new Dictionary<int, heroequip>();
	private Dictionary<int, CitemInfo> have_equip = new Dictionary<int, CitemInfo>();
	private Dictionary<int, CitemInfo> jewellist = new Dictionary<int, CitemInfo>();
	private Dictionary<int, CitemInfo> numjewellist = new Dictionary<int, CitemInfo>();

	void Start()
	{
		set_money();
	}

	public DKManager dk()
	{
		Transform t = transform.FindChild("DK_UI");
		return t == null ? null : t.GetComponent<DKManager>();
	}

	public XQManager xq()
	{
		Transform t = transform.FindChild("XQ_UI");
		return t == null ? null : t.GetComponent<XQManager>();
	}

	public HCManager hc()
	{
		Transform t = transform.FindChild("HC_UI");
		return t == null ? null : t.GetComponent<HCManager>();
	}

	public Transform bb()
	{
		return transform.FindChild("BB_UI");
	}

	public void set_money()
	{
		CMainData main = _System.gamedate.GetMainDate();
		_System.gamedate.SetMoney(gold, main.gold);
		_System.gamedate.SetMoney(assets, main.assets);
	}

	#region 页面
	public void Click_DK()
	{
		ShowPage(yst_ui_type.dk);
	}

	public void Click_XQ()
	{
		ShowPage(yst_ui_type.xq);
	}

	public void Click_HC()
	{
		ShowPage(yst_ui_type.hc);
	}

	/// <summary>
	/// Puts the page of that type in place of the others and asks for the heroes it shows.
	/// </summary>
	private void ShowPage(yst_ui_type type)
	{
		ui_type = type;
		string page = pages[(int)type];
		foreach (string other in pages)
		{
			Transform t = transform.FindChild(other);
			if (other != page && t != null)
			{
				UISystemManager.uiManager.DestroyResources(t.gameObject);
			}
		}
		UISystemManager.uiManager.GetLoadUI(transform.name, transform, page, false);
		_System.netWorld.SendQuestionScenceInfo("Jade.getHeroList", false);
	}

	/// <summary>
	/// With Jade.getHeroList in: the page shown takes its first hero; the drilling page asks for the
	/// bag's equipment, the pages that list jades ask for them.
	/// </summary>
	public void set_ui(ISFSObject result)
	{
		SFSObject p = new SFSObject();
		switch (ui_type)
		{
		case yst_ui_type.dk:
			if (dk() != null)
			{
				dk().Set_main();
			}
			// The drilling page drills the bag's equipment too (the bag page lists it).
			p.PutInt("requestType", 2);
			_System.netWorld.Sendqestion("Jade.getToolList", p, false);
			return;
		case yst_ui_type.xq:
			XQManager x = xq();
			foreach (heroequip h in eqlist.Values)
			{
				if (x == null)
				{
					break;
				}
				x.hero_id = h.heroid;
				x.clear_choose_tx();
				x.setequipment(h);
				x.choose_eq(h);
				break;
			}
			break;
		}
		p.PutInt("requestType", 4);
		_System.netWorld.Sendqestion("Jade.getToolList", p, false);
	}
	#endregion

	#region 数据
	public void set_herolist(Dictionary<int, CHero> list)
	{
		herolist = list;
	}

	public Dictionary<int, CHero> get_herolist()
	{
		return herolist;
	}

	public void set_eqlist(Dictionary<int, heroequip> list)
	{
		eqlist = list;
	}

	public Dictionary<int, heroequip> get_eqlist()
	{
		return eqlist;
	}

	public heroequip getchoosec_heroequip(int heroId)
	{
		heroequip h;
		eqlist.TryGetValue(heroId, out h);
		return h;
	}

	/// <summary>
	/// The equipment in the bag, by tool id.
	/// </summary>
	public void set_have_equip(Dictionary<int, CitemInfo> list)
	{
		have_equip = list;
	}

	public Dictionary<int, CitemInfo> get_have_equip()
	{
		return have_equip;
	}

	public CitemInfo getitem_equip(int myToolId)
	{
		CitemInfo item;
		have_equip.TryGetValue(myToolId, out item);
		return item;
	}

	/// <summary>
	/// The slot kind of a bag equipment: 1 weapon, 2 armour, 3 jewellery.
	/// </summary>
	public int get_bb_equip_type(CitemInfo item)
	{
		return item.subtype;
	}

	public void set_jewellist(Dictionary<int, CitemInfo> list)
	{
		jewellist = list;
	}

	public CitemInfo getitem_yushi(int myToolId)
	{
		foreach (CitemInfo jade in jewellist.Values)
		{
			if (jade.myToolId == myToolId)
			{
				return jade;
			}
		}
		return null;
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
	/// The hole icon of a jade, by its kind.
	/// </summary>
	public string yushi_subtype(string toolIndexName)
	{
		return "yushi" + _System.dateBase.toolinfo[toolIndexName].subType;
	}
	#endregion

	/// <summary>
	/// Fills the bag page's list: one "RoleHead_b" entry per equipment under the list's grid (whose
	/// first child is the template), carrying its tool id.
	/// </summary>
	public void SetBBDate(Dictionary<int, CitemInfo> list)
	{
		Transform page = bb();
		if (page == null)
		{
			return;
		}
		Transform grid = page.FindChild("BB_list").GetChild(0);
		Transform copy = grid.GetChild(0);
		for (int i = grid.childCount - 1; i > 0; i--)
		{
			Destroy(grid.GetChild(i).gameObject);
		}
		copy.gameObject.SetActiveRecursively(list.Count > 0);
		int index = 0;
		foreach (CitemInfo item in list.Values)
		{
			Transform entry = copy;
			if (index > 0)
			{
				entry = ((GameObject)Instantiate(copy.gameObject)).transform;
				entry.parent = grid;
				entry.localScale = copy.localScale;
				entry.name = copy.name;
			}
			entry.GetComponent<YSTClick>().SetId(item.myToolId);
			entry.GetComponent<UISprite>().spriteName = _System.dateBase.toolinfo[item.toolIndexName].tu_name;
			index++;
		}
		UIGrid layout = grid.GetComponent<UIGrid>();
		if (layout != null)
		{
			layout.repositionNow = true;
		}
	}
}
