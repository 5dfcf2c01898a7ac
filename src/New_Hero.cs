/*
 * Shows the heroes from a recruit list one popup at a time. ShowNextHero scans the static sfsList
 * for the first hero with no per-account "don't show" key in PlayerPrefs, and it creates a
 * UI/New_hero popup for that hero. Set_ui fills the popup from the server object plus the local
 * role and skill tables. Newhero_click calls SetNoTips and then ShowNextHero, so each dismissed
 * hero gets its key written and is skipped on the next scan.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// 新武将
/// </summary>
public class New_Hero : MonoBehaviour
{
    /// <summary>
    /// Incremented once per popup in Start; nothing in this file resets it.
    /// </summary>
    public static int new_num;  //同时出现几个武将在里面累积计算
    [SerializeField]
    UILabel name;
    [SerializeField]
    UILabel info;
    [SerializeField]
    UILabel skill_name;
    [SerializeField]
    UILabel skill;
    [SerializeField]
    UISprite icon;
    [SerializeField]
    UITexture hero;
    [SerializeField]
    UISprite bg;
    [SerializeField]
    UISprite quality;
    /// <summary>
    /// The recruit list that ShowNextHero scans; while it is null, ShowNextHero shows nothing.
    /// </summary>
    public static ISFSArray sfsList;

    /// <summary>
    /// Stays -1 until Set_ui runs, so SetNoTips called earlier would write a key ending in -1.
    /// </summary>
    int heroid = -1;
    /// <summary>
    /// 逐个提示这次招募的所有武将
    /// </summary>
    /// 
    public static string g_prepHeroNotShow = "newHeroNotTip_";
    /// <summary>
    /// Scans from index 0 on every call and creates at most one popup, for the first hero that is
    /// not yet flagged.
    /// </summary>
    public static void ShowNextHero()
    {
        string userAccount = _System.gamedate.GetMainDate().userAccount;
        if (sfsList != null)
        {
            for (int i = 0; i < sfsList.Count; i++)
            {
                ISFSObject info = sfsList.GetSFSObject(i);

                int heroId = info.GetInt("heroId");
                if (PlayerPrefs.HasKey(userAccount + g_prepHeroNotShow + heroId))
                {
                    continue;
                }

                // The popup is parented under the UI manager's transform.
                Transform ob = UIManager.CreateAssestUnique("UI/New_hero", string.Empty, UISystemManager.uiManager.transform);
                ob.GetComponent<New_Hero>().Set_ui(info, i);
                break;
            }
        }
    }

    void Start()
    {
        new_num++;
        UIManager.isClickScreen = false;
    }

    public void Set_ui(ISFSObject result, int num)
    {
        Vector3 v = transform.localPosition;
        transform.localPosition = new Vector3(v.x, v.y, v.z);


        int q = result.GetInt("quality");
        string q_color = _System.pubElemt.GetQuali_Color(q);
        name.text = q_color + result.GetUtfString("name");
        info.text = result.GetUtfString("desc");

        heroid = result.GetInt("heroId");
        // Both local tables are indexed by the same heroId, so each recruited hero needs an entry
        // in the role table and in the skill table.
        RoleInfo role = _System.dateBase.roleInfo[heroid];
        SkillInfo skillinfo = _System.dateBase.skillInfo[heroid];
        skill_name.text = skillinfo.skillName;
        skill.text = skillinfo.des;
        icon.spriteName = skillinfo.texture;
        quality.spriteName = set_quality_icon(q);

        // Quality 3 gives the folder "quality3" and the path "General_show/quality3/<headName>".
        string quality_sp = "quality" + q.ToString();
        // When no art exists for this quality and head, the texture falls back to
        // quality1/no_show.
        if (Resources.Load("General_show/" + quality_sp + "/" + role.headName) != null)
        {
            set_show(hero, quality_sp, role.headName);
        }
        else
        {
            set_show(hero, "quality1", "no_show");
        }

    }
    /// <summary>
    /// 设置武将背影
    /// </summary>
    private void set_show(UITexture uit, string quality, string name)
    {
        uit.material.mainTexture = Resources.Load("General_show/" + quality + "/" + name) as Texture2D;
    }

    private string set_quality_icon(int quality)
    {
        string s = "icon_quality";
        // Quality 2 gives the sprite name "icon_quality2".
        s += (quality).ToString();
        return s;
    }

    public void SetNoTips()
    {
        string userAccount = _System.gamedate.GetMainDate().userAccount;
        // Only the key's presence matters, because ShowNextHero checks it with HasKey.
        PlayerPrefs.SetInt(userAccount + g_prepHeroNotShow + heroid, 1);
    }

    public int GetHeroId()
    {
        return heroid;
    }
}
