/*
 * Routes click messages by the clicked object's name. Cell names go to the bag's ClickItem
 * together with their page's name. Button names call BagManager on the parent, or a handler on the
 * dialog two levels up.
 */
using UnityEngine;

public class BagClick : MonoBehaviour {

	void OnClick(){
		string cur = transform.name;
		if(cur.Contains(BagManager.ITEM_PRE)){
			UISystemManager.uiManager.bagUI.ClickItem(transform.name,transform.parent.name);
		}else{
			switch(cur){
			case "Sell_Btn":
				transform.parent.GetComponent<BagManager>().ClickSell();
				break;
			case "Use_Btn":
				transform.parent.GetComponent<BagManager>().ClickUse();
				break;
			case "Yes":
				transform.parent.parent.SendMessage("ClickYes");
				break;
			case "No":
				// No closes the dialog by destroying the grandparent object.
				UISystemManager.uiManager.DestroyResources(transform.parent.parent.gameObject);
				break;
			case "Right":
				transform.parent.parent.SendMessage("AddCount");
				break;
			case "Left":
				transform.parent.parent.SendMessage("MinusCount");
				break;
			case "Compound_Btn":
				transform.parent.GetComponent<BagManager>().ClickCompound();
				break;
			case "Close":
				transform.parent.parent.GetComponent<CompoundConfirmDlg>().Close();
				break;
			case "ConfirmCompound":
				transform.parent.parent.GetComponent<CompoundConfirmDlg>().ConfirmCompound();
				break;
			}
		}
	}
}
