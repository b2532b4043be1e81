/// <summary>
/// Builds key strings that each start with GameDatas.currentCunDangIndex followed by a fixed
/// suffix, so every value of that index gets its own set of keys. The string is rebuilt on every
/// read, so changing currentCunDangIndex at once redirects all later uses to the other set; e.g.
/// with index 2 the first property returns 2yiYuanDataKey. The class keeps no state of its own.
/// </summary>
public class SaveKeys {
	public string yiYuanDataKey{
		get{
			return GameDatas.currentCunDangIndex + "yiYuanDataKey";
		}
	}
	
	public string currentZhiDaoKey{
		get{
			return GameDatas.currentCunDangIndex + "currentZhiDaoKey";
		}
	}

	public string playerYiShengDataKey{
		get{
			return GameDatas.currentCunDangIndex + "playerYiShengDataKey";
		}
	}
	
	public string playerKeShiDataKey{
		get{
			return GameDatas.currentCunDangIndex + "playerKeShiDataKey";
		}
	}
	
	public string ZhaoPinStartDateTimeKey{
		get{
			return GameDatas.currentCunDangIndex + "ZhaoPinStartDateTimeKey";
		}
	}

	public string ZhaoPinTypeKey{
		get{
			return GameDatas.currentCunDangIndex + "ZhaoPinTypeKey";
		}
	}
	
	public string ZhaoPinKeShiKey{
		get{
			return GameDatas.currentCunDangIndex + "ZhaoPinKeShiKey";
		}
	}
	
	public string CurrentMianShiYiShengIdListKey{
		get{
			return GameDatas.currentCunDangIndex + "CurrentMianShiYiShengIdListKey";
		}
	}

	public string YiShengBingRenDatasKey{
		get{
			return GameDatas.currentCunDangIndex + "YiShengBingRenDatasKey";
		}
	}
	
	public string TongJiMonthKey{
		get{
			return GameDatas.currentCunDangIndex + "TongJiMonthKey";
		}
	}
	
	/// <summary>
	/// Its suffix differs from TongJiMonthKey only by the trailing 2, so the two name separate
	/// entries.
	/// </summary>
	public string TongJiMonthKey2{
		get{
			return GameDatas.currentCunDangIndex + "TongJiMonthKey2";
		}
	}

	
	public string KeShiJiaoXueShiBaiCiShuKey{
		get{
			return GameDatas.currentCunDangIndex + "KeShiJiaoXueShiBaiCiShuKey";
		}
	}
	
	public string JiaoShouJiaoXueCiShuKey{
		get{
			return GameDatas.currentCunDangIndex + "JiaoShouJiaoXueCiShuKey";
		}
	}

	public string YiYuanShiJianXianKey{
		get{
			return GameDatas.currentCunDangIndex + "YiYuanShiJianXianKey";
		}
	}
	
	public string NextShiJianDateTimeKey{
		get{
			return GameDatas.currentCunDangIndex + "NextShiJianDateTimeKey";
		}
	}
		
	public string YiYuanZhuangTaiStartDateTimeKey{
		get{
			return GameDatas.currentCunDangIndex + "YiYuanZhuangTaiStartDateTimeKey";
		}
	}

	public string TongGuanTongJiKey{
		get{
			return GameDatas.currentCunDangIndex + "TongGuanTongJiKey";
		}
	}

	public string SanJiTeDengLiRunKey{
		get{
			return GameDatas.currentCunDangIndex + "SanJiTeDengLiRunKey";
		}
	}
}
