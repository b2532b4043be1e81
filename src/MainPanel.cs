/*
 * Main game screen. The top shows the yiYuan name, level icon and text, funds and time label; the
 * bottom bar holds buttons that open other panels. OnEnable redraws everything, and other code
 * calls RefreshTop, RefreshYiYuanShiJian and ShowZiJinChange as data changes. BasePanel only hides
 * and restores bottomGo, through HidePanel and ShowPanel. The goal dialog builds a rich-text list
 * of the next level's requirements, coloured by YiYuanShengJiCheck, and its left button leaves to
 * the save screen.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : MonoBehaviour
{
    public Image yiYuanDengJiImage;
    public GameObject bottomGo;

    public Text yiYuanNameText;
    public Text yiYuanDengJiText;
    public Text yiYuanZiJingText;

    /// <summary>
    /// 医院生命时间
    /// </summary>
    public Text yiYuanShiJianText;

    public GameObject poChanFlgGo;

    /// <summary>
    /// 招聘提示
    /// </summary>
    public Text zhaoPinTiShiText;

    public Text yaLiTiShiText;

    public GameObject preZiJinChangeGo;
    public Transform changePosition;

    public GameObject jiaSuButtonGo1;
    public GameObject jiaSuButtonGo2;

    public Text diBuText;

    void Start()
    {
        // The footer label is shown only once ads are removed.
        diBuText.transform.gameObject.SetActive(!CommonDefine.isShowAd);
        diBuText.text = "我是院长v1.0.1" + "\r\n交流QQ群：" + CommonDefine.qq;
    }

    private void OnEnable()
    {
        yiYuanNameText.text = GameDatas.yiYuan.yiYuanName;
        RefreshTop();
        RefreshYiYuanShiJian();
        RefreshJiaSuText();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void RefreshTop()
    {
        // Sprites are named after the level's byte value, so the Resources load only runs when the
        // level differs from the current sprite's name. For example, level 2 loads YiYuanDengJi/2.
        if (yiYuanDengJiImage.sprite.name != ((byte)GameDatas.yiYuan.yiYuanDengJi).ToString())
        {
            yiYuanDengJiImage.sprite = Resources.Load(@"YiYuanDengJi/" + (byte)GameDatas.yiYuan.yiYuanDengJi, typeof(Sprite)) as Sprite;
        }
        yiYuanDengJiText.text = CommonDefine.GetEnumDescription(GameDatas.yiYuan.yiYuanDengJi);
        yiYuanZiJingText.text = CommonDefine.NumberToString(GameDatas.yiYuan.yiYuanZiJin) + "元";
    }

    public void RefreshYiYuanShiJian()
    {
        // Returns early when no game data is loaded.
        if (GameDatas.yiYuan == null) { return; }
        YiYuanShiJian yiYuanShiJian = GameDatas.yiYuan.GetYiYuanCunHuoShiJian();
        yiYuanShiJianText.text = yiYuanShiJian.ShiJianToString();
        // poChanFlgGo is set from isPoChan on every refresh.
        poChanFlgGo.SetActive(GameDatas.yiYuan.isPoChan);
    }

    public void ShowPanel()
    {
        bottomGo.SetActive(true);
    }

    public void HidePanel()
    {
        bottomGo.SetActive(false);
    }

    public void OnKeShiClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        HidePanel();
        GameManager.gameManagerInsta.keShiPanel.ShowPanel();
    }

    public void OnZhaoPinClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        DateTime zhaoPinDateTime = GameDatas.GetZhaoPinStartDateTime();
        // Opens the interview panel if a recruitment has started or candidates are waiting;
        // otherwise it opens the recruitment type choice.
        if (zhaoPinDateTime != DateTime.MinValue || GameDatas.GetCurrentMianShiYiShengList().Count != 0)
        {
            GameManager.gameManagerInsta.mianShiPanel.ShowPanel();
        }
        else
        {
            GameManager.gameManagerInsta.zhaoPinTypePanel.ShowPanel();
        }
    }

    public void OnRenYuanClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        HidePanel();
        GameManager.gameManagerInsta.renYuanPanel.ShowPanel();
    }

    public void OnMuBiaoButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        // A null result is treated as the last level cleared. Otherwise keys 0, 1, 2 are read,
        // plus 3 when keShiMaxLinChuangZhiCheng is not NULL, so the dictionary must hold those
        // keys.
        Dictionary<int, bool> canShengJiDic = GameDatas.yiYuan.YiYuanShengJiCheck();
        string tiShiStr = string.Empty;
        if (canShengJiDic == null) { tiShiStr = "您已通关！"; }
        else
        {
            int index = 0;
            int xuHaoIndex = 1;
            enYiYuanDengJi nextYiYuanDengJi = GameDatas.yiYuan.yiYuanDengJi + 1;
            YiYuanDengJiData nextYiYuanDengJiData = GameDatas.yiYuanDengJiDatas[nextYiYuanDengJi];
            tiShiStr = "<color=#ca8f43>巡检（每年" + GameDatas.YiYuanDengJiPingDingRi.Replace('/', '月') + "日）时达成以下条件，可将医院等级提升至【" + CommonDefine.GetEnumDescription(nextYiYuanDengJi) + "】：</color>";
            if (canShengJiDic[index++]) { tiShiStr += "<color=#93f279>"; } else { tiShiStr += "<color=#aaaaaa>"; }
            // Length minus one excludes the NULL member. A required count equal to every real
            // keShi is therefore worded as all keShi reaching the level.
            if (nextYiYuanDengJiData.keShiDengJiShuLiang == Enum.GetValues(typeof(enKeShi)).Length - 1)
            {
                tiShiStr += "\r\n" + xuHaoIndex++ + "、各科室等级至少" + CommonDefine.GetEnumDescription(nextYiYuanDengJiData.keShiDengJi);
            }
            else
            {
                tiShiStr += "\r\n" + xuHaoIndex++ + "、至少拥有" + nextYiYuanDengJiData.keShiDengJiShuLiang + "个" + CommonDefine.GetEnumDescription(nextYiYuanDengJiData.keShiDengJi) + "科室";
            }
            tiShiStr += "</color>";

            if (canShengJiDic[index++]) { tiShiStr += "<color=#93f279>"; } else { tiShiStr += "<color=#aaaaaa>"; }
            tiShiStr += "\r\n" + xuHaoIndex++ + "、各科室科研等级至少" + nextYiYuanDengJiData.keYanDengJi + "级";
            tiShiStr += "</color>";

            if (canShengJiDic[index++]) { tiShiStr += "<color=#93f279>"; } else { tiShiStr += "<color=#aaaaaa>"; }
            // The hospital-wide line is written only when its title is above the per-keShi one.
            // Key 2 and the colour tags are used either way.
            if (nextYiYuanDengJiData.keShiMaxLinChuangZhiCheng < nextYiYuanDengJiData.maxLinChuangZhiCheng)
            {
                tiShiStr += "\r\n" + xuHaoIndex++ + "、医院至少拥有1名【" + CommonDefine.GetEnumDescription(nextYiYuanDengJiData.maxLinChuangZhiCheng) + "】及以上职位医生";
            }
            tiShiStr += "</color>";

            // xuHaoIndex only advances for lines actually written, so the shown numbers stay
            // consecutive.
            if (nextYiYuanDengJiData.keShiMaxLinChuangZhiCheng != enLinChuangZhiCheng.NULL)
            {
                if (canShengJiDic[index++]) { tiShiStr += "<color=#93f279>"; } else { tiShiStr += "<color=#aaaaaa>"; }
                tiShiStr += "\r\n" + xuHaoIndex++ + "、各科室至少拥有1名【" + CommonDefine.GetEnumDescription(nextYiYuanDengJiData.keShiMaxLinChuangZhiCheng) + "】及以上职位医生";
                tiShiStr += "</color>";
            }

            // At SanJiJiaDeng an extra profit-duration line is added. Its colour comes from
            // comparing GameDatas values, not from the dictionary.
            if (GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.SanJiJiaDeng)
            {
                if (GameDatas.GetSanJiTeDengLiRunChiXuShiJian() >= GameDatas.SanJiTeDengLiRunChiXuShiJian)
                {
                    tiShiStr += "<color=#93f279>";
                }
                else
                {
                    tiShiStr += "<color=#aaaaaa>";
                }
                tiShiStr += "\r\n" + xuHaoIndex++ + "、医院利润指数不小于" + CommonDefine.NumberToString(GameDatas.SanJiTeDengLiRun) + "元/月且持续时间不少于" + GameDatas.SanJiTeDengLiRunChiXuShiJian + "个月</color>";
            }
        }

        // The right button continues the game; the left button goes to OnMuBiaoSelect and the save
        // screen.
        GameManager.gameManagerInsta.selectPanel.ShowPanel("退出存档", "继续游戏", tiShiStr, OnMuBiaoSelect, null);
    }

    public void OnMuBiaoSelect(object obj, bool isRightButtonClick)
    {
        if (isRightButtonClick) { return; }
        // Hides this screen and calls StopShiJianIe before the save slots are shown.
        gameObject.SetActive(false);
        GameManager.gameManagerInsta.yiYuanShiJianManager.StopShiJianIe();
        GameManager.gameManagerInsta.cunDangPanel.ShowPanel();
    }

    public void OnBaoBiaoButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        HidePanel();
        GameManager.gameManagerInsta.tongJiPanel.ShowPanel(GameDatas.tongJi.tongJi_ShangYue);
    }

    /// <summary>
    /// 显示资金变化
    /// </summary>
    /// <param name="changeValue"></param>
    public void ShowZiJinChange(long changeValue)
    {
        // Skipped while the main screen is hidden. Otherwise it spawns a floating item at
        // changePosition and redraws the funds.
        if (!gameObject.activeSelf) { return; }
        GameObject preZiJinChangeTemp = Instantiate(preZiJinChangeGo, changePosition);
        preZiJinChangeTemp.transform.localPosition = Vector3.zero;
        PreZiJinChangeItem preZiJinChangeItemTemp = preZiJinChangeTemp.GetComponent<PreZiJinChangeItem>();
        preZiJinChangeItemTemp.SetChangeValue(changeValue);
        RefreshTop();
    }

    public void OnJiaSuButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        // Without the purchase this opens the unlock panel. With it, isJiaSu toggles, is saved,
        // and the two buttons swap.
        if (!CommonDefine.isBuyJiaSu)
        {
            GameManager.gameManagerInsta.jiHuoPanel.ShowPanel(enIAP.JiaSu);
        }
        else
        {
            GameManager.gameManagerInsta.yiYuanShiJianManager.isJiaSu = !GameManager.gameManagerInsta.yiYuanShiJianManager.isJiaSu;
            GameDatas.SaveJiaSu(GameManager.gameManagerInsta.yiYuanShiJianManager.isJiaSu);
            RefreshJiaSuText();
        }
    }

    private void RefreshJiaSuText()
    {
        // Exactly one of the two buttons is active, chosen by isJiaSu.
        jiaSuButtonGo1.SetActive(!GameManager.gameManagerInsta.yiYuanShiJianManager.isJiaSu);
        jiaSuButtonGo2.SetActive(GameManager.gameManagerInsta.yiYuanShiJianManager.isJiaSu);
    }

    public void OnShuJuClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        GameManager.gameManagerInsta.tongGuanPanel.ShowPanel();
    }

    public void RefreshZhaoPinTiShiText(string text)
    {
        // The hint's parent box is hidden when the text is empty.
        zhaoPinTiShiText.transform.parent.gameObject.SetActive(text != string.Empty);
        zhaoPinTiShiText.text = text;
    }
}
