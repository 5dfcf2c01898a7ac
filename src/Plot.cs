using UnityEngine;

/// <summary>
/// The story that a player with no role sees after the login (prefab Guide/Plot under the UI root,
/// NetWorld.LoadIntoGame). It takes the place of the loading screen; a tap goes on to the role
/// screen.
/// </summary>
public class Plot : MonoBehaviour
{
	void Start()
	{
		UISwitchLoading.StopLoading();
	}

	void OnClick()
	{
		_System.loadRes.StartCoroutine(_System.loadRes.LoadChooseRole());
		Destroy(gameObject);
	}
}
