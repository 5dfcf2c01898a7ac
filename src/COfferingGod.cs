using System.Collections.Generic;

/// <summary>
/// 获取 供奉神明信息
/// </summary>
public  class COfferingGod
{
    /// <summary>
    /// Offering-god reward packages, one per entry of the reply's "list" array, kept in the order
    /// received.
    /// </summary>
    public List<SGodInfo> god;// 神奖励包
    public int offeringGodUsedCount; // 已供奉神明的次数（生活中）
    public int offeringGodUseMaxCount; // 供奉神明的次数（最大次数）
    public int offeringGodCooldownLeaveTime; // 供奉神明冷却时间
    /// <summary>
    /// 0 means no offering yet, 1 and 2 are the two offering tiers; the reply's value is stored as
    /// is.
    /// </summary>
    public int offeringGodLastUsedType; // 上一次使用类型：0：无，1：小神，2：大神

    public int callWarlordUsedCount; // 被战神召唤次数（生活中）
    public int callWarlordUseMaxCount; // 被战神召唤次数（最大次数）
    public bool callWarlordIsEffect; // 战神是否生效（生效状态则点击奖励时直接弹出战神奖励tips）
    public int callWarlordEffectLeaveTime; // 战神生效剩余时间（秒为单位）
    public string callWarlordTipsTitle; // 战神弹出框标题
    public string callWarlordTipsContent; // 战神弹出框内容
    public int callWarlordRewardAssets; // 战神奖励 资产
    public int callWarlordRewardReputation; // 战神奖励 声望
    /// <summary>
    /// Set to 0 when the server reply has no autoOfferType key, so older replies still parse.
    /// </summary>
    public int autoOfferType;
}
