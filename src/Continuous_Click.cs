/*
 * Handles clicks in the continuous-login panels. "close" destroys the panel and sets
 * UIManager.isClickScreen back to true. A reward button stores its item on the owning panel script
 * as click_transfrom, which Set_geted later reads, and then sends User.getKeepLoginReward for the
 * day number parsed from the item's name.
 */
using UnityEngine;

public class Continuous_Click : MonoBehaviour {

    void OnClick()
    {
        string name = transform.name;
        switch (name)
        {
            case "close":
                GameObject.Destroy(transform.parent.gameObject);
                UIManager.isClickScreen = true;
                break;
            case "btn_get":
                // The button sits three levels below the panel root: button, day item, list, root,
                // and the root holds Continuous_log_sp.
                Continuous_log_sp logsp = transform.parent.parent.parent.GetComponent<Continuous_log_sp>();
                logsp.click_transfrom = transform.parent;

                string sp_name = transform.parent.name;
                // The item's name must be a decimal day number, or Convert.ToInt32 throws a
                // FormatException.
                int sp_day = System.Convert.ToInt32(sp_name);
                Sfs2X.Entities.Data.SFSObject sp_query = new Sfs2X.Entities.Data.SFSObject();
                sp_query.PutInt("day", sp_day);

                _System.netWorld.Sendqestion("User.getKeepLoginReward", sp_query, false);
                break;
            default:
                // Here the clicked object is the day item itself. An item named "3" sends day 3.
                Continuous_log_in click = transform.parent.parent.GetComponent<Continuous_log_in>();
                click.click_transfrom = transform;
                int day = System.Convert.ToInt32(name);
                Sfs2X.Entities.Data.SFSObject query = new Sfs2X.Entities.Data.SFSObject();
                query.PutInt("day", day);

                _System.netWorld.Sendqestion("User.getKeepLoginReward", query, false);
                break;
        }
    }
}
