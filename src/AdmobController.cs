/*
 * Forwards ad and package-check calls to the current Android activity through Unity's Java
 * interop. The single shared instance is created when the class is first used, and its constructor
 * looks the activity up once into static fields. Each public method then calls the activity's Java
 * method by name. CheckPackageName compares the first semicolon-separated field of the activity's
 * GetManifest result with an expected name, and on a mismatch or any exception enters a loop that
 * never returns.
 */
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;


public class AdmobController
{

    /// <summary>
    /// Filled only by the private constructor, so the first access to admobControllerInsta performs
    /// the Java lookup that every later call reuses.
    /// </summary>
    private static AndroidJavaClass mJc;    
    private static AndroidJavaObject mJo;
    private EventHandler doUserReward;


    public static AdmobController admobControllerInsta = new AdmobController();

    private Dictionary<enAdType, string> adUnitIds = new Dictionary<enAdType, string>();

    private AdmobController()
    {
        mJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mJo = mJc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    /// <summary>
    /// Loads the banner ad.
    /// </summary>
    private void LoadBannerAd()
    {

    }
    /// <summary>
    /// Loads the interstitial ad.
    /// </summary>
    private void LoadinterstitialAd()
    {

    }
    private void LoadRewardBasedVideoAd()
    {
       
    }
    //初始化广告Id
    public void InitAd(enAdType adType, string appId, string adUnitId)
    {
        // Only Banner and Interstitial reach the Java side, as the codes "1" and "2"; any other
        // enAdType value falls through with no call.
        switch (adType)
        {
            case enAdType.Banner:
                mJo.Call("InitAd", new object[] { "1",appId, adUnitId });
                break;
            case enAdType.Interstitial:
                mJo.Call("InitAd", new object[] { "2", appId, adUnitId });
                break;
        }
    }
    /// <summary>
    /// 显示插页式广告
    /// </summary>
    public void ShowInterstitialAd()
    {
        mJo.Call("ShowSpot");
    }
    public void ShowRewardBasedVideoAd(EventHandler doUserReward)
    {
    }


    //关闭轮播图广告
    public void StopBanner()
    {
        mJo.Call("StopBanner");
    }

    //验证游戏包名称
    public void CheckPackageName(string checkName)
    {
        try
        {
            string packageName = mJo.Call<string>("GetManifest");
            Debug.LogError("packageInfo="+ packageName);
            // Only the text before the first ';' is compared, so "a.b;x" matches checkName "a.b";
            // a null result throws and is handled by the catch below.
            if (packageName.Split(';')[0] != checkName)
            {
                Debug.LogError("包名验证失败！");
                CheckFial();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
            CheckFial();
        }
    }
    //正式版包名验证失败
    void CheckFial()
    {
        //只要不是正常开局，基本都是死循环
        while (true)
        {

        }
    }

}
