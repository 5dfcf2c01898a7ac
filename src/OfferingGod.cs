/*
 * Drives the legion offering panel: three burners for offerings with a shared cooldown, a warlord
 * call with its own countdown, the currency labels and the offline auto-offering choice.
 * SetOfferingGodInfo fills everything from the server data, and SetofferingGod and SetWuEffect
 * apply later updates. Cooldowns run as coroutines that restart themselves each second and store
 * the remaining seconds in callBackTime and callBackTimeWu. The frame animations keep looping only
 * while those values are above zero. The auto-offering methods put a request into ClickTip's
 * static fields and open a confirmation tip rather than sending it directly.
 */
using System.Collections.Generic;
using System.Collections;
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Protocol;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Exceptions;
using Sfs2X.Core;
using System;

using UnityEngine;

public class OfferingGod : MonoBehaviour
{
        [SerializeField]
        UILabel Maxgod;

        [SerializeField]
        UILabel Curgod;

        [SerializeField]
        UILabel Maxwu;

        [SerializeField]
        UILabel Curwu;

        [SerializeField]
        Transform _burner0;

        [SerializeField]
        Transform _burner1;

        [SerializeField]
        Transform _burner2;

        [SerializeField]
        UILabel time;

        [SerializeField]
        UILabel timedes;

        /// <summary>
        /// Not serialized: SetGodLastUsedType points it at the godeffect sprite beside the last
        /// used burner, and the end of the cooldown disables it.
        /// </summary>
        UISprite godeffect;

        [SerializeField]
        UISprite GOD;

        [SerializeField]
        UISprite wueffect;

        [SerializeField]
        UILabel wutitle;

        [SerializeField]
        UILabel wudes;

        [SerializeField]
        UILabel wutime;
        /// <summary>
        /// These three labels show the reputation values of entries 0, 1 and 2 of COfferingGod.god,
        /// filled in set_ui.
        /// </summary>
        [SerializeField]
        /// <summary>得到通用货币</summary>
        UILabel reputation_1;
        [SerializeField]
        /// <summary>得到通用货币</summary>
        UILabel reputation_2;
        [SerializeField]
        /// <summary>得到通用货币</summary>
        UILabel reputation_3;

        
        /// <summary>
        /// 祈福面板
        /// </summary>
        public Transform time_ui;
        /// <summary>
        /// 武将面板
        /// </summary>
        public UISlicedSprite call_bg;
        /// <summary>
        /// 武将面板
        /// </summary>
        public Transform call_ui;

        /// <summary>
        /// Currency labels that resetmoney refreshes from the main game data.
        /// </summary>
        public UILabel assets;
        /// <summary>得到通用货币</summary>
        public UILabel gold;
        /// <summary>得到通用货币</summary>
        public UILabel jianghun;
        /// <summary>得到通用货币</summary>
        public UILabel reputation;

        Transform onself;

        /// <summary>
        /// 使用武神后获得的财富
        /// </summary>
        public int callWarlordRewardAssets;

        /// <summary>
        /// Seconds left in the offering cooldown, written by TimeCallBack on every tick;
        /// SetGodEffect keeps looping while it is above zero.
        /// </summary>
        int callBackTime = 0;

        /// <summary>
        /// Seconds left on the warlord effect, written by TimeCallBackWu on every tick; it also
        /// feeds the displayed time and keeps the SetWuEffect frame loop running.
        /// </summary>
        int callBackTimeWu = 0;
        //技能动画序列
        string[] GodEffect;
        /// <summary>
        /// Seven sprite names, effect_1_0 to effect_1_6, built when the warlord effect turns on.
        /// </summary>
        string[] WuEfect;

        //自动祭神面板
        [SerializeField]
        Transform AutoOfferGod;
        /// <summary>
        /// Auto-offering choice 1 to 3, or 0. It is set from the server data and by SetOfferType,
        /// and Set_autoGod uses it to tick the matching mark.
        /// </summary>
        int AutoGodType = 0;

        [SerializeField]
        UISprite gou1;

        [SerializeField]
        UISprite gou2;

        [SerializeField]
        UISprite gou3;

