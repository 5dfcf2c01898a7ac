/*
 * Drives the status visuals around one battle role: a looping morale ring, a stack of buff icons,
 * and two effect slots, one for effects aimed at others and one for effects on the role itself.
 * Buff icons are clones of Child_Buff named by buff id. HaveBuff holds their ids in slot order,
 * buffPosCount gives the next row, and a deletion restacks the rest 40 units apart. Effect clips
 * load through UpdateSystem from Buff/ plus the skill name. Effects on others close after 2
 * seconds and unload; self effects loop until CloseitselfEffect.
 */
using UnityEngine;
using System.Collections;

public class Buff : MonoBehaviour {

	private Transform childMorale;

	//这个动画就是 是个黑圈圈 暂时
	public EasyMotion2D.SpriteAnimation Child_ArticleMorale;
	public EasyMotion2D.SpriteAnimation Child_Buff;
	public EasyMotion2D.SpriteAnimation Child_otherBattleEffect;//对别人的特效 死 伤害之类的 和这个选的是谁无关
	public EasyMotion2D.SpriteAnimation Child_itselfBatttleEffect;//自己的特效 加血 加红之类的 和这个选的是谁无关


	/// <summary>
	/// AddBuffType increments it and DeleteBuffType decrements it.
	/// </summary>
	private int buffPosCount = 0;
	/// <summary>
	/// A zero slot counts as free, so an id of 0 is never tracked.
	/// </summary>
	private int[] HaveBuff = new int[5]; //最多5个
	void Start () {
		// Puts the morale ring one depth below the sibling Role renderer so it draws behind the
		// role; the parent must have a Role child.
		int depth = this.transform.parent.FindChild ("Role").GetComponent<EasyMotion2D.SpriteRenderer> ().depth - 1;
		Child_ArticleMorale.GetComponent<EasyMotion2D.SpriteRenderer> ().depth = depth;
	}

	//////////////////////////////////////////
	//士气动画
	public void CloseArticleMorale ()
	{

		if (Child_ArticleMorale == null)
		{
			Debug.LogError ("Child_ArticleMorale is null");
			return;
		}
		// Returns early when already closed, so Stop is not called on an idle animation.
		if (!Child_ArticleMorale.enabled)
		{
			return;
		}
		Child_ArticleMorale.Stop ("Morale");
		Child_ArticleMorale.enabled = false;
		Child_ArticleMorale.GetComponent<EasyMotion2D.SpriteRenderer> ().enabled = false;
	}

	public void OpenArticleMorale ()
	{
		if (Child_ArticleMorale == null)
		{
			Debug.LogError ("Child_ArticleMorale is null");
			return;
		}
		
		Child_ArticleMorale.enabled = true;
		Child_ArticleMorale.GetComponent<EasyMotion2D.SpriteRenderer> ().enabled=true;
		Child_ArticleMorale.Play ("Morale");
		Child_ArticleMorale.clip.wrapMode = WrapMode.Loop;
	}

	//buff 动画
	public IEnumerator AddBuffType (int id)
	{
		if (Child_Buff == null)
		{
			Debug.LogError ("Child_Buff is null");
			yield break;
		}
		//防止同时存在两个相同类型的buff
		if (this.transform.FindChild (id.ToString ()) != null)
		{
			yield break;
		}
		
		//拿到buff 列表
		var buffList = _System.battle.actionInfo.GetSingleBattleBuffList ();
		// Ids missing from the battle buff list are ignored and leave both counters unchanged.
		if (buffList.ContainsKey(id))
		{
			CreateBuffType (id, buffList [id]);
			
			// buffPosCount is the stacking row for the new icon; its id takes the first free HaveBuff
			// slot, and a sixth buff at once gets no slot.
			for (int i = 0; i < HaveBuff.Length; i++)
			{
				if (HaveBuff [i] == 0)
				{
					HaveBuff [i] = id;
					break;
				}
			}
			buffPosCount++;
		}
	}
	/// <summary>
	/// id buff的id级buff类型的名字
	/// </summary>
	private void CreateBuffType (int id, EasyMotion2D.SpriteAnimationClip clip)
	{
		GameObject _clone = Instantiate (Child_Buff.transform.gameObject) as GameObject;
		_clone.transform.parent = Child_Buff.transform.parent;
		_clone.name = id.ToString ();
		_clone.transform.localScale = Vector3.one;
		Vector3 pos = Child_Buff.transform.localPosition;
		// Each new icon sits 40 below the previous one: the third buff shown at once goes at
		// Child_Buff's y minus 80.
		pos.y -= buffPosCount * 40;
		_clone.transform.localPosition = pos;
		EasyMotion2D.SpriteAnimation _cloneSpritAnimi = _clone.GetComponent<EasyMotion2D.SpriteAnimation> ();
		_cloneSpritAnimi.enabled = true;
		_cloneSpritAnimi.GetComponent<EasyMotion2D.SpriteRenderer> ().enabled = true;
		_cloneSpritAnimi.AddClip (clip);
		_cloneSpritAnimi.Play (clip.name);
		EasyMotion2D.SpriteAnimationState _cloneState = _cloneSpritAnimi [clip.name];
		_cloneState.wrapMode = WrapMode.Loop;
	}
	
