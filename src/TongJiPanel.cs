/*
 * Per-department patient statistics. ShowPanel stores a nested table (department → statistic type
 * → illness level → count), gives the tab manager every department except NULL with DoYeQianClick
 * as callback, and refreshes the tabs. Each tab click then reruns RefreshPanel for the selected
 * department. RefreshPanel writes one line per illness level, from 1 to maxJiBingDengJi, for
 * received and cured counts, cure rate and cure income, and adds a total line under each column.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TongJiPanel : BasePanel {
    public Text jieZhenValueText;
    public Text zhiYuValueText;
    public Text zhiYuLvValueText;
    public Text shouYiValueText;
    public KeShiYeQianManager keShiYeQianManager;
    /// <summary>
    /// Maps each statistic type to its column. Awake fills only JieDaiBingRen and BingRenZhiYu, so
    /// any other type in the data would throw at the lookup in RefreshPanel.
    /// </summary>
    private Dictionary<enTongJiType, Text> tongJiTypeTexts = new Dictionary<enTongJiType, Text>();
    private Dictionary<enKeShi, Dictionary<enTongJiType, Dictionary<int, int>>> tongJiDatas;

    private void Awake() {
        this.tongJiTypeTexts.Add(enTongJiType.JieDaiBingRen, this.jieZhenValueText);
        this.tongJiTypeTexts.Add(enTongJiType.BingRenZhiYu, this.zhiYuValueText);
    }

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowPanel(Dictionary<enKeShi, Dictionary<enTongJiType, Dictionary<int, int>>> tongJiDatas) {
        base.ShowPanel();
        this.tongJiDatas = tongJiDatas;
        List<enKeShi> keShis = new List<enKeShi>();
        foreach (enKeShi eKeShi in System.Enum.GetValues(typeof(enKeShi))) {
            if (eKeShi == enKeShi.NULL)
                continue;
            keShis.Add(eKeShi);
        }
        this.keShiYeQianManager.SetYeQianData(this.DoYeQianClick, keShis);
        this.keShiYeQianManager.RefreshKeShiYeQian();
    }

    private void RefreshPanel() {
        // The selected tab's department must be a key of tongJiDatas. Its table must hold both
        // JieDaiBingRen and BingRenZhiYu, because the rate loop below indexes them directly.
        Dictionary<enTongJiType, Dictionary<int, int>> tongJiData = this.tongJiDatas[this.keShiYeQianManager.currentSelectYeQian.ekeShi];
        Dictionary<enTongJiType, long> tongJiSums = new Dictionary<enTongJiType, long>();
        foreach (KeyValuePair<enTongJiType, Text> keyValue in this.tongJiTypeTexts) {
            keyValue.Value.text = string.Empty;
        }
        this.zhiYuLvValueText.text = this.shouYiValueText.text = string.Empty;
        // Totals are summed as long. Each column gets one line per level, and a missing level
        // prints "0人", so every column has maxJiBingDengJi lines before its total.
        foreach (KeyValuePair<enTongJiType, Dictionary<int, int>> keyValue in tongJiData) {
            tongJiSums.Add(keyValue.Key, 0);
            foreach (KeyValuePair<int, int> tongJiKeyValue in keyValue.Value) {
                tongJiSums[keyValue.Key] += tongJiKeyValue.Value;
            }
            Text tongJiText = this.tongJiTypeTexts[keyValue.Key];
            for (int i = 1; i <= GameDatas.maxJiBingDengJi; i++) {
                // A break is added only after existing text, so the first line has none. The
                // clearing above makes this check hold on every refresh.
                if (tongJiText.text != string.Empty)
                    tongJiText.text += "\r\n";
                if (keyValue.Value.ContainsKey(i)) {
                    tongJiText.text += keyValue.Value[i].NumberToString() + "人";
                } else {
                    tongJiText.text += "0人";
                }
            }
        }
        foreach (KeyValuePair<enTongJiType, Text> keyValue in this.tongJiTypeTexts) {
            keyValue.Value.text += "\r\n" + tongJiSums[keyValue.Key].NumberToString() + "人";
        }
        long shouYi = 0;
        for (int i = 1; i <= GameDatas.maxJiBingDengJi; i++) {
            long jieZhenRenShuValue = 0;
            long zhiYuRenShuValue = 0;
            if (tongJiData[enTongJiType.JieDaiBingRen].ContainsKey(i)) {
                jieZhenRenShuValue = tongJiData[enTongJiType.JieDaiBingRen][i];
            }
            if (tongJiData[enTongJiType.BingRenZhiYu].ContainsKey(i)) {
                zhiYuRenShuValue = tongJiData[enTongJiType.BingRenZhiYu][i];
            }
            if (this.zhiYuLvValueText.text != string.Empty)
                this.zhiYuLvValueText.text += "\r\n";
            if (this.shouYiValueText.text != string.Empty)
                this.shouYiValueText.text += "\r\n";
            if (jieZhenRenShuValue != 0) {
                // The ratio is rounded to two decimals first, then to a whole percent. For
                // example, 2 cured of 3 gives 0.666… → 0.67 → 67%. A level with no received
                // patients shows "-".
                int rate = (int)System.Math.Round(System.Math.Round((float)zhiYuRenShuValue / jieZhenRenShuValue, 2) * 100);
                this.zhiYuLvValueText.text += rate + "%";
            } else {
                this.zhiYuLvValueText.text += "-";
            }
            // Level income is that level's per-cure income times the cured count. For example, 500
            // × 4 gives 2000元, which is also added to the overall total.
            long shouYiValue = GameDatas.yiYuan.GetZhiYuShouYi(i) * zhiYuRenShuValue;
            this.shouYiValueText.text += shouYiValue.NumberToString() + "元";
            shouYi += shouYiValue;
        }
        if (tongJiSums[enTongJiType.JieDaiBingRen] == 0) {
            this.zhiYuLvValueText.text += "\r\n-";
        } else {
            // The total rate uses the summed counts with the same rounding, not an average of the
            // level rates. For example, 1/1 and 1/3 give 2/4 = 50%, not 67%.
            this.zhiYuLvValueText.text += "\r\n" + (int)System.Math.Round(System.Math.Round((float)tongJiSums[enTongJiType.BingRenZhiYu] / tongJiSums[enTongJiType.JieDaiBingRen], 2) * 100) + "%";
        }
        this.shouYiValueText.text += "\r\n" + shouYi.NumberToString() + "元";
    }

    public void DoYeQianClick() {
        this.RefreshPanel();
    }

    public override void OnBackButtonClick() {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        base.OnBackButtonClick();
    }
}