        void Awake()
        {
                // The auto-offering panel starts hidden; Set_autoGod shows it only when the VIP
                // data allows auto offering.
                AutoOfferGod.gameObject.SetActiveRecursively(false);

        }

        void Start()
        {
                onself = transform;
                resetmoney();
        }

        public void resetmoney()
        {
                _System.gamedate.SetMoney(jianghun, _System.gamedate.GetMainDate().jianghun);
                _System.gamedate.SetMoney(reputation, _System.gamedate.GetMainDate().reputation);
                _System.gamedate.SetMoney(assets, _System.gamedate.GetMainDate().assets);
                _System.gamedate.SetMoney(gold, _System.gamedate.GetMainDate().gold);
        }

        /// <summary>
        /// 初始化祭神
        /// </summary>
        /// <param name="_god"></param>
        public void SetOfferingGodInfo(COfferingGod _god)
        {
                callWarlordRewardAssets = _god.callWarlordRewardReputation;
                AutoGodType = _god.autoOfferType;
                SetMaxGod(_god.offeringGodUseMaxCount);
                SetCurGod(_god.offeringGodUsedCount);
                SetMaxwu(_god.callWarlordUseMaxCount);
                // The last used burner's animation starts only while a cooldown is running, and it
                // must start before SetGodCooldownLeaveTime. The animation waits 0.3 seconds
                // first, and by then TimeCallBack has set callBackTime, since a coroutine runs up
                // to its first yield inside StartCoroutine.
                if (_god.offeringGodCooldownLeaveTime > 0)
                        SetGodLastUsedType(_god.offeringGodLastUsedType);
                SetGodCooldownLeaveTime(_god.offeringGodCooldownLeaveTime);
                SetWuEffect(_god.callWarlordIsEffect, _god.callWarlordUsedCount, _god.callWarlordEffectLeaveTime, _god.callWarlordTipsTitle, _god.callWarlordTipsContent);
                set_ui(_god);
                Set_autoGod(true);
        }

        void set_ui(COfferingGod _god)
        {
                bool _type = _god.callWarlordIsEffect;
                // Needs at least three entries in _god.god.
                reputation_1.text = _god.god[0].reputation.ToString();
                reputation_2.text = _god.god[1].reputation.ToString();
                reputation_3.text = _god.god[2].reputation.ToString();
        }

        public void SetofferingGod(int offeringGodUsedCount, int offeringGodCooldownLeaveTime, int offeringGodLastUsedType)
        {
                // Currencies are refreshed first, then the used count. The last used type restarts
                // that burner's animation before the cooldown coroutine starts, in the same order
                // as SetOfferingGodInfo.
                resetmoney();
                SetCurGod(offeringGodUsedCount);
                SetGodLastUsedType(offeringGodLastUsedType);
                SetGodCooldownLeaveTime(offeringGodCooldownLeaveTime);
        }

        /// <summary>
        /// 设置供奉冷却时间
        /// </summary>
        void SetGodCooldownLeaveTime(int _time)
        {
                //时间有效
                if (_time > 0)
                {
                        // A running cooldown shows the time labels and disables all three burners
                        // with their cost, icon and text labels; TimeCallBack then counts down
                        // once per second.
                        time.enabled = true;
                        timedes.enabled = true;
                        UISystemManager.uiManager.set_enable(_burner0, false, true);
                        UISystemManager.uiManager.set_enable(_burner1, false, true);
                        UISystemManager.uiManager.set_enable(_burner2, false, true);
                        set_burner_enable(_burner0, false);
                        set_burner_enable(_burner1, false);
                        set_burner_enable(_burner2, false);
                        StartCoroutine(TimeCallBack(_time));

                }
                else
                {
                        // With no cooldown, the time labels are hidden and the burners are enabled
                        // again; TimeCallBack also ends here by calling this method with zero.
                        time.enabled = false;
                        timedes.enabled = false;
                        UISystemManager.uiManager.set_enable(_burner0, true, true);
                        UISystemManager.uiManager.set_enable(_burner1, true, true);
                        UISystemManager.uiManager.set_enable(_burner2, true, true);
                        set_burner_enable(_burner0, true);
                        set_burner_enable(_burner1, true);
                        set_burner_enable(_burner2, true);
                }
        }

