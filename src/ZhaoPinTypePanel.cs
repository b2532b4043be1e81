/*
 * Lets the player pick a hiring type. A button passes its type as an int, and the panel closes
 * itself. It then describes duration and cost and opens a cancel/confirm panel that passes the
 * type back to DoZhaoPinTypeSelect. On confirm, social and campus hiring are paid and started at
 * once, while headhunting moves on to a department picker.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZhaoPinTypePanel : BasePanel {

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    public void OnZhaoPinButtonClick(int zpType) {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        this.OnBackButtonClick();
        // The int from the button must match an enZhaoPinType value with an entry in
        // zhaoPinTypeDatas. Any other value leaves content empty, and that empty text is still
        // shown.
        enZhaoPinType eZpType = (enZhaoPinType)zpType;
        string content = string.Empty;
        switch (eZpType) {
            case enZhaoPinType.SheHuiZhaoPin:
            case enZhaoPinType.XiaoYuanZhaoPin:
                content = "组织一次" + eZpType.GetEnumDescription() + "，持续时间" + GameDatas.zhaoPinTypeDatas[eZpType].chiXuShiJian + "天，需要花费<color=#ca8f43>" + GameDatas.zhaoPinTypeDatas[eZpType].GetHuaFei().NumberToString() + "元</color>人民币！";
                break;
            case enZhaoPinType.LieTouZhaoPin:
                // The fee is LieTouZhaoPinHuaFei times the monthly wage, not the campaign data's huaFei.
                content = "委托知名猎头进行招聘，可指定招聘科室，持续时间" + GameDatas.zhaoPinTypeDatas[eZpType].chiXuShiJian + "天，每聘用一位员工，需要支付该员工月薪<color=#ca8f43>" + GameDatas.LieTouZhaoPinHuaFei + "倍</color>的猎头费用！";
                break;
        }
        // The type travels as the callback's data object and is cast back in DoZhaoPinTypeSelect.
        GameManager.gameManagerInsta.selectPanel.ShowPanel("取  消", "确  定", content, this.DoZhaoPinTypeSelect, eZpType);
    }

    public void DoZhaoPinTypeSelect(object obj, bool isRightButtonClick) {
        // Only the right-hand confirm button proceeds; cancel returns at once.
        if (isRightButtonClick == false)
            return;
        enZhaoPinType eZpType = (enZhaoPinType)obj;
        switch (eZpType) {
            case enZhaoPinType.SheHuiZhaoPin:
            case enZhaoPinType.XiaoYuanZhaoPin:
                // The fee is passed as a negative amount booked as zhaoPinFeiYong. Only when the
                // call returns true are the confirmation shown, the start time saved with
                // department NULL and the main-panel hint set to the full duration.
                if (GameManager.gameManagerInsta.DoChangeYiYuanZiJin(-GameDatas.zhaoPinTypeDatas[eZpType].GetHuaFei(), enTongGuanTongJiZiJinType.zhaoPinFeiYong)) {
                    GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "成功发布" + eZpType.GetEnumDescription() + "信息，请注意面试人员信息！", null, null);
                    GameDatas.SaveZhaoPinStartDateTime(eZpType, enKeShi.NULL);
                    GameManager.gameManagerInsta.mainPanel.RefreshZhaoPinTiShiText("招聘中\r\n剩余" + GameDatas.zhaoPinTypeDatas[eZpType].chiXuShiJian + "天");
                } else {
                    GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "资金不足，无法进行招聘！", null, null);
                    return;
                }
                break;
            case enZhaoPinType.LieTouZhaoPin:
                // Nothing is charged here; the department selection opens in LieTouZhaoPin mode.
                GameManager.gameManagerInsta.selectKeShiPanel.ShowPanel(enSelectKeShiPanelType.LieTouZhaoPin);
                break;
        }
    }
}
