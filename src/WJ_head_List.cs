using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of hero heads (武将头像) to choose a hero from: the heads ("RoleHead", each with a
/// YSTClick holding its hero's id) sit in the first child, the first head being the model of the
/// others; the head chosen shows its "Choose" mark.
/// </summary>
public class WJ_head_List : MonoBehaviour
{
	public Transform choose;

	public void Set_head_List(Dictionary<int, CHero> heros)
	{
		Transform grid = transform.GetChild(0);
		Transform model = grid.GetChild(0);
		for (int i = grid.childCount - 1; i > 0; i--)
		{
			Destroy(grid.GetChild(i).gameObject);
			grid.GetChild(i).parent = null;
		}
		choose = null;
		int n = 0;
		foreach (CHero hero in heros.Values)
		{
			Transform head = model;
			if (n > 0)
			{
				head = (Instantiate(model.gameObject) as GameObject).transform;
				head.parent = grid;
				head.localScale = model.localScale;
			}
			head.name = "RoleHead";
			head.FindChild("head").GetComponent<UISprite>().spriteName = hero.head;
			head.FindChild("Choose").GetComponent<UISprite>().enabled = false;
			head.GetComponent<YSTClick>().SetId(hero.id);
			n++;
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	public void Set_Head_Choose(Transform head)
	{
		if (choose != null)
		{
			choose.FindChild("Choose").GetComponent<UISprite>().enabled = false;
		}
		choose = head;
		choose.FindChild("Choose").GetComponent<UISprite>().enabled = true;
	}
}
