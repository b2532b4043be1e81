/*
 * Counts events per enKeShi and enTongJiType: DoTongJi adds one to this month's count for a
 * jiBingDengJi level and to the day's count for the type alone. tongJi_ShangYue keeps the previous
 * month for GetShangYueShouYi, and the day counts feed DoKeShiShengWang until InitTongJiDay clears
 * them.
 */
using System;
using System.Collections.Generic;

public class TongJi
{
	/// <summary>
	/// 本月统计：科室，统计类型，疾病等级，人数
	/// </summary>
	public Dictionary<enKeShi, Dictionary<enTongJiType, Dictionary<int, int>>> tongJi_Month;
	/// <summary>
	/// 上月统计
	/// </summary>
	public Dictionary<enKeShi, Dictionary<enTongJiType, Dictionary<int, int>>> tongJi_ShangYue;

	//当天统计：科室，统计类型，人数
	private Dictionary<enKeShi, Dictionary<enTongJiType, int>> tongJi_Day;

	public TongJi()
	{
		tongJi_Month = NewTongJiMonth();
		tongJi_ShangYue = NewTongJiMonth();
		InitTongJiDay();
	}

	// Every department but NULL gets every statistic type, as ReadTongJi and TongJiPanel expect.
	static Dictionary<enKeShi, Dictionary<enTongJiType, Dictionary<int, int>>> NewTongJiMonth()
	{
		Dictionary<enKeShi, Dictionary<enTongJiType, Dictionary<int, int>>> tongJiMonth = new Dictionary<enKeShi, Dictionary<enTongJiType, Dictionary<int, int>>>();
		foreach(enKeShi ks in Enum.GetValues(typeof(enKeShi)))
		{
			if(ks == enKeShi.NULL)
				continue;
			Dictionary<enTongJiType, Dictionary<int, int>> keShiTongJi = new Dictionary<enTongJiType, Dictionary<int, int>>();
			foreach(enTongJiType tongJiType in Enum.GetValues(typeof(enTongJiType)))
			{
				keShiTongJi.Add(tongJiType, new Dictionary<int, int>());
			}
			tongJiMonth.Add(ks, keShiTongJi);
		}
		return tongJiMonth;
	}

	public void DoTongJi(enKeShi ks, enTongJiType tongJiType, int jiBingDengJi)
	{
		// Month tables exist for every department but NULL, so enKeShi.NULL throws
		// KeyNotFoundException here; the day table is built lazily instead.
		Dictionary<int, int> tongJi = tongJi_Month[ks][tongJiType];
		if(tongJi.ContainsKey(jiBingDengJi))
			tongJi[jiBingDengJi]++;
		else
			tongJi.Add(jiBingDengJi, 1);

		if(!tongJi_Day.ContainsKey(ks))
			tongJi_Day.Add(ks, new Dictionary<enTongJiType, int>());
		if(tongJi_Day[ks].ContainsKey(tongJiType))
			tongJi_Day[ks][tongJiType]++;
		else
			tongJi_Day[ks].Add(tongJiType, 1);
	}

	public void InitTongJiDay()
	{
		tongJi_Day = new Dictionary<enKeShi, Dictionary<enTongJiType, int>>();
	}

	public void InitTongJiMonth()
	{
		// A new dictionary: the old one has just become tongJi_ShangYue.
		tongJi_Month = NewTongJiMonth();
	}

	//上月科室收益
	public long GetShangYueShouYi(enKeShi ks)
	{
		long shouYi = 0;
		// Price times count per level: 3 cures at level 2 priced 500 add 1500.
		foreach(KeyValuePair<int, int> kp in tongJi_ShangYue[ks][enTongJiType.BingRenZhiYu])
		{
			shouYi += GameDatas.yiYuan.GetZhiYuShouYi(kp.Key) * kp.Value;
		}
		return shouYi;
	}

	//当天治愈的病人增加科室声望
	public void DoKeShiShengWang()
	{
		foreach(KeyValuePair<enKeShi, KeShi> kp in GameDatas.yiYuan.playerkeShis)
		{
			// Only departments in playerkeShis with at least one cure today are passed on, with
			// that day's cure count.
			if(!tongJi_Day.ContainsKey(kp.Key) || !tongJi_Day[kp.Key].ContainsKey(enTongJiType.BingRenZhiYu))
				continue;
			GameDatas.AddKeShiShengWang(kp.Value, tongJi_Day[kp.Key][enTongJiType.BingRenZhiYu]);
		}
	}
}
