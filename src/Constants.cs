/*
 * Holds the string identifiers the program shares: UI object names, server calls written as
 * "Module.method", field keys, reply keys built as "<method>Result", chat channel labels and NGUI
 * colour tags. The class has no methods or state, and every member is a const string, so each use
 * compiles to the literal itself. Where these are compared with == or used as switch labels, C#
 * matches them ordinally and case-sensitively. Two constants with the same text are therefore
 * interchangeable, and one changed letter, including its case, stops a match.
 */
using UnityEngine;

/// <summary>
/// const fields are implicitly static, so they are read as Constants.Name without an instance.
/// Their values are copied into each referencing assembly at compile time, so an edit here only
/// takes effect where that code is rebuilt.
/// </summary>
public class Constants
{
    /// <summary>
    /// Close, close and CLOSE differ only in letter case and are three distinct strings under
    /// ordinal comparison; use the one whose exact text matches the name being checked.
    /// </summary>
    public const string Close = "Close"; // 关闭
    public const string close = "close";
    /// <summary>
    /// The four Switch_Btn_ values share one prefix and differ in their last segment; jade carries
    /// "Switch_Btn_Jewl", so the constant name and its text do not line up.
    /// </summary>
    public const string weapon = "Switch_Btn_Equip"; //武器
    public const string props = "Switch_Btn_Tool";  //道具
    public const string material = "Switch_Btn_Material"; //材料
    public const string jade = "Switch_Btn_Jewl";	//碧玉
    /// <summary>
    /// activities holds "event", not its own name; only the value takes part in a comparison.
    /// </summary>
    public const string activities = "event";	//活动
    public const string gift = "gift";	//礼包
    public const string task = "task";	//任务
    public const string day_task = "day_task";	//日常
    public const string expre = "expre";	//成就
    public const string head = "head";	//排行
    public const string	fosterPinJie = "fosterPinJie";	//培养
    public const string	mail = "mail";	//邮件
    public const string	latter = "latter";	//书信
    public const string	chat = "chat";	//聊天
    public const string treasure = "treasure";//探宝
    public const string Prepaid = "Prepaid";//充值
    public const string friend = "friend";//好友
    public const string rotate = "rotate";	//整装
    /// <summary>
    /// Bag, _Bag and bag are three different strings; for _Mall, _Ranking, _Task and _Achievements
    /// the leading underscore is likewise part of the value.
    /// </summary>
    public const string _Mall = "_Mall";
    public const string _Ranking = "_Ranking";
    public const string _Task = "_Task";
    public const string _Achievements = "_Achievements";
    public const string Bag = "Bag";
    public const string _Bag = "_Bag";
    public const string bag = "bag";
    public const string help = "help";//帮助
    public const string freshman_book = "freshman_book"; //新手入门

    public const string Send = "Send";
    /// <summary>
    /// Legion and legion both hold "legion", so either constant matches the same text, and editing
    /// one without the other makes them diverge.
    /// </summary>
    public const string Legion = "legion"; //军团
    public const string legion = "legion"; //军团
    public const string national = "national";//国战
    /// <summary>
    /// Private holds lowercase "private" and World below holds "world", so these values differ in
    /// case from their capitalised constant names.
    /// </summary>
    public const string Private = "private"; //私聊

    public const string World = "world"; // 世界
    public const string ChannelChooseBG = "ChannelChooseBG";

    public const string ChannelRoot = "ChannelRoot";
    public const string ChatChannelChoose = "ChatChannelChoose";
    public const string chatMessageType = "ChatType";

    /// <summary>
    /// Server calls use a "Module.method" form: here the module is Palace and the method is
    /// getConstellationInfo. The same Palace module reappears further down for other calls.
    /// </summary>
    public const string Palace_getConstellationInfo = "Palace.getConstellationInfo"; // 星宫接口
    /// <summary>
    /// GuanZhi_UI holds "FengLu_UI", so the UI name that matches is FengLu_UI whatever the constant
    /// is called.
    /// </summary>
    public const string GuanZhi_UI = "FengLu_UI"; //天命
    public const string General_UI = "General_UI";//奇才
    public const string BuZhen_UI = "BuZhen_UI"; //布阵
    public const string plus = "plus";
    public const string GZ = "GZ";
    public const string LQ = "LQ";
    public const string QZ = "QZ";
    public const string CLOSE = "CLOSE";
    public const string SG = "SG";	//俸禄
    public const string explain = "explain";	//说明
    public const string record = "record";	//记录
    public const string top = "top";
    public const string back = "back";
    public const string black = "black";
    public const string challengeRefreshId = "challengeRefreshId";	//演武间隔多长时间
    public const string DL = "DL";
    public const string HY = "HY";
    public const string ZX = "ZX";
    public const string challenge = "challenge";	//演武挑战按钮 UI类名

    public const string send1 = "send1";
    public const string send2 = "send2";
    public const string send3 = "send3";
    public const string Rang = "Rang";	//挂机 
    /// <summary>
    /// StartGame holds "StartGo", a different word from the constant name; comparisons see only
    /// "StartGo".
    /// </summary>
    public const string StartGame = "StartGo";	//登陆
    // 登陆接口
    public const string Account = "userAccount"; // 账号
    /// <summary>
    /// Account above and userAccount further down both hold "userAccount", so either names the same
    /// login field.
    /// </summary>
    public const string pass = "password"; // 密码

