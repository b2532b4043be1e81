using Xunit;

public class SmokeTests
{
    [Fact]
    public void NewHospitalShowsOnMainPanel()
    {
        using (TestGame t = new TestGame())
        {
            t.NewHospital();
            Assert.Equal("500,000元", t.Text("MainPanel/yiYuanZiJingText"));
        }
    }

    [Fact]
    public void SaveStartsPastTheGuide()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() => { GameDatas.yiYuan.yiYuanCunHuoDay = 39; });
            t.Wait(1.05f);
            Assert.StartsWith("第1年2月10日", t.Text("MainPanel/yiYuanShiJianText"));
        }
    }
}
