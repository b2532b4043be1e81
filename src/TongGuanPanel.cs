/*
 * End-of-run summary panel. ShowPanel first saves the completion statistics, then fills one text
 * block from the string fields of GameDatas.tongGuanTongJi. The block holds the last time-line
 * entry, patient counts, income, costs, monthly figures and doctors per title. The title depends
 * on the hospital's grade. The ranking button only opens a one-button message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TongGuanPanel : BasePanel {
    public Text titleText;
    public Text tongJiValueText;
    public GameObject dongJieFlg;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    public override void ShowPanel() {
        // Statistics are saved before they are read below. Every field read here is a numeric
        // string, and int.Parse or long.Parse throws on an empty or non-numeric one.
        GameDatas.tongGuanTongJi.SaveTongGuanData();
        base.ShowPanel();
        // Only the last entry of the returned time line is shown; an empty list would make the
        // index -1 and throw.
        List<string> yiYuanShiJianXian = GameDatas.GetYiYuanShiJianXian(int.MinValue);
        this.tongJiValueText.text = yiYuanShiJianXian[yiYuanShiJianXian.Count - 1];
        this.tongJiValueText.text += "\r\n" + int.Parse(GameDatas.tongGuanTongJi.jieZhenBingRenShu).NumberToString() + "人";
        this.tongJiValueText.text += "\r\n" + int.Parse(GameDatas.tongGuanTongJi.zhiYuBingRenShu).NumberToString() + "人";
        // Blank lines separate the sections: patients, income, costs, monthly figures, doctors.
        // The text relies on this fixed line order.
        this.tongJiValueText.text += "\r\n";
        this.tongJiValueText.text += "\r\n" + long.Parse(GameDatas.tongGuanTongJi.zhiYuShouYi).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + long.Parse(GameDatas.tongGuanTongJi.lianHeHuiZhenShouYi).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + long.Parse(GameDatas.tongGuanTongJi.kaiFaZheZiJin).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n";
        // Costs are read as positive amounts and negated for display, so a stored "12000" is
        // formatted as -12000.
        this.tongJiValueText.text += "\r\n" + (-long.Parse(GameDatas.tongGuanTongJi.gongZiFeiYong)).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + (-long.Parse(GameDatas.tongGuanTongJi.zhaoPinFeiYong)).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + (-long.Parse(GameDatas.tongGuanTongJi.keYanFeiYong)).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + (-long.Parse(GameDatas.tongGuanTongJi.kuoJianFeiYong)).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + (-long.Parse(GameDatas.tongGuanTongJi.weiHuZongFeiYong)).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + (-long.Parse(GameDatas.tongGuanTongJi.ceLueFeiYong)).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + (-long.Parse(GameDatas.tongGuanTongJi.houQinFeiYong)).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + (-long.Parse(GameDatas.tongGuanTongJi.peiYangFeiYong)).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + (-long.Parse(GameDatas.tongGuanTongJi.jieGuFeiYong)).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + (-long.Parse(GameDatas.tongGuanTongJi.shiGuPeiChangJin)).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n" + (-long.Parse(GameDatas.tongGuanTongJi.yiLaoPeiChangJin)).NumberToString() + "元";
        this.tongJiValueText.text += "\r\n";
        this.tongJiValueText.text += "\r\n" + long.Parse(GameDatas.tongGuanTongJi.gongZiZhiChu).NumberToString() + "元/月";
        this.tongJiValueText.text += "\r\n" + long.Parse(GameDatas.tongGuanTongJi.weiHuFeiYong).NumberToString() + "元/月";
        this.tongJiValueText.text += "\r\n" + long.Parse(GameDatas.tongGuanTongJi.shouYiZhiShu).NumberToString() + "元/月";
        // Monthly net is shouYiZhiShu minus wages minus upkeep. For example, 80000 - 30000 - 10000
        // gives 40000元/月.
        this.tongJiValueText.text += "\r\n" + (long.Parse(GameDatas.tongGuanTongJi.shouYiZhiShu) - long.Parse(GameDatas.tongGuanTongJi.gongZiZhiChu) - long.Parse(GameDatas.tongGuanTongJi.weiHuFeiYong)).NumberToString() + "元/月";
        this.tongJiValueText.text += "\r\n";

        this.tongJiValueText.text += "\r\n" + int.Parse(GameDatas.tongGuanTongJi.zhuYuanYiShi).NumberToString() + "人";
        this.tongJiValueText.text += "\r\n" + int.Parse(GameDatas.tongGuanTongJi.zhuZhiYiShi).NumberToString() + "人";
        this.tongJiValueText.text += "\r\n" + int.Parse(GameDatas.tongGuanTongJi.fuZhuRenYiShi).NumberToString() + "人";
        this.tongJiValueText.text += "\r\n" + int.Parse(GameDatas.tongGuanTongJi.zhuRenYiShi).NumberToString() + "人";

        // Only the top grade, SanJiTeDeng, gets the congratulations title and shows dongJieFlg.
        // Any other grade shows the grade and the time survived instead.
        if (GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.SanJiTeDeng) {
            this.titleText.text = "恭喜通关";
            this.dongJieFlg.SetActive(true);
        } else {
            this.titleText.text = GameDatas.yiYuan.yiYuanDengJi.GetEnumDescription() + "-" + GameDatas.yiYuan.GetYiYuanCunHuoShiJian().ShiJianToString();
            this.dongJieFlg.SetActive(false);
        }
    }

    public void OnTongGuanPaiHang() {
        GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "安卓版暂不开放通关排行，可加入<color=#ca8f43>官方交流QQ群：" + CommonDefine.qq + "</color>", null, null);
    }
}
