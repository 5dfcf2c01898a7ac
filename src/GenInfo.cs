/*
 * Writes one CHero into nine inspector-assigned labels, overwriting them on each SetGenInfo call;
 * nothing is kept between calls.
 */
using UnityEngine;

/// <summary>
/// The formation screen's panel for the chosen hero: name in its quality colour, level and stats.
/// </summary>
public class GenInfo : MonoBehaviour
{
	/// <summary>
	/// SetGenInfo writes to all nine labels, so each must be assigned in the inspector.
	/// </summary>
	[SerializeField] private UILabel gen_name;
	[SerializeField] private UILabel level;
	[SerializeField] private UILabel hitPoint;
	[SerializeField] private UILabel attack;
	[SerializeField] private UILabel defense;
	[SerializeField] private UILabel power;
	[SerializeField] private UILabel command;
	[SerializeField] private UILabel intelligence;
	[SerializeField] private UILabel speed;

	public void SetGenInfo(CHero hero)
	{
		// The quality colour string goes before the name, so the label shows the name in that
		// colour.
		gen_name.text = _System.pubElemt.GetQuali_Color(hero.quality) + hero.name;
		level.text = "Lv" + hero.level;
		hitPoint.text = hero.hitPoint.ToString();
		attack.text = hero.attack.ToString();
		defense.text = hero.defense.ToString();
		power.text = hero.power.ToString();
		command.text = hero.command.ToString();
		intelligence.text = hero.intelligence.ToString();
		speed.text = hero.speed.ToString();
	}
}
