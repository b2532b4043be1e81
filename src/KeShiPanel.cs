/*
 * Shows the player's keShi entries as a grid of PreKeShiItem prefabs, plus a detail view for one
 * selected entry where research, expansion and strategy purchases start. RefreshPanel rebuilds the
 * grid from any dictionary, so the detail view reuses it with a one-entry dictionary.
 * showXiangQingPosition remembers the list position to restore on return. Purchases are confirmed
 * through selectPanel callbacks, and successful changes call DoShowXiangQingBk again.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

public class KeShiPanel : BasePanel
{
    public GameObject preKeShiItem;
    public ScrollRect scrollView;
    public GridLayoutGroup gridLayoutGroup;

    public GameObject xiangQingBk;

    /// <summary>
    /// 接诊策略
    /// </summary>
    public Text ceLueButtonText;

    /// <summary>
    /// 科研按钮
    /// </summary>
    public Text keYanButtonText;

    /// <summary>
    /// 科室文字描述
    /// </summary>
    public Text keShiText;

    /// <summary>
    /// Holds the instances made by RefreshPanel. All of them are destroyed and the list cleared at
    /// the start of each rebuild.
    /// </summary>
    private List<GameObject> keShiGoList = new List<GameObject>();
    [HideInInspector]
    public PreKeShiItem selectKeShiItem;

    /// <summary>
    /// Applied to the grid at the end of RefreshPanel. It is zero while a single entry is drawn and
    /// holds the saved list position otherwise.
    /// </summary>
    private Vector2 showXiangQingPosition;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        xiangQingBk.SetActive(false);
        // Resets the stored position so the full list opens at zero.
        showXiangQingPosition = Vector2.zero;
        RefreshPanel(GameDatas.yiYuan.playerkeShis);
    }

    public void RefreshPanel(Dictionary<enKeShi, KeShi> playerkeShis)
    {
        foreach (GameObject item in keShiGoList)
        {
            Destroy(item);
        }

        keShiGoList.Clear();

        foreach (var kv in playerkeShis)
        {
            // NULL keys are skipped, so the drawn count can be one less than the dictionary's.
            if (kv.Key == enKeShi.NULL) { continue; }

            GameObject item = Instantiate(preKeShiItem, gridLayoutGroup.transform);
            PreKeShiItem preKeShiItemScript = item.GetComponent<PreKeShiItem>();
            keShiGoList.Add(item);
            preKeShiItemScript.SetKeShi(kv.Value);
        }

        // The height fits n cells with n-1 gaps. With 4 items, cell height 100 and spacing 10,
        // that is 3*110+100 = 430. With no items it comes to -spacing.y.
        float height = (keShiGoList.Count - 1) * (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y) + gridLayoutGroup.cellSize.y;
        (gridLayoutGroup.transform as RectTransform).sizeDelta = new Vector2(0, height);
        gridLayoutGroup.transform.localPosition = showXiangQingPosition;
        // Only in list mode, the first item becomes the click target of zhiDaoPanel entry 14, so
        // that entry must exist.
        if (!xiangQingBk.activeSelf && keShiGoList.Count > 0)
        {
            GameManager.gameManagerInsta.zhiDaoPanel.zhiDaoItemList[14].clickButtonGo = keShiGoList[0];
        }
    }

    public void DoShowXiangQingBk(PreKeShiItem selectKeShiItem)
    {
        // Acts as a toggle: a call while the detail view is open closes it and redraws the full
        // list at the saved position.
        if (xiangQingBk.activeSelf)
        {
            xiangQingBk.SetActive(false);
            RefreshPanel(GameDatas.yiYuan.playerkeShis);
        }
        else
        {
            this.selectKeShiItem = selectKeShiItem;
            xiangQingBk.SetActive(true);
            if (selectKeShiItem.keShi.isCeLue)
            {
                ceLueButtonText.text = "策略中";
            }
            else
            {
                ceLueButtonText.text = "策  略";
            }

            // Keeps the list's current position, draws the single entry at zero, then stores the
            // kept position so the next list redraw returns to it.
            Vector2 oldShowXiangQingPosition = gridLayoutGroup.transform.localPosition;
            showXiangQingPosition = Vector2.zero;
            Dictionary<enKeShi, KeShi> currentShowKeShi = new Dictionary<enKeShi, KeShi>();
            currentShowKeShi.Add(selectKeShiItem.keShi.eKeShi, selectKeShiItem.keShi);
            RefreshPanel(currentShowKeShi);
            showXiangQingPosition = oldShowXiangQingPosition;

            // DateTime.MinValue marks a keShi with no research running.
            if (selectKeShiItem.keShi.keYanStartDateTime == DateTime.MinValue)
            {
                //未开始科研
                keYanButtonText.text = "科  研";
            }
            else
            {
                // Progress is rounded to two decimals before scaling, so 0.4567 becomes 0.46 and
                // then 46%.
                keYanButtonText.text = Math.Round(selectKeShiItem.keShi.GetKeYanJinDu(), 2) * 100 + "%";
            }

            keShiText.text = "负责" + CommonDefine.GetEnumDescription(selectKeShiItem.keShi.eKeShi) + "的诊断和治疗";
        }
    }

    public void OnKeYanButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        // Does nothing while research runs. At maxKeYanDengJi a notice replaces the cost dialog.
        if (selectKeShiItem.keShi.keYanStartDateTime == DateTime.MinValue)
        {
            if (selectKeShiItem.keShi.keYanDengJi == GameDatas.maxKeYanDengJi)
            {
                GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "已达到最大科研等级，无法再进行科研！");
            }
            else
            {
                GameManager.gameManagerInsta.selectPanel.ShowPanel("取  消", "委  派", "本次科研将花费<color=#ca8f43>" + CommonDefine.NumberToString(selectKeShiItem.keShi.GetKeYanHuaFei()) + "元</color>人民币，为期" + selectKeShiItem.keShi.GetKeYanChiXuShiJian() + "天，成功率为<color=#ca8f43>" + selectKeShiItem.keShi.GetKeYanChengGongLv() * 100 + "%</color>（受科室医生的最高教学职称影响），是否委派科研任务？", OnKeYanSelect, selectKeShiItem.keShi);
            }
        }
    }


    public void OnKeYanSelect(object obj, bool isRightButtonClick)
    {
        KeShi keShi = obj as KeShi;
        // Rechecks that no research began while the dialog was open. StartKeYan returning false is
        // reported as a lack of funds.
        if (keShi.keYanStartDateTime == DateTime.MinValue && isRightButtonClick)
        {
            if (keShi.StartKeYan())
            {
                // The detail view is open here, so this call closes it and returns to the list.
                DoShowXiangQingBk(selectKeShiItem);
            }
            else
            {
                GameManager.gameManagerInsta.selectPanel.ShowPanel("确  认", "研发资金不足，无法进行科研！");
            }
        }
    }

    public void OnKuoJianClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        // ShiJieJi is the top level. Any other level offers the next enum value, whose upkeep
        // comes from GetWeiHuFeiYong.
        if (selectKeShiItem.keShi.keShiDengJi == enKeShiDengJi.ShiJieJi)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "该科室已经到达最高级别，无法再扩建！");
        }
        else
        {
            enKeShiDengJi nextKeShiDengJi = selectKeShiItem.keShi.keShiDengJi + 1;
            long nextWeiHuFeiYong = selectKeShiItem.keShi.GetWeiHuFeiYong(nextKeShiDengJi);
            GameManager.gameManagerInsta.selectPanel.ShowPanel("取  消", "扩  建", "扩建到" + CommonDefine.GetEnumDescription(nextKeShiDengJi) + "科室将花费<color=#ca8f43>" + CommonDefine.NumberToString(selectKeShiItem.keShi.GetKuoJianHuaFei()) + "元</color>人民币，扩建后维护费用将提升到<color=#ca8f43>" + CommonDefine.NumberToString(nextWeiHuFeiYong) + "元/月</color>，是否立即扩建？", OnKuoJianSelect, selectKeShiItem.keShi);
        }
    }

    public void OnKuoJianSelect(object obj, bool isRightButtonClick)
    {
        KeShi keShi = obj as KeShi;
        if (isRightButtonClick)
        {
            KuoJianKeShi(keShi, false);
        }
    }

    /// <summary>
    /// 扩建科室
    /// </summary>
    /// <param name="keShi"></param>
    /// <param name="isJuanZeng"></param>
    public void KuoJianKeShi(KeShi keShi, bool isJuanZeng)
    {
        // Used by the confirm dialog and by isJuanZeng callers. Only the non-isJuanZeng path
        // touches this panel's views.
        if (keShi.StartKuoJian(isJuanZeng))
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  认", "成功将" + CommonDefine.GetEnumDescription(keShi.eKeShi) + "提升为<color=#ca8f43>" + CommonDefine.GetEnumDescription(keShi.keShiDengJi) + "科室</color>，科室名声大幅增加，大量病人慕名而来，其中不乏重症病人！");
            if (!isJuanZeng)
            {
                // With the detail view open this closes it and redraws the list, and the next line
                // draws the list again from the updated data.
                DoShowXiangQingBk(selectKeShiItem);
                RefreshPanel(GameDatas.yiYuan.playerkeShis);
            }
        }
        else
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  认", "扩建资金不足，无法进行扩建！");
        }
    }


    /// <summary>
    /// 激活科室策略
    /// </summary>
    public void OnJieZhenCeLueButtonClick()
    {
        GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
        // An already bought strategy ends the handler silently. Below keShiCeLueStartYiYuanDengJi,
        // a notice names the level needed.
        if (selectKeShiItem.keShi.isCeLue == true) { return; }
        if (GameDatas.yiYuan.yiYuanDengJi < GameDatas.keShiCeLueStartYiYuanDengJi)
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "<color=#ca8f43>" + CommonDefine.GetEnumDescription(GameDatas.keShiCeLueStartYiYuanDengJi) + "</color>后才可研发科室策略！");
            return;
        }
        // Null is passed, so OnJiHuoCeLueSelect applies to whatever selectKeShiItem holds when the
        // player confirms.
        GameManager.gameManagerInsta.selectPanel.ShowPanel("取  消", "研  发", "研发科室接诊策略需花费<color=#ca8f43>" + CommonDefine.NumberToString(GameDatas.GetYanFaCeLueHuaFei()) + "元</color>人民币，研发后科室将根据医生的临床职称合理安排不同级别疾病的病人，是否立即研发？", OnJiHuoCeLueSelect, null);
    }

    public void OnJiHuoCeLueSelect(object obj, bool isRightButtonClick)
    {
        if (!isRightButtonClick) { return; }
        // The cost is passed negated, and the returned bool decides success. isCeLue is set and
        // saved only after the funds were taken.
        if (GameManager.gameManagerInsta.DoChangeYiYuanZiJin(-GameDatas.GetYanFaCeLueHuaFei(), enTongGuanTongJiZiJinType.ceLueFeiYong))
        {
            selectKeShiItem.keShi.isCeLue = true;
            GameDatas.SavePlayerKeShiData();
            // This closes the detail view before the success message shows.
            DoShowXiangQingBk(selectKeShiItem);
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", CommonDefine.GetEnumDescription(selectKeShiItem.keShi.eKeShi) + "接诊策略研发成功！");
        }
        else
        {
            GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "医院资金不足，无法研发科室接诊策略！");
        }
    }
}
