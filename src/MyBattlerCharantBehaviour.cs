/*
 * Drives one battle fighter's on-screen performance. It turns attack, magic, hit and death
 * requests into named state changes on a sibling behaviour holder, plays the clip matching each
 * new state, and moves the parent transform toward and away from targets. Per-state methods named
 * On_<State>_Update check whether a clip has finished and pick the next state. Coroutines delay
 * hit reactions, effects and floating damage text by skill times read from the shared database.
 * Static fields shared by all fighters (action, Target, characters and hurt_musictype) coordinate
 * turns, and pending blood and morale changes wait in MessageBlood and Messagefight until the hit
 * clip ends.
 */
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;
using System.Collections;

///所有表演行为都被抽象并由动作器实现，角色控制器只需要按顺序传播给动作器即可。 
[RequireComponent(typeof(MyBehaviourControllerHolder))]
public class MyBattlerCharantBeHaviour : MonoBehaviour {
    //定义一些动画名称常量
    #region 动作名称
    const string Idle = "Idle";
    const string Move = "Move";
    const string Back = "Back";
    const string Death = "Death";
    const string Hit = "Hit";
    const string Win = "Win";
    const string Attack = "Attack";
    /// <summary>
    /// State names must match clip names registered from charactDate, because OnChangeState plays
    /// the clip named after the new state. Magic is "Magic1", which is why its per-state method is
    /// On_Magic1_Update.
    /// </summary>
    const string Magic = "Magic1";
    #endregion


    #region  参数定义

    /// <summary>
    /// 角色数据配置
    /// </summary>
    public GameCharactData charactDate;
    //行为控制器实例
    private MyBehaviourControllerHolder behaviourController;

    private EasyMotion2D.SpriteRenderer spriteRender;
    private SpriteAnimation spriteAnimation;
    #endregion


    /// <summary>
    /// GetSkillID, PlayEffect and SetGroupInjury treat -1 as no skill. GetSkillID maps 0 to fixed
    /// skill IDs by typeHero, and the boss names in GetCurrentBattleRoleInfo are looked up by this
    /// value.
    /// </summary>
    public int id = -1;

    public int weaponQuality = 1;
    /// <summary>
    /// Cached in Start. Movement moves this parent, not this object's own transform, and its local
    /// position is compared with attackPos and Target.pos.
    /// </summary>
    private Transform parent;

    [SerializeField]
    private AttackType attackType;
    /// <summary>
    /// This flag belongs to each fighter and records whether this fighter is currently in
    /// characters, so OnEnable adds it once and OnDisable removes it.
    /// </summary>
    private bool isAddToList = false;
    [SerializeField]
    private SkillToObject skillTo;

    /// <summary>
    /// 当前角色
    /// </summary>
    public MyActionInfo.CAppearancesRoleInfo hero;

    public int typeHero;

    /// <summary>
    /// 性别： 0代表女 1代表男
    /// </summary>
    public int sex;
    /// <summary>
    /// 血量:1-50000
    /// </summary>
    public long curBlood = 0;
    /// <summary>
    /// 士气值:0-80
    /// </summary>
    public double curfight = 0;

    /// <summary>
    /// Stopping point set by PlayMove, 250 units short of the target's parent on the x axis.
    /// </summary>
    private Vector3 attackPos;

    /// <summary>
    ///  true ：用于pve的， 区分玩家阵营和怪物阵营 
    /// </summary>
    public bool isplayer = false;

    public bool isBoss = false;

    /// <summary>
    /// 1:远 
    /// 2:近
    /// </summary>
    public int Atk_Type;

    /// <summary>
    /// 伤害提示模板
    /// </summary>
    public Transform damageMessage;

    /// <summary>
    /// 待显示的血量变化
    /// </summary>
    public int MessageBlood;

    public int MessageValue;

    /// <summary>
    /// 攻击结果类型
    /// </summary>
    public string resultType;

    /// <summary>
    /// 待显示的士气变化
    /// </summary>
    public double Messagefight;

    public int buffValue;

    /// <summary>
    /// Shared turn flag. SetNextAction sets it true after a delay, and StartPlayAttack and
    /// StartPlayMagic do nothing while it is true. The next On_Idle_Update clears it and schedules
    /// the battle's next action.
    /// </summary>
    public static bool action = false;

    public static List<MyBattlerCharantBeHaviour> characters = new List<MyBattlerCharantBeHaviour>();

    public static AttackType hurt_musictype = AttackType._short;

    private Buff buff;
    /// <summary>
    /// One current target is shared by all fighters. PlayMove, PlayAttack and PlayMagic set it,
    /// StartPlayMagic clears it, and movement, hit scheduling and effects read it, so each new
    /// attack overwrites the previous one.
    /// </summary>
    public static AttackToTarget Target = null;
    /// <summary>
    /// Set from result[0] == 1 in StartPlayMagic. When true, On_Magic1_Update skips PlayEffect once
    /// and then clears it.
    /// </summary>
    private bool m_notShowSelfBuff = false;
    #region 受击移除伤害物品
    /// <summary>
    /// Lets the death cleanup in On_Death_Update run only once.
    /// </summary>
    private bool isPlayDeath = false;
    /// <summary>
    /// buff is assigned only here. PlayEffect, SetMorale and SetGroupInjury use it.
    /// </summary>
    public void SetBuffTransform(Buff buff)
    {
        this.buff = buff;
    }


