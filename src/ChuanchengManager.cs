using UnityEngine;

/// <summary>
/// The inheritance (传承) page of the hero hall: the preview ("show") of the receiving hero's level
/// and stats before and after the inheritance.
/// </summary>
public class ChuanchengManager : MonoBehaviour
{
	[SerializeField] private UILabel hero_name;
	/// <summary>
	/// Level, hit points, attack, defense, power, command, intelligence: now and after.
	/// </summary>
	[SerializeField] private UILabel[] before;
	[SerializeField] private UILabel[] after;

	public void SetafterDate(CHero hero, chuanchengDate date)
	{
		Transform show = transform.FindChild("show");
		if (show != null)
		{
			show.gameObject.SetActiveRecursively(true);
		}
		hero_name.text = _System.pubElemt.GetQuali_Color(hero.quality) + hero.name;
		int[] now = { hero.level, hero.hitPoint, hero.attack, hero.defense, hero.power, hero.command, hero.intelligence };
		int[] next = { date.level, date.hitPoint, date.attack, date.defense, date.power, date.command, date.intelligence };
		for (int i = 0; i < now.Length; i++)
		{
			before[i].text = now[i].ToString();
			after[i].text = next[i].ToString();
		}
	}
}
