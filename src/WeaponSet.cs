using UnityEngine;

/// <summary>
/// 显示脚本，显示动画帧的引用资源图集
/// </summary>

public class WeaponSet : MonoBehaviour {
    /// <summary>
    /// The sprite group WeaponsList searches by frame name. It is loaded from the "UI/WeaponSet"
    /// resource.
    /// </summary>
    public EasyMotion2D.SpriteGroup weaponGroup;
}
