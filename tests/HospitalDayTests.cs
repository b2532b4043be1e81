/*
 * Drives the hospital's dated events end to end through TestGame: each test writes a save dated
 * the day before an event, enters it, waits just over one game day, then checks dialog text,
 * on-screen labels and the static GameDatas state. Load builds such a save from a setup callback,
 * QianYiTian turns a month and day into the saved day count, and Jump carries the running hospital
 * to a later date by saving, restarting and re-entering slot 0. Hire, Ks, Sum and BingRen read or
 * change the live GameDatas tables, which every test shares, so a test that alters a data table
 * restores it in a finally block. Tests that need several starting states give each one its own
 * save slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The hospital's calendar: daily admissions, pay day, logistics budget, statistics, title exam,
/// yearly review and developer fund, each from a save written the day before its date.
/// </summary>
public class HospitalDayTests
{
    /// <summary>
    /// Right and Left are the two answer buttons of the select dialog: in these tests Right pays,
    /// accepts or dismisses, while Left refuses an offer or a budget and, on the goal dialog,
    /// leaves to the save screen.
    /// </summary>
    const string Right = "OnRightButtonClick";
    const string Left = "OnLeftButtonClick";
    /// <summary>
    /// Label that shows the hospital's funds, in the format Yuan builds below.
    /// </summary>
    const string ZiJinText = "MainPanel/yiYuanZiJingText";

    /// <summary>Writes a hospital dated the day before month/day into a slot and enters it.</summary>
    static void Load(TestGame t, int month, int day, Action setup, int slot = 0, enYiYuanDengJi dengJi = enYiYuanDengJi.YiJiBingDeng, long ziJin = 500000)
    {
        // setup runs inside the LoadSave callback after rank, funds and date are set, so it may
        // override any of them; its hires and department edits are then written by the two Save
        // calls that follow it.
        t.LoadSave(() =>
        {
            GameDatas.yiYuan.yiYuanDengJi = dengJi;
            // The default of 500,000 matches the funds a new hospital starts with in MenuTests, so
            // fund assertions can count from it.
            GameDatas.yiYuan.yiYuanZiJin = ziJin;
            QianYiTian(month, day);
            if (setup != null)
            {
                setup();
            }
            GameDatas.SavePlayerYiShengData();
            GameDatas.SavePlayerKeShiData();
        }, slot);
    }

    static void QianYiTian(int month, int day)
    {
        YiYuan yy = GameDatas.yiYuan;
        // yiYuanCunHuoDay counts days from 1 Jan of the creation year starting at 0, so DayOfYear
        // - 1 would be the target date itself and DayOfYear - 2 is the day before: for 1 Feb,
        // DayOfYear is 32 and the count becomes 30, which is 31 Jan. Building the date in the
        // hospital's own year makes a leap year shift it correctly, and an impossible date such as
        // 29 Feb in a common year makes the DateTime constructor throw.
        yy.yiYuanCunHuoDay = new DateTime(yy.createYiYuanDateTimeYear, month, day).DayOfYear - 2;
        // Called straight after the count changes so the hospital's current date is brought in
        // line with it before anything is saved.
        yy.GetYiYuanDateTimeNow();
    }

    /// <summary>Saves the running hospital dated the day before month/day, restarts the game, enters the slot and lets that day come.</summary>
    static void Jump(TestGame t, int month, int day)
    {
        // Jump always reopens slot 0, so it only continues a hospital that Load put in the default
        // slot.
        QianYiTian(month, day);
        GameDatas.SaveYiYuanData();
        // Restarting makes the game read the new date back from the save rather than from the
        // running state; the two clicks select slot 0 and enter it, and Day lets the target date
        // arrive.
        t.Start();
        t.Click("CunDangPanel/cunDangGridGo/0/OnCunDangClick");
        t.Click("OnJinRuCunDangClick");
        Day(t);
    }

    /// <summary>
    /// Hires a doctor by id through SheHuiZhaoPin and returns the hospital's own entry for that id,
    /// so callers can keep editing it (training count, title start time). isZuoZhen sets on-duty
    /// status; a zhiCheng of NULL keeps the title the doctor came with, and any other value
    /// overrides it.
    /// </summary>
    static YiSheng Hire(int id, bool isZuoZhen = false, enLinChuangZhiCheng zhiCheng = enLinChuangZhiCheng.NULL)
    {
        GameDatas.AddPlayerYiSheng(id, enZhaoPinType.SheHuiZhaoPin);
        YiSheng ys = GameDatas.yiYuan.playerYiShengs[id];
        ys.isZuoZhen = isZuoZhen;
        if (zhiCheng != enLinChuangZhiCheng.NULL)
        {
            ys.linChuangZhiCheng = zhiCheng;
        }
        return ys;
    }

    static KeShi Ks(enKeShi ks)
    {
        return GameDatas.yiYuan.playerkeShis[ks];
    }

    /// <summary>
    /// Adds up one department's counts of one type over every key of the innermost dictionary;
    /// MonthlyStatistics writes day 1 there, so the keys serve as days of the month. A department
    /// or type with no entry makes the indexer throw.
    /// </summary>
    static int Sum(Dictionary<enKeShi, Dictionary<enTongJiType, Dictionary<int, int>>> month, enKeShi ks, enTongJiType type)
    {
        return month[ks][type].Values.Sum();
    }

    /// <summary>
    /// Sums every value in the doctor's zhiLiaoBingRenDatas; the admission test compares it with a
    /// department's admissions to see how patients were shared out.
    /// </summary>
    static int BingRen(int ysId)
    {
        return GameDatas.yiYuan.playerYiShengs[ysId].zhiLiaoBingRenDatas.Values.Sum();
    }

    /// <summary>
    /// Formats funds as the labels show them: 480000 gives "480,000元", as the pay-day test expects.
    /// </summary>
    static string Yuan(long n)
    {
        return CommonDefine.NumberToString(n) + "元";
    }

    static void Day(TestGame t)
    {
        // A little over one second: the clock test in MenuTests shows one day per second, and the
        // extra 0.05 makes sure exactly one daily tick has landed.
        t.Wait(1.05f);
    }

    static string RiQi(TestGame t)
    {
        // The label can carry a second line, such as the frozen-time notice, so callers compare
        // with StartsWith.
        return t.Text("MainPanel/yiYuanShiJianText");
    }

    // A ZhuRenYiShi trained once cures every disease level a rank-1 or rank-2 table draws (up to 7).
    [Fact]
    public void DailyAdmissionsCureBookIncomeAndWarnOfOverload()
    {
        using (TestGame t = new TestGame())
        {
            Load(t, 1, 2, () =>
            {
                Hire(13, true).peiYangCiShu = 1;
                // A ShiJi NeiKe draws about twice the daily intake of a department at the default
                // level: 36 to 40 here, against 18 to 20 in the tests below.
                Ks(enKeShi.NeiKe).keShiDengJi = enKeShiDengJi.ShiJi;
            });
            Day(t);
            Dictionary<enKeShi, Dictionary<enTongJiType, Dictionary<int, int>>> month = GameDatas.tongJi.tongJi_Month;
            int n = Sum(month, enKeShi.NeiKe, enTongJiType.JieDaiBingRen);
            // Income is rebuilt from the cure counts: each key is a disease level that indexes
            // zhiYuShouYis, multiplied by the number cured at that level, in long so large
            // products cannot overflow int.
            long shouYi = month[enKeShi.NeiKe][enTongJiType.BingRenZhiYu].Sum(kv => GameDatas.zhiYuShouYis[kv.Key] * (long)kv.Value);
            Assert.InRange(n, 36, 40);
            // Every admission is cured, and WaiKe, with no doctor hired, admits nobody.
            Assert.Equal(n, Sum(month, enKeShi.NeiKe, enTongJiType.BingRenZhiYu));
            Assert.Equal(0, Sum(month, enKeShi.WaiKe, enTongJiType.JieDaiBingRen));
            // On this ordinary day funds move by the cure income alone, so the label must read
            // exactly 500,000 plus it.
            Assert.Equal(Yuan(500000 + shouYi), t.Text(ZiJinText));
            // One doctor taking close to 40 patients trips the overload notice, whose text names
            // the department and the doctor on separate lines.
            Assert.True(t.Shown("MainPanel/yaLiTiShiGo"));
            Assert.Equal("内科的" + GameDatas.yiShengs[13].renYuanName + "\r\n工作强度过大", t.Text("MainPanel/yaLiTiShiGo/yaLiTiShiText"));
        }
    }

    [Fact]
    public void AdmissionNeedsOnDutyDoctorAndDealsByStrategy()
    {
        // The figures quoted in the YanKe comment below hold for TestGame(3); the assertions
        // themselves work for any count.
        using (TestGame t = new TestGame(3))
        {
            Load(t, 1, 2, () =>
            {
                // NeiKe: two on-duty doctors with isCeLue set, 13 trained once and 4 untrained.
                // WaiKe: two on-duty doctors of different titles and no strategy. ErKe: 80 hired
                // off duty. YanKe: ShengJi level, strategy on, two on-duty doctors of different
                // titles.
                Hire(13, true).peiYangCiShu = 1;
                Hire(4, true);
                Ks(enKeShi.NeiKe).isCeLue = true;
                Hire(40, true, enLinChuangZhiCheng.ZhuRenYiShi);
                Hire(41, true, enLinChuangZhiCheng.ZhuYuanYiShi);
                Hire(80);
                Ks(enKeShi.YanKe).isCeLue = true;
                Ks(enKeShi.YanKe).keShiDengJi = enKeShiDengJi.ShengJi;
                Hire(120, true, enLinChuangZhiCheng.ZhuRenYiShi);
                Hire(121, true, enLinChuangZhiCheng.ZhuYuanYiShi);
            });
            Day(t);
            Dictionary<enKeShi, Dictionary<enTongJiType, Dictionary<int, int>>> month = GameDatas.tongJi.tongJi_Month;
            int neiKe = Sum(month, enKeShi.NeiKe, enTongJiType.JieDaiBingRen);
            int waiKe = Sum(month, enKeShi.WaiKe, enTongJiType.JieDaiBingRen);
            Assert.InRange(neiKe, 18, 20);
            Assert.InRange(waiKe, 18, 20);
            // Priority: the ZhuRenYiShi takes every level first; random: both in turn, the higher title first.
            Assert.Equal(neiKe, BingRen(13));
            Assert.Equal(0, BingRen(4));
            // Taking turns from the higher title gives any odd patient to 40: 19 admissions split
            // 10 to doctor 40 and 9 to doctor 41, which (waiKe + 1) / 2 and waiKe / 2 compute.
            Assert.Equal((waiKe + 1) / 2, BingRen(40));
            Assert.Equal(waiKe / 2, BingRen(41));
            // Off duty: the department takes nobody.
            Assert.Equal(0, Sum(month, enKeShi.ErKe, enTongJiType.JieDaiBingRen));
            Assert.Equal(0, BingRen(80));
            // With the strategy, patients past every doctor's full workload go to each in turn (with
            // these dice 18 of them, which pairs would split 10 to 8).
            int yanKe = Sum(month, enKeShi.YanKe, enTongJiType.JieDaiBingRen);
            // More patients than two full workloads proves the overflow path ran; if it did not,
            // the failure message shows the count.
            Assert.True(yanKe > 2 * GameDatas.BaseGongZuoQiangDu, yanKe.ToString());
            Assert.Equal((yanKe + 1) / 2, BingRen(120));
            Assert.Equal(yanKe / 2, BingRen(121));
            // Cures are counted per department and in the run totals.
            Assert.Equal(neiKe, Sum(month, enKeShi.NeiKe, enTongJiType.BingRenZhiYu));
            // zhiYu totals cures over every department; the run totals in tongGuanTongJi are kept
            // as strings, hence the ToString comparisons.
            int zhiYu = month.Keys.Sum(ks => Sum(month, ks, enTongJiType.BingRenZhiYu));
            Assert.Equal((neiKe + waiKe + yanKe).ToString(), GameDatas.tongGuanTongJi.jieZhenBingRenShu);
            Assert.Equal(zhiYu.ToString(), GameDatas.tongGuanTongJi.zhiYuBingRenShu);
        }
    }

    [Fact]
    public void PayDayTakesPayAndHoldsTheCalendarOneTick()
    {
        using (TestGame t = new TestGame())
        {
            // One hired doctor on 1 Feb: 6,000 in pay plus 14,000 upkeep at YiJiBingDeng makes
            // 20,000, and paying it leaves 480,000.
            Load(t, 2, 1, () => Hire(4));
            Day(t);
            string tiShi = t.Dialog();
            Assert.Contains("医护人员工资: <color=#ca8f43>6,000元</color>", tiShi);
            Assert.Contains("医院维护费用: <color=#ca8f43>14,000元</color>", tiShi);
            Assert.Contains("共计:<color=#ca8f43> 20,000元", tiShi);
            // While the bill is open, the right button carries the pay label.
            Assert.Equal("支  付", t.Text("SelectPanel/OnRightButtonClick/rightButtonText"));
            t.Click(Right);
            Assert.Equal("480,000元", t.Text(ZiJinText));
            // The tick that brought the bill does not advance the calendar: one day later the date
            // still reads 1 Feb, and only the next tick reaches 2 Feb.
            Day(t);
            Assert.StartsWith("第1年2月1日", RiQi(t));
            Day(t);
            Assert.StartsWith("第1年2月2日", RiQi(t));
        }
    }

    [Fact]
    public void PayDayShortOfFunds()
    {
        using (TestGame t = new TestGame())
        {
            // With 10,000 in funds and no doctors, the 14,000 upkeep alone exceeds what is there,
            // so paying offers only bankruptcy.
            Load(t, 2, 1, null, 0, enYiYuanDengJi.YiJiBingDeng, 10000);
            Day(t);
            t.Click(Right);
            Assert.Contains("只能选择<color=#ff0000>破产</color>", t.Dialog());
            Assert.True(GameDatas.yiYuan.isPoChan);
            Assert.True(t.Shown("MainPanel/poChanFlgGo"));
            // The refused payment changes nothing.
            Assert.Equal("10,000元", t.Text(ZiJinText));
            // gongZiFeiYong stays "0" because nothing was paid.
            Assert.Equal("0", GameDatas.tongGuanTongJi.gongZiFeiYong);
            // Once bankruptcy is acknowledged the clock stops: the date read after three seconds
            // is still the same three seconds later.
            t.Click(Right);
            t.Wait(3);
            string riQi = RiQi(t);
            t.Wait(3);
            Assert.Equal(riQi, RiQi(t));

            string name = GameDatas.yiShengs[13].renYuanName;
            foreach (bool jieShou in new[] { true, false })
            {
                // Each case gets its own slot (1 accepts, 2 refuses). At SanJiBingDeng with two
                // doctors and no funds, paying brings an offer instead of immediate bankruptcy:
                // accepting removes doctor 13 and keeps the hospital running, refusing declares
                // bankruptcy and keeps 13. Doctor 4 stays in both cases.
                Load(t, 2, 1, () => { Hire(13); Hire(4); }, jieShou ? 1 : 2, enYiYuanDengJi.SanJiBingDeng, 0);
                Day(t);
                t.Click(Right);
                Assert.Contains("是否接受该条件", t.Dialog());
                t.Click(jieShou ? Right : Left);
                Assert.Contains(jieShou ? "内科的" + name + "医生被该医院挖走" : "医院正式宣布<color=#ff0000>破产</color>", t.Dialog());
                Assert.Equal(!jieShou, GameDatas.yiYuan.isPoChan);
                Assert.Equal(!jieShou, GameDatas.yiYuan.playerYiShengs.ContainsKey(13));
                Assert.True(GameDatas.yiYuan.playerYiShengs.ContainsKey(4));
            }
        }
    }

    [Fact]
    public void LogisticsBudget()
    {
        using (TestGame t = new TestGame())
        {
            // Three cases on 10 Jan: 0 starts with isHouQin off, approves, pays 10,000 and turns
            // it on; 1 starts with it on, refuses, and turns it off at no cost; 2 starts with it
            // on but only 5,000 in funds, so approval is refused, funds stay as they were and
            // isHouQin ends off.
            string[] tiShi = { "审核并批准了后勤部的年度预算", "拒绝了后勤部的年度预算", "医院资金不足，无法通过预算" };
            string[] ziJin = { "490,000元", "500,000元", "5,000元" };
            for (int i = 0; i < 3; i++)
            {
                bool isHouQin = i != 0;
                Load(t, 1, 10, () => GameDatas.yiYuan.isHouQin = isHouQin, i, enYiYuanDengJi.YiJiBingDeng, i == 2 ? 5000 : 500000);
                Day(t);
                Assert.Contains("年度预算，共计人民币<color=#ca8f43>10,000元</color>，是否批准？", t.Dialog());
                t.Click(i == 1 ? Left : Right);
                Assert.Contains(tiShi[i], t.Dialog());
                Assert.Equal(i == 0, GameDatas.yiYuan.isHouQin);
                Assert.Equal(ziJin[i], t.Text(ZiJinText));
            }
        }
    }

    [Fact]
    public void MonthlyStatistics()
    {
        using (TestGame t = new TestGame())
        {
            // The save is dated 14 Jan; the tick into 15 Jan admits NeiKe's patients and then
            // closes the month, so they land in tongJi_ShangYue, and the report panel is open
            // afterwards.
            Load(t, 1, 15, () =>
            {
                Hire(13, true).peiYangCiShu = 1;
                // Earlier in the month ErKe cured 5 of 9.
                GameDatas.tongJi.tongJi_Month[enKeShi.ErKe][enTongJiType.JieDaiBingRen][1] = 9;
                GameDatas.tongJi.tongJi_Month[enKeShi.ErKe][enTongJiType.BingRenZhiYu][1] = 5;
                GameDatas.SaveTongJi(false);
            });
            Day(t);
            int n = Sum(GameDatas.tongJi.tongJi_ShangYue, enKeShi.NeiKe, enTongJiType.JieDaiBingRen);
            Assert.InRange(n, 18, 20);
            Assert.EndsWith("\r\n" + n + "人", t.Text("TongJiPanel/jieZhenValueText"));
            Assert.EndsWith("\r\n" + n + "人", t.Text("TongJiPanel/zhiYuValueText"));
            // All admissions cured gives 100%.
            Assert.EndsWith("\r\n100%", t.Text("TongJiPanel/zhiYuLvValueText"));
            t.Click("TongJiPanel/keShiYeQianManager/preKeShiYeQianItem(Clone)[1]");
            // The second tab, WaiKe, admitted no one: the count shows 0 and the cure rate shows -
            // rather than a percentage.
            Assert.EndsWith("\r\n0人", t.Text("TongJiPanel/jieZhenValueText"));
            Assert.EndsWith("\r\n-", t.Text("TongJiPanel/zhiYuLvValueText"));
            t.Click("TongJiPanel/keShiYeQianManager/preKeShiYeQianItem(Clone)[2]");
            // ErKe's seeded month: 5 cured of 9 is 55.6%, shown rounded as 56%.
            Assert.EndsWith("\r\n56%", t.Text("TongJiPanel/zhiYuLvValueText"));
            t.Click("TongJiPanel/OnBackButtonClick");
            // Two more days add new NeiKe admissions to the current month, yet the reopened report
            // still shows last month's n, so the panel reads tongJi_ShangYue.
            Day(t);
            Day(t);
            Assert.NotEqual(0, Sum(GameDatas.tongJi.tongJi_Month, enKeShi.NeiKe, enTongJiType.JieDaiBingRen));
            t.Click("OnBaoBiaoButtonClick");
            t.Click("TongJiPanel/keShiYeQianManager/preKeShiYeQianItem(Clone)");
            Assert.EndsWith("\r\n" + n + "人", t.Text("TongJiPanel/jieZhenValueText"));
        }
    }

    // Training 8 times makes the exam certain for a ZhongZhuan ZhuYuanYiShi: 25% + 8 x 10%.
    [Fact]
    public void TitleExamPromotes()
    {
        using (TestGame t = new TestGame())
        {
            Load(t, 2, 10, () =>
            {
                YiSheng a = Hire(4, true);
                // Moving the title start back two years supplies the years in title that the exam
                // requires; Hire returned the stored doctor, so the edit is saved with it.
                a.zhiWuGongZuoStartTime = a.zhiWuGongZuoStartTime.AddYears(-2);
                a.peiYangCiShu = 8;
            });
            // Names come from the fixed yiShengs table by id, so they can be read before the day
            // runs.
            string name = GameDatas.yiShengs[4].renYuanName;
            Day(t);
            Assert.Contains("内科住院医师" + name + "报名了于5月20日举行的临床职称考试！", t.Dialog());
            t.Click(Right);
            // Registration is on 10 Feb, the exam on 20 May and the result on 20 Jun; Jump reaches
            // each date through a restart, so the exam state must survive saving and loading.
            Jump(t, 5, 20);
            Assert.Contains(name + "参与了临床职称考试，考试结果将于6月20日公布！", t.Dialog());
            t.Click(Right);
            Jump(t, 6, 20);
            Assert.Contains(name + "医生</color>临床职称考试成绩合格，临床职称提升为<color=#ca8f43>【主治医师】", t.Dialog());
            YiSheng ys = GameDatas.yiYuan.playerYiShengs[4];
            Assert.Equal(enLinChuangZhiCheng.ZhuZhiYiShi, ys.linChuangZhiCheng);
            // Promotion restarts the time in title at today's date, clears the registration and
            // replaces the cure rates with the new title's row, checked here at level 1.
            Assert.Equal(GameDatas.yiYuan.yiYuanDateTimeNow, ys.zhiWuGongZuoStartTime);
            Assert.False(ys.isBaoMing);
            Assert.Equal(GameDatas.jiBingZhiYuLvs[enLinChuangZhiCheng.ZhuZhiYiShi][1], ys.zhiYuLvs[1]);
        }
    }

    [Fact]
    public void TitleExamRegistersOnlyByYearsAndFailureDropsRegistration()
    {
        using (TestGame t = new TestGame())
        {
            // The promotion chance for a DaZhuan ZhuZhiYiShi lives in a shared static table; it is
            // set to 0 so the exam always fails, and restored in finally so later tests see the
            // real value.
            XueLiLinChuangData data = GameDatas.xueLiLinChuangDatas[enLinChuangZhiCheng.ZhuZhiYiShi][enXueLi.DaZhuan];
            double shengJiGaiLv = data.shengJiGaiLv;
            data.shengJiGaiLv = 0;
            try
            {
                // Both DaZhuan ZhuZhiYiShi, who need 3 years in title: 2 has 2 years, 36 has 3.
                Load(t, 2, 10, () =>
                {
                    YiSheng b = Hire(2);
                    b.zhiWuGongZuoStartTime = b.zhiWuGongZuoStartTime.AddYears(-2);
                    YiSheng c = Hire(36);
                    c.zhiWuGongZuoStartTime = c.zhiWuGongZuoStartTime.AddYears(-3);
                });
                string b2 = GameDatas.yiShengs[2].renYuanName;
                string c36 = GameDatas.yiShengs[36].renYuanName;
                Day(t);
                Assert.Contains(c36 + "报名了", t.Dialog());
                Assert.DoesNotContain(b2, t.Dialog());
                Assert.False(GameDatas.yiYuan.playerYiShengs[2].isBaoMing);
                t.Click(Right);
                Jump(t, 5, 20);
                Assert.Contains(c36 + "参与了临床职称考试", t.Dialog());
                Assert.DoesNotContain(b2, t.Dialog());
                t.Click(Right);
                Jump(t, 6, 20);
                // A failed exam brings no result dialog at all on 20 Jun.
                Assert.Null(t.Dialog());
                YiSheng c = GameDatas.yiYuan.playerYiShengs[36];
                // Failing only drops the registration; the title stays as it was.
                Assert.False(c.isBaoMing);
                Assert.Equal(enLinChuangZhiCheng.ZhuZhiYiShi, c.linChuangZhiCheng);
            }
            finally
            {
                data.shengJiGaiLv = shengJiGaiLv;
            }
        }
    }

    [Fact]
    public void YearlyReviewPromotesAndGoalPanelLeavesToSaves()
    {
        using (TestGame t = new TestGame())
        {
            // The review runs on 20 Dec; this slot-1 hospital with one hire passes it and rises
            // from YiJiBingDeng to YiJiYiDeng.
            Load(t, 12, 20, () => Hire(2), 1);
            Day(t);
            Assert.Contains("成功提升为<color=#ca8f43>【一级乙等】</color>", t.Dialog());
            t.Click(Right);
            Assert.Equal("一级乙等", t.Text("MainPanel/yiYuanDengJiText"));
            // The goal dialog shows the next rank's target, and its left button leaves to the save
            // screen.
            t.Click("OnMuBiaoButtonClick");
            Assert.Contains("可将医院等级提升至【一级甲等】", t.Dialog());
            Assert.Equal("退出存档", t.Text("SelectPanel/OnLeftButtonClick/leftButtonText"));
            t.Click(Left);
            Assert.False(t.Shown("MainPanel"));
            t.Click("CunDangPanel/cunDangGridGo/1/OnCunDangClick");
            // The slot's time line lists the creation date, then this promotion's date, then a
            // not-reached line for each later rank.
            Assert.StartsWith("第1年1月1日\r\n第1年12月20日\r\n未达成", t.Text("CunDangPanel/cunDangXiangQingGo/yiYuanShiJianXianText"));
        }
    }

    // Reaching ErJiBingDeng asks for 2 ShiJi departments, research 1 everywhere, a FuZhuRenYiShi,
    // and a ZhuZhiYiShi in every department; each case below misses one of them.
    [Fact]
    public void ReviewItemsEachBlockAlone()
    {
        using (TestGame t = new TestGame())
        {
            for (int k = 0; k < 4; k++)
            {
                // A per-iteration copy for the setup lambda to capture, since the for variable k
                // is one variable shared by every iteration.
                int queShi = k;
                Load(t, 12, 20, () =>
                {
                    foreach (KeShi ks in GameDatas.yiYuan.playerkeShis.Values)
                    {
                        // KouQiangKe is the department that lacks research in case 1 and lacks its
                        // doctor in case 3.
                        bool isMo = ks.eKeShi == enKeShi.KouQiangKe;
                        ks.keYanDengJi = queShi == 1 && isMo ? 0 : 1;
                        if (queShi != 3 || !isMo)
                        {
                            // Doctor ids are taken as blocks of 40 per department in enKeShi order
                            // from value 1, so this hires each department's first doctor; for
                            // NeiKe that is doctor 0, whose title case 2 lowers below.
                            Hire(((byte)ks.eKeShi - 1) * 40, false, enLinChuangZhiCheng.ZhuZhiYiShi);
                        }
                    }
                    Ks(enKeShi.NeiKe).keShiDengJi = enKeShiDengJi.ShiJi;
                    Ks(enKeShi.WaiKe).keShiDengJi = queShi == 0 ? enKeShiDengJi.XianJi : enKeShiDengJi.ShiJi;
                    GameDatas.yiYuan.playerYiShengs[0].linChuangZhiCheng = queShi == 2 ? enLinChuangZhiCheng.ZhuZhiYiShi : enLinChuangZhiCheng.FuZhuRenYiShi;
                }, k, enYiYuanDengJi.YiJiJiaDeng);
                t.Click("OnMuBiaoButtonClick");
                string muBiao = t.Dialog();
                // Exactly one goal line is greyed with #aaaaaa, and it is item k + 1, so the panel
                // lists the items in the same order as the cases.
                Assert.Single(Regex.Matches(muBiao, "#aaaaaa"));
                Assert.Contains("<color=#aaaaaa>\r\n" + (k + 1) + "、", muBiao);
                t.Click(Right);
                Day(t);
                Assert.Contains("未通过审核", t.Dialog());
                // A failed review leaves the rank where it was.
                Assert.Equal(enYiYuanDengJi.YiJiJiaDeng, GameDatas.yiYuan.yiYuanDengJi);
            }
        }
    }

    [Fact]
    public void DeveloperFund()
    {
        using (TestGame t = new TestGame())
        {
            // Dated 10 Aug with no setup: the tick brings the offer of 100,000 to 200,000.
            Load(t, 8, 10, null);
            Day(t);
            Assert.Contains("接受后可随机获得100,000~200,000元资金", t.Dialog());
            // Emptied here so the ShowSpot check below sees only what accepting the offer logged.
            StandInLog.Drain();
            t.Click(Right);
            Match m = Regex.Match(t.Dialog(), "特赠送<color=#ca8f43>([0-9,]+)元");
            Assert.True(m.Success, t.Dialog());
            Assert.Contains(StandInLog.Drain(), l => l.Contains("ShowSpot"));
            // The granted amount is read back from the dialog with commas removed and must be
            // added in full to the 500,000 start.
            long ziJin = long.Parse(m.Groups[1].Value.Replace(",", ""));
            Assert.InRange(ziJin, 100000, 200000);
            t.Click(Right);
            Assert.Equal(Yuan(500000 + ziJin), t.Text(ZiJinText));
        }
    }
}
