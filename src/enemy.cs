/*
 * Spawns four enemy prefab copies at pos[0] to pos[3], named "0" to "3", as children.
 */
using UnityEngine;

public class enemy : MonoBehaviour {
    public GameObject enmey;
    public Vector3[] pos = new Vector3[4];
	void Awake()
	{
		for(int i=0;i<4;i++)
		{
			GameObject enmeyOb = Instantiate(enmey,pos[i],Quaternion.identity) as GameObject;
			enmeyOb.transform.parent = transform;
			enmeyOb.name = i.ToString();
		}
	}
}