    /// <summary>
    /// Field keys such as cmd, params and result carry no module prefix, which sets them apart from
    /// the "Module.method" call names; a key must match its field letter for letter.
    /// </summary>
    public const string CMD = "cmd";             // cmd
    public const string Params = "params";            // 参数
    public const string responseMsg = "responseMsg";         // 返回数据块
    public const string responseMsgType = "responseMsgType";     // 返回消息类型
    public const string result = "result";            // 服务器返回的结果

    public const string sysUseTime = "sysUseTime";        // 服务器消息
    public const string curSysTime = "curSysTime";        // 当前时间
    public const string update = "update";

    /// <summary>
    /// occupation, occName, occId and occDesc share the occ stem; occupationId further down is a
    /// separate key, "occupationId".
    /// </summary>
    public const string occupation = "occupation";        // 主场景 职业
    public const string occName = "occName";        // 职业名字
    public const string occId = "occId";          // 职业id
    public const string occDesc = "occDesc";        // 职业描述
    /// <summary>
    /// success and isSuccess further down are different keys, so a check for one does not see the
    /// other.
    /// </summary>
    public const string success = "success";        // 成功
    public const string maxExperience = "maxExperience";           // 升级经验
    public const string avataId = "avataId";          // 头像ID
    /// <summary>
    /// assets here and asset in the challenge group differ only by a trailing s and are distinct
    /// keys.
    /// </summary>
    public const string assets = "assets";           // 资源

    public const string userId = "userId"; // id
    public const string isNewBird = "isNewBird"; // 新人引导
    public const string gold = "gold"; // 勇气
    public const string contryId = "contryId"; // 国家id
    public const string legionId = "regionId"; // 军团id

    public const string userAccount = "userAccount"; // 登陆账号
    public const string userRoleName = "userRoleName"; // 用户名
    public const string level = "level"; // 等级
    public const string curExperience = "curExperience"; // 当前经验
    public const string experience = "experience"; //经验
    public const string occupationId = "occupationId"; // 军师ID
    public const string userOwnTaskNum = "userOwnTaskNum"; // 台账采集掉落小于任务


    /// <summary>
    /// A call and its reply key come in pairs: "hero.getHeroList" pairs with "getHeroListResult",
    /// made by dropping the "hero." module and appending "Result". recruitHero, lianHun,
    /// conFirmLianHun, heritage and confirmHeritage below follow the same rule.
    /// </summary>
    public const string getHeroList = "hero.getHeroList";	// 主场景兵团列表
    public const string _getHeroList = "getHeroListResult";

    /// <summary>
    /// This module is written "Hero." with a capital H, while getHeroList and recruitHero use
    /// "hero."; under case-sensitive matching the two spellings are different strings.
    /// </summary>
    public const string Hero_getHeroFosterInfo = "Hero.getHeroFosterInfo"; //将领培养
    public const string Hero_fosterHero = "Hero.fosterHero"; //培养一个将领

    /// <summary>
    /// From here to quality the values are stat and requirement field keys, not calls. Each value
    /// equals its constant name except heroid, which holds "heroId".
    /// </summary>
    public const string requireLevel = "requireLevel"; // 将领等级要求
    public const string requireReputation = "requireReputation"; // 声望值要求
    public const string requireJianghun = "requireJianghun"; // 演武功勋要求
    public const string defaultLevel = "defaultLevel"; // 将领默认等级
    public const string hitPoint = "hitPoint"; // 血量
    public const string attack = "attack"; // 攻击
    public const string defense = "defense"; // 防御
    public const string power = "power"; // 武力
    public const string command = "command"; // 统帅
    public const string maxPower = "maxPower"; // 武力上限
    public const string maxCommand = "maxCommand"; // 统帅上限
    public const string intelligence = "intelligence"; //智力
    /// <summary>
    /// Each _add key is its base stat key plus "_add": attack becomes attack_add and maxPower
    /// becomes maxPower_add. fight_speed_add pairs with fight_speed in the battle group.
    /// </summary>
    public const string hitPoint_add = "hitPoint_add"; // 血量增加
    public const string attack_add = "attack_add"; // 攻击增加
    public const string defense_add = "defense_add"; // 防御增加
    public const string power_add = "power_add"; // 武力增加
    public const string command_add = "command_add"; // 统帅增加
    public const string maxPower_add = "maxPower_add"; // 武力上限增加
    public const string maxCommand_add = "maxCommand_add"; // 统帅上限增加
    public const string intelligence_add = "intelligence_add"; // 智力上限
    public const string maxIntelligence = "maxIntelligence"; // 智力上限
    public const string fight_speed_add = "fight_speed_add"; // 战斗力上限
    public const string name = "name"; // 名称
    public const string desc = "desc"; // 简介
    /// <summary>
    /// heroid here and heroID in the blacksmith group both hold "heroId", so they name the same
    /// field.
    /// </summary>
    public const string heroid = "heroId"; // 将领ID
    public const string inWar = "inWar"; // 布阵位置
    public const string quality = "quality"; // 品质

    /// <summary>
    /// recruitHeroList calls "Hero.getRecruitHeroList", and its reply key is
    /// "getRecruitHeroListResult", which is the method part plus "Result".
    /// </summary>
    public const string recruitHeroList = "Hero.getRecruitHeroList"; // 透历美女列表
    public const string _recruitHeroList = "getRecruitHeroListResult";

    /// <summary>
    /// Worked example of the pairing: "hero.recruitHero" minus "hero." is "recruitHero", and adding
    /// "Result" gives "recruitHeroResult", the value of _recruitHero.
    /// </summary>
    public const string recruitHero = "hero.recruitHero"; // 收集将领
    public const string _recruitHero = "recruitHeroResult";	// 收集将领 接收地址
    /// <summary>
    /// liHun holds "hero.lianHun". Its reply key lianHunResult follows the pairing rule from that
    /// value, not from the constant name.
    /// </summary>
    public const string liHun = "hero.lianHun";
    public const string	errorMessage = "errorMessage";
    public const string lianHunResult = "lianHunResult";	// 炼魂

