/*
 * Fills in the end-of-battle result panel from the shared battle reward: the win or lose
 * background, three star sprites, a reward text line, a row of item icons and special notes. On a
 * loss with StartBattart.pvType 2 or 6 it also adds a row of shortcut buttons. The public
 * SetBattleRewardInfo coroutine is the entry point. It first collects icon atlases for the
 * reward's item types into ItemIcon, then the private overload fills the panel, and InitItem
 * spawns one item per reward that looks its sprite up in those atlases. Close tears the panel down
 * and returns to the main UI.
 */
using UnityEngine;
using System.Collections;
public class BattleRewardManager : MonoBehaviour {
	/// <summary>
	/// Cached in Start; GetChild, and so every panel lookup by name, needs Start to have run first.
	/// </summary>
	private Transform onself;
	//表示失敗原因的表盤
	[SerializeField] Transform lose ;
	
	//win或者lose的背景
	[SerializeField] string rewaed;
	//特殊说明的label
	[SerializeField] UILabel rewardTips ; 
	//描述
	[SerializeField]string Des;
	//战斗获取物品奖励背景
	[SerializeField] string ItemRewardBG;
	//评价
	[SerializeField] UISprite[] m_spriteScores;
	/// <summary>
	/// Moved up to take the place of the stars when the score is outside 0..3.
	/// </summary>
	[SerializeField] Transform m_tranDes;
	[SerializeField] UILabel specialDesc;
	//item  的父物体
	[SerializeField] Transform item;
	GameObject yuanbao;
	
	//item iconl图片
	public GameObject[] ItemIcon = new GameObject[0];
	/// <summary>
	/// ShowLoseTips uses m_tipsUnder30 below player level 30 and m_tipsOver30 from level 30 on;
	/// only entries that JumpManager reports open become buttons.
	/// </summary>
	jump_type[] m_tipsUnder30 = new jump_type[]{jump_type.GD_BZ, jump_type.SBF_QH, jump_type.DJT_PY, jump_type.DJT_LH};
	jump_type[] m_tipsOver30 = new jump_type[]{jump_type.SBF_FM, jump_type.YST_XQ, jump_type.DJT_PY, jump_type.DJT_LH};
	void Start () {
		onself = this.transform;
	}

	/// <summary>
	/// Resolves the child names held in the string fields (rewaed, Des, ItemRewardBG) against this
	/// panel's transform.
	/// </summary>
	Transform GetChild(string _childName)
	{
		return onself.FindChild(_childName);
	}

	/// <summary>
	/// SetItemIcon runs to completion before the yield; yielding its bool result only postpones the
	/// panel fill by one frame.
	/// </summary>
	public IEnumerator SetBattleRewardInfo()
	{
		//获取物品icons
		//资源管理，只加载本次里可能拥有的icon
		yield return SetItemIcon(_System.battle.battleReward.GetCReward().goodsindex);
		if(_System.battle.battleReward != null)
		{
			SetBattleRewardInfo(_System.battle.battleReward.GetCReward(),_System.battle.battleReward.GetResult());
		}
	}


	/// <summary>
	/// Appends one atlas prefab to ItemIcon per run of equal tool types, growing the array by
	/// copying; a type equal to the previous item's is skipped, so types A, A, B, A add three
	/// entries. ItemIcon keeps earlier entries, so each call adds to it, and null or empty input
	/// returns true with nothing added.
	/// </summary>
	bool SetItemIcon(string[] goodsindex)
	{
		if(goodsindex!=null && goodsindex.Length>0)
		{
			int isType = -1;
			for(int i=0;i<goodsindex.Length;i++)
			{
	
				Tools tools = _System.dateBase.toolinfo[goodsindex[i]];
			
				if(tools.type == isType)continue;

				if(tools == null)
				{
					return false;
				}
				isType = tools.type;
			    int count = ItemIcon.Length+1;
				GameObject[] new_ = new GameObject[count];
				for(int j=0;j<count-1;j++)
				{
					new_[j] = ItemIcon[j];
				}
				// SetAtlas gives null for a type outside 1..5, and that null is still appended.
				new_[count-1] = SetAtlas(isType);
				ItemIcon = new_;

			}
		}
		return true;
	}


