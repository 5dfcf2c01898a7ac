/*
 * Shows a master's details panel. On Start it copies the master record from the duplicate manager
 * into labels, creates one head item per hero under m_showList, selects the first hero and starts
 * a timer that ticks once a second. Selecting a hero moves the m_tranChoose marker under that
 * hero's item and renders its model with the battle camera on, so close_show must run before the
 * panel is removed. Battle checks rations and sends a check request; GotoBattle sends the attack
 * with giveupOwn set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DupMasterInfo : MonoBehaviour {

	public UILabel m_labelRoleName;
	public UILabel m_labelTime;
	public UILabel m_labelWins;
	public UILabel m_labelReward;

	public UISprite m_spriteAtk;

	public UILabel m_labelShowRoleName;
	public Transform m_showList;
	public UILabel m_labelLevel;
	public Transform m_tranChoose;

	/// <summary>
	/// Read once in Start; all later methods use this copy and its hero list.
	/// </summary>
	private Duplicate.MasterInfo m_info;

	private int m_lastTime;

	private int m_atkChangeValue;//战斗图片切换

	public string ITEM_PREP = "item_";

	private int m_curSelected = -1;

	/// <summary>
	/// Matches m_info.heros by index: entry i holds the item built for hero i.
	/// </summary>
	private List<Transform> m_tranHeroList = new List<Transform>();

	// Use this for initialization
	void Start () {

		m_info = UISystemManager.uiManager.duplicate.m_masterInfo;

		m_labelRoleName.text = m_info.roleName;
		m_lastTime = m_info.time;
		m_labelWins.text = "[000000]" + m_info.wins + "连胜";
		m_labelReward.text = "[000000]" + m_info.coinPerHour + "/小时";

		GameObject itemObj = Resources.Load("UI/Duplicate/MasterInfoItem") as GameObject; 

		for (int i = 0; i < m_info.heros.Count; ++i) {
			VisitManager.HeroInfo hero = m_info.heros[i];

			GameObject obj = GameObject.Instantiate(itemObj) as GameObject;
			Transform t = obj.transform;

            obj.name = ITEM_PREP + i;
			t.name = ITEM_PREP + i;
			t.parent = m_showList;
			t.localPosition = itemObj.transform.localPosition;
			t.localScale = itemObj.transform.localScale;

			// Hero id 0 is the master's own character: its head field is a number passed through
			// GetHeadName, while other heroes carry a sprite name directly.
			if (hero.id == 0) {
				t.FindChild("Head").FindChild("head").GetComponent<UISprite>().spriteName = _System.pubElemt.GetHeadName(System.Convert.ToInt32(hero.head));
			} else {
				t.FindChild("Head").FindChild("head").GetComponent<UISprite>().spriteName = hero.head;
			}

			m_tranHeroList.Add(t);
		}

		ChangeHeroShow(0);
		m_curSelected = 0;

		// repositionNow leaves the layout to the grid's next update.
		m_showList.GetComponent<UIGrid>().repositionNow = true;

		// Stops any earlier timer loop so that only one time_go keeps counting.
		StopAllCoroutines();
		StartCoroutine(time_go());
	}

	private IEnumerator AtkChange()
	{
		m_atkChangeValue = m_atkChangeValue % 2;
		string spriteName = "icon_challenge_" + m_atkChangeValue;
		m_spriteAtk.spriteName = spriteName;

		yield return new WaitForSeconds(1);
		m_atkChangeValue ++;
		StartCoroutine(AtkChange());
	}

	/// <summary>
	/// Shows m_lastTime as hh:mm:ss and adds one each second, so the time counts up; 3725 displays
	/// as 01:02:05.
	/// </summary>
	private IEnumerator time_go()
	{
		int hour = m_lastTime / 3600;
		int minute =( m_lastTime - hour * 3600) / 60;
		int second = m_lastTime - hour * 3600 - minute * 60;
		
		string formatTime = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
		m_labelTime.text = "[00CC00]" + formatTime;

		yield return new WaitForSeconds(1);
		m_lastTime++;
		StartCoroutine(time_go());
	}

	public void close_show()
	{
		_System.battle.showRole.DestroyShoeRoleMod();
		_System.Instance.SetBattleCamera(false);
	}

	private void ChangeHeroShow(int pos) {

		m_tranChoose.parent = m_tranHeroList[pos];
		m_tranChoose.localPosition = new Vector3(0, 0, -10);

		// Position and scale of the model in the battle camera view.
		Vector3 v3 = new Vector3(-202, -85.7F, 0);
		Vector3 v3Scale = new Vector3(0.9F, 0.9F, 0);

		VisitManager.HeroInfo info = m_info.heros[pos];
		if (info.id == 0) {
			m_labelShowRoleName.text = "主公";
		} else {
			m_labelShowRoleName.text = info.name;
		}
		m_labelLevel.text = "Lv " + info.level;

		if(info.id == 0){
			// wing starts at 1 while Wings_Type starts at 0, so wing 1 maps to enum value 0.
			_System.battle.showRole.SetHeroShow(m_info.sex, m_info.type, info.armor, info.weapon, v3, v3Scale, ((Wings_Type)(m_info.wing - 1)).ToString(), true);
		}else{
			_System.battle.showRole.SetRoleShow(info.id, info.weapon, v3, v3Scale);
		}

		_System.Instance.SetBattleCamera(true);
	}

	public void Close()
	{
		close_show();
		// Destroy takes effect at the end of the frame, so transform.parent is still valid for the
		// InnerCity call below.
		Object.Destroy(transform.gameObject);
		Resources.UnloadUnusedAssets();

		transform.parent.GetComponent<InnerCity>().SetMaster(m_info.roleName);
	}

	public void Battle()
	{
		// With zero or fewer rations a warning is shown and no request is sent.
		if (UISystemManager.uiManager.duplicate.curRation <= 0) {
			UISystemManager.uiManager.Load_Tx_Warming("军粮不足", 2);
			return ;
		}

		Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject ();
		sfsObject.PutInt ("mainId", Duplicate.ClickChengID);
		_System.netWorld.Sendqestion("Dungeons.checkHaveOwnCity", sfsObject, false);

	}

	public void GotoBattle()
	{
		close_show();
		UISystemManager.uiManager.jump_ui = "fuben";
        UIManager uiManager = UISystemManager.uiManager;
		uiManager.GetLoadUI (uiManager.transform, "Loading_atk", false);

		Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject ();
		sfsObject.PutInt ("mainId", Duplicate.ClickChengID);
		sfsObject.PutBool ("giveupOwn", true);

		_System.netWorld.Sendqestion("Dungeons.attackMaster", sfsObject, false);
	}

	public void ClickItem(string itemName) {
		// IndexOf allows text before the prefix; item_2 gives 2.
		int pos = System.Convert.ToInt32(itemName.Substring(itemName.IndexOf(ITEM_PREP) + ITEM_PREP.Length));
		if (pos != m_curSelected) {
			ChangeHeroShow(pos);
			m_curSelected = pos;
		}
	}

}
