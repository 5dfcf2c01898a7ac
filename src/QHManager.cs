using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Strengthening screen of the workshop, in the pattern of DKManager: the chosen hero's four
/// equipment slots, the chosen equipment, and the Blacksmith.strengthen preview of what one more
/// level gives, its cost and its chance.
/// </summary>
public class QHManager : MonoBehaviour
{
	/// <summary>
	/// One Blacksmith.strengthen preview: the stats after strengthening, the silver it costs, the
	/// chance of success (percent) and the friends' help.
	/// </summary>
	public class QHDate
	{
		public CitemInfo qianghuaxiaoguo;
		public int cost;
		public int success;
		public string frind_info;
		public string effect;
	}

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
	/// <summary>
	/// The hero whose slots are shown; -1 for an item from the bag.
	/// </summary>
	public int role_hero_id = -1;
	public int equip_id = -1;

	[SerializeField] private UILabel equip_name;
	[SerializeField] private UILabel level;
	[SerializeField] private UILabel attack;
	[SerializeField] private UILabel defense;
	[SerializeField] private UILabel life;
	[SerializeField] private UILabel cost;
	[SerializeField] private UILabel success;
	[SerializeField] private UILabel friend_info;
	[SerializeField] private UILabel friend_effect;

	/// <summary>
	/// The last preview the server sent.
	/// </summary>
	public QHDate date;

	public void setequipment(heroequip eq, int heroId)
	{
		role_hero_id = heroId;
		UISprite[] slots = { null, weapon, fangju, jewelry1, jewelry2 };
		for (int i = 1; i < slots.Length; i++)
		{
			bool have = eq.equipments[i] != null;
			slots[i].enabled = have;
			slots[i].transform.collider.enabled = have;
			if (have)
			{
				slots[i].spriteName = _System.dateBase.toolinfo[eq.equipments[i].toolIndexName].tu_name;
			}
		}
	}

	/// <summary>
	/// A slot of the hero shown (weapon, armour, jewellery) is chosen.
	/// </summary>
	public void ChooseSlot(GameObject slot)
	{
		choose_eq_type = System.Array.IndexOf(new UISprite[] { null, weapon, fangju, jewelry1, jewelry2 }, slot.GetComponent<UISprite>());
		eq_choose(choose_eq_type);
		SetEquip(UISystemManager.uiManager.sbfUI.get_equip_list()[hero_id].equipments[choose_eq_type]);
	}

	/// <summary>
	/// The strengthen button: the chosen equipment is strengthened once.
	/// </summary>
	public void Confirm()
	{
		Send("Blacksmith.confirmStrengthen");
	}

	/// <summary>
	/// The one-key button: the chosen equipment is strengthened as far as it goes.
	/// </summary>
	public void OneKey()
	{
		Send("Blacksmith.oneKeyStrengthen");
	}

	private void Send(string cmd)
	{
		SFSObject p = new SFSObject();
		p.PutInt("myToolId", equip_id);
		_System.netWorld.Sendqestion(cmd, p, false);
	}

	/// <summary>
	/// Shows the chosen equipment and asks what strengthening it would give.
	/// </summary>
	public void SetEquip(CitemInfo item)
	{
		equip_id = item.myToolId;
		equip_name.text = _System.pubElemt.GetQuali_Color(item.quality) + item.name;
		level.text = "+" + item.strengthenLevel;
		SFSObject p = new SFSObject();
		p.PutInt("myToolId", item.myToolId);
		_System.netWorld.Sendqestion("Blacksmith.strengthen", p, false);
	}

	public void SetStrengthen(QHDate d)
	{
		date = d;
		attack.text = d.qianghuaxiaoguo.attack.ToString();
		defense.text = d.qianghuaxiaoguo.defense.ToString();
		life.text = d.qianghuaxiaoguo.life.ToString();
		cost.text = "银两" + d.cost;
		success.text = d.success + "%";
		friend_info.text = d.frind_info;
		friend_effect.text = d.effect;
	}

	/// <summary>
	/// Clears the slot marks and the shown equipment.
	/// </summary>
	public void clear_tx()
	{
		foreach (UISprite slot in new UISprite[] { weapon, fangju, jewelry1, jewelry2 })
		{
			slot.transform.parent.FindChild("Choose").GetComponent<UISprite>().enabled = false;
		}
		date = null;
		foreach (UILabel label in new UILabel[] { equip_name, level, attack, defense, life, cost, success, friend_info, friend_effect })
		{
			label.text = string.Empty;
		}
	}

	/// <summary>
	/// Marks slot 1-4 as chosen.
	/// </summary>
	public void eq_choose(int type)
	{
		UISprite[] slots = { weapon, fangju, jewelry1, jewelry2 };
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].transform.parent.FindChild("Choose").GetComponent<UISprite>().enabled = i + 1 == type;
		}
	}
}
