/*
 * Drives the legion war screens from server replies. Each Handle method takes an ISFSObject,
 * stores part of it in fields, and rebuilds or opens child UI under this transform. Ranking
 * replies fill m_rankList, and UpdateRankList turns that list into rank rows under whichever of
 * Signup_UI or Waring_UI is open. SetState keeps the war state and a win/lose flag, which the
 * later battle handlers read to pick the next server request. The result reply fills m_resultData
 * before Result_UI is created, because that screen reads it on Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

public class ArmywarManager : MonoBehaviour 
{	
	/// <summary>
	/// One ranking row. Whatever kind of ranking it came from, name_1 fills the row's main label
	/// and name_2 its sub label.
	/// </summary>
	public class RankItemInfo
	{
		public int rank;
		public string name_1;
		public string name_2;
		public int country;
		public int socre;
	}
	
	/// <summary>
	/// Names name_1 as the legion name and name_2 as the leader, matching how SetArmyRankList fills
	/// them.
	/// </summary>
	public class RankItemInfoArmy : RankItemInfo
	{
		public string ArmyName{
			get{
				return name_1; 
			}set{
				name_1 = value;
			}
		}
		public string LeaderName{
			get{
				return name_2; 
			}set{
				name_2 = value;
			}
		}
	}
	
	/// <summary>
	/// The roles are swapped from the army view: name_1 is the player's name and name_2 the legion,
	/// as SetPersonalRankList fills them.
	/// </summary>
	public class RankItemInfoPersonal : RankItemInfo
	{
		public int userId;
		public int roleId;
		public string ArmyName{
			get{
				return name_2; 
			}set{
				name_2 = value;
			}
		}
		public string Name{
			get{
				return name_1; 
			}set{
				name_1 = value;
			}
		}
	}
	
	/// <summary>
	/// Members follow the server's numbering, because SetState casts the received integer directly:
	/// 0 is signup and 4 is finish.
	/// </summary>
	public enum WAR_STATE
	{
		signup,
		choose,
		battling,
		battle_end,
		finish,
		unknown,
	}
	
	/// <summary>
	/// Rank rows are named item_ plus a zero-padded index, so the grid sorts them in list order.
	/// </summary>
	public const string RANK_ITEM_PREP = "item_";
	/// <summary>
	/// Holds the top three names plus the player's own rank and score, once for the legion ranking
	/// (army) and once for the personal one (me).
	/// </summary>
	public class ResultData
	{
		public class Info
		{
			public string first;
			public string second;
			public string third;
			public int rank;
			public int score;
		}
		public Info army = new Info();
		public Info me = new Info();
	}
	/// <summary>
	/// Null until HandleGetLegionWarResult runs; each result reply replaces it.
	/// </summary>
	private ResultData m_resultData;
	public class WarEnrollInfo
	{
		public List<string> enroll;
		public List<string> unEnroll;
		public int legionMemberCount;
	}
	private WarEnrollInfo EnrollInfo;
	/// <summary>
	/// Set only by SetState when the reply holds fightingState; otherwise it keeps its last value,
	/// which the battle handlers read.
	/// </summary>
	private bool m_isLose;
	
	/// <summary>
	/// Holds RankItemInfo entries for whichever ranking arrived last; army and personal replies
	/// share and overwrite it.
	/// </summary>
	private ArrayList m_rankList = new ArrayList();
	private WAR_STATE m_state = WAR_STATE.unknown;
	public void SetState(ISFSObject result)
	{
		if(result.ContainsKey("legionWarState"))
		{
			m_state = (WAR_STATE) (0 + result.GetInt("legionWarState"));
		}
		else
		{
			m_state = WAR_STATE.unknown;
		}
		if(result.ContainsKey("fightingState"))
		{
			// Any value other than 1 marks a loss, not just 2.
			int fightingState = result.GetInt("fightingState"); // 1胜利、２失败
			if(fightingState == 1)
			{
				m_isLose = false;
			}
			else
			{
				m_isLose = true;
			}
		}
	}
	
	public WAR_STATE GetState()
	{
		return m_state;
	}
	
	public void SetArmyRankList(ISFSObject result)
	{
		// Cleared first, so an empty list in the reply leaves no rows to show.
		m_rankList.Clear();
		
		ISFSArray list = result.GetSFSArray("list");
		foreach(ISFSObject obj in list)
		{
			RankItemInfo info = new RankItemInfo();
			info.country = obj.GetInt("contryId");
			info.rank = obj.GetInt("rankId");
			info.name_1 = obj.GetUtfString("legionName");
			info.name_2 = obj.GetUtfString("legionUserRoleName");
			info.socre = obj.GetInt("warExploit");
			m_rankList.Add(info);
		}
	}
	
	/// <summary>
	/// Same as SetArmyRankList, but the player's name goes into name_1 so it shows as the row's
	/// main text.
	/// </summary>
	public void SetPersonalRankList(ISFSObject result)
	{
		m_rankList.Clear();
		
		ISFSArray list = result.GetSFSArray("list");
		foreach(ISFSObject obj in list)
		{
			RankItemInfo info = new RankItemInfo();
			info.country = obj.GetInt("contryId");
			info.rank = obj.GetInt("rankId");
			info.name_1 = obj.GetUtfString("userRoleName");
			info.name_2 = obj.GetUtfString("legionName");
			info.socre = obj.GetInt("warExploit");
			m_rankList.Add(info);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	
	/// <summary>
	/// Redraws the ranking from m_rankList under whichever screen is open. Signup_UI wins if both
	/// exist, and nothing happens if neither does.
	/// </summary>
	public void UpdateArmyRankList()
	{
		Transform uiTran;
		if((uiTran = transform.FindChild("Signup_UI")) != null)
		{
			Transform rankTran = uiTran.FindChild("ArmyRank");
			Transform listTran = rankTran.FindChild("List");
			Transform barTran = rankTran.FindChild("Scroll Bar");
			UpdateRankList(listTran, false);
			
		}
		else if((uiTran = transform.FindChild("Waring_UI")) != null)
		{
			Transform rankTran = uiTran.FindChild("Content").FindChild("ArmyRank");
			Transform listTran = rankTran.FindChild("List");
			Transform barTran = rankTran.FindChild("Scroll Bar");
			UpdateRankList(listTran, true);
		}
		
	}
	
	public void UpdatePersonalRankList()
	{
		Transform uiTran;
		if((uiTran = transform.FindChild("Signup_UI")) != null)
		{
			Transform rankTran = uiTran.FindChild("PersonalRank");
			Transform listTran = rankTran.FindChild("List");
			Transform barTran = rankTran.FindChild("Scroll Bar");
			
			UpdateRankList(listTran, false);
			
		}
		else if((uiTran = transform.FindChild("Waring_UI")) != null)
		{
			Transform rankTran = uiTran.FindChild("Content").FindChild("PersonalRank");
			Transform listTran = rankTran.FindChild("List");
			Transform barTran = rankTran.FindChild("Scroll Bar");
			UpdateRankList(listTran, true);
		}
	}
	
	/// <summary>
	/// Replaces all rows under listTran with one Rank_Item instance per m_rankList entry, then asks
	/// the grid to lay them out again.
	/// </summary>
	public void UpdateRankList(Transform listTran, bool resize)
	{
		if(listTran == null)
		{
			return;
		}
		
		// The Waring_UI list needs a different clip area. The first and third clipRange values are
		// kept; the second and fourth are set to -128 and 330.
		if(resize)
		{
			UIPanel panel = listTran.GetComponent<UIPanel>();
			Vector4 clip = panel.clipRange;
			panel.clipRange = new Vector4(clip.x, -128, clip.z, 330);
		}
		
		// Every existing child goes, so rows from the other ranking don't remain.
		ClearChild(listTran);
		GameObject pb = Resources.Load("UI/Armywar/Rank_Item") as GameObject;
		
		for(int i = 0; i < m_rankList.Count; ++i)
		{
			// instantiate
			GameObject obj = Instantiate(pb) as GameObject;
			// With 12 rows the pad width is 2, so row 3 is named item_03.
			obj.name = RANK_ITEM_PREP + i.ToString().PadLeft(m_rankList.Count.ToString().Length, '0');
			
			Transform tran = obj.transform;
			tran.parent = listTran;
			tran.localScale = pb.transform.localScale;
			tran.localPosition = pb.transform.localPosition;
			tran.name = obj.name;
			
			// set data
			RankItemInfo itemInfo = (RankItemInfo)m_rankList[i];
			tran.FindChild("first").GetComponent<UILabel>().text = itemInfo.name_1;
			tran.FindChild("sub").GetComponent<UILabel>().text = itemInfo.name_2;
			tran.FindChild("count").GetComponent<UILabel>().text = itemInfo.socre.ToString();
			tran.FindChild("country").GetComponent<UISprite>().spriteName = _System.pubElemt.GetRoleCity(itemInfo.country);
			tran.FindChild("rank").GetComponent<ImageNumber>().SetNum(itemInfo.rank);
		}
		listTran.GetComponent<UIGrid>().repositionNow = true;
	}	
	
	/// <summary>
	/// Does nothing if a child with that name exists. Otherwise removes every child except Main_UI
	/// and instruction, then loads the named Armywar screen.
	/// </summary>
	void CreateUI(string name)
	{
		if(transform.FindChild(name) != null)
		{
			return;
		}
		ClearChild(transform, "Main_UI", "instruction");
		{
			Transform uiTran = UISystemManager.uiManager.GetLoadUI("Armywar", transform, name,false);
		}
	}
	
	/// <summary>
	/// Passes the reply to whichever screen is open for its header data, then rebuilds that
	/// screen's army list. With neither screen open, listTran stays null and only m_rankList is
	/// updated.
	/// </summary>
	public void HandleGetArmyListRequest(ISFSObject result)
	{
		Transform listTran = null;
		bool resize = false;
		
		Transform tran;
		if((tran = transform.FindChild("Signup_UI")) != null)
		{
			tran.GetComponent<ArmywarSignupUI>().SetDataFromSfs(result);
			listTran = transform.FindChild("Signup_UI").FindChild("ArmyRank").FindChild("List");
		}
		else if((tran = transform.FindChild("Waring_UI")) != null)
		{
			tran.GetComponent<ArmywarWaringUI>().SetBasicDataFromSfs(result);
			listTran = transform.FindChild("Waring_UI").FindChild("Content").FindChild("ArmyRank").FindChild("List");
			resize = true;
		}
		
		SetArmyRankList(result);
		UpdateRankList(listTran, resize);
	}

	public void HandleGetPersonalListRequest(ISFSObject result)
	{
		Transform listTran = null;
		bool resize = false;
		
		Transform tran;
		if((tran = transform.FindChild("Signup_UI")) != null)
		{
			tran.GetComponent<ArmywarSignupUI>().SetDataFromSfs(result);
			listTran = transform.FindChild("Signup_UI").FindChild("PersonalRank").FindChild("List");
		}
		else if((tran = transform.FindChild("Waring_UI")) != null)
		{
			transform.FindChild("Waring_UI").GetComponent<ArmywarWaringUI>().SetBasicDataFromSfs(result);
			listTran = transform.FindChild("Waring_UI").FindChild("Content").FindChild("PersonalRank").FindChild("List");
			resize = true;
		}
		
		SetPersonalRankList(result);
		UpdateRankList(listTran, resize);
	}
	
	public void HandleChoosingRequest(ISFSObject result)
	{
		SetState(result);
		// Once the war has reached finish, the result is requested instead of updating the choose
		// list.
		if(m_state == WAR_STATE.finish)
		{
			_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarResult", false);
		}
		else
		{
			Transform tran;
			if((tran = transform.FindChild("Waring_UI")) != null)
			{
				tran.GetComponent<ArmywarWaringUI>().SetBasicDataFromSfs(result);
				tran.GetComponent<ArmywarWaringUI>().SetChooseList(result);
			}
		}
	}
	
	/// <summary>
	/// Picks the screen from the war state. States 0, -1 and 4 always show signup; otherwise
	/// enrolled players get Waring_UI and the rest get signup.
	/// </summary>
	public void HandleGetRegionWarStateRequest(ISFSObject result)
	{
		int legionWarState = result.GetInt("legionWarState");
		bool isInEnroll = result.GetBool("isInEnroll");
		
		ClearChild(transform, "Main_UI", "instruction");
		
		if(legionWarState == 0 || legionWarState == -1 || legionWarState == 4)
		{
			
			UIManager.CreateAssestUnique("UI/Armywar/Signup_UI", 
			                             string.Empty, 
			                             transform);
		}
		else if(isInEnroll)
		{
			UIManager.CreateAssestUnique("UI/Armywar/Waring_UI", 
			                             string.Empty, 
			                             transform);
		}
		else
		{
			UIManager.CreateAssestUnique("UI/Armywar/Signup_UI", 
			                             string.Empty, 
			                             transform);
		}
		
		// After a win, HandleBattleCloseRequest leaves this flag set, so the result is requested
		// once here and the flag is then cleared.
		if(UISystemManager.uiManager.m_haveResultTips)
		{
			_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarResult", false);
			UISystemManager.uiManager.m_haveResultTips = false;
		}
	}
	
	public ResultData GetResultData()
	{
		return m_resultData;
	}
	
	/// <summary>
	/// Only ranks 1 to 3 are kept and other entries are skipped. A rank missing from the reply
	/// leaves its name null.
	/// </summary>
	public void HandleGetLegionWarResult(ISFSObject result)
	{
		m_resultData = new ResultData();
		m_resultData.army.rank = result.GetInt("myLegionRankId");
		m_resultData.army.score = result.GetInt("myLegionWarExploit");
		m_resultData.me.rank = result.GetInt("myRankId");
		m_resultData.me.score = result.GetInt("myWarExploit");
		
		ISFSArray rankArray;
		rankArray = result.GetSFSArray("legion");
		foreach(ISFSObject obj in rankArray)
		{
			int rank = obj.GetInt("rankId");
			string name = obj.GetUtfString("name");
			switch(rank)
			{
			case 1:
				{
					m_resultData.army.first = name;
			break;
			}
			case 2:
			{
				m_resultData.army.second = name;
				break;
			}
			case 3:
			{
				m_resultData.army.third = name;
				break;
			}
			default:
			break;
			}
		}
		
		rankArray = result.GetSFSArray("personal");
		foreach(ISFSObject obj in rankArray)
		{
			int rank = obj.GetInt("rankId");
			string name = obj.GetUtfString("name");
			switch(rank)
			{
			case 1:
			{
				m_resultData.me.first = name;
				break;
			}
			case 2:
			{
				m_resultData.me.second = name;
				break;
			}
			case 3:
			{
				m_resultData.me.third = name;
				break;
			}
			default:
			break;
			}
		}
		
		// Created after m_resultData is filled, because ArmywarResultUI reads it in Start.
		UIManager.CreateAssestUnique("UI/Armywar/Result_UI", 
		                             string.Empty, 
		                             transform);
		
	}
	
	/// <summary>
	/// Relies on m_isLose from an earlier SetState. A win shows Loading_atk and requests the fight
	/// data; a loss requests the war list.
	/// </summary>
	public void HandleBattleResultRequest(ISFSObject result)
	{
		if(!m_isLose)
		{
			UIManager uiM = UISystemManager.uiManager;
			uiM.GetLoadUI(uiM.transform, "Loading_atk",false);
			_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarFightingData", false);
		}
		else
		{
			_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarList", false);
		}
	}
	
	/// <summary>
	/// A loss asks for the result now. A win defers it by setting m_haveResultTips, which
	/// HandleGetRegionWarStateRequest consumes.
	/// </summary>
	public void HandleBattleCloseRequest(ISFSObject result)
	{
		if(m_isLose)
		{
			_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarResult", false);
		}
		else
		{
			UISystemManager.uiManager.m_haveResultTips = true;
		}
	}
	
	/// <summary>
	/// Copies the enrolled and not-enrolled name lists and the member count, then opens the tip
	/// screen with them.
	/// </summary>
	public void ViewTypeRequest(ISFSObject result)
	{
		EnrollInfo = new WarEnrollInfo();
		EnrollInfo.legionMemberCount = result.GetInt("legionMemberCount");
		EnrollInfo.enroll = new List<string>();
		foreach(string name in result.GetSFSArray("enroll"))
		{
			EnrollInfo.enroll.Add(name);
		}
		EnrollInfo.unEnroll = new List<string>();
		foreach(string name in result.GetSFSArray("unEnroll"))
		{
			EnrollInfo.unEnroll.Add(name);
		}
		OnClickViewType();
	}
	
	/// <summary>
	/// Returns if ArmyTip is already open, so a new reply does not refresh an open tip.
	/// </summary>
	public void OnClickViewType()
	{
		Transform tran = transform.FindChild("ArmyTip");
		if(tran != null)
		{
			return;
		}
		Transform mAttrTran = UISystemManager.uiManager.GetLoadUI("ArmyGroup", transform, "ArmyTip",false);
		if(mAttrTran != null)
		{
			HelpUIinfo mHelpInfo = mAttrTran.GetComponent<HelpUIinfo>();
			mHelpInfo.SetRegistrationTypeInfo(EnrollInfo);
		}
	}
	
	/// <summary>
	/// Destroys every direct child of tran whose name is not in excepts; a null tran does nothing.
	/// Children are gathered before any Destroy call. Unity removes destroyed objects at frame end,
	/// so they still count as children until then.
	/// </summary>
	public static void ClearChild(Transform tran, params string[] excepts)
	{
		List<GameObject> trashBin = new List<GameObject>();
		
		Dictionary<string, bool> exceptDict = new Dictionary<string, bool>();
		if(excepts != null)
		{
			for(int i=0; i<excepts.Length; i++)
			{
				exceptDict[excepts[i]] = true;
			}
		}
		
		if(tran == null)
		{
			return;
		}
		
		for(int i = 0; i < tran.GetChildCount(); ++i)
		{
			if(exceptDict.ContainsKey(tran.GetChild(i).name))
			{
				continue;
			}
			trashBin.Add(tran.GetChild(i).gameObject);
		}
		for(int i = 0; i < trashBin.Count; ++i)
		{
			Destroy(trashBin[i]);
		}
	}
	
}