        void set_burner_enable(Transform tran, bool type)
        {
                // Works on the burner's parent, whose children named cost, cost_icon and Label
                // must all exist with those components.
                tran = tran.parent;
                tran.FindChild("cost").GetComponent<UILabel>().enabled = type;
                tran.FindChild("cost_icon").GetComponent<UISprite>().enabled = type;
                tran.FindChild("Label").GetComponent<UILabel>().enabled = type;
        }

        void SetWuCooldownLeaveTime(int _time)
        {
                // Only toggles the time panel; zero or a negative time hides it.
                if (_time > 0)
                {
                        set_timeui(true);
                }
                else
                {
                        set_timeui(false);
                }
        }

        void set_timeui(bool type)
        {
                UISystemManager.uiManager.set_enable(time_ui, type, false);
        }
        /// <summary>
        /// 得到上一次是那一种
        /// </summary>
        /// <param name="_type"></param>
        void SetGodLastUsedType(int _type)
        {
                string _time_name = string.Empty;
                // Types 1, 2 and 3 pick burners 0, 1 and 2, move the time labels under that burner
                // and choose its frame prefix; any other type returns before an animation starts.
                switch (_type)
                {
                        case 1:
                                _time_name = "effect_2_";
                                godeffect = _burner0.parent.FindChild("godeffect").GetComponent<UISprite>();
                                timedes.transform.localPosition = new Vector3(-450, -277, -1);
                                time.transform.localPosition = new Vector3(-240, -278.5f, -1);
                                break;
                        case 2:
                                _time_name = "effect_3_";
                                godeffect = _burner1.parent.FindChild("godeffect").GetComponent<UISprite>();
                                timedes.transform.localPosition = new Vector3(-136.1f, -277, -1);
                                time.transform.localPosition = new Vector3(75, -278.5f, -1);
                                break;
                        case 3:
                                _time_name = "effect_4_";
                                godeffect = _burner2.parent.FindChild("godeffect").GetComponent<UISprite>();
                                timedes.transform.localPosition = new Vector3(180, -277, -1);
                                time.transform.localPosition = new Vector3(396, -278.5f, -1);
                                break;
                        default:
                                return;
                }
                int _GodEffectcount = 0;
                GodEffect = new string[4];
                // Builds four frame names from the prefix; for example, type 2 gives effect_3_0 to
                // effect_3_3.
                for (int i = 0; i < 4; i++)
                {
                        GodEffect[_GodEffectcount] = _time_name + i.ToString();
                        _GodEffectcount++;
                }
                StartCoroutine(SetGodEffect(0));
        }

        /// <summary>
        /// 设置最大祭神次数
        /// </summary>
        /// <param name="offeringGodUseMaxCount"></param>
        void SetMaxGod(int offeringGodUseMaxCount)
        {
                if (Maxgod == null)
                {
                        Debug.LogError("MaxGod is null");
                        return;
                }
                // Shows the maximum with a leading slash; for example, 5 becomes /5.
                Maxgod.text = "/" + offeringGodUseMaxCount.ToString();
        }

        /// <summary>
        /// 设置当前祭神次数
        /// </summary>
        /// <param name="offeringGodUsedCount"></param>
        void SetCurGod(int offeringGodUsedCount)
        {
                if (Curgod == null)
                {
                        Debug.LogError("Curgod is null");
                        return;
                }
                Curgod.text = offeringGodUsedCount.ToString();
        }

        /// <summary>
        /// 设置最大武神次数
        /// </summary>
        /// <param name="callWarlordUseMaxCount"></param>
        void SetMaxwu(int callWarlordUseMaxCount)
        {
                if (Maxwu == null)
                {
                        Debug.LogError("Maxwu is null");
                        return;
                }
                Maxwu.text = "/" + callWarlordUseMaxCount.ToString();
        }

        /// <summary>
        /// 设置当前武神次数
        /// </summary>
        /// <param name="callWarlordUsedCount"></param>
        void SetCurwu(int callWarlordUsedCount)
        {
                if (Curwu == null)
                {
                        Debug.LogError("Curwu is null");
                        return;
                }
                Curwu.text = callWarlordUsedCount.ToString();
        }

