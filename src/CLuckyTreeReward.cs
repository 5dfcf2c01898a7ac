/*
 * Builds the reward grid of a lucky-tree result panel. Each LuckyTreeReward entry gets a copy of
 * the child template showing its icon and count, and the title label takes one of two serialized
 * strings, chosen by isCur.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
public class CLuckyTreeReward : MonoBehaviour {

	[SerializeField]
	private Transform child;
	[SerializeField]
	private Transform button;
	[SerializeField]
	private UILabel ok;
	[SerializeField]
	private UILabel title;
    [SerializeField]
    private string[] exception;
    [SerializeField]
    private UIAtlas atlseIcon;
    [SerializeField]
    private UIAtlas atlsePulice;



    public void SetLuckTreeRewardInfo(LuckyTreeReward[] reward, bool isCur)
    {
        for (int i = 0; i < reward.Length; i++)
        {
            Vector3 tempPos = child.localPosition;
            GameObject go = Instantiate(child.gameObject) as GameObject;
            go.transform.parent = transform;
            go.transform.name = reward[i].toolName;
            // Positions form a 2x2 grid from the template: i=0 sits at the template, i=1 at x=90,
            // i=2 at y=0, and i=3 at x=90 and y=0. From i=4 on, entries land on the spots of i=2
            // and i=3.
            if(i%2 == 1)
            {
                tempPos.x = 90;
            }
            if(i>1)
            {
                tempPos.y = 0;
            }
            tempPos.z = -6;
            go.transform.localPosition = tempPos;
            go.transform.localScale = Vector3.one;
            
            string icon = _System.pubElemt.GetCurrencyIcon(reward[i].toolIndexName);
            UISprite sprite = go.transform.FindChild("tuanbiao").GetComponent<UISprite>();
            // An empty currency icon means the id is a tool, so the sprite uses the tool atlas and
            // takes its name from the tool table. Otherwise the currency sprite comes from the
            // other atlas.
            if(icon == string.Empty)
            {
                sprite.atlas = atlseIcon;
                icon = _System.dateBase.toolinfo[reward[i].toolIndexName].tu_name;
            }
            else
            {
                sprite.atlas = atlsePulice;
            }
            sprite.spriteName = icon;
         
            go.transform.FindChild("num").GetComponent<UILabel>().text = reward[i].count.ToString();            
        }
        if (isCur)
        {
            
            title.text = exception[0];
        }
        else
            title.text = exception[1];
    }
}
