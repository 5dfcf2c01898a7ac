/*
 * Applies a settings toggle by object name: the sensor flag saved per user, music volume on
 * Music_Manager, the camera audio and a saved float, the chat flag saved and set, or an Android
 * SDK call.
 */
using UnityEngine;

public class Set_click : MonoBehaviour
{
	public void OnClick()
	{
		switch(transform.name)
		{
			case"GroOpen":
				CameraMove.isOpenSensor = true;
				// Prefixing the user name gives each account its own saved sensor setting.
				PlayerPrefs.SetInt(SdkInit.g_userName+"isOpenSensor",1);
				break;
			case"GroClose":
				CameraMove.isOpenSensor = false;
				PlayerPrefs.SetInt(SdkInit.g_userName+"isOpenSensor",0);
				break;
			case "MusicOpen":
                Music_Manager.spund_volume = 1;
				// This requires ReturnLogin on the grandparent, whose Awake fills music_camera.
				transform.parent.parent.GetComponent<ReturnLogin>().music_camera.audio.volume = 1f;
				PlayerPrefs.SetFloat("music_volue",1f);
				break;
			case "MusicClose":
                Music_Manager.spund_volume = 0;
				transform.parent.parent.GetComponent<ReturnLogin>().music_camera.audio.volume = 0f;
				PlayerPrefs.SetFloat("music_volue",0f);
				break;
            case "ChatOpen":
              // ReturnLogin reads this key on its next Awake to preset the chat checkboxes.
              PlayerPrefs.SetInt("ChatOpen", 1);
              AnnouncementManager.chatOpen = true;
                break;
            case "ChatClose":
                PlayerPrefs.SetInt("ChatOpen", 0);
              AnnouncementManager.chatOpen = false;
               break;
				case "Signout":
					SdkInit.CallAndroidSdkObjFun("logout");
					break;
				case "UserCenter":
					SdkInit.CallAndroidSdkObjFun("enterGameCenter");
					break;
			default:
				
				break;
		}
	}
}
