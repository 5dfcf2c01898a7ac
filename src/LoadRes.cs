/*
 * Loads and tears down the top-level screens under the UI root: login, role choice, the battle
 * manager, the scene and a loading overlay. Login, battle manager and loading prefabs come from
 * Resources through serialized path fields, role choice comes through UpdateSystem, and the scene
 * through BeginnersguideManager. Moving to the main game releases the login and role screens
 * before the battle manager is created and main data is requested from the server. Returning to
 * login first destroys almost everything under the UI root. The static isLoadingComplete is raised
 * once the login screen or the scene has been created.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;



public class LoadRes : MonoBehaviour
{
    //---------------指定路径--------------------------

    [SerializeField]
    private string LoginPath = null;
    [SerializeField]
    private string ChooseRolePath = null;
    [SerializeField]
    private string BattleManagerPath = null;
    [SerializeField]
    private string BigLoadingPath = null;
    [SerializeField]
    private string ScencePath = null;

    public static bool isLoadingComplete = false;
    private Transform m_tranLogin;
    private Transform m_tranChooseRole;


    /// <summary>
    /// Clears the UI root, keeping the persistent overlays, before placing the login prefab at the
    /// root's origin. A null LoginPath logs an error and returns before anything is destroyed.
    /// </summary>
    public void LoadLogin()
    {
        if (this.LoginPath == null)
        {
            Debug.LogError("Login is null");
            return;
        }
        DestryChooseRole();
        DestryMain();



        GameObject login = Resources.Load(LoginPath) as GameObject;
        GameObject _login = Instantiate(login) as GameObject;
        _login.name = login.name;
        _login.transform.parent = UISystemManager.uiManager.transform;
        _login.transform.localPosition = Vector3.zero;
        _login.transform.localScale = Vector3.one;
        m_tranLogin = _login.transform;
        isLoadingComplete = true;
    }


    public IEnumerator LoadChooseRole()
    {
        if (this.ChooseRolePath == null)
        {
            Debug.LogError("ChooseRole is null");
            yield break;
        }
        // Returns if a ChooseRole window already exists, so repeated calls do not stack screens.
        if (UISystemManager.uiManager.transform.FindChild("ChooseRole"))
        {
            yield break;
        }
        // Waits for UpdateSystem to finish loading before the result is read.
        yield return StartCoroutine(UpdateSystem.Load(ChooseRolePath, true));
        GameObject res = UpdateSystem.GetLoadResult(ChooseRolePath) as GameObject;
        GameObject _tran = Instantiate(res) as GameObject;

        _tran.transform.parent = UISystemManager.uiManager.transform;
        _tran.transform.localPosition = Vector3.zero;
        _tran.transform.localScale = Vector3.one;
        _tran.name = res.name;
        m_tranChooseRole = _tran.transform;
    }

    public bool LoadMain()
    {

        LoadBattleManager();
        return true;
    }



    /// <summary>
    /// The login and role screens are released before the prefab loads. If the path fails to load,
    /// those screens are already gone and no server request is sent.
    /// </summary>
    private void LoadBattleManager()
    {
        ClearLoginAndChooseRole();
        GameObject go = Resources.Load(BattleManagerPath) as GameObject;
        if (go == null)
        {
            Debug.LogError("path is error   :" + BattleManagerPath);
            return;
        }

        GameObject go_ = Instantiate(go) as GameObject;
        go_.name = go.name;
        // Main data is requested before login data. Both calls pass false as their second
        // argument.
        _System.netWorld.SendQuestionScenceInfo("User.mainData", false);

        _System.netWorld.SendQuestionScenceInfo("User.loginData", false);

    }
    public IEnumerator LoadScencManager()
    {

        yield return StartCoroutine(BeginnersguideManager.Load("Building/", "Scence"));

        GameObject o_ = BeginnersguideManager.loadList["Scence"];
        if (o_ != null)
        {
            GameObject oo_ = Instantiate(o_) as GameObject;
            oo_.name = o_.name;
        }

        // Raised even when the Scence object failed to load.
        isLoadingComplete = true;
        yield break;

    }




    /// <summary>
    ///Loading画面
    /// </summary>
    public void SetLoading()
    {
        Transform _main = UISystemManager.uiManager.transform;
        // Keeps a single BigLoading instance. It is placed at z -560 so it sits in front of the
        // other UI.
        if (_main.FindChild("BigLoading"))
            return;


        GameObject o_ = Resources.Load(BigLoadingPath) as GameObject;
        if (o_ == null) { Debug.LogError("path is null" + BigLoadingPath); return; }

        GameObject tt_ = Instantiate(o_) as GameObject;
        tt_.name = o_.name;

        tt_.transform.parent = _main;
        tt_.transform.localPosition = new Vector3(0, 0, -560);
        tt_.transform.localScale = Vector3.one;
        tt_.GetComponent<BigLoading>().InitInfo();
        o_ = null;
    }

    public void DestryLogin()
    {
        if (m_tranLogin != null)
        {
            UISystemManager.uiManager.DestroyResources(m_tranLogin.gameObject);
            UISystemManager.uiManager.ReleaseAsset();
        }
    }

    public void DestryChooseRole()
    {
    }

    private void ClearLoginAndChooseRole()
    {
        if (m_tranLogin != null)
        { Destroy(m_tranLogin.gameObject); m_tranLogin = null; }
        if (m_tranChooseRole != null)
        {
            Destroy(m_tranChooseRole.gameObject); m_tranChooseRole = null;
        }
        UISystemManager.uiManager.ReleaseAsset();
    }

    /// <summary>
    /// Every child except the four named overlays is collected first and destroyed afterward, and
    /// then unused assets are unloaded.
    /// </summary>
    public void DestryMain()
    {
        Transform tran_main = UISystemManager.uiManager.transform;
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < tran_main.GetChildCount(); i++)
        {
            Transform tran_ = tran_main.GetChild(i);
            if (tran_.name != "Announcement" &&
                tran_.name != "ClickEffect" && tran_.name != "UISwitchLoading" && tran_.name != "BigLoading")
            {
                list.Add(tran_.gameObject);

            }
        }

        foreach (GameObject o_ in list)
        {
            Destroy(o_);
        }

        list = null;

        Resources.UnloadUnusedAssets();
    }
}
