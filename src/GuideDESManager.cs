/*
 * Drives a step-by-step description panel and the country-choice flow. Only the panel's child
 * whose name matches the current step is shown. Start marks the guide as active and shows step 0.
 * It also polls for the main UI's activity list so a collider can be placed over it. If a
 * recommended-country marker is assigned, Start asks the server for the role's country info; the
 * reply is handled by set_choose_present. ChooseCountry stores the picked country in a static
 * field and shows a confirm prefab. Choose sends that country on "OK", and goto_strong hands over
 * to the strong guide. Both Choose and goto_strong destroy this panel.
 */
using UnityEngine;
using Sfs2X.Core;
using System;
using System.Collections;
using Sfs2X.Entities.Data;

public class GuideDESManager : MonoBehaviour
{
    /// <summary>
    /// Index of the step to show. SetActive reads it before NextSteps increments it, so Start shows
    /// "Steps0" and leaves the index at 1.
    /// </summary>
    int steps;
    /// <summary>
    /// Local positions of the marker for country ids 1 and 3 in set_choose_present.
    /// </summary>
    private Vector3 pos_shu = new Vector3(200,0,0);
    private Vector3 pos_wu = new Vector3(401, 0, 0);

    [SerializeField]
    Transform choose_present;
    [SerializeField]
    UILabel present_des;
    /// <summary>
    /// Set to true in Start and cleared by Steps when control passes to the strong guide.
    /// </summary>
    public static bool isGuideDes = false;
    void Start()
    {
        StartCoroutine(FindTransform(UISystemManager.uiManager.mainInfo, "mainInfo", "activity_list"));
		isGuideDes = true;
        NextSteps();
        if (choose_present != null)
        {
            UIManager.ContryInfoType=  2;
            _System.netWorld.SendQuestionScenceInfo("User.getUserRoleContryInfo",false);
        }
    }
    /// <summary>
    /// Handles the server reply by reading "rCountryId" and "rReward". For id 1 or id 3 it moves
    /// the marker; for id 2 or any other id the marker stays where it is. The reward text is shown
    /// and the marker is enabled in every case.
    /// </summary>
    public void set_choose_present(ISFSObject result)
    {
        int CountryId = result.GetInt("rCountryId");
        string name = result.GetUtfString("rReward");
        switch (CountryId)
        {
            case 1:
                //蜀国
                choose_present.localPosition = pos_shu;
                break;
            case 2: break;
            case 3:
                //吴国
                choose_present.localPosition = pos_wu;
                break;
        }
        present_des.text = name;
        UISystemManager.uiManager.set_enable(choose_present,true,false);
    }

    void NextSteps()
    {
        Debug.Log(steps);
        SetActive();
        steps++;
    }


    public void goto_strong()
    {
        StartCoroutine(Steps());
    }
    /// <summary>
    /// Waits until LoadGuide has finished before setting the flags and destroying the panel.
    /// Coroutines started on this MonoBehaviour stop when its GameObject is destroyed, so
    /// destroying it first would end the load.
    /// </summary>
    IEnumerator Steps()
    {
         Debug.Log("in");
        yield return  StartCoroutine(BeginnersguideManager.LoadGuide( UISystemManager.uiManager.transform.gameObject, "StrongGuide"));
		StrongGuidanceManager.isStrongGuide = true;
		isGuideDes = false;
        Destroy(transform.gameObject);
    }

    /// <summary>
    /// Children whose names do not contain "Steps" are left as they are. Matching uses Contains, so
    /// when steps is 1, both "Steps1" and "Steps10" are activated.
    /// </summary>
    void SetActive()
    {
        bool isActive = false;
        for(int n = 0; n < transform.GetChildCount();n++)
        {
            Transform child = transform.GetChild(n);
            if (child.name.Contains("Steps") == false) continue;
            isActive = false;
            if (child.name.Contains("Steps"+steps.ToString()))
            {
                isActive = true;
            }
            child.gameObject.SetActiveRecursively(isActive);
        }
    }