    #endregion

    #region 行为控制

    /// <summary>
    /// 行为控制器
    /// </summary>
    void OnEnable()
    {
        //获取必要的组件
        behaviourController = GetComponent<MyBehaviourControllerHolder>();
        spriteRender = GetComponent<EasyMotion2D.SpriteRenderer>();
        spriteAnimation = GetComponent<SpriteAnimation>();
        // Each fighter adds itself to the shared list once; see isAddToList.
        if (!isAddToList)
        {
            characters.Add(this);
            isAddToList = true;
        }
        //监听行为更新
        //注册监听动作器的OnBehaviourChange方法。
        behaviourController.beHaviourController.onBehaviourChange += OnChangeState;
    }

    public AttackType GetAttackType()
    {
        return attackType;
    }
    /// <summary>
    /// 行为控制
    /// </summary>
    void OnDisable()
    {
        //注销行为更新监听
        behaviourController.beHaviourController.onBehaviourChange -= OnChangeState;
        if (isAddToList)
        {
            characters.Remove(this);
            isAddToList = false;
        }

    }


    //定义行为控制
    /// <summary>
    /// 行为更新
    /// </summary>
    /// <param name="prev"></param>
    /// <param name="next"></param>
    private void OnChangeState(string prev, string next)
    {
        //当收到传播的行为改变信号则播放相应动画  
        spriteAnimation.Play(next);
    }

    #endregion

    void Start()
    {
        // Registers each state clip from charactDate under its state name, which OnChangeState
        // later plays by name.
        charactDate.ApplyCharacterData(spriteAnimation);

        parent = transform.parent;

        //播放 idle 动画
        PlayIdle();
    }
    /// <summary>
    /// Slide offset used by SetPos. It starts at x = -200, rises by 5 each step and is reset when
    /// the skill-name panel is destroyed. All of this fighter's skill-name panels share it.
    /// </summary>
    private Vector2 _pos = new Vector2(-200, 0);

    public CurrentBattleRoleInfo GetCurrentBattleRoleInfo()
    {

        // Builds a display snapshot. Name and skill text come from the role table, the monster
        // table, the boss tables or network info, chosen by hero.id, isplayer and
        // StartBattart.pvType.
        CurrentBattleRoleInfo cur = new CurrentBattleRoleInfo();
        cur.curBlood = curBlood;
        cur.curMorale = curfight;
        cur.level = hero.level;
        cur.mxBlood = hero.maxhies;
        cur.quality = hero.quality;
        string heroName = string.Empty;
        string skillName = string.Empty;
        string skillDes = string.Empty;
        Debug.Log(hero.id);
        if (hero.id != 0)
        {
            if (isplayer)
            {
                RoleInfo info = _System.dateBase.roleInfo[hero.id];
                heroName = info.name;
                skillName = _System.dateBase.skillInfo[info.skillId].skillName;
                skillDes = _System.dateBase.skillInfo[info.skillId].des;
            }
            else
            {


                switch (StartBattart.pvType)
                {
                    // Modes 1 and 5 read an enemy from the role table, the same way as a player
                    // fighter.
                    case 1:
                    case 5:
                        {
                            RoleInfo info = _System.dateBase.roleInfo[hero.id];
                            heroName = info.name;
                            skillName = _System.dateBase.skillInfo[info.skillId].skillName;
                            skillDes = _System.dateBase.skillInfo[info.skillId].des;
                        } break;
                    case 2:
                    case 6:
                    case 7:
                        {
                            MonsterInfo _monsterInfo = _System.dateBase.monster[hero.id];
                            heroName = _monsterInfo.monsterName;
                            // A monster skillID of 0 means no skill, so both texts stay empty.
                            if (_monsterInfo.skillID != 0)
                            {
                                skillName = _System.dateBase.skillInfo[_monsterInfo.skillID].skillName;
                                skillDes = _System.dateBase.skillInfo[_monsterInfo.skillID].des;
                            }
                            else
                            {
                                skillName = string.Empty;
                                skillDes = string.Empty;
                            }

                        } break;
                    case 3:
                        {
                            // Boss modes set only a name, looked up by this fighter's id field
                            // rather than hero.id, and the skill texts stay empty.
                            heroName = _System.dateBase.WorldbossInfo[id].bossName;
                        } break;
                    case 4:
                        {
                            heroName = _System.dateBase.ArmybossInfo[id].bossName;
                        } break;
                }
            }
        }
        else
        {
            // When hero.id is 0, the name comes from the network defend or attack record for this
            // side, and the skill comes from GetSkillID(0).
            MyActionInfo.RoleBattlerUI info;
            if (!isplayer)
            {
                info = _System.netWorld.GetDefendInfo().roleInfo;
            }
            else
            {
                info = _System.netWorld.GetAttackInfo().roleInfo;

            }
            heroName = info.name;
            skillName = _System.dateBase.skillInfo[GetSkillID(hero.id)].skillName;
            skillDes = _System.dateBase.skillInfo[GetSkillID(hero.id)].des;
        }
        cur.name = heroName;
        cur.skillName = skillName;
        cur.skillDes = skillDes;
        return cur;
    }