    public const string changeValues = "changeValues";	// 炼魂属性变化

    /// <summary>
    /// The reply key for "hero.conFirmLianHun" is held by conFirmRole as "conFirmLianHunResult";
    /// the capital F is part of both strings.
    /// </summary>
    public const string conFirmLianHun = "hero.conFirmLianHun"; //放弃保存
    public const string conFirmRole = "conFirmLianHunResult";	// 放弃保存

    // 传承
    public const string heritage = "hero.heritage";
    /// <summary>
    /// heritageResult answers "hero.heritage". heritagedHeroId and heritageHeroId, like
    /// heritagedHero and heritageHero below, differ by a single letter d, so one mistyped letter
    /// selects the other key.
    /// </summary>
    public const string heritageResult = "heritageResult";
    public const string heritagedHeroId = "heritagedHeroId";
    public const string heritageHeroId = "heritageHeroId";
    /// <summary>
    /// YuanWutype, attackType and type all hold "type", so they name one field under three constant
    /// names.
    /// </summary>
    public const string	YuanWutype = "type";

    public const string confirmHeritageResult = "confirmHeritageResult";
    /// <summary>
    /// "hero.confirmHeritage" pairs with confirmHeritageResult, declared just above it.
    /// </summary>
    public const string confirmHeritage = "hero.confirmHeritage"; // 放弃传承

    public const string heritageHero = "heritageHero";
    public const string heritagedHero = "heritagedHero";

    /// <summary>
    /// UserMainDate holds "User.mainData"; the value, spelled Data, is what a comparison matches.
    /// </summary>
    public const string UserMainDate = "User.mainData";//mainUI主菜单数据 
    public const string User_getUserVipPrivilegeInfo = "User.getUserVipPrivilegeInfo";//VIP数据接口

    /// <summary>
    /// "Battle.getHeader" is a call name; the attacker, defender, id, header, skill, hits, fight
    /// and fight_speed entries after it are plain field keys.
    /// </summary>
    public const string getHeader = "Battle.getHeader";//战斗接口 
    public const string attacker = "attacker";//进攻方
    public const string defender = "defender";//防守方
    public const string attackType = "type";//军团战斗?
    public const string id = "id";
    public const string header = "header";//左上角
    public const string skill = "skill";//技能
    public const string hits = "hits";//攻击力
    public const string fight = "fight";//战斗
    public const string fight_speed = "fight_speed";	//战斗速度

    public const string pos = "pos";		// 布阵站位
    public const string units = "units";		//战斗列表  兵团

    /// <summary>
    /// The Palace module serves several screens. The page calls getPalacePage, getPostionPage and
    /// getHeroPage end in Page, and the four actions below end in Reply or ReplyBatch.
    /// </summary>
    public const string Palace_getPalacePage = "Palace.getPalacePage";//官制
    public const string Palace_changeEquip = "Palace.changeEquip";//装备
    /// <summary>
    /// These palace keys start with a capital letter. Postion is spelled the same in its own value
    /// and inside CurPostion and NextPostion, so a changed spelling would no longer match.
    /// </summary>
    public const string Postion = "Postion";//官制 等级
    public const string CanGetSalary = "CanGetSalary";//官制 俸禄
    public const string Coin = "Coin";	//官制货币
    /// <summary>
    /// Jianghun here and jianghun in the challenge group differ only in case, so they are separate
    /// keys.
    /// </summary>
    public const string Jianghun = "Jianghun";//官制货币
    public const string UseGold = "UseGold";//官制勇气
    public const string UseGold10 = "UseGold10";//10次不意的价格
    public const string UseGold20 = "UseGold20";//20次必意的价格
    public const string CanForce = "CanForce";//官制 立即激励
    public const string Event = "Event";	//官制，事件
    /// <summary>
    /// Cur and Next keys pair one for one: Postion, Reputation, Coin, Jianghun and Msg each appear
    /// once with each prefix.
    /// </summary>
    public const string Palace_getPostionPage = "Palace.getPostionPage";//晋升结果
    public const string CurPostion = "CurPostion";//晋升结果 当前官制
    public const string CurReputation = "CurReputation";//晋升结果 当前声望
    public const string CurCoin = "CurCoin";//晋升结果 当前国库
    public const string CurJianghun = "CurJianghun";//晋升结果 当前军魂
    public const string CurMsg = "CurMsg";//晋升结果 当前促使
    public const string NextPostion = "NextPostion";//晋升结果 下一官制
    public const string NextReputation = "NextReputation";//晋升结果 下一级声望
    public const string NextCoin = "NextCoin";//晋升结果 下一级国库
    public const string NextJianghun = "NextJianghun";//晋升结果 下一级军魂
    public const string NextMsg = "NextMsg";//晋升结果 下一级促进
    public const string Upgrade = "Upgrade";//晋升结果 晋升
    public const string Palace_getHeroPage = "Palace.getHeroPage";//布阵
    public const string HeroList = "HeroList";//布阵 兵团列表
    public const string Palace_getSalaryReply = "Palace.getSalaryReply";//官制 领取俸禄
    public const string Palace_getForceReply = "Palace.getForceReply";//官制 单个 立即激励
    public const string Palace_getForceReplyBatch = "Palace.getForceReplyBatch";//官制 一键激励
    public const string Palace_getUpgradeReply = "Palace.getUpgradeReply";//官制 提升

