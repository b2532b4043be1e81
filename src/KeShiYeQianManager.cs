/*
 * Builds one tab per enKeShi in keShis from the preKeShiYeQianItem prefab and keeps one selected.
 * RefreshKeShiYeQian rebuilds every tab and selects one through that tab's own OnYeQianClick; the
 * manager's OnYeQianClick records the choice and calls the stored callback, which is null until
 * SetYeQianData has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The row of department tabs shared by the staff and statistics panels.
/// </summary>
public class KeShiYeQianManager : MonoBehaviour
{
    public GameObject preKeShiYeQianItem;
    [HideInInspector]
    public PreKeShiYeQianItem currentSelectYeQian;

    private UnityAction yeQianClickCallBack;
    private List<enKeShi> keShis = new List<enKeShi>();
    private List<PreKeShiYeQianItem> yeQianList = new List<PreKeShiYeQianItem>();

    public void SetYeQianData(UnityAction yeQianClickCallBack, List<enKeShi> keShis)
    {
        this.yeQianClickCallBack = yeQianClickCallBack;
        // The list is kept by reference, so later changes by the caller show at the next refresh.
        this.keShis = keShis;
    }

    public void RefreshKeShiYeQian()
    {
        // The department selected before the refresh stays selected; otherwise the first tab is.
        bool hasSelect = currentSelectYeQian != null;
        // The key is read before the old tabs are destroyed, so the same department can be found
        // among the new ones.
        enKeShi selectKeShi = hasSelect ? currentSelectYeQian.ekeShi : enKeShi.NULL;
        foreach (PreKeShiYeQianItem item in yeQianList)
        {
            Destroy(item.gameObject);
        }
        yeQianList.Clear();

        PreKeShiYeQianItem selectItem = null;
        foreach (enKeShi ks in keShis)
        {
            GameObject go = Instantiate(preKeShiYeQianItem, transform);
            PreKeShiYeQianItem yeQianItem = go.GetComponent<PreKeShiYeQianItem>();
            yeQianItem.SetKeShi(ks, this);
            yeQianList.Add(yeQianItem);
            if (hasSelect && ks == selectKeShi)
            {
                selectItem = yeQianItem;
            }
        }
        // With an empty keShis no tab is made, no callback runs and currentSelectYeQian keeps the
        // old item.
        if (selectItem == null && yeQianList.Count > 0)
        {
            selectItem = yeQianList[0];
        }
        if (selectItem != null)
        {
            selectItem.OnYeQianClick();
        }
    }

    public void OnYeQianClick(PreKeShiYeQianItem yeQianItem)
    {
        foreach (PreKeShiYeQianItem item in yeQianList)
        {
            item.yeQianImageGo.SetActive(false);
        }
        currentSelectYeQian = yeQianItem;
        yeQianClickCallBack();
    }
}
