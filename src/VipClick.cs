/*
 * Handles clicks on VIP popup buttons, choosing the action by the clicked object's name. Names not
 * listed do nothing.
 */
using UnityEngine;

public class VipClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		string name = transform.name ;
		switch (name) 
		{
		case "become_close": 
			UIManager.isClickScreen = true;
			// Restores screen clicks before destroying the popup that disabled them.
			Destroy(transform.parent.gameObject);
			break;
		case "close": 
			UISystemManager.uiManager.jump_to_ui(jump_type.MAIN,jump_from.None);
			break;
		case "Left_btn": 
			// With the default option, Unity logs an error if no component on the grandparent has
			// Set_left. The same holds for Set_right below.
			transform.parent.parent.SendMessage("Set_left");
			break;
		case "right_btn": 
			transform.parent.parent.SendMessage("Set_right");
			break;
		case "go_see": 
			UISystemManager.uiManager.jump_to_ui(jump_type.VIP,jump_from.None);
			Destroy(transform.parent.gameObject);
			break;
		case "recharge":
            // If firstpayed is true, the first-pay window opens instead of the normal pay flow.
            if (Main_Info.firstpayed == true)
            {
                UISystemManager.uiManager.GetLoadWondows("Common/FirstPay");
            }
            else
            {
                UIClickEvent.ClickPayEvent();
            }
            break;
		}
	}
}
