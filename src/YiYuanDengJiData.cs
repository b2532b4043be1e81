/// <summary>
/// 医院等级数据：what the review asks for to reach a rank.
/// </summary>
public class YiYuanDengJiData
{
    public enKeShiDengJi keShiDengJi;
    public int keYanDengJi;
    public int keShiDengJiShuLiang;
    public enLinChuangZhiCheng maxLingChuangZhiCheng;
    public enLinChuangZhiCheng keShiMaxLingChuangZhiCheng;

    public YiYuanDengJiData(enKeShiDengJi keShiDengJi, int keYanDengJi, int keShiDengJiShuLiang, enLinChuangZhiCheng maxLingChuangZhiCheng, enLinChuangZhiCheng keShiMaxLingChuangZhiCheng)
    {
        this.keShiDengJi = keShiDengJi;
        this.keYanDengJi = keYanDengJi;
        this.keShiDengJiShuLiang = keShiDengJiShuLiang;
        this.maxLingChuangZhiCheng = maxLingChuangZhiCheng;
        this.keShiMaxLingChuangZhiCheng = keShiMaxLingChuangZhiCheng;
    }
}
