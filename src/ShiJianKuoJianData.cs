/// <summary>
/// 捐赠扩建事件数据：the charity points it needs and the department level it builds to.
/// </summary>
public class ShiJianKuoJianData
{
    public int shanLiangDanShu;
    public enKeShiDengJi keShiDengJi;

    public ShiJianKuoJianData(int shanLiangDanShu, enKeShiDengJi keShiDengJi)
    {
        this.shanLiangDanShu = shanLiangDanShu;
        this.keShiDengJi = keShiDengJi;
    }
}
