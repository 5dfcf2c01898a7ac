/*
 * Builds and drives the battle information panel for a two-sided fight. SetBattlerRoleInfo has to
 * run first: it chooses the background music by battle type and instantiates the panel as a child.
 * Unity names that copy "Battleinfo(Clone)", and the round label, the close-button hiding and the
 * blue marker effects all find the panel by that name. The same call fills in names, speeds,
 * levels and both buff icon rows, and keeps the two roles and the first role's level for later
 * popups. Buff descriptions and the novice hint are spawned under the UI root and destroyed two
 * seconds later by a shared coroutine. BattleEnd loads the reward screen and switches battle input
 * off.
 */
using UnityEngine;
using static MyActionInfo;
using System;
using System.Collections;
using System.Collections.Generic;

public class BattlerUI : MonoBehaviour
{
    /// <summary>
    /// Copied from UIManager.new_man_in when that flag is set; in that case no battle music is
    /// started.
    /// </summary>
    bool new_man = false;
    /// <summary>
    /// Static, so other classes can read it; Awake sets it to true as soon as this panel exists.
    /// </summary>
    public static bool  inbattle = false;
	
	//等级
	int level;
	
	//角色
	private RoleBattlerUI role1;
	private RoleBattlerUI role2;
	
	static Dictionary<string, int> oz;
	
	/// <summary>
	/// Buff icons are named with this prefix plus their position, for example "buff_2".
	/// ShowBuffDescribtion strips the prefix to get back the index 2.
	/// </summary>
	public static string g_buffPreStr = "buff_";
	
	void Awake()
	{
        inbattle = true;
    }

    /// <summary>
    /// Chooses the track and volume from StartBattart.pvType. Types 2 and 6 get the normal battle
    /// track at 0.5, 1 and 5 the PvP track at 0.5, and 3, 4 and 7 the boss track at 0.4. Any other
    /// value, or the novice flag, leaves the music unchanged.
    /// </summary>
    void Music_Play()
    {
        if (UIManager.new_man_in)
        {
            new_man = UIManager.new_man_in;
        }
        else if (StartBattart.pvType == 2 || StartBattart.pvType == 6)
        {
            _System.music_manager.Play(music_name.battle, 0.5f);
        }
        else if (StartBattart.pvType == 1 || StartBattart.pvType == 5)
        {
            _System.music_manager.Play(music_name.battle_pvp, 0.5f);
        }
        else if (StartBattart.pvType == 3 || StartBattart.pvType == 4 || StartBattart.pvType == 7)
        {
            _System.music_manager.Play(music_name.battle_boss, 0.4f);
        }
    }

	public void set_round(int round)
	{
		// Works only after SetBattlerRoleInfo has created the panel. With round 3 the label reads
		// "第[fffd34]3[-]回合", with the number in the colour given by the tag.
		UILabel round_label = transform.FindChild("Battleinfo(Clone)").FindChild("round").GetComponent<UILabel>();
        round_label.text = "第[fffd34]" + round + "[-]回合";
	}
	
