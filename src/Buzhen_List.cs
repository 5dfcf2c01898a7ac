/*
 * Keeps nine slot children named "1" to "9", each with a BuZhenClick whose RoleId is -1 when the
 * slot is empty. Heads are built as 85x85 sprites under those slots. Role id 0 takes the main
 * player's avatar head, and any other id takes its head from the role table. After a load or a
 * move, Set_num_show packs the occupied slot numbers for the marker display, and getinwar sends
 * the head count to the manager. ReplaceList and PublicRe keep the sprite's previous name in ReId,
 * which GetReplaceID returns.
 */
using UnityEngine;

public class Buzhen_List : MonoBehaviour {
	public UIAtlas head;
	public int[] BuZhenPos;
	private int WarCount;
	public int inwarcount;
	public int MaxWarCount;
	private string ReId;
	/// <summary>
	/// Returns the count cached by the last GetIsFull call, or 0 if it has not been called.
	/// </summary>
	public int GetInWarCount(){
		return WarCount;
	}
	public void SetMaxWarCount(int _maxWarCount){
		MaxWarCount = _maxWarCount;
	}
	void Start () {
	}
	void getinwar(){
		int incount = 0;
		for(int i = 0; i < 9; i ++){
			Transform show = transform.FindChild((i + 1).ToString());
			BuZhenClick buzhenClick = show.GetComponent<BuZhenClick>();
			if(buzhenClick.RoleId != -1){
				incount ++;
			}
		}
		inwarcount = incount;
		UISystemManager.uiManager.gdUI.get_buzhen().set_men_num(inwarcount);
		
	}
	/// <summary>
	/// 是否可以进入
	/// </summary>
	public bool GetIsFull(){
		// Recounts on every call and returns true once the count reaches MaxWarCount, for example
		// 5 filled with a maximum of 5.
		WarCount = 0;
		for(int i = 0; i < 9; i ++){
			Transform show = transform.FindChild((i + 1).ToString());
			BuZhenClick buzhenClick = show.GetComponent<BuZhenClick>();
			if(buzhenClick.RoleId != -1){
				WarCount ++;
			}
		}
		if(WarCount >= MaxWarCount)return true;
		return false;
	}
	public void SetBuZhenList(int[] _pos){
		BuZhenPos = _pos;
		// Index i of _pos fills slot i+1. CreateRole skips -1 entries, so those slots are left as
		// they were.
		for(int i = 0; i < _pos.Length; i ++){
			CreateRole(_pos[i], i);
		}
		Set_num_show();
	}
	public void Set_num_show(){
		// Holds occupied slot numbers in slot order, padded with -1; slots 2 and 7 filled gives
		// {2,7,-1,-1,-1}.
		int[] _icon_save = new int[5];
		int index = 0;
		for(int i = 0; i < 9; i ++){
			// Reads children by order here while other methods look slots up by name, so children
			// 0 to 8 must be slots 1 to 9.
			int id = transform.GetChild(i).GetComponent<BuZhenClick>().RoleId;
			if(id != -1){
				_icon_save[index] = i+1;
				index ++;
			}
		}
		if(index < 5){
			for(; index < 5; index ++){
				_icon_save[index] = -1;
			}
		}
		UISystemManager.uiManager.gdUI.show_num(_icon_save);

		getinwar();
	}
	/// <summary>
	/// 生成角色
	/// </summary>
	/// <param name="_RoleId">角色Id.</param>
	/// <param name="_parent">父物体Index.</param>
	void CreateRole(int _RoleId, int _parent){
		if(_RoleId == -1){
			return;
		}
		int Id = _RoleId;
		GameObject go = new GameObject();
		go.layer = 8;
		
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.atlas = head;
		// Id 0 means the player's own character, so its sprite is named "0" instead of a table id.
		if(_RoleId == 0){
			CMainData m = _System.gamedate.GetMainDate();
			sprite.spriteName = _System.pubElemt.GetHeadName(m.avataId);
			go.transform.parent = GetChild(_parent);
			go.transform.localPosition = new Vector3(0, 0, -1);
			go.transform.localScale = new Vector3(85, 85, 1);
			go.name = _RoleId.ToString();
		}else{
			RoleInfo info = _System.dateBase.roleInfo[Id];
			sprite.spriteName = info.headName;
			go.transform.parent = GetChild(_parent);
			go.transform.localPosition = new Vector3(0, 0, -1);
			go.transform.localScale = new Vector3(85, 85, 1);
			go.name = info.id.ToString();
		}
		// The slot's BuZhenClick takes the role id and the sprite's name, which for a non-zero id
		// is the table entry's id.
		BuZhenClick _click = go.transform.parent.GetComponent<BuZhenClick>();
		if(_click == null)return;
		_click.SetListType(BuZhenManager.ListType.buzhen);
		_click.Tex = go.name;
		_click.RoleId = _RoleId;
	}
	Transform GetChild(int _index){
		return transform.FindChild((_index + 1).ToString());
	}
	public void SetBuZhenList(int _pos, int _parent){
		CreateRole(_pos, _parent);
	}
	/// <summary>
	/// Moves a head by building a new sprite under _parent, destroying the first child of _stparent
	/// and marking that slot empty, then refreshing the markers and count.
	/// </summary>
	public void SetBuZhenList(int _stparent, int _pos, int _parent){
		CreateRole(_pos, _parent);
		
		Transform child = GetChild(_stparent);
		UISystemManager.uiManager.DestroyResources(child.GetChild(0).gameObject);
		
		BuZhenClick buzhenclick = child.GetComponent<BuZhenClick>();
		buzhenclick.RoleId = -1;
		buzhenclick.Tex = "-1";
		Set_num_show();
	}
	/// <summary>
	/// 替换角色
	/// </summary>
	public void ReplaceList(int _id, int _parent){
		// Reuses the sprite already in the slot, so the slot must be occupied.
		Transform replace = GetChild(_parent);
		Transform reTran = replace.GetChild(0);
		UISprite sp = reTran.GetComponent<UISprite>();
		sp.atlas = head;
		if(_id == 0){
			sp.spriteName = _System.pubElemt.GetHeadName(_System.gamedate.GetMainDate().avataId);
		}else{
			RoleInfo info = _System.dateBase.roleInfo[_id];
			sp.spriteName = info.headName;
		}
		ReId = reTran.name;
		reTran.name = _id.ToString();
		
		BuZhenClick _click = replace.GetComponent<BuZhenClick>();
		if(_click == null)return;
		_click.SetListType(BuZhenManager.ListType.buzhen);
		_click.Tex = _id.ToString();
		_click.RoleId = _id;
	}
	public string GetReplaceID(){
		return ReId;
	}
	/// <summary>
	/// Each PublicRe call overwrites ReId, so afterwards it holds the end slot's old sprite name.
	/// </summary>
	public void TwoReplaceList(int _startID, int _startParent, int _endId, int _endParent){
		Transform startParent = GetChild(_startParent);
		Transform startTran = startParent.GetChild(0);
		UISprite startRole = startTran.GetComponent<UISprite>();
		PublicRe(_startID, startRole, startTran, startParent);
		
		Transform endParent = GetChild(_endParent);
		Transform endTran = endParent.GetChild(0);
		UISprite endRole = endTran.GetComponent<UISprite>();
		PublicRe(_endId, endRole, endTran, endParent);
	}
	void PublicRe(int _startID, UISprite u, Transform Stran_, Transform _Stran){
		u.atlas = head;
		if(_startID == 0){
			CMainData m = _System.gamedate.GetMainDate();
			u.spriteName = _System.pubElemt.GetHeadName(m.avataId);
		}else{
			RoleInfo info = _System.dateBase.roleInfo[_startID];
			u.spriteName = info.headName;
		}
		ReId = Stran_.name;
		Stran_.name = _startID.ToString();
		
		BuZhenClick _click = _Stran.GetComponent<BuZhenClick>();
		if(_click == null)return;
		_click.SetListType(BuZhenManager.ListType.buzhen);
		_click.Tex = _startID.ToString();
		_click.RoleId = _startID;
	}
}