        /// <summary>
        /// 设置武将信息
        /// </summary>
        public void SetWuEffect(bool isTrue, int curCount, int _time, string _wutitle, string _wudes)
        {
                // Currencies are refreshed on every call, whether the effect is turning on or off.
                resetmoney();
                if (isTrue)
                {
                        // While the effect is on, the GOD sprite's collider is off and it shows
                        // god0, the effect and title appear, the call background grows to 200 high
                        // and the name parts are hidden; the else branch restores all of these.
                        GOD.transform.GetComponent<BoxCollider>().enabled = false;
                        GOD.spriteName = "god0";
                        wueffect.enabled = true;
                        wutitle.enabled = true;
                        set_timeui(true);
                        int index = 0;
                        WuEfect = new string[7];
                        call_bg.transform.localScale = new Vector3(240f, 200, 1);
                        call_ui.FindChild("call_name").GetComponent<UILabel>().enabled = false;
                        call_ui.FindChild("name_bg").GetComponent<UISprite>().enabled = false;
                        for (int i = 0; i < 7; i++)
                        {
                                WuEfect[index] = "effect_1_" + i.ToString();
                                index++;
                        }
                        // This calls the coroutine overload SetWuEffect(int), chosen by its single
                        // argument. It checks callBackTimeWu after 0.2 seconds, by which time
                        // TimeCallBackWu has already set it from _time.
                        StartCoroutine(SetWuEffect(0));
                        StartCoroutine(TimeCallBackWu(_time));
                }
                else
                {
                        GOD.transform.GetComponent<BoxCollider>().enabled = true;
                        GOD.spriteName = "god1";
                        wueffect.enabled = false;
                        wutitle.enabled = false;
                        call_bg.transform.localScale = new Vector3(240f, 142f, 1f);
                        call_ui.FindChild("call_name").GetComponent<UILabel>().enabled = true;
                        call_ui.FindChild("name_bg").GetComponent<UISprite>().enabled = true;
                        set_timeui(false);
                }
                wutitle.text = _wutitle;

                // A description that contains 召唤武神 is shown as given; any other text gets the
                // green color tag in front.
                if (_wudes.Contains("召唤武神"))
                {
                        wudes.text = _wudes;
                }
                else
                {
                        wudes.text = "[00CC00]" + _wudes;
                }
                SetCurwu(curCount);
        }

        /// <summary>
        /// 武将动画
        /// </summary>
        /// <returns></returns>
        IEnumerator SetWuEffect(int _count)
        {
                yield return new WaitForSeconds(0.2f);
                // Each run waits 0.2 seconds, shows one frame and starts the next run with the
                // following index, wrapping from the last frame back to 0; it stops once
                // callBackTimeWu drops to zero.
                if (WuEfect != null && callBackTimeWu > 0)
                {
                        wueffect.spriteName = WuEfect[_count];
                        if (_count >= WuEfect.Length - 1)
                        {
                                _count = 0;
                        }
                        else
                        {
                                _count++;
                        }
                        StartCoroutine(SetWuEffect(_count));
                }
        }

        /// <summary>
        /// 祭神动画
        /// </summary>
        /// <returns></returns>
        IEnumerator SetGodEffect(int _count)
        {
                yield return new WaitForSeconds(0.3f);
                // Same loop as the warlord animation, but at 0.3 seconds per frame, and it also
                // turns the sprite on; it stops when callBackTime reaches zero.
                if (callBackTime > 0 && GodEffect != null)
                {
                        godeffect.spriteName = GodEffect[_count];
                        if (!godeffect.enabled)
                                godeffect.enabled = true;
                        if (_count >= GodEffect.Length - 1)
                        {
                                _count = 0;
                        }
                        else
                        {
                                _count++;
                        }
                        StartCoroutine(SetGodEffect(_count));
                }
        }
        /// <summary>
        /// 设置倒计时
        /// </summary>
        /// <param name="_time"></param>
        /// <returns></returns>
        IEnumerator TimeCallBack(float _time)
        {
                // Each run stores the whole seconds, waits one second, shows the value as
                // minutes:seconds, then restarts with one second less. For example, 125 shows 2:5.
                // Starting from 2, it shows 0:2, then 0:1, then ends with callBackTime at zero,
                // hides the effect sprite and calls SetGodCooldownLeaveTime(0) to enable the
                // burners.
                callBackTime = (int)_time;
                yield return new WaitForSeconds(1f);
                time.text = ((int)_time / 60).ToString() + ":" + (_time % 60).ToString();
                _time--;
                if (_time > 0f)
                        StartCoroutine(TimeCallBack(_time));
                else
                {
                        callBackTime = 0;
                        if (godeffect != null)
                                godeffect.enabled = false;
                        SetGodCooldownLeaveTime((int)_time);
                }
        }

