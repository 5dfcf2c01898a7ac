using UnityEngine;

/// <summary>
/// Holds no logic; Start and Update do nothing.
/// </summary>
public class MailClientServiceUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
