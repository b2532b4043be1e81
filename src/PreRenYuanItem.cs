/*
 * Fills one YiSheng's row in the staff list and forwards taps to the staff panel. SetYiShengData
 * keeps the YiSheng and calls RefreshZhiYuLvs before reading any values. It then writes five lines
 * into leftValueText and five into rightValueText, and sets the three flag objects. OnButtonClick
 * plays the button sound and passes this item, and with it the stored yiSheng, to
 * renYuanPanel.DoShowXiangQingBk.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreRenYuanItem : MonoBehaviour {
    public Text renYuanNameText;
    public Text leftValueText;
    public Text rightValueText;
    public GameObject beiKaoFlgGo;
    public GameObject daiDingFlgGo;
    public GameObject peiYangFlgGo;
    [HideInInspector]
    public YiSheng yiSheng;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    //设置医生数据
    public void SetYiShengData(YiSheng yiSheng) {
        this.yiSheng = yiSheng;
        yiSheng.RefreshZhiYuLvs();
        renYuanNameText.text = yiSheng.renYuanName + "-" + yiSheng.GetAge() + "岁";
        leftValueText.text = CommonDefine.GetEnumDescription(yiSheng.linChuangZhiCheng);
        leftValueText.text += "\r\n" + CommonDefine.GetEnumDescription(yiSheng.xueLi);
        leftValueText.text += "\r\n" + CommonDefine.GetEnumDescription(yiSheng.jiaoXueZhiCheng);
        leftValueText.text += "\r\n" + CommonDefine.NumberToString(yiSheng.GetYiShengXinZi()) + "元/月";
        leftValueText.text += "\r\n" + yiSheng.peiYangCiShu + "/" + GameDatas.maxPeiYangCiShu + "次";
        rightValueText.text = CommonDefine.GetEnumDescription(yiSheng.ekeShi);
        rightValueText.text += "\r\n" + yiSheng.GetGongZuoNianXian() + "年";
        string zhiWuNianXianStr = "-";
        // For ZhuRenYiShi no data is looked up and the limit shows as "-"; every other
        // linChuangZhiCheng must have an entry for the doctor's xueLi in xueLiLinChuangDatas.
        if (yiSheng.linChuangZhiCheng != enLinChuangZhiCheng.ZhuRenYiShi) {
            XueLiLinChuangData xueLiLinChuangData = GameDatas.xueLiLinChuangDatas[yiSheng.linChuangZhiCheng][yiSheng.xueLi];
            zhiWuNianXianStr = xueLiLinChuangData.zhiWuNianXian.ToString();
        }
        rightValueText.text += "\r\n" + yiSheng.GetZhiWuNianXian() + "/" + zhiWuNianXianStr;
        int addGongZuoQiangDu = yiSheng.addGongZuoQiangDu;
        // With no added value the line reads current/max; otherwise the base part is shown plus
        // the added part in red, e.g. gongZuoQiangDu 12, addGongZuoQiangDu 3 and max 20 give
        // 9+3/20.
        if (addGongZuoQiangDu == 0) rightValueText.text += "\r\n" + yiSheng.gongZuoQiangDu + "/" + yiSheng.GetManGongZuoQiangDu();
        else rightValueText.text += "\r\n" + (yiSheng.gongZuoQiangDu - addGongZuoQiangDu) + "<color=#ff0000>+" + addGongZuoQiangDu + "</color>/" + yiSheng.GetManGongZuoQiangDu();
        string shengJiGaiLvStr = "-";
        if (yiSheng.linChuangZhiCheng != enLinChuangZhiCheng.ZhuRenYiShi) {
            XueLiLinChuangData xueLiLinChuangData = GameDatas.xueLiLinChuangDatas[yiSheng.linChuangZhiCheng][yiSheng.xueLi];
            double shengJiGaiLv = xueLiLinChuangData.GetShengJiGaiLv(yiSheng);
            // The rate is a fraction turned into a whole percent, e.g. 0.456 becomes 45.6, which
            // rounds to 46%.
            shengJiGaiLvStr = System.Math.Round(shengJiGaiLv * 100, 0) + "%";
        }
        rightValueText.text += "\r\n" + shengJiGaiLvStr;
        // Both flags are cleared first so a flag set by an earlier call does not remain; at most
        // one is turned back on below.
        beiKaoFlgGo.SetActive(false);
        daiDingFlgGo.SetActive(false);
        if (yiSheng.isBaoMing) {
            YiYuanShiJian yiYuanCunHuoShiJian = GameDatas.yiYuan.GetYiYuanCunHuoShiJian();
            string[] splitNumber = GameDatas.baoMingJiezhiTime.Split('/');
            // baoMingJiezhiTime is split as month/day and the year is not compared. Up to and
            // including that day beiKaoFlgGo shows, after it daiDingFlgGo, e.g. with a 6/15 cutoff
            // the date 6/15 gives beiKao and 6/16 gives daiDing.
            if (yiYuanCunHuoShiJian.month < int.Parse(splitNumber[0]) || (yiYuanCunHuoShiJian.month == int.Parse(splitNumber[0])
               && yiYuanCunHuoShiJian.day <= int.Parse(splitNumber[1]))) {
                beiKaoFlgGo.SetActive(true);
            } else {
                daiDingFlgGo.SetActive(true);
            }
        }
        // DateTime.MinValue stands for no training start, so any other start time shows the flag.
        peiYangFlgGo.SetActive(yiSheng.peiYangStartTime != System.DateTime.MinValue);
        
    }
    public void OnButtonClick() {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        GameManager.gameManagerInsta.renYuanPanel.DoShowXiangQingBk(this);
    }
}
