/*
 * Saved state of one hospital: name, rank, yiYuanZiJin, calendar, doctors keyed by ysId,
 * departments and active states. The date is derived rather than stored: yiYuanDateTimeNow is
 * rebuilt from createYiYuanDateTimeYear and yiYuanCunHuoDay, so after the empty constructor both
 * must be filled before dates are read. GetGongZiZhiFuJinE and GetAllWeiHuFeiYong sum over doctors
 * and departments, and YiYuanShengJiCheck compares them with GameDatas.yiYuanDengJiDatas for the
 * next rank.
 */
using System;
using System.Collections.Generic;

public class YiYuan
{
	public string yiYuanName;
	public enYiYuanDengJi yiYuanDengJi;
	public long yiYuanZiJin;
	public int createYiYuanDateTimeYear;
	//医院存活天数，创建当天为0
	public int yiYuanCunHuoDay;
	public enDaiChuLiShiJian daiChuLiShiJian = enDaiChuLiShiJian.NULL;
	public int shanLiangDianShu;
	public bool isHouQin;
	public bool isPoChan;

	/// <summary>
	/// A cache set only by GetYiYuanDateTimeNow; call it after changing yiYuanCunHuoDay or
	/// createYiYuanDateTimeYear.
	/// </summary>
	public DateTime yiYuanDateTimeNow;

	/// <summary>
	/// 医生ID，聘用的医生
	/// </summary>
	public Dictionary<int, YiSheng> playerYiShengs = new Dictionary<int, YiSheng>();
	public Dictionary<enKeShi, KeShi> playerkeShis = new Dictionary<enKeShi, KeShi>();
	public List<YiYuanZhuangTaiData> yiYuanZhuangTaiList = new List<YiYuanZhuangTaiData>();

	//读档用，字段由GameDatas.ReadYiYuanData填入
	public YiYuan()
	{
	}

	public YiYuan(string yiYuanName)
	{
		this.yiYuanName = yiYuanName;
		yiYuanDengJi = enYiYuanDengJi.YiJiBingDeng;
		yiYuanZiJin = 0;
		// The calendar starts on 1 January of the device's current year, as day 0.
		createYiYuanDateTimeYear = DateTime.Now.Year;
		yiYuanCunHuoDay = 0;
		foreach(enKeShi item in Enum.GetValues(typeof(enKeShi)))
		{
			if(item == enKeShi.NULL)
				continue;
			KeShi k = new KeShi();
			k.eKeShi = item;
			playerkeShis.Add(k.eKeShi, k);
		}
		GetYiYuanDateTimeNow();
	}

	//----------------------------------------医院时间----------------------------------
	public DateTime GetYiYuanDateTimeNow()
	{
		// Example: year 2024 and day 40 give 10 February 2024.
		yiYuanDateTimeNow = new DateTime(createYiYuanDateTimeYear, 1, 1).AddDays(yiYuanCunHuoDay);
		return yiYuanDateTimeNow;
	}

	public void AddYiYuanDay()
	{
		yiYuanCunHuoDay++;
		GetYiYuanDateTimeNow();
		// Each day is saved as it passes.
		GameDatas.SaveYiYuanData();
	}

	/// <summary>
	/// The save screen passes the slot's index; this hospital is the one just read from that slot.
	/// </summary>
	public YiYuanShiJian GetYiYuanCunHuoShiJian(int cunDangIndex = int.MinValue)
	{
		DateTime now = GetYiYuanDateTimeNow();
		// Created in 2024 and now 5 March 2025 gives year 2, month 3, day 5.
		return new YiYuanShiJian(now.Year - createYiYuanDateTimeYear + 1, now.Month, now.Day);
	}

	//----------------------------------------医院资金----------------------------------
	public void ChangeShanLiangDianShu(int change)
	{
		shanLiangDianShu += change;
		GameDatas.SaveYiYuanData();
	}

