using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities.Data;

/// <summary>
/// The role screen of a new player (the prefab at LoadRes' ChooseRolePath): the role's name goes to
/// the server with User.createUserRole. NetWorld leaves that reply to this screen, which then goes
/// into the game as a player who has a role does.
/// </summary>
public class ChooseRole : MonoBehaviour
{
	[SerializeField]
	UILabel m_Name;

	void Start()
	{
		_System.netWorld.smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnCreateRole);
	}

	void OnDestroy()
	{
		_System.netWorld.smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnCreateRole);
	}

	/// <summary>
	/// An empty name is refused here; any other is the server's to accept.
	/// </summary>
	void CreateRole()
	{
		string name = m_Name.text.Trim();
		if (name.Length == 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming("请输入角色名", 2);
			return;
		}
		SFSObject role = new SFSObject();
		role.PutUtfString("userRoleName", name);
		_System.netWorld.Sendqestion("User.createUserRole", role);
	}

	/// <summary>
	/// Ends the request as NetWorld ends any other; a reply with a message shows it and keeps this
	/// screen, else the game loads.
	/// </summary>
	void OnCreateRole(BaseEvent evt)
	{
		ISFSObject reply = (SFSObject)evt.Params["params"];
		if (reply.GetUtfString("cmd") != "User.createUserRole")
		{
			return;
		}
		_System.netWorld.SetLoading(false);
		_System.netWorld.ReMoveDicMsg("User.createUserRole");
		string message = reply.GetUtfString("responseMsg");
		if (message != null && message.Length > 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming(message, 2);
			return;
		}
		_System.netWorld.LoadIntoGame(true);
	}
}