    /// <summary>
    /// One attack target. targetObject receives the hit, isAtk is passed to SetText for the
    /// floating text, and pos is the point On_Back_Update returns to. attackPos is not set by the
    /// constructor.
    /// </summary>
    public class AttackToTarget
    {
        public MyBattlerCharantBeHaviour targetObject;
        public bool isAtk = false;
        public Vector3 pos = Vector3.zero;
        public Vector3 attackPos = Vector3.zero;
        public AttackToTarget(MyBattlerCharantBeHaviour targer, Vector3 _pos, bool _isAtk)
        {
            targetObject = targer;
            pos = _pos;
            isAtk = _isAtk;
        }


    }

    #region 播放攻击动作
    public IEnumerator StartPlayAttack(AttackToTarget _target)
    {
        // Runs only while action is false. It applies pending morale and waits 0.4 s. Ranged
        // non-bosses then attack and schedule the target's hit 0.5 s later, while melee non-bosses
        // first walk over via PlayMove. Bosses attack, start PlayBossEffect and schedule the hit
        // at 0.5 s plus the boss time in ms (1500 gives 2.0 s). In modes other than 3 and 4, a
        // boss schedules no hit and no next action.
        if (action == false)
        {
            SetBlue(Messagefight);
            yield return new WaitForSeconds(0.4f);
            //对方攻击时
            if (_target == null)
            {
                Debug.Log("_target is null");
            }

            // Static, so the last attacker's type is what stays stored.
            hurt_musictype = attackType;
            if (isBoss == false)
            {
                switch (attackType)
                {
                    case AttackType._far:
                        //远的话就播放 远程攻击的动画
                        PlayAttack(_target);
                        // pve ： skillID 的值为 -1 或者非-1
                        int skillID = GetSkillID(hero.id);
                        float time = 0.5f;
                        waitforPlayHit(time);
                        break;
                    case AttackType._short:
                        //近的话就移动过去
                        PlayMove(_target);
                        break;
                }
            }
            else
            {
                //掏出武器
                PlayAttack(_target);
                StartCoroutine(PlayBossEffect());
                switch (StartBattart.pvType)
                {
                    case 3:
                        waitforPlayHit(0.5f + (float)(_System.dateBase.WorldbossInfo[hero.id].time / 1000f));
                        break;
                    case 4:
                        waitforPlayHit(0.5f + (float)(_System.dateBase.ArmybossInfo[hero.id].time / 1000f));
                        break;
                    default:
                        break;
                }

            }
        }
    }


    public IEnumerator StartPlayMagic(List<AttackToTarget> _target, int[] result)
    {
        // hurt_musictype is set even while action is true. Everything after this runs only while
        // action is false.
        hurt_musictype = attackType;
        if (action == false)
        {
            SetBlue(Messagefight);
            // Cleared before the wait. PlayMagic then sets it to the first listed target, or to
            // null when the list is null or empty.
            Target = null;
            yield return new WaitForSeconds(0.4f);
            if (_target == null)
            {
                Debug.Log("null");
            }

            AttackToTarget ta = _target != null && _target.Count > 0 ? _target[0] : null;
            
            m_notShowSelfBuff = false;
            if (result != null && result.Length > 0)
            {
                m_notShowSelfBuff = result[0] == 1;
            }
            PlayMagic(ta);
            StartCoroutine(PlayEnemyEffect());
            int skillID = GetSkillID(hero.id);
            float time = 0.8f;
            // The delay is the skill time in milliseconds divided by 1000, so 1200 gives 1.2 s.
            // With no skill (-1) it stays at 0.8 s.
            if (skillID != -1)
            {

                SkillInfo info = _System.dateBase.skillInfo[skillID];
                time = (float)info.time / 1000f;
            }

            waitforPlayHit(time);
        }
    }

    /// <summary>
    /// 群摄技能IS -1 
    /// </summary>
    public void GroupSkill()
    {
        // Plays the magic state with no target, so no hit is scheduled. Only the next action is
        // scheduled after the skill time, and then pending morale is applied.
        int skillID = GetSkillID(hero.id);

        float time = 0.8f;
        if (skillID != -1)
        {
            SkillInfo info = _System.dateBase.skillInfo[skillID];
            time = (float)info.time / 1000f;
        }
        PlayMagic(null);
        hurt_musictype = attackType;
        StartCoroutine(SetNextAction(time));
        SetBlue(Messagefight);
    }

    private void PlayIdle()
    {

        behaviourController.ChangeState(Idle);
    }

