/*
 * Links a formation screen's three child panels to hero data and the server, finding each panel by
 * a child name held in a public string field. SetGeneraList stores the hero dictionary that
 * GetGenHave, SetChoosePos and get_speed later read, so it must run before those three find any
 * hero. SetBuZhenList and SetMaxWarCount forward to the Buzhen_List on the formation child.
 * SendMessage reads the numbered slots back and sends their RoleId values to Palace.saveFormation
 * as an int array named Formation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;

public class BuZhenManager : MonoBehaviour {
	public enum ListType{genera, buzhen, plance}
	public string buzhen_generalList;
	public string general_list;
	public string general_info;
	/// <summary>
	/// Keyed by hero id and starts empty; SetGeneraList assigns the caller's dictionary by
	/// reference, so later changes the caller makes to it show up here.
	/// </summary>
	private Dictionary<int, CHero> heroList = new Dictionary<int, CHero>();
	public UILabel speed;
	public Transform drop_tran;
	public UILabel men_num;
	public void SetMaxWarCount(int _maxWarCount){
		Transform buzhen_list = GetChild(buzhen_generalList);
		if(buzhen_list == null)return;
		Buzhen_List buzhen = buzhen_list.GetComponent<Buzhen_List>();
		buzhen.SetMaxWarCount(_maxWarCount);
	}
	public Transform GetChild(string _name){
		return transform.FindChild(_name);
	}
	public void SetBuZhenList(int[] _pos){
		Transform buzhen_list = GetChild(buzhen_generalList);
		if(buzhen_list == null)return;
		Buzhen_List buzhen = buzhen_list.GetComponent<Buzhen_List>();
		buzhen.SetBuZhenList(_pos);
	}
	public void SetGeneraList(Dictionary<int, CHero> _hero, int[] _pos){
		heroList = _hero;
		Transform hero_list = GetChild(general_list);
		if(hero_list == null)return;
		General_List generalList = hero_list.GetComponent<General_List>();
		generalList.InitHaveRoleInfo(_hero, _pos);
		// Shows the info panel for the first child of the hero list, whose object name
		// SetChoosePos parses as a hero id.
		SetChoosePos(hero_list.GetChild(0).name);
	}
	/// <summary>
	/// Matches on each hero's id field rather than the dictionary key, and returns null when
	/// nothing matches.
	/// </summary>
	public CHero GetGenHave(int _id){
		foreach(CHero _c in heroList.Values){
			if(_c.id == _id){
				return _c;
			}
		}
		return null;
	}
	public void SendMessage(){
		// Slot i+1 fills index i, so any index past the slot count stays 0.
		int[] _pos = new int[9];
		Transform buzhen_list = GetChild(buzhen_generalList);
		for(int i = 0; i < buzhen_list.GetChildCount(); i++){
			BuZhenClick buzhenclick = buzhen_list.FindChild((i + 1).ToString()).GetComponent<BuZhenClick>();
			_pos[i] = buzhenclick.RoleId;
		}
		SFSObject re = new SFSObject();
		re.PutIntArray("Formation", _pos);
		_System.netWorld.Sendqestion("Palace.saveFormation", re, false);
	}
	public void SetChoosePos(string _id){
		int id = Convert.ToInt32(_id);
		// An id that is not in heroList leaves the info panel unchanged.
		if(!heroList.ContainsKey(id))return;
		Transform buzhen_general_info = GetChild(general_info);
		if(buzhen_general_info == null)return;
		GenInfo genInfo = buzhen_general_info.GetComponent<GenInfo>();
		genInfo.SetGenInfo(heroList[id]);
	}
	public void get_speed(){
		Transform buz = transform.FindChild("buzhen_generalList");
		int speed_ = 0;
		for(int u = 0, l = buz.childCount; u < l; u++){
			Transform trans = buz.GetChild(u);
			// An empty slot adds nothing; in an occupied slot the first child is named by hero id,
			// so a child named "12" adds the speed of hero 12.
			if(trans.childCount < 1)continue;
			CHero hero = GetGenHave(Convert.ToInt32(trans.GetChild(0).name));
			speed_ += hero.speed;
		}
		speed.text = speed_.ToString();
	}
	public void set_men_num(int num){
		// The count is shown over a fixed 5, so 3 shows "3/5".
		men_num.text = num + "/5";
	}
}
