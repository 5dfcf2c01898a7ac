/// <summary>
/// 声明VIP权限和体力
/// </summary>
public class VipPower
{
    /// <summary>
    /// Stamina count kept next to the VIP flags.
    /// </summary>
    public int PowerCount;

    /// <summary>
    /// 声明vip锁
    /// </summary>
    public bool _lock = true;
    
    //是否可以聊天
    public bool chat_vip;

    //自动打boss鼓舞
    public bool auto_boss;

    //vip登陆资源
    public bool vip_login;

    //鼓舞次数
    public bool vip_xb12;

    //高级鼓舞次数
    public bool vip_xb50;

    //可以一键洗方块
    public bool onekey_water;

    //可以一键挑战挑战PVP
    public bool vip_pvp;

    //可以一键打通推图
    public bool onekey_challage;

    //接受chengzhu免费礼物
    public bool vip_impress;

    //允许一次金币开两个孔
    public bool gold_makehole;

    //允许一键开两个孔
    public bool onkey_makehole;

    //一键商队
    public bool onekey_caravan;

    //地块聚宝盆
    public bool dk_up;

    //一键护城
    public bool onekey_hc;

    //自动接受结义请求
    public bool auto_js;

    //结义聚宝盆
    public bool js_up;

    //加vip登陆奖励
    public bool vip_xb;

    //自动打BOSS副本
    public bool vip_boss;

    //有颜色的名字
    public bool chat_color;

    //是否开启vip购买倾城之链功能
    public bool vip_qxzl;

    //拍卖行聚宝盆
    public bool jtz_vip;

    //一键副本
    public bool onekey_fm;
}

/// <summary>
/// 声明建筑解锁等级
/// </summary>
public class CopenBuilding
{
}
