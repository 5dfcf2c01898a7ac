using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The visit panel ("Visit_UI") shown in a friend's city: the friend's name and level, a row of
/// their heroes ("item_" + index, as VisitClick reads them) with a 3D preview of the one chosen,
/// the friend's option box, the hero comparison and the one-key pick-up of their tree's items.
/// </summary>
public class VisitManager : MonoBehaviour
{
	/// <summary>
	/// A visited player's hero; id 0 is the lord, whose head is a head number.
	/// </summary>
	public class HeroInfo
	{
		public int id;
		public string name = string.Empty;
		public string head = string.Empty;
		public int quality;
		public int level;
		public string weapon = string.Empty;
		public string armor = string.Empty;
	}

	public UILabel m_labelRoleName;
	public UILabel m_labelLevel;
	public UILabel m_labelShowRoleName;
	public UILabel m_labelShowLevel;
	public Transform m_showList;
	public Transform m_tranChoose;
	public Transform onekey_get;

	private int m_userId;
	private int m_roleId;
	private string m_roleName = string.Empty;
	private int m_level;
	private int m_sex;
	private int m_type;
	private int m_wing;
	private List<HeroInfo> m_heros = new List<HeroInfo>();

	public int getUserId()
	{
		return m_userId;
	}

	public int getRoleId()
	{
		return m_roleId;
	}

	/// <summary>
	/// Friend.visitFriend: the friend (userId, userRoleId, roleName, level, sex, type, wing) and
	/// their heroes (heroList, as the dungeon's city master sends them).
	/// </summary>
	public void SetDataFromSfs(ISFSObject result)
	{
		m_userId = result.GetInt("userId");
		m_roleId = result.GetInt("userRoleId");
		m_roleName = result.GetUtfString("roleName");
		m_level = result.GetInt("level");
		m_sex = result.GetInt("sex");
		m_type = result.GetInt("type");
		m_wing = result.GetInt("wing");
		// The city shown is this friend's until the player goes back.
		ScenceManager.accessfrienduserID = m_userId;
		ScenceManager.accessfriendroleID = m_roleId;

		m_heros.Clear();
		ISFSArray heroList = result.GetSFSArray("heroList");
		for (int i = 0; i < heroList.Count; i++)
		{
			ISFSObject item = heroList.GetSFSObject(i);
			HeroInfo hero = new HeroInfo();
			hero.id = item.GetInt("heroId");
			hero.name = hero.id == 0 ? m_roleName : item.GetUtfString("name");
			hero.head = item.GetUtfString("head");
			hero.quality = item.GetInt("quality");
			hero.level = item.GetInt("level");
			ISFSObject equips = item.GetSFSObject("equipments");
			if (equips.ContainsKey("1"))
			{
				hero.weapon = equips.GetSFSObject("1").GetUtfString("toolIndexName");
			}
			if (equips.ContainsKey("2"))
			{
				hero.armor = equips.GetSFSObject("2").GetUtfString("toolIndexName");
			}
			m_heros.Add(hero);
		}
	}

	/// <summary>
	/// Fills the panel from the data set; the first hero is chosen.
	/// </summary>
	public void UpdateData()
	{
		m_labelRoleName.text = m_roleName;
		m_labelLevel.text = "Lv" + m_level;
		// The first row is the model of the others (a VisitClick on each).
		m_tranChoose.parent = transform;
		Transform model = m_showList.GetChild(0);
		for (int i = m_showList.childCount - 1; i > 0; i--)
		{
			Destroy(m_showList.GetChild(i).gameObject);
			m_showList.GetChild(i).parent = null;
		}
		model.gameObject.SetActiveRecursively(m_heros.Count > 0);
		for (int i = 0; i < m_heros.Count; i++)
		{
			HeroInfo hero = m_heros[i];
			Transform t = model;
			if (i > 0)
			{
				t = (Instantiate(model.gameObject) as GameObject).transform;
				t.parent = m_showList;
				t.localScale = model.localScale;
			}
			t.name = "item_" + i;
			t.FindChild("Head").FindChild("head").GetComponent<UISprite>().spriteName =
				hero.id == 0 ? _System.pubElemt.GetHeadName(System.Convert.ToInt32(hero.head)) : hero.head;
		}
		m_showList.GetComponent<UIGrid>().Reposition();
		if (m_heros.Count > 0)
		{
			ClickItem(0);
		}
	}

	/// <summary>
	/// Shows the chosen hero in 3D with its name and level.
	/// </summary>
	public void ClickItem(int pos)
	{
		if (pos >= m_heros.Count)
		{
			return;
		}
		m_tranChoose.parent = m_showList.GetChild(pos);
		m_tranChoose.localPosition = new Vector3(0, 0, -10);
		HeroInfo info = m_heros[pos];
		m_labelShowRoleName.text = info.id == 0 ? "主公" : info.name;
		m_labelShowLevel.text = "Lv " + info.level;
		Vector3 v3 = new Vector3(-202, -85.7F, 0);
		Vector3 v3Scale = new Vector3(0.9F, 0.9F, 0);
		if (info.id == 0)
		{
			_System.battle.showRole.SetHeroShow(m_sex, m_type, info.armor, info.weapon, v3, v3Scale, ((Wings_Type)(m_wing - 1)).ToString(), true);
		}
		else
		{
			_System.battle.showRole.SetRoleShow(info.id, info.weapon, v3, v3Scale);
		}
		_System.Instance.SetBattleCamera(true);
	}

	/// <summary>
	/// The friend's option box: chat, add or delete; no visit, the player is already here.
	/// </summary>
	public void ClickFriendBtn()
	{
		UISystemManager.uiManager.OptionBox(transform, m_roleName, m_userId, m_roleId, false);
	}

	public void SendCompareRequest()
	{
		SFSObject obj = new SFSObject();
		obj.PutInt("friendUserId", m_userId);
		obj.PutInt("friendRoleId", m_roleId);
		_System.netWorld.Sendqestion("Friend.compareHero", obj, true);
	}

	public void set_onekey_get(bool type)
	{
		UISystemManager.uiManager.set_enable(onekey_get, type, true);
	}
}