    /// <summary>
    /// getFormationPage and saveFormation also use the Palace module; Formation, skillName,
    /// skillDesc and weaponType after them are field keys.
    /// </summary>
    public const string getFormationPage = "Palace.getFormationPage"; // 名臣
    public const string saveFormation = "Palace.saveFormation";

    public const string Formation = "Formation";
    public const string skillName = "skillName";
    public const string skillDesc = "skillDesc";
    public const string weaponType = "weaponType";

    // 铁匠铺
    public const string Blacksmith_getToolList = "Blacksmith.getToolList";
    /// <summary>
    /// Several blacksmith actions come as a pair of calls: strengthen and confirmStrengthen,
    /// castMetal and confirmCastMetal, compoundJade and confirmCompoundJade. oneKeyStrengthen and
    /// mountJade have no confirm partner here.
    /// </summary>
    public const string Blacksmith_getHeroList = "Blacksmith.getHeroList";
    public const string Blacksmith_strengthen = "Blacksmith.strengthen";
    public const string Blacksmith_confirmStrengthen = "Blacksmith.confirmStrengthen";
    public const string Blacksmith_oneKeyStrengthen = "Blacksmith.oneKeyStrengthen";
    public const string Blacksmith_confirmCastMetal = "Blacksmith.confirmCastMetal";
    public const string Blacksmith_castMetal = "Blacksmith.castMetal";
    /// <summary>
    /// "Blacksmith.compoundJade" and "Jade.compoundJade" carry the same method under two modules
    /// and are distinct strings; the same holds for confirmCompoundJade and mountJade.
    /// </summary>
    public const string Blacksmith_compoundJade = "Blacksmith.compoundJade";
    public const string Blacksmith_confirmCompoundJade = "Blacksmith.confirmCompoundJade";
    public const string Blacksmith_mountJade = "Blacksmith.mountJade";

    /// <summary>
    /// indexName and toolIndexName are separate keys, as are toolType here and the plain type key
    /// in the jade group.
    /// </summary>
    public const string indexName = "indexName";	// json传给服务器的参数
    public const string toolIndexName = "toolIndexName";
    public const string requestType = "requestType";
    public const string toolType = "toolType";
    public const string heroList = "heroList";

    // 锻造武器
    public const string tool_type_common = "TOOL_TYPE_COMMON";
    /// <summary>
    /// Tool type values are written in upper case with underscores, TOOL_TYPE_ plus COMMON,
    /// EQUIPMENT, MATERIAL or JEWEL. The constant names are lower case, but only the upper-case
    /// text matches.
    /// </summary>
    public const string tool_type_equipment = "TOOL_TYPE_EQUIPMENT";
    public const string tool_type_material = "TOOL_TYPE_MATERIAL";
    public const string tool_type_jewel = "TOOL_TYPE_JEWEL";

    public const string effectValues = "effectValues";
    public const string toolList = "toolList";
    /// <summary>
    /// myToolId is the base of myToolId_jade and myToolId_equipment further down; each is formed by
    /// appending an underscore and a suffix.
    /// </summary>
    public const string myToolId = "myToolId";
    public const string heroID = "heroId";
    public const string equipments = "equipments";
    public const string key = "key";
    public const string strengthenLevel = "strengthenLevel";	//强化等级[锻造]

    /// <summary>
    /// hole and holes are distinct keys, singular and plural, and holeCount and holeId further down
    /// are separate again.
    /// </summary>
    public const string hole = "hole";
    public const string holes = "holes";
    //镶嵌碧玉
    public const string holeCount = "holeCount";
    public const string compoundCost = "compoundCost";
    public const string mountCostParam = "mountCostParam";

    /// <summary>
    /// Fengmo has two Blacksmith calls, getEquipmentFengmoStatus and confirmFengmo, declared side
    /// by side.
    /// </summary>
    public const string Blacksmith_getEquipmentFengmoStatus = "Blacksmith.getEquipmentFengmoStatus";	// 封魔
    public const string Blacksmith_confirmFengmo = "Blacksmith.confirmFengmo";
    // 封魔
    public const string currentAdd = "currentAdd";
    public const string preFengmoValue = "preFengmoValue"; // 强化后成功率
    public const string currentPerc = "currentPerc"; //当前封魔加成比例
    public const string currentLevel = "currentLevel"; // 封魔等级
    /// <summary>
    /// assestCost carries "assest" in its value, so it is a different key from asset and assets.
    /// </summary>
    public const string assestCost = "assestCost";
    public const string costGold = "costGold";
    public const string stoneIndexName = "stoneIndexName";
    public const string stoneCount = "stoneCount";
    public const string stoneName = "stoneName";
    public const string upgrade = "upgrade";
    public const string refreshData = "refreshData";	// 刷新数据
    public const string fengmoValues = "fengmoValues"; // 封魔数值
    /// <summary>
    /// fengmoLevel and fengmoValues are separate from currentLevel and strengthenLevel; each level
    /// key is its own string.
    /// </summary>
    public const string fengmoLevel = "fengmoLevel";


    // 点击碧玉加载请求key 
    public const string Jade_getHeroList = "Jade.getHeroList";
    /// <summary>
    /// Jade calls share the "Jade." prefix. getHeroList and getToolList also exist under Blacksmith
    /// as different strings.
    /// </summary>
    public const string Jade_getMakeHoleInfo = "Jade.getMakeHoleInfo";	//碧玉
    public const string Jade_makeHole = "Jade.makeHole";	//打孔	
    public const string Jade_getToolList = "Jade.getToolList";
    public const string Jade_oneKeyMakeHole = "Jade.oneKeyMakeHole";	// 一键打孔
    public const string Jade_mountJade = "Jade.mountJade";
    public const string Jade_compoundJade = "Jade.compoundJade";
    public const string Jade_confirmCompoundJade = "Jade.confirmCompoundJade";

