using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// Plays the battle record of a fight reply one action at a time. Each action of the procedure is
/// {atk, pos, skill, fight, targets[{atk, pos, hits, fight, result}]}: the fighter at pos on the
/// attacking (atk true) or defending side attacks (skill 0) or casts its skill on the targets, its
/// morale changes by fight, and each target's health changes by hits (negative is damage) and its
/// morale by fight, with result 0 normal, 1 immune, 2 critical. A fighter that has finished its
/// action raises MyBattlerCharantBeHaviour.action and the next idle fighter calls SetNextAction;
/// after the last action the reward screen opens.
/// </summary>
public class StartBattart : MonoBehaviour
{
	/// <summary>
	/// The defender's battle type of the battle on show: 1 and 5 players, 2, 6 and 7 monsters, 3 the
	/// world boss, 4 the legion boss.
	/// </summary>
	public static int pvType;

	private List<SFSObject> m_actions = new List<SFSObject>();
	private Dictionary<int, int> m_rounds = new Dictionary<int, int>();
	private int m_next;
	private int m_round = -1;

	/// <summary>
	/// Takes the actions of the battle and their rounds (action index to round) and starts playing.
	/// </summary>
	public void SetBattleInfo(List<SFSObject> actions, Dictionary<int, int> rounds)
	{
		Clear();
		m_actions = new List<SFSObject>(actions);
		m_rounds = new Dictionary<int, int>(rounds);
		// A tap on a fighter shows its info while the battle plays; BattlerUI.BattleEnd stops it.
		_System.battle.GetComponent<BattleInputManager>().SetInit(true);
		StartCoroutine(SetNextAction(1f));
	}

	/// <summary>
	/// After the wait plays the next action; with none left, ends the battle.
	/// </summary>
	public IEnumerator SetNextAction(float time)
	{
		yield return new WaitForSeconds(time);
		while (m_next < m_actions.Count)
		{
			int index = m_next++;
			if (PlayAction(m_actions[index], index))
			{
				yield break;
			}
		}
		if (m_actions.Count > 0)
		{
			m_actions.Clear();
			UISystemManager.uiManager.battlerUI.BattleEnd();
		}
	}

	public void Clear()
	{
		StopAllCoroutines();
		m_actions.Clear();
		m_rounds.Clear();
		m_next = 0;
		m_round = -1;
		MyBattlerCharantBeHaviour.action = false;
	}

	/// <summary>
	/// Starts one action; false when its fighter or targets are not on the field.
	/// </summary>
	private bool PlayAction(SFSObject action, int index)
	{
		bool isAtk = action.GetBool("atk");
		MyBattlerCharantBeHaviour actor = GetFighter(isAtk, action.GetInt("pos"));
		if (actor == null)
		{
			return false;
		}
		List<MyBattlerCharantBeHaviour.AttackToTarget> targets = new List<MyBattlerCharantBeHaviour.AttackToTarget>();
		ISFSArray list = action.GetSFSArray("targets");
		for (int i = 0; list != null && i < list.Count; i++)
		{
			ISFSObject t = list.GetSFSObject(i);
			MyBattlerCharantBeHaviour target = GetFighter(t.GetBool("atk"), t.GetInt("pos"));
			if (target == null)
			{
				continue;
			}
			target.MessageBlood = t.GetInt("hits");
			target.Messagefight = t.GetDouble("fight");
			switch (t.GetInt("result"))
			{
			case 1:
				target.resultType = "M";
				break;
			case 2:
				target.resultType = "C";
				break;
			default:
				target.resultType = string.Empty;
				break;
			}
			targets.Add(new MyBattlerCharantBeHaviour.AttackToTarget(target, actor.transform.parent.localPosition, isAtk));
		}
		if (targets.Count == 0)
		{
			return false;
		}

		int round;
		if (m_rounds.TryGetValue(index, out round) && round != m_round)
		{
			m_round = round;
			UISystemManager.uiManager.battlerUI.set_round(round + 1);
		}

		actor.Messagefight = action.GetDouble("fight");
		if (action.GetInt("skill") == 0)
		{
			actor.StartCoroutine(actor.StartPlayAttack(targets[0]));
			return true;
		}
		actor.StartCoroutine(actor.StartPlayMagic(targets, null));
		// The first target is hit by the spell itself; the others are hit at the same moment.
		int skillID = actor.GetSkillID(actor.hero.id);
		float hitTime = 0.4f + (skillID == -1 ? 0.8f : _System.dateBase.skillInfo[skillID].time / 1000f);
		for (int i = 1; i < targets.Count; i++)
		{
			MyBattlerCharantBeHaviour other = targets[i].targetObject;
			other.StartCoroutine(other.PlayHit(hitTime));
		}
		return true;
	}

	private MyBattlerCharantBeHaviour GetFighter(bool isAtk, int pos)
	{
		Transform side = transform.FindChild(isAtk ? "Player" : "Enemy");
		Transform fighter = side == null ? null : side.FindChild(pos.ToString());
		Transform role = fighter == null ? null : fighter.FindChild("Role");
		if (role == null)
		{
			return null;
		}
		MyBattlerCharantBeHaviour behaviour = role.GetComponent<MyBattlerCharantBeHaviour>();
		// A fighter whose health is gone takes no further part.
		if (behaviour == null || behaviour.curBlood <= 0)
		{
			return null;
		}
		return behaviour;
	}
}
