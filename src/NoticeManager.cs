/*
 * Fetches notices from the notice server when the panel wakes, builds one title row per notice,
 * and shows the first notice's text. GetNotice posts a form and parses the reply as a JSON array
 * into news. set_list flags rows as new from timestamps kept in PlayerPrefs, clones the template
 * row for later entries, and calls set_tx(0). set_tx takes the same index stored on each row's
 * NoticeClick; it swaps the content, moves the highlight and resizes the text collider from layout
 * values cached in Start.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class NoticeManager : MonoBehaviour 
{
    [SerializeField]
    UILabel tx, effect_tx;
    [SerializeField]
    Transform list, copy, effect, tx_tran, get_p;
    [SerializeField]
    BoxCollider tx_collider;
    /// <summary>
    /// Highlight of the selected row; set_list assigns it before the first set_tx so set_tx can
    /// always switch the previous one off.
    /// </summary>
    UISlicedSprite choose;
    //临时参数
    Vector3 collider_pos1, collider_pos2, tx_tran_pos;
    Vector4 tx_clip_pos;

    NewsLog[] news;  
    public static bool notice_on = false;
    string g_VerifyServer = string.Empty;
    /// <summary>
    /// Height threshold in the label's relative size units; taller content gets a collider matching
    /// its height.
    /// </summary>
    float less_size = 13;

    void Awake()
    {
        g_VerifyServer = SdkInit.g_noticeServer;
        if (NetWorld.ingame)
        { 
            UIManager.isClickScreen = false;
        }
        StartCoroutine(GetNotice());
        
    }
    private void Start()
    {
        collider_pos1 = tx_collider.center;
        collider_pos2 = tx_collider.size;
        tx_tran_pos = tx_tran.localPosition;
        tx_clip_pos = tx_tran.GetComponent<UIPanel>().clipRange;
    }

    /// <summary>
    /// 获取公告
    /// </summary>
    /// <returns></returns>
    IEnumerator GetNotice()
	{
        // The payload has an empty user name and password, a quick-game flag of 1, and a time
        // taken from the current UTC file time (100-nanosecond ticks) divided by 1000.
        string jsd = JsonMapper.ToJson(new SelsarenLoginParam { userName = string.Empty, isQuickGame = 1, time = (int)(DateTime.UtcNow.ToFileTimeUtc() / 1000), password = string.Empty });
        WWWForm form = new WWWForm();
        form.AddField("loginChannel", 0);
        form.AddField("loginParams", jsd);
        form.AddField("serverId", SdkInit.g_serverChoosed);
        WWW w = new WWW(g_VerifyServer, form);
        yield return w;
        // On a network error the coroutine logs and ends, leaving news unset and no rows built.
        if (!string.IsNullOrEmpty(w.error))
        {
            Debug.Log(w.error);
            yield break;
        }
        // This array is replaced below by the parsed result, so its size has no effect.
        NewsLog[] _news = new NewsLog[w.size];
        // A malformed reply is logged and handled like a null result, so set_list runs only with a
        // parsed array.
        try
        {
            _news = JsonMapper.ToObject<NewsLog[]>(w.text);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            _news = null;
        }
        if (_news == null)
        {
            yield break;
        }
        news = _news;
        set_list();
    }
    void set_list()
    {
        int num = news.Length;
        if (num > 0)
        {
            for (int i = 0; i < num; i++)
            {
                NewsLog use_news = news[i];
                bool isNew = false;
                string newsId = use_news.NewsId.ToString();
                // A notice is new when its id was never stored or its stored UpdateTime differs;
                // both branches save the current value, so a stored 5 and a received 7 marks it
                // new once and stores 7.
                if (PlayerPrefs.HasKey(newsId))
                {
                    if (PlayerPrefs.GetInt(newsId) != use_news.UpdateTime)
                    {
                        isNew = true;
                    }
                    PlayerPrefs.SetInt(newsId, use_news.UpdateTime);
                }
                else
                {
                    isNew = true;
                    PlayerPrefs.SetInt(newsId, use_news.UpdateTime);
                }
                // The first notice reuses the template row; later ones are clones under list at
                // the template's position, which UIGrid.Reposition lays out after the loop.
                Transform t = copy;
                if (i != 0)
                {
                    GameObject g = Instantiate(copy.gameObject) as GameObject;
                    t = g.transform;
                    t.parent = list;
                    t.localPosition = copy.localPosition;
                    t.localScale = Vector3.one;
                }
                UILabel l = t.FindChild("Label").GetComponent<UILabel>();
                if (isNew)
                {
                    l.transform.localPosition = new Vector3(18.1f, 3.79f, -1);
                }
                else
                {
                    l.transform.localPosition = new Vector3(0, 3.79f, -1);
                }
                l.text = use_news.NewsTitle;
                // This row index is the index into news that set_tx and set_effect take.
                t.GetComponent<NoticeClick>().id = i;
                t.FindChild("icon_new").GetComponent<UISprite>().enabled = isNew;
                // Called for every row, so the effect button left after the loop comes from the
                // last notice whose type is 0 or 1.
                if (NetWorld.ingame)
                {
                    set_effect(i);
                }
            }
            list.GetComponent<UIGrid>().Reposition();
            choose = copy.FindChild("choose").GetComponent<UISlicedSprite>();
            choose.enabled = true;
            set_tx(0);
            if (NetWorld.ingame)
            {
                UISystemManager.uiManager.set_enable(get_p, true, true);
            }
        }
    }
    public void set_effect(int id)
    {
        if (NetWorld.ingame)
        {
            NewsLog use_news = news[id];
            // Type 0 hides the effect button, type 1 shows it with the notice's button text, and
            // any other type leaves it unchanged.
            switch (use_news.NewsType)
            {
                case 0:
                    UISystemManager.uiManager.set_enable(effect, false, true);
                    break;
                case 1:
                    UISystemManager.uiManager.set_enable(effect, true, true);
                    effect_tx.text = use_news.NewsBtnDes;
                    break;
            }
        }
    }
    public void set_tx(int id)
    {
        // Only the upper bound is checked; indexes come from rows built over news.
        if (id < news.Length)
        {
            tx.text = news[id].NewsContent;
            effect.GetComponent<NoticeClick>().id = news[id].NewsType;
            choose.enabled = false;
            // The highlight is found by child position under list, so child order must match the
            // order of news.
            choose = list.GetChild(id).FindChild("choose").GetComponent<UISlicedSprite>();
            choose.enabled = true;
            float pos = tx.relativeSize.y;
            // Tall text gets an enabled collider spanning its height, centered at minus half of it
            // so it extends downward: height 40 gives center y -20 and size y 40. Short text
            // restores the cached collider and disables it.
            if (pos > less_size)
            {
                tx_collider.center = new Vector3(collider_pos1.x, -(pos / 2), 0);
                tx_collider.size = new Vector3(collider_pos2.x, pos, 1);
                tx_collider.enabled = true;
            }
            else
            {
                tx_collider.center = collider_pos1;
                tx_collider.size = collider_pos2;
                tx_collider.enabled = false;
            }
            // Each selection returns the text panel to the position and clip range cached in
            // Start.
            tx_tran.localPosition = tx_tran_pos;
            tx_tran.GetComponent<UIPanel>().clipRange = tx_clip_pos;
        }
        else
        {
            Debug.Log("out of news");
        }
    }
    /// <summary>
    /// 公告类
    /// </summary>
    public class NewsLog
    {
        /// <summary>
        /// NewsTile
        /// </summary>
        public string NewsTitle;
        /// <summary>
        /// 是否默认显示0-默认1-显示2-不显示
        /// </summary>
        public int IsShow;
        /// <summary>
        /// NewsOrder
        /// </summary>
        public int NewsOrder;
        /// <summary>
        /// NewsType
        /// </summary>
        public int NewsType;
        /// <summary>
        /// NewsContent
        /// </summary>
        public string NewsContent;
        /// <summary>
        /// NewsBtnDes
        /// </summary>
        public string NewsBtnDes;
        /// <summary>
        /// AddTime
        /// </summary>
        public int AddTime;
        /// <summary>
        /// NewsId
        /// </summary>
        public int NewsId;
        /// <summary>
        /// UpdateTime
        /// </summary>
        public int UpdateTime;
    }

    /// <summary>
    /// 服务器先验证
    /// </summary>
    public class SelsarenLoginParam
    {
        /// <summary>
        /// JsonMapper turns these field names into the JSON keys of the loginParams form field.
        /// </summary>
        public string userName;
        public string password;
        public int isQuickGame;
        public int time;
    }
}