    private void PlayMove(AttackToTarget _target)
    {
        // With no target, the fighter attacks in place and schedules the next action after 0.5 s.
        Target = _target;
        if (Target == null)
        {
            PlayAttack(Target);
            waitforPlayHit(0.5f);
            return;
        }
        Transform targetParnet = Target.targetObject.parent;
        if (targetParnet == null)
        {
            return;
        }
        Vector3 pos = targetParnet.localPosition;
        // Stops 250 units short on the near side. A target parent at x = 300 gives 50, and at x =
        // -300 gives -50. At x = 0 the else branch gives 250.
        if (pos.x > 0)
        {
            pos.x -= 250;
        }
        else
        {
            pos.x += 250;
        }
        attackPos = pos;
        // On_Move_Update then walks the parent toward attackPos.
        behaviourController.ChangeState(Move);
    }
    private void PlayBack()
    {
        behaviourController.ChangeState(Back);
    }

    private void PlayDeath()
    {
        behaviourController.ChangeState(Death);
    }

    public IEnumerator PlayHit(float time)
    {
        yield return new  WaitForSeconds(time);
        // After the delay, plays the hurt sound and enters Hit. On_Hit_Update applies the pending
        // damage once the clip ends.
        _System.music_manager.Play_effect(music_name.hurt_s, 0.15f);
        behaviourController.ChangeState(Hit);
    }

    private void PlayWin()
    {
        behaviourController.ChangeState(Win);
    }



    public void PlayAttack(AttackToTarget _target)
    {
        // Sets the shared Target before changing state. A null target is allowed.
        Target = _target;
        behaviourController.ChangeState(Attack);
    }

    private void PlayMagic(AttackToTarget _target)
    {
        Target = _target;
        // Starts the caster's own skill effect alongside the Magic1 state.
        StartCoroutine(PlayItselfEffect());
        behaviourController.ChangeState(Magic);
    }

    private void PlayDodge()
    {
    }




    public void On_Idle_Update(float t)
    {
        // Only the first idle update after action becomes true acts: it clears the flag and asks
        // the battle to start its next action in 1 s.
        if (action == true)
        {
            action = false;
            StartCoroutine(_System.battle.battle.SetNextAction(1f));

        }
    }

    public void On_Move_Update(float t)
    {

        if (Target == null)
        {
            //没有目标
            PlayIdle();

            return;
        }
        // The arrival threshold is 10 units. Otherwise MoveTowards moves at most 120 units per
        // call, so from 500 units away the distance goes 380, 260, 140, 20, 0, and the sixth call
        // attacks.
        if (Vector3.Distance(parent.localPosition, attackPos) < 10f)
        {
            //已到达目标点
            PlayAttack(Target);
            // The hit and the next action are scheduled 0.5 s after the attack begins.
            waitforPlayHit(0.5f);
        }
        else
        {
            //没有到达目标点继续移动
            parent.localPosition = Vector3.MoveTowards(parent.localPosition, attackPos, 120 );

        }
    }

    public IEnumerator PlayEffect(float _time)
    {
        // Needs a skill id, Obj2 equal to 1 and a non-empty modName2. Otherwise it ends without
        // waiting.
        if (id == -1)
        {
            yield break;
        }
        int skillID_ = GetSkillID(id);
        SkillInfo skillInof = _System.dateBase.skillInfo[skillID_];
        if (skillInof.Obj2 != 1)
        {
            yield break;
        }
        if (skillInof.modName2 == string.Empty)
        {
            yield break;
        }
        yield return new WaitForSeconds(_time);
        buff.OpenitselfEffect(skillInof.modName2, skillInof.chang2, skillInof.pic);

    }

    private void waitforPlayHit(float _time)
    {
        if (Target != null)
        {
            // Result "M" shows the text on the target instead of the Hit animation. Either way the
            // next action follows after the same delay, and without a Target only that happens.
            if (Target.targetObject.resultType != "M")
            {
                StartCoroutine(Target.targetObject.PlayHit(_time));
            }
            else
            {
                StartCoroutine(Target.targetObject.SetText(Target.targetObject.resultType, Target.isAtk, true, _time));
            }
        }

        StartCoroutine(SetNextAction(_time));
    }

    private IEnumerator SetNextAction(float _time)
    {
        // Ends a sequence: after the delay, the shared action flag is raised for On_Idle_Update.
        yield return new WaitForSeconds(_time);
        action = true;
    }
    public void On_Back_Update(float t)
    {
        if (Target == null)
        {
            //没有目标
            PlayIdle();
            return;
        }
        // The return threshold is 60 units. On arrival the parent snaps exactly to Target.pos
        // before idling.
        if (Vector3.Distance(parent.localPosition, Target.pos) < 60f)
        {
            //已到达目标点
            parent.localPosition = Target.pos;
            PlayIdle();
        }
        else
        {
            //没有到达目标点继续移动
            parent.localPosition = Vector3.MoveTowards(parent.localPosition, Target.pos, 120);

        }
    }

    public void On_Death_Update(float t)
    {
        // Cleanup waits until the Death clip stops.
        if (spriteAnimation.IsPlaying(Death))
        {
            return;
        }
        if (isPlayDeath == true)
        {
            return;
        }
        isPlayDeath = true;
        //删除角色身上的 魔法光效果
        Transform roleEffect = this.transform.parent.FindChild("RoleEffect");
        if (roleEffect != null)
        {
            Destroy(roleEffect.gameObject);
        }
        StartCoroutine(HeroDeathDelete(this.transform.parent));
    }