	public  void SetBattlerRoleInfo(MyActionInfo.RoleBattlerUI role1, MyActionInfo.RoleBattlerUI role2, string effectTips)
	{
		// Both roles are kept so that ShowBuffDescribtion can later map an icon index back to its
		// buff id and message.
		this.role1 = role1;
		this.role2 = role2;
		
		Music_Play();
		GameObject battleinfo = Resources.Load("UI/Public/Battleinfo") as GameObject;
		
		if (battleinfo == null)
		{
			Debug.LogError("init BaattleInfo is null");
			return;
		}
		GameObject new_battle = Instantiate(battleinfo) as GameObject;
		new_battle.transform.parent = transform;
		new_battle.transform.localPosition = new Vector3(0, 7, 0);
		new_battle.transform.localScale = Vector3.one;
		
		//name
		new_battle.transform.FindChild("Name01").GetComponent<UILabel>().text = "[f3bc47]" + role1.name;
		new_battle.transform.FindChild("Name02").GetComponent<UILabel>().text = "[f3bc47]" + role2.name;
		
		new_battle.transform.FindChild("speed1").GetComponent<UILabel>().text = "[e0dab0]" + role1.speed.ToString();
		new_battle.transform.FindChild("speed2").GetComponent<UILabel>().text = "[e0dab0]" + role2.speed.ToString();
		
		new_battle.transform.FindChild("Level01").GetComponent<UILabel>().text = "[e0dab0]Lv" + role1.level;
		// Only the left role's level is kept; SetNoviceType bases its hint number on it.
		level = role1.level;
		new_battle.transform.FindChild("Level02").GetComponent<UILabel>().text = "[e0dab0]Lv" + role2.level;
		
		Transform buffList1 = new_battle.transform.FindChild("Buffs_1");
		Transform buffList2 = new_battle.transform.FindChild("Buffs_2");
		
		SetBuffShow(buffList1, role1);
		float cellWidth = SetBuffShow(buffList2, role2);
		// Shifts the right-hand row left by the width of all but one icon, so it grows towards the
		// centre. With 3 buffs and a 40-wide cell it moves 80 left. With no buffs the value is
		// -40, so the row moves one cell to the right.
		buffList2.localPosition = new Vector3(buffList2.localPosition.x - cellWidth, buffList2.localPosition.y,buffList2.localPosition.z);
		
		battleinfo = null;
		
		set_strong_show();
}

		
	/// <summary>
	/// Adds one BuffShow icon per buff id to the grid and returns cellWidth times (count - 1). A
	/// null id list counts as empty and adds nothing.
	/// </summary>
	float SetBuffShow(Transform buffList, MyActionInfo.RoleBattlerUI role)
	{
		int[] _buffArray;
		if (role.buffIds == null)
		{
			_buffArray = new int[0];
		}
		else
		{
			_buffArray = role.buffIds;
		}
		string[] buffMsgs = role.buffMsgs;
		
		GameObject buffShow = Resources.Load("UI/Public/BuffShow") as GameObject;
		for (int i = 0; i < _buffArray.Length; i++)
		{
			GameObject buff = Instantiate(buffShow) as GameObject;
			
			ExternalBuffInfo eBuffInfo = _System.dateBase.externBuff[_buffArray[i]];
			// The name holds the position in the id array, not the buff id itself;
			// ShowBuffDescribtion relies on this when it parses the name.
			buff.name = g_buffPreStr + i;
			
			buff.GetComponent<UISprite>().spriteName = eBuffInfo.icon;
			
			buff.transform.parent = buffList;
			buff.transform.localPosition = Vector3.zero;
			buff.transform.localScale = buffShow.transform.localScale;
		}
		// Asks the NGUI grid to lay out the new children, since every icon was placed at the
		// origin.
		buffList.GetComponent<UIGrid>().repositionNow = true;
		
		float cellWidth = buffList.GetComponent<UIGrid>().cellWidth * (_buffArray.Length - 1);
		return cellWidth;
	}
	
	void InitNoviceType(bool isNoviceType)
	{
	}
	
