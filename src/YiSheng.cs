/*
 * A hired doctor and the rules acting on one: cure chances by illness level, the day's work load,
 * one random draw per patient at discharge, pay, ages on the hospital calendar, training and title
 * exams. Nearly every method reads the static GameDatas and its yiYuan, which must be loaded
 * first, and reports through GameDatas.tongJi, tongGuanTongJi and GameManager.DoChangeYiYuanZiJin.
 * ZhiLiaoBingRen fills zhiLiaoBingRenDatas for InitGongZuoQiangDu and DoBingRenChuYuan to read;
 * nothing in this class empties it.
 */
using System;
using System.Collections.Generic;

public class YiSheng
{
	public int ysId;
	public string renYuanName;
	public enXueLi xueLi;
	public enLinChuangZhiCheng linChuangZhiCheng;
	public enJiaoXueZhiCheng jiaoXueZhiCheng;
	public enKeShi ekeShi;
	//聘用时的年龄
	public int renYuanAge;

	public bool isZuoZhen;
	public DateTime chuShengShiJian;
	//当前临床职称的起始时间
	public DateTime zhiWuGongZuoStartTime;
	//已报名职称考试
	public bool isBaoMing;
	public bool isLieTouZhaoPin;
	/// <summary>
	/// DateTime.MinValue marks a doctor not in training; PeiYang sets the start and
	/// DoPeiYangOverCheck puts MinValue back.
	/// </summary>
	public DateTime peiYangStartTime = DateTime.MinValue;
	public int peiYangCiShu;

	/// <summary>
	/// 疾病等级，当天接诊人数
	/// </summary>
	public Dictionary<int, int> zhiLiaoBingRenDatas = new Dictionary<int, int>();
	/// <summary>
	/// 疾病等级，治愈率
	/// </summary>
	public Dictionary<int, float> zhiYuLvs = new Dictionary<int, float>();
	//当天工作强度，含addGongZuoQiangDu
	public int gongZuoQiangDu;
	//医院状态与培养带来的额外工作强度
	public int addGongZuoQiangDu;

	public YiSheng(int ysId, string renYuanName, enXueLi xueLi, enLinChuangZhiCheng linChuangZhiCheng, enJiaoXueZhiCheng jiaoXueZhiCheng, enKeShi ekeShi, int renYuanAge)
	{
		this.ysId = ysId;
		this.renYuanName = renYuanName;
		this.xueLi = xueLi;
		this.linChuangZhiCheng = linChuangZhiCheng;
		this.jiaoXueZhiCheng = jiaoXueZhiCheng;
		this.ekeShi = ekeShi;
		this.renYuanAge = renYuanAge;
	}

	public YiSheng CopyYiShengData()
	{
		// MemberwiseClone copies fields shallowly; the two dictionaries are rebuilt so counts and
		// chances changed on the copy do not reach this doctor.
		YiSheng yiSheng = (YiSheng)MemberwiseClone();
		yiSheng.zhiLiaoBingRenDatas = new Dictionary<int, int>(zhiLiaoBingRenDatas);
		yiSheng.zhiYuLvs = new Dictionary<int, float>(zhiYuLvs);
		return yiSheng;
	}

	//----------------------------------------治愈率----------------------------------
	public void RefreshZhiYuLvs()
	{
		// Both tables must hold levels 1 to maxJiBingDengJi and ekeShi must be in playerkeShis, or
		// a lookup throws.
		Dictionary<int, float> jiBingZhiYuLvs = GameDatas.jiBingZhiYuLvs[linChuangZhiCheng];
		Dictionary<int, float> keYanJiaChengs = GameDatas.yiYuan.playerkeShis[ekeShi].GetZhiYuLvJiaChengs();
		zhiYuLvs = new Dictionary<int, float>();
		for(int i = 1; i <= GameDatas.maxJiBingDengJi; i++)
		{
			float zhiYuLv = jiBingZhiYuLvs[i] + keYanJiaChengs[i];
			// Each finished training of a ZhuRenYiShi raises every level by the same flat amount.
			if(linChuangZhiCheng == enLinChuangZhiCheng.ZhuRenYiShi)
				zhiYuLv += GameDatas.peiYangZhuRenZhiYuLvJiaCheng * peiYangCiShu;
			// Example: base 0.6 plus bonus 0.05 plus two trainings at 0.1 gives 0.85; any sum
			// above 1 is cut to 1.
			if(zhiYuLv > 1)
				zhiYuLv = 1;
			zhiYuLvs.Add(i, zhiYuLv);
		}
	}

