/*
 * Drives the lucky tree screen for either the player's own tree or a friend's tree. A full server
 * reply arrives as an ISFSObject in SetOneselfLuckTree or SetotherLuckTree. Each copies the fields
 * into a COnselfLuckyTree or COtherLuckyTree model, puts the player in front of the friend list,
 * and then refreshes labels, the experience bar, the gourd and the fruit icons according to the
 * type field. Later water replies go through SetwaterTree or Set_waterAll, which change the shown
 * counts and start a frame-by-frame water animation. Reward, record and explanation popups are
 * made by cloning prefab objects held in fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Sfs2X.Entities.Data;

public class LuckyTreeManager : MonoBehaviour {

	/// <summary>
	/// Set from the UserId of the last friend tree loaded; it stays -1 until a friend tree arrives.
	/// </summary>
	public int save_firendid=-1;
	/// <summary>
	/// Always set to the same value as save_firendid when a friend tree loads.
	/// </summary>
	public int choose_num=-1;
	public UILabel level;
	public UILabel jiaoshui_num;
	public UILabel experience;
	public UILabel jiaoshui_havenum;
	public UILabel silver_num;
	public UILabel luckyfruit_haveNum;
	public UILabel name;
	public UISprite LuckyFruit;
	public UISprite Gourd;
	public UISprite xingyunguo;
	public LuckyTreeFriendList friendList;
	public Transform bar;
	public CLuckyTreeReward luckyTreeReward;
	public LuckyTreeRecord record;
    public UILabel jintianjiaoshui;
    public UISlicedSprite eff;
    
    public UISlicedSprite okEff;
	/// <summary>
	/// Frame counter shared by SetCurEffect and SetOKEffect. Each chain resets it to 0 when it
	/// ends, so the completion chain starts from frame 0. Overlapping animations would advance the
	/// same counter.
	/// </summary>
	int effCount;
	[SerializeField]
	string effName;
    [SerializeField]
    string effokName;
    [SerializeField]
    string[] jiaoshuiEx;

	/// <summary>
	/// Selects which tree model SetLuckyFruit and Setjintianjiaoshui read. Each display method sets
	/// it before calling them.
	/// </summary>
	public LuckyTreeType type=LuckyTreeType.onself;
	public bool isHaveLuckyFruit=false;
	/// <summary>
	/// Becomes 0 once the eWeak_14 guide arrow has been placed, so the polling loop only places the
	/// arrow again if it has been hidden.
	/// </summary>
	int setps=-1;
    public UILabel Line3; //昨日水滴下划线

    public UILabel NOFriend;
    public UILabel NOFriendBtn;
    public UILabel Line4;

    public UITexture warmming1;
    public UITexture warmming2;

    public Transform visit;
    /// <summary>
    /// After either load this refers to the same array as the tree's friendInfo. Index 0 is the
    /// player's own entry with userId -1, and server friend k sits at index k+1.
    /// </summary>
    private CFriendInfo[] FriendListInfo;

    #region 一键浇水
    public Transform onekey_water_p;
    public UISprite onekey_water;
    /// <summary>
    /// With true, the one-key water controls appear only when the VIP flag allows it. The button's
    /// sprite component is then switched off and water_all is cleared. With false, the parent and
    /// the button are hidden whatever the VIP state.
    /// </summary>
    private void Set_Onkey_water(bool type)
    {
        if (type)
        {
            if (GameDate.vippower.onekey_water)
            {
                UISystemManager.uiManager.set_enable(onekey_water_p, true, false);
                UISystemManager.uiManager.set_enable(onekey_water.transform, true, true);
                onekey_water.enabled = false;
                water_all = false;
            }
        }
        else
        {
            UISystemManager.uiManager.set_enable(onekey_water_p, false, false);
            UISystemManager.uiManager.set_enable(onekey_water.transform, false, true);
        }
    }
    /// <summary>
    /// Reset to false each time the one-key controls are shown; nothing in this class sets it to
    /// true.
    /// </summary>
    public bool water_all = false;
    #endregion

	private COnselfLuckyTree oneselfLuckTree;
	private COtherLuckyTree otherLuckyTree;
    #region 属性
    public  CFriendInfo[] GetFriendListInfo()
	{
		return FriendListInfo;
	}
	public COnselfLuckyTree GetOneselfLuckTree()
	{
		return oneselfLuckTree;
	}
	/// <summary>
	/// Rebuilds the own-tree model from a full server reply and hides the visit control and the
	/// one-key controls, then hands off to the parameterless overload for display. Only one reward
	/// array is refilled: luckyReward when ruyiguoCount is above zero, otherwise NextluckyReward.
	/// </summary>
	public void SetOneselfLuckTree(ISFSObject _Info)
	{
        Set_Onkey_water(false);
		oneselfLuckTree=new COnselfLuckyTree();
		oneselfLuckTree.waterReward=_Info.GetInt("waterReward");
		oneselfLuckTree.waterTime=_Info.GetInt("waterTime");
		oneselfLuckTree.experience=_Info.GetInt("experience");
		oneselfLuckTree.maxExperience=_Info.GetInt("maxExperience");
		oneselfLuckTree.level=_Info.GetInt("level");
		oneselfLuckTree.roleName=_Info.GetUtfString("roleName");
        UISystemManager.uiManager.set_enable(visit, false, true);
		oneselfLuckTree.ruyiguoCount=_Info.GetInt("ruyiguoCount");
		if(oneselfLuckTree.ruyiguoCount>0)
		{
			ISFSArray reward=_Info.GetSFSArray("ruyiguo");
			oneselfLuckTree.luckyReward=new LuckyTreeReward[reward.Count];
			for(int i=0;i<reward.Count;i++)
			{
				oneselfLuckTree.luckyReward[i].count=reward.GetSFSObject(i).GetInt("count");
				oneselfLuckTree.luckyReward[i].toolName=reward.GetSFSObject(i).GetUtfString("toolName");
				oneselfLuckTree.luckyReward[i].toolIndexName=reward.GetSFSObject(i).GetUtfString("toolIndexName");
			}
		}
		else
		{
			ISFSArray reward=_Info.GetSFSArray("ruyiguoNext");
			oneselfLuckTree.NextluckyReward=new LuckyTreeReward[reward.Count];
			for(int i=0;i<reward.Count;i++)
			{
				oneselfLuckTree.NextluckyReward[i].count=reward.GetSFSObject(i).GetInt("count");
				oneselfLuckTree.NextluckyReward[i].toolName=reward.GetSFSObject(i).GetUtfString("toolName");
				oneselfLuckTree.NextluckyReward[i].toolIndexName=reward.GetSFSObject(i).GetUtfString("toolIndexName");
			}
		}

		ISFSArray waterRecord=_Info.GetSFSArray("waterRecord");
		oneselfLuckTree.record=new string[waterRecord.Count];
		for(int i=0;i<waterRecord.Count;i++)
		{
			oneselfLuckTree.record[i]=waterRecord.GetUtfString(i);
		}


		ISFSArray friendList=_Info.GetSFSArray("friendList");
		// One slot larger than the server list, because slot 0 holds the player, built from local
		// main data rather than the payload. Example: 3 friends give slots 0 to 3, with friend i
		// in slot i+1.
		oneselfLuckTree.friendInfo=new CFriendInfo[friendList.Count+1];
        FriendListInfo = new CFriendInfo[friendList.Count];
        //（注:数据是仿照理财产品数据结构，数据-1表示包含主公，在CPageSelector里面包含）
		for(int i=-1;i<friendList.Count;i++)
		{
			int js=i+1;
			oneselfLuckTree.friendInfo[js]=new CFriendInfo();
			if(i==-1)
			{
				CMainData main=_System.gamedate.GetMainDate();
				oneselfLuckTree.friendInfo[js].country=main.contryId;
				oneselfLuckTree.friendInfo[js].level=main.level;
				oneselfLuckTree.friendInfo[js].name="主公";
				oneselfLuckTree.friendInfo[js].userId=-1;
				oneselfLuckTree.friendInfo[js].userRoleId=-1;
				oneselfLuckTree.friendInfo[js].avataId= main.avataId;
				oneselfLuckTree.friendInfo[js].pickAble=false;//主公按钮为假，仿造闹市摆摊
				continue;
			}
			oneselfLuckTree.friendInfo[js].country=friendList.GetSFSObject(i).GetInt("country");
			oneselfLuckTree.friendInfo[js].level=friendList.GetSFSObject(i).GetInt("level");
			oneselfLuckTree.friendInfo[js].name=friendList.GetSFSObject(i).GetUtfString("name");
			oneselfLuckTree.friendInfo[js].userId=friendList.GetSFSObject(i).GetInt("userId");
			oneselfLuckTree.friendInfo[js].userRoleId=friendList.GetSFSObject(i).GetInt("userRoleId");
			oneselfLuckTree.friendInfo[js].waterAble=friendList.GetSFSObject(i).GetBool("waterAble");
			// avataId arrives as a string and is parsed. A non-numeric value makes Convert.ToInt32
			// throw, and the rest of the load does not run.
			oneselfLuckTree.friendInfo[js].avataId=Convert.ToInt32(friendList.GetSFSObject(i).GetUtfString("avataId"));
			oneselfLuckTree.friendInfo[js].pickAble=friendList.GetSFSObject(i).GetBool("pickAble");

		}
		// Replaces the array allocated above, so GetFriendListInfo returns the list that includes
		// the player entry.
		FriendListInfo = oneselfLuckTree.friendInfo;
		SetOneselfLuckTree();
        // The no-friend prompt depends on the server list length, not on the array with the player
        // entry.
        if (friendList.Count > 0)
        {
            SetHaveFriendShow(false);
        }
        else SetHaveFriendShow(true);
	}
	public COtherLuckyTree GetotherLuckTree()
	{
		return otherLuckyTree;
	}
	/// <summary>
	/// Loads a friend's tree. Unlike the own-tree load, it reads the visitor counters and the
	/// friend's UserId, fills no reward or record data, and shows the one-key controls when VIP
	/// allows.
	/// </summary>
	public void SetotherLuckTree(ISFSObject _Info)
	{
        Set_Onkey_water(true);
		otherLuckyTree=new COtherLuckyTree();
		otherLuckyTree.waterReward=_Info.GetInt("waterReward");
		otherLuckyTree.waterTime=_Info.GetInt("waterTime");
		otherLuckyTree.experience=_Info.GetInt("experience");
		otherLuckyTree.maxExperience=_Info.GetInt("maxExperience");
		otherLuckyTree.level=_Info.GetInt("level");
		otherLuckyTree.roleName=_Info.GetUtfString("roleName");
		otherLuckyTree.waterTimeOtherMax=_Info.GetInt("waterTimeOtherMax");
		otherLuckyTree.waterTimeOther=_Info.GetInt("waterTimeOther");
        save_firendid = _Info.GetInt("UserId");
        choose_num = save_firendid;
        ISFSArray friendList = _Info.GetSFSArray("friendList");//自身好友队列(不包含别人)
        otherLuckyTree.friendInfo = new CFriendInfo[friendList.Count + 1];//初始化好友队列信息
        FriendListInfo = new CFriendInfo[friendList.Count];//初始化好友队列信息
        for (int i = -1; i < friendList.Count; i++)
        {
            int js = i + 1;
            otherLuckyTree.friendInfo[js] = new CFriendInfo();
            if (i == -1)
            {
                CMainData main = _System.gamedate.GetMainDate();
                otherLuckyTree.friendInfo[js].country = main.contryId;
                otherLuckyTree.friendInfo[js].level = main.level;
                otherLuckyTree.friendInfo[js].name = "主公";
                otherLuckyTree.friendInfo[js].userId = -1;
                otherLuckyTree.friendInfo[js].userRoleId = -1;
                otherLuckyTree.friendInfo[js].avataId = main.avataId;
                otherLuckyTree.friendInfo[js].pickAble = false;//主公按钮为假，仿造本地摆摊
                continue;
            }
            otherLuckyTree.friendInfo[js].country = friendList.GetSFSObject(i).GetInt("country");

            otherLuckyTree.friendInfo[js].level = friendList.GetSFSObject(i).GetInt("level");
            otherLuckyTree.friendInfo[js].name = friendList.GetSFSObject(i).GetUtfString("name");
            otherLuckyTree.friendInfo[js].userId = friendList.GetSFSObject(i).GetInt("userId");
            otherLuckyTree.friendInfo[js].userRoleId = friendList.GetSFSObject(i).GetInt("userRoleId");
            otherLuckyTree.friendInfo[js].waterAble = friendList.GetSFSObject(i).GetBool("waterAble");
            otherLuckyTree.friendInfo[js].avataId = Convert.ToInt32(friendList.GetSFSObject(i).GetUtfString("avataId"));
            otherLuckyTree.friendInfo[js].pickAble = friendList.GetSFSObject(i).GetBool("pickAble");

        }
        FriendListInfo = otherLuckyTree.friendInfo;
        SetotherLuckTree();
	}
	#endregion
    #region 自己幸运树显示
    //--------------------------------------
    //自己幸运树显示
    //--------------------------------------
    private void SetOneselfLuckTree()
	{
		if(oneselfLuckTree==null)
		{
			Debug.LogError("LuckyTreeManager/SetOneselfLuckTree()/oneselfLuckTree is null");
			return;
		}
		type=LuckyTreeType.onself;
		name.text="[C4730A]"+oneselfLuckTree.roleName;
		level.text="[000000]"+oneselfLuckTree.level.ToString();
		experience.text="[000000]"+oneselfLuckTree.experience+"/"+oneselfLuckTree.maxExperience;
        experience.enabled = true;
		bar.FindChild("Background").GetComponent< UISprite>().enabled=true;
		Transform localbar=bar.FindChild("Foreground");
        localbar.GetComponent<UISlicedSprite>().enabled = true;
		// The bar width is 380 scaled by the experience ratio, and the height is fixed at 24.
		// Example: 50 of 200 experience gives 380*0.25 = 95.
		localbar.localScale=new Vector3(380*((float)oneselfLuckTree.experience/(float)oneselfLuckTree.maxExperience),24,1);
		jiaoshui_havenum.text="x"+oneselfLuckTree.waterTime;
        //浇水次数
		if(oneselfLuckTree.waterTime>0)
            SetGourd(true);
		else
        {
            //没有浇水次数了
			if(_System.scence.scenceEffect!=null)
                _System.scence.scenceEffect.SetIsWater(false);
            LuckyTreeScence.isWaterAble = false;
			SetGourd(false);
        }
		silver_num.text=oneselfLuckTree.waterReward.ToString();
		SetLuckyFruit();
        //今天浇水
		Setjintianjiaoshui();
		// Passes the array with the player at index 0.
		friendList.SetFriendListInfo(oneselfLuckTree.friendInfo);
	}
    #endregion
    #region 别人幸运树显示
    //--------------------------------------
    //别人幸运树显示
    //--------------------------------------
    private void SetotherLuckTree()
	{
		if(otherLuckyTree==null)
		{
			Debug.LogError("LuckyTreeManager/SetotherLuckTree()/otherLuckyTree is null");
			return;
		}
		type=LuckyTreeType.other;
		name.text="[C4730A]"+otherLuckyTree.roleName;
		level.text="[000000]"+otherLuckyTree.level.ToString();
		experience.enabled=false;
		bar.FindChild("Background").GetComponent<UISprite>().enabled=false;
		bar.FindChild("Foreground").GetComponent<UISprite>().enabled=false;
        UISystemManager.uiManager.set_enable(visit, true, true);
		warmming2.enabled=false;
		jiaoshui_havenum.text="x"+otherLuckyTree.waterTime;
        //别人浇水次数
		if(otherLuckyTree.waterTime>0)
			SetGourd(true);
		else
		{
			// Called without a null check on scenceEffect, unlike the own-tree path.
			_System.scence.scenceEffect.SetIsWater(false);
			LuckyTreeScence.isWaterAble=false;
			SetGourd(false);
		}
		silver_num.text=otherLuckyTree.waterReward.ToString();
		SetLuckyFruit();
		Setjintianjiaoshui();
		friendList.SetFriendListInfo(otherLuckyTree.friendInfo);

	}
    #endregion
    //服务器返回浇水状态
    public void SetwaterTree(ISFSObject _Info)
    {
        if (_Info.GetBool("waterResult") == false)
            return;

        int id = _Info.GetInt("waterUserId");
        bool bll = _Info.GetBool("addExperience");
        // A false addExperience only shows a warning; the counts are still updated below.
        if (bll == false)
        {
            UISystemManager.uiManager.Load_Tx_Warming("招财树等级不能超过主公", 2);
        }

		if(id==0)
		{
			// The pre-decrement stores the new count in the model. Example: waterTime 3 becomes 2
			// and the label shows x2. From 0 it becomes -1, and SetonselfWarterTime returns
			// without changing the display.
			SetonselfWarterTime(--oneselfLuckTree.waterTime,_Info.GetInt("level"),_Info.GetInt("experience"));
		}
		else
		{
            // The thank-you toast appears only when addMoney is false.
            if (_Info.GetBool("addMoney") == false)
                UISystemManager.uiManager.Load_Tx_Warming("谢谢好心人，好友招财树经验+5", 1);

			// Only a matching id updates the display. Slot 0 holds userId -1, and the loop stops
			// at the first match.
			for(int i=0;i<FriendListInfo.Length;i++)
			{
				if(id==FriendListInfo[i].userId)
				{
					// Passing a count of 0 makes the friend view show x0 and disable the gourd.
					SetotherWarterTime(0,id,_Info.GetInt("level"),_Info.GetInt("experience"));
					break;
				}
			}
		}
        //无论哪种情况都需要显示水滴动画
        eff.enabled = true;
        StartCoroutine(SetCurEffect());
	}
    //一键浇水成功
    public void Set_waterAll(ISFSObject _Info)
    {
        //播放浇水动画
        eff.enabled = true;
        StartCoroutine(SetCurEffect());
        Setoter_All_water();
    }
    //别人的浇水次数变为0
    private void Setoter_All_water()
    {
        jiaoshui_havenum.text = "x0";
        _System.scence.scenceEffect.SetIsWater(false);
        LuckyTreeScence.isWaterAble = false;
        SetGourd(false);
        friendList.Set_All_watered();
    }
    //别人的浇水次数
    public void Set_jiaoshuinum(int num) 
    {
        if (num > 20)
            num = 20;
        jiaoshui_num.text = "[000000]" + num + "/" + otherLuckyTree.waterTimeOtherMax;
    }
    #region 今天浇水
    //--------------------------------------
    //城池今天浇水
    //--------------------------------------
    private void Setjintianjiaoshui()
    {
        switch (type)
        {
            case LuckyTreeType.onself:
                jiaoshui_num.enabled = false;
                jintianjiaoshui.GetComponent<BoxCollider>().enabled = true;
                jintianjiaoshui.text = "[00CC00]" + jiaoshuiEx[(int)type];
                Line3.enabled = true;
                break;
            case LuckyTreeType.other:
                jintianjiaoshui.GetComponent<BoxCollider>().enabled = false;
                jintianjiaoshui.text = "[6C6C6C]" + jiaoshuiEx[(int)type];
                jiaoshui_num.enabled = true;
                jiaoshui_num.text = "[000000]" + otherLuckyTree.waterTimeOther.ToString() + "/" + otherLuckyTree.waterTimeOtherMax;
                Line3.enabled = false;
                break;
        }
    }
    #endregion

    #region 浇水状态设置
    //--------------------------------------
    //浇水次数 自己
    //--------------------------------------
    private void SetonselfWarterTime(int count,int _level,int _experience)
    {
        if(count<0)
            return;
        if (_level > oneselfLuckTree.level)
        {
            _System.netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeMainInfo", false);
            return;
        }
        experience.text=_experience+"/"+oneselfLuckTree.maxExperience;
        Transform localbar=bar.FindChild("Foreground");
		// Same bar formula as the full load, using the experience value from the reply.
		localbar.localScale=new Vector3(380*((float)_experience/(float)oneselfLuckTree.maxExperience),24,1);
		jiaoshui_havenum.text="x"+count;
		// Reaching 0 disables watering the same way the full load does.
		if(count==0)
		{
			_System.scence.scenceEffect.SetIsWater(false);
			LuckyTreeScence.isWaterAble=false;
			SetGourd(false);

		}
    }

    //--------------------------------------
    //浇水次数 别人
	//level：返回的等级
    //--------------------------------------
    private void SetotherWarterTime(int count, int userId, int _level, int _experience)
    {
        if (count < 0)
            return;
		level.text="[000000]"+_level.ToString();
        if (otherLuckyTree.waterTimeOther + 1 <= otherLuckyTree.waterTimeOtherMax)
        {
            jiaoshui_num.text = "[000000]" + (otherLuckyTree.waterTimeOther + 1) + "/" + otherLuckyTree.waterTimeOtherMax;
      
        }
        jiaoshui_havenum.text = "x0";
        _System.scence.scenceEffect.SetIsWater(false);
        LuckyTreeScence.isWaterAble = false;
        SetGourd(false);
		// userId selects which friend entry the list marks as watered.
		friendList.GetComponent<LuckyTreeFriendList>().SetisHaveWarter(userId);
    }
    #endregion
    //--------------------------------------
    //是否有浇水次数
    //--------------------------------------
    private void SetGourd(bool isHave)
    {

        if (isHave)
        {
            Gourd.spriteName = "Gourd_0";
            Gourd.GetComponent<BoxCollider>().enabled = true;
            warmming1.enabled = true;
        }
        else
        {
		
            Gourd.spriteName = "Gourd_1";
            Gourd.GetComponent<BoxCollider>().enabled = false;
            warmming1.enabled = false;
        }
    }

    //--------------------------------------
    //幸运果显示
    //--------------------------------------
    private void SetLuckyFruit()
    {
        switch (type)
        {
            case LuckyTreeType.onself:
                LuckyFruit.enabled = true;
                if (oneselfLuckTree.ruyiguoCount > 0)
                {
                    LuckyFruit.spriteName = "LuckyFruit_0";
                    warmming2.enabled = true;
                    // The copied colour is overwritten by the white assignment after the if/else,
                    // so the xingynuguo sprite ends white in both branches.
                    transform.FindChild("xingynuguo").GetComponent<UISprite>().color = transform.FindChild("jiaoshui").GetComponent<UISprite>().color;

                }
                else
                {
                    LuckyFruit.spriteName = "LuckyFruit_1";
                    warmming2.enabled = false;
                }
                xingyunguo.enabled = true;
                transform.FindChild("xingynuguo").GetComponent<UISprite>().color = new Color(1, 1, 1f, 1f);

				LuckyFruit.GetComponent<BoxCollider>().enabled = true;
                luckyfruit_haveNum.enabled = true;
                luckyfruit_haveNum.text = "x" + oneselfLuckTree.ruyiguoCount;
                break;
            case LuckyTreeType.other:
                luckyfruit_haveNum.enabled = false;
                xingyunguo.enabled = false;
				LuckyFruit.enabled=false;
				LuckyFruit.GetComponent<BoxCollider>().enabled=false;
                break;
        }
    }
	//--------------------------------------
	//幸运果奖励规则
	//--------------------------------------
	public void SetLuckyTreeReward()
	{
			if(luckyTreeReward==null)
			{
				Debug.LogError("LuckyTreeManager/SetLuckyTreeReward()/luckyTreeReward is null");
				return;
			}
			GameObject clone=Instantiate(luckyTreeReward.gameObject)as GameObject;
			clone.transform.parent=transform;
			clone.transform.localPosition=luckyTreeReward.transform.localPosition;
			clone.transform.localScale=Vector3.one;
			clone.name=luckyTreeReward.transform.name;
			
			CLuckyTreeReward luckyReward=clone.transform.GetComponent<CLuckyTreeReward>();
			if(luckyReward==null)
				return;
		if(oneselfLuckTree.ruyiguoCount>0)
		{
			isHaveLuckyFruit=true;
			luckyReward.SetLuckTreeRewardInfo(oneselfLuckTree.luckyReward,isHaveLuckyFruit);
		}
		else
		{
			isHaveLuckyFruit=false;
			luckyReward.SetLuckTreeRewardInfo(oneselfLuckTree.NextluckyReward,isHaveLuckyFruit);
		}


		}
		//--------------------------------------
		//幸运规则更改
		//--------------------------------------
		public void SetgetRuyiguo(ISFSObject _Info)
		{
			oneselfLuckTree.ruyiguoCount=_Info.GetInt("ruyiguoCount");
			if(oneselfLuckTree.ruyiguoCount>0)
			{
				ISFSArray reward=_Info.GetSFSArray("ruyiguo");
				oneselfLuckTree.luckyReward=new LuckyTreeReward[reward.Count];
				for(int i=0;i<reward.Count;i++)
				{
		oneselfLuckTree.luckyReward[i].count=reward.GetSFSObject(i).GetInt("count");
	oneselfLuckTree.luckyReward[i].toolName=reward.GetSFSObject(i).GetUtfString("toolName");
	oneselfLuckTree.luckyReward[i].toolIndexName=reward.GetSFSObject(i).GetUtfString("toolIndexName");
				}
			}
			else
			{
				ISFSArray reward=_Info.GetSFSArray("ruyiguoNext");
				oneselfLuckTree.NextluckyReward=new LuckyTreeReward[reward.Count];
				for(int i=0;i<reward.Count;i++)
				{
			oneselfLuckTree.NextluckyReward[i].count=reward.GetSFSObject(i).GetInt("count");
			oneselfLuckTree.NextluckyReward[i].toolName=reward.GetSFSObject(i).GetUtfString("toolName");
			oneselfLuckTree.NextluckyReward[i].toolIndexName=reward.GetSFSObject(i).GetUtfString("toolIndexName");
					
				}
			}
			SetLuckyFruit();
		}
	//--------------------------------------
	//幸运果说明
	//--------------------------------------
	public void SetLuckyTreeExplain()
	{
		if(record==null)
		{
			Debug.LogError("LuckyTreeManager/SetRecord/record is null");
			return;
		}
		GameObject clone=Instantiate(record.gameObject)as GameObject;
		clone.transform.parent=transform;
		clone.name=record.name;
		clone.transform.localScale=record.transform.localScale;
		clone.transform.localPosition=record.transform.localPosition;
		
		LuckyTreeRecord lists=clone.GetComponent<LuckyTreeRecord>();
		if(lists==null)
			return;
		lists.SetLuckyTreeExplain();
	}
	//--------------------------------------
	//记录
	//--------------------------------------
	public void SetRecord()
	{
		if(record==null)
		{
			Debug.LogError("LuckyTreeManager/SetRecord/record is null");
			return;
		}
		GameObject clone=Instantiate(record.gameObject)as GameObject;
		clone.transform.parent=transform;
		clone.name=record.name;
		clone.transform.localScale=record.transform.localScale;
		clone.transform.localPosition=record.transform.localPosition;
		
		LuckyTreeRecord lists=clone.GetComponent<LuckyTreeRecord>();
		if(lists==null)
			return;
		// The log strings come from the last full own-tree load.
		lists.SetRecord(oneselfLuckTree.record);
	}

	//--------------------------------------
	//浇水特效
	//--------------------------------------
    IEnumerator SetCurEffect()
    {
        yield return new WaitForSeconds(0.08f);
        eff.spriteName = effName + effCount.ToString();
        effCount++;
        // effCount becomes 12 right after frame 11 is set, which ends this chain.
        if (effCount > 11)
        {
            eff.enabled = false;
            effCount = 0;
            okEff.enabled = true;
            StartCoroutine(SetOKEffect());
            yield break;
        }
        StartCoroutine(SetCurEffect());
    }

    /// <summary>
    /// Shows effokName0 to effokName4 at 0.08 s each. When effCount passes 4, the sprite is hidden
    /// and the counter is reset.
    /// </summary>
    IEnumerator SetOKEffect()
    {
        yield return new WaitForSeconds(0.08f);

        if (effCount > 4)
        {
            okEff.enabled = false;
            effCount = 0;
            yield break;
        }
        okEff.spriteName = effokName + effCount.ToString();
        effCount++;
        StartCoroutine(SetOKEffect());
    }
    //--------------------------------------
    //设置显示好友
    //--------------------------------------
    private void SetHaveFriendShow(bool isShow)
    {
        NOFriend.enabled = isShow;
        NOFriendBtn.enabled = isShow;
        NOFriendBtn.GetComponent<BoxCollider>().enabled = isShow;
        Line4.enabled = isShow;
    }
    #region 新手引导
    void Start()
    {
        StartCoroutine(SetWeakGuide());
    }

    /// <summary>
    /// Does nothing unless both guide flags are on; otherwise it runs again every 0.5 s. For
    /// eWeak_14 it points an arrow at the Ground child. Any other guide type hides the arrow and
    /// ends the loop.
    /// </summary>
    public IEnumerator  SetWeakGuide()
    {
        if (WeakGuide.isWeakGuide == false || GameDate.isNewPlay == false)
            yield break;
        yield return new WaitForSeconds(0.5f);
        Transform go = UISystemManager.uiManager.transform.FindChild("WeakGuide");
        WeakGuide weak = go.GetComponent<WeakGuide>();
        Transform attack = transform.FindChild("InnerCity/Attack");
        switch (WeakGuide.weakType)
        {
            case eWeakGuideType.eWeak_14:
                {
                    // The arrow is placed on the first pass, and again only if something hid it.
                    if (setps != 0 || weak.arrow.active == false)
                    {
                        setps = 0;
                        weak.SetArrow(transform.FindChild("Ground").position, weak.strDes[25], eArrowType.left);
                        
                    }
                    break;
                }
            default:
                {
                    weak.SetArrowEnable(false);
                    yield break;
                }
        }

        StartCoroutine(SetWeakGuide());
    }
    #endregion
}