    // 碧玉打孔
    public const string count = "count";
    /// <summary>
    /// count here and toolCount, stoneCount and requireCount elsewhere are distinct keys.
    /// </summary>
    public const string type = "type";
    public const string subType = "subType";
    public const string life = "life";
    /// <summary>
    /// The constant names hitrate, critrate and dodgerate are all lower case, but their values are
    /// hitRate, critRate and dodgeRate. Matching uses the camel-case values, and the _add forms
    /// below follow the same rule.
    /// </summary>
    public const string hitrate = "hitRate";
    public const string	critrate = "critRate";
    public const string	dodgerate = "dodgeRate";
    public const string hitrate_add = "hitRate_add";	// 碧玉属性
    public const string	critrate_add = "critRate_add";
    public const string	dodgerate_add = "dodgeRate_add";
    public const string	fight_add = "fight_add";
    public const string	hurtAdd = "hurtAdd";
    public const string	hurtAvoidance = "hurtAvoidance";
    public const string resist = "resist";
    public const string critHurt = "critHurt";
    public const string number = "number";
    public const string percent = "percent";

    /// <summary>
    /// The aft keys (aftEffectValue, aftStrength, aftEquipment) and the new keys (newHeroInfo,
    /// newEquipment, newJade) are each a separate string.
    /// </summary>
    public const string aftEffectValue = "aftEffectValue";
    public const string friendInfo = "friendInfo"; // 好友助阵属性
    public const string friendEffect = "friendEffect";
    public const string aftStrength = "aftStrength";
    // 强化装备 卸载
    public const string cost = "cost";
    public const string newHeroInfo = "newHeroInfo";
    public const string newEquipment = "newEquipment";


    public const string aftEquipment = "aftEquipment";
    public const string materialInfo = "materialInfo";
    public const string requireCount = "requireCount";
    /// <summary>
    /// newJadeList and newJade differ only by the List suffix and are separate keys.
    /// </summary>
    public const string newJadeList = "newJadeList";
    public const string tooDesc = "tooDesc";
    public const string newJade = "newJade";
    public const string myToolId_jade = "myToolId_jade";
    public const string myToolId_equipment = "myToolId_equipment";
    public const string holeId = "holeId";


    // 演武
    public const string Challenge_getChallengeRanking = "Challenge.getChallengeRanking";	//官吏列表
    /// <summary>
    /// Challenge calls share the "Challenge." prefix; challengeActRule further down belongs to the
    /// same module.
    /// </summary>
    public const string Challenge_getAddChangeCost = "Challenge.getAddChangeCost";	// 刷新对手列表
    public const string Challenge_addChallengeCount = "Challenge.addChallengeCount";
    public const string Challenge_getHeroRanking = "Challenge.getHeroRanking";
    public const string Challenge_challenge = "Challenge.challenge";
    public const string Challenge_getChallengeRecord = "Challenge.getChallengeRecord";
    public const string Challenge_getDailyReward = "Challenge.getDailyReward";
    public const string Challenge_getFightReplay = "Challenge.getFightReplay";
    /// <summary>
    /// cancelColdDown is a call, while challengeColdDown, chestColdDown and cancelColdDownCost are
    /// field keys; ColdDown is spelled the same way in all of them.
    /// </summary>
    public const string Challenge_cancelColdDown = "Challenge.cancelColdDown";
    public const string myRank = "myRank";
    public const string challengeTimes = "challengeTimes";
    public const string myReward = "myReward";
    public const string	leftAddCount = "leftAddCount";
    public const string challengeColdDown = "challengeColdDown";	// 进入演武场景倒计时
    public const string challengeChestActTime = "challengeChestActTime";	// 进入宝箱活动场景倒计时
    /// <summary>
    /// asset, reputation and jianghun are lower camel case; Jianghun and CurReputation in the
    /// palace group are different strings.
    /// </summary>
    public const string asset = "asset";
    public const string reputation = "reputation";
    public const string	jianghun = "jianghun";
    public const string dailyReward = "dailyReward";
    public const string ranking = "ranking";
    public const string	userHead = "userHead";
    public const string	userLevel = "userLevel";
    public const string	userName = "userName";
    public const string	rankId = "rankId";
    public const string	leftTime = "leftTime";
    public const string	officeType = "officeType";
    public const string	heroRanking = "heroRanking";
    public const string reward = "reward";
    public const string post = "post";
    public const string recordList = "recordList";
    public const string recordId = "recordId";
    public const string resultString = "resultString";
    public const string cancelColdDownCost = "cancelColdDownCost";


    // 寻宝
    public const string XunBao_showXunbao = "XunBao.showXunbao";
    /// <summary>
    /// The module is "XunBao" with a capital B, while the methods showXunbao and xunbao use a
    /// lowercase b; each exact spelling is part of its value.
    /// </summary>
    public const string XunBao_getFinalReward = "XunBao.getFinalReward";
    public const string XunBao_xunbao = "XunBao.xunbao";


    /// <summary>
    /// finalReward is a field key, distinct from the call "XunBao.getFinalReward". reward, rewards,
    /// rewardList, dailyReward, myReward and rewardValue are all separate keys too.
    /// </summary>
    public const string finalReward = "finalReward";	// 最终奖励
    public const string rewardList = "rewardList";
    public const string xunbaoType = "xunbaoType";
    public const string toolName = "toolName";
    public const string value = "value";
    public const string toolCount = "toolCount";
    public const string ask = "ask";
    public const string freeCount = "freeCount";