	//----------------------------------------工作强度----------------------------------
	public void InitGongZuoQiangDu()
	{
		addGongZuoQiangDu = 0;
		bool isZiRanZaiHai = false;
		foreach(YiYuanZhuangTaiData yiYuanZhuangTai in GameDatas.yiYuan.yiYuanZhuangTaiList)
		{
			if(yiYuanZhuangTai.yiYuanZhuangTai != enYiYuanZhuangTai.AddGongZuoQiangDu)
				continue;
			// Every AddGongZuoQiangDu state needs an integer at canShuList[0], ZiRanZaiHai
			// included, or int.Parse throws FormatException.
			int canShu = int.Parse(yiYuanZhuangTai.canShuList[0]);
			// MianFeiZhiLiao adds to every doctor; JiaoXueRenWu only to the doctor
			// GetMaxJiaoXueZhiChengYiSheng returns for the department named in canShuList[1];
			// ZhuanJiaHuiZhen to each ysId listed from canShuList[1] on, once per listing.
			switch(yiYuanZhuangTai.shiJianType)
			{
			case enShiJianType.MianFeiZhiLiao:
				addGongZuoQiangDu += canShu;
				break;
			case enShiJianType.JiaoXueRenWu:
				enKeShi ks = (enKeShi)Enum.Parse(typeof(enKeShi), yiYuanZhuangTai.canShuList[1]);
				if(ks != ekeShi)
					break;
				YiSheng jiaoXueYiSheng = GameDatas.yiYuan.playerkeShis[ks].GetMaxJiaoXueZhiChengYiSheng();
				if(jiaoXueYiSheng != null && jiaoXueYiSheng.ysId == ysId)
					addGongZuoQiangDu += canShu;
				break;
			case enShiJianType.ZiRanZaiHai:
				isZiRanZaiHai = true;
				break;
			case enShiJianType.ZhuanJiaHuiZhen:
				for(int i = 1; i < yiYuanZhuangTai.canShuList.Count; i++)
				{
					if(int.Parse(yiYuanZhuangTai.canShuList[i]) == ysId)
						addGongZuoQiangDu += canShu;
				}
				break;
			}
		}
		// The department hands out one share of all its disaster load per on-duty doctor, so it is
		// asked once a day by each of them.
		if(isZiRanZaiHai && isZuoZhen)
			addGongZuoQiangDu += GameDatas.yiYuan.playerkeShis[ekeShi].GetJunFenGongZuoQiangDu();
		if(peiYangStartTime != DateTime.MinValue)
			addGongZuoQiangDu += GameDatas.PeiYangGongZuoQiangDu;

		// Patients already taken today are added back, so extra load 5 with 4 patients gives 9.
		gongZuoQiangDu = addGongZuoQiangDu;
		foreach(KeyValuePair<int, int> kp in zhiLiaoBingRenDatas)
		{
			gongZuoQiangDu += kp.Value;
		}
	}

	public int GetManGongZuoQiangDu()
	{
		return GameDatas.BaseGongZuoQiangDu;
	}

	//----------------------------------------接诊病人----------------------------------
	public void ZhiLiaoBingRen(int jiBingDengJi)
	{
		if(zhiLiaoBingRenDatas.ContainsKey(jiBingDengJi))
			zhiLiaoBingRenDatas[jiBingDengJi]++;
		else
			zhiLiaoBingRenDatas.Add(jiBingDengJi, 1);
		// Keeps gongZuoQiangDu equal to the extra load plus patients without recounting.
		gongZuoQiangDu++;
	}

	//返回治愈病人的收益
	public long DoBingRenChuYuan()
	{
		// A doctor read from a save has no cure chances until they are worked out.
		if(zhiYuLvs.Count == 0)
			RefreshZhiYuLvs();

		long shouYi = 0;
		int jieZhenShu = 0;
		int zhiYuShu = 0;
		// One draw per patient: 3 level-2 patients at chance 0.7 are each cured with 70%, and each
		// cure is counted in tongJi and priced.
		foreach(KeyValuePair<int, int> kp in zhiLiaoBingRenDatas)
		{
			jieZhenShu += kp.Value;
			for(int i = 0; i < kp.Value; i++)
			{
				if(!CommonDefine.RandomHit(zhiYuLvs[kp.Key]))
					continue;
				zhiYuShu++;
				GameDatas.tongJi.DoTongJi(ekeShi, enTongJiType.BingRenZhiYu, kp.Key);
				shouYi += GameDatas.yiYuan.GetZhiYuShouYi(kp.Key);
			}
		}
		GameDatas.tongGuanTongJi.AddJieZhenBingRenShu(jieZhenShu);
		GameDatas.tongGuanTongJi.AddZhiYuBingRenShu(zhiYuShu);
		return shouYi;
	}

