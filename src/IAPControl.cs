using System.Collections.Generic;

public class iapData
{
    /// <summary>
    /// 价格（元）
    /// </summary>
    public double rmb;

    public iapData(double rmb)
    {
        this.rmb = rmb;
    }
}

/// <summary>
/// The two unlockable items and their prices. Nothing is sold: they unlock by activation code, and
/// the price only goes to analytics.
/// </summary>
public class IAPControl
{
    public static Dictionary<enIAP, iapData> iapDatas = new Dictionary<enIAP, iapData>()
    {
        { enIAP.RemoveAd, new iapData(6) },
        { enIAP.JiaSu, new iapData(12) },
    };
}
