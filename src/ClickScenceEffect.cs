using System.Collections;
using UnityEngine;

/// <summary>
/// The flash shown where a building in the city is tapped (UIManager.ClickScenceEff); it shows
/// for the half second that ScenceManager waits before opening the building.
/// </summary>
public class ClickScenceEffect : MonoBehaviour
{
	public float showTime = 0.5f;

	public void SetShowScenceEffect()
	{
		Vector3 pos = Input.mousePosition;
		// Screen pixels to the UI's coordinates, centred on the screen as main_chat_manager does.
		transform.localPosition = new Vector3(pos.x - Screen.width * 0.5f, pos.y - Screen.height * 0.5f, transform.localPosition.z);
		// A new tap restarts the time shown.
		StopCoroutine("ShowScenceEffect");
		StartCoroutine("ShowScenceEffect");
	}

	IEnumerator ShowScenceEffect()
	{
		UISprite sprite = GetComponent<UISprite>();
		sprite.enabled = true;
		yield return new WaitForSeconds(showTime);
		sprite.enabled = false;
	}
}
