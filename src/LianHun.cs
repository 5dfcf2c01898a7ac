using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The soul refining (炼魂) page of the hero hall: the chosen owned hero's power, command and
/// intelligence against their caps, and the changes a refining offers.
/// </summary>
public class LianHun : MonoBehaviour
{
	public int hero_id = -1;
	[SerializeField] private UILabel hero_name;
	[SerializeField] private UILabel power;
	[SerializeField] private UILabel command;
	[SerializeField] private UILabel intelligence;
	[SerializeField] private UILabel change_power;
	[SerializeField] private UILabel change_command;
	[SerializeField] private UILabel change_intelligence;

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
	/// The refining button: what a refining would change in the chosen hero.
	/// </summary>
	public void Refine()
	{
		Send("hero.lianHun");
	}

	/// <summary>
	/// The save button: the refined values are kept.
	/// </summary>
	public void Save()
	{
		Send("hero.conFirmLianHun");
	}

	private void Send(string cmd)
	{
		SFSObject p = new SFSObject();
		p.PutInt("heroId", hero_id);
		_System.netWorld.Sendqestion(cmd, p, false);
	}

	/// <summary>
	/// Redraws the chosen hero from the hall's records; with true, or when that hero is gone, the
	/// first hero is chosen.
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
		power.text = hero.power + "/" + hero.maxPower;
		command.text = hero.command + "/" + hero.maxCommand;
		intelligence.text = hero.intelligence + "/" + hero.maxIntelligence;
		SetChangValue(hero.changPower, hero.changCommand, hero.changIntelligence);
	}

	public void SetChangValue(int power, int command, int intelligence)
	{
		change_power.text = ChangeText(power);
		change_command.text = ChangeText(command);
		change_intelligence.text = ChangeText(intelligence);
	}

	/// <summary>
	/// A rise in green with a plus, a fall in red, no change empty.
	/// </summary>
	private static string ChangeText(int value)
	{
		if (value > 0)
		{
			return "[00CC00]+" + value;
		}
		if (value < 0)
		{
			return "[ff2222]" + value;
		}
		return string.Empty;
	}
}
