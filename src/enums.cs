/// <summary>
/// Declares the game's enumerations, every one stored as a byte, so each holds at most 256 distinct
/// values. Fourteen of the twenty put a NULL member at zero, which is also what default gives for
/// those types. Many members carry a System.ComponentModel.Description label that only reflection
/// on the member's field can read, because ToString returns the member name.
/// </summary>
public enum enIAP : byte  
{
    /// <summary>
    /// NULL, RemoveAd and JiaSu have the explicit numbers 0, 1 and 2.
    /// </summary>
    NULL = 0,
    RemoveAd = 1, //去广告
    JiaSu = 2, //游戏加速
}; 

/// <summary>
/// Every member has an explicit number from 0 to 16, so reordering keeps each value. C# allows a
/// repeated number without any error, so a new member needs an unused one.
/// </summary>
public enum enChannelId : byte
{
    AppStore = 0,
    TapTap = 1,
    BaiDu = 2,
    S60 = 3,
    XiaoMi = 4,
    YingYongBao = 5,
    Googleplay = 6,
    Fir = 7,
    OPPO = 8,
    RuanZhu = 9,
    LianTong = 10,
    LianXiang = 11,
    HuaWei = 12,
    SouGou = 13,
    MeiZhu = 14,
    a4399 = 15,
    qqQun = 16
}

//游戏中地图上出现的事件类型，亦即地图单元类型。
public enum enShiJianType : byte
{
    /// <summary>
    /// Values are implicit, counting up from NULL at 0 to YiShengTuiXiu at 12, so inserting a
    /// member shifts every later number.
    /// </summary>
    NULL,
    YiLiaoShiGu,   //医疗事故
    WuDuanYiNao,   //无端医闹
    MianFeiZhiLiao,
    JiaoXueRenWu,
    KuoJianShiJiKeShi,
    KuoJianShengJiKeShi,
    KuoJianGuoJiaJiKeShi,
    KuoJianShiJieJiKeShi,
    ZiRanZaiHai,
    ZhuanJiaHuiZhen,
    LingDaoShiCha,
    YiShengTuiXiu
};

//岗位
public enum enKeShi : byte
{
    /// <summary>
    /// The Description text is separate from the member name, and KouQiangKe's explicit 7 extends
    /// the numbers that run from 0.
    /// </summary>
    [System.ComponentModel.Description("空闲")]
    NULL = 0, //空岗，病患等待有人接待
    [System.ComponentModel.Description("内科")]
    NeiKe = 1, //(内科  呼吸科 心血管内科  消化科 肾内科 血内科  神经内科 [内分泌] 内科疑难杂症 [皮肤科])
    [System.ComponentModel.Description("外科")]
    WaiKe = 2, //(外科 骨外科 血外科 肛肠科 骨科 神经外科 疑难杂症 [整形])
    [System.ComponentModel.Description("儿科")]
    ErKe = 3, //儿科）
    [System.ComponentModel.Description("眼科")]
    YanKe = 4, //（眼科 耳鼻喉 [口腔] 疑难杂症）
    [System.ComponentModel.Description("肿瘤科")]
    ZhongLiuKe = 5, //（肿瘤 疑难杂症）
    [System.ComponentModel.Description("妇产科")]
    FuChanKe = 6, //（妇产科 疑难杂症）
    [System.ComponentModel.Description("口腔科")]
    KouQiangKe = 7,
};

//教学职称
public enum enJiaoXueZhiCheng : byte
{
    /// <summary>
    /// Implicit values run from NULL at 0 to JiaoShou at 3 in declaration order.
    /// </summary>
    [System.ComponentModel.Description("无")]
    NULL,
    [System.ComponentModel.Description("讲师")]
    JiangShi,
    [System.ComponentModel.Description("副教授")]
    FuJiaoShou,
    [System.ComponentModel.Description("教授")]
    JiaoShou,
};

