/*
 * Shows one interview candidate: name and age, then clinical title, teaching title and salary on
 * the left, and education and department on the right. Each of the three ranks is compared with
 * the best current doctor in the candidate's department. A green "(高)" is added when the candidate
 * ranks strictly higher. A click opens the candidate's detail view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreMianShiRenYuanItem : MonoBehaviour {
    public Text renYuanNameText;
    public Text leftValueText;
    public Text rightValueText;
    private YiSheng yiSheng;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    public void SetYiShengData(YiSheng yiSheng) {
        this.yiSheng = yiSheng;
        this.renYuanNameText.text = yiSheng.renYuanName + "-" + yiSheng.renYuanAge + "岁";
        string bestLinChuangText = string.Empty;
        // playerkeShis is indexed by the candidate's ekeShi, so that department must already be a
        // key. Ranks are compared by enum value; a null best doctor or an equal rank adds no tag.
        YiSheng bestLinChuangYiSheng = GameDatas.yiYuan.playerkeShis[yiSheng.ekeShi].GetMaxLinChuangZhiChengYiSheng();
        if (bestLinChuangYiSheng != null && bestLinChuangYiSheng.linChuangZhiCheng < yiSheng.linChuangZhiCheng) {
            bestLinChuangText = "<color=#00ff00>(高)</color>";
        }
        this.leftValueText.text = yiSheng.linChuangZhiCheng.GetEnumDescription() + bestLinChuangText;
        string bestJiaoXueText = string.Empty;
        YiSheng bestJiaoXueYiSheng = GameDatas.yiYuan.playerkeShis[yiSheng.ekeShi].GetMaxJiaoXueZhiChengYiSheng();
        // Same rule for the teaching title: only a strictly greater jiaoXueZhiCheng value than the
        // department's best doctor gets the tag.
        if (bestJiaoXueYiSheng != null && bestJiaoXueYiSheng.jiaoXueZhiCheng < yiSheng.jiaoXueZhiCheng) {
            bestJiaoXueText = "<color=#00ff00>(高)</color>";
        }
        this.leftValueText.text += "\r\n" + yiSheng.jiaoXueZhiCheng.GetEnumDescription() + bestJiaoXueText;
        this.leftValueText.text += "\r\n" + yiSheng.GetYiShengXinZi().NumberToString() + "元/月";
        string bestXueLiText = string.Empty;
        YiSheng bestXueLiYiSheng = GameDatas.yiYuan.playerkeShis[yiSheng.ekeShi].GetMaxXueLiYiSheng();
        // Same rule for education: only a strictly greater xueLi value gets the tag.
        if (bestXueLiYiSheng != null && bestXueLiYiSheng.xueLi < yiSheng.xueLi) {
            bestXueLiText = "<color=#00ff00>(高)</color>";
        }
        this.rightValueText.text = yiSheng.xueLi.GetEnumDescription() + bestXueLiText;
        this.rightValueText.text += "\r\n" + yiSheng.ekeShi.GetEnumDescription();
    }

    public void OnItemClick() {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        GameManager.gameManagerInsta.mianShiPanel.DoShowRenYuanXiangQing(this.yiSheng);
    }
}