    // 聊天
    public const string Chat_chat = "Chat.chat";
    /// <summary>
    /// Chat has three calls here; Friend_chatToUser sits under the Friend module instead.
    /// </summary>
    public const string Chat_getPrivateChatInfo = "Chat.getPrivateChatInfo";
    public const string Chat_getChatFriendList = "Chat.getChatFriendList";

    /// <summary>
    /// channel and channelName are separate keys; the Chinese channel labels further down are not
    /// among these keys.
    /// </summary>
    public const string channel = "channel";		// 频道
    public const string channelName = "channelName";
    public const string content = "content";		// 聊天内容
    public const string area = "area";
    public const string sender = "sender";
    public const string userRoleId = "userRoleId";
    public const string newBirdTaskId = "newBirdTaskId"; // 任务栏目ID
    public const string contryName = "contryName";	// 国家
    public const string gender = "gender";	// 头像
    /// <summary>
    /// These hold the Unicode male and female signs, and a label shows them only if its font has
    /// those glyphs.
    /// </summary>
    public const string sexal_b = "♂";
    public const string sexal_g = "♀";

    // 聊天频道
    public const string system_ch = "系统";
    /// <summary>
    /// world_ch, legion_ch and system_ch hold Chinese words rather than Latin keys. World and
    /// Legion hold "world" and "legion", so the two sets never compare equal.
    /// </summary>
    public const string world_ch = "世界";
    public const string legion_ch = "军团";
    public const string reader = "reader"; // 频道显示
    public const string vipLevel = "vipLevel"; // 显示人物VIP等级

    // 天仙送礼
    public const string Relay_showCaravan = "Relay.showCaravan";
    /// <summary>
    /// Two feature groups use the Relay module: the caravan calls here and the smartEarn calls
    /// below, all sharing the "Relay." prefix.
    /// </summary>
    public const string Relay_recruitCaravan = "Relay.recruitCaravan";
    public const string Relay_sendCaravan = "Relay.sendCaravan";
    public const string Relay_showReceiveFriend = "Relay.showReceiveFriend";
    public const string Relay_getRewards = "Relay.getRewards";
    public const string Relay_receiveFriend = "Relay.receiveFriend";


    // 擅财重市
    public const string Relay_getSmartEarnPage = "Relay.getSmartEarnPage";
    public const string Relay_smartEarnBuy = "Relay.smartEarnBuy";
    public const string Relay_smartEarnSell = "Relay.smartEarnSell";
    public const string Relay_smartEarnBid = "Relay.smartEarnBid";
    public const string Relay_smartEarnGetBackCoin = "Relay.smartEarnGetBackCoin";
    public const string Relay_smartEarnGetBackGoods = "Relay.smartEarnGetBackGoods";
    public const string Relay_smartEarnGetBidInfo = "Relay.smartEarnGetBidInfo";

    // 任务
    public const string Task_getTaskList = "Task.getTaskList";
    /// <summary>
    /// Task has list calls for main, daily and activite tasks and three reward calls, all under the
    /// "Task." prefix.
    /// </summary>
    public const string Task_getDailyTaskList = "Task.getDailyTaskList";
    public const string Task_getDailyTaskActiveReward = "Task.getDailyTaskActiveReward";
    public const string Task_getActiviteTaskList = "Task.getActiviteTaskList";
    public const string Task_getLotteryReward = "Task.getLotteryReward";
    public const string Task_getFinalLotteryReward = "Task.getFinalLotteryReward";
    // 任务详情
    public const string list = "list";
    /// <summary>
    /// TaskSerialNum starts with a capital T, unlike taskId and the other task keys, and its value
    /// matches only with that capital.
    /// </summary>
    public const string taskId = "taskId";
    public const string TaskSerialNum = "TaskSerialNum";
    public const string taskType = "taskType";
    public const string taskName = "taskName";
    public const string taskState = "taskState";
    public const string taskDesc = "taskDesc";
    public const string finishCondition = "finishCondition";
    public const string finishedCount = "finishedCount";
    public const string finishReward = "finishReward";

    //各种颜色
    public const string nomal = "[000000]";
    /// <summary>
    /// NGUI reads a bracketed tag of six hex digits, RRGGBB, in label text as a colour for the text
    /// after it, so prepending one of these values, as in red + name, tints that text.
    /// </summary>
    public const string green = "[00CC00]";
    public const string blue = "[00aeef]";
    public const string yellow = "[FFF200]";
    public const string orange = "[c4730a]";
    public const string pink = "[ff3380]";
    public const string zi = "[00067f]";
    public const string grey = "[6C6C6C]";
    public const string red = "[ff2222]";
    public const string white = "[FFFFFF]";
    /// <summary>
    /// _black and nomal both hold "[000000]" and give the same tag.
    /// </summary>
    public const string _black = "[000000]";
    /// <summary>
    /// name_color and orange spell the same six digits, one in upper case and one in lower case, so
    /// the two strings are not equal under ordinal comparison.
    /// </summary>
    public const string name_color = "[C4730A]";
    public const string purple = "[dd23ff]";
    public const string second_green = "[007f00]";

    public const string Tool_getList = "Tool.getList"; // 获取道具列表
    public const string Tool_sell = "Tool.sell"; // 出售
    /// <summary>
    /// Tool_use holds "Tool.useTool", so its method part is useTool, not use.
    /// </summary>
    public const string Tool_use = "Tool.useTool";
    public const string Tool_getCompoundInfo = "Tool.getCompoundInfo"; // 获取道具合成信息
    public const string Tool_compoundTool = "Tool.compoundTool"; // 合成道具

