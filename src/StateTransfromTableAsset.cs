using UnityEngine;

/// <summary>
/// The behaviour table of a fighter: each behaviour's name, how long it lasts, what follows it and
/// what may follow it. MyBehaviourController registers these in Awake; the table is written inline
/// in the fighter's view.
/// </summary>
[System.Serializable]
public class StateTransfromTableAsset
{
	public RoleBehaviour[] behaviourList = new RoleBehaviour[0];
}
