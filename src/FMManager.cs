using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Sealing (封魔) screen of the workshop: the chosen equipment's seal level and bonus, what the next
/// level would give, and the silver, gold and seal stones it takes.
/// </summary>
public class FMManager : MonoBehaviour
{
	public int hero_id = -1;
	public int equip_id = -1;
	/// <summary>
	/// The seal level shown, 1 to 6; the seal effect is placed by it.
	/// </summary>
	public int now_level;

	[SerializeField] private UILabel equip_name;
	[SerializeField] private UILabel level;
	[SerializeField] private UILabel current;
	[SerializeField] private UILabel next;
	[SerializeField] private UILabel assets;
	[SerializeField] private UILabel gold;
	[SerializeField] private UILabel stone;

	/// <summary>
	/// With the hero list in place: the first hero's first equipment is chosen and its seal asked
	/// for.
	/// </summary>
	public void SetStart()
	{
		int heroId;
		CitemInfo item = UISystemManager.uiManager.sbfUI.FirstEquipment(out heroId);
		if (item != null)
		{
			hero_id = heroId;
			SetEquip(item);
		}
	}

	public void SetEquip(CitemInfo item)
	{
		equip_id = item.myToolId;
		equip_name.text = _System.pubElemt.GetQuali_Color(item.quality) + item.name;
		SFSObject p = new SFSObject();
		p.PutInt("myToolId", item.myToolId);
		_System.netWorld.Sendqestion("Blacksmith.getEquipmentFengmoStatus", p, false);
	}

	/// <summary>
	/// The seal button: the chosen equipment's seal is raised a level.
	/// </summary>
	public void Confirm()
	{
		Send("Blacksmith.confirmFengmo");
	}

	/// <summary>
	/// The bless button: the seal's bless is replaced.
	/// </summary>
	public void Bless()
	{
		Send("Blacksmith.replaceBless");
	}

	private void Send(string cmd)
	{
		SFSObject p = new SFSObject();
		p.PutInt("myToolId", equip_id);
		_System.netWorld.Sendqestion(cmd, p, false);
	}

	/// <summary>
	/// A Blacksmith.getEquipmentFengmoStatus answer.
	/// </summary>
	public void Set_info(ISFSObject result)
	{
		now_level = result.GetInt("currentLevel");
		level.text = now_level.ToString();
		current.text = "+" + result.GetInt("currentAdd") + " (" + result.GetInt("currentPerc") + "%)";
		next.text = "+" + result.GetInt("preFengmoValue");
		assets.text = result.GetInt("assestCost").ToString();
		gold.text = result.GetInt("costGold").ToString();
		stone.text = result.GetUtfString("stoneName") + "x" + result.GetInt("stoneCount");
	}

	/// <summary>
	/// A Blacksmith.confirmFengmo answer: whether the level went up, and the status after.
	/// </summary>
	public void Reset_info(ISFSObject result)
	{
		if (result.GetBool("upgrade"))
		{
			UISystemManager.uiManager.Load_Tx_Warming("封魔成功", 1);
		}
		else
		{
			UISystemManager.uiManager.Load_Tx_Warming("封魔失败", 2);
		}
		set_zhufu(result);
		if (result.GetBool("upgrade"))
		{
			UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_fm");
		}
	}

	/// <summary>
	/// A Blacksmith.replaceBless answer: the status after the bless was replaced.
	/// </summary>
	public void set_zhufu(ISFSObject result)
	{
		ISFSObject status = result.GetSFSObject("refreshData");
		if (status != null)
		{
			Set_info(status);
		}
	}
}
