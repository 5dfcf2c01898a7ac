/*
 * Builds a server list from SdkInit.g_serverList, with one instantiated item per server named
 * ITEM_PREP plus its index, and keeps m_selected as the index of the highlighted item. Start
 * highlights the last-login server, or else picks an item through ClickItem, the same method that
 * item clicks reach by SendMessage. ClickItem swaps the yellow and white backgrounds. ClickConfirm
 * stops if nothing is selected or the server's condition is 0; otherwise it copies that server's
 * address into NetWorld and starts the link.
 */
using UnityEngine;
public class ChooseServer : MonoBehaviour {
	public enum ItemStatus{
		none,
		selected,
	}
	
	public Transform m_List;
	public UILabel version;
	public UILabel m_LastLogin;
	
	private SdkInit._ServerData[] m_serverData;
	
	/// <summary>
	/// ClickItem reads the index back from the text after this prefix, so item names and this value
	/// must agree.
	/// </summary>
	public string ITEM_PREP = "item_";	//命名
	/// <summary>
	/// -1 means nothing is highlighted; any other value is an index into m_serverData.
	/// </summary>
	private int m_selected = -1;
	
	/// <summary>
	/// Both arrays are indexed by a server's condition, so condition must be 0 to 3; ClickConfirm
	/// blocks entry for condition 0.
	/// </summary>
	public string[] status_text = new string[4] {"[6c6c6c]维护","[007f00]流畅","[c4730a]拥挤","[ff0000]爆满"};
	public string[] status_icon = new string[4]{"circle_gray", "circle_green", "circle_orange", "circle_red" };
	// Use this for initialization
	void Start () {
		
		SdkInit.SendClientRecord(SdkInit.RecordStep.ChooseServerBegin);
		
		m_serverData = SdkInit.g_serverList;
		GameObject obj = Resources.Load("UI/Login/ChooseServerItem") as GameObject;
		for (int i = 0; i < m_serverData.Length; i++) {
			SdkInit._ServerData data = m_serverData[i];
			GameObject go = Instantiate(obj) as GameObject;
			go.name = ITEM_PREP + i;
			Transform item = go.transform;
			item.name = go.name;
			// The parent is set first so the copied prefab position and scale apply relative to
			// m_List.
			item.parent = m_List;
			//Scale
			item.localPosition = obj.transform.localPosition;
			item.localScale = obj.transform.localScale;
			//Refresh
			item.FindChild("name").GetComponent<UILabel>().text = data.serverName;
			// Only isNew equal to 1 shows the icon; any other value hides it.
			item.FindChild("icon_new").GetComponent<UISprite>().enabled = data.isNew == 1?true:false;
			item.FindChild("status").GetComponent<UILabel>().text = status_text[data.condition];
			item.FindChild("status_icon").GetComponent<UISprite>().spriteName = status_icon[data.condition];
			// A g_lastLogin of -1 matches no index, so every item starts white.
			if (i != SdkInit.g_lastLogin) {
				ChangeStatus(item, ItemStatus.none);
			}
			else {
				ChangeStatus(item, ItemStatus.selected);
				m_selected = i;
			}
		}
		
		//重新定位
		m_List.GetComponent<UIGrid>().repositionNow = true;
		
		//上次登陆
		string lastLoginServerName = SdkInit.g_lastLogin == -1?"无":m_serverData[SdkInit.g_lastLogin].serverName;
		m_LastLogin.text = "[6c6c6c]上次登陆：[000000]" + lastLoginServerName;
		// With no last-login match, local login reuses the saved item name and other logins take
		// item_0; for example, a saved "item_3" makes ClickItem select index 3.
		if(m_selected == -1 && m_serverData.Length > 0){
			if(SdkInit.g_loginType == SdkInit.LoginType.local){//对于local是为记住登录服务器
		 		if(PlayerPrefs.HasKey("SelsarenChoose_name")){
		 			ClickItem(PlayerPrefs.GetString("SelsarenChoose_name"));
		 		}else{
					ClickItem(ITEM_PREP + 0);
				}
		 	}else{
				ClickItem(ITEM_PREP + 0);
		 	}// /选择服务器
		}else if(SdkInit.g_loginType == SdkInit.LoginType.local && PlayerPrefs.HasKey("SelsarenChoose_name")){//对于local是为记住登录服务器
			ClickItem(PlayerPrefs.GetString("SelsarenChoose_name"));
			
		}
		
	}
	
	void ChangeStatus(Transform item, ItemStatus status) {
		string name = "item_white";
		switch (status) {
		case ItemStatus.selected:
			name = "item_yellow";
			break;
		default:
			break;
		}
		
		item.FindChild("bg").GetComponent<UISprite>().spriteName = name;
	}
	
	public void ClickItem(string name) {
		if(SdkInit.g_loginType == SdkInit.LoginType.local){//对于local是为记住登录服务器
			// The name is saved before the equality check, so clicking the current item still
			// stores it.
			PlayerPrefs.SetString("SelsarenChoose_name", name);
		}
		// For "item_12", IndexOf gives 0 and the prefix length is 5, so Substring yields "12" and
		// id is 12.
		int id = System.Convert.ToInt32(name.Substring(name.IndexOf(ITEM_PREP) + ITEM_PREP.Length));
		// Re-clicking the highlighted item changes nothing.
		if (id == m_selected) {
			return;
		}
		
		Transform clicked = m_List.FindChild(name);
		// If no child has that name, the old selection is kept.
		if (clicked == null) {
			return;
		}
		ChangeStatus(clicked, ItemStatus.selected);
		if (m_selected != -1) {
			Transform old = m_List.FindChild(ITEM_PREP + m_selected);
			ChangeStatus(old, ItemStatus.none);
		}
		
		m_selected = id;
	}
	
	public void ClickConfirm() {
		if (m_selected == -1) {
			m_LastLogin.text = "[ff2222]请先选择服务器！";
			
			// ChooseServerClick turned loading on before sending ClickConfirm, so every early
			// return turns it off.
			_System.netWorld.SetLoading(false);
			return;
		}
		
		SdkInit._ServerData data = m_serverData[m_selected];
		if (data.condition == 0) {
			//维护,弹出提示框
			UIManager.ConfirmMessageBox(transform, data.description, "exit", string.Empty);
			
			_System.netWorld.SetLoading(false);
			return;
		}
		
		_System.loadRes.SetLoading();
		
		// NetWorld's address statics must be set before StartLink reads the connection.
		NetWorld.serverIp = m_serverData[m_selected].serverIp;
		NetWorld.serverPort = m_serverData[m_selected].serverPort;
		NetWorld.zone = m_serverData[m_selected].zoneName;
        SdkInit.g_serverChoosed = m_serverData[m_selected].serverId;
		_System.netWorld.StartLink();
		
		SdkInit.SendClientRecord(SdkInit.RecordStep.ChooseServerEnd);
	}
	
	public void exit() {
		Application.Quit();
	}
}
