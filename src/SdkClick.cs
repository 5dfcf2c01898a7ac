/*
 * Maps a configured button type to an action on click: native SDK calls for the center, feedback
 * and similar buttons, or messages to the login object for the two local start buttons. It also
 * receives SDK callbacks for re-login and sign-out.
 */
using UnityEngine;

public class SdkClick : MonoBehaviour {
	
	
	public enum ButtonType{
		none = 0,
		uc_user_center,
        selsaren_start_game,
		selsaren_fast_start,
		v91_user_center,
		ggg_user_center,
        v91IOS_user_center,
        v91_18183,
        v91_user_feedback,      
	}
	
	public  ButtonType m_LoginType = ButtonType.none;
	public SdkInit m_SdkInit;
	
	void OnClick(){
		// Types not listed here, such as none and v91IOS_user_center, do nothing.
		switch (m_LoginType) {				
		case ButtonType.uc_user_center:
		case ButtonType.v91_user_center:
		case ButtonType.ggg_user_center:
			SdkInit.CallAndroidSdkObjFun("enterGameCenter");
			break;
		case ButtonType.selsaren_start_game:
            // SendMessage goes to the object four parents up, which must carry a component with
            // SelsarenStartGame or SelsarenFastGame.
            transform.parent.parent.parent.parent.SendMessage("SelsarenStartGame");
            break;

        case ButtonType.selsaren_fast_start:
            transform.parent.parent.parent.parent.SendMessage("SelsarenFastGame");
            break;
        case ButtonType.v91_18183:
            SdkInit.CallAndroidSdkObjFun("enter18183");
            break;
        case ButtonType.v91_user_feedback:
            SdkInit.CallAndroidSdkObjFun("enterFeedBack");
            break;
        default:
            break;
		}
	}
	
	public void OnUcSdkLoginCallBack(string param){
		// The current server connection is dropped before the channel values and param are stored
		// and the re-login scene is loaded.
		_System.netWorld.smartFox.KillConnection ();
		SdkInit.g_loginChanel = 1;
		SdkInit.g_chanelType = 1;
		SdkInit.g_loginInfo = param;
		
		Application.LoadLevel("UC_ReLogin");
	}
	
	public void OnGGGSdkSignout(string param){
		Application.Quit();
	}
}
