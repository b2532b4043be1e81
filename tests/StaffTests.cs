/*
 * Drives the hospital game's recruiting, staff, department and random-event features end to end
 * through TestGame. Each test loads a save, may edit GameDatas.yiYuan inside the load callback,
 * then clicks handlers by name, advances time with Wait and checks dialog texts and the saved
 * fields. The static helpers act on the same loaded hospital. Before moves the day counter, Hire
 * and State add doctors and timed states, and ZhaoPin runs a drive through its dialogs. A test
 * that changes a static table restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Recruiting, staff, departments and random events, played from saves.
/// </summary>
public class StaffTests
{
    /// <summary>
    /// Ok and No are the handler names of a dialog's right and left buttons. YiNao picks one of
    /// them to pay or to refuse.
    /// </summary>
    const string Ok = "OnRightButtonClick";
    const string No = "OnLeftButtonClick";
    /// <summary>
    /// Each path names the first cloned item of a list. Count and the tests append "[n]" to reach a
    /// later clone, so KeShiItem + "[6]" is the seventh department.
    /// </summary>
    const string MianShi = "MianShiPanel/mingDanScrollView/gridLayoutGroup/preMianShiRenYuanItem(Clone)";
    const string RenYuan = "RenYuanPanel/scrollView/gridLayoutGroup/preRenYuanItem(Clone)";
    const string YeQian = "RenYuanPanel/keShiYeQianManager/preKeShiYeQianItem(Clone)";
    const string KeShiItem = "KeShiPanel/scrollView/gridLayoutGroup/preKeShiItem(Clone)";

    /// <summary>
    /// Y reads GameDatas.yiYuan on every access. After each LoadSave it therefore reaches the newly
    /// loaded hospital, not one kept from an earlier save.
    /// </summary>
    static YiYuan Y { get { return GameDatas.yiYuan; } }

    /// <summary>Puts the save on the day before the given date of the given year, so the next tick lands on it.</summary>
    static void Before(int year, int month, int day)
    {
        // Year 1 is the creation year. For Before(1, 1, 20), the span from 1 January is 19 days,
        // and 1 less gives 18, the counter for the eve of the 20th. Before(3, 1, 3) counts to 3
        // January two years on, and DateTime includes any leap day.
        Y.yiYuanCunHuoDay = (new DateTime(Y.createYiYuanDateTimeYear + year - 1, month, day) - new DateTime(Y.createYiYuanDateTimeYear, 1, 1)).Days - 1;
        // This runs right after the counter changes, before State or a peiYangStartTime assignment
        // reads Y.yiYuanDateTimeNow.
        Y.GetYiYuanDateTimeNow();
    }

    /// <summary>
    /// Hire adds doctor id as a social hire, or as a headhunted one when lieTou is set. It returns
    /// the stored entry so callers can edit it, and callers that edit it then call
    /// SavePlayerYiShengData.
    /// </summary>
    static YiSheng Hire(int id, bool lieTou = false)
    {
        GameDatas.AddPlayerYiSheng(id, lieTou ? enZhaoPinType.LieTouZhaoPin : enZhaoPinType.SheHuiZhaoPin);
        return Y.playerYiShengs[id];
    }

    /// <summary>Adds a state that began the given number of days before the next tick.</summary>
    static void State(enYiYuanZhuangTai zhuangTai, enShiJianType type, int daysAgo, params string[] canShu)
    {
        // The start is now + (1 - daysAgo). With daysAgo 60 the state began 59 days before the
        // current day, which is exactly 60 days before the next tick.
        Y.yiYuanZhuangTaiList.Add(new YiYuanZhuangTaiData(zhuangTai, type, Y.yiYuanDateTimeNow.AddDays(1 - daysAgo), new List<string>(canShu)));
        GameDatas.SaveYiYuanZhuangTaiData();
    }

    /// <summary>Starts a drive (type 1 social, 2 campus, 3 headhunting for department keShi) and lets a day pass.</summary>
    static void ZhaoPin(TestGame t, int type, int keShi = 1)
    {
        // The clicks open recruiting, pick the type and confirm its cost dialog. For headhunting a
        // department picker follows, and the second Ok closes the message shown after the pick.
        // For the other types the second Ok closes the message that follows the payment.
        t.Click("OnZhaoPinClick");
        t.Click("OnZhaoPinButtonClick" + type);
        t.Click(Ok);
        if (type == 3)
        {
            t.Click("OnKeShiButtonClick" + keShi);
        }
        t.Click(Ok);
        // The tests use a wait of 1.05 as one game day.
        t.Wait(1.05f);
    }

    /// <summary>
    /// Count probes path, path[1], path[2] and so on, and stops at the first that is not shown. It
    /// returns 0 when the first item is hidden and never counts past a gap.
    /// </summary>
    static int Count(TestGame t, string path)
    {
        int n = 0;
        while (t.Shown(path + (n == 0 ? "" : "[" + n + "]")))
        {
            n++;
        }
        return n;
    }

    /// <summary>
    /// The save starts with 500000. The campus drive costs 50000, leaving 450000, and the social
    /// drive takes another 10000, leaving 440000, so ending the first drive early refunds nothing.
    /// </summary>
    [Fact]
    public void SheHuiXiaoYuanZhaoPin()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave();
            t.Click("OnZhaoPinClick");
            t.Click("OnZhaoPinButtonClick2");
            Assert.Equal("组织一次名校招聘，持续时间90天，需要花费<color=#ca8f43>50,000元</color>人民币！", t.Dialog());
            t.Click(Ok);
            Assert.Equal("450,000元", t.Text("MainPanel/yiYuanZiJingText"));
            Assert.Equal("招聘中\r\n剩余90天", t.Text("MainPanel/zhaoPinTiShiGo/zhaoPinTiShiText"));
            t.Click(Ok);
            // ended early before anyone came
            t.Click("OnZhaoPinClick");
            t.Click("OnTiQianJieShuZhaoPinClick");
            Assert.Equal("确认提前结束本次招聘？", t.Dialog());
            t.Click(Ok);
            Assert.False(t.Shown("MainPanel/zhaoPinTiShiGo"));
            // DateTime.MinValue is what the tests read as no drive running.
            Assert.Equal(DateTime.MinValue, GameDatas.GetZhaoPinStartDateTime());

            t.Click("OnZhaoPinClick");
            t.Click("OnZhaoPinButtonClick1");
            Assert.Contains("社会招聘，持续时间60天，需要花费<color=#ca8f43>10,000元", t.Dialog());
            t.Click(Ok);
            Assert.Equal("440,000元", t.Text("MainPanel/yiYuanZiJingText"));
            Assert.Equal("招聘中\r\n剩余60天", t.Text("MainPanel/zhaoPinTiShiGo/zhaoPinTiShiText"));
            t.Click(Ok);
            t.Wait(1.05f);
            // with nobody employed the candidates come the next day, and the drive ends
            Assert.True(t.Shown("MianShiPanel"));
            Assert.Equal(4, Count(t, MianShi));
            // Once the candidates have arrived, the indicator stops counting down and shows the
            // drive as over.
            Assert.Equal("请面试\r\n招聘结束", t.Text("MainPanel/zhaoPinTiShiGo/zhaoPinTiShiText"));
        }
    }

    [Fact]
    public void LieTouZhaoPin()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave();
            t.Click("OnZhaoPinClick");
            t.Click("OnZhaoPinButtonClick3");
            Assert.Contains("每聘用一位员工，需要支付该员工月薪<color=#ca8f43>5倍</color>的猎头费用", t.Dialog());
            t.Click(Ok);
            Assert.True(t.Shown("SelectKeShiPanel"));
            // The picker labels each department with its head count, and department 2 has none in
            // this save.
            Assert.Equal("<color=#dcd7bb>外科:<color=#50ff3e>0</color>人</color>", t.Text("SelectKeShiPanel/OnKeShiButtonClick2/keShiButtonText"));
            t.Click("OnKeShiButtonClick1");
            Assert.Equal("成功发布猎头招聘信息，请注意面试人员信息！", t.Dialog());
            t.Click(Ok);
            Assert.Equal("招聘中\r\n剩余30天", t.Text("MainPanel/zhaoPinTiShiGo/zhaoPinTiShiText"));
            t.Wait(1.05f);
            Assert.Equal(1, Count(t, MianShi));
            YiSheng c = GameDatas.GetCurrentMianShiYiShengList()[0];
            Assert.Equal(enKeShi.NeiKe, c.ekeShi);
            // below ErJiBingDeng headhunting offers a ZhuZhiYiShi only: the details show that title's cure chances
            t.Click(MianShi);
            Assert.Equal("95%\r\n90%\r\n85%\r\n78%\r\n70%\r\n61%\r\n48%\r\n36%\r\n25%\r\n16%", t.Text("MianShiPanel/xiangQingBk/zhiYuLvText"));
            // The expected salary is 10000, plus the salary table entries for the candidate's
            // teaching title and education, times 1.5 for a headhunted doctor. If the two entries
            // summed to 2000, the pay would be 18000 and the fee 90000.
            long pay = (long)((10000 + GameDatas.yiShengJiaoXueZhiChengXinZis[c.jiaoXueZhiCheng] + GameDatas.yiShengXueLiXinZis[c.xueLi]) * 1.5);
            t.Click("OnPinYongClick");
            Assert.Equal("需要支付<color=#ca8f43>" + (5 * pay).NumberToString() + "元</color>人民币作为猎头费用，是否确认聘用？", t.Dialog());
            t.Click(Ok);
            // a day may have passed since: funds net of its income
            Assert.Equal((5 * pay).ToString(), GameDatas.tongGuanTongJi.zhaoPinFeiYong);
            Assert.Equal(500000 - 5 * pay, Y.yiYuanZiJin - long.Parse(GameDatas.tongGuanTongJi.zhiYuShouYi));
            // The stored doctor's salary matches the formula, so the fee really was five months'
            // pay.
            Assert.Equal(pay, Y.playerYiShengs[c.ysId].GetYiShengXinZi());
            Assert.False(t.Shown("MianShiPanel"));
        }
    }

    [Fact]
    public void MianShiPinYongXieJue()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave();
            ZhaoPin(t, 1);
            Assert.Equal(4, Count(t, MianShi));
            string name = t.Text(MianShi + "/renYuanNameText");
            t.Click(MianShi);
            Assert.True(t.Shown("MianShiPanel/xiangQingBk"));
            // Opening a candidate's details narrows the list to that one item.
            Assert.Equal(1, Count(t, MianShi));
            t.Click("OnPinYongClick");
            YiSheng hired = Assert.Single(Y.playerYiShengs).Value;
            Assert.Equal(name, hired.renYuanName + "-" + hired.renYuanAge + "岁");
            // Only the 10000 drive cost has left the funds, because a social hire pays no fee.
            Assert.Equal(490000, Y.yiYuanZiJin);
            Assert.Equal(3, Count(t, MianShi));
            t.Click(MianShi);
            t.Click("OnXieJueClick");
            Assert.Equal(2, Count(t, MianShi));
            Assert.Single(Y.playerYiShengs);
            // Rejecting everyone closes the panel and clears the candidates. Since this drive was
            // already over, the indicator also goes.
            t.Click("OnXieJueSuoYouButtonClick");
            Assert.False(t.Shown("MianShiPanel"));
            Assert.Empty(GameDatas.GetCurrentMianShiYiShengList());
            Assert.False(t.Shown("MainPanel/zhaoPinTiShiGo"));
        }
    }

    [Fact]
    public void ZhaoPinZiJinBuZu()
    {
        using (TestGame t = new TestGame())
        {
            // 5000 is below the 10000 that a social drive costs.
            t.LoadSave(() => { Y.yiYuanZiJin = 5000; });
            t.Click("OnZhaoPinClick");
            t.Click("OnZhaoPinButtonClick1");
            t.Click(Ok);
            Assert.Equal("资金不足，无法进行招聘！", t.Dialog());
            Assert.Equal(5000, Y.yiYuanZiJin);
            Assert.Equal(DateTime.MinValue, GameDatas.GetZhaoPinStartDateTime());
            t.Click(Ok);
            // headhunting itself is free; the fee on hiring is refused
            ZhaoPin(t, 3);
            t.Click(MianShi);
            t.Click("OnPinYongClick");
            t.Click(Ok);
            Assert.Equal("资金不足以支付猎头费用，无法进行聘用！", t.Dialog());
            Assert.Empty(Y.playerYiShengs);
            Assert.Equal(5000, Y.yiYuanZiJin);
        }
    }

    [Fact]
    public void RenYuanYeQianZuoZhen()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() =>
            {
                // Doctor 13 stays seated in NeiKe. Doctor 4 has isZuoZhen cleared, so it is listed
                // under the eighth tab, [7], which holds idle doctors.
                Hire(13);
                Hire(4).isZuoZhen = false;
                GameDatas.SavePlayerYiShengData();
            });
            t.Click("OnRenYuanClick");
            Assert.Equal("内科\r\n1人", t.Text(YeQian + "/keShiNameText"));
            Assert.Equal("空闲\r\n1人", t.Text(YeQian + "[7]/keShiNameText"));
            Assert.Equal(1, Count(t, RenYuan));
            Assert.Equal("敖逸琪-55岁", t.Text(RenYuan + "/renYuanNameText"));
            t.Click(YeQian + "[7]");
            Assert.Equal("臧慕诺-27岁", t.Text(RenYuan + "/renYuanNameText"));
            t.Click(RenYuan);
            Assert.Equal("90%\r\n85%\r\n78%\r\n68%\r\n55%\r\n42%\r\n31%\r\n20%\r\n12%\r\n6%", t.Text("RenYuanPanel/xiangQingBk/zhiYuLvText"));
            Assert.Equal("坐  诊", t.Text("RenYuanPanel/xiangQingBk/OnJieZhenButtonClick/jieZhenButtonText"));
            // Seating doctor 4 moves it from the idle tab to NeiKe, which empties the idle list
            // and raises NeiKe's count to 2.
            t.Click("OnJieZhenButtonClick");
            Assert.Equal("空闲\r\n0人", t.Text(YeQian + "[7]/keShiNameText"));
            Assert.Equal("内科\r\n2人", t.Text(YeQian + "/keShiNameText"));
            Assert.Equal(0, Count(t, RenYuan));
            t.Click(YeQian);
            // In the NeiKe list, [1] is the second item, the doctor just seated, whose button now
            // offers to unseat it.
            t.Click(RenYuan + "[1]");
            Assert.Equal("下  诊", t.Text("RenYuanPanel/xiangQingBk/OnJieZhenButtonClick/jieZhenButtonText"));
            // training waits for YiJiJiaDeng
            t.Click("OnPeiYangButtonClick");
            Assert.Equal("<color=#ca8f43>一级甲等</color>后才可对医生进行专项培养！", t.Dialog());
            // Going back to the title screen and reopening save slot 0 shows that the seat change
            // was stored.
            t.Start();
            t.Click("CunDangPanel/cunDangGridGo/0/OnCunDangClick");
            t.Click("OnJinRuCunDangClick");
            Assert.True(Y.playerYiShengs[4].isZuoZhen);
        }
    }

    [Fact]
    public void RenYuanJieGu()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() =>
            {
                // hired at 37, now 40: pay 12000 x (40 - 37 + 1)
                YiSheng ys = Hire(2);
                ys.chuShengShiJian = ys.chuShengShiJian.AddYears(-3);
                GameDatas.SavePlayerYiShengData();
            });
            t.Click("OnRenYuanClick");
            t.Click(RenYuan);
            t.Click("OnJieGuButtonClick");
            Assert.Equal("解雇该名医生需要支付<color=#ca8f43>48,000元</color>赔偿金（N+1制度），是否确认解雇？", t.Dialog());
            t.Click(Ok);
            // The funds are 500000 - 48000 = 452000.
            Assert.Equal(452000, Y.yiYuanZiJin);
            Assert.Empty(Y.playerYiShengs);
            Assert.Equal("内科\r\n0人", t.Text(YeQian + "/keShiNameText"));
            Assert.Equal(0, Count(t, RenYuan));
        }
    }

    [Fact]
    public void RenYuanPeiYang()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() =>
            {
                Y.yiYuanDengJi = enYiYuanDengJi.YiJiJiaDeng;
                Before(1, 1, 20);
                Hire(4);
                // in training for 29 days at the next tick's eve: it ends on that tick
                Hire(2).peiYangStartTime = Y.yiYuanDateTimeNow.AddDays(-29);
                GameDatas.SavePlayerYiShengData();
            });
            t.Click("OnRenYuanClick");
            t.Click(RenYuan + "[1]");
            t.Click("OnPeiYangButtonClick");
            Assert.StartsWith("花费<color=#ca8f43>4,800元</color>人民币对臧慕诺医生进行一次为期30天的专项培养，", t.Dialog());
            t.Click(Ok);
            // The funds are 500000 - 4800 = 495200, and a training flag appears in the list.
            Assert.Equal(495200, Y.yiYuanZiJin);
            Assert.True(t.Shown(RenYuan + "/peiYangFlgGo"));
            t.Click("RenYuanPanel/OnBackButtonClick");
            t.Wait(1.05f);
            Assert.Equal("医院完成了对殷文霞医生的培养，殷文霞医生感受到了医院对他的重视并表示自己一定要发奋图强！", t.Dialog());
            // Doctor 2 finishes with one training counted and its start reset. Doctor 4 has only
            // just begun, so none is counted for it.
            Assert.Equal(1, Y.playerYiShengs[2].peiYangCiShu);
            Assert.Equal(DateTime.MinValue, Y.playerYiShengs[2].peiYangStartTime);
            Assert.Equal(0, Y.playerYiShengs[4].peiYangCiShu);
        }
    }

    [Fact]
    public void KeShiLieBiaoKuoJian()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave();
            t.Click("OnKeShiClick");
            Assert.Equal(7, Count(t, KeShiItem));
            Assert.Equal("口腔科", t.Text(KeShiItem + "[6]/keShiNameText"));
            t.Click(KeShiItem);
            Assert.Equal("负责内科的诊断和治疗", t.Text("KeShiPanel/xiangQingBk/keShiText"));
            // Opening a department's details narrows the list to that department.
            Assert.Equal(1, Count(t, KeShiItem));
            // the admission strategy waits for YiJiYiDeng
            t.Click("OnJieZhenCeLueButtonClick");
            Assert.Equal("<color=#ca8f43>一级乙等</color>后才可研发科室策略！", t.Dialog());
            t.Click(Ok);
            t.Click("OnKuoJianClick");
            Assert.StartsWith("扩建到市级科室将花费<color=#ca8f43>500,000元</color>人民币", t.Dialog());
            t.Click(Ok);
            Assert.StartsWith("成功将内科提升为<color=#ca8f43>市级科室</color>", t.Dialog());
            // The funds are 500000 - 500000 = 0, so the next step at 4,000,000 must be refused and
            // the level stays ShiJi.
            Assert.Equal(0, Y.yiYuanZiJin);
            Assert.Equal(enKeShiDengJi.ShiJi, Y.playerkeShis[enKeShi.NeiKe].keShiDengJi);
            t.Click(Ok);
            t.Click(KeShiItem);
            t.Click("OnKuoJianClick");
            Assert.StartsWith("扩建到省级科室将花费<color=#ca8f43>4,000,000元</color>", t.Dialog());
            t.Click(Ok);
            Assert.Equal("扩建资金不足，无法进行扩建！", t.Dialog());
            Assert.Equal(enKeShiDengJi.ShiJi, Y.playerkeShis[enKeShi.NeiKe].keShiDengJi);
        }
    }

    [Fact]
    public void KeShiKeYan()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() =>
            {
                Before(1, 1, 17);
                // a JiaoShou at research level 0 succeeds for certain (KeYanChengGongLv: 100)
                Hire(13);
                Hire(4);
            });
            t.Click("OnKeShiClick");
            t.Click(KeShiItem);
            t.Click("OnKeYanButtonClick");
            Assert.StartsWith("本次科研将花费<color=#ca8f43>10,000元</color>人民币，为期10天，成功率为<color=#ca8f43>100%</color>", t.Dialog());
            t.Click(Ok);
            // The funds are 500000 - 10000 = 490000.
            Assert.Equal(490000, Y.yiYuanZiJin);
            Assert.True(t.Shown(KeShiItem + "/keYanFlg"));
            t.Click(KeShiItem);
            // While research runs, the button shows its progress, starting at 0%.
            Assert.Equal("0%", t.Text("KeShiPanel/xiangQingBk/OnKeYanButtonClick/keYanButtonText"));
            t.Click("KeShiPanel/OnBackButtonClick");
            t.Wait(12);
            Assert.Equal("内科科研成功，科室医生对某类疾病的治愈率得到了提升，许多病人慕名而来！", t.Dialog());
            Assert.StartsWith("第1年1月26日", t.Text("MainPanel/yiYuanShiJianText"));
            Assert.Equal(1, Y.playerkeShis[enKeShi.NeiKe].keYanDengJi);
            // Doctor 4's cure chances, shown as 90%, 85% and 78% for the first three entries in
            // RenYuanYeQianZuoZhen, rise at index 1 from 0.85 to 1 and at index 2 from 0.78 to
            // 0.85.
            Assert.Equal(1f, Y.playerYiShengs[4].zhiYuLvs[1]);
            Assert.Equal(0.85f, Y.playerYiShengs[4].zhiYuLvs[2]);
        }
    }

    [Fact]
    public void KeShiCeLue()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() => { Y.yiYuanDengJi = enYiYuanDengJi.YiJiYiDeng; });
            t.Click("OnKeShiClick");
            t.Click(KeShiItem);
            t.Click("OnJieZhenCeLueButtonClick");
            Assert.StartsWith("研发科室接诊策略需花费<color=#ca8f43>200,000元</color>", t.Dialog());
            t.Click(Ok);
            Assert.Equal("内科接诊策略研发成功！", t.Dialog());
            // The funds are 500000 - 200000 = 300000, which is below the next strategy's 400000.
            Assert.Equal(300000, Y.yiYuanZiJin);
            Assert.True(Y.playerkeShis[enKeShi.NeiKe].isCeLue);
            Assert.True(t.Shown(KeShiItem + "/ceLueFlg"));
            t.Click(Ok);
            // each strategy raises the next one's cost by 200000
            t.Click(KeShiItem + "[1]");
            t.Click("OnJieZhenCeLueButtonClick");
            Assert.StartsWith("研发科室接诊策略需花费<color=#ca8f43>400,000元</color>", t.Dialog());
            t.Click(Ok);
            Assert.Equal("医院资金不足，无法研发科室接诊策略！", t.Dialog());
            Assert.False(Y.playerkeShis[enKeShi.WaiKe].isCeLue);
        }
    }

    /// <summary>Answers the compensation dialog of a new save and returns the message that follows.</summary>
    static string YiNao(TestGame t, int slot, bool shiGu, long ziJin, bool pay)
    {
        // slot selects which save is loaded, and ziJin sets the funds before the event fires.
        t.LoadSave(() =>
        {
            Y.yiYuanZiJin = ziJin;
            if (shiGu)
            {
                // Marking a medical accident as pending makes its dialog appear on the next tick.
                Y.daiChuLiShiJian = enDaiChuLiShiJian.ZhiYuLvDiYiNao;
            }
            else
            {
                // a groundless dispute falls 90 days after it is first looked for
                GameDatas.DoShiJia(enShiJianType.WuDuanYiNao);
                Before(1, 5, 3);
            }
        }, slot);
        t.Wait(1.05f);
        // Both kinds of dispute demand the same 10000.
        Assert.Contains(shiGu ? "导致一起医疗事故" : "一病人家属大闹医院", t.Dialog());
        Assert.Contains("要求医院支付<color=#ca8f43>10,000元</color>", t.Dialog());
        t.Click(pay ? Ok : No);
        // The method returns the outcome message shown after the choice.
        return t.Dialog();
    }

    [Fact]
    public void ShiJianYiNao()
    {
        using (TestGame t = new TestGame())
        {
            Assert.Equal("院长亲自出面安抚病人家属并支付了赔偿金，本次事件成功平息！", YiNao(t, 0, true, 500000, true));
            // Paying 10000 out of 500000 leaves 490000 and adds no state.
            Assert.Equal(490000, Y.yiYuanZiJin);
            Assert.Empty(Y.yiYuanZhuangTaiList);
            Assert.Equal("拒绝支付赔偿金，医院声望大幅受损（持续60天）！", YiNao(t, 1, true, 500000, false));
            // Refusing to pay for an accident adds one reputation-loss state.
            Assert.Equal(enYiYuanZhuangTai.ShengWangJiangDi, Assert.Single(Y.yiYuanZhuangTaiList).yiYuanZhuangTai);
            Assert.Equal("医院资金不足以支付赔偿金，医院声望大幅受损（持续60天）！", YiNao(t, 2, true, 5000, true));
            Assert.Single(Y.yiYuanZhuangTaiList);
            // With only 5000 the payment fails, the funds stay the same, and the same single state
            // is added.
            Assert.Equal(5000, Y.yiYuanZiJin);
            Assert.Equal("拒绝支付赔偿金，由于医闹患者家属并无正当理由，因此本次事件未对医院造成负面影响！", YiNao(t, 3, false, 500000, false));
            // A groundless dispute never adds a state, whether it is refused or cannot be paid.
            // The pending event ends cleared to NULL.
            Assert.Empty(Y.yiYuanZhuangTaiList);
            Assert.Equal("医院资金不足以支付赔偿金，但由于医闹患者家属并无正当理由，因此本次事件未对医院造成负面影响！", YiNao(t, 0, false, 5000, true));
            Assert.Empty(Y.yiYuanZhuangTaiList);
            Assert.Equal(enDaiChuLiShiJian.NULL, Y.daiChuLiShiJian);
        }
    }

    [Fact]
    public void ShiJianMianFeiShiChaTuiXiu()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() =>
            {
                // each event falls in the window after day 0; the save starts past them all
                GameDatas.DoShiJia(enShiJianType.MianFeiZhiLiao);
                GameDatas.DoShiJia(enShiJianType.LingDaoShiCha);
                GameDatas.DoShiJia(enShiJianType.YiShengTuiXiu);
                Before(3, 1, 3);
                Hire(13);
                YiSheng old = Hire(5);
                old.chuShengShiJian = old.chuShengShiJian.AddYears(-30);
                GameDatas.SavePlayerYiShengData();
            });
            t.Wait(1.05f);
            // The three scheduled events appear on three consecutive ticks, one per Wait.
            Assert.StartsWith("小女孩儿：医生！医生！求求你救救我的爸爸！", t.Dialog());
            t.Click(Ok);
            Assert.Equal("成功接收入院！", t.Dialog());
            // Accepting the free treatment adds a single workload state tagged MianFeiZhiLiao.
            YiYuanZhuangTaiData zt = Assert.Single(Y.yiYuanZhuangTaiList);
            Assert.Equal(enShiJianType.MianFeiZhiLiao, zt.shiJianType);
            Assert.Equal(enYiYuanZhuangTai.AddGongZuoQiangDu, zt.yiYuanZhuangTai);
            t.Click(Ok);
            t.Wait(1.05f);
            // no logistics budget: the inspection lowers the reputation
            Assert.StartsWith("本市领导前来视察，指出医院环境脏乱差，勒令医院整改！", t.Dialog());
            Assert.Contains(Y.yiYuanZhuangTaiList, z => z.yiYuanZhuangTai == enYiYuanZhuangTai.ShengWangJiangDi && z.shiJianType == enShiJianType.LingDaoShiCha);
            t.Click(Ok);
            t.Wait(1.05f);
            // aged 91: retires for certain
            Assert.Equal("内科的主治医师明秀诺医生在本院工作了30年，鉴于身体原因正式向医院提交退休申请！", t.Dialog());
            // Only doctor 13 remains after the retirement.
            Assert.Equal(new[] { 13 }, Y.playerYiShengs.Keys);

            // Slot 1 repeats the inspection with isHouQin set, which earns praise and adds no
            // state.
            t.LoadSave(() =>
            {
                GameDatas.DoShiJia(enShiJianType.LingDaoShiCha);
                Before(3, 1, 3);
                Y.isHouQin = true;
            }, 1);
            t.Wait(1.05f);
            Assert.Equal("本市领导前来视察，医院工作井条有序，各位领导对医院给予了高度赞扬！", t.Dialog());
            Assert.Empty(Y.yiYuanZhuangTaiList);
        }
    }

    [Fact]
    public void ShiJianJiaoXueJuanZengZaiHaiHuiZhen()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() =>
            {
                Y.yiYuanDengJi = enYiYuanDengJi.SanJiBingDeng;
                // The donation event uses these values: the 10 points are spent down to 0 and
                // NeiKe goes from ShiJi to ShengJi.
                Y.shanLiangDianShu = 10;
                Y.playerkeShis[enKeShi.NeiKe].keShiDengJi = enKeShiDengJi.ShiJi;
                GameDatas.SavePlayerKeShiData();
                GameDatas.DoShiJia(enShiJianType.JiaoXueRenWu);
                GameDatas.DoShiJia(enShiJianType.KuoJianShengJiKeShi);
                GameDatas.DoShiJia(enShiJianType.ZiRanZaiHai);
                GameDatas.DoShiJia(enShiJianType.ZhuanJiaHuiZhen);
                Before(3, 1, 3);
                // Seven doctors are hired. The picker then shows each department's research level
                // and a teaching title, or the no-doctor text for 外科.
                foreach (int id in new[] { 13, 32, 80, 120, 160, 200, 240 })
                {
                    Hire(id);
                }
            });
            t.Wait(1.05f);
            Assert.StartsWith("院长大人，有一批医学院的学生申请进入我院进行一次为期90天的学习活动，是否接收？", t.Dialog());
            t.Click(Ok);
            Assert.Equal("<color=#dcd7bb>内科:<color=#50ff3e>0</color>级\r\n教授</color>", t.Text("SelectKeShiPanel/OnKeShiButtonClick1/keShiButtonText"));
            // 外科 has no doctor: its second line reads 无, and the label after it is filled.
            Assert.Equal("<color=#dcd7bb>外科:<color=#50ff3e>0</color>级\r\n无</color>", t.Text("SelectKeShiPanel/OnKeShiButtonClick2/keShiButtonText"));
            Assert.Equal("<color=#dcd7bb>儿科:<color=#50ff3e>0</color>级\r\n讲师</color>", t.Text("SelectKeShiPanel/OnKeShiButtonClick3/keShiButtonText"));
            t.Click("OnKeShiButtonClick1");
            Assert.Equal("成功安排该批医学生进入本院学习！", t.Dialog());
            // The teaching state stores "5" and the department name, the same layout
            // ZhuangTaiDaoQi builds by hand.
            Assert.Equal(new[] { "5", "NeiKe" }, Assert.Single(Y.yiYuanZhuangTaiList).canShuList);
            t.Click(Ok);
            t.Wait(1.05f);
            Assert.StartsWith("院长大人，有一位神秘富豪感念您的善举，决定出资帮助本院扩建一个<color=#ca8f43>省级科室</color>", t.Dialog());
            long ziJin = Y.yiYuanZiJin;
            t.Click(Ok);
            Assert.StartsWith("成功将内科提升为<color=#ca8f43>省级科室</color>", t.Dialog());
            Assert.Equal(enKeShiDengJi.ShengJi, Y.playerkeShis[enKeShi.NeiKe].keShiDengJi);
            Assert.Equal(0, Y.shanLiangDianShu);
            // The funds are unchanged because the donor pays for the expansion.
            Assert.Equal(ziJin, Y.yiYuanZiJin);
            t.Click(Ok);
            t.Wait(1.05f);
            Assert.Contains("现有一批患者欲入院治疗，是否全部接收？", t.Dialog());
            Assert.Contains("每天增加20点工作强度，持续60天", t.Dialog());
            t.Click(Ok);
            Assert.Equal("成功接收入院！", t.Dialog());
            // The disaster state sits at index 1, and its third parameter is "Da".
            Assert.Equal("Da", Y.yiYuanZhuangTaiList[1].canShuList[2]);
            t.Click(Ok);
            t.Wait(1.05f);
            Assert.StartsWith("院长大人，某医院向我院申请，希望我院专家与其医院医生进行一次联合会诊，是否同意？", t.Dialog());
            t.Click(Ok);
            Assert.Equal("成功派遣<color=#ca8f43>3名</color>主任医师参与本次专家联合会诊！", t.Dialog());
            // The consultation state stores the count and then the ids sent: 13, 32 and 160 out of
            // the seven hired.
            Assert.Equal(new[] { "3", "13", "32", "160" }, Y.yiYuanZhuangTaiList[2].canShuList);
        }
    }

    [Fact]
    public void MianShiShaiXuan()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() => Before(1, 1, 17));
            // YiJiBingDeng social drive: below BenKe, FuZhuRenYiShi and FuJiaoShou, one a department
            ZhaoPin(t, 1);
            List<YiSheng> list = GameDatas.GetCurrentMianShiYiShengList();
            Assert.Equal(4, list.Count);
            // The four candidates come from four different departments.
            Assert.Equal(4, new HashSet<enKeShi>(list.ConvertAll(y => y.ekeShi)).Count);
            Assert.All(list, y => Assert.True(y.xueLi < enXueLi.BenKe && y.linChuangZhiCheng < enLinChuangZhiCheng.FuZhuRenYiShi && y.jiaoXueZhiCheng < enJiaoXueZhiCheng.FuJiaoShou));
            t.Click("OnXieJueSuoYouButtonClick");
            // campus drive: DaZhuan to BenKe
            ZhaoPin(t, 2);
            list = GameDatas.GetCurrentMianShiYiShengList();
            Assert.Equal(2, list.Count);
            Assert.All(list, y => Assert.True(y.xueLi >= enXueLi.DaZhuan && y.xueLi < enXueLi.ShuoShi && y.linChuangZhiCheng < enLinChuangZhiCheng.FuZhuRenYiShi && y.jiaoXueZhiCheng < enJiaoXueZhiCheng.FuJiaoShou));
            t.Click("OnXieJueSuoYouButtonClick");
            // Headhunting skips a ZhuZhiYiShi by the hospital's rank: never at ErJiBingDeng, 2 in 3 at ErJiJiaDeng.
            // Every NeiKe doctor of that title or higher but id 2 is employed, and candidates are made to come every day.
            float gaiLv = GameDatas.zhaoPinTypeDatas[enZhaoPinType.LieTouZhaoPin].mianShiGaiLv;
            try
            {
                GameDatas.zhaoPinTypeDatas[enZhaoPinType.LieTouZhaoPin].mianShiGaiLv = 1f;
                foreach (enYiYuanDengJi dengJi in new[] { enYiYuanDengJi.ErJiJiaDeng, enYiYuanDengJi.ErJiBingDeng })
                {
                    t.LoadSave(() =>
                    {
                        Y.yiYuanDengJi = dengJi;
                        Before(1, 1, 17);
                        for (int id = 0; id < 40; id++)
                        {
                            // Every NeiKe candidate of at least ZhuZhiYiShi among ids 0 to 39 is
                            // taken out of the pool, except id 2, and none of them is seated.
                            if (id != 2 && GameDatas.yiShengs[id].linChuangZhiCheng >= enLinChuangZhiCheng.ZhuZhiYiShi)
                            {
                                Hire(id).isZuoZhen = false;
                            }
                        }
                        GameDatas.SavePlayerYiShengData();
                    }, dengJi == enYiYuanDengJi.ErJiJiaDeng ? 2 : 1);
                    ZhaoPin(t, 3, 1);
                    // with these dice the round at ErJiJiaDeng skips id 2 and finds nobody
                    Assert.Equal(dengJi == enYiYuanDengJi.ErJiJiaDeng ? 0 : 1, GameDatas.GetCurrentMianShiYiShengList().Count);
                }
                // After the loop the candidate list belongs to the ErJiBingDeng save, whose only
                // candidate is id 2.
                Assert.Equal(2, Assert.Single(GameDatas.GetCurrentMianShiYiShengList()).ysId);
                // once id 2 is hired too, a round finds nobody
                t.Click(MianShi);
                t.Click("OnPinYongClick");
                t.Click(Ok);
                // Once id 2 is employed no one is left, so the drive ends at once and its start
                // date is reset.
                ZhaoPin(t, 3, 1);
                Assert.Empty(GameDatas.GetCurrentMianShiYiShengList());
                Assert.Equal(DateTime.MinValue, GameDatas.GetZhaoPinStartDateTime());
            }
            finally
            {
                GameDatas.zhaoPinTypeDatas[enZhaoPinType.LieTouZhaoPin].mianShiGaiLv = gaiLv;
            }
        }
    }

    [Fact]
    public void ZhuangTaiDaoQi()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() =>
            {
                Y.yiYuanDengJi = enYiYuanDengJi.SanJiBingDeng;
                Before(1, 1, 20);
                // consultation income: (pay - standard pay) x 100 for each participant still employed
                Hire(13, true).isZuoZhen = false;   // 115000 x 1.5 = 172500
                Hire(32).isZuoZhen = false;         // 102000
                GameDatas.SavePlayerYiShengData();
                // The parameters are the count and the ids. Id 22 is not employed, so 2 are paid.
                // The total fits a standard pay of 100000: (172500 - 100000) x 100 + (102000 -
                // 100000) x 100 = 7,250,000 + 200,000.
                State(enYiYuanZhuangTai.AddGongZuoQiangDu, enShiJianType.ZhuanJiaHuiZhen, 60, "3", "13", "32", "22");
                // The states whose full length ends on this tick expire: the 90-day inspection and
                // teaching, the 60-day consultation and disaster, and the 30-day free treatment.
                // The 59-day and 29-day states are one day short and stay.
                State(enYiYuanZhuangTai.ShengWangJiangDi, enShiJianType.LingDaoShiCha, 90, "0.5");
                State(enYiYuanZhuangTai.ShengWangJiangDi, enShiJianType.WuDuanYiNao, 59, "0.5");
                State(enYiYuanZhuangTai.AddGongZuoQiangDu, enShiJianType.MianFeiZhiLiao, 30, "1");
                State(enYiYuanZhuangTai.AddGongZuoQiangDu, enShiJianType.MianFeiZhiLiao, 29, "1");
                State(enYiYuanZhuangTai.AddGongZuoQiangDu, enShiJianType.ZiRanZaiHai, 60, "20", "DiZhen", "Da");
                State(enYiYuanZhuangTai.AddGongZuoQiangDu, enShiJianType.JiaoXueRenWu, 90, "5", "NeiKe");
            });
            t.Wait(1.05f);
            Assert.Equal("专家联合会诊结束，我院共有<color=#ca8f43>2名</color>主任医师参与本次联合会诊，共获得<color=#ca8f43>7,450,000元</color>收益！"
                + "\r\n\r\n在过去的一段时间里，本院全体医护人员辛勤付出，本院声望终于得以恢复！"
                + "\r\n\r\n小女孩儿：谢谢医生叔叔救了我的爸爸，我长大了也要成为医生！！"
                + "\r\n\r\n经过全院医护人员不分昼夜的努力，终于治愈了所有在本次大型地震中受伤的患者！"
                + "\r\n\r\n内科的教学任务结束了，科室科研水平得到了提高！", t.Dialog());
            // The funds rise by exactly the consultation income.
            Assert.Equal(500000 + 7450000, Y.yiYuanZiJin);
            Assert.Equal(1 + 3, Y.shanLiangDianShu);
            // Ending the teaching state counts one teaching for NeiKe.
            Assert.Equal(1, GameDatas.GetJiaoShouJiaoXueCiShu(enKeShi.NeiKe));
            // Only the two states that were one day short remain, in the order they were added.
            Assert.Equal(new[] { enShiJianType.WuDuanYiNao, enShiJianType.MianFeiZhiLiao }, Y.yiYuanZhuangTaiList.ConvertAll(z => z.shiJianType));
        }
    }
}
