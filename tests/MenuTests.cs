/*
 * Covers the screens around play rather than the daily events: the save-slot screen, naming a new
 * hospital, settings, the activation panel, the game clock, the summary panel, the new-player
 * guide, the logs written for ads and analytics, and the profit streak that gates the last rank.
 * RiQi pins the creation year and the day count so dates read the same in any year, and
 * SanJiJiaDeng builds a top-rank hospital that meets every review item, used by the summary and
 * profit-streak tests. Each test drives one TestGame and checks screen text, visibility and static
 * GameDatas and CommonDefine state, with Start restarting the game so saved settings and slots can
 * be checked afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// CunDang is followed by a slot index from 0 to 3; YouBian and ZuoBian are the right and left
    /// buttons of the select dialog, the right one confirming in these tests.
    /// </summary>
    const string CunDang = "CunDangPanel/cunDangGridGo/";
    const string ShiJianXian = "CunDangPanel/cunDangXiangQingGo/yiYuanShiJianXianText";
    const string YouBian = "SelectPanel/OnRightButtonClick";
    const string ZuoBian = "SelectPanel/OnLeftButtonClick";
    const string ShiJian = "MainPanel/yiYuanShiJianText";

    // Day 0 is 1 Jan 2001, so dates do not hang on the year the test runs in.
    static void RiQi(int day)
    {
        // Day 60 shows 2 Mar, since 2001 is a common year and 59 days precede March; day 400 is 35
        // days into year 2, shown on the slot screen as 5 Feb.
        GameDatas.yiYuan.createYiYuanDateTimeYear = 2001;
        GameDatas.yiYuan.yiYuanCunHuoDay = day;
        GameDatas.yiYuan.GetYiYuanDateTimeNow();
    }

    // 19 Dec at SanJiJiaDeng with every item of the last rank's review met (YiYuanDengJiDatas row 9):
    // all 7 departments ShiJieJi with research 10, a ZhuRenYiShi in each.
    static void SanJiJiaDeng()
    {
        // Day 352 is 19 Dec, the day before the 20 Dec review, as 334 days precede December.
        RiQi(352);
        GameDatas.yiYuan.yiYuanDengJi = enYiYuanDengJi.SanJiJiaDeng;
        GameDatas.yiYuan.yiYuanZiJin = 100000000;
        foreach (KeShi keShi in GameDatas.yiYuan.playerkeShis.Values)
        {
            keShi.keShiDengJi = enKeShiDengJi.ShiJieJi;
            keShi.keYanDengJi = 10;
        }
        GameDatas.SavePlayerKeShiData();
        // One id from each block of 40, so one doctor for each of the seven departments.
        foreach (int id in new[] { 9, 55, 87, 142, 197, 214, 254 })
        {
            GameDatas.AddPlayerYiSheng(id, enZhaoPinType.SheHuiZhaoPin);
        }
    }

    [Fact]
    public void SaveScreenShowsFourSlots()
    {
        using (TestGame t = new TestGame())
        {
            // Slots 0 and 2 are written and 1 and 3 left empty; slot 2 holds a bankrupt
            // ErJiBingDeng hospital 400 days old, which the slot shows as year 2, 5 Feb.
            t.LoadSave(null, 0, "零号");
            t.LoadSave(() =>
            {
                RiQi(400);
                GameDatas.yiYuan.yiYuanDengJi = enYiYuanDengJi.ErJiBingDeng;
                GameDatas.yiYuan.isPoChan = true;
            }, 2, "二号");
            t.Start();
            Assert.Equal("二号", t.Text(CunDang + "2/yiYouCunDangGo/yiYuanNameText"));
            Assert.Equal("二级丙等", t.Text(CunDang + "2/yiYouCunDangGo/yiYuanDengJiText"));
            Assert.Equal("第2年2月5日", t.Text(CunDang + "2/yiYouCunDangGo/jingYingShiChangText"));
            Assert.True(t.Shown(CunDang + "2/yiYouCunDangGo/poChanFlgGo"));
            Assert.Equal("零号", t.Text(CunDang + "0/yiYouCunDangGo/yiYuanNameText"));
            Assert.False(t.Shown(CunDang + "0/yiYouCunDangGo/poChanFlgGo"));
            Assert.True(t.Shown(CunDang + "1/meiYouCunDangGo"));
            Assert.True(t.Shown(CunDang + "3/meiYouCunDangGo"));
        }
    }

    [Fact]
    public void NewHospitalChecksItsName()
    {
        using (TestGame t = new TestGame())
        {
            // The name is checked on confirm: empty is refused, eleven characters are refused, ten
            // are accepted, each Chinese character counting as one, and the shown name gains the
            // 医院 suffix.
            t.Click(CunDang + "0/OnCunDangClick");
            t.Click("OnQueDingShuRuYiYuanNameClick");
            Assert.Contains("医院名称不能输入为空！", t.Dialog());
            t.Click(YouBian);
            t.Type("yiYuanNameInputField", "一二三四五六七八九十一");
            t.Click("OnQueDingShuRuYiYuanNameClick");
            Assert.Contains("医院名称不能输入超过10个字符！", t.Dialog());
            t.Click(YouBian);
            t.Type("yiYuanNameInputField", "一二三四五六七八九十");
            t.Click("OnQueDingShuRuYiYuanNameClick");
            Assert.Equal("一二三四五六七八九十医院", t.Text("MainPanel/yiYuanNameText"));
            // A new hospital starts at 500,000 and YiJiBingDeng, the same defaults
            // HospitalDayTests' Load uses.
            Assert.Equal("500,000元", t.Text("MainPanel/yiYuanZiJingText"));
            Assert.Equal("一级丙等", t.Text("MainPanel/yiYuanDengJiText"));
        }
    }

    [Fact]
    public void SaveContinuesAfterRestart()
    {
        using (TestGame t = new TestGame())
        {
            t.NewHospital();
            t.Click("OnZhaoPinClick");
            // Three guide clicks lead to the recruitment choice; the first option costs 10,000,
            // and after the restart the funds, the 60-day recruitment and the guide step are all
            // read back from the save.
            for (int i = 0; i < 3; i++)
            {
                t.Click("ZhiDaoPanel/zhiDaoButton");
            }
            t.Click("OnZhaoPinButtonClick1");
            t.Click(YouBian);
            t.Start();
            Assert.Equal("测试医院", t.Text(CunDang + "0/yiYouCunDangGo/yiYuanNameText"));
            t.Click(CunDang + "0/OnCunDangClick");
            t.Click("OnJinRuCunDangClick");
            Assert.Equal("490,000元", t.Text("MainPanel/yiYuanZiJingText"));
            Assert.Equal("招聘中\r\n剩余60天", t.Text("MainPanel/zhaoPinTiShiGo/zhaoPinTiShiText"));
            Assert.Equal(enZhiDao.XuanZeMianShi, GameDatas.currentZhiDao);
        }
    }

    [Fact]
    public void SlotShowsTimeLineAndIsDeleted()
    {
        using (TestGame t = new TestGame())
        {
            // YiYuanShiJian(2, 12, 20) appears as year 2, 20 Dec, after the creation date, and the
            // list is padded to ten rows with the not-reached text.
            t.LoadSave(() => GameDatas.SaveYiYuanShiJianXian(new YiYuanShiJian(2, 12, 20)));
            t.LoadSave(null, 1, "乙");
            t.Start();
            t.Click(CunDang + "0/OnCunDangClick");
            Assert.Equal("测试时间线", t.Text("CunDangPanel/cunDangXiangQingGo/xiangQingYiYuanName"));
            List<string> hang = new List<string> { "第1年1月1日", "第2年12月20日" };
            while (hang.Count < 10)
            {
                hang.Add("未达成");
            }
            Assert.Equal(string.Join("\r\n", hang), t.Text(ShiJianXian));
            // Deletion asks first; once confirmed, slot 0 shows empty both at once and after a
            // restart, while slot 1 is untouched.
            t.Click("OnShanChuCunDangClick");
            Assert.Equal("删除存档后不可恢复，是否确认删除？", t.Dialog());
            t.Click(YouBian);
            Assert.True(t.Shown(CunDang + "0/meiYouCunDangGo"));
            t.Start();
            Assert.True(t.Shown(CunDang + "0/meiYouCunDangGo"));
            Assert.Equal("乙", t.Text(CunDang + "1/yiYouCunDangGo/yiYuanNameText"));
        }
    }

    [Fact]
    public void SettingsKeepSoundRestoreAndQuit()
    {
        using (TestGame t = new TestGame())
        {
            // The sound setting survives Start: turned off, the button offers to turn it on and
            // the audio source is at volume 0; turned back on, volume returns to 1.
            string yinXiao = "CunDangPanel/setPanelGo/OnSoundButtonClick/soundButtonText";
            t.Click("OnSetClick");
            Assert.Equal("关闭音效", t.Text(yinXiao));
            t.Click("OnSoundButtonClick");
            Assert.Equal("打开音效", t.Text(yinXiao));
            t.Start();
            Assert.Equal("打开音效", t.Text(yinXiao));
            Assert.Equal(0f, t.game.soundManager.audioSource.volume);
            t.Click("OnSetClick");
            t.Click("OnSoundButtonClick");
            t.Start();
            Assert.Equal("关闭音效", t.Text(yinXiao));
            Assert.Equal(1f, t.game.soundManager.audioSource.volume);

            // Restore only shows a not-available message. In the quit dialog the left button
            // cancels and the right quits, which sets Application.isQuitting and logs the
            // analytics kill call.
            t.Click("OnSetClick");
            t.Click("OnRestoreClick");
            Assert.Equal("恢复购买功能不可用！", t.Dialog());
            t.Click(YouBian);
            t.Click("OnTuiChuYouXiClick");
            Assert.Equal("确定退出游戏？", t.Dialog());
            t.Click(ZuoBian);
            Assert.False(Application.isQuitting);
            t.Click("OnTuiChuYouXiClick");
            t.Click(YouBian);
            Assert.True(Application.isQuitting);
            Assert.Contains("Umeng Analytics.onKillProcess()", StandInLog.Drain());
        }
    }

    [Fact]
    public void ActivationCodeRefusesEmptyAndWrong()
    {
        using (TestGame t = new TestGame())
        {
            // The random code is six digits and is the same after a restart, so it is kept between
            // runs; an empty or wrong activation code is refused and ads stay on.
            t.Click("OnRemoveAdClick");
            string ma = t.Text("JiHuoPanel/suiJiMaText");
            Assert.Matches(@"^随机码：\d{6}$", ma);
            t.Click("JiHuoPanel/OnJieSuoClick");
            Assert.Contains("激活码输入不能为空！", t.Dialog());
            t.Click(YouBian);
            t.Type("JiHuoPanel/jiHuoMaInput", "123456");
            t.Click("JiHuoPanel/OnJieSuoClick");
            Assert.Contains("激活码验证未通过！", t.Dialog());
            t.Click(YouBian);
            Assert.True(CommonDefine.isShowAd);
            t.Start();
            t.Click("OnRemoveAdClick");
            Assert.Equal(ma, t.Text("JiHuoPanel/suiJiMaText"));
            t.Click("JiHuoPanel/OnBackButtonClick");

            // The speed-up button opens the same activation panel with its own message and code; a
            // wrong code leaves both the bought flag and the running speed-up off.
            t.LoadSave();
            t.Click("OnJiaSuButtonClick");
            Assert.Contains("3倍加速", t.Text("JiHuoPanel/tiShiText"));
            Assert.Matches(@"^随机码：\d{6}$", t.Text("JiHuoPanel/suiJiMaText"));
            t.Type("JiHuoPanel/jiHuoMaInput", "abc");
            t.Click("JiHuoPanel/OnJieSuoClick");
            Assert.Contains("激活码验证未通过！", t.Dialog());
            Assert.False(CommonDefine.isBuyJiaSu);
            Assert.False(t.game.yiYuanShiJianManager.isJiaSu);
        }
    }

    [Fact]
    public void ClockStopsForPanelsAndWhilePaused()
    {
        using (TestGame t = new TestGame())
        {
            // A saved speed-up is not applied without its unlock.
            t.LoadSave(() =>
            {
                RiQi(60);
                GameDatas.SaveJiaSu(true);
            });
            Assert.Equal("第1年3月2日", t.Text(ShiJian));
            // Days tick once per second, so 2.95 seconds moves 2 Mar to 5 Mar, which is also the
            // unaccelerated pace.
            t.Wait(2.95f);
            Assert.Equal("第1年3月5日", t.Text(ShiJian));
            // An open panel freezes the clock and the date line gains the frozen notice; after
            // closing it the next day comes within a second.
            t.Click("OnKeShiClick");
            t.Wait(3);
            Assert.Equal("第1年3月5日\r\n时间冻结中…", t.Text(ShiJian));
            t.Click("KeShiPanel/OnBackButtonClick");
            t.Wait(1);
            Assert.Equal("第1年3月6日", t.Text(ShiJian));
            // In the background the game gets no frames.
            t.driver.Pause(true);
            t.Wait(3);
            t.driver.Pause(false);
            Assert.Equal("第1年3月6日", t.Text(ShiJian));

            // Locked, the speed-up button opens the activation panel and the days keep their pace.
            string jiaSu = "MainPanel/bottomGo/OnJiaSuButtonClick/";
            Assert.True(t.Shown(jiaSu + "jiaSuButtonGo1"));
            t.Click("OnJiaSuButtonClick");
            Assert.True(t.Shown("JiHuoPanel"));
            t.Click("JiHuoPanel/OnBackButtonClick");
            Assert.True(t.Shown(jiaSu + "jiaSuButtonGo1"));
            t.Wait(0.95f);
            Assert.Equal("第1年3月7日", t.Text(ShiJian));
        }
    }

    [Fact]
    public void SummaryPanelAndTheLastRank()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() =>
            {
                SanJiJiaDeng();
                // CheckSanJiTeDengLiRun is given exactly the required profit
                // SanJiTeDengLiRunChiXuShiJian times, so the streak is complete before the review.
                for (int i = 0; i < GameDatas.SanJiTeDengLiRunChiXuShiJian; i++)
                {
                    GameDatas.CheckSanJiTeDengLiRun(GameDatas.SanJiTeDengLiRun);
                }
                // The eight promotions before this one.
                for (int i = 2; i <= 9; i++)
                {
                    GameDatas.SaveYiYuanShiJianXian(new YiYuanShiJian(1, 1, i));
                }
            });
            t.Click("OnShuJuClick");
            // Before the end the panel's title shows the rank and today's date, and the frozen
            // flag is hidden.
            Assert.Equal("三级甲等-第1年12月19日", t.Text("TongGuanPanel/titleText"));
            Assert.False(t.Shown("TongGuanPanel/dongJieFlg"));
            t.Click("TongGuanPanel/OnBackButtonClick");
            // A doctor who joins after that click is counted in the summary.
            GameDatas.AddPlayerYiSheng(4, enZhaoPinType.SheHuiZhaoPin);
            // The tick into 20 Dec runs the review, which now grants the last rank; after the
            // dialog the summary opens by itself, titled as cleared, flagged frozen and dated 20
            // Dec.
            t.Wait(1.05f);
            Assert.Contains("成功提升为<color=#ca8f43>【三级特等】", t.Dialog());
            t.Click(YouBian);
            Assert.True(t.Shown("TongGuanPanel"));
            Assert.Equal("恭喜通关", t.Text("TongGuanPanel/titleText"));
            Assert.True(t.Shown("TongGuanPanel/dongJieFlg"));
            Assert.StartsWith("第1年12月20日\r\n", t.Text("TongGuanPanel/tongJiValueText"));
            Assert.EndsWith("\r\n1人\r\n0人\r\n0人\r\n7人", t.Text("TongGuanPanel/tongJiValueText"));
        }
    }

    [Fact]
    public void GuideLeadsNewPlayerToItsEnd()
    {
        using (TestGame t = new TestGame())
        {
            t.NewHospital();
            // The guide covers the screen: a click beside its target is refused.
            Assert.False(t.TryClick("OnKeShiClick"));
            Assert.False(t.Shown("KeShiPanel"));
            HashSet<string> buZhou = new HashSet<string>();
            // Records the step name, the part of driver.Guide() before " -> ", whenever a guide is
            // showing; the set keeps each step once however often it is seen.
            Action buZhouJiLu = () =>
            {
                string guide = t.driver.Guide();
                if (guide != string.Empty)
                {
                    buZhou.Add(guide.Substring(0, guide.IndexOf(" -> ")));
                }
            };
            // The clicks the guide asks for, in order; null marks the interview stage, where the
            // test waits two seconds for candidates and hires each one until none is left to
            // click.
            string[] dianJi =
            {
                "OnZhaoPinClick", "ZhiDaoPanel/zhiDaoButton", "ZhiDaoPanel/zhiDaoButton", "ZhiDaoPanel/zhiDaoButton",
                "OnZhaoPinButtonClick1", YouBian, YouBian, null, "OnRenYuanClick",
                "RenYuanPanel/scrollView/gridLayoutGroup/preRenYuanItem(Clone)", "RenYuanPanel/OnBackButtonClick",
                "OnMuBiaoButtonClick", YouBian, "OnKeShiClick", "KeShiPanel/scrollView/gridLayoutGroup/preKeShiItem(Clone)",
                "OnKeYanButtonClick", YouBian, "ZhiDaoPanel/zhiDaoButton", "KeShiPanel/OnBackButtonClick"
            };
            foreach (string d in dianJi)
            {
                // Recording before and after every action catches each step the guide shows,
                // including those that appear while hiring.
                buZhouJiLu();
                if (d != null)
                {
                    t.Click(d);
                    continue;
                }
                t.Wait(2);
                buZhouJiLu();
                while (t.TryClick("preMianShiRenYuanItem(Clone)"))
                {
                    buZhouJiLu();
                    t.Click("OnPinYongClick");
                    buZhouJiLu();
                }
            }
            // Nineteen distinct steps, the closing message, the End step and seven doctors on
            // staff show that the guide ran to its end.
            Assert.Equal(19, buZhou.Count);
            Assert.Equal("新手指导完成，接下来看你的了！", t.Dialog());
            Assert.Equal(enZhiDao.End, GameDatas.currentZhiDao);
            Assert.Equal(7, GameDatas.yiYuan.playerYiShengs.Count);
        }
    }

    [Fact]
    public void TipScrollsPastAfterTenDays()
    {
        using (TestGame t = new TestGame())
        {
            string tiShi = "PromptPanel/maskTransfrom/promptText";
            t.LoadSave(() => RiQi(60));
            // About ten days after loading, a tip from promptTextList appears: not yet at 9.05
            // seconds, shown by 10.05; sixty seconds later both the text and its panel are gone.
            t.Wait(9.05f);
            Assert.False(t.Shown(tiShi));
            t.Wait(1);
            Assert.True(t.Shown(tiShi));
            Assert.Contains(t.Text(tiShi), GameDatas.promptTextList);
            t.Wait(60);
            Assert.False(t.Shown(tiShi));
            Assert.False(t.Shown("PromptPanel"));
        }
    }

    [Fact]
    public void AdsAndAnalyticsReachTheirStandIns()
    {
        using (TestGame t = new TestGame())
        {
            // Creating the TestGame already logged the two InitAd calls, types 1 and 2.
            List<string> log = StandInLog.Drain();
            Assert.Contains("Android currentActivity.InitAd(1, YOUR_ADMOB_APP_ID, YOUR_BANNER_AD_UNIT_ID)", log);
            Assert.Contains("Android currentActivity.InitAd(2, YOUR_ADMOB_APP_ID, YOUR_INTERSTITIAL_AD_UNIT_ID)", log);
            t.NewHospital();
            // Drain empties the log each time, so after the new hospital's two level calls the
            // next check sees only pause, resume and quit.
            Assert.Equal(new[] { "Umeng GA.SetUserLevel(1)", "Umeng GA.StartLevel(2)" }, StandInLog.Drain());
            t.driver.Pause(true);
            t.driver.Pause(false);
            t.driver.Quit();
            Assert.Equal(new[] { "Umeng Analytics.onPause()", "Umeng Analytics.onResume()", "Umeng Analytics.onKillProcess()" }, StandInLog.Drain());
        }
    }

    [Fact]
    public void ProfitStreakGatesTheLastRank()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() =>
            {
                SanJiJiaDeng();
                // A month below the profit line starts the streak again: two months after it.
                foreach (long liRun in new[] { GameDatas.SanJiTeDengLiRun, GameDatas.SanJiTeDengLiRun, GameDatas.SanJiTeDengLiRun - 1, GameDatas.SanJiTeDengLiRun, GameDatas.SanJiTeDengLiRun })
                {
                    GameDatas.CheckSanJiTeDengLiRun(liRun);
                }
            });
            Assert.Equal(2, GameDatas.GetSanJiTeDengLiRunChiXuShiJian());
            t.Click("OnMuBiaoButtonClick");
            string muBiao = t.Dialog();
            // Splitting on the grey colour gives two parts, so exactly one goal item is greyed:
            // item 4, the profit streak of at least three months.
            Assert.Equal(2, muBiao.Split("#aaaaaa").Length);
            Assert.Contains("<color=#aaaaaa>\r\n4、医院利润指数不小于10,000,000元/月且持续时间不少于3个月", muBiao);
            t.Click(YouBian);
            // The tick into 20 Dec runs the review, which fails on that item alone and leaves the
            // rank at SanJiJiaDeng.
            t.Wait(1.05f);
            Assert.Contains("未通过审核", t.Dialog());
            Assert.Equal("三级甲等", t.Text("MainPanel/yiYuanDengJiText"));
        }
    }
}
