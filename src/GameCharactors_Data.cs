using UnityEngine;
using EasyMotion2D;

/// <summary>
/// 动画信息定义
/// </summary>
[System.Serializable]
public class GameCharactAminInfo
{
    /// <summary>
    /// 动画名称
    /// </summary>
    public string stateName;

    /// <summary>
    /// 动画数据
    /// </summary>
    public SpriteAnimationClip clip; 
}

/// <summary>
/// 动画零件定义
/// </summary>
[System.Serializable]
public class GameCharactAminPart
{
    /// <summary>
    /// 部件名称
    /// </summary>
    public string partName;
    
    /// <summary>
    /// 相对于角色GameCharact的相对路径
    /// </summary>
    public string componentFullPath;

    /// <summary>
    /// 替换的精灵
    /// </summary>
    public EasyMotion2D.Sprite sprite;
}

/// <summary>
/// 游戏角色外观定义
/// </summary>
[System.Serializable]
public class GameCharactAppear
{
    /// <summary>
    /// 动画行为定义
    /// </summary>
    public GameCharactAminInfo[] stateAnimtions;
}

/// <summary>
/// 游戏角色数据定义
/// </summary>
[System.Serializable]
public class GameCharactData
{
    /// <summary>
    /// 外观定义
    /// </summary>
    public GameCharactAppear appearance;
    
    /// <summary>
    /// 移动速度
    /// </summary>
    public float  moveSpeed   = 150f; 

    /// <summary>
    /// 攻击距离
    /// </summary>
    public float  attackRange = 150f;

    /// <summary>
    /// 角色数据应用
    /// </summary>
    /// <param name="animation">角色动画控制器</param>
    public void ApplyCharacterData(SpriteAnimation animation)
    {
        //应用动画
        foreach (GameCharactAminInfo stateAnim in appearance.stateAnimtions)
        {
            // Each clip is registered under its state name, so a state name in the behaviour table
            // only plays if a clip was added here under exactly the same string. This loop throws
            // if appearance or stateAnimtions is null, or if any entry is null.
            animation.AddClip(stateAnim.clip, stateAnim.stateName);
        }
    }
}