    // 好友列表
    public const string Friend_getFriendList = "Friend.getFriendList";
    /// <summary>
    /// Friend calls include the batch forms applyRequestBatch and sendRequestBatch beside the
    /// single calls approveAddRequest and sendAddRequest, each with its own method name.
    /// </summary>
    public const string Friend_deleteFriend = "Friend.deleteFriend";
    public const string Friend_sendAddRequest = "Friend.sendAddRequest";
    public const string Friend_approveAddRequest = "Friend.approveAddRequest";
    public const string Friend_getRequestList = "Friend.getRequestList";
    public const string Friend_getRecommendList = "Friend.getRecommendList";
    public const string Friend_clearRequest = "Friend.clearRequest";
    public const string Friend_applyRequestBatch = "Friend.applyRequestBatch";
    public const string Friend_sendRequestBatch = "Friend.sendRequestBatch";
    public const string Friend_chatToUser = "Friend.chatToUser";
    public const string Friend_visitFriend = "Friend.visitFriend";
    public const string Friend_compareHero = "Friend.compareHero";
    public const string Friend_getOptionInfo = "Friend.getOptionInfo";


    public const string pijia = "pijia";
    public const string yulinjia = "yulinjia";
    public const string panlongkai = "panlongkai";
    public const string longgubaojia = "longgubaojia";

    // 书信列表
    public const string Email_getFriendList = "Email.getFriendList";
    /// <summary>
    /// Email_getFriendList calls "Email.getFriendList", a different string from
    /// "Friend.getFriendList" even though the method part is the same.
    /// </summary>
    public const string Email_sendMail = "Email.sendMail";
    public const string Email_getMailListSend = "Email.getMailListSend";
    public const string Email_getMailListReceive = "Email.getMailListReceive";
    public const string Email_readMail = "Email.readMail";
    public const string Email_deleteMail = "Email.deleteMail";
    public const string Email_getMailTool = "Email.getMailTool";

    // 设置角色新手引导完成 以及角色选择类型
    public const string User_setUserRoleNewBirdState = "User.setUserRoleNewBirdState";
    /// <summary>
    /// Contry is spelled the same here and in contryId and contryName; each value must keep that
    /// exact spelling to match.
    /// </summary>
    public const string User_setUserRoleContry = "User.setUserRoleContry";
    public const string User_getUserRoleContryInfo = "User.getUserRoleContryInfo";

    public const string isSuccess = "isSuccess";
    /// <summary>
    /// The LegionWar ranking calls split legion and personal rankings, and both differ from
    /// "Ranking.getRanking" and "HeroQuest.getRanking".
    /// </summary>
    public const string LegionWar_getLegionWarState = "LegionWar.getLegionWarState"; // 获取军团战开启状态
    public const string LegionWar_getLegionWarList = "LegionWar.getLegionWarList"; // 获取等级可以参加的军团战的列表
    public const string LegionWar_getLegionWarLegionRanking = "LegionWar.getLegionWarLegionRanking";
    public const string LegionWar_getLegionWarPersonalRanking = "LegionWar.getLegionWarPersonalRanking";
    public const string LegionWar_applyLegionWarEnroll = "LegionWar.applyLegionWarEnroll"; // 申请军团战报名
    public const string LegionWar_updateLegionWarUserRoleData = "LegionWar.updateLegionWarUserRoleData";
    public const string LegionWar_chooseLegionWarRival = "LegionWar.chooseLegionWarRival"; // 选择对手
    public const string LegionWar_getLegionWarFightingData = "LegionWar.getLegionWarFightingData";
    public const string LegionWar_getLegionWarResult = "LegionWar.getLegionWarResult"; // 获取军团战战报

    // 副本
    public const string Dungeons_getMasterInfo = "Dungeons.getMasterInfo";
    /// <summary>
    /// Dungeons pairs attackHeroDungeons with attackHeroDungeonsBatch; clearStrongHoldOnce and
    /// clearStrongHoldBatch further down show the same once-or-batch split.
    /// </summary>
    public const string Dungeons_attackMaster = "Dungeons.attackMaster";
    public const string Dungeons_checkHaveOwnCity = "Dungeons.checkHaveOwnCity";
    public const string Dungeons_getHeroDungeonsPage = "Dungeons.getHeroDungeonsPage";
    public const string Dungeons_attackHeroDungeons = "Dungeons.attackHeroDungeons";
    public const string Dungeons_attackHeroDungeonsBatch = "Dungeons.attackHeroDungeonsBatch";
    // 登录奖励
    public const string User_loginData = "User.loginData";
    /// <summary>
    /// "User.loginData" and "User.getKeepLoginReward" are calls; keepLogin, isGet and currentDay
    /// beside them are field keys.
    /// </summary>
    public const string keepLogin = "keepLogin";
    public const string User_getKeepLoginReward = "User.getKeepLoginReward";
    public const string isGet = "isGet";
    public const string currentDay = "currentDay";

    public const string days = "days";
    public const string status = "status";
    /// <summary>
    /// goodsindex and goodscount are entirely lower case, unlike toolCount or stoneCount, and must
    /// be typed exactly that way.
    /// </summary>
    public const string goodsindex = "goodsindex";
    public const string goodscount = "goodscount";

