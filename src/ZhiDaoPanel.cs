/*
 * Tutorial overlay. CheckZhiDao runs as a coroutine, checking once per frame until currentZhiDao
 * is End. A step's item is shown, together with this panel, once the step's target button is
 * active in the hierarchy. ShowPanel opens the panel without hiding the main panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZhiDaoPanel : BasePanel {
    public Button zhiDaoButton;
    public List<PreZhiDaoItem> zhiDaoItemList = new List<PreZhiDaoItem>();

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    public override void ShowPanel() {
        this.ShowPanelNoHideMainPanel();
    }

    public IEnumerator CheckZhiDao() {
        while (GameDatas.currentZhiDao != enZhiDao.End) {
            // Steps start at 1, so step n uses list entry n-1; the list must be ordered by step.
            PreZhiDaoItem item = this.zhiDaoItemList[(int)GameDatas.currentZhiDao - 1];
            // Requiring the item to be inactive keeps an item that is already shown from being
            // reopened every frame.
            if (item.clickButtonGo != null && item.clickButtonGo.activeInHierarchy == true && item.gameObject.activeInHierarchy == false) {
                this.ShowPanel();
                item.gameObject.SetActive(true);
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
