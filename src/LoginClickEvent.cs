/*
 * Handles login buttons by name: Set loads UI/Login/Set under the great-grandparent and destroys
 * the grandparent panel, exit quits, and update reloads scene 0.
 */
using UnityEngine;
/// <summary>
/// 登录界面按钮事件
/// </summary>
public class LoginClickEvent : MonoBehaviour {

	void OnClick () {
		Transform tran = transform;
		string name = tran.name;
		switch(name)
		{
		case "Set":
			LoginManager login = new LoginManager();
			login.LoadUI(name,tran.parent.parent.parent);
			UISystemManager.uiManager.DestroyResources(transform.parent.parent.gameObject);
			break;
		case "exit":
			Application.Quit();
			break;
		case "update":
			Application.LoadLevel(0);
			break;
		}
	}
}
