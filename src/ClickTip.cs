/*
 * Dialog buttons act by object name. OK runs the action for tipType, which Start copies; Chance
 * clears the pending message. Most buttons then destroy the dialog two levels up. The statics
 * message and o hold a question until OK or Chance clears them.
 */
using UnityEngine; 
using Sfs2X.Entities.Data;
/// <summary>
/// 点击tip框事件
/// </summary>
public enum TipType {
	exit,
	/// <summary>
	/// 消息弹出框
	/// </summary>
	message,
	tip,
	Login,
	update,
	none
}

public class ClickTip : MonoBehaviour {
	public TipType type;
	// No tip asked for yet: an information tip's OK does nothing (exit, the enum's first value,
	// would leave the game).
	public static TipType tipType = TipType.none;
	public static string OpenURL;
	public static string message = string.Empty;
	
	public static SFSObject o;
	void Start()
	{
		type = tipType;
	}
	
	public void OnClick()
	{
		switch(transform.name)
		{
			case "OK":
				SetOk();
				break;
			case "Chance":
				SetChance();
				break;
			case"XingxiuFight":
				UISystemManager.uiManager.gdUI.get_xingxiu ().DianXingFight();
				break;
			case "lost1":
				// lost1 destroys only the direct parent and returns before the outer destroy.
				Destroy(transform.parent.gameObject);
				return;
			case "lost2":
				Application.Quit();
				break;
			default:
				break;
		}
		Destroy(transform.parent.parent.gameObject);
    }
	
	//信息发送
	void SetOk()
	{
		switch(type)
		{
			case TipType.exit:
				if(SdkInit.g_loginType == SdkInit.LoginType.ggg){//GZIP登出
					SdkInit.CallAndroidSdkObjFun("exit");
				}
				_System.Exit();
				break;
			case TipType.message:
				// Returning here also skips the tipType reset at the end.
				if(message == string.Empty)
					return;
                
				// Without an SFSObject the question is sent through the scene variant.
				if(o == null)
				{
					_System.netWorld.SendQuestionScenceInfo(message,false);
				}
				else
				{
					_System.netWorld.Sendqestion(message,o,false);
				}
				message = string.Empty;
				o = null;
                
				break;
			case TipType.tip:
                
				break;
			case TipType.Login:
                
				break;
			case TipType.update:
				Application.Quit();
				Application.OpenURL(OpenURL);
				break;
		}
		tipType = TipType.none;
	}
	//清除TypeMessage
	void SetChance()
	{
		// Cancelling an "outgame" message re-enables screen clicks.
		if(message == "outgame")
		{
			UIManager.isClickScreen = true;
		}
		message = string.Empty;
		o = null;
		tipType = TipType.none;
	}
}
