using UnityEngine;

/// <summary>
/// arrange child and parent layer
/// </summary>
public class Set_Layer : MonoBehaviour {

    /// <summary>
    /// Moves this object into the tip layer on creation.
    /// </summary>
    private void Awake() {
        UISystemManager.uiManager.setlayer(transform, GameLayer.Tip);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