    public void On_Hit_Update(float t)
    {
        
        // Pending morale and blood are applied only after the Hit clip ends. SetBlood enters Death
        // itself when blood drops to 0 or below, so only living fighters return to Idle here.
        if (spriteAnimation.IsPlaying(Hit))
        {
            return;
        }
        //提示伤害
        // 血条扣血要在动作结束后
        SetBlue(Messagefight);
        SetBlood(MessageBlood);

        if (curBlood > 0)
        {
            PlayIdle();
        }
        // Clears the pending values so the next hit starts from zero.
        InitMessageInfo();
    }

    private void InitMessageInfo()
    {
        Messagefight = 0;
        MessageBlood = 0;
    }

    public void On_Win_Update(float t)
    {
    }

    public void On_Attack_Update(float t)
    {
        // After the Attack clip, a dead attacker plays Death. Otherwise ranged fighters idle in
        // place and melee fighters walk back via Back.
        if (spriteAnimation.IsPlaying(Attack))
        {
            return;
        }
        //直到动作播放结束
        //血量大于0时按攻击类型回到休闲或返回，否则播放死亡
        if (curBlood <= 0)
        {
            PlayDeath();
        }
        else
        {
            switch (attackType)
            {
                case AttackType._far:
                    PlayIdle();
                    break;
                case AttackType._short:
                    PlayBack();
                    break;
            }
        }
    }

    public void On_Magic1_Update(float t)
    {
        // Waits until no clip at all is playing, not just Magic1. It then shows the self effect
        // unless suppressed, resets the flag and idles.
        if (spriteAnimation.isPlaying)
        {
            return;
        }
        if (!m_notShowSelfBuff)
        {
            StartCoroutine(PlayEffect(0));
        }
        m_notShowSelfBuff = false;
        PlayIdle();
    }
    /// <summary>
    /// 角色死亡
    /// </summary>
    /// <param name="_t"></param>
    IEnumerator HeroDeathDelete(Transform _t)
    {
        // After 1 s, hides every child of the given transform by disabling its SpriteRenderer.
        yield return new WaitForSeconds(1);
        int i = 0;
        while (i < _t.GetChildCount())
        {
            _t.GetChild(i).GetComponent<EasyMotion2D.SpriteRenderer>().enabled = false;
            i++;
        }
    }
    #endregion

    /// <summary>
    /// 受击开始时方法 显示 伤害结果 
    /// </summary>
    public bool On_Hit_Start()
    {
        
        string messageText = string.Empty;
        // A critical shows "C" plus the amount, an immune result shows "M" alone, and anything
        // else shows the amount, so MessageBlood -80 gives "C-80" or "-80". The text appears 0.5 s
        // later only when a shared Target exists, and the method always returns false.
        if (resultType == "C")
        {
            messageText = resultType + MessageBlood.ToString();
        }
        else if(resultType == "M")
        {
            messageText = resultType;
        }
        else
        {
            messageText = MessageBlood.ToString();
        }
        if (Target != null)
        {
            StartCoroutine(SetText(messageText, Target.isAtk, true, 0.5f));
        }
        return false;
    }

    public void SetBlue(double blue_)
    {

        // Adds the change and clamps morale to 0..100, so 90 + 20 gives 100 and 10 - 30 gives 0.
        // Messagefight is cleared in every case, and SetMorale updates the display.
        curfight += blue_;
        Messagefight = 0;
        if (curfight >= 100)
        {
            curfight = 100;
        }
        else if (curfight <= 0)
        {
            Messagefight = 0;
            curfight = 0;
        }
        //提示蓝的变化
        StartCoroutine(SetMorale());
    }

    /// <summary>
    ///  士气等级设置
    /// </summary>
    /// <returns></returns>
    private IEnumerator SetMorale()
    {
        // The zero-second wait moves the display change to a later frame. Morale of 100 opens it,
        // and anything less closes it.
        yield return new WaitForSeconds(0f);
        if (curfight >= 100)
        {
            buff.OpenArticleMorale();
        }
        else
        {
            buff.CloseArticleMorale();
        }
    }


    private void SetBlood(int blood_)
    {
        // Adds the change (negative for damage) and caps it at hero.maxhies. Values below zero are
        // kept for the death check.
        curBlood += (long)blood_;

        if (curBlood >= hero.maxhies)
        {
            curBlood = hero.maxhies;
        }
        // Blood is a sibling under the same parent, and its x scale is the bar's fill.
        Transform bloodbar = transform.parent.FindChild("Blood");
        Vector3 blood_scale = bloodbar.localScale;
        if (hero.htes <= 0)
        {

            Debug.LogError("hero hites is <0");
            return;
        }
        // Fill ratio: 250 of 1000 gives 0.25. Bosses triple it to 0.75, so their bar runs from 0
        // to 3 instead of 0 to 1.
        float result = (float)((float)curBlood / (float)hero.maxhies);

        if (isBoss == false)
        {
            if (result > 1)
            {
                result = 1;
            }
            else if (result <= 0)
            {

                // Reaching zero enters Death here, whoever called SetBlood.
                PlayDeath();
                result = 0;
                //血条归 slider value 0
            }
        }
        else
        {
            result = result * 3;
            if (result > 3)
            {
                result = 3;
            }
            else if (result <= 0)
            {
                PlayDeath();
                result = 0;
                //血条归 slider value 0
            }
        }
        blood_scale.x = result;
        bloodbar.localScale = blood_scale;
    }

