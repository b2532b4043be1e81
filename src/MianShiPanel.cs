/*
 * Lists the YiSheng from GameDatas' current MianShi list as a sorted grid of PreMianShiRenYuanItem
 * copies, and lets one be opened in the xiangQingBk detail view to be hired or turned away. Every
 * change rebuilds the grid through RefreshPanel, which destroys the old items first. Opening the
 * view narrows the grid to the chosen YiSheng and stores it in currentXiangQingYiSheng. The hire,
 * fee and reject handlers all act on that field, so they need the view opened first. Confirmations
 * go through selectPanel callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MianShiPanel : BasePanel
{
	public GameObject preMianShiRenYuanItem;

	public ScrollRect mingDanScrollView;
	public GridLayoutGroup gridLayoutGroup;

	public GameObject xiangQingBk;
	public Text zhiYuLvText;

	/// <summary>
	/// Set only when the detail view opens; the hire, fee and reject handlers all read it.
	/// </summary>
	private YiSheng currentXiangQingYiSheng;
	/// <summary>
	/// Grid position that RefreshPanel applies to its content; zero on ShowPanel, and put back
	/// after the single-item view so closing the view returns to the earlier scroll spot.
	/// </summary>
	private Vector2 showXiangQingPosition;
	/// <summary>
	/// Read once in ShowPanel; decides in OnPinYongClick whether a fee prompt comes first, and is
	/// passed on when the hire is saved.
	/// </summary>
	private enZhaoPinType zhaoPinType;

	private List<GameObject> mianShiRenYuanGoList = new List<GameObject>();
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

		zhaoPinType = GameDatas.GetZhaoPinType();
		showXiangQingPosition = Vector2.zero;
		xiangQingBk.SetActive(false);
		RefreshPanel(GameDatas.GetCurrentMianShiYiShengList(), true);
	}

	public void RefreshPanel(List<YiSheng> mianShiYiShengList, bool isShowKongBai)
	{
		// Only with isShowKongBai false does an empty list close the panel; ShowPanel passes true
		// so the panel still opens with nothing to list, while reject and detail-close pass false
		// so the panel shuts once the last entry is gone.
		if (!isShowKongBai&&mianShiYiShengList.Count == 0)
		{
			OnBackButtonClick();
			return;
		}

		foreach (GameObject go in mianShiRenYuanGoList)
		{
			Destroy(go);
		}
		mianShiRenYuanGoList.Clear();

		// Sorts the given list itself in place: ekeShi ascending, then linChuangZhiCheng,
		// jiaoXueZhiCheng and xueLi descending. For example ekeShi 1 sorts before 2, and within
		// one ekeShi a linChuangZhiCheng of 3 sorts before 2.
		mianShiYiShengList.Sort(delegate (YiSheng ys1, YiSheng ys2)
		{
			if (ys1.ekeShi != ys2.ekeShi)
			{
				return (int)ys1.ekeShi - (int)ys2.ekeShi;
			}
			if (ys1.linChuangZhiCheng != ys2.linChuangZhiCheng)
			{
				return (int)ys2.linChuangZhiCheng - (int)ys1.linChuangZhiCheng;
			}
			if (ys1.jiaoXueZhiCheng != ys2.jiaoXueZhiCheng)
			{
				return (int)ys2.jiaoXueZhiCheng - (int)ys1.jiaoXueZhiCheng;
			}

			return (int)ys2.xueLi - (int)ys1.xueLi;
		}
		);

		foreach(YiSheng item in mianShiYiShengList)
		{
			GameObject go = Instantiate(preMianShiRenYuanItem, gridLayoutGroup.transform);
			PreMianShiRenYuanItem renyuanItem = go.GetComponent<PreMianShiRenYuanItem>();
			renyuanItem.SetYiShengData(item);
			mianShiRenYuanGoList.Add(go);
		}

		// With n items the content spans n cells and n-1 gaps; e.g. 3 items, cell 100, spacing 10
		// gives 320. With zero items it is 0.
		float contentHeight = System.Math.Max(0, (mianShiRenYuanGoList.Count - 1) * (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y) + gridLayoutGroup.cellSize.y);
		(gridLayoutGroup.transform as RectTransform).sizeDelta = new Vector2(0, contentHeight);
		gridLayoutGroup.transform.localPosition = showXiangQingPosition;

		// The target is not changed while the detail view is open, since xiangQingBk is switched
		// on before the single-item refresh.
		if(!xiangQingBk.activeSelf&&mianShiRenYuanGoList.Count>0)
		{
			GameManager.gameManagerInsta.zhiDaoPanel.zhiDaoItemList[6].clickButtonGo = mianShiRenYuanGoList[0];
		}
	}

	public void DoShowRenYuanXiangQing(YiSheng yiSheng)
	{
		// A call while the view is open acts as a close and shows the full list again, passing
		// false so an empty list closes the panel.
		if (xiangQingBk.activeSelf)
		{
			xiangQingBk.SetActive(false);
			RefreshPanel(GameDatas.GetCurrentMianShiYiShengList(), false);
			return;
		}

		currentXiangQingYiSheng = yiSheng;
		xiangQingBk.SetActive(true);
		// The position is saved before the single-item refresh, which is shown from zero, and
		// restored afterwards so the next full refresh returns to it.
		Vector2 oldShowXiangQingPosition = gridLayoutGroup.transform.localPosition;
		showXiangQingPosition = Vector2.zero;
		List<YiSheng> currentShowYiShengs = new List<YiSheng>();
		currentShowYiShengs.Add(yiSheng);
		RefreshPanel(currentShowYiShengs, false);
		showXiangQingPosition = oldShowXiangQingPosition;

		zhiYuLvText.text = string.Empty;
		// Rates come from the table for this YiSheng's linChuangZhiCheng, which must hold every
		// level from 1 to maxJiBingDengJi; each level becomes one line, e.g. 0.85 shows as 85%.
		Dictionary<int, float> zhiYuLvDatas = GameDatas.jiBingZhiYuLvs[yiSheng.linChuangZhiCheng];

		for (int i = 1; i <= GameDatas.maxJiBingDengJi; i++)
		{
			if (zhiYuLvText.text != string.Empty)
			{
				zhiYuLvText.text += "\r\n";
			}

			zhiYuLvText.text += zhiYuLvDatas[i] * 100 + "%";

		}
	}

	public void OnPinYongClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
		// Only LieTouZhaoPin needs a fee confirmation; the fee is salary times LieTouZhaoPinHuaFei
		// truncated to long, e.g. 8000 × 0.5 gives 4000. Other types hire at once.
		if (zhaoPinType == enZhaoPinType.LieTouZhaoPin)
		{
			long shouXuFei = (long)(currentXiangQingYiSheng.GetYiShengXinZi() * GameDatas.LieTouZhaoPinHuaFei);
			GameManager.gameManagerInsta.selectPanel.ShowPanel("取  消", "确  认", "需要支付<color=#ca8f43>" + CommonDefine.NumberToString(shouXuFei) + "元</color>人民币作为猎头费用，是否确认聘用？"
				, OnLieTouPinYongSelect,null);
		}
		else
		{

			PinYongYiShengCommit();
		}
	}

	public void OnLieTouPinYongSelect(object obj, bool isRightButtonClick)
	{
		if (!isRightButtonClick)
		{
			return;
		}

		// Recomputes the same fee and charges it as a negative change; hiring goes ahead only when
		// DoChangeYiYuanZiJin returns true.
		if (GameManager.gameManagerInsta.DoChangeYiYuanZiJin(-(long)(currentXiangQingYiSheng.GetYiShengXinZi() * GameDatas.LieTouZhaoPinHuaFei)
			, enTongGuanTongJiZiJinType.zhaoPinFeiYong))
		{
			PinYongYiShengCommit();
		}
		else
		{
			GameManager.gameManagerInsta.selectPanel.ShowPanel("确  认", "资金不足以支付猎头费用，无法进行聘用！",null,null);
		}
	}

	private void PinYongYiShengCommit()
	{
		// After the YiSheng is added, OnXieJueClick takes it off the MianShi list and refreshes,
		// the same path a rejection uses.
		GameDatas.AddPlayerYiSheng(currentXiangQingYiSheng.ysId, zhaoPinType);
		OnXieJueClick();
	}

	public void OnXieJueClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
		xiangQingBk.SetActive(false);
		GameDatas.DoRemoveMianShiYiSheng(currentXiangQingYiSheng);
		RefreshPanel(GameDatas.GetCurrentMianShiYiShengList(), false);
		GameManager.gameManagerInsta.yiYuanShiJianManager.RefreshZhaoPinXinXi();
	}

	public void OnTiQianJieShuZhaoPinClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
		// This panel is closed before the confirmation shows, so choosing cancel leaves it closed.
		OnBackButtonClick();
		GameManager.gameManagerInsta.selectPanel.ShowPanel("取  消", "确  定", "确认提前结束本次招聘？",DoTiQianJieShuZhaoPinSelect, null);
	}

	public void DoTiQianJieShuZhaoPinSelect(object obj, bool isRightButtonClick)
	{
		if (isRightButtonClick)
		{
			// Confirming both empties the list and calls ZhaoPinOver, which the reject-all button
			// does not.
			GameDatas.ClearCurrentMianShiYiShengList();
			GameDatas.ZhaoPinOver();
			GameManager.gameManagerInsta.yiYuanShiJianManager.RefreshZhaoPinXinXi();
		}
	}

	public void OnXieJueSuoYouButtonClick()
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
		// Empties the list without calling ZhaoPinOver, then closes the panel.
		GameDatas.ClearCurrentMianShiYiShengList();
		GameManager.gameManagerInsta.yiYuanShiJianManager.RefreshZhaoPinXinXi();
		OnBackButtonClick();
	}
}
