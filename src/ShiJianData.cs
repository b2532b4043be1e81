/// <summary>
/// 随机事件数据：the ranks it happens at, its spacing, and how long the state it leaves lasts.
/// </summary>
public class ShiJianData
{
    public enYiYuanDengJi startYiYuanDengJi;
    public enYiYuanDengJi endYiYuanDengJi;
    public int timeSpace;
    public enShiJianTimeSpaceType timeSpaceType;
    public int zhuangTaiChiXuShiJian;

    public ShiJianData(enYiYuanDengJi startYiYuanDengJi, enYiYuanDengJi endYiYuanDengJi, int timeSpace, enShiJianTimeSpaceType timeSpaceType, int zhuangTaiChiXuShiJian = 0)
    {
        this.startYiYuanDengJi = startYiYuanDengJi;
        this.endYiYuanDengJi = endYiYuanDengJi;
        this.timeSpace = timeSpace;
        this.timeSpaceType = timeSpaceType;
        this.zhuangTaiChiXuShiJian = zhuangTaiChiXuShiJian;
    }
}
