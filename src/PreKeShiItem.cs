/*
 * Fills one department row of a list. SetKeShi writes a left column of money and research figures
 * and a right column of doctor counts per clinical title plus the research success chance. It also
 * loads grade and icon sprites from Resources and toggles the teaching, strategy and research
 * flags. A click hands this item to the department panel, which can read the stored keShi.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreKeShiItem : MonoBehaviour {
    public Text keShiNameText;
    public Image keShiFlgImage;
    public Image keShiDengJiImage;
    public Text leftValueText;
    public Text rightValueText;
    public GameObject jiaoXueFlg;
    public GameObject ceLueFlg;
    public GameObject keYanFlg;
    public KeShi keShi;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    public void SetKeShi(KeShi keShi) {
        this.keShi = keShi;
        this.keShiNameText.text = keShi.eKeShi.GetEnumDescription();
        // Sprites are looked up by the enum's byte value, so grade value 3 loads
        // "KeShiDengJiImage/3". A missing resource leaves the sprite null through the "as Sprite"
        // cast.
        this.keShiDengJiImage.sprite = Resources.Load("KeShiDengJiImage/" + (byte)keShi.keShiDengJi, typeof(Sprite)) as Sprite;
        this.keShiFlgImage.sprite = Resources.Load("KeShiFlg/" + (byte)keShi.eKeShi, typeof(Sprite)) as Sprite;
        // Left lines are always in this order: wage, upkeep, last-month income, last-month profit,
        // research level.
        this.leftValueText.text = keShi.GetKeShiGongZi().NumberToString() + "元/月";
        this.leftValueText.text += "\r\n" + keShi.GetWeiHuFeiYong().NumberToString() + "元/月";
        YiYuanShiJian yiYuanShiJian = GameDatas.yiYuan.GetYiYuanCunHuoShiJian();
        // In month 1 of year 1, and in month 2 before day TongJiRi, income and profit show "-". If
        // TongJiRi were 5, month 2 day 4 would show dashes and day 5 would show numbers.
        if (yiYuanShiJian.year == 1 && (yiYuanShiJian.month == 1 || (yiYuanShiJian.month == 2 && yiYuanShiJian.day < GameDatas.TongJiRi))) {
            this.leftValueText.text += "\r\n-元/月";
            this.leftValueText.text += "\r\n-元/月";
        } else {
            this.leftValueText.text += "\r\n" + GameDatas.tongJi.GetShangYueShouYi(keShi.eKeShi).NumberToString() + "元/月";
            // Profit is last month's income minus the current wage plus upkeep. For example, 50000
            // income, 20000 wages and 5000 upkeep give 25000.
            this.leftValueText.text += "\r\n" + (GameDatas.tongJi.GetShangYueShouYi(keShi.eKeShi) - (keShi.GetKeShiGongZi() + keShi.GetWeiHuFeiYong())).NumberToString() + "元/月";
        }
        this.leftValueText.text += "\r\n" + keShi.keYanDengJi + "/" + GameDatas.maxKeYanDengJi;

        List<YiSheng> yiShengs = keShi.GetKeShiYiShengs();
        // Two tallies per clinical title: all doctors of the department, and only those with
        // isZuoZhen set. A title with nobody is absent from the dictionary and later prints as 0.
        Dictionary<enLinChuangZhiCheng, int> linChuangZhiChengAndRenShus = new Dictionary<enLinChuangZhiCheng, int>();
        Dictionary<enLinChuangZhiCheng, int> linChuangZhiChengAndZuoZhenRenShus = new Dictionary<enLinChuangZhiCheng, int>();
        foreach (YiSheng yiSheng in yiShengs) {
            if (linChuangZhiChengAndRenShus.ContainsKey(yiSheng.linChuangZhiCheng)) {
                linChuangZhiChengAndRenShus[yiSheng.linChuangZhiCheng]++;
            } else {
                linChuangZhiChengAndRenShus.Add(yiSheng.linChuangZhiCheng, 1);
            }
            if (yiSheng.isZuoZhen == true) {
                if (linChuangZhiChengAndZuoZhenRenShus.ContainsKey(yiSheng.linChuangZhiCheng)) {
                    linChuangZhiChengAndZuoZhenRenShus[yiSheng.linChuangZhiCheng]++;
                } else {
                    linChuangZhiChengAndZuoZhenRenShus.Add(yiSheng.linChuangZhiCheng, 1);
                }
            }
        }
        // The four blocks below build one line each as "isZuoZhen count/total人", in the order
        // ZhuYuanYiShi, ZhuZhiYiShi, FuZhuRenYiShi, ZhuRenYiShi. For example, 3 doctors of a title
        // with 2 having isZuoZhen gives "2/3人". Only the first block assigns the text and the rest
        // append, so it must stay first.
        enLinChuangZhiCheng eZhiCheng = enLinChuangZhiCheng.ZhuYuanYiShi;
        if (linChuangZhiChengAndRenShus.ContainsKey(eZhiCheng)) {
            if (linChuangZhiChengAndZuoZhenRenShus.ContainsKey(eZhiCheng)) {
                this.rightValueText.text = linChuangZhiChengAndZuoZhenRenShus[eZhiCheng] + "/";
            } else {
                this.rightValueText.text = "0/";
            }
            this.rightValueText.text += linChuangZhiChengAndRenShus[eZhiCheng] + "人";
        } else {
            this.rightValueText.text = "0/0人";
        }
        eZhiCheng = enLinChuangZhiCheng.ZhuZhiYiShi;
        if (linChuangZhiChengAndRenShus.ContainsKey(eZhiCheng)) {
            if (linChuangZhiChengAndZuoZhenRenShus.ContainsKey(eZhiCheng)) {
                this.rightValueText.text += "\r\n" + linChuangZhiChengAndZuoZhenRenShus[eZhiCheng] + "/";
            } else {
                this.rightValueText.text += "\r\n0/";
            }
            this.rightValueText.text += linChuangZhiChengAndRenShus[eZhiCheng] + "人";
        } else {
            this.rightValueText.text += "\r\n0/0人";
        }
        eZhiCheng = enLinChuangZhiCheng.FuZhuRenYiShi;
        if (linChuangZhiChengAndRenShus.ContainsKey(eZhiCheng)) {
            if (linChuangZhiChengAndZuoZhenRenShus.ContainsKey(eZhiCheng)) {
                this.rightValueText.text += "\r\n" + linChuangZhiChengAndZuoZhenRenShus[eZhiCheng] + "/";
            } else {
                this.rightValueText.text += "\r\n0/";
            }
            this.rightValueText.text += linChuangZhiChengAndRenShus[eZhiCheng] + "人";
        } else {
            this.rightValueText.text += "\r\n0/0人";
        }
        eZhiCheng = enLinChuangZhiCheng.ZhuRenYiShi;
        if (linChuangZhiChengAndRenShus.ContainsKey(eZhiCheng)) {
            if (linChuangZhiChengAndZuoZhenRenShus.ContainsKey(eZhiCheng)) {
                this.rightValueText.text += "\r\n" + linChuangZhiChengAndZuoZhenRenShus[eZhiCheng] + "/";
            } else {
                this.rightValueText.text += "\r\n0/";
            }
            this.rightValueText.text += linChuangZhiChengAndRenShus[eZhiCheng] + "人";
        } else {
            this.rightValueText.text += "\r\n0/0人";
        }
        // At the top research level the chance shows "-". Otherwise GetKeYanChengGongLv is scaled
        // by 100, so 0.35 shows as "35%".
        if (keShi.keYanDengJi == GameDatas.maxKeYanDengJi) {
            this.rightValueText.text += "\r\n-";
        } else {
            this.rightValueText.text += "\r\n" + keShi.GetKeYanChengGongLv() * 100 + "%";
        }

        this.jiaoXueFlg.SetActive(keShi.IsKeShiJiaoXue());
        this.ceLueFlg.SetActive(keShi.isCeLue);
        // DateTime.MinValue serves as "no research started"; any other start time shows the
        // research flag.
        this.keYanFlg.SetActive(keShi.keYanStartDateTime != System.DateTime.MinValue);
    }

    public void OnKeShiButtonClick() {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        GameManager.gameManagerInsta.keShiPanel.DoShowXiangQingBk(this);
    }
}
