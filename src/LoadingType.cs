/*
 * Shows loading indicators and times them out. InitLoading puts one "Loading" prefab under this
 * object and cycles its sprite every half second; after 15 seconds the coroutine gives up, clears
 * NetWorld.msgSock and removes the indicator through DeleteObject. The static methods open or
 * remove separate loading animations, by name, under the UI manager's root.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Loadings动画
/// </summary>
public class LoadingType : MonoBehaviour {

    [SerializeField]
    private string psth;//Prefab的路径

    [SerializeField]
    private string psth2;//Prefab的路径

    private int MaxCount = 4;//最大值
    private Transform onself;//自己
    private Transform onself2;//自己
    private float LoadingTime;//从进入场景到触发Loading动画时间，用于检测服务器发送数据时间是否超时，超时弹窗要求重新进
    private float LoadingTime2;//等待服务器回应时间
    [SerializeField]
    private string responseMsg;
    /// <summary>
    /// 创建loading动画
    /// </summary>
    public void InitLoading() {
        // Only one indicator exists at a time: if a child named "Loading" is already present, the
        // call does nothing.
        if (transform.FindChild("Loading") != null)
            return;
        GameObject go = Resources.Load(psth) as GameObject;
        GameObject _go = Instantiate(go) as GameObject;
        _go.transform.parent = transform;
        _go.transform.localScale = go.transform.localScale;
        _go.transform.localPosition = go.transform.localPosition;
        _go.transform.name = go.name;
        // The animated sprite is a child of the instance that carries the prefab's own name;
        // without it, neither the animation nor the timeout starts.
        onself = _go.transform.FindChild(go.name);
        if (onself == null)
            return;
        StartCoroutine(UpdateLoading(0));
        LoadingTime = Time.time;//第一次进入触发动画时间
    }
    public static void SetAtkLoadingAim() {

        UISystemManager.uiManager.GetLoadUI(UISystemManager.uiManager.transform, "LoadingAnm", false);
        Debug.Log("openAnm");
    }
    public static void StopLoadingAim() {
        if (UISystemManager.uiManager.transform.FindChild("LoadingAnm") != null) {
            GameObject.Destroy(UISystemManager.uiManager.transform.FindChild("LoadingAnm").gameObject);
            Debug.Log("stopAnm");
        }
    }

    public static void AtkLoading()
    {
        UIManager anm = UISystemManager.uiManager;
        anm.GetLoadUI(anm.transform, "Loading_atk",false);
    }
    /// <summary>
    /// 删除Loading
    /// </summary>
    public void DeleteObject() {

        Transform deletegame = this.transform.FindChild("Loading");
        
        if (deletegame == null)
            return;
        UISystemManager.uiManager.DestroyResources(deletegame.gameObject);
    }

    /// <summary>
    /// 更新loading图标
    /// </summary>
    /// <param name="_count"></param>
    /// <returns></returns>
    private IEnumerator UpdateLoading(int _count) {
        UISprite icon = onself.GetComponent<UISprite>();
        icon.spriteName = "Loading" + _count.ToString();
        icon.MakePixelPerfect();
        yield return new WaitForSeconds(0.5f);//0.5s内循环一次
        _count += 1;
        // Frames run from Loading0 to Loading3: a count of 3 becomes 4 and wraps back to 0.
        if (_count >= 4)
            _count = 0;
        // The time is measured from InitLoading, so 15 seconds after the indicator appeared the
        // wait is treated as lost and the loop stops.
        if (Time.time - LoadingTime > 15) {
            ClickTip.tipType = TipType.exit;
            if (UISwitchLoading.g_bLoading == false) {
                UISystemManager.uiManager.GetLoadWondows("Common/load_lost1");
            }
            NetWorld.msgSock = false;
            LoadingTime = 0;
            DeleteObject();
            yield break;
        }
        // Each step starts the next one as a new coroutine; once the sprite object is destroyed,
        // the loop ends.
        if (onself != null)
            StartCoroutine(UpdateLoading(_count));
    }
}
