/*
 * Holds one tab of the player's inventory and draws it as pages of item cells. A server reply is
 * fed to SetDataFromSfs, which rebuilds bagList, and UpdateShowData then resizes the page set,
 * fills the cells and selects one. ClickItem maps a clicked cell's name back to a list index and
 * fills the detail labels. Sell, use and compound requests remember the selected index, and their
 * reply handlers update counts in place or re-request the whole tab. Start must run first, since
 * every drawing method uses what it caches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

public class BagManager : MonoBehaviour {
	public enum ToolType{
		tool=1,
		equitment=2,
		material=3,
		jewel=4
	};
	/// <summary>
	/// One inventory entry. exist turns false once the count drops to zero, after which ClickItem
	/// treats the cell as empty.
	/// </summary>
	public class GoodsInfo{
		public string toolIndexName;//物品图标名称
		public int type=1;//类型（1.道具2.装备）
		public int count;//数量
		public int myToolId;//物品编号
		public bool exist;//物品存在的有效标志
		public bool canUse;//是否可被使用的标记
		public bool canCompound;//物品是否可以被合成
	};
	public class EquipInfo : GoodsInfo{
		public int level;//强化等级
		public int fengmo;//封魔阶段
		public ArrayList jewlList = new ArrayList();//装备镶嵌玉石列表
		public Dictionary<string,double> attrs = new Dictionary<string, double>();//属性名<->属性值 对
	};
	public static string SELL_BTN = "Sell_Btn";
	/// <summary>
	/// Cell names are this prefix plus a 1-based cell number, and page names are PAGE_PRE plus a
	/// 1-based page number; ClickItem and UpdateCellCount build and parse these names.
	/// </summary>
	public static string ITEM_PRE = "item_";
	public UIAtlas EQUIP_ATLAS;
	public UIAtlas TOOL_ATLAS;
	public UIAtlas MATERIAL_ATLAS;
	public UIAtlas JEWL_ATLAS;
	//-------------- 物品描述name值 ---------------
	public string DESC_NAME="Name";
	public string Desc_level = "level";
	public string DESC_ATTR="Attribute";
	public string DESC_DESC="Description";
	public string CELL_ICON="icon";
	public string CELL_COUNT="count";
	public string PAGE_PAGE="UI/Bag/Page";
	public string LIST="List";
	public string PAGES="Pages";
	public string PAGE_PRE="Page_";
	public string ITEM_SELECTED_EDGE="Item_Selected_Edge";
	public string PAGE_NUM="PageNum";
	public string[] EquipSubTyp;
	public Dictionary<string,string> ATTR_KEY_MAP;
	public BoxCollider m_UseBtnCollider;//使用按钮对象的碰撞块
	public UISlicedSprite m_UseBtnBg;
	public UILabel m_UseLabel;
	public BoxCollider m_compoundBtnCollider;//合成按钮对象的碰撞块
	public UISlicedSprite m_compoundBtnBg;
	public UILabel m_compoundBtnLabel;
	/// <summary>
	/// The index math in ClickItem, UpdateCellCount and UpdateShowData relies on each page having
	/// exactly this many cell children.
	/// </summary>
	public int CELL_COUNT_PER_PAGE=21;//每页的格子数量
	ArrayList bagList;//接收到的背包物品列表
	Dictionary<int,int> bagMap;//<<pos,count>>

	/// <summary>
	/// Set from the last entry SetUnitData parsed. It picks the icon atlas and the tab to reload
	/// after compounding, and stays unchanged when the list arrives empty.
	/// </summary>
	ToolType type = ToolType.tool;//显示类型
	int curSelected=-1;//当前所在的页下标-1
	int sellCount=0;//需要出售的物品数量
	int sellSelect=0;//出售物品的位置
	int useSelect=0;//使用物品的位置
	int pageCount=1;
	int compoundSelect=0;//被选中合成的物品
	UILabel nameLabel;//物品名
	UILabel levelLabel;
	UILabel attrLabel;//物品属性
	UILabel descLabel;//物品描述
	UILabel strength_tx;
	Transform pagesTransform;//所有子页面父物体的transform
	Transform listTransform;
	Transform cellSelectedEdge;
	Transform sellBtnTransform;
	UILabel pagenumLabel;//当前页号
	/// <summary>
	/// myToolId of the item sent for compounding. When the reloaded list still contains it,
	/// SetCellGoods records its page and cell so the refresh reselects it, then zeroes this.
	/// </summary>
	int m_oldMyToolId=0;
	int m_initShowPage=0;
	int m_initShowCell=0;
	/// <summary>
	/// EquipSubTyp is indexed by the item's subType, with index 0 left empty. ATTR_KEY_MAP pairs
	/// each server attribute field with the label shown in the description.
	/// </summary>
	public BagManager(){
		bagList = new ArrayList();
		bagMap = new Dictionary<int, int>();
		EquipSubTyp = new string[]{string.Empty,"剑","刀","大刀","枪","扇","拳套","弓","武护甲","文护甲","项链","首饰"};
		Dictionary<string,string> t = new Dictionary<string, string>();
		t.Add("hitPoint","血");
		t.Add("attack","攻击");
		t.Add("defense","防御");
		t.Add("power","武");
		t.Add("command","统");
		t.Add("intelligence","智");
		t.Add("fight","斗志");
		t.Add("hitRate","命中率");
		t.Add("critRate","暴击率");
		t.Add("dodgeRate","躲避率");
		t.Add("hurtAdd","伤害加成");
		t.Add("hurtAvoidance","伤害减免");
		t.Add("fight_speed","战意");
		ATTR_KEY_MAP = t;
		bagList = new ArrayList();
	}
	/// <summary>
	/// Finds the detail labels and list parts by child name, takes the starting page count from the
	/// pages already in the scene, and clears the selection.
	/// </summary>
	void Start () {
		nameLabel = transform.FindChild(DESC_NAME).GetComponent<UILabel>();
		strength_tx = transform.FindChild("ui").FindChild("strength").GetComponent<UILabel>();
		levelLabel = transform.FindChild(Desc_level).GetComponent<UILabel>();
		attrLabel = transform.FindChild(DESC_ATTR).GetComponent<UILabel>();
		descLabel = transform.FindChild(DESC_DESC).GetComponent<UILabel>();
		pagenumLabel = transform.FindChild(PAGE_NUM).GetComponent<UILabel>();
		sellBtnTransform = transform.FindChild(SELL_BTN);
		listTransform = transform.FindChild(LIST);
		pagesTransform = listTransform.FindChild(PAGES);
		cellSelectedEdge = listTransform.FindChild(ITEM_SELECTED_EDGE);
		pageCount = pagesTransform.GetChildCount();
		ResetSelectedState();
	}
	/// <summary>
	/// Replaces the list only; nothing on screen changes until UpdateShowData is called.
	/// </summary>
	public void SetDataFromSfs(ISFSObject result){
		ISFSArray resultList = result.GetSFSArray("list");	//获取物品的列表
		bagList.Clear();
		foreach(ISFSObject unit in resultList){
			SetUnitData(unit);
		}
	}
	/// <summary>
	/// Converts one server record into a GoodsInfo, or into an EquipInfo for type 2 with
	/// attributes, jewel names, level and fengmo, and appends it. Integer flags become true for any
	/// non-zero value.
	/// </summary>
	public void SetUnitData(ISFSObject unit){
		int type = unit.GetInt("type");
		string toolIndexName = unit.GetUtfString("toolIndexName");
		int count = unit.GetInt("count");
		int myToolId = unit.GetInt("myToolId");
		int canUse = unit.GetInt("canUse");
		int canCompound = unit.GetInt("canCompound");
		GoodsInfo info=null;
		if(type == (int)ToolType.equitment){
			EquipInfo equip = new EquipInfo();
			foreach(KeyValuePair<string,string> pair in ATTR_KEY_MAP){
				// Only attributes the record actually contains are stored, so the description
				// lists just those.
				if(unit.ContainsKey(pair.Key))
					equip.attrs.Add(pair.Key,unit.GetDouble(pair.Key));
			}
			string[] jewls = unit.GetUtfStringArray("jewls");
			foreach(string target in jewls){
				equip.jewlList.Add(target);
			}
			equip.level = unit.GetInt("level");
			equip.fengmo = unit.GetInt("fengmo");

			info = equip;
		}else{
			info = new GoodsInfo();
		}
		info.count = count;
		info.toolIndexName = toolIndexName;
		info.type = type;
		info.myToolId = myToolId;
		info.exist = true;
		info.canUse = canUse==0?false:true;
		info.canCompound = canCompound==0?false:true;
		bagList.Add(info);
		this.type = (ToolType)type;
	}
	public void UpdateShowData(){
		ResetSelectedState();
		// Whole pages needed plus one, so 25 items give 2 pages, while 21 items give 2 and 0 items
		// give 1, leaving an empty page after a full one.
		int allCount = bagList.Count/CELL_COUNT_PER_PAGE+1;
		while(pageCount>allCount){
			UISystemManager.uiManager.DestroyResources(pagesTransform.GetChild(pageCount-1).gameObject);
			--pageCount;
		}
		// New pages are cloned from the first page, so they carry the same cell children.
		GameObject page =pagesTransform.GetChild(0).gameObject;
		while(pageCount<allCount){
			AddPage(page);
		}
		pagesTransform.GetComponent<UIGrid>().repositionNow = true;
		//------------------
		UIAtlas atlas = null;
		switch(type){
		case ToolType.equitment:atlas = EQUIP_ATLAS;break;//装备
		case ToolType.tool:atlas = TOOL_ATLAS;break;//道具
		case ToolType.material:atlas = MATERIAL_ATLAS;break;//材料
		case ToolType.jewel:atlas = JEWL_ATLAS;break;//玉石
		default:break;
		}
		// 设置各个格子 的信息（null表示空格）null对象当于不可见
		int curCount = 0;
		int pageIndex=0;
		int cellIndex=0;
		// Defaults to cell 1 of page 1 unless SetCellGoods finds the item remembered in
		// m_oldMyToolId.
		m_initShowCell = 1;
		m_initShowPage = 1;
		//----------- 每页的情况 -----
		for(pageIndex=0;pageIndex<pageCount &&curCount<bagList.Count;++pageIndex){
			Transform pages = pagesTransform.GetChild(pageIndex);
			//------------ 每页中每个单位的情况 -----
			for(cellIndex=0;cellIndex<pages.childCount && curCount<bagList.Count;++curCount,++cellIndex){
				Transform Unit = pages.GetChild(cellIndex);
				SetCellGoods(cellIndex,pages,atlas,curCount,pageIndex);
			}
		}
		// With 25 items, remainCount is 2*21-25=17 and capa is 4, so cells 4 to 20 of page 2 get
		// hidden icons and counts. With 21 items capa is 0 and the whole extra page is hidden.
		int remainCount = allCount*CELL_COUNT_PER_PAGE-bagList.Count;//计算出多余的条数
		int capa = CELL_COUNT_PER_PAGE-remainCount;			//每页的有效量
		Transform lastPage = pagesTransform.GetChild(pageCount-1);
		for(int i=capa;i<CELL_COUNT_PER_PAGE;++i){//将最后一页多余的格清空
			Transform node = lastPage.GetChild(i);
			node.FindChild(CELL_ICON).GetComponent<UISprite>().enabled = false;
			node.FindChild(CELL_COUNT).GetComponent<UILabel>().enabled = false;
		}
		SetCurPage(m_initShowPage);
		// Scrolls to the page shown in the page label set just above.
		pagesTransform.localPosition = new Vector3(-(m_initShowPage-1)*pagesTransform.GetComponent<UIGrid>().cellWidth,pagesTransform.localPosition.y,pagesTransform.localPosition.z);
		// Selects the chosen cell through the same path as a tap, which also fills the description
		// labels.
		ClickItem(ITEM_PRE+m_initShowCell,PAGE_PRE+m_initShowPage);
	}
	/// <summary>
	/// Draws bagList[goodsIndex] into child cellIndex of the page, taking the sprite name from the
	/// tool table entry keyed by toolIndexName.
	/// </summary>
	public void SetCellGoods(int cellIndex,Transform cells,UIAtlas atlas,int goodsIndex,int pagePos){
		Transform cell1 = cells.GetChild(cellIndex);
		UISprite cellBg1 = cell1.FindChild(CELL_ICON).GetComponent<UISprite>();
		cellBg1.enabled = true;
		cellBg1.atlas = atlas;
		//需要显示的物品格下标
		GoodsInfo goods = (GoodsInfo)bagList[goodsIndex];
		if(goods.myToolId == m_oldMyToolId){
			// cellIndex and pagePos are 0-based, so 1 is added to match the 1-based names
			// ClickItem parses.
			m_initShowCell = cellIndex +1;
			m_initShowPage = pagePos +1;
			m_oldMyToolId = 0;
		}
		Tools too = _System.dateBase.toolinfo[goods.toolIndexName];
		cellBg1.spriteName = too.tu_name;
		UILabel cellCount1 = cell1.FindChild(CELL_COUNT).GetComponent<UILabel>();
		if(goods.count>1){
			cellCount1.enabled = true;
			cellCount1.text = ""+goods.count;
		}else{
			cellCount1.enabled = false;
		}
	}
	/// <summary>
	/// Names the clone after the next page number, e.g. Page_3 when two pages exist, and raises
	/// pageCount, which UpdateShowData's loop needs in order to stop.
	/// </summary>
	public Transform AddPage(GameObject pageGameObject){//增加一页
		GameObject page = GameObject.Instantiate(pageGameObject)as GameObject;
		page.name = PAGE_PRE+(pageCount+1);
		Transform pageTranform = page.transform;
		pageTranform.parent = pagesTransform;
		pageTranform.localScale = Vector3.one;
		pageTranform.localPosition = new Vector3(0,0,-1);
		++pageCount;
		return pageTranform;
	}
	/// <summary>
	/// Fills the four detail labels and shows the use and compound buttons according to the item's
	/// flags. Equipment gets a level line and a colour-tagged attribute list; other types get only
	/// a name and the tool description in the attribute label.
	/// </summary>
	public void SetFormatDescription(GoodsInfo goods){
		string name = string.Empty;
		string level = string.Empty;
		string describe = string.Empty;
		string desc = string.Empty;
		Tools too = _System.dateBase.toolinfo[goods.toolIndexName];
		string[] colorS = _System.pubElemt.GetCol();
		// Quality is 1-based, so quality 1 takes the first colour prefix.
		string quality = colorS[0+(too.quality-1)];
		switch((ToolType)goods.type){
		case ToolType.equitment:
			EquipInfo info = (EquipInfo)goods;
			name = quality + too.name+"（"+EquipSubTyp[too.subType]+"）   ";
			strength_tx.enabled = true;
			level = "Lv"+info.level+" ";
			foreach(KeyValuePair<string,double> pair in info.attrs){
				string key = ATTR_KEY_MAP[pair.Key];
					// The base label is added before every attribute, not once per item.
					describe +="[c4730a]基础:";
				// fight_speed is stored as a fraction and shown as a percent with one decimal, so
				// 0.125 becomes 12.5%. Other attributes are rounded to whole numbers.
				if(pair.Key !="fight_speed"){
					describe +="[000000]"+key+"[00aeef]+"+string.Format("{0:0}",pair.Value)+"[-]   ";
				}else{
					describe +="[000000]"+key+"[00aeef]+"+string.Format("{0:0.0}%",pair.Value*100)+"[-]   ";
				}
			}
			describe +="[c4730a]封魔:[000000]"+info.fengmo+"阶[-]   ";
			if(info.jewlList.Count>0){
				describe +="[c4730a]玉石:[000000]"+info.jewlList.Count+"个[-]   ";
			}
			desc = too.desc;
			break;
		default:	name = colorS[too.quality-1]+too.name;describe = too.desc;break;
		}
		nameLabel.text = name;
		levelLabel.text = level;
		attrLabel.text = describe;
		descLabel.text = desc;
		//----------------
		if(goods.canUse){
			m_UseBtnBg.enabled = true;
			m_UseLabel.enabled = true;
			m_UseBtnCollider.enabled = true;
		}else{
			m_UseBtnBg.enabled = false;
			m_UseLabel.enabled = false;
			m_UseBtnCollider.enabled = false;
		}
		m_compoundBtnCollider.enabled = goods.canCompound;
		m_compoundBtnBg.enabled = goods.canCompound;
		m_compoundBtnLabel.enabled = goods.canCompound;
	}
	// 根据tips内容重组改变内容并返回换行后的效果
	private string sub_plus(string des){
		if(des==string.Empty || des==null){
			return string.Empty;
		}
		int flag = des.IndexOf("+");
		string target = des;
		// Colours from the first plus sign to the end, so "attack+5" becomes
		// "attack[00aeef]+5[-]".
		target = target.Insert(flag,"[00aeef]")+"[-]";
		return target;
	}
	/// <summary>
	/// Static request for one tab's list; the type codes match ToolType.
	/// </summary>
	public static void GetBagList(ToolType type){
		SFSObject parm = new SFSObject();
		parm.PutInt("type",(int)type);//1 道具 type 2.装备 3.材料  4玉石
		_System.netWorld.Sendqestion("Tool.getList",parm,false);
	}
	// 不能穿越层级结构获取到其他对象
	public void ClickItem(string name,string page){//点击某一个格子
		// Cell "item_3" on "Page_2" gives pos 3, bag 2 and cur 21+3-1=23.
		int pos = System.Convert.ToInt32(name.Substring(ITEM_PRE.Length));//格子
		int bag= System.Convert.ToInt32(page.Substring(PAGE_PRE.Length));//页
		int cur = (bag-1)*CELL_COUNT_PER_PAGE+pos-1;	//对应到物品列表的索引
		// Indexes past the list, or entries whose count reached zero, clear the selection. A
		// missing page or cell transform leaves everything as it was.
		if(cur<bagList.Count&&((GoodsInfo)bagList[cur]).exist){
			Transform pageTransform = pagesTransform.FindChild(PAGE_PRE+bag);
			if(pageTransform){
				Transform curCellTransform = pageTransform.FindChild(ITEM_PRE+pos);
				if(curCellTransform){
					cellSelectedEdge.parent = curCellTransform;
					cellSelectedEdge.localPosition = new Vector3(0,0,0);
					cellSelectedEdge.GetComponent<UISprite>().enabled = false;//开始显示
					cellSelectedEdge.GetComponent<UISprite>().enabled = true;//开始显示
					sellBtnTransform.GetComponent<BoxCollider>().enabled = true;//可以出售
					sellBtnTransform.FindChild("Background").GetComponent<UISprite>().enabled = true;
					SetFormatDescription((GoodsInfo)bagList[cur]);
					curSelected = cur;
				}
			}
		}else{
			ResetSelectedState();
		}
	}
	/// <summary>
	/// Without a valid selection, this only clears it. Otherwise it opens the sell dialog prefab as
	/// a child placed in front at z -100, named like the prefab.
	/// </summary>
	public void ClickSell(){
		if(curSelected<0 || curSelected>=bagList.Count){
			ResetSelectedState();
			return;
		}
		string path = "UI/Bag/SellConfirmDlg";
		GameObject go = Resources.Load(path) as GameObject;
		GameObject go1 = Instantiate(go) as GameObject;
		Transform goTransform = go1.transform;
		go1.name = go.name;
		goTransform.name = go.name;
		goTransform.parent = transform;
		goTransform.localPosition = new Vector3(0,0,-100);
		goTransform.localScale = Vector3.one;
	}
	/// <summary>
	/// Sends a use request for one unit of the selected item and remembers its index in useSelect
	/// for OnDoneUse.
	/// </summary>
	public void ClickUse(){
		if(curSelected<0 || curSelected>=bagList.Count){
			ResetSelectedState();
			return;
		}
		GoodsInfo goods = (GoodsInfo)bagList[curSelected];
		SFSObject parm = new SFSObject();
		parm.PutInt("myToolId",goods.myToolId);
		parm.PutInt("useCount",1);
		useSelect = curSelected;
		_System.netWorld.Sendqestion("Tool.useTool",parm,false);
	}
	/// <summary>
	/// Hides the highlight and returns it under the list, empties the detail labels, hides the use
	/// and compound buttons, and sets curSelected to -1.
	/// </summary>
	private void ResetSelectedState(){
		cellSelectedEdge.GetComponent<UISprite>().enabled = false;
		cellSelectedEdge.localPosition = Vector3.zero;
		cellSelectedEdge.parent = listTransform;
		strength_tx.enabled = false;
		levelLabel.text = string.Empty;
		nameLabel.text = string.Empty;
		attrLabel.text = string.Empty;
		descLabel.text = string.Empty;
		levelLabel.text = string.Empty;
		m_UseBtnBg.enabled = false;
		m_UseBtnCollider.enabled = false;
		m_UseLabel.enabled = false;
		m_compoundBtnBg.enabled = false;
		m_compoundBtnCollider.enabled = false;
		m_compoundBtnLabel.enabled = false;
		curSelected=-1;
	}
	/// <summary>
	/// Snapshots the count and the current selection, so OnDoneSell updates the entry that was
	/// selected when the sale started.
	/// </summary>
	public void SetSellData(int count){
		sellCount = count;
		sellSelect = curSelected;
	}
	public void OnDoneSell(){//对出售成功的响应
		// Subtracts the recorded count from the recorded entry and redraws only that cell.
		GoodsInfo goods = (GoodsInfo)bagList[sellSelect];
		goods.count -= sellCount;
		UpdateCellCount(sellSelect);
	}
	// 使用物品后对返回结果的响应
	public void OnDoneUse(ISFSObject result){
		// Takes one unit off, matching the useCount of 1 sent by ClickUse, then shows each string
		// in rndToolTips as a warning.
		GoodsInfo goods = (GoodsInfo)bagList[useSelect];
		goods.count--;
		UpdateCellCount(useSelect);
		ISFSArray warmingSfsArray=result.GetSFSArray("rndToolTips");
		if(warmingSfsArray!=null)
		{
			foreach(string target in warmingSfsArray){
				UISystemManager.uiManager.Load_Tx_Warming((string)target,1);	
			}
		}
	}
	private void UpdateCellCount(int pos){
		// Inverse of the ClickItem index math: pos 23 gives page 23/21+1=2 and cell 23%21+1=3. If
		// either transform is missing, nothing changes.
		int pageIndex = pos/CELL_COUNT_PER_PAGE+1;
		int cellIndex = pos%CELL_COUNT_PER_PAGE+1;
		Transform pageTransform = pagesTransform.FindChild(PAGE_PRE+pageIndex);
		if(pageTransform == null){
			return;
		}
		Transform curCellTransform = pageTransform.FindChild(ITEM_PRE+cellIndex);
		if(curCellTransform == null){
			return;
		}
		GoodsInfo goods = (GoodsInfo)bagList[pos];
		// At zero the cell is blanked, the entry is marked as gone and the selection is cleared;
		// at one only the number is hidden.
		if(goods.count == 0){
			curCellTransform.FindChild(CELL_ICON).GetComponent<UISprite>().enabled = false;
			curCellTransform.FindChild(CELL_COUNT).GetComponent<UILabel>().enabled = false;
			goods.exist = false;
			ResetSelectedState();
		}else if(goods.count == 1){
			curCellTransform.FindChild(CELL_COUNT).GetComponent<UILabel>().enabled = false;
		}else{
			curCellTransform.FindChild(CELL_COUNT).GetComponent<UILabel>().text = ""+goods.count;
			
		}
	}
	public void SetCurPage(int num){
		pagenumLabel.text = num+"/"+pageCount;
	}
	public GoodsInfo GetCurSelectInfo(){
		if(curSelected>=0 && curSelected<bagList.Count){
			return (GoodsInfo)bagList[curSelected];
		}
		return null;
	}
	public void ClickTabEquipment(){
		// Tab buttons only send the request; the shown list changes once its reply is passed to
		// SetDataFromSfs.
		GetBagList(BagManager.ToolType.equitment);
	}
	public void ClickTabMaterial(){
		GetBagList(BagManager.ToolType.material);
	}
	public void ClickProps(){
		GetBagList(BagManager.ToolType.tool);
	}
	public void ClickJewel(){
		GetBagList(BagManager.ToolType.jewel);
	}

	//server response with the compound info of the selected item
	public void OnGetCompoundInfoResponse(ISFSObject result){
		Transform currentTransform = UIManager.CreateAssestUnique("UI/Bag/CompoundConfirmDlg",string.Empty,this.transform);
		currentTransform.GetComponent<CompoundConfirmDlg>().SetInfo(result);
	}
	//click compoundBtn
	public void ClickCompound(){
		if(curSelected<0 || curSelected>=bagList.Count){
			ResetSelectedState();
			return;
		}
		GoodsInfo goods = (GoodsInfo)bagList[curSelected];
		SFSObject parm = new SFSObject();
		parm.PutInt("myToolId",goods.myToolId);
		compoundSelect = curSelected;
		m_oldMyToolId = goods.myToolId;
		_System.netWorld.Sendqestion("Tool.getCompoundInfo",parm,false);
	}
	//cal back by sever(compound success)
	public void OnCompoundToolResponse(ISFSObject result){
		// Removes the compound dialog by its child name, then requests the last loaded tab again
		// so counts reflect the result.
		Transform currentTransform = transform.FindChild("CompoundConfirmDlg");
		GameObject.Destroy(currentTransform.gameObject);
		//success and refresh UI
		switch(type){
		case ToolType.equitment:
			GetBagList(BagManager.ToolType.equitment);
			break;
		case ToolType.jewel:
			GetBagList(BagManager.ToolType.jewel);
			break;
		case ToolType.material:
			GetBagList(BagManager.ToolType.material);
			break;
		case ToolType.tool:
			GetBagList(BagManager.ToolType.tool);
			break;
		default:break;
		}
	}
	//send compound request to server
	public void ConfirmCompound(int count){
		SFSObject parm = new SFSObject();
		// Reads curSelected at confirm time, so the item must still be selected while the dialog
		// is open.
		GoodsInfo goods = (GoodsInfo)bagList[curSelected];
		parm.PutInt("myToolId",goods.myToolId);
		parm.PutInt("count",count);
		_System.netWorld.Sendqestion("Tool.compoundTool",parm,false);
	}
}
