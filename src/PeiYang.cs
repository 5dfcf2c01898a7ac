using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The training (培养) page of the hero hall: the chosen owned hero's stats (with its equipment
/// worn), its training grade and cost from Hero.getHeroFosterInfo, and the changes a
/// Hero.fosterHero brought.
/// </summary>
public class PeiYang : MonoBehaviour
{
	public int hero_id = -1;
	[SerializeField] private UILabel hero_name;
	[SerializeField] private UILabel hitPoint;
	[SerializeField] private UILabel attack;
	[SerializeField] private UILabel defense;
	[SerializeField] private UILabel power;
	[SerializeField] private UILabel command;
	[SerializeField] private UILabel intelligence;
	[SerializeField] private UILabel pinjie;
	[SerializeField] private UILabel cost;
	[SerializeField] private UILabel change;

	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("hero.getHeroList", false);
	}

	/// <summary>
	/// An entry of the hero list (named by hero id) is chosen.
	/// </summary>
	public void ChooseHero(GameObject entry)
	{
		hero_id = System.Convert.ToInt32(entry.name);
		UpdateRoleDate(false);
	}

	/// <summary>
	/// The training button: the chosen hero is trained once.
	/// </summary>
	public void Foster()
	{
		SFSObject p = new SFSObject();
		p.PutInt("heroId", hero_id);
		_System.netWorld.Sendqestion("Hero.fosterHero", p, false);
	}

	/// <summary>
	/// Redraws the chosen hero from the hall's records (true, or a hero gone, chooses the first)
	/// and asks for its training info.
	/// </summary>
	public void UpdateRoleDate(bool chooseFirst)
	{
		DJTManeger djt = UISystemManager.uiManager.djtUI;
		CHero hero = chooseFirst ? null : djt.GetGenHave(hero_id);
		if (hero == null)
		{
			foreach (CHero h in djt.GetGenHaveList().Values)
			{
				hero = h;
				break;
			}
		}
		if (hero == null)
		{
			return;
		}
		hero_id = hero.id;
		hero_name.text = _System.pubElemt.GetQuali_Color(hero.quality) + hero.name;
		heroequip equip = djt.GetGenEquip(hero.id);
		hitPoint.text = (equip != null ? equip.life : hero.hitPoint).ToString();
		attack.text = (equip != null ? equip.attack : hero.attack).ToString();
		defense.text = (equip != null ? equip.defense : hero.defense).ToString();
		power.text = hero.power + "/" + hero.maxPower;
		command.text = hero.command + "/" + hero.maxCommand;
		intelligence.text = hero.intelligence + "/" + hero.maxIntelligence;
		pinjie.text = hero.fosterPinJie.ToString();
		change.text = string.Empty;

		SFSObject p = new SFSObject();
		p.PutInt("heroId", hero_id);
		_System.netWorld.Sendqestion("Hero.getHeroFosterInfo", p, false);
	}

	public void SetInfo(ISFSObject result)
	{
		pinjie.text = result.GetInt("fosterPinJie").ToString();
		cost.text = result.GetInt("cost").ToString();
	}

	/// <summary>
	/// The outcome of a training: the stat changes and the grade reached.
	/// </summary>
	public void Return_Info(ISFSObject result)
	{
		ISFSObject values = result.GetSFSObject("changeValues");
		if (values != null)
		{
			change.text = "武力" + values.GetInt("power") + " 统帅" + values.GetInt("command") + " 智力" + values.GetInt("intelligence");
		}
		pinjie.text = result.GetInt("fosterPinJie").ToString();
	}
}