        IEnumerator TimeCallBackWu(float _time)
        {
                callBackTimeWu = (int)_time;
                yield return new WaitForSeconds(1f);
                // Shows callBackTimeWu as hours:minutes:seconds without padding; for example, 3725
                // shows 1:2:5. At zero it calls SetWuCooldownLeaveTime(0), which only hides the
                // time panel.
                wutime.text = "[00CC00]" + (callBackTimeWu / 3600).ToString() + ":" + (callBackTimeWu % 3600 / 60).ToString() + ":" + (callBackTimeWu % 60).ToString();
                _time--;
                if (_time > 0f)
                        StartCoroutine(TimeCallBackWu(_time));
                else
                {
                        callBackTimeWu = 0;
                        SetWuCooldownLeaveTime((int)_time);
                }
        }

        void Set_autoGod(bool type)
        {
                // Does nothing unless the VIP data allows auto offering. Then it ticks the mark
                // for AutoGodType without clearing the others, and shows the panel when type is
                // true.
                if (GameDate.vippower.auto_js)
                {
                        switch (AutoGodType)
                        {
                                case 1:
                                        gou1.enabled = true;
                                        break;
                                case 2:
                                        gou2.enabled = true;
                                        break;
                                case 3:
                                        gou3.enabled = true;
                                        break;
                        }
                        AutoOfferGod.gameObject.SetActiveRecursively(type);
                }
        }

        public void SetAutoOfferGod(UISprite choose, string _name)
        {
                // The clicked mark's name maps gou1, gou2 and gou3 to types 1 to 3, and any other
                // name to 0. The type goes into an SFSObject that ClickTip's static fields hold,
                // together with the Auto.offeringGod command, while the two-button tip asks for
                // confirmation.
                int _type = 0;
                switch (_name)
                {
                        case "gou1":
                                _type = 1;
                                break;
                        case "gou2":
                                _type = 2;
                                break;
                        case "gou3":
                                _type = 3;
                                break;
                }
                SFSObject _o = new SFSObject();
                ClickTip.tipType = TipType.message;
                _o.PutInt("type", _type);
                ClickTip.o = _o;
                ClickTip.message = "Auto.offeringGod";
                UISystemManager.uiManager.ShowTipManager.InitTip("你确定[00CC00]启动[-]离线自动祭神？\n[00CC00]提示：勾选后系统将自动帮您上香，\n且离线有效", UISystemManager.uiManager.transform, eShowTipType.Two, 28f);
        }

        public void SetOffOffer()
        {
                // Same confirmation flow as SetAutoOfferGod, with type 0.
                SFSObject _o = new SFSObject();
                ClickTip.tipType = TipType.message;
                _o.PutInt("type", 0);
                ClickTip.o = _o;
                ClickTip.message = "Auto.offeringGod";
                UISystemManager.uiManager.ShowTipManager.InitTip("你确定[ff2222]取消[-]离线自动祭神？\n[00CC00]提示：勾选后系统将自动帮您上香，\n且离线有效", UISystemManager.uiManager.transform, eShowTipType.Two, 28f);
        }

        public void SetOfferType(int type)
        {
                // All three marks are cleared first so only the chosen one stays ticked; type 0 or
                // any other value leaves none ticked and is still stored.
                gou1.enabled = false;
                gou2.enabled = false;
                gou3.enabled = false;
                switch (type)
                {
                        case 1:
                                gou1.enabled = true;
                                break;
                        case 2:
                                gou2.enabled = true;
                                break;
                        case 3:
                                gou3.enabled = true;
                                break;
                }
                AutoGodType = type;
        }
}