	/// <summary>
	/// 删除buff状态
	/// </summary>
	public void DeleteBuffType (int id)
	{
		Transform _child = this.transform.FindChild (id.ToString ());
		if (_child == null)
		{
			Debug.Log ("buff id is " + id + " the null");
			return;
		}
		// The id's slot is cleared before restacking, so the destroyed child, which Unity removes
		// only at frame end, is not moved again.
		buffPosCount--;
		Destroy (_child.gameObject);
		SetBuffPos (id);
	}
	
	private void SetBuffPos (int id)
	{
		// Restacks the remaining icons in slot order from Child_Buff's position: slots 7, 9, 12
		// with 9 removed put 7 at offset 0 and 12 at -40.
		int heightCount = 0;
		for (int i = 0; i < HaveBuff.Length; i++)
		{
			if (HaveBuff [i] == id)
			{
				HaveBuff [i] = 0;
				break;
			}
		}
		
		for (int i = 0; i < HaveBuff.Length; i++)
		{
			if (HaveBuff [i] == 0)
			{
				continue;
			}
			Transform TranBuff;
			TranBuff = this.transform.FindChild (HaveBuff [i].ToString ());
			if (TranBuff == null)
			{
				continue;
			}
			Vector3 pos = Child_Buff.transform.localPosition;
			pos.y -= heightCount * 40;
			TranBuff.localPosition = pos;
			heightCount++;
		}
	}

	//自己的特效
	//默认是自己 然后右边


	IEnumerator CloseOtherEffects (string skillName, string path = null, string texture = null)
	{
		if (Child_otherBattleEffect == null)
		{
			Debug.LogError ("Child_otherBattleEffect is null");
			yield break;
		}
		//等下播放挨打动画再删除这个
		yield return new WaitForSeconds (2.0f);
		
		//图片反转
		Child_otherBattleEffect.transform.localScale = Vector3.one;
		Child_otherBattleEffect.Stop (skillName);
		Child_otherBattleEffect.RemoveClip (skillName);
		Child_otherBattleEffect.enabled = false;
		Child_otherBattleEffect.GetComponent<EasyMotion2D.SpriteRenderer> ().enabled = false;
		
		// Unloading follows the same IsExternal rule as loading, using the path and texture passed
		// in by OpenOtherEffectsRoutine.
		if (path != null && path.Length > 0)
		{
			if (!UpdateSystem.IsExternal ())
			{
				UpdateSystem.Unload (path, true);
			}
		}
		if (texture != null && texture.Length > 0)
		{
			if (!UpdateSystem.IsExternal ())
			{
				_System.battle.actionInfo.DeleteSkillEffect (texture);
			}
		}
	}

	//change 动画反转 0

	public IEnumerator OpenOtherEffectsRoutine (string skillName, skillType type, int change, string texture = null)
	{
		if (Child_otherBattleEffect == null)
		{
			Debug.LogError ("Child_otherBattleEffect is null");
			yield break;
		}
		// Mirrors x when the parent is flipped only for change 1 with itself or change 0 with
		// other; the other pairings use scale 1, and any other change value keeps the previous
		// scale.
		switch (change)
		{
			case 1:
				switch (type)
				{
					case skillType.itself:
						if (this.transform.parent.localScale.x < 0)//翻转
						{
							Child_otherBattleEffect.transform.localScale = new Vector3 (-1.0f, 1.0f, 1.0f);
						}
						else
						{
							Child_otherBattleEffect.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
						}
						break;
					case skillType.other:
						Child_otherBattleEffect.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
						break;
				}
				break;
			case 0:
				switch (type)
				{
					case skillType.itself:
						Child_otherBattleEffect.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
						break;
					case skillType.other:
						if (this.transform.parent.localScale.x < 0)//翻转
						{
							Child_otherBattleEffect.transform.localScale = new Vector3 (-1.0f, 1.0f, 1.0f);
						}
						else
						{
							Child_otherBattleEffect.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
						}
						break;
				}
				break;
		}

		// The load must finish before GetLoadResult; the texture is loaded only when UpdateSystem
		// is not external, the same condition CloseOtherEffects uses to drop it.
		string loadPath = "Buff/" + skillName;
		yield return StartCoroutine (UpdateSystem.Load (loadPath, true));
		
		EasyMotion2D.SpriteAnimationClip clip = UpdateSystem.GetLoadResult (loadPath) as EasyMotion2D.SpriteAnimationClip;
		if(!UpdateSystem.IsExternal() && texture != null)
		{
			_System.battle.actionInfo.LoadSkillEffect(texture);
		}
		
		Child_otherBattleEffect.enabled = true;
		Child_otherBattleEffect.GetComponent<EasyMotion2D.SpriteRenderer> ().enabled = true;


		// Playback starts and the close is scheduled at once, so the clip is removed 2 seconds
		// later.
		Child_otherBattleEffect.AddClip (clip);
		Child_otherBattleEffect.Play (skillName);
		//等下播放挨打动画再删除这个
		StartCoroutine (CloseOtherEffects (skillName, loadPath, texture));
	}