//学历
public enum enXueLi : byte
{
    /// <summary>
    /// Implicit values run from NULL at 0 to BoShiHou at 6.
    /// </summary>
    [System.ComponentModel.Description("无学历")]
    NULL, //无学历
    [System.ComponentModel.Description("中专")]
    ZhongZhuan, //中专
    [System.ComponentModel.Description("大专")]
    DaZhuan, //大专
    [System.ComponentModel.Description("本科")]
    BenKe, //本科
    [System.ComponentModel.Description("硕士")]
    ShuoShi, //硕士
    [System.ComponentModel.Description("博士")]
    BoShi, //博士
    [System.ComponentModel.Description("博士后")]
    BoShiHou //博士后
};

//临床地位
public enum enLinChuangZhiCheng : byte
{
    /// <summary>
    /// Implicit values run from NULL at 0 to ZhuRenYiShi at 4.
    /// </summary>
    [System.ComponentModel.Description("空")]
    NULL ,
    [System.ComponentModel.Description("住院医师")]
    ZhuYuanYiShi ,
    [System.ComponentModel.Description("主治医师")]
    ZhuZhiYiShi, 
    [System.ComponentModel.Description("副主任医师")]
    FuZhuRenYiShi ,
    [System.ComponentModel.Description("主任医师")]
    ZhuRenYiShi ,
};

//科室等级
public enum enKeShiDengJi : byte
{
    /// <summary>
    /// Implicit values run from NULL at 0 to ShiJieJi at 5.
    /// </summary>
    [System.ComponentModel.Description("空")]
    NULL,
    [System.ComponentModel.Description("县级")]
    XianJi,
    [System.ComponentModel.Description("市级")]
    ShiJi,
    [System.ComponentModel.Description("省级")]
    ShengJi,
    [System.ComponentModel.Description("国家级")]
    GuoJiaJi,
    [System.ComponentModel.Description("世界级")]
    ShiJieJi,
};

//招聘类型
public enum enZhaoPinType : byte
{
    /// <summary>
    /// Implicit values run from NULL at 0 to LieTouZhaoPin at 3.
    /// </summary>
    [System.ComponentModel.Description("空")]
    NULL,
    [System.ComponentModel.Description("社会招聘")]
    SheHuiZhaoPin,
    [System.ComponentModel.Description("名校招聘")]
    XiaoYuanZhaoPin,
    [System.ComponentModel.Description("猎头招聘")]
    LieTouZhaoPin,
};


/// <summary>
/// Explicit values run without gaps from 0 to 13, split into 0 to 2 before the existing comment and
/// 3 to 13 after it. Casting any member to int therefore gives a number below 14.
/// </summary>
public enum enTongGuanTongJiZiJinType : byte
{
    zhiYuShouYi=0,
    lianHeHuiZhenShouYi=1,
    kaiFaZheZiJin=2,
    //支出
    zhaoPinFeiYong=3,
    keYanFeiYong=4,
    kuoJianFeiYong=5,
    weiHuZongFeiYong=6,
    ceLueFeiYong=7,
    gongZiFeiYong=8,
    houQinFeiYong=9,
    peiYangFeiYong=10,
    jieGuFeiYong=11,
    shiGuPeiChangJin=12,
    yiLaoPeiChangJin=13,
}

public enum enYiYuanDengJi : byte
{
    /// <summary>
    /// Implicit values run from NULL at 0 to SanJiTeDeng at 10.
    /// </summary>
    [System.ComponentModel.Description("野鸡医院")]
    NULL,
    [System.ComponentModel.Description("一级丙等")]
    YiJiBingDeng,
    [System.ComponentModel.Description("一级乙等")]
    YiJiYiDeng,
    [System.ComponentModel.Description("一级甲等")]
    YiJiJiaDeng,
    [System.ComponentModel.Description("二级丙等")]
    ErJiBingDeng,
    [System.ComponentModel.Description("二级乙等")]
    ErJiYiDeng,
    [System.ComponentModel.Description("二级甲等")]
    ErJiJiaDeng,
    [System.ComponentModel.Description("三级丙等")]
    SanJiBingDeng,
    [System.ComponentModel.Description("三级乙等")]
    SanJiYiDeng,
    [System.ComponentModel.Description("三级甲等")]
    SanJiJiaDeng,
    [System.ComponentModel.Description("三级特等")]
    SanJiTeDeng
}

