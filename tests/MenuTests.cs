using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
    const string CunDang = "CunDangPanel/cunDangGridGo/";
    const string ShiJianXian = "CunDangPanel/cunDangXiangQingGo/yiYuanShiJianXianText";
    const string YouBian = "SelectPanel/OnRightButtonClick";
    const string ZuoBian = "SelectPanel/OnLeftButtonClick";
    const string ShiJian = "MainPanel/yiYuanShiJianText";

    // Day 0 is 1 Jan 2001, so dates do not hang on the year the test runs in.
    static void RiQi(int day)
    {
        GameDatas.yiYuan.createYiYuanDateTimeYear = 2001;
        GameDatas.yiYuan.yiYuanCunHuoDay = day;
        GameDatas.yiYuan.GetYiYuanDateTimeNow();
    }

    // 19 Dec at SanJiJiaDeng with every item of the last rank's review met (YiYuanDengJiDatas row 9):
    // all 7 departments ShiJieJi with research 10, a ZhuRenYiShi in each.
    static void SanJiJiaDeng()
    {
        RiQi(352);
        GameDatas.yiYuan.yiYuanDengJi = enYiYuanDengJi.SanJiJiaDeng;
        GameDatas.yiYuan.yiYuanZiJin = 100000000;
        foreach (KeShi keShi in GameDatas.yiYuan.playerkeShis.Values)
        {
            keShi.keShiDengJi = enKeShiDengJi.ShiJieJi;
            keShi.keYanDengJi = 10;
        }
        GameDatas.SavePlayerKeShiData();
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
            Assert.Null(t.driver.Find(CunDang + "4"));
        }
    }

    [Fact]
    public void NewHospitalChecksItsName()
    {
        using (TestGame t = new TestGame())
        {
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
            t.LoadSave(() => GameDatas.SaveYiYuanShiJianXian(new YiYuanShiJian(2, 12, 20)));
            t.Start();
            t.Click(CunDang + "0/OnCunDangClick");
            Assert.Equal("测试时间线", t.Text("CunDangPanel/cunDangXiangQingGo/xiangQingYiYuanName"));
            List<string> hang = new List<string> { "第1年1月1日", "第2年12月20日" };
            while (hang.Count < 10)
            {
                hang.Add("未达成");
            }
            Assert.Equal(string.Join("\r\n", hang), t.Text(ShiJianXian));
            t.Click("OnShanChuCunDangClick");
            Assert.Equal("删除存档后不可恢复，是否确认删除？", t.Dialog());
            t.Click(YouBian);
            Assert.True(t.Shown(CunDang + "0/meiYouCunDangGo"));
        }
    }

    [Fact]
    public void SettingsKeepSoundRestoreAndQuit()
    {
        using (TestGame t = new TestGame())
        {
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
    public void ClockStopsForPanelsAndSpeedsUp()
    {
        using (TestGame t = new TestGame())
        {
            CommonDefine.isBuyJiaSu = true;
            t.LoadSave(() => RiQi(60));
            Assert.Equal("第1年3月2日", t.Text(ShiJian));
            t.Wait(2.95f);
            Assert.Equal("第1年3月5日", t.Text(ShiJian));
            t.Click("OnKeShiClick");
            t.Wait(3);
            Assert.Equal("第1年3月5日\r\n时间冻结中…", t.Text(ShiJian));
            t.Click("KeShiPanel/OnBackButtonClick");
            t.Wait(1);
            Assert.Equal("第1年3月6日", t.Text(ShiJian));

            string jiaSu = "MainPanel/bottomGo/OnJiaSuButtonClick/";
            Assert.True(t.Shown(jiaSu + "jiaSuButtonGo1"));
            t.Click("OnJiaSuButtonClick");
            Assert.True(t.Shown(jiaSu + "jiaSuButtonGo2"));
            t.Start();
            t.Click(CunDang + "0/OnCunDangClick");
            t.Click("OnJinRuCunDangClick");
            Assert.True(t.Shown(jiaSu + "jiaSuButtonGo2"));
            t.Wait(0.95f);
            Assert.Equal("第1年3月9日", t.Text(ShiJian));
            t.Click("OnJiaSuButtonClick");
            Assert.True(t.Shown(jiaSu + "jiaSuButtonGo1"));
            Assert.False(GameDatas.IsJiaSu());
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
            Assert.Equal("三级甲等-第1年12月19日", t.Text("TongGuanPanel/titleText"));
            Assert.False(t.Shown("TongGuanPanel/dongJieFlg"));
            t.Click("TongGuanPanel/OnBackButtonClick");
            t.Wait(1.05f);
            Assert.Contains("成功提升为<color=#ca8f43>【三级特等】", t.Dialog());
            t.Click(YouBian);
            Assert.True(t.Shown("TongGuanPanel"));
            Assert.Equal("恭喜通关", t.Text("TongGuanPanel/titleText"));
            Assert.True(t.Shown("TongGuanPanel/dongJieFlg"));
            Assert.StartsWith("第1年12月20日\r\n", t.Text("TongGuanPanel/tongJiValueText"));
        }
    }

    [Fact]
    public void GuideLeadsNewPlayerToItsEnd()
    {
        using (TestGame t = new TestGame())
        {
            t.NewHospital();
            HashSet<string> buZhou = new HashSet<string>();
            Action buZhouJiLu = () =>
            {
                string guide = t.driver.Guide();
                if (guide != string.Empty)
                {
                    buZhou.Add(guide.Substring(0, guide.IndexOf(" -> ")));
                }
            };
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
            List<string> log = StandInLog.Drain();
            Assert.Contains("Android currentActivity.InitAd(1, YOUR_ADMOB_APP_ID, YOUR_BANNER_AD_UNIT_ID)", log);
            Assert.Contains("Android currentActivity.InitAd(2, YOUR_ADMOB_APP_ID, YOUR_INTERSTITIAL_AD_UNIT_ID)", log);
            t.NewHospital();
            Assert.Equal(new[] { "Umeng GA.SetUserLevel(1)", "Umeng GA.StartLevel(2)" }, StandInLog.Drain());
            t.driver.Pause(true);
            t.driver.Pause(false);
            t.driver.Quit();
            Assert.Equal(new[] { "Umeng Analytics.onPause()", "Umeng Analytics.onResume()", "Umeng Analytics.onKillProcess()" }, StandInLog.Drain());

            CommonDefine.isShowAd = false;
            t.Start();
            Assert.DoesNotContain(StandInLog.Drain(), s => s.Contains("InitAd"));
            t.Click("OnRemoveAdClick");
            Assert.Equal("去除广告功能已解锁，无需再次解锁！", t.Dialog());
        }
    }

    [Fact]
    public void SaveIsReadBackFieldForField()
    {
        using (TestGame t = new TestGame())
        {
            DateTime d = new DateTime(2001, 4, 5);
            t.LoadSave(() =>
            {
                YiYuan y = GameDatas.yiYuan;
                RiQi(100);
                y.yiYuanDengJi = enYiYuanDengJi.ErJiYiDeng;
                y.yiYuanZiJin = 1234567;
                y.daiChuLiShiJian = enDaiChuLiShiJian.HouQinYuSuan;
                y.shanLiangDianShu = 7;
                y.isHouQin = true;
                y.isPoChan = true;
                GameDatas.AddPlayerYiSheng(13, enZhaoPinType.SheHuiZhaoPin);
                YiSheng ys = y.playerYiShengs[13];
                ys.linChuangZhiCheng = enLinChuangZhiCheng.FuZhuRenYiShi;
                ys.jiaoXueZhiCheng = enJiaoXueZhiCheng.FuJiaoShou;
                ys.isZuoZhen = false;
                ys.chuShengShiJian = d.AddYears(-50);
                ys.zhiWuGongZuoStartTime = d.AddYears(-3);
                ys.isBaoMing = true;
                ys.isLieTouZhaoPin = true;
                ys.peiYangStartTime = d.AddDays(1);
                ys.peiYangCiShu = 3;
                ys.zhiLiaoBingRenDatas[2] = 5;
                GameDatas.SavePlayerYiShengData();
                GameDatas.SaveBingRenDatas();
                KeShi k = y.playerkeShis[enKeShi.WaiKe];
                k.keShiDengJi = enKeShiDengJi.ShengJi;
                k.keYanDengJi = 4;
                k.keShiShengWang = 33;
                k.keYanStartDateTime = d.AddDays(2);
                k.isCeLue = true;
                GameDatas.SavePlayerKeShiData();
                y.yiYuanZhuangTaiList.Add(new YiYuanZhuangTaiData(enYiYuanZhuangTai.AddGongZuoQiangDu, enShiJianType.ZiRanZaiHai, d, new List<string> { "8", "DiZhen", "Zhong" }));
                y.yiYuanZhuangTaiList.Add(new YiYuanZhuangTaiData(enYiYuanZhuangTai.ShengWangJiangDi, enShiJianType.LingDaoShiCha, d.AddDays(3), new List<string> { "0.5" }));
                GameDatas.SaveYiYuanZhuangTaiData();
                GameDatas.tongJi.tongJi_Month[enKeShi.ErKe][enTongJiType.BingRenZhiYu][3] = 9;
                GameDatas.SaveTongJi(true);
                GameDatas.tongJi.tongJi_Month[enKeShi.ErKe][enTongJiType.BingRenZhiYu][3] = 4;
                GameDatas.SaveTongJi(false);
                GameDatas.tongGuanTongJi.keYanFeiYong = "4321";
                GameDatas.tongGuanTongJi.zhuRenYiShi = "2";
                GameDatas.SaveTongGuanTongJiData();
                GameDatas.CheckSanJiTeDengLiRun(GameDatas.SanJiTeDengLiRun);
            }, 1, "存档");

            YiYuan r = GameDatas.yiYuan;
            Assert.Equal("存档", r.yiYuanName);
            Assert.Equal(enYiYuanDengJi.ErJiYiDeng, r.yiYuanDengJi);
            Assert.Equal(1234567, r.yiYuanZiJin);
            Assert.Equal(new DateTime(2001, 4, 11), r.yiYuanDateTimeNow);
            Assert.Equal(enDaiChuLiShiJian.HouQinYuSuan, r.daiChuLiShiJian);
            Assert.Equal(7, r.shanLiangDianShu);
            Assert.True(r.isHouQin);
            Assert.True(r.isPoChan);

            YiSheng ys2 = Assert.Single(r.playerYiShengs.Values);
            Assert.Equal(new object[] { 13, enLinChuangZhiCheng.FuZhuRenYiShi, enJiaoXueZhiCheng.FuJiaoShou, false, d.AddYears(-50), d.AddYears(-3), true, true, d.AddDays(1), 3, 5 },
                new object[] { ys2.ysId, ys2.linChuangZhiCheng, ys2.jiaoXueZhiCheng, ys2.isZuoZhen, ys2.chuShengShiJian, ys2.zhiWuGongZuoStartTime, ys2.isBaoMing, ys2.isLieTouZhaoPin, ys2.peiYangStartTime, ys2.peiYangCiShu, ys2.zhiLiaoBingRenDatas[2] });

            KeShi k2 = r.playerkeShis[enKeShi.WaiKe];
            Assert.Equal(new object[] { enKeShiDengJi.ShengJi, 4, 33, d.AddDays(2), true },
                new object[] { k2.keShiDengJi, k2.keYanDengJi, k2.keShiShengWang, k2.keYanStartDateTime, k2.isCeLue });
            Assert.Equal(enKeShiDengJi.XianJi, r.playerkeShis[enKeShi.NeiKe].keShiDengJi);

            Assert.Equal(2, r.yiYuanZhuangTaiList.Count);
            YiYuanZhuangTaiData z = r.yiYuanZhuangTaiList[0];
            Assert.Equal(new object[] { enYiYuanZhuangTai.AddGongZuoQiangDu, enShiJianType.ZiRanZaiHai, d, "8,DiZhen,Zhong" },
                new object[] { z.yiYuanZhuangTai, z.shiJianType, z.zhuangTaiStartDateTime, string.Join(",", z.canShuList) });
            z = r.yiYuanZhuangTaiList[1];
            Assert.Equal(new object[] { enYiYuanZhuangTai.ShengWangJiangDi, enShiJianType.LingDaoShiCha, d.AddDays(3), "0.5" },
                new object[] { z.yiYuanZhuangTai, z.shiJianType, z.zhuangTaiStartDateTime, string.Join(",", z.canShuList) });

            Assert.Equal(9, GameDatas.tongJi.tongJi_Month2[enKeShi.ErKe][enTongJiType.BingRenZhiYu][3]);
            Assert.Equal(4, GameDatas.tongJi.tongJi_Month[enKeShi.ErKe][enTongJiType.BingRenZhiYu][3]);
            Assert.Equal("4321", GameDatas.tongGuanTongJi.keYanFeiYong);
            Assert.Equal("2", GameDatas.tongGuanTongJi.zhuRenYiShi);
            Assert.Equal("500000", GameDatas.tongGuanTongJi.kaiFaZheZiJin);
            Assert.Equal(1, GameDatas.GetSanJiTeDengLiRunChiXuShiJian());
        }
    }

    [Fact]
    public void DeletingOneSlotLeavesTheOthers()
    {
        using (TestGame t = new TestGame())
        {
            t.LoadSave(() => GameDatas.AddPlayerYiSheng(4, enZhaoPinType.SheHuiZhaoPin), 0, "甲");
            t.LoadSave(() => GameDatas.AddPlayerYiSheng(2, enZhaoPinType.SheHuiZhaoPin), 1, "乙");
            t.Start();
            t.Click(CunDang + "0/OnCunDangClick");
            t.Click("OnShanChuCunDangClick");
            t.Click(ZuoBian);
            t.Click("CunDangPanel/cunDangXiangQingGo/OnBackButtonClick");
            Assert.Equal("甲", t.Text(CunDang + "0/yiYouCunDangGo/yiYuanNameText"));
            t.Click(CunDang + "0/OnCunDangClick");
            t.Click("OnShanChuCunDangClick");
            t.Click(YouBian);
            t.Start();
            Assert.True(t.Shown(CunDang + "0/meiYouCunDangGo"));
            Assert.Equal("乙", t.Text(CunDang + "1/yiYouCunDangGo/yiYuanNameText"));
            t.Click(CunDang + "1/OnCunDangClick");
            Assert.StartsWith("第1年1月1日\r\n未达成", t.Text(ShiJianXian));
            t.Click("OnJinRuCunDangClick");
            Assert.Equal(new[] { 2 }, GameDatas.yiYuan.playerYiShengs.Keys);

            // A new hospital in the emptied slot keeps nothing of the deleted one.
            t.Click("OnMuBiaoButtonClick");
            t.Click(ZuoBian);
            t.NewHospital(0, "丙");
            Assert.Empty(GameDatas.yiYuan.playerYiShengs);
            Assert.Equal(enZhiDao.DianJiZhaoPinAnNiu, GameDatas.currentZhiDao);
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
            t.Wait(1.05f);
            Assert.Contains("未通过审核", t.Dialog());
            Assert.Equal("三级甲等", t.Text("MainPanel/yiYuanDengJiText"));
        }
    }
}
