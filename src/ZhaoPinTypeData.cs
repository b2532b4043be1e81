/// <summary>
/// 招聘数据
/// </summary>
public class ZhaoPinTypeData
{
    /// <summary>
    /// Plain table data: each field keeps exactly what the constructor was given.
    /// </summary>
    public int chiXuShiJian;
    public long huaFei;
    public int mianShiRenShu;
    public float mianShiGaiLv;

    public ZhaoPinTypeData(enZhaoPinType zhaoPinType, int chiXuShiJian, long huaFei, int mianShiRenShu, float mianShiGaiLv)
    {
        this.chiXuShiJian = chiXuShiJian;
        this.huaFei = huaFei;
        this.mianShiRenShu = mianShiRenShu;
        this.mianShiGaiLv = mianShiGaiLv;
    }

    /// <summary>
    /// Returns huaFei as stored; the cost depends on no other state.
    /// </summary>
    public long GetHuaFei()
    {
        return huaFei;
    }
}
