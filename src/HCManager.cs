using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// Jade compound (合成) screen: the owned jades, the chosen one, and the Jade.compoundJade answer of
/// what it compounds into and at what cost; the "hecheng" button sends the compound.
/// </summary>
public class HCManager : MonoBehaviour
{
	/// <summary>
	/// Compound every jade of the kind at once.
	/// </summary>
	public bool onekey_hc;
	/// <summary>
	/// An answer allowing the compound has come and no compound is under way.
	/// </summary>
	public bool canhecheng;
	/// <summary>
	/// The chosen jade's tool id.
	/// </summary>
	public int choose_id;
	/// <summary>
	/// The compound preview, and the jade view it covers.
	/// </summary>
	public UISprite hecheng;
	public UISprite jewel;

	[SerializeField] private Transform list;   // the jade list (EquipListChoose); its first child is the grid
	[SerializeField] private UISprite icon;
	[SerializeField] private UILabel jade_name;
	[SerializeField] private UILabel new_name;
	[SerializeField] private UILabel cost;

	/// <summary>
	/// One "Baoshi_role" entry per jade, carrying its tool id; the grid's first child is the
	/// template.
	/// </summary>
	public void SetBaoshiList(Dictionary<int, CitemInfo> jades)
	{
		Transform grid = list.GetChild(0);
		Transform copy = grid.GetChild(0);
		copy.gameObject.SetActiveRecursively(jades.Count > 0);
		int index = 0;
		foreach (CitemInfo jade in jades.Values)
		{
			Transform entry = copy;
			if (index > 0)
			{
				entry = ((GameObject)Instantiate(copy.gameObject)).transform;
				entry.parent = grid;
				entry.localScale = copy.localScale;
				entry.name = copy.name;
			}
			YSTClick click = entry.GetComponent<YSTClick>();
			click.SetId(jade.myToolId);
			click.equipid = jade.myToolId;
			entry.GetComponent<UISprite>().spriteName = _System.dateBase.toolinfo[jade.toolIndexName].tu_name;
			entry.FindChild("count").GetComponent<UILabel>().text = jade.count.ToString();
			index++;
		}
		UIGrid layout = grid.GetComponent<UIGrid>();
		if (layout != null)
		{
			layout.repositionNow = true;
		}
	}

	/// <summary>
	/// Removes the list's entries but the template.
	/// </summary>
	public void destory_list()
	{
		Transform grid = list.GetChild(0);
		for (int i = grid.childCount - 1; i > 0; i--)
		{
			Destroy(grid.GetChild(i).gameObject);
		}
	}

	public void Setbaoshi_info(CitemInfo jade)
	{
		icon.spriteName = _System.dateBase.toolinfo[jade.toolIndexName].tu_name;
		icon.enabled = true;
		jade_name.text = _System.pubElemt.GetQuali_Color(jade.quality) + jade.name;
	}

	/// <summary>
	/// A Jade.compoundJade answer: the jade it gives and the cost, or why it cannot.
	/// </summary>
	public void show_msg(ISFSObject result)
	{
		if (result.ContainsKey("errorMsg"))
		{
			UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("errorMsg"), 2);
			canhecheng = false;
			Set_hecheng_coll(false);
			return;
		}
		ISFSObject newJade = result.GetSFSObject("newJade");
		new_name.text = _System.pubElemt.GetQuali_Color(newJade.GetInt("quality")) + newJade.GetUtfString("name");
		cost.text = result.GetInt("compoundCost").ToString();
		hecheng.enabled = true;
		jewel.enabled = false;
		canhecheng = true;
		Set_hecheng_coll(true);
	}

	public void clear_tx()
	{
		icon.enabled = false;
		jade_name.text = string.Empty;
		new_name.text = string.Empty;
		cost.text = string.Empty;
		canhecheng = false;
	}

	/// <summary>
	/// Lets the compound button be pressed, or not.
	/// </summary>
	public void Set_hecheng_coll(bool on)
	{
		transform.FindChild("hecheng").collider.enabled = on;
	}
}
