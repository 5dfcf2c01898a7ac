using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The formation screen's list of the player's heroes. Each entry is a child named by the hero id
/// holding its drag cell "head" (BuZhenClick, with the head sprite under its Tex name) and the "inwar" mark,
/// lit for a hero already placed. The first child is the template and becomes the first entry.
/// </summary>
public class General_List : MonoBehaviour
{
	public UIAtlas head;
	[SerializeField] private string cell = "head";

	public void InitHaveRoleInfo(Dictionary<int, CHero> heros, int[] pos)
	{
		Transform copy = transform.GetChild(0);
		// Earlier entries go, the template stays.
		for (int i = transform.childCount - 1; i > 0; i--)
		{
			Destroy(transform.GetChild(i).gameObject);
		}
		List<int> inWar = new List<int>(pos);
		int index = 0;
		foreach (CHero hero in heros.Values)
		{
			Transform entry = copy;
			if (index > 0)
			{
				entry = ((GameObject)Instantiate(copy.gameObject)).transform;
				entry.parent = transform;
				entry.localScale = copy.localScale;
			}
			entry.name = hero.id.ToString();
			BuZhenClick click = entry.FindChild(cell).GetComponent<BuZhenClick>();
			click.SetListType(BuZhenManager.ListType.genera);
			click.RoleId = hero.id;
			UISprite sprite = click.transform.FindChild(click.Tex).GetComponent<UISprite>();
			sprite.atlas = head;
			// Id 0 is the player's own avatar, whose head comes from the main data.
			sprite.spriteName = hero.id == 0 ? _System.pubElemt.GetHeadName(_System.gamedate.GetMainDate().avataId) : hero.head;
			entry.FindChild("inwar").GetComponent<UISprite>().enabled = inWar.Contains(hero.id);
			index++;
		}
		UIGrid grid = GetComponent<UIGrid>();
		if (grid != null)
		{
			grid.repositionNow = true;
		}
	}
}
