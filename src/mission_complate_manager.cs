/*
 * Task-completed popup. Awake moves it to the Tip layer and plays the levelup sound. set_info
 * writes the task name, appends non-tool rewards to one label, and shows one icon per tool reward,
 * cloning the template item as needed. destroy removes the popup only once the TweenScale on its
 * "miss" child is no longer enabled.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class mission_complate_manager : MonoBehaviour {

    public UILabel name;
    public UILabel reward;
    public Transform reward_tool;
    public UIAtlas atl_item;
    public UIAtlas cailiao;
    public UIAtlas baoshi;

    void Awake()
    {
       
        UISystemManager.uiManager.setlayer(transform, GameLayer.Tip);
        _System.music_manager.Play_effect(music_name.levelup, 1f);
    }

    //ISFSObject task
    public void set_info(ISFSObject task)
    {
		ISFSArray finishReward = task.GetSFSArray("finishReward");
		name.text = task.GetUtfString("taskName");

        Transform tool = reward_tool.FindChild("reward_tool0");

        int tool_count = finishReward.Count;

        // The first tool uses the template; each later clone also shifts the shared parent 60
        // units left, so 3 tools move it 120 left. Clones are named by their index in the full
        // list: [gold, tool, tool] gives reward_tool0 and reward_tool2.
        bool first_tool = true;
        for (int i = 0; i < tool_count; i++)
        {
            ISFSObject tmp = finishReward.GetSFSObject(i);
            string _u = tmp.GetUtfString("key");
            int count = tmp.GetInt("value");

            string _type = tmp.GetUtfString("type");
            if (_type == "tool")
            {
                if (tool.name == "reward_tool0" && first_tool)
                {
                    first_tool = false;
                }

                else
                {
                    GameObject tool_add = (GameObject)GameObject.Instantiate(tool.gameObject);
                    tool_add.name = "reward_tool" + i;
                    tool_add.transform.parent = tool.parent;
                    tool_add.transform.localPosition = tool.localPosition;
                    tool_add.transform.localRotation = tool.localRotation;
                    tool_add.transform.localScale = tool.localScale;
                    tool = tool_add.transform;
                    Transform weizhi = tool.parent;
                    Vector3 ab = weizhi.localPosition;  					
					ab.x -= 60;
                    weizhi.localPosition = ab;  					
                }
                UILabel tmpU = tool.FindChild("name").GetComponent<UILabel>();
                UISprite _kuang = tool.FindChild("kuang").GetComponent<UISprite>();
                tmpU.enabled = true;
                _kuang.enabled = true;

                string icon_name = _System.dateBase.toolinfo[tmp.GetUtfString("indexName")].tu_name;
                tmpU.text = _u;

                UISprite _icon = tool.FindChild("icon").GetComponent<UISprite>();

                // Checks item, then cailiao, then baoshi; if none holds the sprite, the icon keeps
                // its current atlas.
                if (atl_item.GetSprite(icon_name) != null)
                {
                    _icon.atlas = atl_item;
                }
                else if (cailiao.GetSprite(icon_name) != null)
                {
                    _icon.atlas = cailiao;
                }
                else if (baoshi.GetSprite(icon_name) != null)
                {
                    _icon.atlas = baoshi;
                }
                _icon.spriteName = icon_name;
                _icon.enabled = true;
            }
            else
            {
                // The check uses the index in the full list, tool rewards included, so [tool,
                // gold] starts the text with two spaces.
                if (i > 0)
                {
                    reward.text += "  ";
                }

                // Appends with no separator, so key "gold" and value 100 give "gold100". Calling
                // set_info again adds to the earlier text.
                reward.text += _u + count;
            }
        }
    }

    void destroy()
    {
        // Destroys the popup only while the "miss" TweenScale is disabled; otherwise the call does
        // nothing.
        if (!transform.FindChild("miss").GetComponent<TweenScale>().enabled)
        {
            Destroy(gameObject);

        }
    }
}