	/// <summary>
	/// Maps tool type 1..5 to an icon atlas prefab under Resources/ItemIcon; any other value
	/// returns null.
	/// </summary>
	GameObject SetAtlas(int index)
	{
		switch(index)
		{
		case 1:
			return Resources.Load("ItemIcon/item") as GameObject ;
		case 2:
				return Resources.Load("ItemIcon/equipment") as GameObject;
		case 3:
				return Resources.Load("ItemIcon/cailiao") as GameObject;
		case 4:
					return Resources.Load("ItemIcon/baoshi") as GameObject;
		case 5: 
					return Resources.Load("ItemIcon/yuanbao") as GameObject;
		default:break;
		}
		return null;
	}

	/// <summary>
	/// Steps run in a fixed order: background, stars, reward text, items, notes, then lose tips
	/// last, because ShowLoseTips overwrites the text that SetRewardInfo wrote earlier.
	/// </summary>
	private void SetBattleRewardInfo ( BattleReward.CReward _reward , int _result)
	{
		//设置背景
		SetRewardBG (_result);

		//设置经验和银两
		if(_reward.score>= 0 && _reward.score <= 3)
		{
			// i carries over between the two loops: the first score stars get icon_star0 and the
			// rest icon_star1, so score 2 gives star0, star0, star1.
			int i = 0;
			for(; i < _reward.score;i++)
			{
				m_spriteScores[i].enabled = true;
				m_spriteScores[i].spriteName ="icon_star0";
			}
			for(; i < 3; i++)
			{
				m_spriteScores[i].enabled = true;
				m_spriteScores[i].spriteName ="icon_star1";
			}
		}
		else
		{
			m_tranDes.localPosition = new Vector3(0.0f, 14.8f, -1.0f);
		}
		// Each nonzero value of exp, asset, reputation and jianghun adds a labelled "+value "
		// segment in that order; exp 120 and asset 50 give two segments, each ending in a space,
		// and all zero leaves the label empty.
		string _des = string.Empty;
		if(_reward.exp !=0)
		{
			string _exp = "经验+" + _reward.exp.ToString() + " ";
			_des += _exp;
		}
		if(_reward.asset != 0)
		{
			string _asset  = "银两+" + _reward.asset.ToString() + " ";
			_des += _asset;
		}
		if(_reward.reputation != 0)
		{
			string _repu = "声望+" + _reward.reputation.ToString() + " ";
			_des += _repu;
		}
		if(_reward.jianghun != 0)
		{
			string _jiangHun = "将魂+" + _reward.jianghun.ToString() + " ";
			_des += _jiangHun;
		}
		SetRewardInfo (_des);

		//物品的显示
		if(_reward.goodsindex != null &&_reward.goodsindex.Length >0)
		{
			// Items are spawned by a coroutine, so they appear after this method has returned.
			SetRewardItem(_reward.goodsindex,_reward.goodscount);
		}

		//特殊描述
		if(_reward.specialDesc != string.Empty)
		{
			// An empty string keeps the label's existing text; rewardTips is enabled only when it
			// has text.
			specialDesc.text = _reward.specialDesc;
		}
		if(_reward.rewardTips != string.Empty)
		{
			rewardTips.enabled = true;
			rewardTips.text = _reward.rewardTips;
		}
		// Any result other than 1 counts as a loss, matching the background choice in SetRewardBG.
		if(_result != 1)
		{
			ShowLoseTips();
		}
	}

