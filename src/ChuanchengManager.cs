using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The inheritance (传承) page of the hero hall: the hero that gives (its level and stats pass on)
/// and the hero that receives, chosen from the hero list in that order, and the preview ("show")
/// of the receiving hero's level and stats before and after the inheritance.
/// </summary>
public class ChuanchengManager : MonoBehaviour
{
	[SerializeField] private UILabel give_name;
	[SerializeField] private UILabel hero_name;
	/// <summary>
	/// Level, hit points, attack, defense, power, command, intelligence: now and after.
	/// </summary>
	[SerializeField] private UILabel[] before;
	[SerializeField] private UILabel[] after;
	private int heritaged_id = -1;
	private int heritage_id = -1;

	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("hero.getHeroList", false);
	}

	/// <summary>
	/// An entry of the hero list (named by hero id): the giving hero first, then the receiving
	/// one, whose inheritance is then previewed; a third choice starts again.
	/// </summary>
	public void ChooseHero(GameObject entry)
	{
		CHero hero = UISystemManager.uiManager.djtUI.GetGenHave(System.Convert.ToInt32(entry.name));
		if (heritaged_id == -1 || heritage_id != -1)
		{
			heritaged_id = hero.id;
			heritage_id = -1;
			give_name.text = _System.pubElemt.GetQuali_Color(hero.quality) + hero.name;
			hero_name.text = string.Empty;
			UISystemManager.uiManager.djtUI.close_show(true);
			return;
		}
		heritage_id = hero.id;
		hero_name.text = _System.pubElemt.GetQuali_Color(hero.quality) + hero.name;
		Send("hero.heritage");
	}

	/// <summary>
	/// The confirm button: the inheritance previewed is made.
	/// </summary>
	public void Confirm()
	{
		Send("hero.confirmHeritage");
	}

	private void Send(string cmd)
	{
		SFSObject p = new SFSObject();
		p.PutInt("heritagedHeroId", heritaged_id);
		p.PutInt("heritageHeroId", heritage_id);
		_System.netWorld.Sendqestion(cmd, p, false);
	}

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
