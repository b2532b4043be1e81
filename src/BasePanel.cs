/*
 * Serves as the base for modal panels that pause the main screen. Showing one raises a shared
 * open-panel count, sets isZanTingShiJian on yiYuanShiJianManager, turns the main time label red
 * and appends a notice. Closing lowers the count, and only the last close clears the flag, whitens
 * the label and restores the main panel's bottom bar.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

public class BasePanel : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every subclass. It counts panels opened through
    /// ShowPanelNoHideMainPanel and not yet closed, so two open panels need two closes before
    /// isZanTingShiJian is cleared.
    /// </summary>
    private static int basePanelCount = 0;

    public virtual void ShowPanel()
    {
        ShowPanelNoHideMainPanel();
        GameManager.gameManagerInsta.mainPanel.HidePanel();
    }

    public void ShowPanelNoHideMainPanel()
    {
        // Without this guard, re-showing an active panel would count it twice, and its single
        // close would leave the count above zero.
        if (gameObject.activeSelf) { return; }
        basePanelCount++;
        GameManager.gameManagerInsta.yiYuanShiJianManager.isZanTingShiJian = true;
        GameManager.gameManagerInsta.mainPanel.yiYuanShiJianText.color = Color.red;
        // RefreshYiYuanShiJian rewrites the label text, so the notice has to be appended after it.
        GameManager.gameManagerInsta.mainPanel.RefreshYiYuanShiJian();
        GameManager.gameManagerInsta.mainPanel.yiYuanShiJianText.text += "\r\n时间冻结中…";
        gameObject.SetActive(true);
    }

    public virtual void OnBackButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        // The click sound plays even for a hidden panel, but the count only drops for an active
        // one, matching the guard on show.
        if (!gameObject.activeSelf) { return; }
        basePanelCount--;
        if (basePanelCount == 0)
        {
            GameManager.gameManagerInsta.yiYuanShiJianManager.isZanTingShiJian = false;
            GameManager.gameManagerInsta.mainPanel.yiYuanShiJianText.color = Color.white;
            GameManager.gameManagerInsta.mainPanel.RefreshYiYuanShiJian();
            GameManager.gameManagerInsta.mainPanel.ShowPanel();
        }
        gameObject.SetActive(false);
    }
}