	public void SetNoviceType()
	{ 
		// The popup is looked up by name, so a second call within its two-second life shows
		// nothing new.
		if (UISystemManager.uiManager.transform.FindChild("Explain"))
		{
			return;
		}
		
		GameObject explain = Resources.Load("UI/Public/Explain") as GameObject;
		if (explain == null) return;
		
		GameObject nexplain = Instantiate(explain) as GameObject;
		nexplain.transform.parent = UISystemManager.uiManager.transform;
		nexplain.transform.localPosition = explain.transform.localPosition;
		nexplain.transform.localScale = Vector3.one;
		// Drops the "(Clone)" suffix Unity adds, so the check above can find this popup by name.
		nexplain.name = explain.transform.name;
		string com_str = string.Empty;
		// Level 30 gives 75, and level 60 gives 55 - 10*2 = 35. Above 78 the label is set to an
		// empty string.
		if (level < 50)
		{
			com_str = (105 - level).ToString();
		}
		else if (level <= 78)
		{
			com_str = (55 - (level - 50) * 2).ToString();
		}
		
		nexplain.transform.FindChild("avle").GetComponent<UILabel>().text = com_str;
		StartCoroutine(SetDelete(nexplain));
	}
	
	
	public void ShowBuffDescribtion(Transform tran)
	{
		MyActionInfo.RoleBattlerUI role;
		// Expects tran to be an icon created by SetBuffShow. A parent named "Buffs_1" means the
		// left role; any other parent is treated as the right role.
		string parent_name = tran.parent.name;
		if (parent_name == "Buffs_1")
		{
			role = role1;
		}
		else
		{
			role = role2;
		}
		// Convert.ToInt32 throws if the text after the prefix is not a whole number.
		int index = Convert.ToInt32(tran.name.Substring(g_buffPreStr.Length));
		
		
		Transform last_describtion = UISystemManager.uiManager.transform.FindChild("buffDescribtion");
		
		if (last_describtion != null)
		{
			// An earlier popup is only deactivated here; its own SetDelete coroutine still
			// destroys it later.
			last_describtion.gameObject.SetActiveRecursively(false);	
		}

		GameObject describtion = Resources.Load("UI/Public/buffDescribtion") as GameObject;
		if (describtion == null) return;

		GameObject new_desb = Instantiate(describtion) as GameObject;
		new_desb.transform.parent = UISystemManager.uiManager.transform;
		// Uses the prefab name so the FindChild lookup above finds this popup on the next call.
		new_desb.name = describtion.transform.name;
		
		int actionId = role.buffIds[index];
		
		
		new_desb.transform.FindChild("title").GetComponent<UILabel>().text = _System.dateBase.externBuff[actionId].title;
		new_desb.transform.FindChild("explain").GetComponent<UILabel>().text = role.buffMsgs[index];
		
		string text = new_desb.transform.FindChild("explain").GetComponent<UILabel>().processedText;
		string[] lineCount = text.Split(new char[] { '\n' });
		int lineSpace = 25;
		int endLine = 50;
		// The height is 25 per wrapped line plus 50, so a three-line text gives 125.
		int scepY = lineSpace * lineCount.Length + endLine;
		
		Transform bg = new_desb.transform.FindChild("bg");
		// Grows the background to the new height and moves it down by half the change. For
		// example, 75 to 125 moves it 25 down, which keeps the top edge in place when the sprite
		// scales about its centre.
		float newY = (scepY - bg.localScale.y) / 2;
		bg.localScale = new Vector3(bg.localScale.x, scepY, bg.localScale.z);
		bg.localPosition = new Vector3(bg.localPosition.x, bg.localPosition.y - newY, bg.localPosition.z);
		if (parent_name == "Buffs_1")
		{
			// The left side's popup is placed 80 units to the right of the icon; the right side's
			// popup is placed left of the icon by the icon's width plus 20.
			new_desb.transform.localPosition = new Vector3(30 + tran.parent.localPosition.x + tran.localPosition.x + 50, describtion.transform.localPosition.y, describtion.transform.localPosition.z);
		}
		else
		{
			new_desb.transform.localPosition = new Vector3(tran.parent.localPosition.x + tran.localPosition.x - tran.localScale.x - 20, describtion.transform.localPosition.y, describtion.transform.localPosition.z);
		}
		new_desb.transform.localScale = Vector3.one;
		
		StartCoroutine(SetDelete(new_desb));
	}
	
	/// <summary>
	/// Destroys the given popup two seconds after it was shown; the novice hint and buff
	/// descriptions both use it.
	/// </summary>
	IEnumerator SetDelete(GameObject _t)
	{
		yield return new WaitForSeconds(2);
		Destroy(_t);
	}
	

    /// <summary>
    /// 战斗结束后，领取宝箱奖励
    /// </summary>
    public void BattleEnd()
    {
        // StartCoroutine runs BattleEndAction up to its first yield right away, so input is
        // switched off while the reward UI is still loading.
        StartCoroutine(BattleEndAction());
       

        Transform battleAction = _System.battle.transform.GetComponent<BattleInputManager>().transform;
        battleAction.GetComponent<BattleInputManager>().SetInit(false);
    }

    /// <summary>
    /// 加载战斗奖励界面
    /// </summary>
    /// <returns></returns>
    public IEnumerator BattleEndAction()
    {
        yield return UISystemManager.uiManager.GetLoadUI("BattleReward", UISystemManager.uiManager.transform, "BattleReward", false);
        
        // Waits for the reward details only when the battle holds a reward object; otherwise the
        // screen is loaded but left unfilled.
        if (_System.battle.battleReward != null)
        {
            yield return StartCoroutine(UISystemManager.uiManager.battleReward.SetBattleRewardInfo());
        }
    }

