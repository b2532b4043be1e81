/// <summary>
/// 医院等级数据：what the review asks for to reach a rank.
/// </summary>
public class YiYuanDengJiData
{
    public enKeShiDengJi keShiDengJi;
    /// <summary>
    /// Every department needs at least this keYanDengJi.
    /// </summary>
    public int keYanDengJi;
    /// <summary>
    /// keShiDengJi and keShiDengJiShuLiang work as a pair: at least that many departments at that
    /// level or above.
    /// </summary>
    public int keShiDengJiShuLiang;
    public enLinChuangZhiCheng maxLinChuangZhiCheng;
    /// <summary>
    /// NULL in either title drops that requirement; a NULL keShiMaxLinChuangZhiCheng also drops
    /// review item 3.
    /// </summary>
    public enLinChuangZhiCheng keShiMaxLinChuangZhiCheng;

    public YiYuanDengJiData(enKeShiDengJi keShiDengJi, int keYanDengJi, int keShiDengJiShuLiang, enLinChuangZhiCheng maxLinChuangZhiCheng, enLinChuangZhiCheng keShiMaxLinChuangZhiCheng)
    {
        this.keShiDengJi = keShiDengJi;
        this.keYanDengJi = keYanDengJi;
        this.keShiDengJiShuLiang = keShiDengJiShuLiang;
        this.maxLinChuangZhiCheng = maxLinChuangZhiCheng;
        this.keShiMaxLinChuangZhiCheng = keShiMaxLinChuangZhiCheng;
    }
}
