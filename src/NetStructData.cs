using UnityEngine;
public struct Addittional
{
	public int useCount;
	public int maxUseCount;
	public int costJianghun;
	public int costGold;
	public string effectTips;
}

public enum AttackType 
{
	_short,
	_far
}

public interface CShowBase
{
	void show (GameObject o);
	void showEffectScale (GameObject	o);
}

public struct CgetLegionApplyList
{
	public int	legionApplyId;
	public string userRoleName;
	public int userRoleLevel;
	public int rankId;
	public int leaveTime;
}


public struct CgetLegionLogList
{
	public string content;
	public string showTime;
}

#if DUPLICATE_TYPES // Chat_Type is built from src/ChatInfo.cs, whose values match the server's channels.
/// <summary>
/// No member has value 0, so default(Chat_Type) matches no named member.
/// </summary>
public enum Chat_Type
{
	system = 1,
	world = 2,
	legion = 3,
	Private = 4,
}
#endif

public delegate void ClickScence (string name);

public enum DamageType
{
	plus,
	minus
}

public enum DropItemType 
{
	tree ,
	boss 
}

/// <summary>
/// These values (0 and 1) become entity IDs through SetID, so inserting a member renumbers the
/// actors.
/// </summary>
public enum EntityID
{
    m_ActorOne,
    m_ActorTwo,
}

public enum GameLayer
{
	UI = 8,
	NGUI = 8,
	sence = 10,
	Tip = 11,
	Battler = 12,
}

public struct HurtRank
{
	public int rankId;
	public string userRoleName;
	public long damage;
}

public struct LuckyTreeReward
{
	public string toolIndexName;
	public string toolName;
	public int count;
}

public enum LuckyTreeStateType 
{
	startState,
	PlayState
}

public enum LuckyTreeType  
{
	onself,
	other
}

/// <summary>
/// Starts at 1, so default(RoleCountry) names no country.
/// </summary>
public enum RoleCountry
{
	GE  = 1,	//魏
	SYO  =2,	//蜀
	GO = 3,		//吴
	ZL = 4,		//雄狼
}

public struct SGodInfo
{
	public int type;
	public string name;
	public int money;
	public int moneyType;
	public int reputation;
	public string tipsMoney;
	public string tipsReputation;
}

public enum SkillToObject
{
	other,
	oneslef		

}

#if DUPLICATE_TYPES // TipType is built from src/ClickTip.cs, beside the serialized ClickTip.type.
public enum TipType
{
	none,
	tip,			
	message,
	exit,
	Login,
	update,
}
#endif


public enum TypeBeforeAf
{
	none,
	be,
	af,
}

/// <summary>
/// Starts at 1, so the default value 0 names no member.
/// </summary>
public enum TypeYuanWu
{
	Monery  = 1,
	YuanBao = 2,
	WuHun   = 3
}

public struct WaveMoneyHeroInfo
{
	public int userid;
	public int userRoleId;
	public string avataId;
	public string userRoleName;
}

/// <summary>
/// Implicit values 0–11 in groups of three per family; inserting a member renumbers everything
/// after it.
/// </summary>
public enum Wings_Type
{
	baihu_1,
	baihu_2,
	baihu_3,
	xuanwu_1,
	xuanwu_2,
	xuanwu_3,
	zhuque_1,
	zhuque_2,
	zhuque_3,
	qinglong_1,
	qinglong_2,
	qinglong_3,
}

public struct chest_reward 
{
	public string name;//工具索引名称 , tool index name
	public string reward;//奖励显示，例如（1级宝箱）／（上等水晶）
}

public struct chuanchengDate
{
	public int level;
	public int hitPoint;
	public int attack;
	public int defense;
	public int power;
	public int command;
	public int intelligence;
}

/// <summary>
/// Explicit values 0–4; keep them when reordering members.
/// </summary>
public enum colType //颜色枚举，tips,save bag d/d
{
	_white = 0,
	_green = 1,
	_violet = 2,
	_yellow = 3,
	_red = 4
}

public struct dropDownItem
{
	public string toolIndexName;
	public int count;
}

/// <summary>
/// none is 2, so default(eArrowType) is right, not none.
/// </summary>
public enum eArrowType
{
	right = 0,
	left = 1,
	none = 2
}

public enum eBeginnerType
{
	plot,
	guideDES,
	guideStrong,
	guideWeak,
	eGuide
}

/// <summary>
/// Implicit values follow declaration order; reordering changes them.
/// </summary>
public enum eBuildingModName
{
	e_about,
	e_gate,
	e_ground,
	e_residence,
	e_ring,
	e_shenbingfang,
	e_tree,
	e_yizhan,
	e_yushitan
}

public enum eBuildingName
{
	eChengMeng,
	eSBF_QH,
	eDJT_ZW,
	eGD_BZ,
	eSBF_FM,
	eDTJ_LH,
	eLT,
	eDJT_PY,
	eYZ,
	eYST_HC,
	eSBF_ZC,
	eZCS,
	eDJT_CC,
	eHYD
}

/// <summary>
/// one is 0, so an unset eShowTipType means one.
/// </summary>
public enum eShowTipType
{
	one = 0,
	Two = 1,
	one_des = 2,
}
