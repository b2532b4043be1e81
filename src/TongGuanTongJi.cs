/*
 * Holds run-wide totals in private int or long fields, each exposed as a string property whose
 * getter formats the number and whose setter parses it, so a non-numeric value makes the setter
 * throw. SaveZiJinChange picks the property to add to by the name of an enTongGuanTongJiZiJinType
 * value through reflection. SaveTongGuanData recomputes the snapshot totals and the
 * per-linChuangZhiCheng counts from GameDatas, then saves through
 * GameDatas.SaveTongGuanTongJiData. Every update and save method returns without effect while
 * GameDatas.yiYuan.yiYuanDengJi is SanJiTeDeng.
 */
using System.Collections.Generic;

public class TongGuanTongJi {
	
	/// <summary>
	/// Each backing field ends in 2, and its string property carries the same name without it, e.g.
	/// keYanFeiYong wraps keYanFeiYong2.
	/// </summary>
	private int jieZhenBingRenShu2;
	public string jieZhenBingRenShu {
		get{
			 return jieZhenBingRenShu2.ToString();
		}
		set{ 
			jieZhenBingRenShu2 = int.Parse (value);
		}
	}
	
	
	private int zhiYuBingRenShu2;
	public string zhiYuBingRenShu {
		get{
			 return zhiYuBingRenShu2.ToString();
		}
		set{ 
			zhiYuBingRenShu2 = int.Parse (value);
		}
	}
	
	
	private long zhiYuShouYi2;
	public string zhiYuShouYi {
		get{
			 return zhiYuShouYi2.ToString();
		}
		set{ 
			zhiYuShouYi2 = long.Parse (value);
		}
	}


	private long lianHeHuiZhenShouYi2;
	public string lianHeHuiZhenShouYi {
		get{
			 return lianHeHuiZhenShouYi2.ToString();
		}
		set{ 
			lianHeHuiZhenShouYi2 = long.Parse (value);
		}
	}
	
	
	private long kaiFaZheZiJin2;
	public string kaiFaZheZiJin {
		get{
			 return kaiFaZheZiJin2.ToString();
		}
		set{ 
			kaiFaZheZiJin2 = long.Parse (value);
		}
	}
	
	
	private long zhaoPinFeiYong2;
	public string zhaoPinFeiYong {
		get{
			 return zhaoPinFeiYong2.ToString();
		}
		set{ 
			zhaoPinFeiYong2 = long.Parse (value);
		}
	}
	
	
	/// <summary>
	/// SaveZiJinChange reaches this property and kuoJianFeiYong below through enum values of the
	/// same names, as passed by KeShi.StartKeYan and KeShi.StartKuoJian.
	/// </summary>
	private long keYanFeiYong2;
	public string keYanFeiYong {
		get{
			 return keYanFeiYong2.ToString();
		}
		set{ 
			keYanFeiYong2 = long.Parse (value);
		}
	}
	
	
	private long kuoJianFeiYong2;
	public string kuoJianFeiYong {
		get{
			 return kuoJianFeiYong2.ToString();
		}
		set{ 
			kuoJianFeiYong2 = long.Parse (value);
		}
	}
	
	
	private long weiHuZongFeiYong2;
	public string weiHuZongFeiYong {
		get{
			 return weiHuZongFeiYong2.ToString();
		}
		set{ 
			weiHuZongFeiYong2 = long.Parse (value);
		}
	}
	
	
	private long ceLueFeiYong2;
	public string ceLueFeiYong {
		get{
			 return ceLueFeiYong2.ToString();
		}
		set{ 
			ceLueFeiYong2 = long.Parse (value);
		}
	}
	
	
	private long gongZiFeiYong2;
	public string gongZiFeiYong {
		get{
			 return gongZiFeiYong2.ToString();
		}
		set{ 
			gongZiFeiYong2 = long.Parse (value);
		}
	}
	
	
	private long houQinFeiYong2;
	public string houQinFeiYong {
		get{
			 return houQinFeiYong2.ToString();
		}
		set{ 
			houQinFeiYong2 = long.Parse (value);
		}
	}
	
	
	private long peiYangFeiYong2;
	public string peiYangFeiYong {
		get{
			 return peiYangFeiYong2.ToString();
		}
		set{ 
			peiYangFeiYong2 = long.Parse (value);
		}
	}
	
	
	private long jieGuFeiYong2;
	public string jieGuFeiYong {
		get{
			 return jieGuFeiYong2.ToString();
		}
		set{ 
			jieGuFeiYong2 = long.Parse (value);
		}
	}
	
	
	private long shiGuPeiChangJin2;
	public string shiGuPeiChangJin {
		get{
			 return shiGuPeiChangJin2.ToString();
		}
		set{ 
			shiGuPeiChangJin2 = long.Parse (value);
		}
	}
	
	
	private long yiLaoPeiChangJin2;
	public string yiLaoPeiChangJin {
		get{
			 return yiLaoPeiChangJin2.ToString();
		}
		set{ 
			yiLaoPeiChangJin2 = long.Parse (value);
		}
	}
	

