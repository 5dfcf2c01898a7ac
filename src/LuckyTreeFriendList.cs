/*
 * Keeps the lucky-tree friend list. SetFriendListInfo rebuilds one row per CFriendInfo from a
 * template and names each row by its userId, so LuckyTreeClick and SetisHaveWarter can parse the
 * id back. The two watering methods later hide the water icon on one row or on all of them.
 */
using UnityEngine;
using System;
public class LuckyTreeFriendList : MonoBehaviour {
	/// <summary>
	/// child
	/// </summary>
	[SerializeField]
	private Transform child;
	
	/// <summary>
	/// Holds the row currently drawn with the selected frame, so the next selected row can switch
	/// it back.
	/// </summary>
	private Transform choose_tran;
	 /// <summary>
    /// 设置好友列表信息
    /// </summary>
    /// <param name="friendInfo"></param>
    public void SetFriendListInfo(CFriendInfo[] friendInfo)
    {
        if (child == null)
        {
            Debug.LogError("LuckyTreeFriendList/child is null");
            return;
        }
        // Unity's Destroy takes effect at the end of the frame, so the old rows still count as
        // children for the rest of this frame.
        ClearFriendList();
        Vector3 tempPos = child.localPosition;
        for (int i = 0; i < friendInfo.Length; i++)
        {
            GameObject go = Instantiate(child.gameObject) as GameObject;
            go.transform.parent = transform;
            if (i > 0)
            {
                // Rows step down by 90 from the template: row 0 sits at its y, row 1 at y-90 and
                // row 2 at y-180.
                tempPos.y -= 90 ;
            }
            go.transform.localPosition = tempPos;
            go.transform.localScale = Vector3.one;
            go.transform.name = friendInfo[i].userId.ToString();
			//如果此ID为当前选中
			if(friendInfo[i].userId == UISystemManager.uiManager.lucktree.choose_num)
			{
				  // A row matching lucktree.choose_num gets the selected frame, and the previously
				  // marked row is switched back to the plain frame.
				  go.transform.FindChild("head_bg").GetComponent<UISlicedSprite>().spriteName="box_yellow_0";
				if(choose_tran!=null)
					choose_tran.FindChild("head_bg").GetComponent<UISlicedSprite>().spriteName="box_white_0";
				choose_tran = go.transform;//
			}
            go.transform.FindChild("name").GetComponent<UILabel>().text = "[C4730A]"+friendInfo[i].name;
            go.transform.FindChild("head").GetComponent<UISprite>().spriteName = _System.pubElemt.GetHeadName(friendInfo[i].avataId);
            go.transform.FindChild("shui").GetComponent<UISprite>().enabled = friendInfo[i].waterAble;
            go.transform.FindChild("pickHand").GetComponent<UISprite>().enabled = friendInfo[i].pickAble;
            go.transform.FindChild("level").GetComponent<UILabel>().text = friendInfo[i].level.ToString();
             string s=_System.pubElemt.GetRoleCity(friendInfo[i].country);
            go.transform.FindChild("city").GetComponent<UISprite>().spriteName =s;
        }
    }
	
	
	public void Set_All_watered()
	{
	 	int childnum = transform.GetChildCount();
		for(int i=0; i < childnum;i++)
		{
			UISprite noe=transform.GetChild(i).FindChild("shui").GetComponent<UISprite>();
			 noe.enabled =false;
		}
		// The count passed on is the number of child rows, taken after every water icon is hidden.
		UISystemManager.uiManager.lucktree.Set_jiaoshuinum(childnum);
	}
	 /// <summary>
    /// 设置好友浇水
    /// </summary>
    /// <param name="userId"></param>
    public void SetisHaveWarter(int userId)
    {
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            Transform tran = transform.GetChild(i);

            // Only the first row whose name parses to userId is changed; a non-numeric row name
            // makes Convert.ToInt32 throw.
            if (userId == Convert.ToInt32(tran.name))
            {
                tran.FindChild("shui").GetComponent<UISprite>().enabled = false;
                break;
            }
        }
    }
	 /// <summary>
    /// 刷新列表信息
    /// </summary>
    private void ClearFriendList()
    {
        Transform parent = transform;
        int j = parent.GetChildCount();
        for (int i = 0; i < j; i++)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }
	
	
	
}
