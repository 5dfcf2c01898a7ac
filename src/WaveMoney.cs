/*
 * Displays the legion money-tree panel: participants' names and heads in fixed slots, current and
 * maximum join counts, and a cooldown countdown. SetWaveMoney refreshes everything from a server
 * snapshot, restarts the countdown on the _time field and can play a short sprite animation.
 * WaveMoneyClick reads _time and isParticipateWaveMoney to decide whether joining or paying to
 * skip the cooldown is allowed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaveMoney : MonoBehaviour {

	//--------摇钱-----
	[SerializeField]
	private List<Transform> list;

	[SerializeField]
	private UISprite effect;

	[SerializeField]
	private	UILabel cur;

	[SerializeField]
	private	UILabel max;

	[SerializeField]
	private UILabel time;

	[SerializeField]
	private Transform coolTime;
	//----------------
	private Transform onself;
	private int number;

	/// <summary>
	/// Seconds of cooldown left. SetTimeIE decrements it every second, and SetTime clears it.
	/// </summary>
	private int _time;
	/// <summary>
	/// Set when the local player's role id appears in the participant list; cleared when the
	/// cooldown ends or SetTime runs.
	/// </summary>
	private bool isParticipateWaveMoney;

	void Start()
	{
		onself = transform;
	}

	/// <summary>
	/// Sets the wave money.
	/// </summary>
	/// <param name="wave">Wave.</param>
	/// <param name="_iseffect">_iseffect.</param>
	public void SetWaveMoney(CWaveMoney wave,bool _iseffect)
	{
		SetListInfo(wave.info);
		SetCurCount(wave.joinMoneyTreeCount);
		SetMaxCount(wave.joinMoneyTreeMaxCount);
		// Only coroutines started by their string name can be stopped this way, which is why
		// SetTimeIE is always started by name.
		StopCoroutine("SetTimeIE");
		_time = wave.cooldownLeaveTime;
		if(_time > 0)
		{
			SetCoolTimeButton(true);
			// Each call stops the running countdown chain and starts a new one on the _time field.
			StartCoroutine("SetTimeIE", _time);
		}else{
			SetCoolTimeButton(false);
		}
		if(_iseffect)
		{
			number = 0;
			// Resets the pass counter so the animation plays its full two passes.
			StartCoroutine(SetEffect(0));
		}
	}

	public int GetCoolLeaveTime()
	{
		return _time;
	}

	public bool GetParticipateWaveMoney()
	{
		return isParticipateWaveMoney;
	}

	private void SetCurCount(int _cur)
	{
		cur.text = _cur.ToString();
	}

	private void SetMaxCount(int _max)
	{
		max.text = "/" + _max.ToString();
	}

	/// <summary>
	/// Clears the cooldown value, hides every slot and allows joining again.
	/// </summary>
	public void SetTime()
	{
		_time = 0;
		reset_list();
		isParticipateWaveMoney = false;
	}

	private void SetListInfo(List<WaveMoneyHeroInfo> _list)
	{
		int ID = _System.gamedate.GetMainDate().userRoleId;
		for(int  i = 0,size = _list.Count;i < size;i++)
		{
			// If the server lists more participants than there are slots, the method returns on
			// the first pass, so no slot is filled and the flag is not set.
			if(size > list.Count)
			{
				return;
			}
			Transform child = list[i];
			UILabel name = child.FindChild("name").GetComponent<UILabel>();
			UISprite head = child.FindChild("head").GetComponent<UISprite>();
			name.enabled = true;
			head.enabled = true;
			// The name is prefixed with a color tag.
			name.text = "[C4730A]" + _list[i].userRoleName;
			head.spriteName = _System.pubElemt.GetHeadName(System.Convert.ToInt32(_list[i].avataId));
			if(ID == _list[i].userRoleId)
			{
				isParticipateWaveMoney = true;
			}
		}
	}
	
	private void reset_list()
	{
		for(int i = 0,size = list.Count;i < size;i++)
		{
			Transform child = list[i];
			UILabel name = child.FindChild("name").GetComponent<UILabel>();
			UISprite head = child.FindChild("head").GetComponent<UISprite>();
			name.enabled = false;
			head.enabled = false;
		}
	}

	/// <summary>
	/// The countdown works on the shared _time field.
	/// </summary>
	private IEnumerator SetTimeIE(int _coolTime)
	{
		yield return new WaitForSeconds(1.0f);
		// Shows the value before the decrement as h:m:s without padding; 3661 shows 1:1:1.
		time.text = (_time / 3600).ToString() + ":" + (_time % 3600 / 60).ToString() + ":" + (_time % 60).ToString();
		_time--;
		if(_time > 0)
		{
			StartCoroutine("SetTimeIE", _time);
		}else{
			// At zero the label is emptied, the button hidden, and the slots and flag reset for
			// the next round.
			time.text = string.Empty;
			SetCoolTimeButton(false);
			reset_list();
			isParticipateWaveMoney = false;
			yield break;
		}
	}

	private void SetCoolTimeButton(bool isShow)
	{
		UISystemManager.uiManager.set_enable(coolTime,isShow,false);
	}

	private IEnumerator SetEffect(int _count)
	{
		yield return new WaitForSeconds(0.1f);
		// Frames effect0 to effect5 change every 0.1 s. After two passes, number reaches 2 and the
		// chain stops.
		if(number < 2)
		{
			if(_count <= 5)
			{
				effect.spriteName = "effect" + _count.ToString();
			}else{
				_count = 0;
				number++;
				effect.spriteName = "effect" + 0.ToString();
			}
			_count++;
			StartCoroutine(SetEffect(_count));
		}
	}
}