	/// <summary>
	/// A type with no case gets an empty sprite name.
	/// </summary>
	string GetBuildingSpriteName(jump_type type)
	{
		switch(type)
		{
		case jump_type.GD_BZ:
			return "icon_bz";
		case jump_type.SBF_QH:
			return "icon_zb";
		case jump_type.DJT_PY:
			return "icon_py";
		case jump_type.DJT_LH:
			return "icon_lh";
		case jump_type.SBF_FM:
			return "icon_fm";
		case jump_type.YST_XQ:
			return "icon_xq";
		}
		return string.Empty;
	}
	/// <summary>
	/// Spawns one BuildingItem under lose for each open type, named after the type, with its sprite
	/// and jump target set; closed types leave no gap.
	/// </summary>
	void SetBuildingShowList(jump_type[] builds)
	{
		int count = 0;
		for(int i=0; i<builds.Length; i++)
		{
			if(JumpManager.CheckIfOpen(builds[i]))
			{
				//生成对象
				Transform clone = UIManager.CreateAssestUnique("UI/BattleReward/BuildingItem", builds[i].ToString(), lose);
				clone.GetComponent<UISprite>().spriteName = GetBuildingSpriteName(builds[i]);
				clone.GetComponent<JumpClick>().jumtype = builds[i];
				count++;	// number of real valid item
			}
		}
		if(count > 0)
		{
			lose.GetComponent<UIGrid>().Reposition();	// align of between two elements 
			Vector3 gridPos = lose.transform.localPosition;	// refresh the base position of grid
			// Moves the grid left by half its span to centre it: cellWidth 100 with 3 buttons
			// gives x = -100.
			gridPos.x = - lose.GetComponent<UIGrid>().cellWidth / 2 *(count - 1);
			lose.transform.localPosition = gridPos;
		}
	}
	//提示失败,这里没有做页面关闭
	void ShowLoseTips()
	{
		// Only pvType 2 and 6 get shortcut buttons and the replacement text; other losses keep the
		// reward text.
		if(StartBattart.pvType != 2 && StartBattart.pvType != 6) return;

		int lv = _System.gamedate.GetMainDate().level;

		// display different building list by player level
		if(lv < 30)
			SetBuildingShowList(m_tipsUnder30);
		else
			SetBuildingShowList(m_tipsOver30);

		// display different text info 
		if(StartBattart.pvType == 6)
		{
			SetRewardInfo("闯关失败！您可以通过以下途径提升实力");
		}
		else
		{
			SetRewardInfo("您可以通过以下途径提升实力");
		}
	}

	/// <summary>
	/// Fills the fixed icon1 and icon2 children of lose instead of spawning buttons, then enables
	/// lose through the UI manager.
	/// </summary>
	void set_lose()
	{
		//表示玩家PK了 才显示
		if(StartBattart.pvType != 2 && StartBattart.pvType != 6)return;
		Debug.Log(StartBattart.pvType);
		
		UISprite _icon1 = lose.FindChild("icon1").GetComponent<UISprite>();
		UISprite _icon2 = lose.FindChild("icon2").GetComponent<UISprite>();

		int lv = _System.gamedate.GetMainDate().level;

		//根据等级 显示 东西
		if(lv < 30)
		{
			_icon1.spriteName = "icon_bz";
			_icon2.spriteName = "icon_zb";

			_icon1.transform.GetComponent<JumpClick>().jumtype = jump_type.GD_BZ;
			_icon2.transform.GetComponent<JumpClick>().jumtype = jump_type.GD_WJ;
		}
		else 
		{
			_icon1.spriteName = "icon_fm";
			_icon2.spriteName = "icon_xq";

			_icon1.transform.GetComponent<JumpClick>().jumtype = jump_type.SBF_FM;
			_icon2.transform.GetComponent<JumpClick>().jumtype = jump_type.YST_XQ;
		}

		UISystemManager.uiManager.set_enable (lose, true, false);
	}

	
	//设置奖励背景
	private void SetRewardBG (int _result)
	{
		// This local hides the field; a missing child only logs an error and leaves the background
		// as it was.
		Transform onself = GetChild (rewaed);
		if (onself == null)
		{
			Debug.LogError ("rewaed is null");
			return;
		}
		UISprite _sprite = onself.GetComponent<UISprite> ();
		if (_result == 1)
		{
			_sprite.spriteName = "Win";
		}
		else
		{
			_sprite.spriteName = "Lose";
		}
	}

	//战斗 奖励置空
	public void SetCRewardNull ()
	{
		// Clears the reward that SetBattleRewardInfo reads from the shared BattleReward.
		BattleReward reward = _System.battle.battleReward;
		reward.SetCRewardNull ();
	}
	//设置经历和银两
	private void SetRewardInfo (string _des)
	{
		// Reward text and lose text go to the same label, so the last call wins.
		Transform onself = GetChild (Des);
		if (onself == null)
		{
			Debug.LogError ("des is null");
			return;
		}
		UILabel _label = onself.GetComponent<UILabel> ();
		_label.text = _des;
	}

