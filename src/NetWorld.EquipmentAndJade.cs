/*
 * Turns server replies for equipment, strengthening, casting, hole-making, jade mounting and
 * compounding, and several other features into cached data and UI updates inside the NetWorld
 * MonoBehaviour. Dispatchers such as Set_VipShop, Set_Auto and Set_YST switch on the command
 * string and pass the payload to one handler. Handlers parse ISFSObject fields with shared helpers
 * like getb_item, hero_equip_out and GetHeroDate. They then write the results into dictionaries
 * held by UI managers under UISystemManager.uiManager, using a fetch, replace-matching-entry,
 * store-back pattern. Some failure paths re-send "Jade.getMakeHoleInfo" so the hole information is
 * reloaded from the server.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Logging;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Util;
using LitJson;

public partial class NetWorld:MonoBehaviour
{
    #region 装备
    /// <summary>
    /// Copies the hero's base stats, the matching "_add" bonus stats, experience, identity and
    /// level fields into a new heroequip. It then fills the equipment slots from the nested
    /// "equipments" object. Each field uses the getter shown: GetFloat for the rate and speed
    /// values, GetUtfString for the name and GetInt for the rest.
    /// </summary>
    private heroequip hero_equip_out(ISFSObject o)
    {
        heroequip he = new heroequip();
        // The "equipments" object is keyed by slot number as a string, and the loop below reads
        // keys "1" to "4".
        ISFSObject equipment = o.GetSFSObject("equipments");
        he.heroid = o.GetInt("heroId");
        he.life = o.GetInt("hitPoint");
        he.attack = o.GetInt("attack");
        he.defense = o.GetInt("defense");
        he.power = o.GetInt("power");
        he.command = o.GetInt("command");
        he.intelligence = o.GetInt("intelligence");
        he.critrate = o.GetFloat("critRate");
        he.hitrate = o.GetFloat("hitRate");
        he.miss = o.GetFloat("dodgeRate");
        he.mana = o.GetFloat("fight");
        he.fight_speed = o.GetFloat("fight_speed");
        he.add_fight_speed = o.GetFloat("fight_speed_add");

        he.add_life = o.GetInt("hitPoint_add");
        he.add_attack = o.GetInt("attack_add");
        he.add_defense = o.GetInt("defense_add");
        he.add_power = o.GetInt("power_add");
        he.add_command = o.GetInt("command_add");
        he.add_intelligence = o.GetInt("intelligence_add");
        he.add_critrate = o.GetFloat("critRate_add");
        he.add_hitrate = o.GetFloat("hitRate_add");
        he.add_miss = o.GetFloat("dodgeRate_add");
        he.add_mana = o.GetFloat("fight_add");
        
        he.speed = o.GetInt("firstAttack");
        he.exp = o.GetInt("experience");
        he.maxexp = o.GetInt("maxExperience");
        he.skill_id = o.GetInt("skill");
        he.type = o.GetInt("type");
        he.weaponType = o.GetInt("weaponType");
        he.name = o.GetUtfString("name");
        he.quality = o.GetInt("quality");
        he.level = o.GetInt("level");
        he.pinjie = o.GetInt("fosterPinJie");
        // The array has five entries but only indices 1 to 4 are filled, so index 0 always stays
        // null. Callers index it by slot number directly, as makeHole and Jade_mountJade do with
        // choose_eq_type.
        he.equipments = new CitemInfo[5];
        for (int i = 1; i < 5; i++)
        {
            // An absent slot key is skipped and that entry stays null. For example, a reply
            // holding only slot "2" gives [null, null, item, null, null].
            if (equipment.GetSFSObject(i.ToString()) != null)
            {
                ISFSObject x = equipment.GetSFSObject(i.ToString());
                CitemInfo e_i = getb_item(x);
                he.equipments[i] = new CitemInfo();
                he.equipments[i] = e_i;
            }
        }
        return he;
    }
    #endregion


    #region 强化
    /// <summary>
    /// On a true "result", the reply holds either "newEquipment" or "newHeroInfo". The first is
    /// merged into the sbfUI equip list by get_new_equip and its view is refreshed by tool id. The
    /// second is merged into the hero equip list by get_new_hero. Either way the delayed success
    /// effect is then started. On a false result, only the server text in "strengthenResult" is
    /// shown and no cached data changes. The type argument only selects the success text in qh_ef.
    /// </summary>
    private void Set_strengeh_equip(ISFSObject _result,int type)
    {
        //强化结果
        if (_result.GetBool("result"))
        {
            //强化出新的装备
            if (_result.GetSFSObject("newEquipment") != null)
            {
                ISFSObject newequip = _result.GetSFSObject("newEquipment");
                // get_new_equip overwrites the cached entry with the same myToolId and returns the
                // parsed item, whose id then picks the view to refresh.
                CitemInfo e_i = get_new_equip(newequip);
                UISystemManager.uiManager.sbfUI.reset_b_equipinfo(e_i.myToolId);
               
            }
            else //刷新英雄属性
            {
                ISFSObject hero = _result.GetSFSObject("newHeroInfo");
                get_new_hero(hero);
                UISystemManager.uiManager.sbfUI.reset_equipinfo();
            }
            // The data and views are updated at once, while the success text and effect window
            // follow 0.5 seconds later through the coroutine. A false result never starts it.
            StartCoroutine(qh_ef(type));
        }
        else
        {
            string _msg = _result.GetUtfString("strengthenResult");
            UISystemManager.uiManager.Load_Tx_Warming(_msg, 2);
        }
    }

    /// <summary>
    /// Waits 0.5 seconds, then shows one success text when type is 1 and the other for any other
    /// value, and finally loads the "Effect_UI/Effect_qh" window.
    /// </summary>
    IEnumerator qh_ef(int type)
    {
        yield return new WaitForSeconds(0.5f);
        if (type == 1)
        {
            UISystemManager.uiManager.Load_Tx_Warming("强化成功", 1);
        }
        else
        {
            UISystemManager.uiManager.Load_Tx_Warming("批量强化成功", 1);
        }
        UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_qh");
    }

    /// <summary>
    /// Parses the item, then scans the sbfUI equip list for an entry with the same myToolId and
    /// stores the new item under the key myToolId. That key must equal the tool id for the write to
    /// replace the entry. With no match, the list is stored back unchanged and the item is only
    /// returned. The write is followed at once by break, so enumeration does not resume over the
    /// changed dictionary.
    /// </summary>
    public CitemInfo get_new_equip(ISFSObject result)
    {
        CitemInfo e_i = getb_item(result);
        Dictionary<int, CitemInfo> e_list = new Dictionary<int, CitemInfo>();
        e_list = UISystemManager.uiManager.sbfUI.get_equiplist();
        foreach (CitemInfo o in e_list.Values)
        {
            if (o.myToolId == e_i.myToolId)
            {
                e_list[e_i.myToolId] = e_i;
                break;
            }
        }
        UISystemManager.uiManager.sbfUI.set_equiplist(e_list);
        return e_i;
    }

    /// <summary>
    /// Builds a heroequip from the reply's slots 1 to 4 and its "heroId". It reads the cached hero
    /// equip list from the SBFManager on sbfUI, swaps the entry in through seteq_info and stores
    /// the list back with set_equip_list.
    /// </summary>
    public void get_new_hero(ISFSObject result)
    {
        ISFSObject equipment = result.GetSFSObject("equipments");
        SBFManager sbf = UISystemManager.uiManager.sbfUI.GetComponent<SBFManager>();
        Dictionary<int, heroequip> haveequip = new Dictionary<int, heroequip>();
        // The reply carries only heroId and the equipment slots, and the strengthening pages read
        // only the slots of a cached entry, so only those are filled here.
        heroequip hareequip = new heroequip();
        hareequip.equipments = new CitemInfo[5];
        for (int i = 1; i < 5; i++)
        {
            if (equipment.GetSFSObject(i.ToString()) != null)
            {
                ISFSObject x = equipment.GetSFSObject(i.ToString());
                CitemInfo e_i = getb_item(x);
                hareequip.equipments[i] = new CitemInfo();
                hareequip.equipments[i] = e_i;
            }
        }
        // seteq_info matches on the reply's "heroId" rather than on this field, but the stored
        // entry carries the id too.
        hareequip.heroid = result.GetInt("heroId");
        haveequip = sbf.get_equip_list();
        haveequip = seteq_info(result, haveequip, hareequip);
        UISystemManager.uiManager.sbfUI.set_equip_list(haveequip);
    }

    /// <summary>
    /// Looks for a cached entry whose heroid equals the reply's "heroId", which is re-read for each
    /// entry. It stores hero_eq under that heroid key and returns at once, so the loop never
    /// continues after the dictionary changes. With no match, the same dictionary is returned
    /// untouched, so a hero not already cached is never added.
    /// </summary>
    public Dictionary<int, heroequip> seteq_info(ISFSObject result, Dictionary<int, heroequip> have_equip, heroequip hero_eq)
    {
        foreach (heroequip he in have_equip.Values)
        {
            if (he.heroid == result.GetInt("heroId"))
            {
                have_equip[he.heroid] = hero_eq;
                return have_equip;
            }
        }
        return have_equip;
    }
    #endregion

    #region 强化返回
    /// <summary>
    /// Reads the "aftStrength" object into a QHManager.QHDate. The "aftEffectValue" fields go into
    /// a fresh CitemInfo through get_eqment_info. Cost, success, "friendInfo" and "friendEffect"
    /// are copied as well, and the record is handed to sbfUI.setQH_Strengthen.
    /// </summary>
    private void Set_strengthen(ISFSObject result)
    {
        QHManager.QHDate qh_d = new QHManager.QHDate();
        ISFSObject aft_strengthen = result.GetSFSObject("aftStrength");
        // get_eqment_info receives the object to fill rather than returning one, so the CitemInfo
        // is created before the call.
        qh_d.qianghuaxiaoguo = new CitemInfo();
        get_eqment_info(qh_d.qianghuaxiaoguo, aft_strengthen.GetSFSObject("aftEffectValue"));
        qh_d.cost = aft_strengthen.GetInt("cost");
        qh_d.success = aft_strengthen.GetInt("success");
        qh_d.frind_info = aft_strengthen.GetUtfString("friendInfo");
        qh_d.effect = aft_strengthen.GetUtfString("friendEffect");
        UISystemManager.uiManager.sbfUI.setQH_Strengthen(qh_d);

    }
    #endregion


    #region 铸造属性
    /// <summary>
    /// Packs the casting preview into a ZZManager.ZZDate for sbfUI: the item from "aftEquipment"
    /// parsed by getb_item, the "desc" text, the material rows, the cost and the "jump" value.
    /// </summary>
    private void Set_castMetalinfo(ISFSObject result)
    {
        ZZManager.ZZDate metal_info = new ZZManager.ZZDate();
        metal_info.aftEquipment = getb_item(result.GetSFSObject("aftEquipment"));
        metal_info.info = result.GetUtfString("desc");

        ISFSArray cailiaoinfo = result.GetSFSArray("materialInfo");
        // When "materialInfo" is empty, cailiaos is not assigned here. Otherwise there is one row
        // per array element, each holding name, requireCount and count.
        if (cailiaoinfo.Count > 0)
        {
            metal_info.cailiaos = new ZZManager.cailiao[cailiaoinfo.Count];
            for (int i = 0; i < cailiaoinfo.Count; i++)
            {
                ISFSObject o = cailiaoinfo.GetSFSObject(i);
                metal_info.cailiaos[i] = new ZZManager.cailiao();
                metal_info.cailiaos[i].name = o.GetUtfString("name");
                metal_info.cailiaos[i].requireCount = o.GetInt("requireCount");
                metal_info.cailiaos[i].count = o.GetInt("count");
            }
        }
        metal_info.cost = result.GetInt("cost");
        // The reply key "jump" is stored in cailiao_id.
        metal_info.cailiao_id = result.GetInt("jump");
        UISystemManager.uiManager.sbfUI.Set_castMetaLinfo(metal_info);
    }
    #endregion


    #region 铸造确认
    /// <summary>
    /// Loads the "Effect_UI/Effect_zz" window first, then merges the reply the same way a
    /// successful strengthen does: a changed item through get_new_equip, otherwise hero slots
    /// through get_new_hero, each refreshing its view. No result flag is read and no delayed
    /// message follows.
    /// </summary>
    private void Set_confirmCast(ISFSObject _result)
    {
        UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_zz");
        //铸造出新的装备
        if (_result.GetSFSObject("newEquipment") != null)
        {
            ISFSObject newequip = _result.GetSFSObject("newEquipment");
            CitemInfo e_i = get_new_equip(newequip);
            UISystemManager.uiManager.sbfUI.reset_b_equipinfo(e_i.myToolId);

        }
        else //刷新英雄属性
        {
            ISFSObject hero = _result.GetSFSObject("newHeroInfo");
            get_new_hero(hero);
            UISystemManager.uiManager.sbfUI.reset_equipinfo();
        }
    }
    #endregion


    #region 封魔界面
    /// <summary>
    /// This handler and the two below share one pattern: find the FM_UI child under sbfUI and pass
    /// the whole reply to its FMManager. When the child is not present they log and return,
    /// dropping the reply.
    /// </summary>
    private void Set_FMInfo(ISFSObject result)
    {
        Transform tr = UISystemManager.uiManager.sbfUI.transform.FindChild("FM_UI");
        if (tr == null)
        {
            Debug.Log("找不到封魔界面");
            return;
        }
        tr.GetComponent<FMManager>().Set_info(result);
    }

    /// <summary>
    ///  封魔刷新
    /// </summary>
    /// <param name="result"></param>
    private void Set_FM_return(ISFSObject result)
    {
        Transform tr = UISystemManager.uiManager.sbfUI.transform.FindChild("FM_UI");
        if (tr == null)
        {
            Debug.Log("找不到封魔界面");
            return;
        }
        tr.GetComponent<FMManager>().Reset_info(result);
    }

  

    /// <summary>
    /// 封魔咒
    /// </summary>
    /// <param name="result"></param>
    private void Set_FM_zhufu(ISFSObject result)
    {
        Transform tr = UISystemManager.uiManager.sbfUI.transform.FindChild("FM_UI");
        if (tr == null)
        {
            Debug.Log("找不到封魔界面");
            return;
        }
        tr.GetComponent<FMManager>().set_zhufu(result);
    }

    #endregion

    #region 井中月
    /// <summary>
    /// Routes by command name, and any other name falls through the switch with no effect.
    /// </summary>
    private void Set_VipShop(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "VipShop.getShopItems":
                Set_vipshop(result);
                break;
            case "VipShop.buyShopItem":
                Set_VipBuy(result);
                break;
        }
    }

    /// <summary>
    /// Both VipShop handlers do nothing when VipShop_UI is not a child of uiManager. Set_VipBuy
    /// does not read its payload and only calls Set_BuySuccess.
    /// </summary>
    private void Set_vipshop(ISFSObject result)
    {
        Transform tr = UISystemManager.uiManager.transform.FindChild("VipShop_UI");
        if (tr != null)
        {
            tr.GetComponent<VipShop>().Set_ui(result);
        }
    }

    private void Set_VipBuy(ISFSObject result)
    {
        Transform tr = UISystemManager.uiManager.transform.FindChild("VipShop_UI");
        if (tr != null)
        {
            tr.GetComponent<VipShop>().Set_BuySuccess();
        }
    }
    #endregion


    #region BOSS设置自动领取
    /// <summary>
    /// Routes the three auto commands. Each handler reads the server's current "auto" flag or
    /// "type" value and pushes it to the matching view. Other names are ignored.
    /// </summary>
    private void Set_Auto(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Auto.challengeWorldBoss":
                SetAutoWorldBoss(result);
                break;
            case "Auto.challengeLegionBoss":
                SetAutoLegionBoss(result);
                break;
            case "Auto.offeringGod":
                SetAutoOfferGod(result);
                break;
        }
    }

    private void SetAutoWorldBoss(ISFSObject result)
    {
        // worldBossTip is used without a null check, so it must exist when this reply arrives.
        bool isAuto = result.GetBool("auto");
        UISystemManager.uiManager.worldBossTip.SetGou(isAuto);
    }

    private void SetAutoLegionBoss(ISFSObject result)
    {
        bool isAuto = result.GetBool("auto");

        // Only one legion boss view is updated. ArmyBoss wins when both children exist,
        // ArmyBossInfo is used only without ArmyBoss, and nothing happens when neither exists.
        if (UISystemManager.uiManager.transform.FindChild("ArmyBoss"))
        {
            UISystemManager.uiManager.transform.FindChild("ArmyBoss").GetComponent<ArmyBossCall>().Set_AtuoBoss(isAuto);
        }
        else if (UISystemManager.uiManager.transform.FindChild("ArmyBossInfo"))
        {
            UISystemManager.uiManager.transform.FindChild("ArmyBossInfo").GetComponent<ArmyBossInfo>().Set_AtuoBoss(isAuto);
        }
    }

    private void SetAutoOfferGod(ISFSObject result)
    {
        int type = result.GetInt("type");
        // The army object and its MyArmyGroup child must exist, since only the final OfferingGod
        // lookup is checked for null before SetOfferType is called.
        Transform tr = UISystemManager.uiManager.army.transform.FindChild("MyArmyGroup").FindChild("OfferingGod");
        Debug.Log(type + "___" + tr);
        if (tr != null)
        {
            Debug.Log("in");
            tr.GetComponent<OfferingGod>().SetOfferType(type);
        }  
    }
    #endregion


    #region 污绎界面
    /// <summary>
    /// Dispatches every Jade.* reply to its handler. "Jade.getMakeHoleInfo" is handled inline and
    /// only when ystUI.dk() is not null. Unknown names are ignored.
    /// </summary>
    private void Set_YST(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Jade.getHeroList":
                getHeroList(result);
                break;
            case "Jade.getMakeHoleInfo":
                if (UISystemManager.uiManager.ystUI.dk() != null)
                {
                    UISystemManager.uiManager.ystUI.dk().set_drillinfo(result);
                }
                break;
            case "Jade.makeHole":
                makeHole(result);
                break;
            case "Jade.getToolList":
                yst_bag(result);
                break;
            case "Jade.oneKeyMakeHole":
                Jade_oneKeyMakeHole(result);
                break;
            case "Jade.mountJade":
                Jade_mountJade(result);
                break;
            case "Jade.compoundJade":
                get_newjewel_info(result);
                break;
            case "Jade.confirmCompoundJade":
                Get_newjewel_list(result);
                break;
        }
    }

    /// <summary>
    /// Stores "mountCostParam" on ystUI as xiangqian_param. It builds the hero dictionary with
    /// Getb_herolist and the hero equip dictionary with set_hero_equip_list, hands both to ystUI,
    /// and only then calls set_ui with the raw reply.
    /// </summary>
    private void getHeroList(ISFSObject result)
    {
        Dictionary<int, CHero> herolist = new Dictionary<int, CHero>();
        Dictionary<int, heroequip> hero_equiplist = new Dictionary<int, heroequip>();
        int c = result.GetInt("mountCostParam");
        UISystemManager.uiManager.ystUI.xiangqian_param = c;
        herolist = Getb_herolist(result);
        hero_equiplist = set_hero_equip_list(result);
        UISystemManager.uiManager.ystUI.set_herolist(herolist);
        UISystemManager.uiManager.ystUI.set_eqlist(hero_equiplist);
            
        UISystemManager.uiManager.ystUI.set_ui(result);
    }

    /// <summary>
    /// Handles one hole attempt, with checks in a fixed order: "errorMsg", then "assetsEnought",
    /// then "goldEnought", then "result". Each failure shows a message and returns before any
    /// cached list changes. On success, "newHeroInfo" replaces that hero's cached heroequip and
    /// refreshes the holes of the chosen slot. Without it, "newEquipment" replaces the matching
    /// entry in the ystUI have-equip list.
    /// </summary>
    private void makeHole(ISFSObject result)
    {
        // Money is refreshed first, so it updates on every outcome, failures included.
        UISystemManager.uiManager.ystUI.set_money();
        if (result.ContainsKey("errorMsg"))
        {
            string msg = result.GetUtfString("errorMsg");
            UISystemManager.uiManager.Load_Tx_Warming(msg, 2);
            //再次 查询可打孔信息
            DKManager qd = UISystemManager.uiManager.ystUI.dk();
            SFSObject so = new SFSObject();
            so.PutInt("myToolId", qd.equip_id);
            // After an error message, and again after a false result, a new "Jade.getMakeHoleInfo"
            // request for the current equip_id reloads the hole information.
            _System.netWorld.Sendqestion("Jade.getMakeHoleInfo", so, false);
            return;
        }

        //银两是否足够
        bool assetsEnought = result.GetBool("assetsEnought");
        bool goldEnought = result.GetBool("goldEnought");
        if (!assetsEnought)
        {
            UISystemManager.uiManager.Load_Tx_Warming("银两不足", 2);
            // The static DKManager.max_dk is cleared on either shortfall only. The error and
            // false-result paths leave it as it was.
            DKManager.max_dk = false;
            return;
        }
        if (!goldEnought)
        {
            UISystemManager.uiManager.Warm_Less_gold();
            DKManager.max_dk = false;
            return;
        }
        bool result1 = result.GetBool("result");
        if (!result1)
        {
            UISystemManager.uiManager.Load_Tx_Warming("打孔失败", 2);
            //再次 查询可打孔信息
            SFSObject so = new SFSObject();
            so.PutInt("myToolId", UISystemManager.uiManager.ystUI.dk().equip_id);
            _System.netWorld.Sendqestion("Jade.getMakeHoleInfo", so, false);
            return;
        }
        //出现新英雄信息 说明是英雄穿戴的装备
        if (result.ContainsKey("newHeroInfo"))
        {
            ISFSObject p = result.GetSFSObject("newHeroInfo");
            CHero newhero = GetHeroDate(p);
            heroequip hq = hero_equip_out(p);
            int id = newhero.id;
            Dictionary<int, heroequip> herolist = UISystemManager.uiManager.ystUI.get_eqlist();
            // The entry is overwritten only when a cached key equals the hero id, so a hero not
            // already in the list is not added. The break ends enumeration right after the write.
            foreach (int i in herolist.Keys)
            {
                if (i == id)
                {
                    herolist[i] = hq;
                    break;
                }
            }
            UISystemManager.uiManager.ystUI.set_eqlist(herolist);

            DKManager dk = UISystemManager.uiManager.ystUI.dk();
            // choose_eq_type indexes the slot array directly, with valid slots 1 to 4, because
            // hero_equip_out leaves index 0 null.
            dk.SetHoles(hq.equipments[dk.choose_eq_type], dk.hero_id);

            UISystemManager.uiManager.Load_Tx_Warming("打孔成功", 1);
        }
        //玩家装备
        else
        {
            ISFSObject p = result.GetSFSObject("newEquipment");
            CitemInfo ci = getb_item(p);
            int id = ci.myToolId;
            Dictionary<int, CitemInfo> equiplist = UISystemManager.uiManager.ystUI.get_have_equip();
            foreach (int i in equiplist.Keys)
            {
                if (i == id)
                {
                    equiplist[i] = ci;
                    break;
                }
            }
            UISystemManager.uiManager.ystUI.set_have_equip(equiplist);
            //刷新界面
            UISystemManager.uiManager.Load_Tx_Warming("打孔成功", 1);
            // The list refresh calls OnClick of the YSTClick on the choose_item of the
            // EquipListChoose under the BB_list child, so an item must be chosen in that list.
            UISystemManager.uiManager.ystUI.bb().transform.FindChild("BB_list").GetComponent<EquipListChoose>().choose_item.
                        GetComponent<YSTClick>().OnClick();
        }
    }

    /// <summary>
    /// Starts like makeHole but differs in its checks. A true "warnNeedGold" shows a warning,
    /// re-queries the hole information and stops. An "errorMsg" is shown but does not stop
    /// processing. Without an error, makehole_tx reports the outcome. After that, only the "result"
    /// flag decides whether newHeroInfo or newEquipment is merged into the caches, exactly as
    /// makeHole does.
    /// </summary>
    private void Jade_oneKeyMakeHole(ISFSObject result)
    {
        string warmmsg = string.Empty;
        UISystemManager.uiManager.ystUI.set_money();
        //材料是否足够
        if (result.GetBool("warnNeedGold"))
        {
            UISystemManager.uiManager.Load_Tx_Warming("材料不足", 2);
            //再次 查询可打孔信息
            DKManager qd = UISystemManager.uiManager.ystUI.dk();
            SFSObject so = new SFSObject();
            so.PutInt("myToolId", qd.equip_id);
            _System.netWorld.Sendqestion("Jade.getMakeHoleInfo", so, false);
            return;
        }
        if (result.ContainsKey("errorMsg"))
        {
            warmmsg = result.GetUtfString("errorMsg");
            UISystemManager.uiManager.Load_Tx_Warming(warmmsg, 2);
        }
        //打孔提示
        else
        {
            makehole_tx(result);
        }
        bool result1 = result.GetBool("result");
        if (!result1)
        {
            return;
        }
        //能够打孔--出现新英雄信息 说明是英雄穿戴的装备
        if (result.ContainsKey("newHeroInfo"))
        {
            ISFSObject p = result.GetSFSObject("newHeroInfo");
            CHero newhero = GetHeroDate(p);
            heroequip hq = hero_equip_out(p);
            int id = newhero.id;
            //刷新英雄装备信息
            Dictionary<int, heroequip> herolist = UISystemManager.uiManager.ystUI.get_eqlist();
            foreach (int i in herolist.Keys)
            {
                if (i == id)
                {
                    herolist[i] = hq;
                    break;
                }
            }
            UISystemManager.uiManager.ystUI.set_eqlist(herolist);
            DKManager dk = UISystemManager.uiManager.ystUI.dk();
            //刷新装备孔信息
            dk.SetHoles(hq.equipments[dk.choose_eq_type], dk.hero_id);
        }
        //玩家装备
        else
        {
            ISFSObject p = result.GetSFSObject("newEquipment");
            CitemInfo ci = getb_item(p);
            int id = ci.myToolId;
            Dictionary<int, CitemInfo> equiplist = UISystemManager.uiManager.ystUI.get_have_equip();
            foreach (int i in equiplist.Keys)
            {
                if (i == id)
                {
                    equiplist[i] = ci;
                    break;
                }
            }
            //刷新全部装备信息
            UISystemManager.uiManager.ystUI.set_have_equip(equiplist);
            //刷新装备栏孔信息
            UISystemManager.uiManager.ystUI.bb().transform.FindChild("BB_list").GetComponent<EquipListChoose>().choose_item.
                        GetComponent<YSTClick>().OnClick();

        }
    }

    /// <summary>
    /// Shows the outcome of a one-key run and returns quietly when the reply has no "time" key. On
    /// success it passes the "hole" count to show_dk_ef and shows the success text. On failure with
    /// a "goldEnought" key present, a false goldEnought is reported first, then a false
    /// assetsEnought.
    /// </summary>
    private void makehole_tx(ISFSObject result)
    {

        string warmmsg = string.Empty;
        if (!result.ContainsKey("time"))
        {
            return;
        }
        int assetsCost = result.GetInt("totalCostAssets");
        int goldCost = result.GetInt("totalCostGold");
        int stoneCost = result.GetInt("totalCostStone");
        int sum = result.GetInt("time");
        bool success = result.GetBool("result");
        if (success)
        {
            warmmsg = "打孔成功";
            int all_dk = result.GetInt("hole");
            UISystemManager.uiManager.ystUI.dk().show_dk_ef(all_dk);
            UISystemManager.uiManager.Load_Tx_Warming(warmmsg, 1);
            return;
        }
        else if (result.ContainsKey("goldEnought"))
        {
            if(!result.GetBool("goldEnought"))
            {
                warmmsg = "元宝不足";
            }
            else if(!result.GetBool("assetsEnought"))
            {
                warmmsg = "银两不足";
            }
            UISystemManager.uiManager.Load_Tx_Warming(warmmsg, 2);
            return;
        }
    }

    /// <summary>
    /// "requestType" selects what "toolList" holds. Value 2 replaces the ystUI have-equip list.
    /// Value 4 replaces the jade list and refreshes HC_UI when that child exists. Values 1, 3 and
    /// any other value change nothing.
    /// </summary>
    private void yst_bag(ISFSObject result)
    {
        Dictionary<int, CitemInfo> list = new Dictionary<int, CitemInfo>();
        int type = result.GetInt("requestType");
        switch (type)
        {
            //孔信息
            case 1:

                break;
            //装备
            case 2:
                list = get_tool_list(result);
                UISystemManager.uiManager.ystUI.set_have_equip(list);
                break;
            //香信息
            case 3:
                break;
            //宝石 查询宝石显示在选择宝石界面
            case 4:
                list = get_jade(result);
                UISystemManager.uiManager.ystUI.set_jewellist(list);
                Transform tr1 = UISystemManager.uiManager.ystUI.transform.FindChild("HC_UI");
                if (tr1 != null)
                {
                    tr1.GetComponent<HCManager>().SetBaoshiList(list);
                }
                Transform tr2 = UISystemManager.uiManager.ystUI.transform.FindChild("XQ_UI");
                if (tr2 != null)
                {
                    // For the XQ_UI panel, the same array is parsed again keyed by position,
                    // stored with set_numjewellist, and info index 0 is displayed.
                    list = get_order_list(result, "toolList"); ;
                    UISystemManager.uiManager.ystUI.set_numjewellist(list);
                    UISystemManager.uiManager.ystUI.xq().Set_yushi_info(0);
                }
      
                break;
        }
    }

    /// <summary>
    /// Keys are myToolId values, so Dictionary.Add throws ArgumentException if the array repeats an
    /// id.
    /// </summary>
    private Dictionary<int, CitemInfo> get_jade(ISFSObject result)
    {
        ISFSArray bag = result.GetSFSArray("toolList");
        Dictionary<int, CitemInfo> allbag = new Dictionary<int, CitemInfo>();
        int bag_count = bag.Count;
        for (int i = 0; i < bag_count; i++)
        {
            ISFSObject equip = bag.GetSFSObject(i);
            CitemInfo e_i = getb_item(equip);
            allbag.Add(e_i.myToolId, e_i);
        }
        return allbag;
    }

    /// <summary>
    /// Keys are array positions 0 to n-1, so repeated ids are kept in their order. For example, ids
    /// [7, 7, 9] become {0:7, 1:7, 2:9}.
    /// </summary>
    private Dictionary<int, CitemInfo> get_order_list(ISFSObject result, string name)
    {
        ISFSArray bag = result.GetSFSArray(name);
        Dictionary<int, CitemInfo> allbag = new Dictionary<int, CitemInfo>();
        int bag_count = bag.Count;
        for (int i = 0; i < bag_count; i++)
        {
            ISFSObject equip = bag.GetSFSObject(i);
            CitemInfo e_i = getb_item(equip);
            allbag.Add(i, e_i);
        }
        return allbag;
    }

    /// <summary>
    /// Replaces the numbered jade list from "newJadeList" and redisplays the XQManager's current
    /// yushi_info_count. It refreshes money, then replaces the cached heroequip for the hero in
    /// "newHeroInfo". That key is read without a presence check. Finally it shows the "changeHole"
    /// warning and the chosen slot's new data.
    /// </summary>
    private void Jade_mountJade(ISFSObject result)
    {
        YSTManager ysm = UISystemManager.uiManager.ystUI;
        XQManager xq = ysm.xq();
        Dictionary<int, CitemInfo> all_jewel = get_order_list(result, "newJadeList");
        ysm.set_numjewellist(all_jewel);
        xq.Set_yushi_info(xq.yushi_info_count);
        ysm.set_money();
        ISFSObject p = result.GetSFSObject("newHeroInfo");
        CHero newhero = GetHeroDate(p);
        heroequip hq = hero_equip_out(p);
        int id = newhero.id;
        Dictionary<int, heroequip> eqlist = ysm.get_eqlist();
        foreach (int i in eqlist.Keys)
        {
            if (i == id)
            {
                eqlist[i] = hq;
                break;
            }
        }
        ysm.set_eqlist(eqlist);
        int changeHole = result.GetInt("changeHole");
        xq.set_warm(changeHole);
        xq.set_choose_info(hq.equipments[xq.choose_eq_type]);
    }

    /// <summary>
    /// Passes the compound reply unchanged to show_msg on the HCManager.
    /// </summary>
    private void get_newjewel_info(ISFSObject result)
    {
        HCManager hc = UISystemManager.uiManager.ystUI.hc();
        hc.show_msg(result);
    }

    /// <summary>
    /// Rebuilds the jade list from "newJadeList" and stores it on ystUI. It then resets the
    /// HCManager view in order: destory_list, clear_tx, SetBaoshiList with the new list, hecheng
    /// disabled and jewel enabled. After refreshing money, "oneKey" selects the single or all-done
    /// text, the "Effect_UI/Effect_hc" window loads, and Set_hecheng_coll(false) runs last.
    /// </summary>
    private void Get_newjewel_list(ISFSObject result)
    {
        ISFSArray bag = result.GetSFSArray("newJadeList");
        Dictionary<int, CitemInfo> jewellist = new Dictionary<int, CitemInfo>();
        YSTManager ysm = UISystemManager.uiManager.ystUI;
        int bag_count = bag.Count;
        for (int i = 0; i < bag_count; i++)
        {
            ISFSObject equip = bag.GetSFSObject(i);
            CitemInfo jewel_i = getb_item(equip);
            // The key adds i * 1000 to the tool id so a repeated id does not collide in Add. For
            // example, id 5 at position 0 and at position 2 become keys 5 and 2005. Two different
            // entries whose keys would collide, such as id 1005 at position 0 and id 5 at position 1,
            // are moved on by further steps of 1000 until the key is free.
            int key = jewel_i.myToolId + i * 1000;
            while (jewellist.ContainsKey(key))
            {
                key += 1000;
            }
            jewellist.Add(key, jewel_i);
        }
        ysm.set_jewellist(jewellist);
        HCManager hc = ysm.hc();
        hc.destory_list();
        hc.clear_tx();
        hc.SetBaoshiList(jewellist);
        hc.hecheng.enabled = false;
        hc.jewel.enabled = true;
        ysm.set_money();
        if (!result.GetBool("oneKey"))
        {
            UISystemManager.uiManager.Load_Tx_Warming("合成成功", 1);
        }
        else
        {
            UISystemManager.uiManager.Load_Tx_Warming("全部合成完毕", 1);
        }
        UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_hc");
        hc.Set_hecheng_coll(false);
    }
    #endregion

    #region 跨服排名

    /// <summary>
    /// The ranking handlers each pass the reply straight to rankingUI, or to the querenManager on
    /// the "queren" child. These targets are used without null checks, and set_addtimes ignores its
    /// payload and only calls plus.
    /// </summary>
    private void set_rankinginfo(ISFSObject result)
    {
        UISystemManager.uiManager.rankingUI.set_info(result);
    }

    private void set_queren_yuanbao(ISFSObject result)
    {
        UISystemManager.uiManager.transform.FindChild("queren").GetComponent<querenManager>().set_info(result);
    }

    private void set_addtimes(ISFSObject result)
    {
        UISystemManager.uiManager.rankingUI.plus();
    }

    private void set_reward(ISFSObject result)
    {
        UISystemManager.uiManager.rankingUI.reset_reward(result);
    }

    private void set_topinfo(ISFSObject result)
    {
        UISystemManager.uiManager.rankingUI.Set_top20(result);
    }

    private void set_record(ISFSObject result)
    {
        UISystemManager.uiManager.rankingUI.set_record(result);
    }

    #endregion

    #region 寻宝
    /// <summary>
    /// 寻宝开始
    /// </summary>
    /// <param name="result"></param>
    private void Set_xunbao_info(ISFSObject result)
    {
        // xunbaoUI is used without a null check here and in set_xunbao.
        UISystemManager.uiManager.xunbaoUI.set_startinfo(result);
    }


    private void set_finalreward(ISFSObject result)
    {
        // This is the only treasure-hunt handler that returns when xunbaoUI is null. Otherwise it
        // passes the int "finalReward" to num_change.
        if (UISystemManager.uiManager.xunbaoUI == null)
        {
            return;
        }
        UISystemManager.uiManager.xunbaoUI.num_change(result.GetInt("finalReward"));
    }

    /// <summary>
    /// 寻宝界面获取信息
    /// </summary>
    /// <param name="result"></param>
    private void set_xunbao(ISFSObject result)
    {
        UISystemManager.uiManager.xunbaoUI.set_xunbao_info(result);
    }

    #endregion

    #region 聊天
    /// <summary>
    /// 获得发送前的响应值 
    /// </summary>
    /// <param name="result"></param>
    private void get_chat_re(ISFSObject result)
    {
        // send_success runs only while a "_Chat" child exists under uiManager, and the reply is
        // otherwise dropped.
        if (UISystemManager.uiManager.transform.FindChild("_Chat") == null)
        {

            return;
        }
        UISystemManager.uiManager.chatUI.send_success();
        
    }
    /// <summary>
    /// 监听接收信息
    /// </summary>
    /// <param name="dataObject"></param>
    private void ChatMessageAccept(ISFSObject dataObject)
    {
        // The message sits under the "result" key. When no "_Chat" child exists, it goes to
        // _System.chatDate.outset instead of chatUI.outset.
        ISFSObject result = dataObject.GetSFSObject("result");
        if (UISystemManager.uiManager.transform.FindChild("_Chat") == null)
        {
            _System.chatDate.outset(result);
            return;
        }
        UISystemManager.uiManager.chatUI.outset(result);
        ISFSObject p = result.GetSFSObject("sender");
    }

    private void set_chatfriendlist(ISFSObject result)
    {
        // chatUI is used without a null check, so the chat view must exist when this reply
        // arrives.
        UISystemManager.uiManager.chatUI.set_chooselist(result);
    }
    #endregion
    
    #region 轻松赚
    /// <summary>
    /// Returns the EasyEarnIng_UI transform nested under the EasyEarn_UI child of yzUI. It returns
    /// null when yzUI, the outer child or the inner child is missing. The variable tr is reused, so
    /// the inner search starts from the outer panel.
    /// </summary>
    private Transform GetEasyEarningUIExist()
    {
        if (UISystemManager.uiManager.yzUI != null)
        {
            Transform tr;
            // 轻松赚界面
            if ((tr = UISystemManager.uiManager.yzUI.transform.FindChild("EasyEarn_UI")) != null)
            {
                // 轻松赚内页
                if ((tr = tr.FindChild("EasyEarnIng_UI")) != null)
                {
                    return tr;
                }
            }
        }
        return null;
    }
    #endregion
}
