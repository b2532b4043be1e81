/*
 * Scene root: Awake publishes itself as gameManagerInsta and loads the static GameDatas tables,
 * Start opens cunDangPanel and sets up ads, StartGame binds a slot index and starts the main
 * panel, the event loop and the guide check, and DoChangeYiYuanZiJin is the gate every change of
 * yiYuanZiJin passes through.
 */
using System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager gameManagerInsta;

    public MainPanel mainPanel;
    public CunDangPanel cunDangPanel;
    public SelectPanel selectPanel;
    public PromptPanel promptPanel;
    public KeShiPanel keShiPanel;
    public RenYuanPanel renYuanPanel;
    public MianShiPanel mianShiPanel;
    public ZhaoPinTypePanel zhaoPinTypePanel;
    public SelectKeShiPanel selectKeShiPanel;
    public TongJiPanel tongJiPanel;
    public TongGuanPanel tongGuanPanel;
    public JiHuoPanel jiHuoPanel;
    public ZhiDaoPanel zhiDaoPanel;
    public SoundManager soundManager;
    public YiYuanShiJianManager yiYuanShiJianManager;
    public GameCenterController gameCenterController;

    void Awake()
    {
        gameManagerInsta = this;
        // The tables are static and outlive a reload of the scene, so they are read once.
        if (GameDatas.yiShengs.Count == 0)
        {
            GameDatas.LoadGameDatas();
        }
    }

    void Start()
    {
        // Start runs after every Awake in the scene, so GameDatas is filled before any panel reads
        // it.
        cunDangPanel.ShowPanel();
        cunDangPanel.RefreshSound(GameDatas.IsOpenSound());
        if (CommonDefine.isShowAd)
        {
            AdmobController.admobControllerInsta.InitAd(enAdType.Banner, "YOUR_ADMOB_APP_ID", "YOUR_BANNER_AD_UNIT_ID");
            AdmobController.admobControllerInsta.InitAd(enAdType.Interstitial, "YOUR_ADMOB_APP_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");
        }
    }

    public void StartGame(int cunDangIndex)
    {
        GameDatas.currentCunDangIndex = cunDangIndex;
        GameDatas.InitGameDatas();
        yiYuanShiJianManager.isJiaSu = CommonDefine.isBuyJiaSu && GameDatas.IsJiaSu();
        mainPanel.gameObject.SetActive(true);
        mainPanel.ShowPanel();
        yiYuanShiJianManager.StartShiJianIe();
        yiYuanShiJianManager.RefreshZhaoPinXinXi();
        // The coroutine belongs to this GameManager, so it stops if this object is disabled or
        // destroyed, not when zhiDaoPanel is.
        StartCoroutine(zhiDaoPanel.CheckZhiDao());
    }

    public bool DoChangeYiYuanZiJin(long change, enTongGuanTongJiZiJinType type)
    {
        // A change that would leave yiYuanZiJin below zero is refused with nothing touched: with
        // 100, a change of -150 returns false while -100 leaves 0.
        if (GameDatas.yiYuan.yiYuanZiJin + change < 0)
        {
            return false;
        }
        GameDatas.yiYuan.yiYuanZiJin += change;
        GameDatas.SaveYiYuanData();
        // The statistic gets the absolute amount, so income and spending both add a positive
        // figure under type.
        GameDatas.tongGuanTongJi.SaveZiJinChange(Math.Abs(change), type);
        GameDatas.SaveTongGuanTongJiData();
        mainPanel.ShowZiJinChange(change);
        return true;
    }
}
