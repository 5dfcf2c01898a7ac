using UnityEngine;
using System.Collections;

/// <summary>
/// The dungeon's provisions (军粮) panel: the ration against its maximum and the levy cooldown,
/// counted down a second at a time; the levy button (InnerCityClick) asks GetCoolTime first.
/// </summary>
public class DuInfo : MonoBehaviour
{
	[SerializeField] private UILabel junLiang;  //军粮 当前/上限
	[SerializeField] private UILabel coolTime;  //征集冷却
	private int ration;
	private int maxration;
	private int remaintime;

	/// <summary>
	/// From the dungeon page: ration, maximum and the cooldown left.
	/// </summary>
	public void SetJunLiang(Duplicate.CDuplicateInfo cd)
	{
		maxration = cd.maxration;
		SetJunLiang(cd.ration);
		SetCoolTime(cd.remaintime);
	}

	/// <summary>
	/// After a levy: the new ration and the cooldown it started.
	/// </summary>
	public void SetJunLiang(Duplicate.CputLevyRequest p)
	{
		SetJunLiang(p.ration);
		SetCoolTime(p.remaintime);
	}

	public void SetJunLiang(int curRation)
	{
		ration = curRation;
		junLiang.text = ration + "/" + maxration;
	}

	/// <summary>
	/// Seconds left before the next levy; 0 when one may be made.
	/// </summary>
	public int GetCoolTime()
	{
		return remaintime;
	}

	private void SetCoolTime(int time)
	{
		remaintime = time;
		StopCoroutine("CountDown");
		StartCoroutine("CountDown");
	}

	private IEnumerator CountDown()
	{
		while (remaintime > 0)
		{
			// Shows m:ss, e.g. 125 s gives "2:05".
			coolTime.text = remaintime / 60 + ":" + (remaintime % 60).ToString("00");
			yield return new WaitForSeconds(1);
			remaintime--;
		}
		coolTime.text = string.Empty;
	}
}