    public void Resist(int skillid, float time)
    {
        StartCoroutine(SetResist(skillid, time));
    }
    private IEnumerator SetResist(int skillid, float time)
    {
        // Waits the skill's time in milliseconds, then spawns a floating "D" at the place SetText
        // would use.
        SkillInfo info = _System.dateBase.skillInfo[skillid];
        //停顿时间 
        yield return new WaitForSeconds((float)info.time / 1000f);
        Transform par = this.transform.parent;
        Vector3 _pos = par.localPosition;
        int count = System.Convert.ToInt32(par.name);
        if (isplayer)
        {
            _pos.x = _System.pubElemt.GetDamgePosPlay(count);
        }
        else
        {
            if (isBoss == false)
            {
                _pos.x = _System.pubElemt.GetDamgePosXEmeny(count);
            }
            else
            {
                _pos.x = _System.pubElemt.GetDamgePosXEmeny(4);
            }
        }
        _pos.y += (count % 3) * 50 + 70;

        // Clones the damageMessage template under the template's own parent, then tweens the clone
        // 20 units upward.
        GameObject tmp = Instantiate(this.damageMessage.gameObject) as GameObject;
        tmp.transform.parent = this.damageMessage.parent;
        tmp.transform.localScale = new Vector3(1, 1, 1);
        tmp.transform.localPosition = _pos;
        TweenScale te = tmp.transform.GetComponent<TweenScale>();
        te.enabled = true;
        TweenPosition tw = tmp.transform.GetComponent<TweenPosition>();
        tw.from = _pos;
        tw.enabled = true;
        _pos.y += 20;
        tw.to = _pos;
        tmp.GetComponent<DamageMessage>().SetText("D", true, isplayer);
    }
    private IEnumerator SetText(string _text, bool _isAtk, bool _isAtlas, float _time)
    {
        //停顿时间
        yield return new WaitForSeconds(_time);
        // Does nothing when no damageMessage template is set.
        if (damageMessage != null)
        {
            //受伤的地方
            Transform par = this.transform.parent;
            //出现位置
            Vector3 _pos = par.localPosition;
   
            // Parent names must be integer slot numbers. The slot picks the x position from
            // pubElemt and raises y by (slot % 3) * 50 + 70, so slot 5 adds 170.
            int count = System.Convert.ToInt32(par.name);
            if (isplayer)
            {
                _pos.x = _System.pubElemt.GetDamgePosPlay(count);
            }
            else
            {
                if (isBoss == false)
                {
                    _pos.x = _System.pubElemt.GetDamgePosXEmeny(count);
                }
                else
                {
                    //对于BOSS的归为正中间的位置
                    _pos.x = _System.pubElemt.GetDamgePosXEmeny(4);
                }
            }

			_pos.y += (count %3) * 50 +70;

            GameObject tmp = Instantiate(this.damageMessage.gameObject) as GameObject;
            tmp.transform.parent = this.damageMessage.parent;
            tmp.transform.localScale = new Vector3(1, 1, 1);
            tmp.transform.localPosition = _pos;
            TweenScale te = tmp.transform.GetComponent<TweenScale>();
            te.enabled = true;
            TweenPosition tw = tmp.transform.GetComponent<TweenPosition>();
            tw.from = _pos;
            tw.enabled = true;
            _pos.y += 20;
            tw.to = _pos;
            //如果为免疫   
            if (resultType == "M" && _text == "0")
            {
                _text = "M";
            }
            tmp.GetComponent<DamageMessage>().SetText(_text, _isAtlas, isplayer);
            // A leading "C" marks a critical: it opens the critical effect for this slot and
            // starts a camera effect.
            if (_text.Substring(0, 1) == "C")
            {
                UISystemManager.uiManager.battlerUI.open_c_effect(transform.parent.name);
                StartCoroutine(_System.battle.SetCameraEff(false));
            }
        }
    }


    /// <summary>
    ///  显示攻击结果
    /// </summary>
    /// <param name="result">0:普通   1:免疫     2:暴击</param>
    /// <param name="value">更改的值</param>
    public void ShowBuffValue(int result, int value, bool _isAtk)
    {
        
        // Result 1 prefixes "M", 2 prefixes "C", and anything else adds no prefix. Result 2 with
        // value -120 shows "C-120" after 0.3 s, and since the value is negative, Hit also plays
        // after 1 s.
        string text = string.Empty;
        switch (result)
        {
            case 1:
                text = "M";
                break;
            case 2:
                text = "C";
                break;
        }
        //增、减血
        if (value < 0)
        {
            StartCoroutine(this.PlayHit(1));
        }
        Debug.Log("_-" + value);
        StartCoroutine(SetText(text + value, _isAtk, true, 0.3f));
    }

