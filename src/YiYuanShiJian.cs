/// <summary>
/// 医院时间：year 1 is the founding year.
/// </summary>
public class YiYuanShiJian
{
	public int year = 1;
	public int month = 1;
	public int day = 1;

	public YiYuanShiJian()
	{
	}

	public YiYuanShiJian(int year, int month, int day)
	{
		this.year = year;
		this.month = month;
		this.day = day;
	}

	public string ShiJianToString()
	{
		// No zero padding: year 2, March 5 gives 第2年3月5日.
		return "第" + year + "年" + month + "月" + day + "日";
	}
}
