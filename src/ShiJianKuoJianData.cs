/// <summary>
/// 捐赠扩建事件数据：the charity points it needs and the department level it builds to.
/// </summary>
public class ShiJianKuoJianData
{
    public int shanLiangDianShu;
    public enKeShiDengJi keShiDengJi;

    public ShiJianKuoJianData(int shanLiangDianShu, enKeShiDengJi keShiDengJi)
    {
        this.shanLiangDianShu = shanLiangDianShu;
        this.keShiDengJi = keShiDengJi;
    }
}
