/*
 * Asks the server for VIP login treasure info on Start. SetInfo writes the given text into the
 * child label "mine".
 */
using UnityEngine;

public class VipLogin_UI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        _System.netWorld.SendQuestionScenceInfo("User.getVipLoginTreasureInfo", false);
    }

    public void SetInfo(string tx)
    {
        UILabel lable = transform.FindChild("mine").GetComponent<UILabel>();
        lable.text = tx;
    }

}