	//----------------------------------------医生信息----------------------------------
	public long GetYiShengXinZi()
	{
		// Each of the three tables must have an entry for this doctor's linChuangZhiCheng,
		// jiaoXueZhiCheng and xueLi.
		long xinZi = GameDatas.yiShengLinChuangZhiChengXinZis[linChuangZhiCheng]
			+ GameDatas.yiShengJiaoXueZhiChengXinZis[jiaoXueZhiCheng]
			+ GameDatas.yiShengXueLiXinZis[xueLi];
		if(isLieTouZhaoPin)
			xinZi = (long)(xinZi * GameDatas.LieTouPlayerYiShengXinZiRate);
		return xinZi;
	}

	public int GetAge()
	{
		return GetZhouNian(chuShengShiJian);
	}

	public int GetGongZuoNianXian()
	{
		return GetAge() - renYuanAge;
	}

	public int GetZhiWuNianXian()
	{
		return GetZhouNian(zhiWuGongZuoStartTime);
	}

	//从某日起到医院今天的整年数
	int GetZhouNian(DateTime startTime)
	{
		DateTime now = GameDatas.yiYuan.yiYuanDateTimeNow;
		int nian = now.Year - startTime.Year;
		// Whole years only: from 2000-03-10 to 2024-03-09 nian starts at 24 and drops to 23
		// because the anniversary is not yet reached; a 29 February start counts its year on 28
		// February, where AddYears puts it.
		if(now < startTime.AddYears(nian))
			nian--;
		return nian;
	}

	//----------------------------------------医生培养----------------------------------
	public long GetPeiYangHuaFei()
	{
		return (long)(GetYiShengXinZi() * GameDatas.PeiYangGongZiBiLi);
	}

	public int GetPeiYangTianShu()
	{
		return 30;
	}

	public bool PeiYang()
	{
		// Paying comes first: if DoChangeYiYuanZiJin refuses, the doctor is left unchanged.
		if(!GameManager.gameManagerInsta.DoChangeYiYuanZiJin(-GetPeiYangHuaFei(), enTongGuanTongJiZiJinType.peiYangFeiYong))
			return false;
		peiYangStartTime = GameDatas.yiYuan.yiYuanDateTimeNow;
		GameDatas.SavePlayerYiShengData();
		return true;
	}

	public bool DoPeiYangOverCheck()
	{
		if(peiYangStartTime == DateTime.MinValue)
			return false;
		// Counted on the hospital calendar: a start on 10 January ends at the first check on or
		// after 9 February.
		if((GameDatas.yiYuan.yiYuanDateTimeNow - peiYangStartTime).TotalDays < GetPeiYangTianShu())
			return false;
		peiYangStartTime = DateTime.MinValue;
		peiYangCiShu++;
		RefreshZhiYuLvs();
		return true;
	}

	//----------------------------------------职称考试----------------------------------
	public bool DoZhiChengKaoShiBaoMing()
	{
		// ZhuRenYiShi and anything after it cannot sign up; others need GetZhiWuNianXian at least
		// the table's years for their title and xueLi.
		if(linChuangZhiCheng >= enLinChuangZhiCheng.ZhuRenYiShi)
			return false;
		XueLiLinChuangData xueLiLinChuangData = GameDatas.xueLiLinChuangDatas[linChuangZhiCheng][xueLi];
		if(GetZhiWuNianXian() < xueLiLinChuangData.zhiWuNianXian)
			return false;
		isBaoMing = true;
		return true;
	}

	public bool DoZhiChengKaoShi()
	{
		return isBaoMing;
	}

	public bool DoZhiChengKaoShiJieGuo()
	{
		if(!isBaoMing)
			return false;
		// The sign-up is used up whether or not the draw passes.
		isBaoMing = false;
		double shengJiGaiLv = GameDatas.xueLiLinChuangDatas[linChuangZhiCheng][xueLi].GetShengJiGaiLv(this);
		if(!CommonDefine.RandomHit(shengJiGaiLv))
			return false;
		// Promotion is to the next enLinChuangZhiCheng value, and the years in title restart
		// today.
		linChuangZhiCheng++;
		zhiWuGongZuoStartTime = GameDatas.yiYuan.yiYuanDateTimeNow;
		RefreshZhiYuLvs();
		return true;
	}
}
