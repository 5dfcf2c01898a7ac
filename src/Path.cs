/*
 * Every 0.1 s, checks each role against its marker transform. When a role comes within 0.5 units
 * of its marker, the marker jumps to the next point in curpos and the role turns to face it. The
 * coroutine starts itself again after each pass and stops once isRoleMove is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Path : MonoBehaviour 
{
	[System.Serializable]
	public class rolePath
	{
		public Transform _path;
		public Transform role;
		public Vector3[] curpos;
		public int curCount;
	}
	
	[SerializeField]
	private rolePath[] _rolepath;
	public bool isRoleMove = false;
	// Use this for init
	void Start () 
	{
		SetScenceRoleMove(true);
	}
		
	public void SetScenceRoleMove(bool isMove)
	{
		isRoleMove = isMove;
		if(isMove)
		{
			StartCoroutine(Move1Update());
		}
	}	
	
	IEnumerator Move1Update()
	{
		if(!isRoleMove)
			yield break;

		// The move flag is checked before this wait, so clearing it stops the chain at the start
		// of the next pass.
		yield return new WaitForSeconds(0.1f);
		for(int i = 0;i<_rolepath.Length;i++)
		{
			for(int x = 0;x<_rolepath[i].curpos.Length;x++)
			{
				if(Vector3.Distance(_rolepath[i].role.position,_rolepath[i]._path.position)<0.5f)
				{
					_rolepath[i]._path.position = _rolepath[i].curpos[_rolepath[i].curCount];
					// curCount wraps around. With three points, a count of 2 goes back to 0, so
					// the marker cycles through the points in order.
					_rolepath[i].curCount = _rolepath[i].curCount>=_rolepath[i].curpos.Length-1?0:_rolepath[i].curCount+1;
					_rolepath[i].role.LookAt(_rolepath[i]._path);
				}
			}
		}
		StartCoroutine(Move1Update());
	}	
}
