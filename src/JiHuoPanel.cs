/*
 * Unlock panel for enIAP.RemoveAd and enIAP.JiaSu. ShowPanel records which feature is wanted and
 * shows instructions plus that feature's random code from GameDatas. OnJieSuoClick accepts the
 * typed code only if it equals MD5Code of that random code joined with a fixed suffix. On success
 * it writes a PlayerPrefs key, flips the CommonDefine flag, reports a payment to analytics and
 * closes through the BasePanel path.
 */
using UnityEngine;
using UnityEngine.UI;

public class JiHuoPanel : BasePanel
{
    public Text tiShiText;
    public Text suiJiMaText;

    public InputField jiHuoMaInput;

    private enIAP currentIap;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowPanel(enIAP iap)
    {
        base.ShowPanel();
        // OnJieSuoClick and OnBackButtonClick both read currentIap, so it must stay set while the
        // panel is open. Any other enIAP value leaves the texts from the previous show.
        currentIap = iap;
        if (iap == enIAP.RemoveAd)
        {
            tiShiText.text = "解锁<color=#ca8f43>去除广告</color>功能需要加入<color=#ca8f43>官方交流QQ群：" + CommonDefine.qq + "</color>获取对应激活码";
            suiJiMaText.text = "随机码：" + GameDatas.GetRemoveAdSuiJiMa();
        }
        else if (iap == enIAP.JiaSu)
        {
            tiShiText.text = "解锁<color=#ca8f43>3倍加速</color>功能需要加入<color=#ca8f43>官方交流QQ群：" + CommonDefine.qq + "</color>获取对应激活码";
            suiJiMaText.text = "随机码：" + GameDatas.GetJiaSuSuiJiMa();
        }
    }

    public void OnJieSuoClick()
    {
        if (jiHuoMaInput.text == string.Empty)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "<color=#ff0000>激活码输入不能为空！</color>");
            return;
        }

        string tempStr = string.Empty;
        if (currentIap == enIAP.RemoveAd)
        {
            tempStr = GameDatas.GetRemoveAdSuiJiMa();
        }
        else if (currentIap == enIAP.JiaSu)
        {
            tempStr = GameDatas.GetJiaSuSuiJiMa();
        }

        // This is an exact string comparison with the input, so the code must match MD5Code's
        // output character for character, including letter case.
        if (CommonDefine.MD5Code(tempStr + "ACTIVATION_SALT_PLACEHOLDER") == jiHuoMaInput.text)
        {
            // The price used for the analytics report comes from IAPControl.iapDatas, so
            // currentIap must be a key there.
            iapData data = IAPControl.iapDatas[currentIap];
            if (currentIap == enIAP.RemoveAd)
            {
                PlayerPrefs.SetInt("isShowAdKey", 0);
                CommonDefine.isShowAd = false;
                AdmobController.admobControllerInsta.StopBanner();
                GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "激活码验证通过，去除广告成功！");
                //Umeng 统计
                Umeng.GA.Pay(data.rmb, Umeng.GA.PaySource.AppStore_RemoveAd, 0);
            }
            else if (currentIap == enIAP.JiaSu)
            {
                PlayerPrefs.SetInt("isBuyJiaSuKey", 0);
                CommonDefine.isBuyJiaSu = true;
                // isBuyJiaSu is already true at this point, so this call toggles isJiaSu on at
                // once instead of reopening this panel.
                GameManager.gameManagerInsta.mainPanel.OnJiaSuButtonClick();
                GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "激活码验证通过，成功解锁3倍加速功能！");
                //Umeng 统计
                Umeng.GA.Pay(data.rmb, Umeng.GA.PaySource.AppStore_JiaSu, 0);
            }

            // Closes through the BasePanel path, which lowers the shared count and may resume
            // time.
            OnBackButtonClick();
        }
        else
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "<color=#ff0000>激活码验证未通过！</color>");
        }
    }

    /// <summary>
    /// Only for RemoveAd, this restores the save-slot grid that CunDangPanel.OnRemoveAdClick hid.
    /// </summary>
    public override void OnBackButtonClick()
    {
        base.OnBackButtonClick();
        if (currentIap == enIAP.RemoveAd)
        {
            GameManager.gameManagerInsta.cunDangPanel.cunDangGridGo.SetActive(true);
        }
    }
}
