using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The drops of a dead world boss, on the boss model. WorldBossManager hands over the list
/// (WorldBoss.getWorldBossDeadRewardInfo); once the boss has died they are laid on the ground
/// around it, each a "bossItem" that a tap picks up (ScenceGanager sends its id as the index).
/// </summary>
public class BossDropItem : MonoBehaviour
{
	public class CDropItem
	{
		public int id;
		public string toolIndexName;
		public DropItemType type;
	}
	
	public List<CDropItem> ItemList = new List<CDropItem>();
	
	/// <summary>
	/// Drops the items one by one under parent, a fifth of a second apart, in rows of five in front
	/// of the boss.
	/// </summary>
	public IEnumerator BossInstanceDropItem(Transform parent)
	{
		GameObject o = Resources.Load("BossMod/bossItem") as GameObject;
		for(int i = 0; i < ItemList.Count; ++i)
		{
			CDropItem it = ItemList[i];
			GameObject drop = Instantiate(o) as GameObject;
			drop.name = "bossItem";
			drop.transform.parent = parent;
			drop.transform.position = transform.position + new Vector3((i % 5 - 2) * 1.5f, 0, -1.5f - i / 5 * 1.5f);
			DropDownItemAttribute attribute = drop.GetComponent<DropDownItemAttribute>();
			attribute.item.indexName = it.toolIndexName;
			attribute.item.count = it.id;
			yield return new WaitForSeconds(0.2f);
		}
	}
}