//医院状态
public enum enYiYuanZhuangTai : byte
{
    /// <summary>
    /// Implicit values run from NULL at 0 to AddGongZuoQiangDu at 2.
    /// </summary>
    NULL,
    ShengWangJiangDi,
    AddGongZuoQiangDu,
}


//自然灾害类型
public enum enZiRanZaiHaiType : byte
{
    /// <summary>
    /// Implicit values run from NULL at 0 to WenYi at 6.
    /// </summary>
    [System.ComponentModel.Description("空")]
    NULL,
    [System.ComponentModel.Description("车祸")]
    CheHuo,
    [System.ComponentModel.Description("火灾")]
    HuoZai,
    [System.ComponentModel.Description("泥石流")]
    NiShiLiu,
    [System.ComponentModel.Description("地震")]
    DiZhen,
    [System.ComponentModel.Description("洪灾")]
    HongZai,
    [System.ComponentModel.Description("瘟疫")]
    WenYi,
}

//自然灾害级别
public enum enZiRanZaiHaiJiBie : byte
{
    /// <summary>
    /// There is no NULL member, so Xiao is 0 and is the default value of an unset field of this
    /// type.
    /// </summary>
    [System.ComponentModel.Description("小型")]
    Xiao,
    [System.ComponentModel.Description("中型")]
    Zhong,
    [System.ComponentModel.Description("大型")]
    Da,
    [System.ComponentModel.Description("特大型")]
    TeDa,
}

public enum enDaiChuLiShiJian : byte
{
    /// <summary>
    /// Implicit values run from NULL at 0 to HouQinYuSuan at 4.
    /// </summary>
    NULL,
    ZhiFuGongZi,
    ZhiYuLvDiYiNao,
    PoChanSelect,
    HouQinYuSuan
}

public enum enShiJianTimeSpaceType : byte
{
    /// <summary>
    /// ZuiDuanShiJian is 0, so it is the default value for this type.
    /// </summary>
    ZuiDuanShiJian,
    JianGeShiJian
}

public enum enTongJiType : byte
{
    /// <summary>
    /// JieDaiBingRen is 0, so it is the default value for this type.
    /// </summary>
    JieDaiBingRen,
    BingRenZhiYu
};

public enum enSelectKeShiPanelType : byte
{ 
    [System.ComponentModel.Description("空")]
    NULL,
    /// <summary>
    /// This LieTouZhaoPin is 1, but enZhaoPinType.LieTouZhaoPin is 3, so casting between the two
    /// enums by number does not match them by name.
    /// </summary>
    [System.ComponentModel.Description("选择招聘科室")]
    LieTouZhaoPin,
    [System.ComponentModel.Description("选择承担教学活动的科室")]
    JiaoXue,
};

public enum enZhiDao : byte
{
    NULL,
    DianJiZhaoPinAnNiu,
    SheHuiZhaoPinJieShao,
    MingXiaoZhaoPinjieShao,
    LieTouZhaoPinJieShao,
    XuanZeSheHuiZhaoPin,
    ZhaoPinQueDing,
    XuanZeMianShi,
    PinYongMianShi,

    DaKaiMenZhen,
    ChaKanMenZhenYiSheng,
    CloseMenZhen,
    DaKaiMuBiao,
    CloseMuBiao,

    DaKaiKeShi, //显示科室
    ChaKanKeShi, //查看科室详情
    KeYan, //科研
    QueDingKeYan, //确定做科研
    DongJieShiJian, //停止医院推进
    CloseKeShiPanel,
    /// <summary>
    /// End is 20, one past CloseKeShiPanel, so any member inserted before it raises its value.
    /// </summary>
    End

}

public enum enAdType : byte
{
    /// <summary>
    /// Banner is 0, so it is the default value for this type.
    /// </summary>
    Banner,
    Interstitial,
    Rewarded,
}
