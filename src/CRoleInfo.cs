using UnityEngine;

/// <summary>
/// Holds no state or logic.
/// </summary>
public class CRoleInfo : MonoBehaviour {

  
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
      
	}

}
