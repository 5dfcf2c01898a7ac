/*
 * Gives the battle scene access to its action, battle, reward and role-display components and runs
 * two scene-level coroutines. Each property fills its serialized field lazily by child name on
 * first use; actionInfo, battle and battleReward all look under actionName, and showRole looks
 * under showName. SetCameraEff plays a brief camera zoom. SetPlayBack rebuilds the scene from
 * network data to replay a battle.
 */
using UnityEngine;
using System.Collections;
public class BattlerManager : MonoBehaviour {

	//战斗manager
	[SerializeField] private MyActionInfo _actionInfo;
	[SerializeField] private string actionName;
	[SerializeField] private string showName;
	
	[SerializeField]private StartBattart startBattle;
	[SerializeField] private BattleReward _battleReward;
	[SerializeField] private CShowRole _showRole;
	//属性访问
	public MyActionInfo actionInfo
	{
		get
		{
			// The lookup runs only while the field is null, so a reference assigned in the
			// Inspector skips it.
			if(_actionInfo == null)
			{
				Transform child = this.transform.FindChild(actionName);
				_actionInfo = child.GetComponent<MyActionInfo>();
			}
			return _actionInfo;
		}
	}
	public StartBattart battle
	{
		get
		{
			if(startBattle == null)
			{
				Transform child = this.transform.FindChild(actionName);
				startBattle = child.GetComponent<StartBattart>();
			}
			return startBattle;
		}
	}
	public BattleReward battleReward
	{
		get
		{
			if(_battleReward == null)
			{
				Transform child = this.transform.FindChild(actionName);
				_battleReward = child.GetComponent<BattleReward>();
			}
			return _battleReward;
		}
	}
	public CShowRole showRole
	{
		get
		{
			if(_showRole == null)
			{
				Transform child = this.transform.FindChild(showName);
				_showRole = child.GetComponent<CShowRole>();
			}
			return _showRole;
		}
	}

	/// <summary>
	/// With false, nudges Camera2D down 15 and shrinks orthographicSize by 15, then restarts itself
	/// with true, which after another 0.01 s resets the camera to zero and size 320, giving a short
	/// zoom pulse.
	/// </summary>
	public IEnumerator SetCameraEff (bool isTrue)
	{
		yield return new WaitForSeconds (0.01f);
		
		Transform t =  this.transform.FindChild("Camera2D");
		EasyMotion2D.Camera2D ca = t.GetComponent<EasyMotion2D.Camera2D>();
		Vector3 pp = t.localPosition;
		if(isTrue)
		{
			t.localPosition = Vector3.zero;
			ca.orthographicSize = 320;
		}
		else
		{
			pp.y -=15;
			t.position = pp;
			ca.orthographicSize -= 15;
			StartCoroutine (SetCameraEff (true));
		}
	}
	
	//actioninfo 回放
	public IEnumerator SetPlayBack (Transform _deleObj)
	{
		// Loading stays on while old roles are cleared and both sides are rebuilt from attack and
		// defend info. Playback and round are set only once the roles exist, then the caller's
		// object is destroyed.
		_System.netWorld.SetLoading (true);
		yield return actionInfo.ClearScenceRole ();
		yield return StartCoroutine (actionInfo.InitBattleRoleInfo (_System.netWorld.GetAttackInfo (), _System.netWorld.GetDefendInfo ()));
		battle.SetBattleInfo (_System.netWorld.GetBattlePlayback (), _System.netWorld.GetBattleRound ());

		_System.netWorld.SetLoading (false);
		UISystemManager.uiManager.DestroyResources (_deleObj.gameObject);
	}


}
