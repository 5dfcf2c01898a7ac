using UnityEngine;


public class IosSdkReceiver : MonoBehaviour{
	/// <summary>
	/// Static, so one value is shared by every instance and is not reset by loading a scene.
	/// </summary>
	public static int state = 0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