    /// <summary>
    /// 显示攻击方的BUFF增益或者自身的减益
    /// </summary>
    /// <param name="skillID_"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public IEnumerator SetGroupInjury(int skillID_, skillType type)
    {
        // Only Obj1 of 3 with a non-empty modName1 opens an effect, after the skill time in ms.
        // Fighters whose id is -1 skip it.
        if (id == -1)
        {
            yield break;
        }
        SkillInfo info = _System.dateBase.skillInfo[skillID_];
        //2:群摄致伤  3:群摄增减益
        if (info.Obj1 != 3 || info.modName1 == string.Empty)
        {
            yield break;
        }
        yield return new WaitForSeconds(info.time / 1000f);
        buff.OpenOtherEffects(info.modName1, type, info.chang1, info.pic);
    }
    /// <summary>
    /// 显示致伤 
    /// </summary>
    /// <param name="_isAtk"></param>
    /// <param name="_blood"></param>
    /// <param name="skillID_"></param>
    /// <returns></returns>
    public IEnumerator SetSkillDamage(bool _isAtk, int _blood, int skillID_, float time, string _resultType)
    {
        // Waits time, then shows resultType plus the amount after a further 0.3 s. Blood itself is
        // not changed here.
        yield return new WaitForSeconds(time);
        StartCoroutine(SetText(_resultType + _blood, _isAtk, true, 0.3f));
    }

    public IEnumerator SetSkillBlue(bool _isAtk, double _blue, int skillID_, float time)
    { 
        // Applies the morale change first, then shows it 0.8 s later.
        yield return new WaitForSeconds(time);
        SetBlue((double)_blue);
        StartCoroutine(SetText(_blue + "", _isAtk, true, .8f));
    }
    public void ShowUsedSkillName(string _SkillName, bool _isAtk)
    {

        SetTextureName(_isAtk, _SkillName);
    }

    /// <summary>
    /// 恢复血量
    /// </summary>
    /// <param name="_isAtk"></param>
    /// <param name="_blood"></param>
    /// <returns></returns>
    public IEnumerator SetSkillGain(bool _isAtk, int _blood, float time)
    {
        // Applies blood first, then any pending morale, then shows the amount.
        yield return new WaitForSeconds(time);
        SetBlood(_blood);
        SetBlue(Messagefight);
        StartCoroutine(SetText(_blood + "", _isAtk, true, 0.3f));
    }

    /// <summary>
    /// 显示技能名称
    /// </summary>
    /// <param name="_SkillName"></param>
    /// <param name="_isAtk"></param>
    private void SetTextureName(bool _isAtk, string _SkillName)
    {
        //在这个角色之上显示技能的名称
        GameObject skillName = Resources.Load("UI/SkillTexture") as GameObject;
        // Loads and clones the skill-name prefab on each call. The clone must contain a child
        // "tex" with a UILabel.
        GameObject tmp = Instantiate(skillName.gameObject) as GameObject;
        if (tmp == null || damageMessage == null)
        {
            return;
        }
        tmp.transform.parent = damageMessage.parent;
        tmp.transform.localScale = new Vector3(1, 1, 1);
        // Placed 10 units right of and 20 units above GetPos.
        Vector3 pos = GetPos(isplayer);

        pos.y += 20;
        pos.x += 10;
        tmp.transform.localPosition = pos;
        UILabel skillText = tmp.transform.FindChild("tex").GetComponent<UILabel>();
        skillText.text = _SkillName;
        skillName = null;
        // SetPos slides the panel across and then destroys it.
        StartCoroutine(SetPos(tmp.transform, skillText.transform));
        skillText.enabled = true;
    }

    private Vector3 GetPos(bool _isAtk)
    {
        //受伤的地方
        Transform par = this.transform.parent;
        //出现位置
        Vector3 _pos = par.localPosition;

        // The y offset is (slot % 3) * 60 + 80, so slot 4 adds 140. Unlike SetText, bosses are not
        // moved to slot 4 here.
        int count = System.Convert.ToInt32(par.name);
        if (isplayer)
        {
            _pos.x = _System.pubElemt.GetDamgePosPlay(count);
        }
        else
        {
            _pos.x = _System.pubElemt.GetDamgePosXEmeny(count);
        }

		_pos.y += (count %3) * 60 + 80;
        return _pos;
    }
    private IEnumerator SetPos(Transform _panert, Transform _u)
    {
        // Each step, 0.005 s apart, moves the panel centre 5 units right starting from x = -200
        // and brings the label one unit forward in z. After 40 steps x reaches 0, the panel stays
        // for 0.7 s, the offset resets and the panel is destroyed.
        yield return new WaitForSeconds(0.005f);
        UIPanel u = _panert.GetComponent<UIPanel>();
        _pos.x += 5;
        u.SetCen(_pos);
        //改变字体的 position
        Vector3 pos = _u.localPosition;
        pos.z--;
        if (_pos.x < 0)
        {
            _u.localPosition = pos;
            StartCoroutine(SetPos(_panert, _u));
        }
        else
        {
            yield return new WaitForSeconds(0.7f);
            _pos = new Vector2(-200, 0);
            Destroy(_panert.gameObject);
        }
    }