	//治愈一名该等级疾病病人的收益
	public long GetZhiYuShouYi(int jiBingDengJi)
	{
		return GameDatas.zhiYuShouYis[jiBingDengJi];
	}

	public long GetGongZiZhiFuJinE()
	{
		long gongZi = 0;
		foreach(KeyValuePair<int, YiSheng> kp in playerYiShengs)
		{
			// Each doctor's current pay, including any isLieTouZhaoPin rate.
			gongZi += kp.Value.GetYiShengXinZi();
		}
		return gongZi;
	}

	public long GetAllWeiHuFeiYong()
	{
		long weiHuFeiYong = 0;
		foreach(KeyValuePair<enKeShi, KeShi> kp in playerkeShis)
		{
			weiHuFeiYong += kp.Value.GetWeiHuFeiYong();
		}
		return weiHuFeiYong;
	}

	//----------------------------------------医院等级----------------------------------

	/// <summary>
	/// The review items for the next rank, in the order MainPanel lists them: 0 departments at the
	/// level, 1 research levels, 2 a doctor of the title in the hospital, 3 (only where the rank asks
	/// it) a doctor of the title in every department. Null at the top rank.
	/// </summary>
	public Dictionary<int, bool> YiYuanShengJiCheck()
	{
		if(yiYuanDengJi == enYiYuanDengJi.SanJiTeDeng)
			return null;

		// The review uses the table row for the enum value after the current rank.
		YiYuanDengJiData dengJiData = GameDatas.yiYuanDengJiDatas[yiYuanDengJi + 1];
		Dictionary<int, bool> shengJiCheck = new Dictionary<int, bool>();

		int keShiShuLiang = 0;
		bool isKeYan = true;
		foreach(KeyValuePair<enKeShi, KeShi> kp in playerkeShis)
		{
			// Example: if the next rank asks 3 departments at keShiDengJi and only 2 are there,
			// item 0 is false; item 1 needs every department at keYanDengJi or above.
			if(kp.Value.keShiDengJi >= dengJiData.keShiDengJi)
				keShiShuLiang++;
			if(kp.Value.keYanDengJi < dengJiData.keYanDengJi)
				isKeYan = false;
		}
		shengJiCheck.Add(0, keShiShuLiang >= dengJiData.keShiDengJiShuLiang);
		shengJiCheck.Add(1, isKeYan);

		// A NULL title in the table needs no doctor; otherwise one doctor at or above it anywhere
		// passes item 2.
		bool isYiYuanZhiCheng = dengJiData.maxLinChuangZhiCheng == enLinChuangZhiCheng.NULL;
		foreach(KeyValuePair<int, YiSheng> kp in playerYiShengs)
		{
			if(kp.Value.linChuangZhiCheng >= dengJiData.maxLinChuangZhiCheng)
			{
				isYiYuanZhiCheng = true;
				break;
			}
		}
		shengJiCheck.Add(2, isYiYuanZhiCheng);

		if(dengJiData.keShiMaxLinChuangZhiCheng != enLinChuangZhiCheng.NULL)
		{
			bool isKeShiZhiCheng = true;
			foreach(KeyValuePair<enKeShi, KeShi> kp in playerkeShis)
			{
				YiSheng yiSheng = kp.Value.GetMaxLinChuangZhiChengYiSheng();
				// A department with no doctor fails item 3.
				if(yiSheng == null || yiSheng.linChuangZhiCheng < dengJiData.keShiMaxLinChuangZhiCheng)
				{
					isKeShiZhiCheng = false;
					break;
				}
			}
			shengJiCheck.Add(3, isKeShiZhiCheng);
		}
		return shengJiCheck;
	}

	public void YiYuanDengJiTiSheng()
	{
		// The rank goes up unconditionally, so any review must happen before this call.
		yiYuanDengJi++;
		GameDatas.SaveYiYuanData();
		GameDatas.SaveYiYuanShiJianXian(GetYiYuanCunHuoShiJian());
	}
}
