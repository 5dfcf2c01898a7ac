/*
 * Builds and drives a selectable list of hero dungeon entries. SetDataFromSfs fills
 * m_heroMonsterList from a server object's "list" array and then calls UpdateShowData.
 * UpdateShowData creates one child per entry under m_tranList, named ITEM_PREP plus its index,
 * adds sprites for each status, staggers the grid and selects a starting entry. The click handlers
 * get the index back from those child names, so the names and the list order must stay in step.
 * ClickAttack sends the selected entry's id, or a batch request when one-click mode is on, and
 * keeps the selection in the static g_selected so the next rebuild selects it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DupHeroManager : MonoBehaviour {

    public Transform m_tranList;
    public UIAtlas m_atlasHeroDungeons;
    public UISprite m_oneClickSprite;

    [SerializeField]
    private GameObject m_oneClickObj;

    /// <summary>
    /// One entry as read from the server; UpdateShowData fills tran, and ClickItem later uses it to
    /// toggle the selection frame.
    /// </summary>
    public class HeroMonsterInfo {

        public int id;
        public string model;
        public string name;
        public string drop;
        /// <summary>
        /// Holds one of the STATUS_ constants below; any other value gets no sprite in
        /// UpdateShowData.
        /// </summary>
        public int status;

        public Transform tran;

    }

    public const int STATUS_NOTOPEN = 0;
    public const int STATUS_OPENED = 1;
    public const int STATUS_KILLED = 2;

    private List<HeroMonsterInfo> m_heroMonsterList = new List<HeroMonsterInfo>();
    /// <summary>
    /// Index into m_heroMonsterList of the selected entry, or -1 before anything is selected;
    /// ClickAttack does nothing while it is -1.
    /// </summary>
    private int m_curSelected = -1;
    private int m_startSelected = -1;

    public string ITEM_PREP = "item_";
    private bool m_oneClick = false;

    /// <summary>
    /// Guide state: 0 once the arrow has been placed, -1 otherwise, so SetWeakGuide calls SetArrow
    /// only once each time the first entry is selected.
    /// </summary>
    private int setps = -1;

    /// <summary>
    /// Static, so the selection survives this component being destroyed and built again;
    /// UpdateShowData treats -1 as 0.
    /// </summary>
    public static int g_selected = 0;

    public void SetDataFromSfs(Sfs2X.Entities.Data.ISFSObject result) {
        Sfs2X.Entities.Data.ISFSArray array = result.GetSFSArray("list");
        // Clearing first makes each call replace the list; the array order becomes the index used
        // in the child names.
        m_heroMonsterList.Clear();
        for (int i = 0; i < array.Count; ++i) {
            Sfs2X.Entities.Data.ISFSObject item = array.GetSFSObject(i);
            HeroMonsterInfo heroMonsterInfo = new HeroMonsterInfo();
            heroMonsterInfo.id = item.GetInt("id");
            heroMonsterInfo.model = item.GetUtfString("model");
            heroMonsterInfo.name = item.GetUtfString("name");
            heroMonsterInfo.drop = item.GetUtfString("drop");
            heroMonsterInfo.status = item.GetInt("status");
            m_heroMonsterList.Add(heroMonsterInfo);
        }

        UpdateShowData();
    }

    /// <summary>
    /// Adds the boss sprite named by showName under parent at z -1 with depth 3; the killed stamp
    /// uses depth 4 so it draws over the boss.
    /// </summary>
    private void CreateBossShow(string showName, Transform parent) {
        GameObject obj = new GameObject();
        UISprite sprite = obj.AddComponent<UISprite>();
        sprite.atlas = m_atlasHeroDungeons;
        sprite.spriteName = showName;

        Transform t = obj.transform;

        obj.layer = 8;
        obj.name = "boss";
        t.name = "boss";
        t.parent = parent;
        t.localPosition = new Vector3(0, 0, -1);
        t.localScale = new Vector3(192, 344, 1);

        sprite.depth = 3;
    }

    public void UpdateShowData() {

        for (int i = 0; i < m_heroMonsterList.Count; ++i) {
            HeroMonsterInfo item = m_heroMonsterList[i];

            // Children are named item_0, item_1 and so on; ClickItem and SetItemStatus find the
            // items by these names.
            Transform t = UIManager.CreateAssestUnique("UI/Duplicate/HeroItem", ITEM_PREP + i, m_tranList);
            item.tran = t;
            Tools tongling = _System.dateBase.toolinfo[m_heroMonsterList[i].drop];
            string name = tongling.name;
            // quality starts at 1 and the colour array at 0, so quality 1 reads index 0 and
            // quality 3 reads index 2.
            string quality = _System.pubElemt.GetCol()[0 + (tongling.quality - 1)];
            t.FindChild("DropText").GetComponent<UILabel>().text = "[000000]掉落：" + quality + name;
            // The drop text stays hidden until SetItemSelected turns it on for the chosen entry.
            t.FindChild("DropText").GetComponent<UILabel>().enabled = false;

            // A not-open entry shows a question mark, an opened one shows its boss, and a killed
            // one shows the boss with a killed stamp.
            switch (item.status) {
                case STATUS_NOTOPEN: {
                        GameObject obj = new GameObject();
                        UISprite sprite = obj.AddComponent<UISprite>();
                        sprite.atlas = m_atlasHeroDungeons;
                        sprite.spriteName = "icon_question";

                        obj.layer = 8;
                        Transform transObj = obj.transform;
                        obj.name = "question";
                        transObj.name = "question";
                        transObj.parent = t;
                        transObj.localPosition = new Vector3(0, 0, -1);
                        transObj.localScale = new Vector3(168, 203, 1);

                        sprite.depth = 3;
                    }
                    break;
                case STATUS_OPENED: {
                        CreateBossShow(item.model, t);
                    }
                    break;
                case STATUS_KILLED: {
                        CreateBossShow(item.model, t);

                        GameObject obj = new GameObject();
                        UISprite sprite = obj.AddComponent<UISprite>();
                        sprite.atlas = m_atlasHeroDungeons;
                        sprite.spriteName = "killed";

                        Transform transObj = obj.transform;

                        obj.layer = 8;
                        obj.name = "killed";
                        transObj.name = "killed";
                        transObj.parent = t;
                        transObj.localPosition = Vector3.zero;
                        transObj.localScale = new Vector3(191, 162, 1);

                        sprite.depth = 4;

                    }
                    break;
                default:
                    break;
            }

        }

        // The grid lays the items out first; the loop below then overrides only y and keeps the x
        // the grid gave.
        m_tranList.GetComponent<UIGrid>().Reposition();

        for (int i = 0; i < m_heroMonsterList.Count; ++i) {
            Transform t = m_heroMonsterList[i].tran;
            Vector3 v = t.localPosition;
            // Heights alternate: even indexes go to y -10 and odd ones to y 6.5, so item_0 sits
            // low, item_1 high, item_2 low.
            if (i % 2 == 0) {
                t.localPosition = new Vector3(v.x, -10, v.z);
            }
            else {
                t.localPosition = new Vector3(v.x, 6.5f, v.z);
            }
        }

        if (g_selected == -1) {
            m_startSelected = 0;
        }
        else {
            m_startSelected = g_selected;
        }

        // With g_selected 2 this selects item_2; ClickItem ignores an index past the end of the
        // list.
        ClickItem(ITEM_PREP + m_startSelected);
    }

    /// <summary>
    /// Adds only the killed stamp to an existing item; any other status changes nothing, and the
    /// status in the list entry stays as it was.
    /// </summary>
    public void SetItemStatus(int index, int status) {
        Transform tran = m_tranList.FindChild(ITEM_PREP + index);

        if (status == STATUS_KILLED) {

            GameObject obj = new GameObject();
            UISprite sprite = obj.AddComponent<UISprite>();
            sprite.atlas = m_atlasHeroDungeons;
            sprite.spriteName = "killed";

            Transform transObj = obj.transform;

            obj.layer = 8;
            obj.name = "killed";
            transObj.name = "killed";
            transObj.parent = tran;
            transObj.localPosition = Vector3.zero;
            transObj.localScale = new Vector3(191, 162, 1);

            sprite.depth = 4;
        }

    }

    public void ClickItem(int pos) {
        ClickItem(ITEM_PREP + pos);
    }

    public void ClickItem(string name) {
        // Parses the index after the prefix, so item_3 gives 3; a name without a numeric suffix
        // makes Convert.ToInt32 throw.
        int id = System.Convert.ToInt32(name.Substring(ITEM_PREP.Length));

        if (id < 0 || id >= m_heroMonsterList.Count) {
            return;
        }

        // Clicking the current item again does nothing, so its frame is not reset.
        if (id == m_curSelected) {
            return;
        }

        HeroMonsterInfo info = m_heroMonsterList[id];

        // The new item is highlighted before the old one is cleared; while m_curSelected is -1
        // there is nothing to clear.
        SetItemSelected(info.tran, true);
        if (m_curSelected != -1) {
            SetItemSelected(m_heroMonsterList[m_curSelected].tran, false);
        }

        m_curSelected = id;
    }

    private void SetItemSelected(Transform tran, bool selected) {
        tran.FindChild("DropText").GetComponent<UILabel>().enabled = selected;
        Transform t = tran.FindChild("frame");
        t.GetComponent<UISprite>().spriteName = selected ? "frame_selected" : "frame";
        // A selected frame grows from 202 by 352 to 220 by 366.
        t.localScale = selected ? new Vector3(220, 366, 1) : new Vector3(202, 352, 1);
    }

    public void ClickAttack() {
        if (m_curSelected == -1) {
            return;
        }

        UIManager uiManager = UISystemManager.uiManager;
        uiManager.jump_ui = "heroDungeons_out";
        // Saved before the request so that UpdateShowData selects this entry again when the screen
        // is rebuilt.
        g_selected = m_curSelected;

        InnerCity.ChengID = m_heroMonsterList[m_curSelected].id;
        InnerCity.ChooseID = 7;

        if (!m_oneClick) {
            Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
            sfsObject.PutInt("id", m_heroMonsterList[m_curSelected].id);

            _System.netWorld.Sendqestion("Dungeons.attackHeroDungeons", sfsObject, true);
        }
        else {
            _System.netWorld.SendQuestionScenceInfo("Dungeons.attackHeroDungeonsBatch", false);
        }

    }

    public void SetStartSelected(int select) {
        m_startSelected = select;
    }

    public void ClickOneClick() {
        SetOneClick(!m_oneClick);
    }

    private void SetOneClick(bool click) {
        m_oneClick = click;
        m_oneClickSprite.enabled = click;
    }

    // Use this for initialization
    void Start() {
        // Applies the starting false value to the checkmark sprite so it begins hidden.
        SetOneClick(m_oneClick);
        // The one-click toggle is shown only when the VIP flag allows it.
        m_oneClickObj.SetActiveRecursively(GameDate.vippower.onekey_challage);
        StartCoroutine(SetWeakGuide());
    }

    /// <summary>
    /// While the guide is on, this polls every half second. In guide type eWeak_6 it points an
    /// arrow at HeroAttack while entry 0 is selected and hides the arrow otherwise, then starts
    /// itself again. Any other guide type ends the loop.
    /// </summary>
    public IEnumerator SetWeakGuide() {
        if (WeakGuide.isWeakGuide == false) {
            yield break;
        }
        yield return new WaitForSeconds(0.5f);

        Transform weak_ = UISystemManager.uiManager.transform.FindChild("WeakGuide");
        WeakGuide w = weak_.GetComponent<WeakGuide>();
        switch (WeakGuide.weakType) {
            case eWeakGuideType.eWeak_6: {
                    {
                        if (m_curSelected == 0) {

                            // setps stops the arrow from being placed again on every poll.
                            if (setps != 0) {
                                w.SetArrow(transform.FindChild("HeroAttack").position, w.strDes[3], eArrowType.left);
                                setps = 0;
                            }

                        }
                        else {

                            // Hiding the arrow and resetting setps means the arrow appears again
                            // when entry 0 is selected later.
                            w.SetArrowEnable(false);
                            setps = -1;

                        }
                    }
                }
                break;
            default: {
                    yield break;
                }
        }
        StartCoroutine(SetWeakGuide());
    }

}