	/// <summary>
	/// Along with weiHuFeiYong and shouYiZhiShu, this is overwritten by each SaveTongGuanData
	/// rather than accumulated.
	/// </summary>
	private long gongZiZhiChu2;
	public string gongZiZhiChu {
		get{
			 return gongZiZhiChu2.ToString();
		}
		set{ 
			gongZiZhiChu2 = long.Parse (value);
		}
	}

	private long weiHuFeiYong2;
	public string weiHuFeiYong {
		get{
			 return weiHuFeiYong2.ToString();
		}
		set{ 
			weiHuFeiYong2 = long.Parse (value);
		}
	}
	
	private long shouYiZhiShu2;
	public string shouYiZhiShu {
		get{
			 return shouYiZhiShu2.ToString();
		}
		set{ 
			shouYiZhiShu2 = long.Parse (value);
		}
	}
	
	/// <summary>
	/// This and the next three fields count YiSheng per linChuangZhiCheng and are rebuilt from zero
	/// by each SaveTongGuanData.
	/// </summary>
	private int zhuYuanYiShi2;
	public string zhuYuanYiShi {
		get{
			 return zhuYuanYiShi2.ToString();
		}
		set{ 
			zhuYuanYiShi2 = int.Parse (value);
		}
	}
	
	private int zhuZhiYiShi2;
	public string zhuZhiYiShi {
		get{
			 return zhuZhiYiShi2.ToString();
		}
		set{ 
			zhuZhiYiShi2 = int.Parse (value);
		}
	}
	
	
	private int fuZhuRenYiShi2;
	public string fuZhuRenYiShi {
		get{
			 return fuZhuRenYiShi2.ToString();
		}
		set{ 
			fuZhuRenYiShi2 = int.Parse (value);
		}
	}
	
	
	private int zhuRenYiShi2;
	public string zhuRenYiShi {
		get{
			 return zhuRenYiShi2.ToString();
		}
		set{ 
			zhuRenYiShi2 = int.Parse (value);
		}
	}

	public void AddJieZhenBingRenShu(int shuLiang)
	{
		if(GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.SanJiTeDeng)
			return;

		jieZhenBingRenShu2 += shuLiang;
	}
	
	public void AddZhiYuBingRenShu(int shuLiang)
	{
		if(GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.SanJiTeDeng)
			return;

		zhiYuBingRenShu2 += shuLiang;
	}
	
	public void SaveZiJinChange(long shuLiang,enTongGuanTongJiZiJinType ziJinType)
	{
		if(GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.SanJiTeDeng)
			return;

		// Reads the property on GameDatas.tongGuanTongJi, not necessarily this instance, parses
		// its text to long and writes the sum back as text, e.g. 500 plus -200 stores 300; an enum
		// value with no matching property makes GetProperty return null and the call throws.
		long ziJinValue = long.Parse(typeof(TongGuanTongJi).GetProperty(ziJinType.ToString()).GetValue(GameDatas.tongGuanTongJi,null).ToString());
		ziJinValue += shuLiang;
		typeof(TongGuanTongJi).GetProperty (ziJinType.ToString()).SetValue (GameDatas.tongGuanTongJi, ziJinValue.ToString(), null);	
	}
	
	public void SaveTongGuanData()
	{
		if(GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.SanJiTeDeng)
			return;

		//同时刷新除医师职称统计外的数据
		gongZiZhiChu2 = weiHuFeiYong2 = shouYiZhiShu2 = 0;
		// Summed over every KeShi, so these totals describe the current state rather than a
		// running total.
		foreach(KeyValuePair<enKeShi,KeShi> kp in GameDatas.yiYuan.playerkeShis)
		{
			gongZiZhiChu2 += kp.Value.GetKeShiGongZi();
			weiHuFeiYong2 += kp.Value.GetWeiHuFeiYong();
			shouYiZhiShu2 += GameDatas.tongJi.GetShangYueShouYi(kp.Value.eKeShi);
		}
		
		zhuYuanYiShi2 = zhuZhiYiShi2 = fuZhuRenYiShi2 = zhuRenYiShi2 = 0;
		// YiSheng whose linChuangZhiCheng is none of these four values are not counted.
		foreach(KeyValuePair<int,YiSheng> kp in GameDatas.yiYuan.playerYiShengs)
		{
			if(kp.Value.linChuangZhiCheng == enLinChuangZhiCheng.ZhuYuanYiShi)
				zhuYuanYiShi2 ++;
			else if(kp.Value.linChuangZhiCheng == enLinChuangZhiCheng.ZhuZhiYiShi)
				zhuZhiYiShi2 ++;
			else if(kp.Value.linChuangZhiCheng == enLinChuangZhiCheng.FuZhuRenYiShi)
				fuZhuRenYiShi2 ++;
			else if(kp.Value.linChuangZhiCheng == enLinChuangZhiCheng.ZhuRenYiShi)
				zhuRenYiShi2 ++;
		}

		GameDatas.SaveTongGuanTongJiData ();
	}
}
