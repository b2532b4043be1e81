/// <summary>
/// 学历临床数据：the title exam for one clinical title and education.
/// </summary>
public class XueLiLinChuangData
{
    public double peiYangAddShengJiGaiLv;
    public int zhiWuNianXian;
    public double shengJiGaiLv;

    public double GetShengJiGaiLv(YiSheng yiSheng)
    {
        double gaiLv = shengJiGaiLv + peiYangAddShengJiGaiLv * yiSheng.peiYangCiShu;
        if (gaiLv > 1)
        {
            gaiLv = 1;
        }
        return gaiLv;
    }
}