	//设置奖励物品
	private void SetRewardItem (string[] _goodsindex, int[] _goodscount)
	{
		Transform _onself = GetChild (ItemRewardBG);
		if (_onself == null)
		{
			Debug.LogError ("ItemRewardBG is null");
			return;
		}

		// The backdrop is enabled only when there are items; the list child is the parent of every
		// spawned item.
		Transform _bg = _onself.FindChild ("bg");
		_bg.GetComponent<UISlicedSprite> ().enabled = true;
		Transform _parent = _onself.FindChild ("list");//这个对象不变化
		StartCoroutine (InitItem (_parent, _goodsindex, _goodscount));
	}

	private IEnumerator InitItem (Transform _parent, string[] _goodsindex, int[] _goodscount)
	{
		if (item == null)
		{
			Debug.LogError ("item is null");
			yield break;
		}
		// Every item sits at y -70; only x varies with its index.
		Vector3 pos = new Vector3 (0, -70, 0);
		int count = _goodscount.Length;
		// Even counts place items at ±50, ±150, ...; odd counts put the first at 0 and the rest at
		// ±100, ±200, ...; even indices go right and odd ones left.
		bool numbers = count % 2 == 1 ? false : true;
		int min = 0;
		// min tightens the spacing for 6 and 7 items: with 6 the x values run 45, -45, 140, -140,
		// 235, -235; with 7 they run 0, -82, 82, -164, 164, -246, 246.
		if(count == 6)
		{
			min = 5;
		}
		else if(count == 7)
		{
			min = 9;
		}
		for (int i = 0; i < count; i++)
		{
			//计算item的 坐标
			int _turn = i;
			int chu = _turn / 2;
			//判断是否是奇数
			if (numbers)
			{
				int tmp = min;
				if(_turn%2==1)
				{
					_turn = -_turn;
					chu = -chu;
					tmp = -min;
				}
				pos.x = (_turn - chu) * 100 + 50-tmp*(i/2+1);

			}
			else
			{
				int tmp = min;
				if(_turn%2==1)
				{

					chu = -chu;
					_turn = -_turn;
					tmp = -min;
				}
				if(i != 0)
				{
					pos.x = (_turn - chu) * 100-tmp*2*((i-1)/2+1);
				}
				else
				{
					pos.x = (_turn - chu) * 100;
				}

			}

			Tools tools = _System.dateBase.toolinfo[_goodsindex[i]];
			int index = tools.type;
			
			if (tools == null)
			{
				Debug.LogError ("tools  no find" + _goodsindex[i]);
				yield break;
			}
			// Each item is a clone of the item template, parented under list.
			GameObject o = Instantiate (item.gameObject) as GameObject;
			o.transform.parent = _parent;
			o.transform.localScale = Vector3.one;
			o.transform.localPosition = pos;
			
			//设置图片
			Transform _item = o.transform.FindChild ("item");
			UISprite u =_item.GetComponent<UISprite> ();
			 Set_tu(u,tools.tu_name);
			Transform lable = o.transform.FindChild("Label");
			// The NGUI [-] tag ends the colour opened by the quality prefix, so only the name is
			// coloured and "x" plus the count follow in the default colour.
			lable.GetComponent<UILabel>().text = _System.pubElemt.GetQuali_Color(tools.quality) + tools.name + "[-]x" + _goodscount[i];
		}
	}
	//只是这么加载	tools.tu_name; 判断图片文件再那个atlas里面
	void Set_tu(UISprite u ,string t_name)
	{
		// Checks every loaded atlas; when several hold the sprite, the last one in ItemIcon wins,
		// and when none does the sprite keeps its template atlas.
		for(int i=0;i<ItemIcon.Length;i++)
		{
			if(ItemIcon[i].GetComponent<UIAtlas>().GetSprite(t_name)!=null)
			{
				u.atlas =ItemIcon[i].GetComponent<UIAtlas>();
				u.spriteName =t_name;
			}
		}
	}
	/// <summary>
	/// The level-up flag is cleared right after its popup loads, so the popup shows once; the panel
	/// is destroyed before the jump back to the main UI.
	/// </summary>
	public void Close ()//返回主界面
	{
		if(_System.gamedate.level_up)
		{
			UISystemManager.uiManager.load_level_up();
			_System.gamedate.level_up = false;
		}
		UISystemManager.uiManager.re_warm();
						
		Object.Destroy (this.transform.gameObject);
		UISystemManager.uiManager.jump_to_ui(jump_type.MAIN, jump_from.Battle);
	}
	
}
