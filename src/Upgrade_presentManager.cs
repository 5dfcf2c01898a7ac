/*
 * Shows level-up reward rows and the tool list of the selected row. Start asks the server for the
 * data. Set_Present fills one fixed row per reward, stores each reward's tools keyed by row index
 * and then selects row 0. Set_item_choose moves the highlight and starts set_item. set_item clears
 * old tool entries, fills the copy template for the first tool and clones it for the rest, then
 * re-centres the grid.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using System.Collections;
using System.Collections.Generic;
using System;

public class Upgrade_presentManager : MonoBehaviour
{
	private struct persent_item
	{
		public string toolIndexName;

		public string toolName;

		public int toolCount;
	}

	[SerializeField]
	private UIAtlas money_atlas;

	[SerializeField]
	private UIAtlas fengmoshi_atlas;

	[SerializeField]
	private UIAtlas yushi_atlas;

	[SerializeField]
	private UILabel main_name;

	[SerializeField]
	private Transform copy;

	[SerializeField]
	private UIGrid uig;

	[SerializeField]
	public UISlicedSprite light;

	[SerializeField]
	private Transform[] persent_list;

	/// <summary>
	/// Keyed by row index, not numId. A second Set_Present on the same instance throws
	/// ArgumentException because the keys repeat.
	/// </summary>
	private Dictionary<int, persent_item[]> persent_item_list = new Dictionary<int, persent_item[]>();

    void Start()
    {
        _System.netWorld.SendQuestionScenceInfo("ActivityOpen.getActivityOpenUpgradeLevelInfo", false);
    }

	public void Set_Present(ISFSObject result)
	{
        main_name.text = result.GetUtfString("activityName");
		ISFSArray sFSArray = result.GetSFSArray("rewardList");
		int rewardCount = sFSArray.Count;
		// A short list is only logged. persent_list needs at least as many rows as there are
		// rewards, or the row lookup goes out of range.
		if (rewardCount < 10)
		{
			UnityEngine.Debug.Log("奖励数量不足10个");
		}
		for (int i = 0; i < rewardCount; i++)
		{
			ISFSObject sFSObject = sFSArray.GetSFSObject(i);
			int rewardId = sFSObject.GetInt("numId");
			String giftName = sFSObject.GetUtfString("libaoName");
			Transform row = persent_list[i];
			Transform getButton = row.FindChild("btn_get");
			Upgrade_click upgrade_click = getButton.GetComponent<Upgrade_click>();
			int state = sFSObject.GetInt("state");
			// Only state 1 keeps the button clickable; any other state greys it. State 2 also
			// shows the claimed mark and relabels the button.
			if (state != 1)
			{
				getButton.GetComponent<BoxCollider>().enabled = false;
				getButton.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "btn_grey";
			}
			if (state == 2)
			{
				row.FindChild("get").GetComponent<UISprite>().enabled = true;
				getButton.FindChild("label").GetComponent<UILabel>().text = "已领";
			}
			upgrade_click.reward_id = rewardId;
			row.FindChild("day").GetComponent<UILabel>().text = "第" + rewardId + "重";
			row.FindChild("name").GetComponent<UILabel>().text = giftName;
			ISFSArray toolList = sFSObject.GetSFSArray("toolList");
			int toolCount = toolList.Count;
			persent_item[] array = new persent_item[toolCount];
			for (int j = 0; j < toolCount; j++)
			{
				ISFSObject tool = toolList.GetSFSObject(j);
				persent_item item = default(persent_item);
				item.toolIndexName = tool.GetUtfString("toolIndexName");
				item.toolName = tool.GetUtfString("toolName");
				item.toolCount = tool.GetInt("toolCount");
				array[j] = default(persent_item);
				array[j] = item;
			}
			persent_item_list.Add(i, array);
		}
		// An empty rewardList leaves no key 0, so the lookup in set_item throws.
		Set_item_choose(persent_list[0], 0);
	}

	public void Set_item_choose(Transform tran, int num)
	{
		UISlicedSprite component = tran.FindChild("bg_light").GetComponent<UISlicedSprite>();
		// Choosing the row that is already highlighted does nothing, so the tool list is not
		// rebuilt.
		if (light == component)
		{
			return;
		}
		if (light == null)
		{
			light = component;
			light.enabled = true;
		}
		else
		{
			light.enabled = false;
			light = component;
			light.enabled = true;
		}
		StartCoroutine(set_item(num));
	}

	/// <summary>
	/// Zero tools leave the copy template showing its previous content.
	/// </summary>
	private System.Collections.IEnumerator set_item(int num)
	{
		// clear_item runs at once, and yielding its bool waits one frame. Destroy takes effect at
		// the end of the frame, so the old clones are gone before new ones are added and counted.
		yield return (object)clear_item();
		persent_item[] presents = persent_item_list[num];
		int count = presents.Length;
		for (int i = 0; i < count; i++)
		{
			Transform _tran = copy;
			// Index 0 reuses the template itself; later tools are clones placed under the same
			// parent.
			if (i > 0)
			{
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(copy.gameObject);
				_tran = gameObject.transform;
				_tran.parent = copy.parent;
				_tran.localPosition = copy.localPosition;
				_tran.localScale = copy.localScale;
			}
			UISprite u_p = _tran.FindChild("icon").GetComponent<UISprite>();
			set_atlas(u_p, presents[i].toolIndexName);
			_tran.FindChild("name").GetComponent<UILabel>().text = presents[i].toolName + "x" + presents[i].toolCount;
		}
		set_item_pos();
	}

	/// <summary>
	/// The four currency keys use the money atlas with a sprite named after the key. Other keys are
	/// looked up in toolinfo: type 1 and type 4 switch atlas, and any other type keeps the current
	/// atlas but still changes the sprite name.
	/// </summary>
	private void set_atlas(UISprite u_p, string index)
	{
		switch (index)
		{
		case "gold":
		case "assets":
		case "jianghun":
		case "reputation":
			u_p.atlas = money_atlas;
			u_p.spriteName = index;
			break;
		default:
		{
			Tools tools = _System.dateBase.toolinfo[index];
			int num = tools.type;
			switch (num)
			{
			case 1:
				u_p.atlas = fengmoshi_atlas;
				break;
			case 4:
				u_p.atlas = yushi_atlas;
				break;
			}
			u_p.spriteName = tools.tu_name;
			break;
		}
		}
	}

	/// <summary>
	/// Destroys every child from the last down to index 1 and keeps child 0, which must be the copy
	/// template.
	/// </summary>
	private bool clear_item()
	{
		int childCount = copy.parent.GetChildCount();
		Transform parent = copy.parent;
		if (childCount > 1)
		{
			for (int num = childCount - 1; num < childCount && num > 0; num--)
			{
				UnityEngine.Object.Destroy(parent.GetChild(num).gameObject);
			}
		}
		return true;
	}

	private void set_item_pos()
	{
		// Shifts the grid left by 60 per extra child. Example: 3 children put it at x = -120.
		uig.transform.localPosition = new Vector3((float)((uig.transform.GetChildCount() - 1) * -60), -230f, 0f);
		uig.Reposition();
	}
}
