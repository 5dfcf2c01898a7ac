using UnityEngine;

//游戏启动界面加载进度条
public class Loading_Game : MonoBehaviour {

	void Awake () {
		
		
	}
	
	void Start () {
		// Loads the scene named "Selsaren" at once on the first frame.
		Application.LoadLevel("Selsaren");
	}
	void Update () {
	
	}
}
