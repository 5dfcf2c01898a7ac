/*
 * Handles clicks on the friend visit screen, choosing the action by the clicked object's name.
 * "item_N" passes N to visitUI.ClickItem. "back" clears the visited scene, requests the player's
 * own data, and restarts the camera. "ShowModel" does the same clearing, then asks for a
 * comparison. "onekey_get" sends a one-key pickup for the visited user.
 */
using UnityEngine;

public class VisitClick : MonoBehaviour {

	void OnClick()
	{
		string name = transform.name;
		// An index of 0 means the name starts with "item_".
		if(name.IndexOf("item_") == 0)
		{
			// Only one character after "item_" is parsed, so "item_12" gives 1. A non-digit
			// character throws FormatException.
			int point = System.Convert.ToInt32(name.Substring("item_".Length, 1));
			UISystemManager.uiManager.visitUI.ClickItem(point);
		}
		else
		{
		switch (name) {
		case "back":
            // Watering is turned off in both the static flag and the scene effect.
            LuckyTreeScence.isWaterAble = false;
            _System.scence.scenceEffect.SetIsWater(false);
            _System.netWorld.SendQuestionScenceInfo("User.mainData", false);


            _System.battle.showRole.DestroyShoeRoleMod();
            _System.scence.Resoure.DestroyAllitem();
            // The boss is removed only when isShowBoss is true for the visited user and role ids.
            // Its info UI is destroyed only if it exists.
            if (_System.gamedate.isShowBoss(ScenceManager.accessfrienduserID, ScenceManager.accessfriendroleID))
            {
                _System.scence.DestroyBoss();
                if (UISystemManager.uiManager.bossInfoUI != null)
                {
                    Destroy(UISystemManager.uiManager.bossInfoUI.gameObject);
                }
            }

            _System.scence.Resoure.ResetGetStatus(true);

            // Requests the lucky tree data again after the visited items have been destroyed.
            _System.netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeInfo", false);
            Camera camera = _System.Instance.ScenceCamera;
            camera.GetComponent<CameraMove>().StartCameraInit();

			break;
		case "friend":
             UISystemManager.uiManager.visitUI.ClickFriendBtn();
			break;
		case "ShowModel":

			_System.battle.showRole.DestroyShoeRoleMod();
			_System.scence.Resoure.DestroyAllitem();
            if (_System.gamedate.isShowBoss(ScenceManager.accessfrienduserID, ScenceManager.accessfriendroleID))
            {
                _System.scence.DestroyBoss();
                if (UISystemManager.uiManager.bossInfoUI != null)
                {
                    Destroy(UISystemManager.uiManager.bossInfoUI.gameObject);
                }
            }
                UISystemManager.uiManager.visitUI.SendCompareRequest();
			break;
		case "onekey_get":
			//发送一键领取请求
			Sfs2X.Entities.Data.SFSObject sd = new Sfs2X.Entities.Data.SFSObject();
			// Sends the visited friend's user id, not the player's own.
			sd.PutInt("userId",ScenceManager.accessfrienduserID);
			_System.netWorld.Sendqestion("LuckyTree.oneKeyPickUp",sd,false);
			break;
		 }
		}
	}

}
