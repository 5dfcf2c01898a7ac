/*
 * Shows an integer as NGUI sprites under this object. Values 1 to 3 become a single rank sprite;
 * every other value becomes one digit sprite per character, spaced ITEM_WIDTH apart and centred on
 * the origin. UpdateNum rebuilds the children from scratch each time. SetNum only stores the value
 * until Start has drawn the first time, and redraws after that.
 */
using UnityEngine;
using Sfs2X.Util;
using Sfs2X.Entities.Data;

/// <summary>
/// 缩小Number和Home
/// </summary>
public class ImageNumber : MonoBehaviour
{   
    //无段位
    public string PRE_STR = "num_red_";
    // 段位
    public string RANK_PRE = "rank_";
    // 普通单项图片
    public string NUM_PATH = "UI/Common/ImageNumberItem";
    // 段位专用图片
    public string RANK_PATH = "UI/Common/ImageRankItem";
    // 普通图片每一项宽度
    public float ITEM_WIDTH = 23f;
    //设置数字
    public int num;
    //是否已经对图片做调整
    private bool isInited = false;
    //设置段位图片显示
    public  bool isUseRank=false;
    

    void Start()
    {
        UpdateNum();
        isInited = true;
        
    }
    public void SetNum(int value)
    {
        num = value;
        // Before Start has run, the value is only stored, because Start calls UpdateNum with it
        // anyway.
        if(!isInited)
        {
            return;
        }
        UpdateNum();
    }
    public void SetNum(int value ,bool useRank)
    {
        SetNum(value);
        isUseRank = useRank;
    }
    //设置Pos
    Transform CreateItem(Transform parent, GameObject o, string prefix,int pos)
    {
        
        GameObject obj = GameObject.Instantiate(o) as GameObject;
        obj.name = prefix + pos;
        Transform t = obj.transform;
        t.parent = parent;
        t.localScale = o.transform.localScale;
        t.localPosition = o.transform.localPosition;
	    t.name = obj.name;

        return t;
    }
    /// <summary>
    /// Removes earlier children, then adds new ones.
    /// </summary>
    public void UpdateNum()
    {
        // Destroy takes effect at the end of the frame, so the old children still exist while the
        // new ones are added below.
        for (int c = transform.childCount - 1; c >= 0; c--)
        {
            Destroy(transform.GetChild(c).gameObject);
        }
        // Only 1, 2 and 3 use the rank sprite; for example, 2 gives "rank_2". Zero and negative
        // values fall through to the digit path.
        if (num > 0 && num <= 3)//有段位
        {
			GameObject rankItemObj = Resources.Load(RANK_PATH) as GameObject;
            GameObject obj = GameObject.Instantiate(rankItemObj) as GameObject;
            obj.name = "" + num;
            Transform t = obj.transform;
            t.parent = this.transform;
			t.localScale = rankItemObj.transform.localScale;
            //移动对象
            t.localPosition = new Vector3(0 , 0, 0);
		    t.name = obj.name; 
            t.GetComponent<UISprite>().spriteName = RANK_PRE + num;          
            return;
        }
        else
        {
            string str = num.ToString();
            //X轴偏移量
            float posX = -(str.Length * ITEM_WIDTH / 2 - ITEM_WIDTH / 2);
			GameObject itemObj = Resources.Load(NUM_PATH) as GameObject;	
            for (int i = 0; i < str.Length; i++)
            {
                GameObject obj = GameObject.Instantiate(itemObj) as GameObject;
                obj.name = "" + i;
                Transform t = obj.transform;
                t.parent = this.transform;					
				t.localScale = itemObj.transform.localScale;
                //移动对象
                t.localPosition = new Vector3(posX, 0, 0);
                posX += ITEM_WIDTH;
			    t.name = obj.name;
                // str[i] is a char, so digit 4 gives "num_red_4". A negative value also yields a
                // "num_red_-" item for its minus sign.
                t.GetComponent<UISprite>().spriteName = PRE_STR + str[i];
            }

        }
    }
}