    void Start()
    {
		if (WeakGuide.isWeakGuide)
		{
            weakguid();
		}
	}


    void set_strong_show()
    {
       
        if (StrongGuidanceManager.isStrongGuide)
        {
            transform.FindChild("Battleinfo(Clone)").FindChild("Close").gameObject.SetActiveRecursively(false);
        }
    }

    void weakguid()
    {
        Debug.Log("in");
        // Expects a WeakGuide child under the UI root, as it reads that child's arrow without a
        // null check.
        Transform parent = UISystemManager.uiManager.transform.FindChild("WeakGuide");
        GameObject arrow = parent.GetComponent<WeakGuide>().arrow;
        if (arrow.active)
        {
            arrow.SetActiveRecursively(false);
        }
        Transform weakG_fbClear = parent.FindChild("WeakG_fbClear");
        if (weakG_fbClear != null)
        {
            Destroy(weakG_fbClear.gameObject);
        }
        parent = parent.FindChild("saodangGuidee");
        if (parent != null)
        {
            Destroy(parent.gameObject);
            string custTag = _System.gamedate.GetMainDate().userRoleName;
            // The key is prefixed with the character's role name, so only this character's
            // sweep-guide flag is cleared.
            PlayerPrefs.DeleteKey(custTag + "saodangGuidee");
        }
    }
    /// <summary>
    /// This and the next two methods undo what open_c_effect turns on for one marker: they hide its
    /// sprite and reset and stop its scale tween.
    /// </summary>
    void over_c_effect1()
    {
        Transform btn = transform.FindChild("Battleinfo(Clone)").FindChild("c_blue1");
        btn.GetComponent<UISprite>().enabled = false;
        btn.GetComponent<TweenScale>().Reset();
        btn.GetComponent<TweenScale>().enabled = false;
    }
    void over_c_effect2()
    {
        Transform btn = transform.FindChild("Battleinfo(Clone)").FindChild("c_blue2");
        btn.GetComponent<UISprite>().enabled = false;
        btn.GetComponent<TweenScale>().Reset();
        btn.GetComponent<TweenScale>().enabled = false;
    }
    void over_c_effect3()
    {
        Transform btn = transform.FindChild("Battleinfo(Clone)").FindChild("c_blue3");
        btn.GetComponent<UISprite>().enabled = false;
        btn.GetComponent<TweenScale>().Reset();
        btn.GetComponent<TweenScale>().enabled = false;
    }
    /// <summary>
    /// The number modulo 3 picks the marker and its height. "0", "3" and "6" give c_blue1 at y 100,
    /// "1", "4" and "7" give c_blue2 at -67.48, and "2", "5" and "8" give c_blue3 at -236.8. Any
    /// other string puts c_blue1 at y 0.
    /// </summary>
    public void open_c_effect(string num)
    {
        float kj = 0;
        string Tg_name = "c_blue1";
        switch (num)
        {
    	    case "0":
    	    case "3":
    	    case "6":
                kj = 100f;
        	    Tg_name = "c_blue1";
        	
    	    break;
    	    case "1":
    	    case "4":
    	    case "7":
                kj = -67.48f;
        	    Tg_name = "c_blue2";
        	
    	    break;
    	    case "2":
    	    case "5":
    	    case "8":
                kj = -236.8f;
        	    Tg_name = "c_blue3";
        	
    	    break;
        }
        Transform btn = transform.FindChild("Battleinfo(Clone)").FindChild(Tg_name);
        btn.localPosition = new Vector3(0, kj, 0);
        // The marker always moves, but the tween is only enabled if the sprite was hidden, so
        // calling again while it shows does not restart it.
        if (!btn.GetComponent<UISprite>().enabled)
        {
            btn.GetComponent<UISprite>().enabled = true;
            btn.GetComponent<TweenScale>().enabled = true;
            btn.GetComponent<TweenScale>().eventReceiver = transform.gameObject;
        }
    }
}
