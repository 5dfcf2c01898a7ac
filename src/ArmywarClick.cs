/*
 * Routes clicks by ClickType: choose items forward their object name to the warning UI, and
 * untyped buttons send a LegionWar or Legion request.
 */
using UnityEngine;

public class ArmywarClick : MonoBehaviour {
	public enum ClickType{
		none = 0x00,	//未设置
		choose_item = 0x01,	//选择
		result = 0x02,
	}
	public ClickType type;
	
	void OnClick(){
		string _name = transform.name;
		if(type == ClickType.choose_item){
			UISystemManager.uiManager.armyWar.transform.FindChild("Waring_UI").GetComponent<ArmywarWaringUI>().ClickChooseItem(_name);
		}
		else if(type == ClickType.result){
			_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState",false);
			// A result click asks for the war state, then destroys the parent object.
			Destroy(transform.parent.gameObject);
		}
		else{
			switch(_name){
			case "Close":
				_System.netWorld.SendQuestionScenceInfo("Legion.isInLegion",true);
				break;
			case "Btn_Signup":
				transform.parent.SendMessage("OnClickSignupBtn");
				break;
			case "ViewType":
				_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarEnrollInfo",false);
				break;
			default :
				break;
			}
		}
	}
}
