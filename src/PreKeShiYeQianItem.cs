/*
 * One department tab. SetKeShi stores the department and its manager, then labels the tab with the
 * department name and a headcount. A click tells the manager first and then shows this tab's
 * highlight image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreKeShiYeQianItem : MonoBehaviour {
    public Text keShiNameText;
    public GameObject yeQianImageGo;
    [HideInInspector]
    public enKeShi ekeShi;
    private KeShiYeQianManager keShiYeQianManager;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    public void SetKeShi(enKeShi ekeShi, KeShiYeQianManager keShiYeQianManager) {
        this.ekeShi = ekeShi;
        this.keShiYeQianManager = keShiYeQianManager;
        // A doctor with isZuoZhen set counts only for the tab matching its ekeShi. A doctor
        // without isZuoZhen counts only for the NULL tab. For example, 2 such doctors in this
        // department plus 3 unassigned give 2 here and 3 on the NULL tab.
        int keShiYiShengRenShu = 0;
        foreach (KeyValuePair<int, YiSheng> item in GameDatas.yiYuan.playerYiShengs) {
            if (item.Value.isZuoZhen == true) {
                if (item.Value.ekeShi != ekeShi)
                    continue;
            } else {
                if (ekeShi != enKeShi.NULL)
                    continue;
            }
            keShiYiShengRenShu++;
        }
        this.keShiNameText.text = ekeShi.GetEnumDescription() + "\r\n" + keShiYiShengRenShu + "人";
    }

    public void OnYeQianClick() {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        this.keShiYeQianManager.OnYeQianClick(this);
        this.yeQianImageGo.SetActive(true);
    }
}
