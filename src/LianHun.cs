using UnityEngine;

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
