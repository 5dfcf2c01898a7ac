/*
 * Turns server replies into UI updates for the screens of this partial NetWorld: heritage,
 * cultivation, formation, generals, stargazing, forge, duplicate and legion panels. It also runs
 * the battle playback setup and the serialized request queue. PlayBattleMovie starts the SetBattle
 * coroutine, which shows Loading_atk, preloads both battlers, passes on the reward, removes the
 * loading screen and then flattens the round procedure into the shared battle list and BattleRound
 * map. On the sending side, msgSock allows one request in flight at a time. Later requests wait in
 * Msglist until ReMoveDicMsg is called for a reply, which unlocks and sends the head of the queue.
 * isLinkServer gates every send and is cleared by OnConnectionLost.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
/// <summary>
/// 网络模块
/// </summary>
public partial class NetWorld : MonoBehaviour
{
    /// <summary>
    /// 设置传承数据
    /// </summary>
    private void SetRoleDate(ISFSObject _result)
    {
        // The reply nests both heroes under "confirmHeritageResult". "heritagedHero" becomes
        // b_hero and "heritageHero" becomes a_hero, and they are passed to
        // ReplacRoleDate_Chuancheng in that order, so swapping the keys swaps the two heroes on
        // screen.
        ISFSObject tr_date = _result.GetSFSObject("confirmHeritageResult");
        ISFSObject h1 = tr_date.GetSFSObject("heritagedHero");
        ISFSObject h2 = tr_date.GetSFSObject("heritageHero");
        CHero b_hero = GetHeroDate(h1);
        CHero a_hero = GetHeroDate(h2);
        // The success toast is shown first, then the hero data is replaced, then the panel is
        // switched with close_show(true), and the money display is refreshed last.
        UISystemManager.uiManager.Load_Tx_Warming("传承成功",1);
        UISystemManager.uiManager.djtUI.ReplacRoleDate_Chuancheng(b_hero, a_hero);
        UISystemManager.uiManager.djtUI.close_show(true);
        UISystemManager.uiManager.djtUI.resetmoney();


    }

    /// <summary>
    /// 设置培养
    /// </summary>
    private void Set_PeiYang(ISFSObject result)
    {
        // The reply only reaches the cultivation panel if the PeiYang_UI child is open under
        // djtUI. Otherwise the result is dropped without any message.
        Transform pei = UISystemManager.uiManager.djtUI.transform.FindChild("PeiYang_UI");
        if (pei == null)
        {
            return;
        }
        PeiYang pe = pei.GetComponent<PeiYang>() as PeiYang;
        pe.SetInfo(result);

    }

    /// <summary>
    /// 将结果传给培养
    /// </summary>
    private void Set_NextPeiyang(ISFSObject result)
    {
        // Uses the same lookup as Set_PeiYang but hands the result to Return_Info instead of
        // SetInfo. It is likewise ignored when the panel is closed.
        Transform pei = UISystemManager.uiManager.djtUI.transform.FindChild("PeiYang_UI");
        if (pei == null)
        {
            return;
        }
        PeiYang pe = pei.GetComponent<PeiYang>() as PeiYang;
        pe.Return_Info(result);
    }

    /// <summary>
    /// 显示或隐藏Loading界面
    /// </summary>
    public void SetLoading(bool isShow)
    {
        // The LoadingType component is expected on the UI manager's root object. true calls
        // InitLoading, false calls DeleteObject, and the method never checks whether an overlay is
        // already shown.
        LoadingType load = UISystemManager.uiManager.transform.GetComponent<LoadingType>() as LoadingType;
        if (isShow)
        {
            load.InitLoading();
        }
        else
        {
            load.DeleteObject();
        }

    }

    /// <summary>
    /// 删除战斗loading
    /// </summary>
    public void DeleteLoadAtk()
    {
        // If no battle loading screen exists, the method returns before touching the duplicate
        // Attack collider as well.
        Transform loadatk = UISystemManager.uiManager.transform.FindChild("Loading_atk");
        if (loadatk == null)
        {
            return;
        }
        // DeleteItself is started but not awaited, so the collider below is re-enabled in the same
        // frame, before the loading screen has finished removing itself.
        StartCoroutine(loadatk.GetComponent<Loading_atk>().DeleteItself());
        // The path is duplicate, then InnerCity, then Attack, and each level is checked for null.
        // The BoxCollider is enabled only when the whole path exists.
        if (UISystemManager.uiManager.duplicate != null)
        {
            Transform t;
            if ((t = UISystemManager.uiManager.duplicate.transform.FindChild("InnerCity")) != null)
            {
                if ((t = t.FindChild("Attack")) != null)
                {
                    t.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// 获取战斗回放
    /// </summary>
    /// <returns></returns>
    public List<SFSObject> GetBattlePlayback()
    {
        // Returns the live list rather than a copy. ClearBattleInfo and SetStartBattle clear it in
        // place, so any holder of this reference sees those changes.
        return battle;
    }

    /// <summary>
    /// 获取每个回合的数量
    /// </summary>
    public Dictionary<int, int> GetBattleRound()
    {
        // Maps each flattened action index in the battle list to its round number. It is filled by
        // SetStartBattle.
        return BattleRound;
    }
    /// <summary>
    /// 清空战斗信息
    /// </summary>
    public void ClearBattleInfo()
    {
        // Resets all four pieces of battle state. GetAttackInfo and GetDefendInfo return null
        // until SetBattlerInfo runs again.
        BattleRound.Clear();
        battle.Clear();
        attackInfo = null;
        defendInfo = null;
    }
    /// <summary>
    /// 获取进攻者角色信息
    /// </summary>
    public MyActionInfo.CBattlerRoleInfo GetAttackInfo()
    {
        return attackInfo;
    }

    /// <summary>
    /// 获取防守者角色信息
    /// </summary>
    /// <returns></returns>
    public MyActionInfo.CBattlerRoleInfo GetDefendInfo()
    {
        return defendInfo;
    }

    /// <summary>
    /// 播放战斗
    /// </summary>
    public void PlayBattleMovie(ISFSObject result)
    {
        // Fire and forget: the caller gets no signal when setup finishes. The coroutine runs on
        // this NetWorld component.
        StartCoroutine(SetBattle(result));
    }

    /// <summary>
    /// 设置战斗数据
    /// </summary>
    /// <param name="_result"></param>
    /// <returns></returns>
    private IEnumerator SetBattle(ISFSObject _result)
    {
        // The steps run in a fixed order. The loading screen appears, the old battle data is
        // cleared, and the battlers are preloaded, with each of these steps awaited.
        UIManager m = UISystemManager.uiManager;
        yield return m.GetLoadUI(m.transform, "Loading_atk", false);
        yield return _System.battle.actionInfo.ClearAllBattleInfo();
            ISFSObject z = _result.GetSFSObject("battlemsg");
            ISFSObject header = z.GetSFSObject("header");
            yield return StartCoroutine(SetBattlerInfo(header,_result.GetUtfString("effectTips")));
            // The outcome code from battlemsg goes to the reward screen together with the "reward"
            // object, before playback starts.
            int result = z.GetInt("result");
            ISFSObject reward = z.GetSFSObject("reward");
            SetBattleReward(reward, result);
            // The loading screen is removed and awaited before SetStartBattle, so playback data
            // reaches the battle only after Loading_atk is gone.
            yield return StartCoroutine(DeleteLoading());
            ISFSArray procedure = z.GetSFSArray("procedure");
            SetStartBattle(procedure);
    }

    /// <summary>
    /// 删除loading界面
    /// </summary>
    /// <returns></returns>
    private IEnumerator DeleteLoading()
    {
        // Same lookup as DeleteLoadAtk, but here the removal is awaited and the duplicate Attack
        // collider is left alone.
        Transform loadatk = UISystemManager.uiManager.transform.FindChild("Loading_atk");
        if (loadatk == null)
            yield break;
        yield return StartCoroutine(loadatk.GetComponent<Loading_atk>().DeleteItself());
    }

    /// <summary>
    /// Destroys the whole GameObject behind t. Unity defers the actual destruction to the end of
    /// the frame, and the method returns true on every call.
    /// </summary>
    private bool Destory_t(Transform t)
    {
        GameObject.Destroy(t.gameObject);
        return true;
    }


    /// <summary>
    /// 战斗中进攻者防御者(预加载)
    /// </summary>
    /// <param name="_result"></param>
    /// <returns></returns>
    private IEnumerator SetBattlerInfo(ISFSObject _result,string effectTips)
    {
        // Both battlers are parsed with GetBattlerInfo. The header's "type" is then written over
        // defendInfo.type only, so attackInfo.type keeps the value read from its own "info"
        // object.
        ISFSObject attacker = _result.GetSFSObject("attacker");
        ISFSObject defender = _result.GetSFSObject("defender");
        int type = _result.GetInt("type");
        attackInfo = GetBattlerInfo(attacker);
        defendInfo = GetBattlerInfo(defender);
        defendInfo.type = type;
        // effectTips comes from the top level of the reply, not from battlemsg, and is passed
        // through unchanged to InitBattlerInfo.
        yield return StartCoroutine(_System.battle.actionInfo.InitBattlerInfo(attackInfo, defendInfo,effectTips));
        yield break;
    }

    /// <summary>
    /// 获取战斗子单位信息
    /// </summary>
    /// <param name="_info"></param>
    /// <returns></returns>
    private MyActionInfo.CBattlerRoleInfo GetBattlerInfo(ISFSObject _info)
    {
        // Most role fields come from the nested "info" object. roleInfo.type and
        // roleInfo.roleInfo.type are both read from info's "type", and speed is read from
        // "firstAttack".
        MyActionInfo.CBattlerRoleInfo roleInfo = new MyActionInfo.CBattlerRoleInfo();
        ISFSObject info = _info.GetSFSObject("info");
        roleInfo.roleInfo.sex = info.GetInt("sex");
        roleInfo.roleInfo.type = info.GetInt("type");
        roleInfo.roleInfo.hearder = info.GetUtfString("header");
        roleInfo.roleInfo.level = info.GetInt("level");
        roleInfo.roleInfo.name = info.GetUtfString("name");
        roleInfo.roleInfo.skill = info.GetInt("skill");
        roleInfo.roleInfo.speed = info.GetInt("firstAttack");
        roleInfo.roleInfo.weaponIndex = info.GetUtfString("weapon");
        roleInfo.roleInfo.armor = info.GetUtfString("armor");
        roleInfo.type = info.GetInt("type");
        // Each entry in "units" becomes one hero record, in server order, through
        // GetBattlerHeroInfo.
        ISFSArray heroArry = _info.GetSFSArray("units");
        roleInfo.heros = new MyActionInfo.CAppearancesRoleInfo[heroArry.Count];
        roleInfo.heros = GetBattlerHeroInfo(heroArry);
		// The buff ids and buff messages are read from the outer battler object, not from "info".
		roleInfo.roleInfo.buffIds = _info.GetIntArray ("buffIds");
		roleInfo.roleInfo.buffMsgs = _info.GetUtfStringArray ("buffMsgs");
        Debug.Log("wing="+info.GetInt("wing"));
        roleInfo.roleInfo.wingType = info.GetInt("wing");
        return roleInfo;
    }


    /// <summary>
    /// 获取战斗子单位将领信息
    /// </summary>
    /// <param name="_a"></param>
    /// <returns></returns>
    private MyActionInfo.CAppearancesRoleInfo[] GetBattlerHeroInfo(ISFSArray _a)
    {
        // Fields are written straight into heros[i] with no constructor call, so this relies on
        // CAppearancesRoleInfo being a value type whose array elements already exist.
        MyActionInfo.CAppearancesRoleInfo[] heros = new MyActionInfo.CAppearancesRoleInfo[_a.Count];
        for (int i = 0; i < _a.Count; i++)
        {
            ISFSObject info = _a.GetSFSObject(i);
            heros[i].fight = info.GetDouble("fight");
            // The server keys "hits" and "maxHitPoint" are read as longs into htes and maxhies.
            // "fight" is read as a double.
            heros[i].htes = info.GetLong("hits");
            heros[i].maxhies = info.GetLong("maxHitPoint");
            heros[i].id = info.GetInt("id");
            heros[i].level = info.GetInt("level");
            heros[i].pos = info.GetInt("pos");
            heros[i].quality = info.GetInt("quality");
            heros[i].weaponIndex = info.GetUtfString("weapon");
        }
        return heros;
    }
    #region 战斗

    /// <summary>
    /// 开始战斗
    /// </summary>
    /// <param name="procedure"></param>
    private void SetStartBattle(ISFSArray procedure)
    {
        // procedure is an array of rounds, and each round is an array of action objects. Actions
        // are flattened into battle, and BattleRound maps the running action index to its round.
        // For example, [[a,b],[c]] gives battle [a,b,c] and BattleRound {0:0, 1:0, 2:1}. An empty
        // round adds nothing but still advances the round counter.
        int round = 0;
        int type = 0;
        // Both collections are cleared first because BattleRound.Add throws on a key that already
        // exists from a previous battle.
        BattleRound.Clear();
        battle.Clear();
        foreach (ISFSArray rounds in procedure)
        {
            // The foreach casts each element to the concrete SFSObject type, so every action in a
            // round must be one.
            foreach (SFSObject b in rounds)
            {
                battle.Add(b);
                BattleRound.Add(type, round); 
                type++;
            }
            round++;
        }

        // The battle receives the same list and map instances this class returns from its getters.
        _System.battle.battle.SetBattleInfo(battle, BattleRound);
        
    }
    #endregion

    #region 战斗奖励
    /// <summary>
    /// 战斗结束界面
    /// </summary>
    private void SetBattleReward(ISFSObject _result,int r)
    {
        // r is the battlemsg "result" code read in SetBattle.
        _System.battle.battleReward.SetBattleReward(_result,r);
    }

    #endregion
    /// <summary>
    /// 设置布阵界面
    /// </summary>
    /// <param name="_result"></param>
    private void SetBuZhenInfo(ISFSObject _result)
    {
        // This reply uses the key "HeroList" with a capital H, while Getb_herolist reads
        // "heroList".
        ISFSArray HeroList_date = _result.GetSFSArray("HeroList");
        int heroKindNum = 0;

        heroKindNum = HeroList_date.Count;
        Dictionary<int,CHero> HeroList = new Dictionary<int,CHero>();
        for (int k = 0; k < heroKindNum; k++)
        {
            ISFSObject h = HeroList_date.GetSFSObject(k);
            CHero hero = GetHeroDate(h);
            // Heroes are keyed by CHero.id, so a duplicate id in the reply makes Dictionary.Add
            // throw and the formation UI is never set.
            HeroList.Add(hero.id,hero);
        }
        int[] LineUp = _result.GetIntArray("Formation");//阵型

        int HeroNumMax = _result.GetInt("maxHeroCount"); //队伍最大数量
        UISystemManager.uiManager.gdUI.SetBuZhenUI(HeroList, LineUp, HeroNumMax);
    }

    /// <summary>
    /// 设置保存阵型成功
    /// </summary>
    /// <param name="_result"></param>
    private void SetSaveFormation(ISFSObject _result)
    {
        // Only shows the success toast. Nothing in the reply is read.
        UISystemManager.uiManager.Load_Tx_Warming("保存阵型成功", 1);
    }

    /// <summary>
    /// 设置武将
    /// </summary>
    /// <param name="_result"></param>
    private void SetWJHeroList(ISFSObject _result)
    {
        Dictionary<int, CHero> hero_list = new Dictionary<int, CHero>();
        Dictionary<int, heroequip> hero_equiplist = new Dictionary<int, heroequip>();
        Dictionary<int, CitemInfo> equiplist = new Dictionary<int, CitemInfo>();
        // All three maps come from the same reply. Heroes are keyed by id, bag equipment from
        // "toolList" by myToolId, and hero equipment by each hero's "heroId". All three are handed
        // to gdUI before SetWJDate(hero_list, 0) is called.
        hero_list = Getb_herolist(_result);
        equiplist = get_bag_equip(_result);
        hero_equiplist = set_hero_equip_list(_result);
        UISystemManager.uiManager.gdUI.set_equiplist(equiplist);
        UISystemManager.uiManager.gdUI.set_hero_list(hero_list);
        UISystemManager.uiManager.gdUI.set_equip_list(hero_equiplist);
        UISystemManager.uiManager.gdUI.SetWJDate(hero_list, 0);
    }

    /// <summary>
    /// 设置占星
    /// </summary>
    /// <param name="_result"></param>
    private void Set_XingXiu(ISFSObject _result)
    {
        UISystemManager.uiManager.gdUI.get_xingxiu().Set_ui(_result);
    }

    /// <summary>
    /// 设置升级占星
    /// </summary>
    /// <param name="result"></param>
    private void Set_UpGradeXingxiu(ISFSObject result)
    {
        UISystemManager.uiManager.gdUI.get_xingxiu().Set_UpGradeXingxiu(result);
    }

    /// <summary>
    /// 设置幻化
    /// </summary>
    /// <param name="result"></param>
    private void Set_Huanhua(ISFSObject result)
    {
        // The server's "desc" text is shown either way. Only the second argument to
        // Load_Tx_Warming changes: 1 on success, 2 on failure.
        bool b = result.GetBool("isSuccess");
        if (b)
        {
            UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("desc"), 1);

        }
        else
        {
            UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("desc"), 2);
        }
    }

    /// <summary>
    /// 设置战斗信息
    /// </summary>
    /// <param name="result"></param>
    private void Set_xingxiuFight(ISFSObject result)
    {
        // A battle is played only when battlemsg has at least one entry. jump_ui is set to
        // "xingxiu" before SetBattle starts.
        ISFSObject m = result.GetSFSObject("battlemsg");
        Debug.Log("battle" + m.Size());
        if (m.Size() > 0)
        {
            UISystemManager.uiManager.jump_ui = "xingxiu";
            // The whole reply is passed, because SetBattle reads "battlemsg" and "effectTips" from
            // the top level.
            StartCoroutine(SetBattle(result));
        }
    }

    /// <summary>
    /// 设置穿戴装备
    /// </summary>
    /// <param name="_result"></param>
    private void Set_change_equip(ISFSObject _result)
    {
        UISystemManager.uiManager.gdUI.Set_change_equip_info(_result);
    }

    /// <summary>
    /// 设置封禄
    /// </summary>
    /// <param name="_result"></param>
    private void SetGDMainData(ISFSObject _result)
    {
        UISystemManager.uiManager.gdUI.SetFengluUI(_result);
    }
    /// <summary>
    /// 设置领取所有领取
    /// </summary>
    /// <param name="_result"></param>
    private void SetLingqu(ISFSObject _result)
    {
        UISystemManager.uiManager.gdUI.SetLingqu(_result);
    }
    /// <summary>
    /// 设置抢占
    /// </summary>
    /// <param name="_result"></param>
    private void SetQZ(ISFSObject _result)
    {
        // Copies each server field one for one into the seize data and hands it to the
        // official-post UI in a single call.
        FLManager.QZDate date_q = new FLManager.QZDate();
        date_q.UseGold = _result.GetInt("UseGold");
        date_q.UseGold10 = _result.GetInt("UseGold10");
        date_q.UseGold20 = _result.GetInt("UseGold20");
        date_q.Event = _result.GetUtfString("Event");
        date_q.CanForce = _result.GetBool("CanForce");
        date_q.haveForce = _result.GetInt("haveForce");
        date_q.maxForce = _result.GetInt("maxForce");
        UISystemManager.uiManager.gdUI.QZ_Event(date_q);
    }
    /// <summary>
    /// 设置升官
    /// </summary>
    /// <param name="_resoult"></param>
    private void SetPostion(ISFSObject _resoult)
    {
        // Holds the current and next post side by side, each with reputation, coin, the Jianghun
        // value and a message, plus the Upgrade flag.
        SGMannager.SGDate date_sg = new SGMannager.SGDate();
        date_sg.CurPostion = _resoult.GetUtfString("CurPostion");
        date_sg.CurReputation = _resoult.GetInt("CurReputation");
        date_sg.CurCoin = _resoult.GetInt("CurCoin");
        date_sg.CurJianghun = _resoult.GetInt("CurJianghun");
        date_sg.CurMsg = _resoult.GetUtfString("CurMsg");

        date_sg.NextPostion = _resoult.GetUtfString("NextPostion");
        date_sg.NextReputation = _resoult.GetInt("NextReputation");
        date_sg.NextCoin = _resoult.GetInt("NextCoin");
        date_sg.NextJianghun = _resoult.GetInt("NextJianghun");
        date_sg.NextMsg = _resoult.GetUtfString("NextMsg");

        date_sg.Upgrade = _resoult.GetBool("Upgrade");
        UISystemManager.uiManager.gdUI.SetShengGuanUI(date_sg);

    }


    /// <summary>
    /// 设置副本
    /// </summary>
    private void SetDuplicate(ISFSObject _result)
    {
        // This forwarder and the three that follow call UIManager.duplicate without a null check.
        // DeleteLoadAtk, by contrast, checks it first.
        UISystemManager.uiManager.duplicate.SetDuplicate(_result);
    }

    /// <summary>
    /// 设置副本攻城slood
    /// </summary>
    private void SetDupStrongHoldPage(ISFSObject _result)
    {
        UISystemManager.uiManager.duplicate.SetDuplicateChengInfo(_result);
    }

    /// <summary>
    /// 设置副本义征
    /// </summary>
    private void SetDuplicateLevyRequest(ISFSObject _result)
    {
        UISystemManager.uiManager.duplicate.SetCLevyRequest(_result);
    }

    /// <summary>
    /// 设置副本义征战斗
    /// </summary>
    private void SetputLevyRequest(ISFSObject _result)
    {
        UISystemManager.uiManager.duplicate.SetCputLevyRequest(_result);
    }


    /// <summary>
    /// 设置加载军团
    /// </summary>
    /// <param name="_result"></param>
    private void SetAtmyGroup(ISFSObject _result)
    {

        // This handler and the legion handlers after it pass the reply to the army UI unchanged.
        UISystemManager.uiManager.army.SetArmyGroup(_result);
    }

    /// <summary>
    /// 军团列表
    /// </summary>
    /// <param name="_result"></param>
    private void SetgetLegionInfoList(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetgetLegionInfoList(_result);
    }

    /// <summary>
    /// 军团申请
    /// </summary>
    /// <param name="_result"></param>
    private void SetMyLegionApplyList(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetMyLegionApplyList(_result);
    }

    /// <summary>
    /// 请求加入军团
    /// </summary>
    /// <param name="_result"></param>
    private void SetsendLegionApply(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetsendLegionApply(_result);
    }
    /// <summary>
    /// 取消申请
    /// </summary>
    /// <param name="_result"></param>
    private void SetcancelLegionApply(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetcancelLegionApply(_result);
    }

    /// <summary>
    /// 军团信息
    /// </summary>
    /// <param name="_result"></param>
    private void SetgetMyLegionInfo(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetMyArmyGroupInfo(_result);
    }

    /// <summary>
    /// 军团成员列表
    /// </summary>
    /// <param name="_result"></param>
    private void SetgetLegionMemberList(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetLegionMemberList(_result);
    }

    private void SetgetLegionApplyList(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetgetLegionApplyList(_result);
    }

    private void SetDismissLegion(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetDismissLegion(_result);
    }

    private void SetCreateLegion(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetCreateLegion(_result);
    }

    private void SetModifyLegionNotice(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetModifyLegionNotice(_result);
    }

    private void SetApproveLegionMemberApply(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetApproveLegionMemberApply(_result);
    }

    private void SetRefuseLegionMemberApply(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetRefuseLegionMemberApply(_result);
    }

    private void SetRiseMemberToDeputy(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetRiseMemberToDeputy(_result);
    }

    private void SetKickoutLegionMember(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetKickoutLegionMember(_result);
    }

    private void SetDemotionDeputyToMember(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetDemotionDeputyToMember(_result);
    }

    private void SetExitLegion(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetExitLegion(_result);
    }

    private void SetOfferingGodInfo(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetOfferingGodInfo(_result);
    }
    private void SetofferingGod(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetofferingGod(_result);
    }

    private void SetcallWarlord(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetcallWarlord(_result);
    }

    private void SetWaveMoney(ISFSObject _result)
    {
        // Fixes the second argument to false for every reply that arrives here.
        UISystemManager.uiManager.army.SetWaveMoney(_result,false);
    }
    private void SetjoinMoneyTree(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetjoinMoneyTree(_result);
    }
    private void SetCooldownTime(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetCooldownTime(_result);
    }

    private void SetLegionLogList(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetLegionLogList(_result);
    }

    private void SetTransferLegionLeader(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetTransferLegionLeader(_result);
    }
    //--------------------------------------------------服务器数据处理<---------------------------------------------------------

    //--------------------------------------------------服务器消息处理<Start>---------------------------------------------------
    /// <summary>
    /// 连接丢失处理
    /// </summary>
    /// <param name="evt"></param>
    private void OnConnectionLost(Sfs2X.Core.BaseEvent evt)
    {
        // Clearing isLinkServer makes every send method return without sending or queuing. The tip
        // type is set to exit before the lost-connection window loads.
        isLinkServer = false;
        ClickTip.tipType = TipType.exit;
        UIManager ui = UISystemManager.uiManager;
        ui.GetLoadWondows("Common/load_lost2");

    }


	/// <summary>
	/// 添加缓存
	/// </summary>
	/// <param name="key"></param>
	/// <param name="value"></param>
    private void AddDicMsg(string key, ISFSObject value)
    {
		// Each queue entry is a one-key dictionary from command name to payload, and a null
		// payload means the request has no data object.
		Dictionary<string,ISFSObject> tempdict=new Dictionary<string, ISFSObject>();
		tempdict.Add(key,value);
        // Command names stay unique in the queue. A second request for a name already waiting is
        // dropped, even if its payload differs, and the first one is kept.
        for (int i = 0; i < Msglist.Count; i++)
        {
            if (Msglist[i].ContainsKey(key))
            {
                Debug.Log("find_same_key:" + key);
                return;
            }
        }
		Msglist.Add(tempdict);
		tempdict=null;
    }
    /// <summary>
    /// 移除缓存
    /// </summary>
    public void ReMoveDicMsg(string key)
    {
        // Unlocks the queue and removes the entry for the command whose reply arrived. AddDicMsg
        // keeps names unique, so at most one entry matches.
        msgSock = false;
        for (int i = 0; i < Msglist.Count; i++)
        {
            if (Msglist[i].ContainsKey(key))
            {
                Msglist.Remove(Msglist[i]);
            }
        }
        // The head entry is sent but stays in Msglist until its own reply calls this method with
        // its key. For example, with [A] queued while X is in flight, the reply to X sends A and
        // keeps it queued, and the reply to A then empties the queue. Sending the head sets
        // msgSock again.
        if (Msglist.Count > 0)
        {
            foreach (string m in Msglist[0].Keys)
            {
                if (Msglist[0][m] == null)
                {
                    SendQuestionScenceInfo(m, false);
                }
                else
                {
                    Sendqestion(m, Msglist[0][m], false);
                }
                return;
            }
        }
    }
    public bool ReMove_con_DicMsg(string key)
    {
        // Works like ReMoveDicMsg but returns true on every path.
        msgSock = false;
        for (int i = 0; i < Msglist.Count; i++)
        {
            if (Msglist[i].ContainsKey(key))
            {
                Msglist.Remove(Msglist[i]);
            }
        }
        if (Msglist.Count > 0)
        {
            foreach (string m in Msglist[0].Keys)
            {
                if (Msglist[0][m] == null)
                {
                    SendQuestionScenceInfo(m, false);
                }
                else
                {
                    Sendqestion(m, Msglist[0][m], false);
                }
                return true;
            }
        }
        return true;
    }


    public void ClearDicMsgList()
    {
        // Pending requests are discarded without ever being sent, and the lock is released so the
        // next send goes out at once.
        Msglist.Clear();
        msgSock = false;
    }

    /// <summary>
    /// 发送除战斗之外的消息
    /// </summary>
    /// <param name="value">状态值</param>
    /// <param name="showBigLoading">是否大显示快速过度</param>
    public void SendQuestionScenceInfo(string value, bool showBigLoading = false)
    {

        // Nothing is sent or queued while disconnected. While a request is in flight, this one is
        // queued with a null payload and goes out later through ReMoveDicMsg.
        if (!isLinkServer) return;
        if (msgSock)
        {
            AddDicMsg(value, null);
            return;
        }
        msgSock = true;
        Monitor.LogBegin(value);
        SmartFoxConnection.SendExtensionMessage(value);
        // The small loading overlay is shown unless break_loading exempts the command.
        // showBigLoading switches to the full-screen switch loading instead.
        if (!showBigLoading)
        {
            if (break_loading(value))
                SetLoading(true);
        }
        else
        {
            UISwitchLoading.StartLoading();
        }
        // "User.mainData" also starts the switch loading when this is not the first entry and
        // Main_UI is absent, even if the big loading was already started above.
        if (value == "User.mainData")
        {
            if (!UIManager.firsttime_in)
            {
                if (UISystemManager.uiManager.transform.FindChild("Main_UI") == null)
                {
                    UISwitchLoading.StartLoading();
                }
            }
        }
    }
    /// <summary>
    /// 发送除战斗之外的消息
    /// </summary>
    public void SendQuestionScenceInfo(string value, int loadType)
    {
        // Any non-zero loadType shows the attack loading first. The call then goes through the
        // normal path with showBigLoading false, so the overlay still appears if break_loading
        // allows it, and AtkLoading runs even if the request ends up queued or dropped.
        if (loadType != 0)
        {
            LoadingType.AtkLoading();
        }
        SendQuestionScenceInfo(value, false);

    }
    public void Sendqestion(string value, ISFSObject _sfsObj, bool showBigLoading = false)
    {

        // Same lock and queue rules as SendQuestionScenceInfo, but the payload is sent, or kept in
        // the queue for a later send.
        if (!isLinkServer) return;
        if (msgSock)
        {
            AddDicMsg(value, _sfsObj);
            return;
        }
        msgSock = true;
        Monitor.LogBegin(value);
        SmartFoxConnection.SendExtensionMessage(value, _sfsObj);
        if(!showBigLoading)
        {
            if(break_loading(value))
			    SetLoading(true);
        }
        else
        {
            UISwitchLoading.StartLoading();
        }

    }

    public void Sendqestion(string value, ISFSObject _sfsObj, int loadType)
    {
        if(loadType!=0)
        {
            LoadingType.AtkLoading();
        }
        Sendqestion(value, _sfsObj, false);
        
    }

    /// <summary>
    /// 发送聊天信息
    /// </summary>
    /// <param name="value"></param>
    public void SendChatMessage(SFSObject _sfsObj)
    {
        // Chat skips the lock and the queue entirely and only checks the connection.
        if (!isLinkServer) return;
		SmartFoxConnection.SendExtensionMessageChat (_sfsObj);
    }

    /// <summary>
    /// 那些请求是需要打开loading的
    /// </summary>
    private bool break_loading(string value)
    {
        // Returns false for the four listed commands, so those requests show no loading overlay.
        // Every other command returns true.
        bool result = true;
        switch(value)
        {
            case "WorldBoss.getWorldBossInfo":
                result = false;
                break;
            case "Dungeons.clearStrongHoldOnce":
                result = false;
                break;
            case "LegionBoss.autoChallageLegionBoss":
                result = false;
                break;
            case "WorldBoss.autoChallageWorldBoss":
                result = false;
                break;
        }
        if (result)
            return true;
        return false;
    }
    /// <summary>
    /// 设置锻铸屋等等装备列表以及将军列表
    /// </summary>
    /// <param name="_result"></param>
    private void Set_SBF_hero_equip(ISFSObject _result)
    {
        Dictionary<int, CHero> hero_list = new Dictionary<int, CHero>();
        Dictionary<int, heroequip> hero_equiplist = new Dictionary<int, heroequip>();
        hero_list = Getb_herolist(_result);
        hero_equiplist = set_hero_equip_list(_result);
        UISystemManager.uiManager.sbfUI.set_equip_list(hero_equiplist);
        // The open child panel decides the action, checked in the order QH_UI, XQ_UI, FM_UI,
        // ZZ_UI, and the first match wins. If none is open, only the hero equipment list is
        // updated.
        if (UISystemManager.uiManager.sbfUI.transform.FindChild("QH_UI"))
        {
            // QH_UI and XQ_UI share SetQHDate and differ only in the mode string. FM_UI and ZZ_UI
            // get the hero list and then their manager's SetStart.
            UISystemManager.uiManager.sbfUI.SetQHDate(hero_list, "qh");

        }
        else if (UISystemManager.uiManager.sbfUI.transform.FindChild("XQ_UI"))
        {
            UISystemManager.uiManager.sbfUI.SetQHDate(hero_list, "xq");

        }
        else if (UISystemManager.uiManager.sbfUI.transform.FindChild("FM_UI"))
        {
            UISystemManager.uiManager.sbfUI.set_hero_list(hero_list);
            UISystemManager.uiManager.sbfUI.transform.FindChild("FM_UI").GetComponent<FMManager>().SetStart();
        }
        else if (UISystemManager.uiManager.sbfUI.transform.FindChild("ZZ_UI"))
        {
            UISystemManager.uiManager.sbfUI.set_hero_list(hero_list);
            UISystemManager.uiManager.sbfUI.transform.FindChild("ZZ_UI").GetComponent<ZZManager>().SetStart();
        }
    }

    /// <summary>
    /// 获取物品列表
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    private Dictionary<int, CitemInfo> get_tool_list(ISFSObject result)
    {
        // Items are keyed by myToolId, so a repeated id in "toolList" makes Dictionary.Add throw.
        ISFSArray b_tool_list = result.GetSFSArray("toolList");
        Dictionary<int, CitemInfo> tool_list = new Dictionary<int, CitemInfo>();

        int equip_num = b_tool_list.Count;
        for (int i = 0; i < equip_num; i++)
        {
            ISFSObject h = b_tool_list.GetSFSObject(i);
            CitemInfo b_equip = getb_item(h);
            tool_list.Add(b_equip.myToolId, b_equip);
        }
        return tool_list;
    }

    /// <summary>
    /// 获取宝石列表
    /// </summary>
    /// <param name="_resoult"></param>
    private void GettoolList(ISFSObject _resoult)
    {
        ISFSArray b_tool_list = _resoult.GetSFSArray("toolList");
        Dictionary<int, CitemInfo> tool_list = new Dictionary<int, CitemInfo>();


        int equip_num = b_tool_list.Count;
        // requestType chooses the handling. 1, 3 and any unlisted value do nothing, 2 fills the
        // forge bag equipment, and 4 handles gems.
        switch (_resoult.GetInt("requestType"))
        {
            case 1:
                break;
            case 2:
                tool_list = get_bag_equip(_resoult);
                UISystemManager.uiManager.sbfUI.set_equiplist(tool_list);
                break;
            case 3:
                break;
            case 4:

                // Gems are keyed by myToolId for the jewel list and the HC_UI panel.
                for (int i = 0; i < equip_num; i++)
                {
                    ISFSObject h = b_tool_list.GetSFSObject(i);
                    CitemInfo b_equip = getb_item(h);
                    tool_list.Add(b_equip.myToolId, b_equip);
                }
                UISystemManager.uiManager.sbfUI.set_jewellist(tool_list);
                if (UISystemManager.uiManager.sbfUI.transform.FindChild("HC_UI") != null)
                {
                    Debug.Log("HC");
                    UISystemManager.uiManager.sbfUI.transform.FindChild("HC_UI").GetComponent<HCManager>().SetBaoshiList(tool_list);
                }
                if (UISystemManager.uiManager.sbfUI.transform.FindChild("XQ_UI") != null)
                {

                    // XQ_UI gets a second map built by parsing the array again, this time keyed by
                    // position. For example, gems with ids 17, 42 and 5 map to keys 0, 1 and 2.
                    // The panel is then pointed at index 0.
                    Dictionary<int, CitemInfo> newtool_list = new Dictionary<int, CitemInfo>();

                    for (int i = 0; i < equip_num; i++)
                    {
                        ISFSObject h = b_tool_list.GetSFSObject(i);
                        CitemInfo b_equip = getb_item(h);
                        newtool_list.Add(i, b_equip);
                    }
                    UISystemManager.uiManager.sbfUI.set_numjewellist(newtool_list);
                    UISystemManager.uiManager.sbfUI.transform.FindChild("XQ_UI").GetComponent<XQManager>().Set_yushi_info(0);
                }
                break;

        }
    }

    /// <summary>
    /// 获取物品装备列表
    /// </summary>
    /// <param name="_resoult"></param>
    /// <returns></returns>
    private Dictionary<int, CitemInfo> get_bag_equip(ISFSObject _resoult)
    {

        // Reads "toolList" and keys each parsed item by myToolId, in the same way as
        // get_tool_list.
        ISFSArray b_equip_list = _resoult.GetSFSArray("toolList");
        Dictionary<int, CitemInfo> equip_list = new Dictionary<int, CitemInfo>();

        int equip_num = b_equip_list.Count;
        for (int i = 0; i < equip_num; i++)
        {
            ISFSObject h = b_equip_list.GetSFSObject(i);
            CitemInfo b_equip = getb_item(h);
            equip_list.Add(b_equip.myToolId, b_equip);
        }
        return equip_list;
    }
    /// <summary>
    /// 获取总将列表
    /// </summary>
    /// <param name="_result"></param>
    private Dictionary<int, CHero> Getb_herolist(ISFSObject _result)
    {

        // Reads lowercase "heroList" and keys each CHero by its id, so a repeated id throws.
        ISFSArray HeroList_date = _result.GetSFSArray("heroList");
        int heroKindNum = 0;

        heroKindNum = HeroList_date.Count;
        Dictionary<int, CHero> HeroList = new Dictionary<int, CHero>();
        for (int k = 0; k < heroKindNum; k++)
        {

            ISFSObject h = HeroList_date.GetSFSObject(k);
            CHero hero = GetHeroDate(h);
            HeroList.Add(hero.id, hero);
        }
        return HeroList;
    }

    /// <summary>
    /// 获取主将装备列表
    /// </summary>
    /// <param name="_result"></param>
    /// <returns></returns>
    private Dictionary<int, heroequip> set_hero_equip_list(ISFSObject _result)
    {
        ISFSArray HeroList_date = _result.GetSFSArray("heroList");
        Dictionary<int, heroequip> hero_equip_list = new Dictionary<int, heroequip>();
        int hero_number = HeroList_date.Count;
        for (int i = 0; i < hero_number; i++)
        {
            ISFSObject h = HeroList_date.GetSFSObject(i);
            heroequip hero_date = hero_equip_out(h);
            // Equipment is keyed by each hero object's "heroId" field, not by the CHero.id that
            // Getb_herolist uses on the same array.
            hero_equip_list.Add(h.GetInt("heroId"), hero_date);
        }
        return hero_equip_list;
    }

}
