/*
 * Shows a challenge's buff screen from one server reply. Set_ui fills the level and star labels,
 * then lays out the offered buffs into the numbered "dumN" slots under choose_buff. After that it
 * packs every buff already owned with a positive value into the children of buff, in key order.
 * set_dum maps a stat key to a bare sprite name for the offered slots, while the owned list uses
 * "icon_"-prefixed sprites set in its own switch.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class Hero_ChallengeBuff : MonoBehaviour {

    [SerializeField]
    private UILabel pass, star,leftstar;
    [SerializeField]
    private Transform choose_buff;
    [SerializeField]
    private Transform buff;
    /// <summary>
    /// Stars still available to spend; copied from "leftStar" on each Set_ui call and left public
    /// for other components to read.
    /// </summary>
    public int less_star=0;

    public void Set_ui(ISFSObject result)
    {
        pass.text = "已闯过[00CC00]"+result.GetInt("currentLevel")+"关";
        star.text = result.GetInt("totalStar").ToString();
        less_star = result.GetInt("leftStar");
        leftstar.text = less_star.ToString();
        ISFSArray tempsfs = result.GetSFSArray("chooseBuffList");
        int num = tempsfs.Count;
        // Offer i goes into child "dum1", "dum2", …, so choose_buff needs at least as many such
        // children as the array has entries.
        for (int i = 0; i < num; i++)
        {
            ISFSObject temp = tempsfs.GetSFSObject(i);
            Transform chil = choose_buff.FindChild("dum" + (i + 1).ToString());
            // The server value is a fraction: 0.05 gives "+5%".
            chil.FindChild("num").GetComponent<UILabel>().text ="+" + temp.GetFloat("buffValue")*100 + "%"; ;
            chil.FindChild("star").GetComponent<UILabel>().text = temp.GetInt("cost").ToString();

            UISprite type = chil.FindChild("gu").FindChild("type").GetComponent<UISprite>();
            string buff_name = temp.GetUtfString("buffName");
            set_dum(type, buff_name);

            // The slot's 1-based position is stored on its click handler. After the rename below,
            // this id is the only record of which offer the slot shows.
            chil.GetComponent<Hero_ChallengeClick>().id = i + 1;
            chil.name = "dum";
        }
        // Counts only the filled rows, so owned buffs with positive values fill buff's children
        // from index 0 with no gaps.
        int num_2=0;
        ISFSObject tempsfs_1 = result.GetSFSObject("buffList");
        foreach (var skey in tempsfs_1.GetKeys())
        {
            float vul=tempsfs_1.GetFloat(skey);
            // Zero or negative entries take no row. A key not named in the switch still takes a
            // row and shows its value, but its label and icon keep what they had before.
            if (vul > 0)
            {
                Transform chil = buff.GetChild(num_2);
                UILabel vlue = chil.FindChild("vlue").GetComponent<UILabel>();
                UILabel attrti = chil.FindChild("atribility").GetComponent<UILabel>();
                UISprite icon = chil.FindChild("icon").GetComponent<UISprite>();
                switch (skey)
                {
                    case "attack":
                        attrti.text = "攻击+";
                        icon.spriteName = "icon_atk";
                        break;
                    case "critRate":
                        attrti.text = "暴击+";
                        icon.spriteName = "icon_critrate";
                        break;
                    case "defense":
                        attrti.text = "防御+";
                        icon.spriteName = "icon_def";
                        break;
                    case "hitRate":
                        attrti.text = "命中+";
                        icon.spriteName = "icon_hitrare";
                        break;
                    case "hitPoint":
                        attrti.text = "生命+";
                        icon.spriteName = "icon_life";
                        break;
                    case "dodgeRate":
                        attrti.text = "躲闪+";
                        icon.spriteName = "icon_miss";
                          break;
                    case "hurtAdd":
                        attrti.text = "伤害+";
                        icon.spriteName = "icon_hurt";
                        break;
                }
                icon.enabled = true;
                // 0.25 is shown as "25%".
                vlue.text = vul * 100 + "%";
                num_2++;
            }
        }
        
    }
    /// <summary>
    /// Turns a stat key into the sprite name for an offered slot, then enables the sprite and sizes
    /// it to its source. A key outside the seven cases leaves the sprite name empty.
    /// </summary>
    private void set_dum(UISprite u,string name)
    {
        string dummon = string.Empty;
        switch (name)
        {
            case "hitPoint": dummon = "life"; break;
            case "attack": dummon = "atk"; break;
            case "defense": dummon = "def"; break;
            case "critRate": dummon = "critrate"; break;
            case "dodgeRate": dummon = "miss"; break;
            case "hitRate": dummon = "hitrare"; break;
            case "hurtAdd": dummon = "hurt"; break;
        }
        u.spriteName = dummon;
        u.enabled = true;
        u.MakePixelPerfect();       
    }
}
