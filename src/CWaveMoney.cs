using System.Collections.Generic;
/// <summary>
/// 摇钱树
/// </summary>
public  class CWaveMoney
{
    /// <summary>
    /// Built fresh from each money-tree reply, so it holds only the entries of the latest reply.
    /// </summary>
    public List<WaveMoneyHeroInfo> info;// 被服务器筛选过的列表
    public int joinMoneyTreeCount; // 已参与（玩家）该摇钱树次数  玩家生活中
    public int joinMoneyTreeMaxCount; // 能参与（玩家）该摇钱树次数 初始次数
    public int cooldownLeaveTime;// 冷却时间 点击之后更新这个时间
}
