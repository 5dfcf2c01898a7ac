/*
 * Drives a settings panel. Awake presets the music, chat and sensor checkboxes and their checkmark
 * alpha from saved values, and hides both platform buttons. Start then shows at most one of them,
 * depending on the login channel. SetCloseSet waits 0.1 s, resets NetWorld.OneType, re-enables
 * screen clicks and destroys the panel.
 */
using UnityEngine;
using System.Collections;

public class ReturnLogin : MonoBehaviour {

	 
	public bool camer_close = false;
	
	public Camera music_camera;
	
	[SerializeField]
	private Transform MusicOpen;
	[SerializeField]
	private Transform MusicClose;
	[SerializeField]
	private Transform GroOpen;
    [SerializeField]
	private Transform GroClose;
	[SerializeField]
	private GameObject Signout;//gzip登出按钮

	[SerializeField]
	private GameObject UserCenter;//进入平台按钮
    //聊天 
    [SerializeField]
    private Transform ChatOpen;
    [SerializeField]
    private Transform ChatClose;

    void Awake() {
		
		// Cached here because Set_click's music cases reach the camera through this component.
		music_camera = UISystemManager.Instance.GetComponent<UIComponentMoveManager>()._camera;
		// Only a saved 1 acts; an unset key reads 0, so the authored close state stays. OnClick
		// also reapplies volume 1 through Set_click.
		if(PlayerPrefs.GetFloat("music_volue") == 1f)//背景音乐
        {
			MusicOpen.GetComponent<Set_click>().OnClick();
			MusicOpen.GetComponent<UICheckbox>().startsChecked = true;
			MusicClose.GetComponent<UICheckbox>().startsChecked = false;
            // Alpha 1 shows a checkmark and alpha 0 hides it, so exactly one of the pair is
            // visible.
            MusicOpen.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            MusicClose.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
        }
        if (PlayerPrefs.GetInt("ChatOpen") == 1)
        {//聊天
            ChatOpen.GetComponent<Set_click>().OnClick();
            ChatOpen.GetComponent<UICheckbox>().startsChecked = true;
            ChatClose.GetComponent<UICheckbox>().startsChecked = false;
            ChatOpen.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            ChatClose.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
        }
		// The sensor pair is set directly, without Set_click, because CameraMove already holds the
		// state.
		if(CameraMove.isOpenSensor){
			GroOpen.GetComponent<UICheckbox>().startsChecked = true;
			GroClose.GetComponent<UICheckbox>().startsChecked = false;
			GroOpen.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
			GroClose.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
		}
		// Screen clicks stay off while the panel is open; SetCloseSet turns them back on.
		UIManager.isClickScreen = false;
		
		// Both are hidden here so that Start can enable just the one that matches the channel.
		Signout.SetActiveRecursively(false);
		UserCenter.SetActiveRecursively(false);
	}
	
	void Start(){
		// The ggg channel gets Signout; the listed channels and the feiliu flag get UserCenter;
		// any other channel gets neither.
		if(SdkInit.g_loginType == SdkInit.LoginType.ggg){//gzip 渠道
			Signout.SetActiveRecursively(true);
		}else if(SdkInit.g_loginType == SdkInit.LoginType.cw ||
				SdkInit.g_loginType == SdkInit.LoginType.duoku ||
				SdkInit.g_loginType == SdkInit.LoginType.lenovo ||
				SdkInit.g_loginType == SdkInit.LoginType.MBG ||
				SdkInit.g_feiliuLogin){//平台中心渠道
			UserCenter.SetActiveRecursively(true);
		}
	}
	
	public IEnumerator SetCloseSet(){
		
		yield return new WaitForSeconds(0.1f);
		
		NetWorld.OneType = 0;
		
		UIManager.isClickScreen = true;
		
		Destroy (transform.gameObject);
	}
}