    // 充值返利
    public const string Activity_getRebateInfo = "Activities.getRechargeActivityInfo";
    /// <summary>
    /// The Activity_ constants hold "Activities." values: getRebateInfo maps to
    /// "Activities.getRechargeActivityInfo" and getRebateReward to
    /// "Activities.getRechargeActivityReward".
    /// </summary>
    public const string Activity_getRebateReward = "Activities.getRechargeActivityReward";

    // 军资活动
    public const string Activities_getDungeonRewardActivityIntro = "Activities.getDungeonRewardActivityIntro";
    public const string Activities_getActivitiesList = "Activities.getActivitiesList";

    /// <summary>
    /// activitiesList, currentActivities and start are field keys; activities near the top holds
    /// "event" and is a different string.
    /// </summary>
    public const string activitiesList = "activitiesList";
    public const string startTime = "startTime";
    public const string require = "require";
    public const string rewards = "rewards";
    public const string start = "start";
    public const string currentActivities = "currentActivities";

    // 军宴结算
    public const string Dungeons_showFeastArmyResult = "Dungeons.showFeastArmyResult";
    public const string Dungeons_getFeastArmyResult = "Dungeons.getFeastArmyResult";
    /// <summary>
    /// ration, curRation and maxRation give one base key with a current form and a maximum form.
    /// </summary>
    public const string ration = "ration";
    public const string curRation = "curRation";
    public const string maxRation = "maxRation";
    /// <summary>
    /// ActivityOpen is its own module, a different prefix from Activities.
    /// </summary>
    public const string ActivityOpen_checkFirstRecharge = "ActivityOpen.checkFirstRecharge";



    public const string chestColdDown = "chestColdDown"; // 宝箱倒计时
    public const string chestType = "chestType";
    public const string chestQuality = "chestQuality";
    public const string rewardValue = "rewardValue"; // 路过此地具体奖励描述

    // 演武宝箱活动
    public const string challengeCountAdd = "challengeCountAdd";
    /// <summary>
    /// challengeCountAdd is a field key, while "Challenge.challengeActRule" joins the other
    /// Challenge calls.
    /// </summary>
    public const string Challenge_challengeActRule = "Challenge.challengeActRule"; // 演武宝箱活动规则描述	


    // 功夫堂相关
    public const string Dungeons_getStrongHoldClearPage = "Dungeons.getStrongHoldClearPage";
    public const string Dungeons_clearStrongHoldOnce = "Dungeons.clearStrongHoldOnce";
    public const string Dungeons_clearStrongHoldBatch = "Dungeons.clearStrongHoldBatch";
    public const string perUseTime = "perUseTime";
    public const string maxTime = "maxTime";
    public const string showTime = "showTime";

    /// <summary>
    /// "Ranking.getRanking" is the general ranking call; LegionWar, Challenge and HeroQuest each
    /// have their own ranking calls under different strings.
    /// </summary>
    public const string Ranking_getRanking = "Ranking.getRanking"; // 获取排行榜

    /// <summary>
    /// campTeamWarState and campTeamWarNowStage are field keys without a module prefix, set among
    /// the "CampTeamWar." calls.
    /// </summary>
    public const string CampTeamWar_getCampTeamWarInfo = "CampTeamWar.getCampTeamWarInfo";
    public const string campTeamWarState = "campTeamWarState";
    public const string campTeamWarNowStage = "campTeamWarNowStage";
    public const string CampTeamWar_applyCampTeamWarEnroll = "CampTeamWar.applyCampTeamWarEnroll";
    public const string CampTeamWar_updateMyCampTeamWarUserRoleData = "CampTeamWar.updateMyCampTeamWarUserRoleData";
    public const string CampTeamWar_getCampTeamWarFightingData = "CampTeamWar.getCampTeamWarFightingData";
    public const string CampTeamWar_supportCampTeamWarStageOnePlayer = "CampTeamWar.supportCampTeamWarStageOnePlayer";
    public const string CampTeamWar_giveFlowerCampTeamWarStageTwo = "CampTeamWar.giveFlowerCampTeamWarStageTwo";

    /// <summary>
    /// HeroQuest has challenge and challengeWithoutFightRecord as separate calls, so a check on one
    /// does not match the other.
    /// </summary>
    public const string HeroQuest_getMainData = "HeroQuest.getMainData";
    public const string HeroQuest_startNewChallenge = "HeroQuest.startNewChallenge";
    public const string HeroQuest_challenge = "HeroQuest.challenge";
    public const string HeroQuest_getBuff = "HeroQuest.getBuff";
    public const string HeroQuest_getReward = "HeroQuest.getReward";
    public const string HeroQuest_getRanking = "HeroQuest.getRanking";
    public const string HeroQuest_challengeWithoutFightRecord = "HeroQuest.challengeWithoutFightRecord";


    public const string VipShop_getShopItems = "VipShop.getShopItems";
    public const string VipShop_buyShopItem = "VipShop.buyShopItem";

    public const string Auto_offeringGod = "Auto.offeringGod";

    public const string Auto_challengeWorldBoss = "Auto.challengeWorldBoss";

    public const string Auto_challengeLegionBoss = "Auto.challengeLegionBoss";

    public const string WorldBoss_getWorldBossInfo = "WorldBoss.getWorldBossInfo"; // 世界boss返回的信息

    /// <summary>
    /// More Palace calls, joining Palace_getConstellationInfo near the top. Calls for one module
    /// are spread through the class, so searching for the "Palace." prefix finds them all.
    /// </summary>
    public const string Palace_upgradeConstellation = "Palace.upgradeConstellation";
    public const string Palace_switchWing = "Palace.switchWing";
    public const string Palace_challengeConstellation = "Palace.challengeConstellation";





}
