/*
 * Simulates one KeShi each time DoJieZhenBingRen runs. It draws a random number of new arrivals,
 * each keyed by a JiBing level. It hands them to the isZuoZhen YiSheng of this KeShi, using
 * YouXianZhiLiao or RandomZhiLiao as isCeLue chooses. It then returns the sum of every YiSheng's
 * DoBingRenChuYuan income. The rest of the class runs a KeYan round measured in game days and
 * rolls its success, prices upkeep and upgrades, settles JiaoXue results and splits extra
 * gongZuoQiangDu. Most inputs are read from GameDatas, and methods that change the public fields
 * save them through GameDatas.SavePlayerKeShiData.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class KeShi
{
	/// <summary>
	/// Compared with each YiSheng's ekeShi to decide which entries of
	/// GameDatas.yiYuan.playerYiShengs belong to this KeShi.
	/// </summary>
	public enKeShi eKeShi;
	/// <summary>
	/// Its byte value feeds the arrival count, the upkeep cost and the upgrade cost; StartKuoJian
	/// raises it one step and refuses at ShiJieJi.
	/// </summary>
	public enKeShiDengJi keShiDengJi = enKeShiDengJi.XianJi;
	/// <summary>
	/// DateTime.MinValue means no KeYan round is running; any other value is the game date
	/// StartKeYan recorded.
	/// </summary>
	public DateTime keYanStartDateTime = DateTime.MinValue;
	/// <summary>
	/// Raises the arrival count by 10 per level, decides which JiBing levels get the cure bonus,
	/// and sets the length, cost and success table entry of the next round.
	/// </summary>
	public int keYanDengJi;
	public int keShiShengWang;
	/// <summary>
	/// true selects YouXianZhiLiao, false selects RandomZhiLiao.
	/// </summary>
	public bool isCeLue;
	
	//----------------------------------------接诊病人----------------------------------
	public long DoJieZhenBingRen()
	{
		// With no isZuoZhen YiSheng nothing is distributed and 0 is returned; this guard also
		// keeps both distribution methods from indexing an empty list in their final pass.
		if(GetKeShiZuoZhenYiShengs().Count == 0)
			return 0;
		
		// Key is a JiBing level starting at 1, value is how many arrivals have that level.
		Dictionary<int,int> bingRenDatas = new Dictionary<int, int> ();
		
		double[] bingRenDengJiGaiLvs = GameDatas.GetJiBingDengJiGaiLvs (this).ToArray();
		int shuLiang = GetXinBingRenShuLiang ();
		for(int i=0;i<shuLiang;i++)
		{
			// The hit index is shifted by one so keys are 1-based; e.g. index 2 becomes level 3.
			int bingZhongId = CommonDefine.RandomHit (bingRenDengJiGaiLvs) + 1;
			GameDatas.tongJi.DoTongJi (eKeShi, enTongJiType.JieDaiBingRen, bingZhongId);
			if(bingRenDatas.ContainsKey(bingZhongId))
				bingRenDatas[bingZhongId]++;
			else
				bingRenDatas.Add (bingZhongId, 1);
		}

		if(isCeLue)
		{
			YouXianZhiLiao(bingRenDatas);
		}else
		{
			RandomZhiLiao (bingRenDatas);
		}	

		// Income is summed over every YiSheng of this KeShi, including those that are not
		// isZuoZhen.
		return DoBingRenChuYuanCheck();
	}

	/// <summary>
	/// Round-robin with no level priority: YiSheng below GetManGongZuoQiangDu take arrivals in
	/// descending linChuangZhiCheng order, each dropping out once it reaches the cap. Whatever is
	/// left once all are capped is spread over every isZuoZhen YiSheng without regard to the cap.
	/// </summary>
	void RandomZhiLiao(Dictionary<int,int> bingRenDatas)
	{
		List<YiSheng> randomZhiLiaoYiShengs = new List<YiSheng> ();
		List<YiSheng> zuoZhenYiSheng = new List<YiSheng> ();//用于循环时删除已经忙碌的医生
		foreach(KeyValuePair<int,YiSheng> kp in GameDatas.yiYuan.playerYiShengs)
		{
			if(kp.Value.ekeShi != eKeShi || !kp.Value.isZuoZhen)
				continue;
			randomZhiLiaoYiShengs.Add (kp.Value);
			if(kp.Value.gongZuoQiangDu < kp.Value.GetManGongZuoQiangDu())
				zuoZhenYiSheng.Add (kp.Value);
		}

		// Both lists put the highest linChuangZhiCheng first by comparing the enum's byte values.
		randomZhiLiaoYiShengs.Sort ((YiSheng ys1, YiSheng ys2) => {
			return (byte)ys2.linChuangZhiCheng - (byte)ys1.linChuangZhiCheng;
		});

		zuoZhenYiSheng.Sort((YiSheng ys1, YiSheng ys2) => {
			return (byte)ys2.linChuangZhiCheng - (byte)ys1.linChuangZhiCheng;
		});

		int yiShengIndex = 0;
		Dictionary<int,int> zhiLiaoCounts = new Dictionary<int, int> ();//统计每类病人被治疗的次数
		foreach(KeyValuePair<int,int> kp in bingRenDatas)
		{
			zhiLiaoCounts.Add (kp.Key, 0);
		}
		// yiShengIndex carries over between keys, so the rotation continues instead of restarting
		// at the top for each level.
		foreach(KeyValuePair<int,int> kp in bingRenDatas)
		{
			if(zuoZhenYiSheng.Count == 0)
				break;
			
			for(int i=0;i<kp.Value;i++)
			{
				YiSheng yiSheng = zuoZhenYiSheng[yiShengIndex];
				yiSheng.ZhiLiaoBingRen(kp.Key);
				zhiLiaoCounts[kp.Key]++;
				// Removing the capped YiSheng shifts the next one into the same slot, which is why
				// the index only advances when nothing was removed.
				if(yiSheng.gongZuoQiangDu >= yiSheng.GetManGongZuoQiangDu())
				{
					zuoZhenYiSheng.RemoveAt(yiShengIndex);
					// This break leaves only the inner loop; the Count check at the top of the
					// outer loop then skips the remaining keys.
					if(zuoZhenYiSheng.Count == 0)
						break;
				}else
				{
					yiShengIndex++;
				}
					//遍历到最后重置为第一个
				if(yiShengIndex == zuoZhenYiSheng.Count)
					yiShengIndex = 0;
			}
		}
		
		//总计1次循环后原来Dic中的条目更新为未被随机的病人数
		foreach(KeyValuePair<int,int> kp in zhiLiaoCounts)
		{
			// e.g. 5 arrivals at level 2 with 3 served leaves 2; a key that reaches 0 is removed
			// so the final pass skips it.
			bingRenDatas[kp.Key] -= kp.Value;
			if(bingRenDatas[kp.Key] == 0)
			{
				bingRenDatas.Remove(kp.Key);
			}
		}

		//如果循环后还有剩余需要接诊的病人,平均分配给该科室的医生
		yiShengIndex = 0;
		foreach(KeyValuePair<int,int> kp in bingRenDatas)
		{
			for(int i=0;i<kp.Value;i++)
			{
				// This pass ignores the cap and wraps over the full list, which is non-empty
				// because DoJieZhenBingRen returns early without isZuoZhen YiSheng.
				YiSheng yiSheng = randomZhiLiaoYiShengs[yiShengIndex++];
				yiSheng.ZhiLiaoBingRen(kp.Key);
				if(yiShengIndex == randomZhiLiaoYiShengs.Count)
					yiShengIndex = 0;
			}
		}
	}

	/// <summary>
	/// Three passes. First, each linChuangZhiCheng group, highest first, serves levels from its
	/// entry in GameDatas.linChuangYouXianJiBingDengJis down to 1. Next, remaining levels, highest
	/// first, go to groups that still have capacity. Last, any left over are spread over all
	/// isZuoZhen YiSheng without regard to the cap.
	/// </summary>
	void YouXianZhiLiao(Dictionary<int,int> bingRenDatas)
	{
		int yiShengIndex = 0;
		
		List<YiSheng> youXianZhiLiaoYiShengs = new List<YiSheng> (); //用于对优先接诊病人之外的病人接诊

		Dictionary<enLinChuangZhiCheng, List<YiSheng>> zuoZhenChuZhiYiShengs = new Dictionary<enLinChuangZhiCheng, List<YiSheng>> (); //该科室按临床职称分组的在岗医师
		foreach (KeyValuePair<int, YiSheng> kp in GameDatas.yiYuan.playerYiShengs)
		{
			if(kp.Value.ekeShi != eKeShi || !kp.Value.isZuoZhen)
				continue;
			
			youXianZhiLiaoYiShengs.Add(kp.Value);
			// YiSheng already at the cap stay in the final-pass list but are kept out of the
			// groups.
			if(kp.Value.gongZuoQiangDu >= kp.Value.GetManGongZuoQiangDu())
				continue;
			
			if(zuoZhenChuZhiYiShengs.ContainsKey(kp.Value.linChuangZhiCheng))
			{
				zuoZhenChuZhiYiShengs[kp.Value.linChuangZhiCheng].Add(kp.Value);
			}else
			{
				zuoZhenChuZhiYiShengs.Add(kp.Value.linChuangZhiCheng,new List<YiSheng>{kp.Value});
			}		
		}
		
		youXianZhiLiaoYiShengs.Sort ((YiSheng ys1, YiSheng ys2) => {
			return (byte)ys2.linChuangZhiCheng - (byte)ys1.linChuangZhiCheng;
		});
		
		// Walks enum values from ZhuRenYiShi down to 1 as integers; values with no group in the
		// dictionary are skipped.
		for(int i = (int)enLinChuangZhiCheng.ZhuRenYiShi; i>= 1; i--)
		{
			enLinChuangZhiCheng linChuangZhiCheng = (enLinChuangZhiCheng)i;
			if(!zuoZhenChuZhiYiShengs.ContainsKey(linChuangZhiCheng))
			{
				continue;
			}

			yiShengIndex = 0;
			// The start level is the last element of this group's list; e.g. if the list ends with
			// 4, levels 4, 3, 2 and 1 are tried in that order.
			for(int j = GameDatas.linChuangYouXianJiBingDengJis[linChuangZhiCheng][GameDatas.linChuangYouXianJiBingDengJis[linChuangZhiCheng].Count - 1]; j>=1;j--)
			{			
				if(bingRenDatas.ContainsKey(j))
				{
					// bingRenShu is read once, so removing the key when its count reaches 0 does
					// not change how many times the loop runs.
					for(int z=0, bingRenShu = bingRenDatas[j];z<bingRenShu;z++)
					{
						YiSheng yiSheng = zuoZhenChuZhiYiShengs[linChuangZhiCheng][yiShengIndex];
						yiSheng.ZhiLiaoBingRen(j);
						bingRenDatas[j]--;
						if(bingRenDatas[j] == 0)
							bingRenDatas.Remove(j);
						
						if(yiSheng.gongZuoQiangDu >= yiSheng.GetManGongZuoQiangDu())
						{	
							zuoZhenChuZhiYiShengs[linChuangZhiCheng].RemoveAt(yiShengIndex);
							if(zuoZhenChuZhiYiShengs[linChuangZhiCheng].Count == 0)
							{
								// Removing an emptied group lets the check below and the later
								// pass treat it as having no capacity.
								zuoZhenChuZhiYiShengs.Remove(linChuangZhiCheng);
								break;
							}
						}else
						{
							yiShengIndex++;
						}
						
						if(yiShengIndex == zuoZhenChuZhiYiShengs[linChuangZhiCheng].Count)
							yiShengIndex = 0;
						
					}
					if(!zuoZhenChuZhiYiShengs.ContainsKey(linChuangZhiCheng))
					{
						break;
					}
				}
			}
		}
		
		// Leftover levels are handled from maxJiBingDengJi down, each offered to the groups
		// highest linChuangZhiCheng first.
		for(int i = GameDatas.maxJiBingDengJi ;i >= 1;i--)
		{
			if(!bingRenDatas.ContainsKey(i))
				continue;
			for(int j = (int)enLinChuangZhiCheng.ZhuRenYiShi; j>= 1; j--)
			{
				enLinChuangZhiCheng linChuangZhiCheng = (enLinChuangZhiCheng)j;
				if(!zuoZhenChuZhiYiShengs.ContainsKey(linChuangZhiCheng))
				{
					continue;
				}
				yiShengIndex = 0;
				// Every serve lowers the level's count by one, so the loop ends when either that
				// count reaches zero or the group runs out of capacity.
				while(true)
				{
					YiSheng yiSheng = zuoZhenChuZhiYiShengs[linChuangZhiCheng][yiShengIndex];
					yiSheng.ZhiLiaoBingRen(i);
					bingRenDatas[i]--;
					if(bingRenDatas[i] == 0)
						bingRenDatas.Remove(i);
					
					if(yiSheng.gongZuoQiangDu >= yiSheng.GetManGongZuoQiangDu())
					{
						zuoZhenChuZhiYiShengs[linChuangZhiCheng].RemoveAt(yiShengIndex);
						if(zuoZhenChuZhiYiShengs[linChuangZhiCheng].Count == 0)
						{
							zuoZhenChuZhiYiShengs.Remove(linChuangZhiCheng);
							break;
						}
					}else
					{
						yiShengIndex++;
					}
					if(yiShengIndex == zuoZhenChuZhiYiShengs[linChuangZhiCheng].Count)
						yiShengIndex = 0;
					
					//有可能某个病人数为1的疾病无法被接收,必须判断bingRenDatas.ContainsKey(i),否则会出错
					if(!bingRenDatas.ContainsKey(i))
						break;
				}
				// Lower groups are not tried once this level is fully served.
				if(!bingRenDatas.ContainsKey(i))
					break;
			}
		}
		
		//如果循环后还有剩余需要接诊的病人,平均分配给该科室的医生
		yiShengIndex = 0;
		foreach(KeyValuePair<int,int> kp in bingRenDatas)
		{
			for(int i=0;i<kp.Value;i++)
			{
				// As in RandomZhiLiao, this pass ignores the cap, and the list is non-empty
				// because of DoJieZhenBingRen's guard.
				YiSheng yiSheng = youXianZhiLiaoYiShengs[yiShengIndex++];
				yiSheng.ZhiLiaoBingRen(kp.Key);
				if(yiShengIndex == youXianZhiLiaoYiShengs.Count)
					yiShengIndex = 0;
			}
		}
	}

	private long DoBingRenChuYuanCheck()
	{
		long sumShouRu = 0;
		List<YiSheng> yiShengs = GetKeShiYiShengs ();
		foreach(YiSheng yiSheng in yiShengs)
		{			
			sumShouRu += yiSheng.DoBingRenChuYuan ();
		}
		return sumShouRu;
	}
	
	int GetXinBingRenShuLiang()
	{
		// Uses the enums' byte values; e.g. keShiDengJi 1, yiYuanDengJi 1 and keYanDengJi 0 give 0
		// + 0 + 0 + 20 = 20.
		int shuLiang = ((byte)keShiDengJi - 1) * 20 + ((byte)GameDatas.yiYuan.yiYuanDengJi - 1) * 10 + keYanDengJi*10 + 20 ;

		float shengWangCanShu = 1f;
		// Each active ShengWangJiangDi state multiplies the factor by its first parameter, so two
		// states of 0.8 give 0.64; float.Parse throws if that text is not a number.
		foreach(YiYuanZhuangTaiData yiYuanZhuangTai in GameDatas.yiYuan.yiYuanZhuangTaiList)
		{
			if(yiYuanZhuangTai.yiYuanZhuangTai !=  enYiYuanZhuangTai.ShengWangJiangDi)
				continue;
			shengWangCanShu *= float.Parse(yiYuanZhuangTai.canShuList[0]);
		}
		// The cast truncates; e.g. 20 * 0.64 = 12.8 becomes 12.
		shuLiang = (int)(shuLiang * shengWangCanShu);
		
		// The random factor then scales the count, rounded to the nearest whole number; e.g. 12 *
		// 0.95 = 11.4 gives 11.
		float suiJiXiShu = CommonDefine.RandomInt (90, 100) / 100f;
		shuLiang = (int)Math.Round(suiJiXiShu * shuLiang,0);
		return shuLiang;
	}

	//----------------------------------------医生操作----------------------------------

	
	public List<YiSheng> GetKeShiYiShengs()
	{
		List<YiSheng> yiShengs = new List<YiSheng>();
		foreach(KeyValuePair<int,YiSheng> kp in GameDatas.yiYuan.playerYiShengs)
		{
			if(kp.Value.ekeShi != eKeShi)
				continue;
			yiShengs.Add(kp.Value);
		}
		return yiShengs;
	}
	
	public List<YiSheng> GetKeShiZuoZhenYiShengs()
	{
		List<YiSheng> yiShengs = new List<YiSheng>();
		foreach(KeyValuePair<int,YiSheng> kp in GameDatas.yiYuan.playerYiShengs)
		{
			if(kp.Value.ekeShi != eKeShi || !kp.Value.isZuoZhen)
				continue;
			yiShengs.Add(kp.Value);
		}
		return yiShengs;
	}
	
	public long GetKeShiGongZi()
	{
		long gongZi = 0;
		foreach(KeyValuePair<int,YiSheng> kp in GameDatas.yiYuan.playerYiShengs)
		{
			if(kp.Value.ekeShi != eKeShi)
				continue;
			gongZi += kp.Value.GetYiShengXinZi();
		}
		return gongZi;
	}

	//----------------------------------------科室科研----------------------------------

	//让科室医生治愈对应科室疾病概率提高
	public Dictionary<int,float> GetZhiYuLvJiaChengs()
	{
		Dictionary<int, float>  jiaChengZhiYuDatas = new Dictionary<int, float> ();
		// Keys run from 1 to maxJiBingDengJi; levels up to keYanDengJi get
		// keShiKeYanZhiYuLvJiaCheng and the rest get 0, so keYanDengJi 2 gives the bonus to keys 1
		// and 2 only.
		for(int i = 1; i <= GameDatas.maxJiBingDengJi; i++)
		{
			if(i <= keYanDengJi)
				jiaChengZhiYuDatas.Add (i, GameDatas.keShiKeYanZhiYuLvJiaCheng);
			else
				jiaChengZhiYuDatas.Add (i, 0.0f);
		}
		return jiaChengZhiYuDatas;
	}

	public bool StartKeYan()
	{
		// A second start is refused while a round is running.
		if(keYanStartDateTime != DateTime.MinValue)
			return false;
		// The cost is passed as a negative change, and the start date is set and saved only when
		// DoChangeYiYuanZiJin reports success.
		if(GameManager.gameManagerInsta.DoChangeYiYuanZiJin(-GetKeYanHuaFei(),enTongGuanTongJiZiJinType.keYanFeiYong))
		{
			keYanStartDateTime = GameDatas.yiYuan.yiYuanDateTimeNow;
			GameDatas.SavePlayerKeShiData();
			return true;
		}
		return false;
	}
	
	public void StopKeYan()
	{
		keYanStartDateTime = DateTime.MinValue;
		GameDatas.SavePlayerKeShiData ();
	}
	
	public float GetKeYanJinDu ()
	{
		// Returning float.MinValue when no round is running keeps the >= 1 test in
		// DoKeYanOverCheck false.
		if(keYanStartDateTime == DateTime.MinValue)
			return float.MinValue;
		// Elapsed game days over the round length; e.g. 5 days into a 10-day round gives 0.5.
		return ((float)(GameDatas.yiYuan.yiYuanDateTimeNow - keYanStartDateTime).TotalDays) / GetKeYanChiXuShiJian();
	}
	
	public int GetKeYanChiXuShiJian()
	{
		// Each level adds 10 days: level 0 lasts 10 days, level 1 lasts 20.
		return (keYanDengJi+1)*10;
	}
	
	//返回字符串为提示科研结果
	public string DoKeYanOverCheck()
	{
		if(GetKeYanJinDu() >= 1)
		{
			// Stopping before the roll means a later call finds no running round and cannot roll
			// again for the same one.
			StopKeYan();
			double chengGongLv = GetKeYanChengGongLv();
			if(CommonDefine.RandomHit (chengGongLv))
			{
				DoKeYanChengGong();
				return CommonDefine.GetEnumDescription(eKeShi) + "科研成功，科室医生对某类疾病的治愈率得到了提升，许多病人慕名而来！";
			}
			else
				return CommonDefine.GetEnumDescription(eKeShi) + "科研失败！";
		}	
		return string.Empty;
	}

	public void DoKeYanChengGong()
	{
		keYanDengJi ++;
		GameDatas.SavePlayerKeShiData ();
		foreach(KeyValuePair<int,YiSheng> kp in GameDatas.yiYuan.playerYiShengs)
		{
			if(kp.Value.ekeShi != eKeShi)
				continue;
			kp.Value.RefreshZhiYuLvs();
		}
	}

	public double GetKeYanChengGongLv ()
	{		
		// At maxKeYanDengJi there is no next level, so the chance is 0.
		if(keYanDengJi == GameDatas.maxKeYanDengJi)
			return 0;
		// The table is indexed by the jiaoXueZhiCheng of the YiSheng picked here and by the next
		// level; a KeShi with no YiSheng gets 0.
		YiSheng zuiJiaoXueYiSheng = GetMaxJiaoXueZhiChengYiSheng();
		if(zuiJiaoXueYiSheng == null)
			return 0;
		double gaiLv = GameDatas.keYanChengGongLvs[zuiJiaoXueYiSheng.jiaoXueZhiCheng][keYanDengJi + 1];
		// Each recorded JiaoShou JiaoXue adds a fixed fraction of the base; e.g. base 0.5,
		// fraction 0.1 and count 2 give 0.6, which is then capped at 1 and rounded to two places.
		gaiLv += (gaiLv * GameDatas.JiaoShouJiaoXueAddKeYanChengGongLv * GameDatas.GetJiaoShouJiaoXueCiShu(eKeShi));
		if(gaiLv > 1)
			gaiLv = 1;
		gaiLv = Math.Round(gaiLv, 2);
		return gaiLv;
	}
	
	public long GetKeYanHuaFei()
	{
		// 10000 times (level + 1)^2.7, truncated: level 0 costs 10000 and level 1 about 64980.
		return (long)(10000f * Mathf.Pow(keYanDengJi + 1,2.7f));
	}

	//----------------------------------------科室维护----------------------------------
	public long GetWeiHuFeiYong()
	{
		return GetWeiHuFeiYong (keShiDengJi);
	}
	
	public long GetWeiHuFeiYong(enKeShiDengJi keShiDengJi)
	{
		// The second term divides the yiYuanDengJi byte value as an integer; e.g. keShiDengJi 2
		// and yiYuanDengJi 3 give about 11313.7 + 1000, truncated to 12313.
		return (long)(Math.Pow((byte)keShiDengJi,2.5) * 2000d +  Math.Pow((byte)GameDatas.yiYuan.yiYuanDengJi / 2,2.5) * 1000d);
	}
	
	public long GetKuoJianHuaFei()
	{
		// The cube of the current level's byte value times 500000; level 2 costs 4000000.
		long huaFei = (long)(Math.Pow((byte)keShiDengJi,3) * 500000d);
		// Only the step up from GuoJiaJi adds 20000000 for each KeShi in
		// GameDatas.yiYuan.playerkeShis that is already at ShiJieJi.
		if(keShiDengJi == enKeShiDengJi.GuoJiaJi)
		{
			int shiJieJiKeShiNum = 0;
			foreach(KeyValuePair<enKeShi,KeShi> kp in GameDatas.yiYuan.playerkeShis)
			{
				if(kp.Value.keShiDengJi == enKeShiDengJi.ShiJieJi)
				{
					shiJieJiKeShiNum++;
				}
			}
			huaFei += shiJieJiKeShiNum * 20000000;
		}
		return huaFei;
	}

	public bool StartKuoJian(bool isJuanZeng)
	{
		if(keShiDengJi == enKeShiDengJi.ShiJieJi)
			return false;
		// When isJuanZeng is true, short-circuit evaluation skips the payment entirely.
		if(isJuanZeng || GameManager.gameManagerInsta.DoChangeYiYuanZiJin(-GetKuoJianHuaFei(),enTongGuanTongJiZiJinType.kuoJianFeiYong))
		{
			// Steps to the next enum value; the ShiJieJi check above keeps it from stepping past
			// that value.
			keShiDengJi += 1;
			GameDatas.SavePlayerKeShiData();
			return true;
		}
		return false;
	}

	public int GetZuoZhenRenShu()
	{
		int zuoZhenRenShu = 0;
		foreach(KeyValuePair<int,YiSheng> kp in GameDatas.yiYuan.playerYiShengs)
		{
			if(kp.Value.ekeShi == eKeShi && kp.Value.isZuoZhen)
				zuoZhenRenShu ++;
		}
		return zuoZhenRenShu;
	}
	
	//----------------------------------------教学任务----------------------------------

	//返回科室是否教学
	public bool IsKeShiJiaoXue()
	{
		bool isJiaoXue = false;
		// Looks for an active AddGongZuoQiangDu state from a JiaoXueRenWu event whose second
		// parameter names this KeShi; Enum.Parse throws if that text is not an enKeShi name.
		foreach(YiYuanZhuangTaiData yiYuanZhuangTai in GameDatas.yiYuan.yiYuanZhuangTaiList)
		{
			if(yiYuanZhuangTai.yiYuanZhuangTai != enYiYuanZhuangTai.AddGongZuoQiangDu)
				continue;
			if(yiYuanZhuangTai.shiJianType != enShiJianType.JiaoXueRenWu)
				continue;
			
			enKeShi ks = (enKeShi)Enum.Parse(typeof(enKeShi),yiYuanZhuangTai.canShuList[1]);
			if(ks == eKeShi)
			{
				isJiaoXue = true;
				break;
			}
		}
		return isJiaoXue;
	}

	public YiSheng GetMaxJiaoXueZhiChengYiSheng()
	{
		// Returns the first YiSheng with the highest jiaoXueZhiCheng, since the strict comparison
		// keeps the earlier of two equal values. If none is above NULL it falls back to the first
		// YiSheng of this KeShi, so it returns null only when the KeShi has none.
		enJiaoXueZhiCheng maxJiaoXueZhiCheng = enJiaoXueZhiCheng.NULL;
		YiSheng yiSheng = null;
		foreach(KeyValuePair<int, YiSheng> kp in GameDatas.yiYuan.playerYiShengs)
		{
			if(kp.Value.ekeShi != eKeShi)
				continue;
			if(kp.Value.jiaoXueZhiCheng > maxJiaoXueZhiCheng)
			{
				maxJiaoXueZhiCheng = kp.Value.jiaoXueZhiCheng;
				yiSheng = kp.Value;
			}else if(yiSheng == null)
				yiSheng = kp.Value;
		}
		return yiSheng;
	}

	public YiSheng GetMaxLinChuangZhiChengYiSheng()
	{
		// Same selection as GetMaxJiaoXueZhiChengYiSheng, but by linChuangZhiCheng.
		enLinChuangZhiCheng maxLinChuangZhiCheng = enLinChuangZhiCheng.NULL;
		YiSheng yiSheng = null;
		foreach(KeyValuePair<int, YiSheng> kp in GameDatas.yiYuan.playerYiShengs)
		{
			if(kp.Value.ekeShi != eKeShi)
				continue;
			if(kp.Value.linChuangZhiCheng > maxLinChuangZhiCheng)
			{
				maxLinChuangZhiCheng = kp.Value.linChuangZhiCheng;
				yiSheng = kp.Value;
			}else if(yiSheng == null)
				yiSheng = kp.Value;
		}
		return yiSheng;
	}

	public YiSheng GetMaxXueLiYiSheng()
	{
		// Unlike the two methods above there is no fallback, so this returns null when every
		// YiSheng's xueLi is NULL.
		enXueLi maxXueLi = enXueLi.NULL;
		YiSheng yiSheng = null;
		foreach(KeyValuePair<int, YiSheng> kp in GameDatas.yiYuan.playerYiShengs)
		{
			if(kp.Value.ekeShi != eKeShi)
				continue;
			if(kp.Value.xueLi > maxXueLi)
			{
				maxXueLi = kp.Value.xueLi;
				yiSheng = kp.Value;
			}
		}
		return yiSheng;
	}

	
	//科室教学任务结束检查并返回面板上显示的文本
	public string DoJiaoXueOver()
	{
		// With a JiaoShou the count read by GetKeYanChengGongLv grows; otherwise the chosen
		// YiSheng may be promoted, and each recorded failure raises the chance.
		YiSheng jiaoXueYiSheng = GetMaxJiaoXueZhiChengYiSheng();
		if(jiaoXueYiSheng == null)
		{
			return CommonDefine.GetEnumDescription(eKeShi) +"的教学任务结束了!";
		}

		if(jiaoXueYiSheng.jiaoXueZhiCheng == enJiaoXueZhiCheng.JiaoShou)
		{
			GameDatas.AddJiaoShouJiaoXueCiShu(eKeShi);
			return CommonDefine.GetEnumDescription(eKeShi) +"的教学任务结束了，科室科研水平得到了提高！";
		}else
		{
			//教学升级概率
			double gaiLv = GameDatas.jiaoXueZhiChengShengJiGaiLvs[GameDatas.yiYuan.yiYuanDengJi][jiaoXueYiSheng.jiaoXueZhiCheng];
			
			//失败则成功概率提高
			gaiLv *= Math.Pow(1 + GameDatas.JiaoXueShiBaiAddGaiLv, GameDatas.GetKeShiJiaoXueShiBaiCiShu(eKeShi));

			Debug.Log ("教学升级概率gaiLv=" +gaiLv);
			// e.g. base 0.3, JiaoXueShiBaiAddGaiLv 0.1 and 2 failures give 0.3 * 1.21 = 0.363;
			// results above 1 are capped before the roll.
			if(gaiLv > 1)
				gaiLv = 1;
			if(CommonDefine.RandomHit (gaiLv))
			{
				GameDatas.PromoteYiShengJiaoXueZhiCheng(jiaoXueYiSheng);
				// Success resets the failure count so the next chance starts from the base again;
				// failure adds one instead.
				GameDatas.ClearKeShiJiaoXueShiBaiCiShu(eKeShi);
				return CommonDefine.GetEnumDescription(eKeShi) +"的教学任务结束了，<color=#ca8f43>" + CommonDefine.GetEnumDescription(eKeShi) + "的"  + jiaoXueYiSheng.renYuanName + "医生</color>在本次教学活动中获得了重要研究成果，教学职称提升为<color=#ca8f43>【" +  CommonDefine.GetEnumDescription(jiaoXueYiSheng.jiaoXueZhiCheng) + "】</color>";
			}else
			{
				GameDatas.AddKeShiJiaoXueShiBaiCiShu(eKeShi);
				return CommonDefine.GetEnumDescription(eKeShi) +"的教学任务结束了!";	
			}
		}
	}


	/// <summary>
	/// Sums the first parameter of every AddGongZuoQiangDu state from a ZiRanZaiHai event and
	/// splits it as evenly as integers allow over the isZuoZhen head count, giving the remainder
	/// one each to the first entries; e.g. 10 over 3 gives 4, 3 and 3.
	/// </summary>
	private void InitJunFenGongZuoQiangDu()
	{
		int gongZuoQiangDu = 0;
		foreach(YiYuanZhuangTaiData yiYuanZhuangTai in GameDatas.yiYuan.yiYuanZhuangTaiList)
		{
			if(yiYuanZhuangTai.yiYuanZhuangTai != enYiYuanZhuangTai.AddGongZuoQiangDu)
				continue;
			
			if(yiYuanZhuangTai.shiJianType != enShiJianType.ZiRanZaiHai)
				continue;
			gongZuoQiangDu  = gongZuoQiangDu + int.Parse(yiYuanZhuangTai.canShuList[0]);
		}
		

		junFenGongZuoQiangDuList = new List<int> ();
		int zuoZhenRenShu = GetZuoZhenRenShu ();
		int pingJunZhi = gongZuoQiangDu / zuoZhenRenShu;
		int yu = gongZuoQiangDu % zuoZhenRenShu;
		for(int i=0; i<zuoZhenRenShu;i++)
		{
			junFenGongZuoQiangDuList.Add (pingJunZhi);
			if(yu > 0)
			{
				junFenGongZuoQiangDuList[i]++;
				yu--;
			}
		}
	}
	
	/// <summary>
	/// Hands out one share per call from the front of the list; after the last share is taken the
	/// list becomes null, so the next call recomputes from the current states and head count.
	/// </summary>
	public int GetJunFenGongZuoQiangDu()
	{
		if(junFenGongZuoQiangDuList == null)
		{
			InitJunFenGongZuoQiangDu();
		}
		int gongZuoQiangDu = junFenGongZuoQiangDuList[0];
		junFenGongZuoQiangDuList.RemoveAt(0);
		if(junFenGongZuoQiangDuList.Count ==0)
		{
			junFenGongZuoQiangDuList = null;
		}
		return gongZuoQiangDu;
	}

	/// <summary>
	/// null means no split is pending; the list is shared between successive calls of
	/// GetJunFenGongZuoQiangDu.
	/// </summary>
	private List<int> junFenGongZuoQiangDuList;


}
