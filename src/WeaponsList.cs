/*
 * Swaps weapon sprites and wing clips into the sprite animations of a character, and can also hide
 * its weapon parts. Each public coroutine finds the child named Role, keeps its
 * MyBattlerCharantBeHaviour in mBeHaviour, and edits the clips in that behaviour's list of state
 * animations. The weapon methods first build a motion path with SetPath, load fresh copies of the
 * clips at that path into list, and swap those copies into the states before editing them. The
 * wing methods instead load a wing clip through UpdateSystem and point the wing components at it.
 * Weapon sprites come from a SpriteGroup loaded on first use, and ClearResource drops that group
 * and the clip copies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponsList : MonoBehaviour {
    private const string Tweapon0 = "WUQI1";
    private const string Tweapon1 = "WUQI2";
    private const string Tweapon2 = "WUQI3";
    /// <summary>
    /// Source of the weapon sprite frames. When it is null, GetWeaponsSprite loads it from the
    /// UI/WeaponSet prefab, and ClearResource sets it back to null.
    /// </summary>
    public EasyMotion2D.SpriteGroup Group;

    public WeaponSet weaponSet;
    /// <summary>
    /// Name of the sub-component that draws the weapon; every weapon method edits only
    /// sub-components with exactly this name.
    /// </summary>
    [SerializeField]
    private string weapons;
    private int type;
    /// <summary>
    /// Behaviour of the Role being edited. Each public coroutine sets it before RemoveSpriteClip
    /// reads it, and sets it back to null at the end of its full run.
    /// </summary>
    private MyBattlerCharantBeHaviour mBeHaviour;
    /// <summary>
    /// Slot 0 holds the ModA name of the chosen weapon, which is used as the text to search sprite
    /// frame names for.
    /// </summary>
    private string[] weap=new string[2];
    private Dictionary<string,string> weaponAm=new Dictionary<string,string>();
    /// <summary>
    /// Copies of the clips loaded by the last call to GetSpriteAnimationClipGroup or
    /// GetSpriteAnimationClipIdle; each of those clears the list first.
    /// </summary>
    private  List<EasyMotion2D.SpriteAnimationClip> list=new List<EasyMotion2D.SpriteAnimationClip>();
    private string SetPath(string _path)
    {
        // A path with no slash gives an empty string rather than a folder.
        if (_path.IndexOf("/") == -1)
        {
            return string.Empty;
        }
        // Keeps the text from the first slash on. For example, "Roles/Hero01" becomes "/Hero01",
        // then "HERO MOT/Hero01", then "HERO MOT/Hero01/MOTION".
        _path =_path.Remove(0,_path.IndexOf("/"));
        _path = _path.Insert(0, "HERO MOT");
        _path = _path.Insert(_path.Length,"/MOTION");
        return _path;
    }
    /// <summary>
    /// get weapons Sprite
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    private EasyMotion2D.Sprite GetWeaponsSprite(string _name)
    {
        // The group is loaded lazily, so after ClearResource the prefab is loaded again on the
        // next lookup.
        if (Group == null)
        {
            GameObject obj = Resources.Load("UI/WeaponSet") as GameObject;
            weaponSet = obj.GetComponent<WeaponSet>();
            Group = weaponSet.weaponGroup;
        }
        for (int i = 0; i < Group.frames.Length; i++)
        {
            // Matches by substring and returns the first frame found. A name that is part of
            // several frame names therefore picks whichever of those comes first in frames, and
            // the result is null when no frame matches.
            if (Group.frames[i].name.Contains(_name))
            {
               
                return Group.frames[i];
            }
        }
        return null;
    }
    private  void GetSpriteAnimationClipGroup(string _path)
    {
        list.Clear();
        // Every asset under the path must be a SpriteAnimationClip; for any other type the as cast
        // gives null and setting its name throws.
        Object[] objs=Resources.LoadAll(_path);
        int length=objs.Length;
        for (int i = 0; i < length; i++)
        {
            EasyMotion2D.SpriteAnimationClip clip = Instantiate(objs[i])as EasyMotion2D.SpriteAnimationClip;
            // Unity's Instantiate appends "(Clone)" to the name. Restoring the asset name lets
            // RemoveSpriteClip match each copy to a state by clip name.
            clip.name = objs[i].name;
            list.Add(clip);
        }
    }
    private  void RemoveSpriteClip(Transform _role)
    {
        // Empties the role's SpriteAnimation component; the copies below are put into the states,
        // not added to this component.
        _role.GetComponent<EasyMotion2D.SpriteAnimation>().Clear();
        int count = mBeHaviour.charactDate.appearance.stateAnimtions.Length;
        // For each loaded copy, the first state whose clip has the same name takes the copy.
        // States with no matching copy keep their clip, so later edits on the matched states
        // change the copies rather than the clips those states held before.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < count; j++)
            {
                if (mBeHaviour.charactDate.appearance.stateAnimtions[j].clip.name == list[i].name)
                {
                    mBeHaviour.charactDate.appearance.stateAnimtions[j].clip = list[i];
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 隐藏武器
    /// </summary>
    /// <param name="_role"></param>
    /// <param name="_path"></param>
    public IEnumerator  SetRoleWeapons2(Transform _role,string _path)
    {
        // Role is looked up as a child of _role; when it is missing, the coroutine logs an error
        // and ends without touching any clip.
        Transform Role = _role.FindChild("Role");
        if (Role == null)
        {
            Debug.LogError("find role is null");
            yield break;
        }
        mBeHaviour = Role.GetComponent<MyBattlerCharantBeHaviour>();
        // Building the path, loading the clips and swapping them in must run in this order,
        // because RemoveSpriteClip reads list and mBeHaviour, both filled just before it.
        _path = SetPath(_path);
        GetSpriteAnimationClipGroup(_path);
        RemoveSpriteClip(Role);
        int count = mBeHaviour.charactDate.appearance.stateAnimtions.Length;
        // Hides the weapon sub-component in every state. This method has no yield return, so all
        // of it runs in the coroutine's first step.
        for (int i = 0; i < count; i++)
        {
            EasyMotion2D.SpriteAnimationClip clip = mBeHaviour.charactDate.appearance.stateAnimtions[i].clip;
            for (int j = 0; j < clip.subComponents.Length; j++)
            {
                if (clip.subComponents[j].name == weapons)
                {
                    clip.subComponents[j].visible = false;
                }
            }
        }
        mBeHaviour = null;
   }
    /// <summary>
    /// 设置翅膀
    /// </summary>
    /// <param name="_role"></param>
    /// <param name="_path"></param>
    /// <param name="other"></param>
    /// <param name="wing_name"></param>
    /// <returns></returns>
    public IEnumerator SetShowRoleWing(Transform _role, bool other, string wing_name, string _path)
   {
       Transform Role = _role.FindChild("Role");
       if (Role == null)
       {
           Debug.LogError("find role is null");
           yield break;
       }
       mBeHaviour = Role.GetComponent<MyBattlerCharantBeHaviour>();
       int count = mBeHaviour.charactDate.appearance.stateAnimtions.Length;
       GameCharactAminInfo aim = new GameCharactAminInfo();
       // Picks the Idle state. The loop does not break, so if several states are named Idle, the
       // last one is used.
       GameCharactAminInfo[] roles = mBeHaviour.charactDate.appearance.stateAnimtions;
       for (int i = 0; i < roles.Length; i++)
       {
           if (roles[i].stateName == "Idle")
           {
               aim = roles[i];
           }
       }
       string loadPath;
       // For the character's own wing, GameDate.wingType minus 1 is cast to Wings_Type, and that
       // member's name forms the path. For example, wingType 3 selects the member with value 2, or
       // the number itself if no member has that value. Another character's wing uses wing_name as
       // the path directly.
       if (!other)
       {
           loadPath = (GameDate.wingType - 1).ToString();
           loadPath = "ChiBang/" + (Wings_Type)int.Parse(loadPath);
           // Waits for UpdateSystem to finish the load before the result is read below.
           yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
       }
       else
       {
           loadPath = "ChiBang/" + wing_name;
           Debug.Log(loadPath);
           yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
       }
       EasyMotion2D.SpriteAnimationClip chib = UpdateSystem.GetLoadResult(loadPath) as EasyMotion2D.SpriteAnimationClip; ;
     
       // A failed load, or a result that is not a SpriteAnimationClip, ends the coroutine with
       // every clip unchanged.
       if (chib == null)
       {
           yield break;
       }
       EasyMotion2D.SpriteAnimationClip clip = aim.clip;
       // Only the Idle clip is changed here: every key frame of each wing component points at the
       // loaded clip. The layer is set inside the key-frame loop, so a wing component with no key
       // frames keeps its layer.
       for (int j = 0; j < clip.subComponents.Length; j++)
       {
           if (clip.subComponents[j].name == "wing")
           {
               for (int k = 0; k < clip.subComponents[j].keyFrames.Length; k++)
               {
                   clip.subComponents[j].keyFrames[k].refClip = chib;
                   clip.subComponents[j].layer = EasyMotion2D.SpriteAnimationComponentLayer.Weapon;
               }
           }
       }
       mBeHaviour = null;

   }
    /// <summary>
    /// 设置翅膀
    /// </summary>
    /// <param name="_role"></param>
    /// <param name="other"></param>
    /// <param name="wing_name"></param>
    /// <param name="_path"></param>
    public IEnumerator SetWing(Transform _role, bool other, string wing_name, string _path)
    {
        Transform Role = _role.FindChild("Role");
        if (Role == null)
        {
            Debug.LogError("find role is null");
            yield break;
        }
        mBeHaviour = Role.GetComponent<MyBattlerCharantBeHaviour>();
        int count = mBeHaviour.charactDate.appearance.stateAnimtions.Length;
        GameCharactAminInfo aim = new GameCharactAminInfo();
        GameCharactAminInfo[] roles = mBeHaviour.charactDate.appearance.stateAnimtions;
        for (int i = 0; i < roles.Length; i++)
        {
            if (roles[i].stateName == "Idle")
            {
                aim = roles[i];
            }
        }
        string loadPath;
        if (!other)
        {
            loadPath = (GameDate.wingType-1).ToString();
            loadPath = "ChiBang/" + (Wings_Type)int.Parse(loadPath);
            yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
        }
        else 
        {
            loadPath = "ChiBang/" + wing_name;
            yield return StartCoroutine(UpdateSystem.Load(loadPath,false));
        }
        EasyMotion2D.SpriteAnimationClip chib = UpdateSystem.GetLoadResult(loadPath) as EasyMotion2D.SpriteAnimationClip;
        
    
        if(chib==null)
        {
            yield break;
        }
        // Applies the same wing change to the clip of every state, not only Idle.
        for (int i = 0; i < count; i++)
        {
            EasyMotion2D.SpriteAnimationClip clip = roles[i].clip;
            for (int j = 0; j < clip.subComponents.Length; j++)
            {
                if (clip.subComponents[j].name == "wing")
                {
                    for (int k = 0; k < clip.subComponents[j].keyFrames.Length; k++)
                    {
                        clip.subComponents[j].keyFrames[k].refClip = chib;
                        clip.subComponents[j].layer = EasyMotion2D.SpriteAnimationComponentLayer.Weapon;
                    }
                }
            }
        }
        mBeHaviour = null;
    }
    /// <summary>
    /// 展厅界面的武器
    /// </summary>
    /// <param name="_role"></param>
    /// <param name="_weaponIndex"></param>
    /// <param name="_path"></param>
    /// <returns></returns>
    public IEnumerator SetShowRoleWeapons(Transform _role, string _weaponIndex, string _path)
    {
        Transform Role = _role.FindChild("Role");
        if (Role == null)
        {
            Debug.LogError("find role is null");
            yield break;
        }
        mBeHaviour = Role.GetComponent<MyBattlerCharantBeHaviour>();
        // The clips are reloaded and swapped in before the index is checked, so an empty or
        // unknown index still resets the states to fresh copies but puts no weapon on them.
        _path = SetPath(_path);
        GetSpriteAnimationClipGroup(_path);
        RemoveSpriteClip(Role);
        int count = mBeHaviour.charactDate.appearance.stateAnimtions.Length;
        if (_weaponIndex == string.Empty || _weaponIndex == null)
        {
            yield break;
        }
        // An index missing from the weapon table is logged, and the coroutine ends.
        if (!_System.dateBase.weaponinfo.ContainsKey(_weaponIndex))
        {
            Debug.LogError("武器出错，检查配置表" + _weaponIndex);
            yield break;
        }
        WeaponsInfo weapon = _System.dateBase.weaponinfo[_weaponIndex];
        type = weapon.type;
        weap[0] = weapon.ModA;

        GameCharactAminInfo aim = new GameCharactAminInfo();
        GameCharactAminInfo[] roles = mBeHaviour.charactDate.appearance.stateAnimtions;
        for (int i = 0; i < roles.Length; i++)
        {
            if (roles[i].stateName == "Idle")
            {
                aim = roles[i];
            }
        }
        EasyMotion2D.SpriteAnimationClip clip = aim.clip;
        // The sprite is looked up once. If no frame name contains ModA, it is null, and the weapon
        // key frames below end up with no sprite.
        EasyMotion2D.Sprite mSprite = GetWeaponsSprite(weap[0]);
        for (int j = 0; j < clip.subComponents.Length; j++)
        {
            if (clip.subComponents[j].name == weapons)
            {
                for (int k = 0; k < clip.subComponents[j].keyFrames.Length; k++)
                {
                    // Only key frames that already have a sprite are changed, so frames without
                    // one stay without one.
                    if (clip.subComponents[j].keyFrames[k].sprite!=null)
                    {
                        clip.subComponents[j].keyFrames[k].sprite = mSprite; 
                    }
                }
            }
        }
        mBeHaviour = null;
    }
    /// <summary>
    /// 安装武器
    /// </summary>
    /// <param name="_role"></param>
    /// <param name="_weaponIndex">武器的索引编号</param>
    public IEnumerator SetRoleWeapons(Transform _role,string _weaponIndex,string _path)
    {
        Transform Role = _role.FindChild("Role");
        if (Role == null)
        {
            Debug.LogError("find role is null");
            yield break;
        }
        mBeHaviour = Role.GetComponent<MyBattlerCharantBeHaviour>();
        _path = SetPath(_path);
        GetSpriteAnimationClipGroup(_path);
        RemoveSpriteClip(Role);
        int count = mBeHaviour.charactDate.appearance.stateAnimtions.Length;
        if (_weaponIndex == string.Empty || _weaponIndex == null)
        {
            yield break;
        }
        if (!_System.dateBase.weaponinfo.ContainsKey(_weaponIndex))
        {
            Debug.LogError("武器出错，检查配置表"+_weaponIndex);
            yield break;
        }
        WeaponsInfo weapon = _System.dateBase.weaponinfo[_weaponIndex];
        type = weapon.type;
        weap[0]=weapon.ModA;
        int j=type;

        // Makes the same change as SetShowRoleWeapons but across the clip of every state, looking
        // the sprite up again for each key frame.
        for (int i = 0; i < count; i++)
        {
            EasyMotion2D.SpriteAnimationClip clip = mBeHaviour.charactDate.appearance.stateAnimtions[i].clip;
            for (int m = 0; m < clip.subComponents.Length; m++)
            {
                if (clip.subComponents[m].name == weapons)
                {
                    for (int k = 0; k < clip.subComponents[m].keyFrames.Length; k++)
                    {
                        if (clip.subComponents[m].keyFrames[k].sprite != null)
                        {
                            clip.subComponents[m].keyFrames[k].sprite=GetWeaponsSprite(weap[0]);
                        }
                    }
                }
            }
        }
        mBeHaviour = null;
    }
    /// <summary>
    /// 加载角色Idle动画
    /// </summary>
    /// <param name="_path"></param>
    private void GetSpriteAnimationClipIdle(string _path)
    {
        // Loads a single clip instead of a folder; when the asset is missing, list stays empty
        // after the error is logged.
        list.Clear();
        Object obj=Resources.Load(_path);
        if (obj == null)
        {
            Debug.LogError("Role Idle is null"+"====path"+_path);return;
        }
        EasyMotion2D.SpriteAnimationClip clip=Instantiate(obj)as EasyMotion2D.SpriteAnimationClip;
        clip.name = obj.name;
        list.Add(clip);
    }
    private void ReMoveRoleShowClip(Transform _role)
    {
        EasyMotion2D.SpriteAnimation SP = _role.GetComponent<EasyMotion2D.SpriteAnimation>();
        // Rebuilds the component from list: each clip is added, set to loop and played under its
        // name, which is why the loaders restore the original clip names.
        SP.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            SP.AddClip(list[i]);
            SP[list[i].name].wrapMode = WrapMode.Loop;
            SP.Play(list[i].name);
        }
    }
    public void SetRoleShowWeapons(Transform _role,string _weaponIndex,string _path)
    {
    }
    /// <summary>
    /// 清除资源
    /// </summary>
    public void ClearResource()
    {
        // Dropping Group and weaponSet makes the next GetWeaponsSprite call load the prefab again.
        Group = null;
        list.Clear();
        if (weaponSet != null)
        {
            weaponSet = null;
        }
        mBeHaviour = null;
        // Clearing the references above first lets UnloadUnusedAssets free the clip copies and the
        // sprite group when nothing else still holds them.
        Resources.UnloadUnusedAssets();
    }
}
