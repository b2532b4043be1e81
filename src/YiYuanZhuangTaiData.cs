using System;
using System.Collections.Generic;

/// <summary>
/// 医院状态：a state left by an event, from its start date, with its parameters as text.
/// </summary>
public class YiYuanZhuangTaiData
{
    public enYiYuanZhuangTai yiYuanZhuangTai;
    public enShiJianType shiJianType;
    public DateTime zhuangTaiStartDateTime;
    public List<string> canShuList;

    public YiYuanZhuangTaiData(enYiYuanZhuangTai yiYuanZhuangTai, enShiJianType shiJianType, DateTime zhuangTaiStartDateTime, List<string> canShuList)
    {
        this.yiYuanZhuangTai = yiYuanZhuangTai;
        this.shiJianType = shiJianType;
        this.zhuangTaiStartDateTime = zhuangTaiStartDateTime;
        this.canShuList = canShuList;
    }
}
