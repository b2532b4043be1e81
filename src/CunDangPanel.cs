/*
 * Drives the save-slot screen by toggling child objects between four views: the slot grid, name
 * entry for a new slot, a detail view listing a slot's timeline, and settings. A slot picked from
 * the grid is stored in currentCunDangIndex, and every later action (naming, starting, deleting)
 * uses it, so ShowYiYuanNameShuRuPanel or ShowCunDangXiangQing must run first. Confirmations go
 * through the shared selectPanel with callbacks. Starting a game hands off to
 * GameManager.StartGame and hides this panel.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

public class CunDangPanel : MonoBehaviour
{
    public GameObject setPanelGo;
    public GameObject cunDangGridGo;
    public GameObject shuRuYiYuanNameGo;
    public InputField yiYuanNameInputField;
    public GameObject cunDangXiangQingGo;
    public Text xiangQingYiYuanName;

    /// <summary>
    /// 医院事件线
    /// </summary>
    public Text yiYuanShiJianXianText;

    /// <summary>
    /// Holds the last slot picked. The default of 0 means a handler run before any slot is chosen
    /// acts on slot 0.
    /// </summary>
    private int currentCunDangIndex = 0;
    public Text soundButtonText;

    public GameObject tuiChuButtonGo;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Always opens on the grid with the name-entry and detail views hidden, whatever was open when
    /// the panel last closed.
    /// </summary>
    public void ShowPanel()
    {
        cunDangXiangQingGo.SetActive(false);
        shuRuYiYuanNameGo.SetActive(false);
        cunDangGridGo.SetActive(true);
        gameObject.SetActive(true);
    }

    public void ShowYiYuanNameShuRuPanel(int currentCunDangIndex)
    {
        this.currentCunDangIndex = currentCunDangIndex;
        cunDangGridGo.SetActive(false);
        shuRuYiYuanNameGo.SetActive(true);
    }


    public void ShowCunDangXiangQing(int currentCunDangIndex, string yiYuanName)
    {
        this.currentCunDangIndex = currentCunDangIndex;
        cunDangGridGo.SetActive(false);
        cunDangXiangQingGo.SetActive(true);
        xiangQingYiYuanName.text = yiYuanName + "时间线";

        // The label is cleared first, and a break is only added once text exists. So entries A, B,
        // C give "A\r\nB\r\nC" with no leading or trailing break, and an empty list leaves the
        // label empty.
        yiYuanShiJianXianText.text = string.Empty;
        List<string> shiJianXianList = GameDatas.GetYiYuanShiJianXian(currentCunDangIndex);
        foreach (var item in shiJianXianList)
        {
            if (yiYuanShiJianXianText.text != string.Empty)
            {
                yiYuanShiJianXianText.text += "\r\n";
            }

            yiYuanShiJianXianText.text += item;
        }
    }


    /// <summary>
    /// 确定输入自己医院名称
    /// </summary>
    public void OnQueDingShuRuYiYuanNameClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        // The Length check repeats the empty test. Length counts UTF-16 chars, so ten Chinese
        // characters pass and eleven fail.
        if (yiYuanNameInputField.text == string.Empty || yiYuanNameInputField.text.Length == 0)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "<color=#ff0000>医院名称不能输入为空！</color>");
        }
        else if (yiYuanNameInputField.text.Length > 10)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "<color=#ff0000>医院名称不能输入超过10个字符！</color>");
        }
        else
        {
            // The suffix is added after the length check, so the stored name can exceed ten
            // characters. The name is saved before StartGame runs.
            GameDatas.SaveYiYuanName(currentCunDangIndex, yiYuanNameInputField.text + "医院");
            GameManager.gameManagerInsta.StartGame(currentCunDangIndex);

            // Both analytics calls read GameDatas.yiYuan after StartGame returns. The started
            // level is the byte value plus one as an int, so level 0 is reported as "1".
            Umeng.GA.SetUserLevel((byte)GameDatas.yiYuan.yiYuanDengJi);
            Umeng.GA.StartLevel(((byte)GameDatas.yiYuan.yiYuanDengJi + 1).ToString());

            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 取消输入自己医院名称
    /// </summary>
    public void OnQuXiaoShuRuYiYuanNameClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        cunDangGridGo.SetActive(true);
        shuRuYiYuanNameGo.SetActive(false);
    }

    /// <summary>
    /// 删除存档
    /// </summary>
    public void OnShanChuCunDangClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        // The right button deletes. Null is passed as the callback object, so the delete relies on
        // currentCunDangIndex.
        GameManager.gameManagerInsta.selectPanel.ShowPanel("取  消", "删  除", "删除存档后不可恢复，是否确认删除？", OnShanChuCunDangSelect, null);
    }

    public void OnShanChuCunDangSelect(object obj, bool isRightButtonClick)
    {
        if (isRightButtonClick)
        {
            GameDatas.DeleteCunDang(currentCunDangIndex);
            // After deleting, this returns to the grid and hides the detail view of the removed
            // slot.
            OnBackButtonClick();
        }
    }

    public void OnBackButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        cunDangGridGo.SetActive(true);
        cunDangXiangQingGo.SetActive(false);
    }

    /// <summary>
    /// 进入存档
    /// </summary>
    public void OnJinRuCunDangClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        GameManager.gameManagerInsta.StartGame(currentCunDangIndex);
        GameManager.gameManagerInsta.cunDangPanel.gameObject.SetActive(false);
    }


    public void OnRemoveAdClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        // A false isShowAd means removal is already unlocked. Otherwise the grid is hidden, and
        // JiHuoPanel.OnBackButtonClick shows it again for RemoveAd.
        if (!CommonDefine.isShowAd)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "去除广告功能已解锁，无需再次解锁！");
        }
        else
        {
            GameManager.gameManagerInsta.jiHuoPanel.ShowPanel(enIAP.RemoveAd);
            cunDangGridGo.SetActive(false);
        }
    }

    public void OnSetClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        setPanelGo.SetActive(true);
        cunDangGridGo.SetActive(false);
    }

    public void OnRestoreClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "恢复购买功能不可用！");
    }

    public void OnSoundButtonClick()
    {
        // Toggles against the saved setting first, so the click then plays at the new volume and
        // is silent when sound was just turned off.
        RefreshSound(!GameDatas.IsOpenSound());
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
    }

    public void OnSetBackClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        setPanelGo.SetActive(false);
        cunDangGridGo.SetActive(true);
    }

    /// <summary>
    /// Sets volume to 1 or 0, labels the button with the opposite action, and persists the choice
    /// through GameDatas.SaveSound.
    /// </summary>
    public void RefreshSound(bool isOpenSound)
    {
        if (isOpenSound)
        {
            GameManager.gameManagerInsta.soundManager.audioSource.volume = 1f;
            soundButtonText.text = "关闭音效";
        }
        else
        {
            GameManager.gameManagerInsta.soundManager.audioSource.volume = 0f;
            soundButtonText.text = "打开音效";
        }

        GameDatas.SaveSound(isOpenSound);
    }

    public void OnTuiChuYouXiClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        // Only the right button quits; the left one just closes the dialog.
        GameManager.gameManagerInsta.selectPanel.ShowPanel("取  消", "确  定", "确定退出游戏？", (object obj, bool isRightButtonClick) =>
        {
            if (isRightButtonClick)
            {
                Application.Quit();
            }
        }, null);
    }
}
