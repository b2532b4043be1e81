/*
 * Shows the player's YiSheng as a grid filtered by department tab, with a detail view for one of
 * them that offers firing, toggling duty and training. ShowPanel hands the tab list and
 * DoKeShiYeQianClick to keShiYeQianManager, and tab clicks rebuild the grid from
 * GameDatas.yiYuan.playerYiShengs. Opening the detail view narrows the grid to the chosen item and
 * stores it in currentSelectRenYuanItem, which every button handler reads. After a change,
 * handlers refresh the tabs and re-click the current tab so the grid is rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RenYuanPanel : BasePanel
{
	public Transform backgroundBoxTransfrom;
	public GameObject preRenYuanItem;

	public ScrollRect scrollView;
	public GridLayoutGroup gridLayoutGroup;

	public GameObject xiangQingBk;
	public KeShiYeQianManager keShiYeQianManager;
	public Text bingRenShuLiangText;
	public Text zhiYuLvText;
	public Text jieZhenButtonText;

	[HideInInspector]
	public PreRenYuanItem currentSelectRenYuanItem;

	/// <summary>
	/// Applied to the grid on each rebuild; put back after the single-item view so closing it keeps
	/// the earlier scroll spot.
	/// </summary>
	private Vector2 showXiangQingPosition;

	private List<GameObject> renYuanGoList = new List<GameObject>();
	// Start is called before the first frame update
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

		List<enKeShi> tempKeShis = new List<enKeShi>();
		// Tabs follow the order in which playerkeShis yields its keys, with NULL last.
		foreach(KeyValuePair<enKeShi,KeShi> item in GameDatas.yiYuan.playerkeShis)
		{
			tempKeShis.Add(item.Key);
		}
		// Department NULL is added as an extra tab that lists doctors not on duty.
		tempKeShis.Add(enKeShi.NULL);
		showXiangQingPosition = Vector2.zero;
		keShiYeQianManager.SetYeQianData(DoKeShiYeQianClick, tempKeShis);
		keShiYeQianManager.RefreshKeShiYeQian();
	}

	public void RefreshPanel(Dictionary<int, YiSheng> playerYiShengs)
	{
		foreach (GameObject go in renYuanGoList)
		{
			Destroy(go);
		}
		renYuanGoList.Clear();

		List<YiSheng> tempYiShengs = new List<YiSheng>();
		foreach (KeyValuePair<int, YiSheng> item in playerYiShengs)
		{
			tempYiShengs.Add(item.Value);
		}
		// Order is linChuangZhiCheng, xueLi, jiaoXueZhiCheng, then GetGongZuoNianXian, each
		// descending; e.g. two with equal titles and xueLi and 12 and 5 years list the 12 first.
		tempYiShengs.Sort(delegate (YiSheng ys1, YiSheng ys2)
		{
			if(ys1.linChuangZhiCheng!= ys2.linChuangZhiCheng)
			{
				return (int)ys2.linChuangZhiCheng - (int)ys1.linChuangZhiCheng;
			}
			if(ys2.xueLi != ys1.xueLi)
			{
				return (int)ys2.xueLi - (int)ys1.xueLi;
			}
			if(ys1.jiaoXueZhiCheng!= ys2.jiaoXueZhiCheng)
			{
				return (int)ys2.jiaoXueZhiCheng - (int)ys1.jiaoXueZhiCheng;
			}
			return ys2.GetGongZuoNianXian() - ys1.GetGongZuoNianXian();
		});

		foreach(YiSheng item in tempYiShengs)
		{
			// On-duty doctors show under their own department tab; off-duty doctors show only
			// under the NULL tab.
			if (item.isZuoZhen)
			{
				if (item.ekeShi != keShiYeQianManager.currentSelectYeQian.ekeShi)
				{
					continue;
				}
			}
			else
			{
				if(keShiYeQianManager.currentSelectYeQian.ekeShi!=enKeShi.NULL)
				{
					continue ;
				}
			}
			GameObject go = Instantiate(preRenYuanItem, gridLayoutGroup.transform);
			PreRenYuanItem renyuanItem = go.GetComponent<PreRenYuanItem>();
			renYuanGoList.Add(go);
			renyuanItem.SetYiShengData(item);
		}
		// Same height rule as the interview list: n cells plus n-1 gaps, and 0 for no cell.
		float contentHeight =System.Math.Max(0, (renYuanGoList.Count-1)*(gridLayoutGroup.cellSize.y+ gridLayoutGroup.spacing.y)+ gridLayoutGroup.cellSize.y);
		(gridLayoutGroup.transform as RectTransform).sizeDelta = new Vector2(0, contentHeight);
		gridLayoutGroup.transform.localPosition = showXiangQingPosition;

		// zhiDaoItemList[9] is pointed at the first item on every rebuild, the single-item view
		// included.
		if(renYuanGoList.Count>0)
		{
			GameManager.gameManagerInsta.zhiDaoPanel.zhiDaoItemList[9].clickButtonGo = renYuanGoList[0];
		}
	}

	public void DoKeShiYeQianClick()
	{
		// Tab click handler: rebuilds the grid for the newly selected tab and closes any open
		// detail view.
		RefreshPanel(GameDatas.yiYuan.playerYiShengs);
		xiangQingBk.SetActive(false);
	}

	public void DoShowXiangQingBk(PreRenYuanItem selectRenYuanItem)
	{
		// Acts as a toggle: a call while open closes the view and rebuilds the full list, which
		// OnPeiYangSelect relies on.
		if (xiangQingBk.activeSelf)
		{
			xiangQingBk.SetActive(false);
			RefreshPanel(GameDatas.yiYuan.playerYiShengs);
			return;
		}

		currentSelectRenYuanItem = selectRenYuanItem;
		xiangQingBk.SetActive(true);
		// The position is saved before the single-item rebuild, shown from zero, and restored for
		// the next full rebuild.
		Vector2 oldShowXiangQingPosition = gridLayoutGroup.transform.localPosition;
		showXiangQingPosition = Vector2.zero;
		Dictionary<int,YiSheng> currentShowYiShengs = new Dictionary<int, YiSheng>();
		currentShowYiShengs.Add(selectRenYuanItem.yiSheng.ysId, selectRenYuanItem.yiSheng);
		RefreshPanel(currentShowYiShengs);
		showXiangQingPosition = oldShowXiangQingPosition;

		bingRenShuLiangText.text = string.Empty;
		zhiYuLvText.text = string.Empty;

		for(int i=1;i<=GameDatas.maxJiBingDengJi;i++)
		{
			if (bingRenShuLiangText.text != string.Empty)
			{
				bingRenShuLiangText.text += "\r\n";
			}
			// A level missing from zhiLiaoBingRenDatas shows as 0人, but zhiYuLvs must hold every
			// level from 1 to maxJiBingDengJi; e.g. a rate of 0.6 shows as 60%.
			if (selectRenYuanItem.yiSheng.zhiLiaoBingRenDatas.ContainsKey(i))
			{
				bingRenShuLiangText.text += selectRenYuanItem.yiSheng.zhiLiaoBingRenDatas[i] + "人";
			}
			else
			{
				bingRenShuLiangText.text += "0人";
			}
			if (zhiYuLvText.text != string.Empty)
			{
				zhiYuLvText.text += "\r\n";
			}
			zhiYuLvText.text += selectRenYuanItem.yiSheng.zhiYuLvs[i] * 100 + "%";
		}
		

		// The label follows the current isZuoZhen, so OnJieZhenButtonClick flips from the state
		// the button shows.
		if(currentSelectRenYuanItem.yiSheng.isZuoZhen)
		{
			jieZhenButtonText.text = "下  诊";
		}
		else
		{
			jieZhenButtonText.text = "坐  诊";
		}
	}

	public void OnJieGuButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
		// Compensation is salary × (GetAge() minus the renYuanAge stored in GameDatas.yiShengs for
		// this ysId, plus 1); e.g. 5000 with ages 40 and 37 gives 5000 × 4 = 20000. The amount is
		// boxed and passed as selectObject.
		long peiChangJin = currentSelectRenYuanItem.yiSheng.GetYiShengXinZi() *
			(currentSelectRenYuanItem.yiSheng.GetAge() - GameDatas.yiShengs[currentSelectRenYuanItem.yiSheng.ysId].renYuanAge + 1);
		GameManager.gameManagerInsta.selectPanel.ShowPanel(
			"取  消", "确  定","解雇该名医生需要支付<color=#ca8f43>" + CommonDefine.NumberToString(peiChangJin) + "元</color>赔偿金（N+1制度），是否确认解雇？"
			,DoJieGuSelect,peiChangJin);
	}

	public void DoJieGuSelect(object obj, bool isRightButtonClick)
	{
		if (!isRightButtonClick)
		{
			return;
		}
		// obj must be the boxed long from OnJieGuButtonClick; its negative is charged, and the
		// YiSheng is removed only when DoChangeYiYuanZiJin returns true.
		if (GameManager.gameManagerInsta.DoChangeYiYuanZiJin(-((long)obj), enTongGuanTongJiZiJinType.jieGuFeiYong))
		{
			GameDatas.RemovePlayerYiSheng(currentSelectRenYuanItem.yiSheng);
			// Refreshes the tabs, then re-clicks the current one so the grid is rebuilt without
			// the removed YiSheng.
			keShiYeQianManager.RefreshKeShiYeQian();
			keShiYeQianManager.currentSelectYeQian.OnYeQianClick();
		}
		else
		{
			GameManager.gameManagerInsta.selectPanel.ShowPanel("确  认", "医院资金不足以支付赔偿金，无法解雇员工！", null, null);
		}
	}

	public void OnJieZhenButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
		YiSheng currentYiSheng = currentSelectRenYuanItem.yiSheng;
		KeShi keShi = GameDatas.yiYuan.playerkeShis[currentYiSheng.ekeShi];
		xiangQingBk.SetActive(false);

		// Toggling duty moves the doctor between their department tab and the NULL tab, so tabs and
		// list are refreshed after saving.
		currentYiSheng.isZuoZhen = !currentYiSheng.isZuoZhen;
		GameDatas.SavePlayerYiShengData();
		keShiYeQianManager.RefreshKeShiYeQian();
		keShiYeQianManager.currentSelectYeQian.OnYeQianClick();
	}

	public void OnPeiYangButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
		// Three checks in order, each showing a message and stopping: yiYuanDengJi below
		// peiYangStartYiYuanDengJi, training already started, and peiYangCiShu at or above
		// maxPeiYangCiShu.
		if (GameDatas.yiYuan.yiYuanDengJi < GameDatas.peiYangStartYiYuanDengJi)
		{
			GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", 
				"<color=#ca8f43>" +CommonDefine.GetEnumDescription(GameDatas.peiYangStartYiYuanDengJi) + "</color>后才可对医生进行专项培养！", null, null);
			return;
		}
		YiSheng currentYiSheng = currentSelectRenYuanItem.yiSheng;
		// DateTime.MinValue marks no training in progress; any other value counts as started.
		if (currentYiSheng.peiYangStartTime != System.DateTime.MinValue)
		{
			GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", currentYiSheng.renYuanName + "医生已处于培养状态！"
				, null, null);
			return;
		}

		if (currentYiSheng.peiYangCiShu >= GameDatas.maxPeiYangCiShu)
		{
			GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", currentYiSheng.renYuanName + "医生可培养次数已满，无法再进行培养！"
				, null, null);
			return;
		}

		// Looked up before the ZhuRenYiShi branch, so an entry is needed for this
		// linChuangZhiCheng and xueLi pair even when its value is not shown.
		XueLiLinChuangData xueLiLinChuangData = GameDatas.xueLiLinChuangDatas[currentYiSheng.linChuangZhiCheng][currentYiSheng.xueLi];
		string prompt = "花费<color=#ca8f43>" + CommonDefine.NumberToString(currentYiSheng.GetPeiYangHuaFei()) + "元</color>人民币对" + currentYiSheng.renYuanName
			+"医生进行一次为期"+currentYiSheng.GetPeiYangTianShu()+"天的专项培养，";

		if(currentYiSheng.linChuangZhiCheng==enLinChuangZhiCheng.ZhuRenYiShi)
		{
			prompt += "本次培养可永久提升该医生对所有疾病的基础治愈率，";
		}
		else
		{
			// peiYangAddShengJiGaiLv shows as a whole percent, e.g. 0.2 as 20%.
			prompt+="本次培养可增加<color=#ca8f43>" + System.Math.Round(xueLiLinChuangData.peiYangAddShengJiGaiLv*100,0) + "%考试指数</color>，";
		}

		prompt +="是否确定执行？";


		GameManager.gameManagerInsta.selectPanel.ShowPanel("取  消", "确  定",prompt, OnPeiYangSelect,null);
	}

	public void OnPeiYangSelect(object obj, bool isRightButtonClick)
	{
		if (!isRightButtonClick)
		{
			return;
		}
		YiSheng currentYiSheng = currentSelectRenYuanItem.yiSheng;
		// A false result shows the funds message; on true the detail view is reopened to show the
		// updated data.
		if (currentYiSheng.PeiYang())
		{
			// Reopening the detail view needs it closed first; DoShowXiangQingBk toggles, and
			// xiangQingBk is still open here, so the first call closes it and the second reopens it.
			DoShowXiangQingBk(currentSelectRenYuanItem);
			DoShowXiangQingBk(currentSelectRenYuanItem);
		}
		else
		{
			GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", "医院资金不足，无法进行培养！", null, null);
		}
	}
}
