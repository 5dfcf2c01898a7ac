/*
 * Builds the view of one city's stages from database rows and progress sent by the server.
 * SetCityInfo is the entry point: it stores the city id and progress, draws each enemy slot as
 * passed, locked or current, fills the event drop panel, selects a stage and sets the buttons and
 * full-score reward. InnerCityClick calls SetEnemyInfo(int) and set_choose when a slot is tapped,
 * and reads the static ChengID and ChooseID for its server requests. A confirm box records its
 * type in ShowConfirmBox, and ConfirmBoxOk sends the matching request for that type.
 */
using Sfs2X.Entities.Data;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class InnerCity : MonoBehaviour
{
    [SerializeField]
    private UILabel ChengName;

    [SerializeField]
    private UILabel Name;

    [SerializeField]
    private UILabel Des;

    public UISprite attack;

    [SerializeField]
    private List<Transform> enemy;

    [SerializeField]
    private Transform atk_btn;

    [SerializeField]
    private Transform con_atk_btn;

    [SerializeField]
    private Transform full_reward;

    [SerializeField]
    private Transform active_show;

    public UISprite m_masterSprite;
    public UILabel m_masterLabel;
    public UISprite m_masterBg;
    public BoxCollider m_masterCollider;

    /// <summary>
    /// Static, so it is shared with InnerCityClick and DuplicateClick and holds the city of the
    /// most recent SetCityInfo call.
    /// </summary>
    public static int ChengID;

    //已经通关的副本数
    public int curfight;
    /// <summary>
    /// Star counts per stage, indexed from 0; they must be assigned before either star-drawing
    /// routine runs, because both read them.
    /// </summary>
    private int[] scores;

    /// <summary>
    /// Static 1-based stage number last chosen through SetEnemyInfo(int), always in 1..7;
    /// InnerCityClick sends it as the sub id.
    /// </summary>
    public static int ChooseID;

    /// <summary>
    /// Kept in 0..1 by the modulo in MasterBlink to pick which blink sprite is shown.
    /// </summary>
    private int m_masterBlinkValue;

    /// <summary>
    /// -1 until ShowConfirmBox runs; ConfirmBoxOk acts only on 1 and 2.
    /// </summary>
    private int m_confirmBoxType = -1;

    private void Awake()
    {
        // Hidden while the city view exists; DuplicateClick.ClickBack shows them again when it
        // destroys this view.
        UISystemManager.uiManager.duplicate.ShowHeroDungeonsEntry(false);
        UISystemManager.uiManager.duplicate.ShowHeroQuestEntry(false);
    }

    public void SetCityInfo(int _chengID, int _curfight, int[] scores, string master)
    {
        Debug.Log(_curfight);
        ChengID = _chengID;
        curfight = _curfight;

        List<DuplicateInfo> dInfo = _System.dateBase.duplicate[_chengID];
        ChengName.text = dInfo[0].dupName;

        if (UISystemManager.uiManager.duplicate.activeid != 0)
        {
            active_show.GetComponent<UIPanel>().enabled = true;
        }

        this.scores = scores;
        // curfight is compared with 1-based stage numbers. With curfight 3, slots 0 and 1 are
        // drawn as passed with stars, slot 2 is revealed step by step by the coroutine, and slots
        // 3 and up stay hidden with their colliders off. Slots beyond the database rows are not
        // touched.
        for (int i = 0; i < enemy.Count; i++)
        {
            if (i < dInfo.Count)
            {
                if (curfight > i + 1)
                {
                    SetEnemyInfo(enemy[i], true, i);
                }
                else if (curfight < i + 1)
                {
                    SetEnemyInfo(enemy[i], false, i);
                } // 如果被击破等于当前关卡，依次显示
                else if (curfight == i + 1)
                {
                    StartCoroutine(SetEqualToEnemyInfo(enemy[i], i));
                }
                Transform Head = enemy[i].FindChild("Head");
                Head.GetComponent<UISprite>().spriteName = dInfo[i].pointHead;
                UISprite toolImage = enemy[i].FindChild("tool").GetComponent<UISprite>();
                // Only city 2 assigns tool icons per slot, in pairs by index; slot index 7 or
                // higher would keep its prefab sprite.
                if (_chengID == 2)
                {
                    switch (i)
                    {
                        case 0:
                        case 1:
                            toolImage.spriteName = "icon_jia";
                            break;
                        case 2:
                        case 3:
                            toolImage.spriteName = "icon_lian";
                            break;
                        case 4:
                        case 5:
                            toolImage.spriteName = "icon_jie";
                            break;
                        case 6:
                            toolImage.spriteName = "icon_arom";
                            break;
                    }
                }
            }
        }

        // The event drop panel is filled only after stage 6 is passed and an event is active;
        // activeid 1 and 2 choose the boss head and three drop sprites named prefix plus 1 to 3,
        // and other ids leave the panel unchanged.
        if (_curfight > 6 && UISystemManager.uiManager.duplicate.activeid != 0)
        {
            Transform diaoluo = active_show.FindChild("diaoluo");
            string itemName = string.Empty;
            if (UISystemManager.uiManager.duplicate.activeid == 1)
            {
                active_show.FindChild("Head").FindChild("Head").GetComponent<UISprite>().spriteName = "assets_boss";

                itemName = "yinliangdai";
                diaoluo.FindChild("item1").GetComponent<UISprite>().spriteName = itemName + 1;
                diaoluo.FindChild("item2").GetComponent<UISprite>().spriteName = itemName + 2;
                diaoluo.FindChild("item3").GetComponent<UISprite>().spriteName = itemName + 3;
                diaoluo.FindChild("name").GetComponent<UILabel>().text = "[00CC00]银鬼掉落:";
                UISystemManager.uiManager.set_enable(active_show.FindChild("Head"), true, true);
                UISystemManager.uiManager.set_enable(diaoluo, true, true);
            }
            else if (UISystemManager.uiManager.duplicate.activeid == 2)
            {
                active_show.FindChild("Head").FindChild("Head").GetComponent<UISprite>().spriteName = "reputation_boss";

                itemName = "yinxin";
                diaoluo.FindChild("item1").GetComponent<UISprite>().spriteName = itemName + 1;
                diaoluo.FindChild("item2").GetComponent<UISprite>().spriteName = itemName + 2;
                diaoluo.FindChild("item3").GetComponent<UISprite>().spriteName = itemName + 3;
                diaoluo.FindChild("name").GetComponent<UILabel>().text = "[00CC00]金鬼掉落:";
                UISystemManager.uiManager.set_enable(active_show.FindChild("Head"), true, true);
                UISystemManager.uiManager.set_enable(diaoluo, true, true);
            }
        }

        // curfight 8 means every stage is passed, so stage 7 is selected, the choose marker moves
        // to slot 6 and the city master is shown; any other value is passed on, and SetEnemyInfo
        // maps 0 to stage 7.
        if (curfight == 8)
        {
            SetEnemyInfo(7);
            enemy[6].GetComponent<InnerCityClick>().set_choose();
            SetMaster(master);
        }
        else
        {
            SetEnemyInfo(curfight);
        }

        UISystemManager.uiManager.set_enable(atk_btn, true, true);
        UISystemManager.uiManager.set_enable(con_atk_btn, true, true);
        // The reward button is hidden first, then shown again only when the full-score reward
        // status is 0.
        close_full_reward();
        if (UISystemManager.uiManager.duplicate.score_reward.status == 0)
        {
            UISystemManager.uiManager.set_enable(full_reward, true, false);
        }
    }

    public void close_full_reward()
    {
        UISystemManager.uiManager.set_enable(full_reward, false, false);
    }

    /// <summary>
    /// 设置某个关卡怪物信息
    /// </summary>
    /// <param name="_enemy">Enemy.</param>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    private void SetEnemyInfo(Transform _enemy, bool isShow, int pos)
    {
        // isShow drives the collider, head, arrow, frame and all three stars together, so a locked
        // slot can't be tapped and shows none of its art.
        _enemy.GetComponent<BoxCollider>().enabled = isShow;
        Transform Head = _enemy.FindChild("Head");
        Transform jiantou = _enemy.FindChild("jiantou");
        Transform kuang = _enemy.FindChild("kuang");
        Transform score = _enemy.FindChild("score");
        UISprite toolImage = _enemy.FindChild("tool").GetComponent<UISprite>();

        List<UISprite> scoreSprite = new List<UISprite>();
        scoreSprite.Add(score.FindChild("1").GetComponent<UISprite>());
        scoreSprite.Add(score.FindChild("2").GetComponent<UISprite>());
        scoreSprite.Add(score.FindChild("3").GetComponent<UISprite>());

        if (Head != null)
        {
            Head.GetComponent<UISprite>().enabled = isShow;
            // Tool icons are shown only for city ids below 3.
            if (ChengID < 3)
            {
                toolImage.enabled = isShow;
            }
        }
        if (jiantou != null)
        {
            jiantou.GetComponent<UISprite>().enabled = isShow;
        }
        if (kuang != null)
        {
            UISprite uiComponent = kuang.GetComponent<UISprite>();
            uiComponent.color = new Color(1f, 1f, 1f);
            uiComponent.enabled = isShow;
        }

        for (int i = 0; i < scoreSprite.Count; i++)
        {
            scoreSprite[i].enabled = isShow;
        }
        // A score of 2 gives star0, star0, star1. Scores above 3 are capped at three star0, and
        // negative scores give all star1. If pos is past the scores array, the sprite names are
        // left as they were.
        if (isShow)
        {
            // 设置评分星星
            if (pos < scores.Length)
            {
                int svalue = scores[pos];
                int j = 0;
                while (j < svalue && j < 3)
                {
                    scoreSprite[j].spriteName = "icon_star0";
                    j++;
                }
                while (j < 3)
                {
                    scoreSprite[j].spriteName = "icon_star1";
                    j++;
                }

            }
        }
    }

    /// <summary>
    /// Reveals the current stage in steps: the arrow after one delay, then the head, tool and frame
    /// after a second delay, then the stars and the choose marker. Because it yields at least once,
    /// the marker moves after SetCityInfo has returned.
    /// </summary>
    private IEnumerator SetEqualToEnemyInfo(Transform _enemy, int pos)
    {
        _enemy.GetComponent<BoxCollider>().enabled = true;
        Transform head = _enemy.FindChild("Head");
        Transform jiantou = _enemy.FindChild("jiantou");
        Transform kuang = _enemy.FindChild("kuang");
        Transform score = _enemy.FindChild("score");
        UISprite tool = _enemy.FindChild("tool").GetComponent<UISprite>();

        List<UISprite> scoreSprite = new List<UISprite>();
        scoreSprite.Add(score.FindChild("1").GetComponent<UISprite>());
        scoreSprite.Add(score.FindChild("2").GetComponent<UISprite>());
        scoreSprite.Add(score.FindChild("3").GetComponent<UISprite>());

        // The delay is removed for the first stage, so a fresh city appears at once.
        float time = 0.2f;
        if (curfight == 1)
        {
            time = 0;
        }
        if (jiantou != null)
        {
            yield return new WaitForSeconds(time);
            jiantou.GetComponent<UISprite>().enabled = true;
        }
        yield return new WaitForSeconds(time);
        if (head != null)
        {
            head.GetComponent<UISprite>().enabled = true;
            if (ChengID < 3)
            {
                tool.enabled = true;
            }
        }
        if (kuang != null)
        {
            UISprite iComponent = kuang.GetComponent<UISprite>();
            iComponent.enabled = true;
        }
        if (pos < scores.Length)
        {
            int svalue = scores[pos];
            int i = 0;
            while (i < svalue && i < 3)
            {
                scoreSprite[i].spriteName = "icon_star0";
                i++;
            }
            while (i < 3)
            {
                scoreSprite[i].spriteName = "icon_star1";
                i++;
            }

        }
        _enemy.GetComponent<InnerCityClick>().set_choose();
    }

    /// <summary>
    /// 设置攻打的怪物信息
    /// </summary>
    /// <param name="_enemyId">Enemy identifier.</param>
    public void SetEnemyInfo(int _enemyId)
    {
        // Any id outside 1..7 falls back to 7, which keeps the dInfo index in 0..6; the city's row
        // list must therefore hold at least seven entries.
        if (_enemyId < 1 || _enemyId > 7)
        {
            _enemyId = 7;
        }
        ChooseID = _enemyId;
        List<DuplicateInfo> dInfo = _System.dateBase.duplicate[ChengID];
        UISystemManager.uiManager.enemy_head = dInfo[_enemyId - 1].pointHead;
        Name.text = dInfo[_enemyId - 1].pointName;
        Des.text = dInfo[_enemyId - 1].pointDes;
        SetAttackType(_enemyId);

    }

    //设置攻打按钮
    private void SetAttackType(int _curfight)
    {
        // Stages up to curfight get the active button sprite. A later stage gets the grey sprite
        // and a disabled collider; for example, curfight 3 and stage 4 disables the button. This
        // branch never turns the collider back on.
        if (_curfight <= curfight)
        {
            attack.spriteName = "btn_yellow0";
        }
        else
        {
            attack.spriteName = "btn_yellow1";
            attack.transform.parent.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// 设置当前城池的城主
    /// </summary>
    public void SetMaster(string name)
    {
        m_masterSprite.enabled = true;
        m_masterBg.enabled = true;
        m_masterCollider.enabled = true;

        // A null or empty name counts as an empty city: the no-master icon and prompt are shown
        // and the background starts blinking.
        if (name == null || name == string.Empty)
        {
            m_masterSprite.spriteName = "icon_no_master";
            m_masterLabel.text = "（点击占领空城）";
            StartCoroutine(MasterBlink());
        }
        else
        {
            m_masterSprite.spriteName = "icon_in_master";
            m_masterLabel.text = name;
        }
    }

    /// <summary>
    /// Alternates the background between two sprites every 0.3 seconds by starting a new copy of
    /// itself after each wait; Unity stops it when this object is disabled or destroyed.
    /// </summary>
    private IEnumerator MasterBlink()
    {
        m_masterBlinkValue = m_masterBlinkValue % 2;
        string[] blinkSprite = new string[] { "btn_master0", "btn_master1" };
        m_masterBg.spriteName = blinkSprite[m_masterBlinkValue];
        yield return new WaitForSeconds(0.3f);
        m_masterBlinkValue++;
        StartCoroutine(MasterBlink());
    }

    // 打开城主信息
    public void OpenMasterInfo()
    {
        UIManager.CreateAssestUnique("UI/Duplicate/MasterInfo", "", transform);
    }

    public void ShowConfirmBox(int type)
    {
        m_confirmBoxType = type;
        Transform obj = UIManager.CreateAssestUnique("UI/Duplicate/MasterConfirmBox", "", transform);
        string tipsStr = "你已镇守了其他城池，是否放弃原城池进行本次挑战？";
        // Type 1 uses the occupy prompt; every other type uses the challenge prompt.
        if (type == 1)
        {
            tipsStr = "你已镇守了其他城池，是否放弃原城池进行本次占领？";
        }
        obj.FindChild("tips_1").GetComponent<UILabel>().text = tipsStr;
        UISystemManager.uiManager.setlayer(obj, GameLayer.Tip);
    }

    public void ConfirmBoxOk()
    {
        // Both requests use Duplicate.ClickChengID, the city last clicked on the selection screen,
        // and set giveupOwn to true, since the box is confirming that the held city is given up.
        if (m_confirmBoxType == 1)
        {
            SFSObject info = new SFSObject();
            info.PutInt("mainId", Duplicate.ClickChengID);
            info.PutBool("giveupOwn", true);
            _System.netWorld.Sendqestion("Dungeons.getMasterInfo", info, false);
        }
        else if (m_confirmBoxType == 2)
        {
            // Removes the shown role model and turns off the battle camera before the loading
            // screen and attack request.
            _System.battle.showRole.DestroyShoeRoleMod();
            _System.Instance.SetBattleCamera(false);
            // 标志从副本界面跳转到场景界面，完成后继续跳转到战斗界面
            UISystemManager.uiManager.jump_ui = "fuben";

            UIManager inst = UISystemManager.uiManager;
            inst.GetLoadUI(inst.transform, "Loading_atk", false);
            SFSObject info = new SFSObject();
            info.PutInt("mainId", Duplicate.ClickChengID);
            info.PutBool("giveupOwn", true);
            _System.netWorld.Sendqestion("Dungeons.attackMaster", info, false);
        }
    }
}
