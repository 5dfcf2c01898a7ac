/*
 * Fills the FeastArmy_UI labels under the UI root with the ration reward and the player's current
 * and maximum ration, read from a server reply.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Entities;

public class Activity_Part_Manager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetFeast(ISFSObject result)
    {
        Transform feast = UISystemManager.uiManager.transform.FindChild("FeastArmy_UI");

        UILabel reward = feast.FindChild("reward").GetComponent<UILabel>();
        UILabel mine = feast.FindChild("mine").GetComponent<UILabel>();
        int rew = result.GetInt("ration");
        int my = result.GetInt("curRation");
        int max = result.GetInt("maxRation");
        reward.text = "奖励军粮" + rew;
        // For example, curRation 120 and maxRation 500 appear as 120 / 500 after the fixed prefix.
        mine.text = "你当前的军粮:" + my + " / " + max;
    }

    
}
