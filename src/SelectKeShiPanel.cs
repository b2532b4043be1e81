/*
 * Shows one button per KeShi, labeled according to panelType, and acts on the one clicked.
 * ShowPanel stores panelType and builds the labels. OnKeShiButtonClick then either starts
 * LieTouZhaoPin for that KeShi or adds a JiaoXueRenWu status, and closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectKeShiPanel : BasePanel
{
	public Text titleText;
	public List<Text> keShiButtonTextList = new List<Text>();

	/// <summary>
	/// Kept from ShowPanel so OnKeShiButtonClick knows which action to take.
	/// </summary>
	private enSelectKeShiPanelType panelType;
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void ShowPanel(enSelectKeShiPanelType panelType)
	{
		base.ShowPanel();
		this.panelType = panelType;
		titleText.text = CommonDefine.GetEnumDescription(panelType);

		for (int i = 0; i < keShiButtonTextList.Count; i++)
		{
			// Button index i stands for enKeShi value i + 1, so button 0 is value 1; playerkeShis
			// must hold each of these.
			enKeShi eKeShi = (enKeShi)(i + 1);
			KeShi keShi = GameDatas.yiYuan.playerkeShis[eKeShi];
			keShiButtonTextList[i].text = "<color=#dcd7bb>" + CommonDefine.GetEnumDescription(eKeShi);
			if(panelType == enSelectKeShiPanelType.LieTouZhaoPin)
			{
				keShiButtonTextList[i].text += ":<color=#50ff3e>" + keShi.GetZuoZhenRenShu() + "</color>人</color>";
				
			}
			if(panelType == enSelectKeShiPanelType.JiaoXue)
			{
				keShiButtonTextList[i].text +=":<color=#50ff3e>" + keShi.keYanDengJi + "</color>级";
				YiSheng jiaoXueYiSheng = keShi.GetMaxJiaoXueZhiChengYiSheng();
				// When no YiSheng is returned, the description of enJiaoXueZhiCheng.NULL is shown.
				keShiButtonTextList[i].text += "\r\n" + CommonDefine.GetEnumDescription(jiaoXueYiSheng == null ? enJiaoXueZhiCheng.NULL : jiaoXueYiSheng.jiaoXueZhiCheng)+ "</color>";
			}
		}
	}

	public void OnKeShiButtonClick(int ks)
	{
		GameManager.gameManagerInsta.soundManager.PlayButtonAudio();
		// The int is cast straight to enKeShi, so each button must pass i + 1 to match its label.
		enKeShi keshi = (enKeShi)ks;
		if (panelType == enSelectKeShiPanelType.LieTouZhaoPin)
		{
			GameDatas.SaveZhaoPinStartDateTime(enZhaoPinType.LieTouZhaoPin, keshi);
			// The main panel shows the full chiXuShiJian of LieTouZhaoPin as the days left.
			GameManager.gameManagerInsta.mainPanel.RefreshZhaoPinTiShiText("招聘中\r\n剩余" +
				GameDatas.zhaoPinTypeDatas[enZhaoPinType.LieTouZhaoPin].chiXuShiJian + "天");
			GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", 
				"成功发布" + CommonDefine.GetEnumDescription(enZhaoPinType.LieTouZhaoPin) + "信息，请注意面试人员信息！",
				null,null);
		}
		else if (panelType == enSelectKeShiPanelType.JiaoXue)
		{
			// Only one JiaoXue task per KeShi; on rejection the method returns before
			// OnBackButtonClick, leaving this panel open.
			if (GameDatas.yiYuan.playerkeShis[keshi].IsKeShiJiaoXue())
			{
				GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定", CommonDefine.GetEnumDescription(keshi)+ "已有教学任务，无法同时安排多个教学任务！"
					, null, null);
				return;
			}

			List<string> paramsList = new List<string>();
			// Parameters for the teaching status are the teaching workload and the department name,
			// read back as strings.
			paramsList.Add(GameDatas.JiaoXueGongZuoQiangDu.ToString());
			paramsList.Add(keshi.ToString());
			YiYuanZhuangTaiData zhuangTaiData = new YiYuanZhuangTaiData(enYiYuanZhuangTai.AddGongZuoQiangDu
				, enShiJianType.JiaoXueRenWu, GameDatas.yiYuan.yiYuanDateTimeNow,paramsList);
			GameDatas.yiYuan.yiYuanZhuangTaiList.Add(zhuangTaiData);

			GameDatas.SaveYiYuanZhuangTaiData();
			GameManager.gameManagerInsta.selectPanel.ShowPanel("确  定",
				"成功安排该批医学生进入本院学习！",
				null, null);
		}
		// Reached by both branches after their message is set up, closing this panel.
		OnBackButtonClick();
	}

}
