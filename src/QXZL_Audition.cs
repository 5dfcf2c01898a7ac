using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

/// <summary>
/// The audition stage of the camp team war while it runs (QXZL/QXZL_Audition): its news and the
/// time left of the stage.
/// </summary>
public class QXZL_Audition : MonoBehaviour {
    [SerializeField]
    UILabel info;
    [SerializeField]
    UILabel time;

    int less_time;

    public void Set_ui(ISFSObject result) {
        info.text = result.GetUtfString("msg");
        less_time = result.GetInt("leftTime");
        StopAllCoroutines();
        StartCoroutine(time_go());
    }

    IEnumerator time_go() {
        while (less_time > 0) {
            time.text = string.Format("{0:D2}:{1:D2}", less_time / 60, less_time % 60);
            yield return new WaitForSeconds(1.0f);
            less_time--;
        }
        time.text = "已结束";
    }
}
