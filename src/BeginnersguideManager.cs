/*
 * Loads guide prefabs from Resources and keeps a static cache of loaded prefabs keyed by name.
 * LoadGuide is a coroutine that yields once, loads "Guide/<name>" and passes the prefab to
 * Instation. Instation parents a copy under the receiver, restores the prefab's local position,
 * scale and name, and removes the UI manager's "BigLoading" child. Load adds a prefab to the cache
 * at most once per name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 新手引导开始就是调入所有的新手引导预设
/// </summary>
public class BeginnersguideManager : MonoBehaviour {

    /// <summary>
    /// Shared by every instance. Keys are names without the path, so two paths that end in the same
    /// name share one entry, and the first one loaded wins.
    /// </summary>
    public static Dictionary<string, GameObject> loadList = new Dictionary<string, GameObject>();
    public void SetBeginnersGuide(eBeginnerType _type, int _count)
    {
        switch (_type)
        {
            case eBeginnerType.eGuide:      
                break;                      
        }
    }

    public static IEnumerator LoadGuide(GameObject _receive,string _name)
    {
        string url = "Guide/"+ _name;
        // Yields once, so the load runs on a later frame than the caller's StartCoroutine.
        yield return new WaitForSeconds(0);
        Instation(_receive, Resources.Load(url) as GameObject);  
    }

   static void Instation(GameObject _receice, GameObject _init)
    {
        GameObject init = Instantiate(_init) as GameObject;
        // Setting transform.parent keeps the world position, so the next two lines set local
        // position and scale back to the prefab's values.
        init.transform.parent = _receice.transform;
        init.transform.localPosition = _init.transform.localPosition;
        init.transform.localScale = _init.transform.localScale;
        // Instantiate adds "(Clone)" to the name; restoring the prefab name lets later lookups by
        // name find the copy.
        init.name = _init.name;

        // Once the guide is shown, the loading overlay is removed; if the overlay is not there,
        // nothing is removed.
        Transform big = UISystemManager.uiManager.transform.FindChild("BigLoading");
        if (big != null)
        {
            Destroy(big.gameObject);
        }
    }

    public static IEnumerator Load(string _path, string _name)
    {
        yield return new WaitForFixedUpdate();
        // The check runs after the yield. A duplicate name ends the coroutine without reloading.
        if (loadList.ContainsKey(_name)) yield break;
        GameObject o_ = Resources.Load(_path + _name) as GameObject;
        // A missing resource is not cached, so a later call with the same name tries the load
        // again.
        if (o_ == null) yield break;
        loadList.Add(_name, o_);   
    }
}
