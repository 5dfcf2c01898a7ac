using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Forging screen of the workshop: the chosen hero's first equipment, and the Blacksmith.castMetal
/// answer of what it forges into, the materials it takes and the silver it costs.
/// </summary>
public class ZZManager : MonoBehaviour
{
	/// <summary>
	/// One Blacksmith.castMetal answer.
	/// </summary>
	public class ZZDate
	{
		public CitemInfo aftEquipment;
		public string info;
		public cailiao[] cailiaos;
		public int cost;
		/// <summary>
		/// Where the missing material can be had.
		/// </summary>
		public int cailiao_id;
	}

	/// <summary>
	/// A material the forging takes: how many it needs and how many are owned.
	/// </summary>
	public class cailiao
	{
		public string name;
		public int requireCount;
		public int count;
	}

	public int hero_id = -1;
	public int equip_id = -1;
	[SerializeField] private UILabel equip_name;
	[SerializeField] private UILabel aft_name;
	[SerializeField] private UILabel info;
	[SerializeField] private UILabel cost;
	/// <summary>
	/// One label per material row.
	/// </summary>
	[SerializeField] private UILabel[] cailiaos;

	/// <summary>
	/// The last answer the server sent.
	/// </summary>
	public ZZDate date;

	/// <summary>
	/// With the hero list in place: the first hero's first equipment is chosen and its forging
	/// asked for.
	/// </summary>
	public void SetStart()
	{
		int heroId;
		CitemInfo item = UISystemManager.uiManager.sbfUI.FirstEquipment(out heroId);
		if (item != null)
		{
			hero_id = heroId;
			SetEquip(item);
		}
	}

	public void SetEquip(CitemInfo item)
	{
		equip_id = item.myToolId;
		equip_name.text = _System.pubElemt.GetQuali_Color(item.quality) + item.name;
		SFSObject p = new SFSObject();
		p.PutInt("myToolId", item.myToolId);
		_System.netWorld.Sendqestion("Blacksmith.castMetal", p, false);
	}

	/// <summary>
	/// The forge button: the chosen equipment is forged into what the answer showed.
	/// </summary>
	public void Confirm()
	{
		SFSObject p = new SFSObject();
		p.PutInt("myToolId", equip_id);
		_System.netWorld.Sendqestion("Blacksmith.confirmCastMetal", p, false);
	}

	public void SetInfo(ZZDate d)
	{
		date = d;
		aft_name.text = _System.pubElemt.GetQuali_Color(d.aftEquipment.quality) + d.aftEquipment.name;
		info.text = d.info;
		cost.text = "银两" + d.cost;
		for (int i = 0; i < cailiaos.Length; i++)
		{
			if (d.cailiaos == null || i >= d.cailiaos.Length)
			{
				cailiaos[i].text = string.Empty;
				continue;
			}
			cailiao c = d.cailiaos[i];
			// Short materials show in red.
			cailiaos[i].text = (c.count < c.requireCount ? "[ff2222]" : string.Empty) + c.name + " " + c.count + "/" + c.requireCount;
		}
	}
}