	//打开别人特效
	/// <summary>
	/// 别人和自己的特效 
	/// </summary>
	/// <param name="skillName">技能名 对应死 火 水 动画</param>
	/// <param name="type">所作用的目标</param>
	/// <param name="change">技能释放状态 技能释放成功 默认类型 翻转  不释放 释放</param>
	/// <param name="texture">动态材质可选参数，可为空</param>
	public void OpenOtherEffects (string skillName, skillType type, int change, string texture = null)
	{
		// Returns at once; the effect appears only after its clip has loaded.
		StartCoroutine (OpenOtherEffectsRoutine (skillName, type, change, texture));
	}

	
	public void OpenitselfEffect (string skillName, int change2 = 1, string texture = null)
	{
		StartCoroutine (OpenitselfEffectRoutine (skillName, change2, null));//死技能不做动态加载
	}

	public IEnumerator OpenitselfEffectRoutine (string skillName, int change2 = 1, string texture = null)
	{
		if (Child_itselfBatttleEffect == null)
		{
			Debug.LogError ("Child_otherBattleEffect is null");
			yield break;
		}
	
		string loadPath = "Buff/" + skillName;
		yield return StartCoroutine (UpdateSystem.Load (loadPath, true));
		
		EasyMotion2D.SpriteAnimationClip clip = UpdateSystem.GetLoadResult (loadPath) as EasyMotion2D.SpriteAnimationClip;
		if(!UpdateSystem.IsExternal() && texture != null)
		{
			_System.battle.actionInfo.LoadSkillEffect(texture);
		}
		
		Child_itselfBatttleEffect.enabled = true;
		// Only for change2 2 on a role under an object named Enemy; it negates the current x, so
		// each such call flips the facing again.
		if(	change2 == 2 && this.transform.parent.parent.name == "Enemy")
		{
			Child_itselfBatttleEffect.transform.localScale = new Vector3(Child_itselfBatttleEffect.transform.localScale.x*-1,1,1);
		}
		Child_itselfBatttleEffect.GetComponent<EasyMotion2D.SpriteRenderer> ().enabled = true;
		Child_itselfBatttleEffect.AddClip (clip);
		Child_itselfBatttleEffect.Play (skillName);
		Child_itselfBatttleEffect [skillName].wrapMode = WrapMode.Loop;
	}

	public void CloseitselfEffect()
	{
		if (Child_itselfBatttleEffect == null)
		{
			Debug.LogError ("Child_otherBattleEffect is null");
			return;
		}
		Child_itselfBatttleEffect.StopAll();
		Child_itselfBatttleEffect.enabled = false;
		Child_itselfBatttleEffect.GetComponent<EasyMotion2D.SpriteRenderer> ().enabled = false;
	}

	/// <summary>
	/// Unknown ids only log a warning. isBuff 0 marks a buff shown through the self effect, so that
	/// slot is closed; any other value removes the buff's icon by id.
	/// </summary>
	public void DeleteBuff (int buffId)
	{
		if (!_System.dateBase.buffinfo.ContainsKey (buffId))
		{
			Debug.LogWarning ("[DeleteBuff] not contain buffid " + buffId);
			return;
		}
		
		buffInfo _buff = _System.dateBase.buffinfo [buffId];
		if (_buff != null)
		{
			//buff则是buff图标类型
			if (_buff.isBuff == 0)
			{
				////如果是没有动画 就移除动画
				CloseitselfEffect ();
			}
			else
			{
				//自己添加删除
				DeleteBuffType (buffId);
			}
		}
	}

}