    IEnumerator PlayItselfEffect()
    {
        int skillID = GetSkillID(hero.id);
        // Only skills with Obj1 of 1 and a non-empty modName1 show an effect on the caster, after
        // the skill time.
        if (skillID == -1)
        {
            yield break;
        }
        SkillInfo info = _System.dateBase.skillInfo[skillID];
        if (info.Obj1 == 1 && info.modName1 != string.Empty)
        {
            float time = (float)(_System.dateBase.skillInfo[skillID].time) / 1000f;
            yield return new WaitForSeconds(time);
            buff.OpenOtherEffects(info.modName1, skillType.itself, info.chang1, info.pic);
        }
    }

    /// <summary>
    /// 播放敌方的摄影EFFECT
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayEnemyEffect()
    {
        int skillID = GetSkillID(hero.id);
        if (skillID != -1)
        {
            SkillInfo info = _System.dateBase.skillInfo[skillID];
            float time = (float)info.time / 1000f;
            // Obj1 of 2 plays on the RoleEffect child of the shared Target's parent. Nothing
            // happens without a Target or without that child.
            if (info.Obj1 == 2 && Target != null)
            {
                Transform _child = Target.targetObject.transform.parent.FindChild("RoleEffect");
                if (_child != null)
                {
                    yield return new WaitForSeconds(time);
                    Buff b = _child.GetComponent<Buff>();
                    b.OpenOtherEffects(info.modName1, skillType.other, info.chang1, info.pic);
                }
            }
        }
    }
    /// <summary>
    /// 播放挡箭牌动画
    /// </summary>
    /// <param name="skillname"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator Play_Other_Skill(string skillname, float time)
    {
        Debug.Log(time);
        yield return new WaitForSeconds(time);
        // Unlike PlayEnemyEffect, this expects the RoleEffect sibling to exist.
        Transform _child = transform.parent.FindChild("RoleEffect");
        Buff b = _child.GetComponent<Buff>();
        b.OpenOtherEffects(skillname, skillType.other,0,null);
    }


    /// <summary>
    /// 播放BOSS特效
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayBossEffect()
    {
        if (Target != null)
        {
            Transform _child = Target.targetObject.transform.parent.FindChild("RoleEffect");
            if (_child != null)
            {
                float time = 0;
                string magic = string.Empty;
                // Delay and effect name come from the world boss table in mode 3 and the army boss
                // table in mode 4. In other modes it opens an empty name at once.
                switch (StartBattart.pvType)
                {
                    case 3:
                        time = (float)_System.dateBase.WorldbossInfo[hero.id].time / 1000f;
                        magic = _System.dateBase.WorldbossInfo[hero.id].magic;
                        break;
                    case 4:
                        time = (float)_System.dateBase.ArmybossInfo[hero.id].time / 1000f;
                        magic = _System.dateBase.ArmybossInfo[hero.id].magic;
                        break;
                }
                yield return new WaitForSeconds(time);
                Buff b = _child.GetComponent<Buff>();
                b.OpenOtherEffects(magic, skillType.other, 1,null);
            }
        }
    }
    /// <summary>
    /// 获取攻击技能的ID
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public int GetSkillID(int _id)
    {
        // The -1 and 0 checks read this fighter's id field, not _id. An id of -1 returns -1, and
        // an id of 0 returns 46 or 47 for typeHero 2 or 1, otherwise falling through. Modes 1 and
        // 5 and player fighters use the role table, and other non-players use the monster table.
        if (id == -1)
        {
            return id;
        }
        //nc ; pk ; zr
        if (id == 0)
        {
            if (typeHero == 2)
            {

                return 46;
            }
            else if (typeHero == 1)
            {
                return 47;
            }
        }
        //做只有服务器有返回的情况下调用改方法
        if (StartBattart.pvType == 1 || StartBattart.pvType == 5)
        {
            return _System.dateBase.roleInfo[_id].skillId;
        }

        if (isplayer == false)
        {
            return _System.dateBase.monster[_id].skillID;
        }
        return _System.dateBase.roleInfo[_id].skillId;
    }

    private Buff GetBuff()
    {
        // Reads the Buff on the sibling named "Morale".
        Transform _panert = transform.parent.FindChild("Morale");
        return _panert.GetComponent<Buff>();
    }

    public IEnumerator SetAttackBuffEffect(int _blood)
    {
        // After 2 s, applies the blood change and shows it at once.
        yield return new WaitForSeconds(2f);
        SetBlood(_blood);
        StartCoroutine(SetText(_blood.ToString(), true, true, 0));

    }
}

/// <summary>
/// Plain snapshot that GetCurrentBattleRoleInfo fills for display.
/// </summary>
public class CurrentBattleRoleInfo
{

    public string name;

    /// <summary>
    /// 等级:0
    /// </summary>
    public int level;

    /// <summary>
    /// 当下的血量
    /// </summary>
    public long curBlood;

    /// <summary>
    /// 最大的血量
    /// </summary>
    public long mxBlood;

    /// <summary>
    /// 当下的士气
    /// </summary>
    public double curMorale;

    /// <summary>
    /// 武器名称:罗成戟
    /// </summary>
    public string skillName;

    /// <summary>
    /// 武器的品质
    /// </summary>
    public int quality;

    /// <summary>
    /// 武器的描述
    /// </summary>
    public string skillDes;
}
