/*
 * Handles clicks on the buttons in the no-legion panels, branching on the clicked object's name.
 * Any unrecognized name is treated as a legion row whose name is its numeric id. The selection is
 * kept in two static fields shared by all instances: kuang, the highlighted frame, and legionId,
 * which the apply and cancel requests use. Switching between the join list and the applied list
 * loads one sub-panel, destroys the other, clears the selection and requests fresh data. Search
 * and the mode toggle rebuild the join list from the cg or all_cg lists on the shared army object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NoArmyGroupClick : MonoBehaviour {

	/// <summary>
	/// kuang 的 UISlicedSprite.spriteName 判断选中与非选中状态
	/// </summary>
	static Transform kuang;
	/// <summary>
	/// A value of -1 means nothing is chosen; apply and cancel do nothing in that state.
	/// </summary>
	static int legionId = -1;

	void OnClick()
	{
		switch(transform.name)
		{
		//军团申请
		case "ApplyJoin":
			SetApplyJoin();
			break;
			//创建军团
		case "CreateArmyGroup":
			SetCreateArmyGroup();
			break;
			//搜索军团
		case "Search":
			SetSearch();
			break;
			//撤销申请
		case "CancelApply":
			SetCancelApply();
			break;
			//军团列表
		case "CreateJoin":
			SetCreateJoin("Join");
			break;
			//已申请列表
		case "HasApplied":
			SetHasApplied("HasAppliedUI");
			break;
			//关闭按钮
		case "Close":
			SetClose();
			break;
			//创建军团
		case "Create":
			SetCreate();
			break;
		case "change_mode":
			set_change_mode();
			break;
		default:
			//军团选择
			SetChoose();
			break;
		}
	}

	private void set_change_mode()
	{
		Transform gou = transform.FindChild("gou");
		UISprite sp = gou.GetComponent<UISprite>();
		JoinManager join = transform.parent.GetComponent<JoinManager>();
		Transform pl = join.GetListTranform();
		// A visible gou means the partial view is showing. Clicking switches to the full list and
		// hides gou, and the else branch switches back.
		if(sp.enabled == true)
		{
			if(UISystemManager.uiManager.army.all_cg.Count == 0)
			{
				// On the first switch to the full view, if all_cg is empty it is pointed at the
				// same list object as cg.
				UISystemManager.uiManager.army.all_cg = UISystemManager.uiManager.army.cg;
			}
			for(int i = pl.childCount ; i > 0 ; i--)
			{
				Destroy(pl.GetChild(i - 1).gameObject);
			}
			join.SetArmyGroupList(UISystemManager.uiManager.army.all_cg);
			join.show_part = false;
			sp.enabled = false;
		}else{
			for(int i = pl.childCount ; i > 0 ; i--)
			{
				Destroy(pl.GetChild(i - 1).gameObject);
			}
			join.SetArmyGroupList(UISystemManager.uiManager.army.cg);
			sp.enabled = true;
			join.show_part = true;
		}
	}
	/// <summary>
	/// Sets the apply join.
	/// </summary>
	private void SetApplyJoin()
	{
		if(legionId == -1)
		{
			return;
		}
		Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
		obj.PutInt("legionId",legionId);
		// Sends a join request for the chosen legion.
		_System.netWorld.Sendqestion("Legion.sendLegionApply",obj,false);
	}
		
	/// <summary>
	/// Clears the shared choice when the chosen row is hidden or removed.
	/// </summary>
	void OnDisable()
	{
		// Only the row that owns the highlighted frame resets it, so disabling any other row
		// leaves the choice intact.
		if(kuang != null && kuang.parent == transform)
		{
			kuang.GetComponent<UISlicedSprite>().spriteName = "btn_choose0";
			kuang = null;
			legionId = -1;
		}
	}

	/// <summary>
	/// Sets the choose.
	/// </summary>
	private void SetChoose()
	{
		// Clicking the row that is already chosen does nothing. Row names must parse as integers
		// here.
		if(legionId == Convert.ToInt32( transform.name))
		{
			return;
		}
		Transform t = transform.FindChild("kuang");
		t.GetComponent<UISlicedSprite>().spriteName = "btn_choose1";
		legionId = Convert.ToInt32( transform.name);
		// The previous frame is set back to the unselected sprite before the new one is stored.
		if(kuang != null)
		{
			kuang.GetComponent <UISlicedSprite>().spriteName = "btn_choose0";
		}
		kuang = t;
		// When the join list is open, the apply button is updated for the newly chosen id.
		Transform o = isHave("Join");
		if(o != null)
		{
			o.parent.GetComponent<NoArmyGroup>().SetApplyJoinType(legionId);
		}
	}

	private void SetHasApplied(string _name)
	{
		// Does nothing if the requested sub-panel is already open.
		if(isHave(_name) != null)
		{
			return;
		}
		legionId = -1;
		// Expects the other sub-panel, Join, to exist under the no-legion panel.
		UISystemManager.uiManager.DestroyResources(GetParent().FindChild("Join").gameObject);
		UISystemManager.uiManager.GetLoadUI("ArmyGroup",GetParent(),"HasAppliedUI",false);
		_System.netWorld.SendQuestionScenceInfo("Legion.getMyLegionApplyList",false);
	}

	private void SetCreateJoin(string _name)
	{
		if(isHave(_name) != null)
		{
			return;
		}
		legionId = -1;
		UISystemManager.uiManager.DestroyResources(GetParent().FindChild("HasAppliedUI").gameObject);
		UISystemManager.uiManager.GetLoadUI("ArmyGroup",GetParent(),"Join",false);
		_System.netWorld.SendQuestionScenceInfo("Legion.getLegionInfoList",false);
	}

	private Transform isHave(string _name)
	{
		return GetParent().FindChild(_name);
	}

	private Transform GetParent()
	{
		//未入军团
		ArmyGroup armyGroup = UISystemManager.uiManager.army;
	    return armyGroup.GetChild(armyGroup.noArmyGroup);
	}

	private void SetCancelApply()
	{
		if(legionId == -1)
		{
			return;
		}
		Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
		// The chosen id is sent as an application id; on the applied list, rows are named by
		// legionApplyId.
		obj.PutInt("legionApplyId",legionId);
		_System.netWorld.Sendqestion("Legion.cancelLegionApply",obj,false);
	}

	private void SetSearch()
	{
		Transform fa = transform.parent;
		Transform ip =fa.FindChild("Input");
		JoinManager join = fa.GetComponent<JoinManager>();
		Transform pl = join.GetListTranform();
		UIInput i = ip.GetComponent<UIInput>();
		bool show_pr = join.show_part;
		string name = i.label.text;
		// An empty search box rebuilds the whole current list, all_cg or cg depending on
		// show_part.
		if(name == string.Empty)
		{
			for(int index = pl.childCount ; index > 0 ; index --)
			{
				Destroy(pl.GetChild(index - 1).gameObject);
			}
			if(!show_pr)
			{
				join.SetArmyGroupList(UISystemManager.uiManager.army.all_cg);
			}else{
				join.SetArmyGroupList(UISystemManager.uiManager.army.cg);
			}
			return;
		}
		ArmyGroup ag = UISystemManager.uiManager.army;
		
		List<CgetLegionInfoList> l = new List<CgetLegionInfoList>();
		if(!show_pr)
		{
			foreach(CgetLegionInfoList lis in ag.all_cg)
			{
				// Keeps entries whose name or leader contains the trimmed text, using a
				// case-sensitive ordinal comparison.
				if(lis.legionName.Contains(name.Trim()) || lis.leaderUserRoleName.Contains(name.Trim()))
				{
					l.Add(lis);
				}
			}
		}else{
			foreach(CgetLegionInfoList lis in ag.cg)
			{
				if(lis.legionName.Contains(name.Trim()) || lis.leaderUserRoleName.Contains(name.Trim()))
				{
					l.Add(lis);
				}
			}
		}
		for(int index = pl.childCount ; index > 0 ; index --)
		{
			Destroy(pl.GetChild(index - 1).gameObject);
		}
		join.SetArmyGroupList(l);
	}

	private void SetCreateArmyGroup()
	{
		UISystemManager.uiManager.GetLoadUI("ArmyGroup",transform.parent,"CreateArmyBG",false);
		// Fills the cost label of the freshly loaded create dialog with out_assets.
		UILabel cost = transform.parent.FindChild("CreateArmyBG").FindChild("cost").GetComponent<UILabel>();
		cost.text = UISystemManager.uiManager.army.out_assets.ToString();
	}

	private void SetCreate()
	{
		Transform inputTra = transform.parent.FindChild("Input");
		UIInput input = inputTra.GetComponent<UIInput>();
		string name = input.label.text;
		// An empty name sends nothing and leaves the dialog open.
		if(name == string.Empty)
		{
			return;	
		}
		Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
		obj.PutUtfString("legionName",name);
		_System.netWorld.Sendqestion("Legion.createLegion",obj,false);
		// The dialog is closed right after sending, without waiting for a reply.
		SetClose();
	}

	private void SetClose()
	{
		UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
	}
}