    /// <summary>
    /// Static, so Choose sends whatever the last ChooseCountry call stored on any instance. It is 0
    /// until a known name is given, and an unknown name leaves the previous value unchanged.
    /// </summary>
    static int _country;
    void ChooseCountry(string _name)
    {
        string name = string.Empty;
        switch (_name)
        {
            case "shu": name = "蜀国"; _country = 1;
                break;
            case "wei": name = "魏国"; _country = 2;
                break;
            case "wu":name = "吴国"; _country = 3;
                break;
        }

        // The confirm prefab is parented to this panel, and its "Label" child names the chosen
        // country.
        GameObject _guide = Resources.Load("Guide/Choose") as GameObject;
        if (_guide != null)
        {
            GameObject obj = Instantiate(_guide) as GameObject;
            obj.transform.parent = this.transform;
            obj.transform.localPosition = _guide.transform.localPosition;
            obj.transform.localScale = _guide.transform.localScale;
            obj.name = _guide.name;
            obj.transform.FindChild("Label").GetComponent<UILabel>().text = "主公要与" + name + "的武将并肩征战吗？\n[00CC00](选择推荐国家会有额外奖励哦)";
        }
    }

    /// <summary>
    /// On "OK", shows the loading state, sends the stored country id and advances the step. The
    /// panel is destroyed on "OK", "Cancel" and any other string alike.
    /// </summary>
    void Choose(string _name)
    {
        switch (_name)
        {
            case "OK":
				_System.netWorld.SetLoading(true);
                SFSObject _sfsobj = new SFSObject();
                _sfsobj.PutInt("contryId", _country);
                _System.netWorld.Sendqestion("User.setUserRoleContry", _sfsobj,false);

                Debug.Log("chooseCountry" + _country);
                steps++;
                break;
            case "Cancel": 
                break;
        }
        Destroy(transform.gameObject);
    }
    /// <summary>
    /// The passed object is replaced right away by mainInfo. While mainInfo is null, the coroutine
    /// waits 0.5 seconds and starts a fresh copy of itself, so polling continues until the main UI
    /// exists. It then looks up the child at _path and places a collider at that child's position.
    /// </summary>
    IEnumerator FindTransform(UnityEngine.Object _transfrom,string _transformName,string _path)
    {
                Transform t_ = null;
                bool isNull = true;
                switch (_transformName)
                {
                    case "mainInfo":
							_transfrom=UISystemManager.uiManager.mainInfo;
                        if (_transfrom != null)
                        {
                            isNull = false;
                            t_ = UISystemManager.uiManager.mainInfo.transform.FindChild(_path);

                            FindMainUIActivi(t_.localPosition, new Vector3(160, 600, 1));
                        }
                        break;
                }
                if (t_ == null)
                {
                    yield return new WaitForSeconds(0.5f);
                    if (isNull)
                        StartCoroutine(FindTransform(_transfrom, _transformName, _path));
               }
           
    }

    /// <summary>
    /// Creates an empty child named "addColl" on layer 11 with a box collider whose center is moved
    /// 5 units toward negative z. The collider is 10 units larger than _collScal in x and y; for
    /// example, (160, 600, 1) gives a size of (170, 610, 1).
    /// </summary>
    void FindMainUIActivi(Vector3 _pos, Vector3 _collScal)
    {
        GameObject _activiColi = new GameObject();
        _activiColi.name = "addColl";
        _activiColi.layer = 11;
        _activiColi.transform.parent = transform;
        _activiColi.transform.localPosition = _pos;
        _activiColi.transform.localScale = Vector3.one;
        BoxCollider _box = _activiColi.AddComponent<BoxCollider>();
        _box.center = new Vector3(0, 0, -5);
        Vector3 _scal = _collScal;
        _scal.x += 10; _scal.y += 10;
        _box.size = _scal;

         
    }
}
