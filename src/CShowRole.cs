/*
 * Displays a character model under this object: the public show methods build a load path, clear
 * or keep the current models, and start CreateRoleMod. CreateRoleMod loads the asset through
 * UpdateSystem, instantiates it as a child, hides its bar sprites and hands the clone to
 * WeaponsList for weapons and wings. The global loading flag is on for the whole load. Shown
 * models are removed either all at once, together with WeaponsList resources, or one by one by
 * model name.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

public class CShowRole : MonoBehaviour
{
    private RoleInfo roleInfo;                                                       //角色信息
	/// <summary>
	/// Last clone made by CreateRoleMod; both destroy methods set it back to null.
	/// </summary>
	private	 GameObject loadObj = null;                                              //创建对象
	
	/// <summary>
	/// Path prefix; the city folder and model name are appended with no separator, so it must carry
	/// its own trailing separator.
	/// </summary>
	[SerializeField]
	private string path;																//加载路径
	
	/// <summary>
	/// 展示角色
	/// <param name="RoleId">角色Id</param>
	/// </summary>
	public void SetRoleShow(int RoleId,string _weaponIndex, Vector3 RolePos, Vector3 RoleScale )
	{
        // Clears every existing child first, so only the newly loaded model stays shown.
        DestroyShoeRoleMod();

        _System.Instance.BattlerCamera.depth = 2;                                                                             //调整摄像机的深度
        roleInfo = _System.dateBase.roleInfo[RoleId];                                                                         //获得角色信息
        string _city = _System.pubElemt.GetCity(roleInfo.city);                                                               //获取角色的城市
        StartCoroutine(CreateRoleMod(path + _city + roleInfo.MoName, _weaponIndex, RolePos, RoleScale));
	}
    /// <summary>
    /// 展示角色
    /// </summary>
    /// <param name="RoleId">角色Id</param>
    public void SetRoleShow(int RoleId, string _weaponIndex, Vector3 RolePos, Vector3 RoleScale,bool des )
    {
        // With des false, earlier models stay as children and the new one is added beside them.
        if (des == true)
        {
            DestroyShoeRoleMod();
        }        

        _System.Instance.BattlerCamera.depth = 2;                                                                 //调整摄像机的深度
        roleInfo = _System.dateBase.roleInfo[RoleId];                                                             //获得角色信息
        string _city = _System.pubElemt.GetCity(roleInfo.city);                                                   //获取角色的城市
        StartCoroutine(CreateRoleMod(path + _city + roleInfo.MoName, _weaponIndex, RolePos, RoleScale));
    }
    /// <summary>
    /// 展示角色
    /// </summary>
    public void SetHeroShow(int _sex, int _type, string _armorIndex,string _weaponIndex, Vector3 RolePos, Vector3 RoleScale,string wingname="",bool otherhero=false)
    {
        _System.Instance.BattlerCamera.depth = 2;                                                                 //调整摄像机的深度

        string[] nemka = _System.pubElemt.GetMonbers();                                                           //部件集合
        string nemkano = nemka[0];                                                                                //部件名字
        string[] SingleNas = _System.pubElemt.GetRolePathCity();                                                  //城市名字
        string[] nas = _System.pubElemt.GetRoleType();                                                            //得到名字集合	

        // Armor names not listed keep part name nemka[0]; for example "pijia" picks nemka[1].
        switch (_armorIndex)
        {
            case "pijia":
                nemkano = nemka[1];
                break;
            case "yulinjia":
                nemkano = nemka[2];
                break;
            case "panlongkai":
                nemkano = nemka[3];
                break;
            case "longgubaojia":
                nemkano = nemka[4];
                break;
        }
        // Sex 1 or any unlisted value uses SingleNas[0], and only sex 2 uses SingleNas[1].
        string _city = SingleNas[0];
        if (_sex == 1)
        {
            _city = SingleNas[0];
        }
        else if (_sex == 2)
        {
            _city = SingleNas[1];
        }

        // Only type 1 switches to nas[1]; for example sex 2, type 1, "pijia" loads path +
        // SingleNas[1] + nas[1] + nemka[1].
        string SingleName = nas[0] + nemkano;
        if (_type == 1)
        {
            SingleName = nas[1] + nemkano;
        }
        else if (_type == 2)
        {
            SingleName = nas[0] + nemkano;
        }
        string _path = path + _city + SingleName;
        // The old model is destroyed only after the new path is built, right before loading
        // starts.
        DestroyShoeRoleMod();
        StartCoroutine(CreateRoleMod(_path, _weaponIndex, RolePos, RoleScale, true, wingname, otherhero));
    }  
    /// <summary>                         
    /// 隐藏信息
    /// </summary>
    private void SethiddenRoleInfo(Transform _role)
    {
        // The instance must have children named Role, Blood and Kuang_d; if one is missing,
        // FindChild returns null and the component access that follows throws.
        Transform role = _role.FindChild("Role");           //角色Role
        Transform bodhr = _role.FindChild("Blood");         //禁用血条Blood
        Transform kuangd = _role.FindChild("Kuang_d");      //禁用血条Kuang_d

        bodhr.GetComponent<EasyMotion2D.SpriteRenderer>().enabled = false;
        kuangd.GetComponent<EasyMotion2D.SpriteRenderer>().enabled = false;
        role.GetComponent<EasyMotion2D.SpriteRenderer>().depth = 10;
    }
	
	/// <summary>
	/// 创建角色Mod
	/// </summary>
	IEnumerator CreateRoleMod(string _path, string _weaponIndex, Vector3 RolePos, Vector3 RoleScale,bool hero=false,string wingname="",bool otherhero=false)
	{
        // The flag is switched off on the failed-load branch and at the end, so each exit clears
        // it.
        _System.netWorld.SetLoading(true);
		yield return StartCoroutine(UpdateSystem.Load(_path, true));                                    //加载
		
		GameObject InstanObj = (GameObject)UpdateSystem.GetLoadResult(_path) as GameObject;				//从文件中取
		// Leaving here turns the loading state off before returning after a failed load.
		if (InstanObj == null) {
			Debug.LogError(_path + "===mod is null");
			_System.netWorld.SetLoading(false);
			yield break;
		}
		// The shader is set on the loaded asset's first child before cloning, so the instance made
		// next inherits it.
		if(InstanObj.transform.GetChildCount() > 0)
		{
			Transform tran = InstanObj.transform.GetChild(0);
			EasyMotion2D.SpriteRenderer render = tran.GetComponent<EasyMotion2D.SpriteRenderer>();
			
            render.renderMode.shader = Shader.Find("Easy2D/SoftAdditive");
		}
		
		loadObj = (GameObject)Instantiate(InstanObj);
        // The clone is already made, so the loaded asset is released right after instantiation.
        UpdateSystem.Unload(_path, false);
        // Scale and position are set after parenting, so both are relative to this object.
        loadObj.transform.parent = transform;                                                           //加载对象的父类为自身
        loadObj.transform.localScale = RoleScale;                                                       //加载对象的父类为自身 大小
        loadObj.transform.localPosition = RolePos;                                                      //加载对象的父类为自身 位置
        loadObj.name = loadObj.name;
        SethiddenRoleInfo(loadObj.transform);                                                           //禁用组件
               
        // The weapons coroutine is started but not awaited, so it may still be running when
        // loading is marked done below.
        StartCoroutine (_System.battle.battle.transform.GetComponent<WeaponsList>().SetShowRoleWeapons(loadObj.transform,_weaponIndex,_path));

        if (hero)
        {
            if(wingname==string.Empty )
            {
                // With no wing name, a wing is added only if a wing type is set and the model is
                // not another player's hero.
                if (GameDate.wingType != -1 && !otherhero)
                {
                    StartCoroutine(_System.battle.battle.transform.GetComponent<WeaponsList>().SetShowRoleWing(loadObj.transform, false, string.Empty, _path));
                }     
            }
            else
            {
                StartCoroutine(_System.battle.battle.transform.GetComponent<WeaponsList>().SetShowRoleWing(loadObj.transform, true,wingname, _path));
            }
        }
        // Runs right after starting the weapon and wing coroutines, not after they finish.
        _System.netWorld.SetLoading(false);
	}

    /// <summary>
    /// 销毁角色模板
    /// </summary>
	public void DestroyShoeRoleMod()
	{
         //遍历组件
         for (int i = 0; i < transform.GetChildCount(); i++)
         {
             // Unity's Destroy takes effect only at the end of the frame, so the child count does
             // not shrink during this loop.
             GameObject disObj = transform.GetChild(i).gameObject;
             Destroy(disObj);                        //销毁对象
         }
         loadObj = null;                                                    //设置加载中的对象为空
         // Unlike the numbered overload, this also clears WeaponsList resources.
         _System.battle.battle.transform.GetComponent<WeaponsList>().ClearResource();
    }
    /// <summary>
    /// 销毁角色模板
    /// </summary>
    public void DestroyShoeRoleMod(int num)
    {
        // Also overwrites roleInfo with this role's data as a side effect.
        roleInfo = _System.dateBase.roleInfo[num];
        string _name = roleInfo.MoName;
        loadObj = null;                                                    //设置加载中的对象为空

        // Unity names instances "Name(Clone)", so both the plain and the cloned name are tried;
        // only the first match is destroyed.
        if (transform.FindChild(_name) != null)
        {
            GameObject disObj = transform.FindChild(_name).gameObject;
            UISystemManager.uiManager.DestroyResources(disObj);               //销毁对象
            UISystemManager.uiManager.ReleaseAsset();
        }
        else if (transform.FindChild(_name+"(Clone)") != null)
        {
            GameObject disObj = transform.FindChild(_name + "(Clone)").gameObject;
            UISystemManager.uiManager.DestroyResources(disObj);               //销毁对象
            UISystemManager.uiManager.ReleaseAsset();
        }
    }

}
