using UnityEngine;

public class TestLoading : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
  
    void OnGUI()
	{
		GUILayout.Label("iscomplete: " + LoadRes.isLoadingComplete);
	}
}
