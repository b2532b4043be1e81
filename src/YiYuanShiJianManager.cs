/*
 * Runs the hospital's in-game calendar. A coroutine ticks every second, or every 0.3 s when sped
 * up, and moves the hospital to the next day unless time is paused. Each new day admits patients
 * and refreshes the recruiting and hint texts, then runs at most one branch of a date chain. The
 * chain covers payroll, the logistics budget, title exams, monthly statistics, the rank review and
 * developer funds, and otherwise falls back to research, interview, training, expiring-state and
 * random-event checks. Decisions go through the shared selectPanel with a callback. Payroll,
 * budget, bankruptcy and accident prompts also save a pending marker in
 * GameDatas.yiYuan.daiChuLiShiJian, which is shown again on every tick until a callback sets it
 * back to NULL.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class YiYuanShiJianManager : MonoBehaviour {
	/// <summary>
	/// When true, ticks still wait and still show any pending prompt, but the day does not advance.
	/// Nothing in this class sets it.
	/// </summary>
	[HideInInspector]public bool isZanTingShiJian;
	/// <summary>
	/// Skips the day advance for exactly one tick, and the coroutine then clears it. Wage payment
	/// and collecting developer funds set it, so the tick right after that choice does not also
	/// move the calendar.
	/// </summary>
	[HideInInspector]public bool isYanChi;
	/// <summary>
	/// Speeds up time. It shortens the tick wait from 1 s to 0.3 s, pays wages without a dialog and
	/// skips the monthly statistics panel.
	/// </summary>
	[HideInInspector]public bool isJiaSu;
	/// <summary>
	/// Handle of the running loop, or null when no loop runs. StopShiJianIe clears it, and so does
	/// the loop itself when it ends on bankruptcy.
	/// </summary>
	private Coroutine shiJianCoroutine;

	void Start () {

	}

	/// <summary>
	/// Each call starts a new loop and keeps only the newest handle for stopping. Callers should
	/// call StopShiJianIe before calling this again.
	/// </summary>
	public void StartShiJianIe(){
		shiJianCoroutine = StartCoroutine (YiYuanShiJianIE ());
	}

	public void StopShiJianIe(){
		// Returns at once when no loop is running, so repeated stops do nothing.
		if (shiJianCoroutine == null)  return;
		StopCoroutine (shiJianCoroutine);
		shiJianCoroutine = null;
	}

	/// <summary>
	/// 院长时间流逝协程
	/// </summary>
	private IEnumerator YiYuanShiJianIE(){
		// Each tick runs in this order: bankruptcy check, re-show of the pending prompt, wait,
		// then an optional day advance. At normal speed with no pause or delay, one game day
		// passes per second. With isJiaSu it is about 3.3 days per second.
		while(true)
		{
			// Bankruptcy ends the loop for good. The handle is cleared here, so StopShiJianIe
			// becomes a no-op and only StartShiJianIe can resume time.
			if (GameDatas.yiYuan.isPoChan) {
				GameManager.gameManagerInsta.mainPanel.RefreshYiYuanShiJian ();
				shiJianCoroutine = null;
				break;
			}

			// Runs before the wait and even while paused. An unanswered payroll, budget,
			// bankruptcy or accident prompt therefore pops up again each tick until its callback
			// clears the marker.
			DoDaiChuLiShiJian ();

			if (isJiaSu) {
				yield return new WaitForSeconds (0.3f);				
			} else {
				yield return new WaitForSeconds (1f);				
			}

			// Checked after the wait, so a callback that sets the flag during the wait cancels
			// this tick's advance.
			if (isYanChi) {
				isYanChi = false;
				continue;
			}

			// The day is added before DoNewDay runs, so every date check below sees the new date.
			if (!isZanTingShiJian) {
				GameDatas.yiYuan.AddYiYuanDay ();
				GameManager.gameManagerInsta.mainPanel.RefreshYiYuanShiJian ();
				DoNewDay ();
			}
		}
	}

	/// <summary>
	/// 当有等待处理的事件时弹出提示
	/// </summary>
	private void DoDaiChuLiShiJian( ){
		switch (GameDatas.yiYuan.daiChuLiShiJian) {
		case enDaiChuLiShiJian.ZhiFuGongZi:
			ShowZhiFuGongZi (); 
			break;
		case enDaiChuLiShiJian.ZhiYuLvDiYiNao:
			ShowYiNaoPeiChang ();
			break;
		case enDaiChuLiShiJian.PoChanSelect:
			ShowPoChanSelectPrompt ();
			break;
		case enDaiChuLiShiJian.HouQinYuSuan:
			ShowHouQinYuSuan ();
			break;
		}
	}

	/// <summary>
	/// 新的一天
	/// </summary>
	public void DoNewDay(){
		// Fixed dates are matched in two ways. GongZiJieSuanRi and TongJiRi compare the day number
		// alone, so they recur every month. The yearly dates compare a "month/day" string built
		// without zero padding, so March 5 gives "3/5". Only the first matching branch runs, which
		// means earlier branches take priority on a shared day.
		YiYuanShiJian yiYuanNow = GameDatas.yiYuan.GetYiYuanCunHuoShiJian ();
		string currentDayString = yiYuanNow.month + "/" + yiYuanNow.day;
		// These three steps run every day before the branch chain, so income and doctor workload
		// are already updated when an event fires.
		CheckBingRenChuRuYuan ();
		RefreshZhaoPinXinXi ();
		DoPromptTextCheck ();
		// The marker is set and saved before the dialog opens. If the dialog is closed unanswered,
		// DoDaiChuLiShiJian keeps bringing it back.
		if (yiYuanNow.day == GameDatas.GongZiJieSuanRi) {
			GameDatas.yiYuan.daiChuLiShiJian = enDaiChuLiShiJian.ZhiFuGongZi;
			GameDatas.SaveYiYuanData ();
			ShowZhiFuGongZi ();
		} else if (currentDayString == GameDatas.HouQinYuSuanRi) {
			GameDatas.yiYuan.daiChuLiShiJian = enDaiChuLiShiJian.HouQinYuSuan;
			GameDatas.SaveYiYuanData ();
			ShowHouQinYuSuan ();
		} else if (currentDayString == GameDatas.ZhiChengKaoShiBaoMingRi) {
			DoZhiChengKaoShiBaoMing ();
		} else if (currentDayString == GameDatas.ZhiChengKaoShiRi) {
			DoZhiChengKaoShi ();
		} else if (currentDayString == GameDatas.ZhiChengKaoShiJieGuoRi) {
			DoZhiChengKaoShiJieGuo ();
		} else if (yiYuanNow.day == GameDatas.TongJiRi) {
			// DoSanJiTeDengCheck reads tongJi_Month, so it must run before InitTongJiMonth resets
			// that data further down.
			DoSanJiTeDengCheck ();
			if (!isJiaSu) {
				GameManager.gameManagerInsta.tongJiPanel.ShowPanel (GameDatas.tongJi.tongJi_Month);
			}
			// The month just shown is copied to tongJi_ShangYue and saved before the live month is
			// reset, so the previous month stays readable after the reset.
			GameDatas.tongJi.tongJi_ShangYue = GameDatas.tongJi.tongJi_Month;
			GameDatas.SaveTongJi (true);
			GameDatas.tongJi.InitTongJiMonth ();
			GameDatas.SaveTongJi (false);
		} else if (currentDayString == GameDatas.YiYuanDengJiPingDingRi) {
			// A null result ends DoNewDay with no message. Otherwise every entry must be true for
			// the review to pass.
			Dictionary<int,bool> yiyuanShengJiCheck = GameDatas.yiYuan.YiYuanShengJiCheck ();
			if (yiyuanShengJiCheck == null) return;
			bool isSuccess = true;
			foreach (var item in yiyuanShengJiCheck) {
				if (!item.Value) {
					isSuccess = false;
					break;
				}
			}
			// A SanJiJiaDeng hospital must also reach the duration threshold
			// GameDatas.SanJiTeDengLiRunChiXuShiJian, as measured by
			// GameDatas.GetSanJiTeDengLiRunChiXuShiJian, before it can advance.
			if (GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.SanJiJiaDeng && GameDatas.GetSanJiTeDengLiRunChiXuShiJian () < GameDatas.SanJiTeDengLiRunChiXuShiJian) {
				isSuccess = false;
			}
			if (isSuccess) {
				// Runs before YiYuanDengJiTiSheng, so it still sees the hospital at its old rank.
				GameDatas.tongGuanTongJi.SaveTongGuanData ();
				GameDatas.yiYuan.YiYuanDengJiTiSheng ();
				GameManager.gameManagerInsta.mainPanel.RefreshTop ();
				// The confirm callback OnYiYuanDengJiTiSheng opens the completion panel only when
				// the new rank is the top one.
				GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "院长大人，我们医院在本次等级评定中通过审核，成功提升为<color=#ca8f43>【" + CommonDefine.GetEnumDescription (GameDatas.yiYuan.yiYuanDengJi) + "】</color>！医院名声大幅增加，许多病人慕名而来，其中不乏重症病人！",OnYiYuanDengJiTiSheng);
				//Umeng
				Umeng.GA.FinishLevel(((byte)GameDatas.yiYuan.yiYuanDengJi).ToString());
				Umeng.GA.SetUserLevel((byte)GameDatas.yiYuan.yiYuanDengJi);
				if (GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.SanJiTeDeng) {
					GameManager.gameManagerInsta.gameCenterController.ReportScore (GameDatas.yiYuan.GetYiYuanCunHuoShiJian ().year,"YOUR_LEADERBOARD_ID");
				} else {
					Umeng.GA.StartLevel(((byte)GameDatas.yiYuan.yiYuanDengJi + 1).ToString());
				}
//				PingLun
				if (GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.ErJiBingDeng) {
					DialogController.ShowPingLun("YOUR_APP_STORE_ID", null);
				}
			} else {
				GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "院长大人，我们医院在本次等级评定中未通过审核，我们继续加油，争取在下一次评定时通过！",null);
			}
		} else if (currentDayString == GameDatas.KaiFaZheZiJinRi) {
			// The text shows a range from GetKaiFaZheZiJin() to twice that value. Replace turns
			// the stored "month/day" date into the displayed "month月day" form, so "3/5" is shown
			// as "3月5" followed by "日".
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("拒  绝", "接  受", "开发者资金已经准备就绪，是否接受？\r\n<color=#ff0000>（特殊事件：每年" + GameDatas.KaiFaZheZiJinRi.Replace('/','月') + "日可接受开发者赠予的资金，按照当前医院等级，接受后可随机获得" + CommonDefine.NumberToString(GameDatas.GetKaiFaZheZiJin()) + "~" + CommonDefine.NumberToString(GameDatas.GetKaiFaZheZiJin()*2) + "元资金）</color>", OnKaiFaZheZiJinSelect, null);
		} else {
			// The checks run in this order and stop at the first one that shows a dialog, so this
			// branch produces at most one popup per day. Checks after that point are not called
			// that day.
			bool isShow = DoKeYanOverCheck ();
			if (!isShow) isShow = DoMianShiCheck ();
			if (!isShow) isShow = DoPeiYangOverCheck ();
			if (!isShow) isShow = RandomShiJian ();
		}		
	}

	/// <summary>
	/// 显示支付工资
	/// </summary>
	private void ShowZhiFuGongZi(){
		// In fast mode wages are paid straight away with no dialog. DoGongZiZhiFuSelect ignores
		// the button flag, so passing true just stands for confirming.
		long weiHuFeiYong = GameDatas.yiYuan.GetAllWeiHuFeiYong ();
		if (isJiaSu) {
			DoGongZiZhiFuSelect (null,true);
		} else {
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("支  付", "院长大人，今天是财务结算日，其中:\r\n医护人员工资: <color=#ca8f43>" + CommonDefine.NumberToString(GameDatas.yiYuan.GetGongZiZhiFuJinE()) + "元</color>\r\n医院维护费用: <color=#ca8f43>" + CommonDefine.NumberToString(weiHuFeiYong) + "元</color>\r\n共计:<color=#ca8f43> " + CommonDefine.NumberToString(GameDatas.yiYuan.GetGongZiZhiFuJinE() + weiHuFeiYong) + "元</color>", DoGongZiZhiFuSelect);
		}
	}

	/// <summary>
	/// 显示后勤预算
	/// </summary>
	private void ShowHouQinYuSuan(){
		// The budget is looked up by current rank in HouQinYuSuans. Both buttons lead to
		// DoHouQinYuSuanSelect, which decides by the button flag.
		GameManager.gameManagerInsta.selectPanel.ShowPanel ("拒  绝", "批  准", "院长大人，后勤部提交了本年的年度预算，共计人民币<color=#ca8f43>" + CommonDefine.NumberToString(GameDatas.HouQinYuSuans[GameDatas.yiYuan.yiYuanDengJi]) + "元</color>，是否批准？", DoHouQinYuSuanSelect, null);
	}

	/// <summary>
	/// 工资支付选择
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="isRightButtonClick">If set to <c>true</c> is right button click.</param>
	public void DoGongZiZhiFuSelect(object obj,bool isRightButtonClick){
		// Wages and maintenance are charged in one call. A false result from DoChangeYiYuanZiJin
		// is treated as the hospital being unable to pay.
		if (GameManager.gameManagerInsta.DoChangeYiYuanZiJin (-GameDatas.yiYuan.GetGongZiZhiFuJinE () - GameDatas.yiYuan.GetAllWeiHuFeiYong (), enTongGuanTongJiZiJinType.gongZiFeiYong)) {			
			// Payment succeeded. The next tick will not advance the day.
			isYanChi = true;
		} else {
			// Hospitals at SanJiBingDeng or above get a rescue offer instead of going bankrupt at
			// once.
			if (GameDatas.yiYuan.yiYuanDengJi >= enYiYuanDengJi.SanJiBingDeng) {
				// From SanJiBingDeng up, the marker changes to PoChanSelect and the method returns
				// early. The marker is then not cleared, so the rescue offer keeps reappearing
				// until it is answered.
				GameDatas.yiYuan.daiChuLiShiJian = enDaiChuLiShiJian.PoChanSelect;
				GameDatas.SaveYiYuanData ();
				ShowPoChanSelectPrompt ();
				return;
			} else {
				// Below SanJiBingDeng bankruptcy is immediate. The coroutine sees isPoChan on its
				// next iteration and stops.
				GameDatas.yiYuan.isPoChan = true;
				GameDatas.SaveYiYuanData ();
				GameManager.gameManagerInsta.mainPanel.RefreshYiYuanShiJian ();
				GameManager.gameManagerInsta.selectPanel.ShowPanel ("好  吧", "院长大人，我们已经无法支付医护人员的工资和医院的维护费用了，只能选择<color=#ff0000>破产</color>了！\r\n我们邀请您加入<color=#ca8f43>官方交流QQ群：" + CommonDefine.qq + "</color>与其他玩家分享游戏攻略！",null);
			}
		}
		// Reached after a successful payment or an immediate bankruptcy. Either way, payroll is no
		// longer pending.
		GameDatas.yiYuan.daiChuLiShiJian = enDaiChuLiShiJian.NULL;
		GameDatas.SaveYiYuanData ();
	}

	/// <summary>
	/// 显示破产选择
	/// </summary>
	private void ShowPoChanSelectPrompt(){
		// The accept button leads to removing a doctor and the reject button to bankruptcy, both
		// handled in DoPoChanSelect.
		GameManager.gameManagerInsta.selectPanel.ShowPanel ("拒  绝", "接  受", "院长大人，我们已经无法支付医护人员的工资和医院的维护费用了，在破产之际本市一家三甲医院院长愿意出资相助，前提条件是从本院挖走一名" + CommonDefine.GetEnumDescription(enLinChuangZhiCheng.ZhuRenYiShi) + "，是否接受该条件？\r\n<color=#ff0000>（特殊事件：选择接受则随机损失一名" + CommonDefine.GetEnumDescription(enLinChuangZhiCheng.ZhuRenYiShi) + "，选择拒绝则直接宣布医院破产）</color>",DoPoChanSelect, null);
	}

	/// <summary>
	/// 破产选择
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="isRightButtonClick">If set to <c>true</c> is right button click.</param>
	public void DoPoChanSelect(object obj,bool isRightButtonClick){
		// On accept, the first ZhuRenYiShi in the dictionary's enumeration order is the one taken.
		// The rescued path charges no wages or maintenance.
		YiSheng zhuRenYiSheng = null;
		if (isRightButtonClick) {
			foreach (var yiShengItem in GameDatas.yiYuan.playerYiShengs) {
				if (yiShengItem.Value.linChuangZhiCheng == enLinChuangZhiCheng.ZhuRenYiShi) {
					zhuRenYiSheng = yiShengItem.Value;
					break;
				}
			}
			// Accepting with no ZhuRenYiShi on staff still ends in bankruptcy.
			if (zhuRenYiSheng == null) {
				GameDatas.yiYuan.isPoChan = true;
				GameManager.gameManagerInsta.selectPanel.ShowPanel ("好  吧", "无" + CommonDefine.GetEnumDescription(enLinChuangZhiCheng.ZhuRenYiShi) + "可用，" + GameDatas.yiYuan.yiYuanName + "医院正式宣布<color=#ff0000>破产</color>！\r\n我们邀请您加入<color=#ca8f43>官方交流QQ群：" + CommonDefine.qq + "</color>与其他玩家分享游戏攻略！", null);
			} else {
				GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", CommonDefine.GetEnumDescription(zhuRenYiSheng.ekeShi) + "的" + zhuRenYiSheng.renYuanName + "医生被该医院挖走，该医院院长也如期对本院给予了资助，本院得以保存！",null);
				GameDatas.RemovePlayerYiSheng (zhuRenYiSheng);
			}
		} else {
			GameDatas.yiYuan.isPoChan = true;
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("好  吧", GameDatas.yiYuan.yiYuanName + "医院正式宣布<color=#ff0000>破产</color>！\r\n我们邀请您加入<color=#ca8f43>官方交流QQ群：" + CommonDefine.qq + "</color>与其他玩家分享游戏攻略！", null);
		}
		if (GameDatas.yiYuan.isPoChan) {
			GameDatas.SaveYiYuanData ();
			GameManager.gameManagerInsta.mainPanel.RefreshYiYuanShiJian ();
		}
		GameDatas.yiYuan.daiChuLiShiJian = enDaiChuLiShiJian.NULL;
		GameDatas.SaveYiYuanData ();
	}

	/// <summary>
	/// 检测三级特等级别认证
	/// </summary>
	private void DoSanJiTeDengCheck(){
		// Sums the month's treatment income. For each department, only BingRenZhiYu entries count,
		// and each inner entry adds GetZhiYuShouYi(key) times its count. Example: one entry with
		// income 2000 and count 3 adds 6000. One month of wages and maintenance is then
		// subtracted. Income 50000 with wages 30000 and maintenance 5000 passes 15000 to
		// CheckSanJiTeDengLiRun.
		long liRun3Ji = 0;
		foreach (var keShiItem in GameDatas.tongJi.tongJi_Month) {
			foreach (var liuChengItem in keShiItem.Value) {
				if (liuChengItem.Key != enTongJiType.BingRenZhiYu)
					continue;
				foreach (var yiShengItem in liuChengItem.Value) {
					liRun3Ji += GameDatas.yiYuan.GetZhiYuShouYi (yiShengItem.Key) * yiShengItem.Value;
				}
			}
		}
		liRun3Ji = liRun3Ji - GameDatas.yiYuan.GetGongZiZhiFuJinE () - GameDatas.yiYuan.GetAllWeiHuFeiYong ();
		GameDatas.CheckSanJiTeDengLiRun (liRun3Ji);
	}

	/// <summary>
	/// 医院等级提升
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="isRightButtonClick">If set to <c>true</c> is right button click.</param>
	public void OnYiYuanDengJiTiSheng(object obj,bool isRightButtonClick){
		// The completion panel opens only after reaching the top rank. Lower promotions just close
		// the dialog.
		if (GameDatas.yiYuan.yiYuanDengJi == enYiYuanDengJi.SanJiTeDeng) {
			GameManager.gameManagerInsta.tongGuanPanel.ShowPanel ();
		}
	}

	/// <summary>
	/// 开发者资金选择
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="isRightButtonClick">If set to <c>true</c> is right button click.</param>
	public void OnKaiFaZheZiJinSelect(object obj,bool isRightButtonClick){
		// Rejecting does nothing, and the offer returns on the same date the next year.
		if (!isRightButtonClick)
			return;
		// The rolled amount travels as the dialog's object to OnLingQuSelect. Funds are added only
		// when that dialog's callback runs, not here.
		int ziJin = CommonDefine.RandomInt (GameDatas.GetKaiFaZheZiJin (), GameDatas.GetKaiFaZheZiJin () * 2);
		GameManager.gameManagerInsta.selectPanel.ShowPanel ("领  取", "开发者为了表达感谢，特赠送<color=#ca8f43>" + CommonDefine.NumberToString(ziJin) + "元</color>资金！",OnLingQuSelect,ziJin);
		if (CommonDefine.isShowAd) AdmobController.admobControllerInsta.ShowInterstitialAd ();
	}

	/// <summary>
	/// 领取开发者资金
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="isRightButtonClick">If set to <c>true</c> is right button click.</param>
	public void OnLingQuSelect(object obj,bool isRightButtonClick){
		// obj must be the boxed int from OnKaiFaZheZiJinSelect for this cast to work. The money is
		// added whichever button closes the dialog.
		GameManager.gameManagerInsta.DoChangeYiYuanZiJin ((int)obj, enTongGuanTongJiZiJinType.kaiFaZheZiJin);
		isYanChi = true;
	}

	/// <summary>
	/// 每日接诊病人
	/// </summary>
	private void CheckBingRenChuRuYuan(){
		// Daily statistics, each doctor's patient list and each doctor's workload are reset before
		// departments admit patients, so nothing carries over from yesterday.
		GameDatas.tongJi.InitTongJiDay ();
		foreach (var yiShengItem in GameDatas.yiYuan.playerYiShengs) {
			yiShengItem.Value.zhiLiaoBingRenDatas.Clear ();
			yiShengItem.Value.InitGongZuoQiangDu ();
		}
		long shouYiSum = 0;
		foreach (KeyValuePair<enKeShi,KeShi> keShiItem in GameDatas.yiYuan.playerkeShis) {
			// Each department returns its income. The total is credited in one call, and only when
			// it is positive.
			shouYiSum += keShiItem.Value.DoJieZhenBingRen ();
		}
		if (shouYiSum > 0) {
			GameManager.gameManagerInsta.DoChangeYiYuanZiJin (shouYiSum, enTongGuanTongJiZiJinType.zhiYuShouYi);
		}
		GameDatas.SaveBingRenDatas ();
		GameDatas.SaveTongJi (false);
		GameDatas.SaveTongGuanTongJiData ();
		GameDatas.tongJi.DoKeShiShengWang ();
		// Runs last so it reads the workloads just built by admission.
		GongZuoQiangDuDaTiShi ();
	}

	/// <summary>
	/// 工作强度过高的医生
	/// </summary>
	public void GongZuoQiangDuDaTiShi(){
		// The hint is hidden first, so it stays hidden when no doctor is over the limit.
		GameManager.gameManagerInsta.mainPanel.yaLiTiShiText.transform.parent.gameObject.SetActive (false);
		List<YiSheng> playerGongZuoQiangDuChaoManList = new List<YiSheng>();
		foreach (var yiShengItem in GameDatas.yiYuan.playerYiShengs) {
			if (yiShengItem.Value.gongZuoQiangDu > yiShengItem.Value.GetManGongZuoQiangDu ()) {
				playerGongZuoQiangDuChaoManList.Add (yiShengItem.Value);
			}
		}
		if (playerGongZuoQiangDuChaoManList.Count > 0) {
			// Sorts by descending ratio of workload to maximum workload. For example, 120/100 =
			// 1.2 comes before 55/50 = 1.1. Only the top doctor is shown.
			playerGongZuoQiangDuChaoManList.Sort (delegate (YiSheng ys1,YiSheng ys2) {
				float ys1Chao = (float)ys1.gongZuoQiangDu / ys1.GetManGongZuoQiangDu ();
				float ys2Chao = (float)ys2.gongZuoQiangDu / ys2.GetManGongZuoQiangDu ();
				if (ys1Chao == ys2Chao)
					return 0;
				else if (ys2Chao > ys1Chao)
					return 1;
				else
					return -1;
			});
			YiSheng yiSheng = playerGongZuoQiangDuChaoManList[0];
			byte promptLevel = 1;
			// Level 1 covers up to 110% of the maximum, level 2 up to 130%, and level 3 anything
			// above. Example: 120 against a maximum of 100 gives level 2. The level picks the
			// color from promptLevelColors.
			if (yiSheng.gongZuoQiangDu <= yiSheng.GetManGongZuoQiangDu () * 1.1f) {
				promptLevel = 1;
			} else if (yiSheng.gongZuoQiangDu <= yiSheng.GetManGongZuoQiangDu () * 1.3f) {
				promptLevel = 2;
			} else {
				promptLevel = 3;
			}
			GameManager.gameManagerInsta.mainPanel.yaLiTiShiText.color = GameDatas.promptLevelColors [promptLevel];
			GameManager.gameManagerInsta.mainPanel.yaLiTiShiText.text = CommonDefine.GetEnumDescription (yiSheng.ekeShi) + "的" + yiSheng.renYuanName + "\r\n工作强度过大";
			GameManager.gameManagerInsta.mainPanel.yaLiTiShiText.transform.parent.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// 刷新招聘信息
	/// </summary>
	public void RefreshZhaoPinXinXi(){
		// DateTime.MinValue means no recruiting campaign is active.
		DateTime zhaoPinStartDatetime = GameDatas.GetZhaoPinStartDateTime ();
		List<YiSheng> currentMianShiYiShengList = GameDatas.GetCurrentMianShiYiShengList ();
		if (zhaoPinStartDatetime != DateTime.MinValue) {
			enZhaoPinType zhaopinType = GameDatas.GetZhaoPinType ();
			// Days left equal the campaign duration minus whole elapsed days. Example: a duration
			// of 7 started 3.5 days ago truncates to 3 elapsed days and gives 4 left. At 0 or
			// below, the campaign ends.
			int leftDay = GameDatas.zhaoPinTypeDatas [zhaopinType].chiXuShiJian - (int)(GameDatas.yiYuan.yiYuanDateTimeNow - zhaoPinStartDatetime).TotalDays;
			if (leftDay <= 0) {
				GameDatas.ZhaoPinOver ();
				// Candidates who are still waiting keep the "please interview" text after the
				// campaign ends.
				if (currentMianShiYiShengList.Count == 0) {
					GameManager.gameManagerInsta.mainPanel.RefreshZhaoPinTiShiText ("");
				} else {
					GameManager.gameManagerInsta.mainPanel.RefreshZhaoPinTiShiText ("请面试\r\n招聘结束");
				}
			} else {
				if (currentMianShiYiShengList.Count == 0) {
					GameManager.gameManagerInsta.mainPanel.RefreshZhaoPinTiShiText ("招聘中\r\n剩余" + leftDay + "天");
				} else {
					GameManager.gameManagerInsta.mainPanel.RefreshZhaoPinTiShiText ("请面试\r\n剩余" + leftDay + "天");
				}
			}
		} else {
			if (currentMianShiYiShengList.Count == 0) {
				GameManager.gameManagerInsta.mainPanel.RefreshZhaoPinTiShiText ("");
			} else {
				GameManager.gameManagerInsta.mainPanel.RefreshZhaoPinTiShiText ("请面试\r\n招聘结束");
			}
		}
	}

	/// <summary>
	/// 检测建议
	/// </summary>
	private void DoPromptTextCheck(){
		// A random hint appears at most once every 10 game days. lastPromptTextDate moves only
		// when a hint is shown.
		if ((GameDatas.yiYuan.yiYuanDateTimeNow - GameDatas.lastPromptTextDate).TotalDays >= 10) {
			int index = CommonDefine.RandomInt (0, GameDatas.promptTextList.Count - 1);
			GameManager.gameManagerInsta.promptPanel.ShowPromptText (GameDatas.promptTextList [index], false);
			GameDatas.lastPromptTextDate = GameDatas.yiYuan.yiYuanDateTimeNow;
		}
	}

	/// <summary>
	/// 检测科研结果
	/// </summary>
	private bool DoKeYanOverCheck(){
		// Each department returns an empty string when it has no finished research. Non-empty
		// results are joined with blank lines into one dialog.
		string content = "";
		foreach (KeyValuePair<enKeShi,KeShi> keshiItem in GameDatas.yiYuan.playerkeShis) {
			string keyanResult = keshiItem.Value.DoKeYanOverCheck ();
			if (keyanResult != string.Empty) {
				if (content == string.Empty) {
					content = keyanResult;
				} else {
					content += "\r\n\r\n" + keyanResult;
				}
			}
		}
		if (content != string.Empty) {
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", content);
			return true;
		} else
			return false;
	}

	/// <summary>
	/// 检查是否有面试然后生成面试信息
	/// </summary>
	/// <returns><c>true</c>, if check was done, <c>false</c> otherwise.</returns>
	private bool DoMianShiCheck(){
		// No new candidates are generated while earlier ones are still waiting for an interview.
		if (GameDatas.GetCurrentMianShiYiShengList ().Count != 0)
			return false;
		DateTime zhaoPinStartDatetime = GameDatas.GetZhaoPinStartDateTime ();
		if (zhaoPinStartDatetime != DateTime.MinValue) {
			enZhaoPinType zhaopinType = GameDatas.GetZhaoPinType ();
			enKeShi zhaopinKeshi = GameDatas.GetZhaoPinKeShi ();
			float gaiLv = GameDatas.zhaoPinTypeDatas [zhaopinType].mianShiGaiLv;
			// A hospital with no doctors always gets candidates. Because the chance is then
			// exactly 1, the campaign ends after this single batch.
			if (GameDatas.yiYuan.playerYiShengs.Count == 0) {
				gaiLv = 1f;
			}
			if (CommonDefine.RandomHit (gaiLv)) {
				GameDatas.DoAddMianShiYiShengList (zhaopinType, zhaopinKeshi);
				GameManager.gameManagerInsta.mainPanel.OnZhaoPinClick ();
				if (gaiLv == 1f) {
					GameDatas.ZhaoPinOver ();
				}
				// Refreshed after candidates are added so the text switches to "please interview".
				RefreshZhaoPinXinXi ();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 检查是否有培养结束的医生
	/// </summary>
	private bool DoPeiYangOverCheck(){
		// A doctor's DoPeiYangOverCheck returns true when training has finished. Doctor data is
		// saved only when at least one doctor finished.
		string content = string.Empty;
		foreach (KeyValuePair<int, YiSheng> yiShengItem in GameDatas.yiYuan.playerYiShengs) {
			if (yiShengItem.Value.DoPeiYangOverCheck ()) {
				string txt = "医院完成了对" + yiShengItem.Value.renYuanName + "医生的培养，" + yiShengItem.Value.renYuanName + "医生感受到了医院对他的重视并表示自己一定要发奋图强！";
				if (content == string.Empty) {
					content = txt;
				} else {
					content += "\r\n\r\n" + txt;
				}
			}
		}
		if (content != string.Empty) {
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", content);
			GameDatas.SavePlayerYiShengData ();
			return true;
		} else
			return false;
	}

	/// <summary>
	/// 随机事件
	/// </summary>
	private bool RandomShiJian(){
		// Works in three stages: expired states first, then the medical-accident roll, then
		// scheduled events in enum order. Each stage returns true as soon as it shows something.
		List<YiYuanZhuangTaiData> shiJians = new List<YiYuanZhuangTaiData> ();
		foreach (var shiJianItem in GameDatas.yiYuan.yiYuanZhuangTaiList) {
			int chiXuShiJian = GameDatas.RandomShiJianDatas [shiJianItem.shiJianType].zhuangTaiChiXuShiJian;
			// A state expires once the elapsed days reach its event type's zhuangTaiChiXuShiJian.
			// Example: a state started on day 1 with a duration of 10 expires on day 11.
			if ((GameDatas.yiYuan.yiYuanDateTimeNow - shiJianItem.zhuangTaiStartDateTime).TotalDays >= chiXuShiJian) {
				shiJians.Add (shiJianItem);
			}
		}
		if (shiJians.Count != 0) {
			string tiShiString = string.Empty;
			// Looping over the separate shiJians list lets entries be removed from
			// yiYuanZhuangTaiList inside the loop.
			foreach (var item in shiJians) {
				if (tiShiString != string.Empty)
					tiShiString += "\r\n\r\n";
				switch (item.yiYuanZhuangTai) {
				case enYiYuanZhuangTai.ShengWangJiangDi:
					tiShiString += "在过去的一段时间里，本院全体医护人员辛勤付出，本院声望终于得以恢复！";
					break;
				case enYiYuanZhuangTai.AddGongZuoQiangDu:
					if (item.shiJianType == enShiJianType.JiaoXueRenWu) {
						// canShuList layouts by type: index 0 always holds the workload.
						// JiaoXueRenWu keeps a department enum name at index 1. ZiRanZaiHai keeps
						// the disaster type at index 1 and the level at index 2, as written by
						// DoZiRanZaiHaiSelect.
						enKeShi ksType = (enKeShi)Enum.Parse(typeof(enKeShi), item.canShuList[1]);
						tiShiString += GameDatas.yiYuan.playerkeShis[ksType].DoJiaoXueOver();
					} else if (item.shiJianType == enShiJianType.MianFeiZhiLiao) {
						GameDatas.yiYuan.ChangeShanLiangDianShu (1);
						tiShiString += "小女孩儿：谢谢医生叔叔救了我的爸爸，我长大了也要成为医生！！";
					} else if (item.shiJianType == enShiJianType.ZiRanZaiHai) {
						enZiRanZaiHaiType ziRanZaiHaiType = (enZiRanZaiHaiType)Enum.Parse (typeof(enZiRanZaiHaiType), item.canShuList [1]);
						enZiRanZaiHaiJiBie ziRanZaiHaiJiBie = (enZiRanZaiHaiJiBie)Enum.Parse (typeof(enZiRanZaiHaiJiBie), item.canShuList [2]);
						// Goodness points equal 1 plus the byte value of the disaster level.
						GameDatas.yiYuan.ChangeShanLiangDianShu (1 + (byte)ziRanZaiHaiJiBie);
						tiShiString += "经过全院医护人员不分昼夜的努力，终于治愈了所有在本次" + CommonDefine.GetEnumDescription (ziRanZaiHaiJiBie) + CommonDefine.GetEnumDescription (ziRanZaiHaiType) + "中受伤的患者！";
					} else if (item.shiJianType == enShiJianType.ZhuanJiaHuiZhen) {
						long allShouYi = 0;
						int cunZaiYiShengShu = 0;
						// Starts at index 1 because index 0 is the workload. Doctors who have left
						// since the consultation began are skipped and not counted.
						for (int i = 1; i < item.canShuList.Count; i++) {
							int ysId = int.Parse (item.canShuList [i]);
							if (GameDatas.yiYuan.playerYiShengs.ContainsKey (ysId)) {
								cunZaiYiShengShu++;
								YiSheng zhuRenYiSheng = GameDatas.yiYuan.playerYiShengs [ysId];
								long xinZi = GameDatas.yiShengLinChuangZhiChengXinZis [zhuRenYiSheng.linChuangZhiCheng];
								if (zhuRenYiSheng.GetYiShengXinZi () > xinZi) {
									// A doctor earns the hospital 100 times the part of their pay
									// above the standard pay for their title. Example: standard
									// 500 and actual 600 give 10000.
									allShouYi += (zhuRenYiSheng.GetYiShengXinZi () - xinZi) * GameDatas.ZhuanJiaHuiZhenShouYiBeiLv;
								}
							}
						}
						// Credited even when the total is 0.
						GameManager.gameManagerInsta.DoChangeYiYuanZiJin (allShouYi, enTongGuanTongJiZiJinType.lianHeHuiZhenShouYi);
						GameManager.gameManagerInsta.mainPanel.RefreshTop ();
						tiShiString += "专家联合会诊结束，我院共有<color=#ca8f43>" + cunZaiYiShengShu + "名</color>" + CommonDefine.GetEnumDescription (enLinChuangZhiCheng.ZhuRenYiShi) + "参与本次联合会诊，共获得<color=#ca8f43>" + CommonDefine.NumberToString (allShouYi) + "元</color>收益！";
					}
					break;
				}
				GameDatas.yiYuan.yiYuanZhuangTaiList.Remove (item);
			}
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", tiShiString);
			GameDatas.SaveYiYuanZhuangTaiData ();
			return true;
		}
		// The accident roll happens only once its next date is reached. The chance depends on the
		// highest workload ratio: up to 1.1 gives 1%, up to 1.3 gives 5%, and above that 10%.
		// Example: a ratio of 1.25 gives 5%. A ratio of 1 or less, or having no doctors (which
		// leaves float.MinValue), skips the roll.
		if ((GameDatas.yiYuan.yiYuanDateTimeNow - GameDatas.GetNextShiJianDateTime (enShiJianType.YiLiaoShiGu)).TotalDays >= 0) {
			float maxGongZuoQiangDuPinLv = float.MinValue;
			foreach (KeyValuePair<int,YiSheng> yiShengItem in GameDatas.yiYuan.playerYiShengs) {
				float gongZuoQiangDuPinLv = (float)yiShengItem.Value.gongZuoQiangDu / yiShengItem.Value.GetManGongZuoQiangDu ();
				if (gongZuoQiangDuPinLv > maxGongZuoQiangDuPinLv) {
					maxGongZuoQiangDuPinLv = gongZuoQiangDuPinLv;
				}
			}
			if (maxGongZuoQiangDuPinLv > 1) {
				float hitRand = 0;
				if (maxGongZuoQiangDuPinLv <= 1.1f) {
					hitRand = 0.01f;
				} else if (maxGongZuoQiangDuPinLv <= 1.3f) {
					hitRand = 0.05f;
				} else {
					hitRand = 0.1f;
				}
				if (CommonDefine.RandomHit (hitRand)) {
					// The marker tells ShowYiNaoPeiChang and DoPeiChangSelect that this is an
					// accident case. DoShiJia is called only on a hit, so the roll repeats daily
					// until one lands.
					GameDatas.yiYuan.daiChuLiShiJian = enDaiChuLiShiJian.ZhiYuLvDiYiNao;
					GameDatas.SaveYiYuanData ();
					GameDatas.DoShiJia (enShiJianType.YiLiaoShiGu);
					ShowYiNaoPeiChang ();
					return true;
				}
			}
		}
		// Event types are tried in declared enum order. The first one whose date is due is
		// handled, DoShiJia is called for it and the method returns, so other due types wait for
		// later days.
		foreach (enShiJianType shiJianType in Enum.GetValues(typeof(enShiJianType))) {
			if (shiJianType == enShiJianType.NULL || shiJianType == enShiJianType.YiLiaoShiGu)
				continue;
			bool isHit = false;
			if ((GameDatas.yiYuan.yiYuanDateTimeNow - GameDatas.GetNextShiJianDateTime (shiJianType)).TotalDays >= 0) {
				isHit = true;
				switch (shiJianType) {
				case enShiJianType.WuDuanYiNao:
					ShowYiNaoPeiChang ();
					break;
				case enShiJianType.MianFeiZhiLiao:
					GameManager.gameManagerInsta.selectPanel.ShowPanel ("拒  绝", "接  收", "小女孩儿：医生！医生！求求你救救我的爸爸！\r\n<color=#ff0000>（特殊事件：接收该名患者后医院所有医生每天增加" + GameDatas.MianFeiZhiLiaoGongZuoQiangDu + "点工作强度，持续" + GameDatas.RandomShiJianDatas [shiJianType].zhuangTaiChiXuShiJian + "天）</color>", DoMianFeiZhiLiaoSelect, null);
					break;
				case enShiJianType.KuoJianShiJiKeShi:
				case enShiJianType.KuoJianShengJiKeShi:
				case enShiJianType.KuoJianGuoJiaJiKeShi:
				case enShiJianType.KuoJianShiJieJiKeShi:
					ShiJianKuoJianData kuoJianData = GameDatas.ShiJianShanLiangDianShus [shiJianType];
					GameManager.gameManagerInsta.selectPanel.ShowPanel ("拒  绝", "接  受", "院长大人，有一位神秘富豪感念您的善举，决定出资帮助本院扩建一个<color=#ca8f43>" + CommonDefine.GetEnumDescription (kuoJianData.keShiDengJi) + "科室</color>，是否接受？\r\n<color=#ff0000>（特殊事件：接受后随机将一个" + CommonDefine.GetEnumDescription (kuoJianData.keShiDengJi - 1) + "科室扩建到" + CommonDefine.GetEnumDescription (kuoJianData.keShiDengJi) + "）</color>", DoJuanZengKeShiSelect, kuoJianData);
					// Goodness points are deducted as soon as the offer is shown, whether the
					// player accepts or not. kuoJianData is passed on to DoJuanZengKeShiSelect.
					GameDatas.yiYuan.ChangeShanLiangDianShu (-kuoJianData.shanLiangDianShu);
					break;
				case enShiJianType.JiaoXueRenWu:
					GameManager.gameManagerInsta.selectPanel.ShowPanel ("拒  绝", "接  收", "院长大人，有一批医学院的学生申请进入我院进行一次为期" + GameDatas.RandomShiJianDatas [shiJianType].zhuangTaiChiXuShiJian + "天的学习活动，是否接收？\r\n<color=#ff0000>（特殊事件：医院在承担教学任务期间，所属科室教学职称最高的医生每天增加" + GameDatas.JiaoXueGongZuoQiangDu + "点工作强度）</color>", DoJiaoXueSelect, null);
					break;
				case enShiJianType.ZiRanZaiHai:
					// The disaster level follows the hospital rank: small up to ErJiBingDeng, medium
					// up to ErJiJiaDeng, large up to SanJiYiDeng, extreme up to SanJiTeDeng.
					enZiRanZaiHaiType ziRanZaiHaiType = (enZiRanZaiHaiType)CommonDefine.RandomInt (1, 6);
					enZiRanZaiHaiJiBie ziRanZaiHaiJiBie = enZiRanZaiHaiJiBie.Xiao;
					if (GameDatas.yiYuan.yiYuanDengJi <= enYiYuanDengJi.ErJiBingDeng) {
						ziRanZaiHaiJiBie = enZiRanZaiHaiJiBie.Xiao;
					} else if (GameDatas.yiYuan.yiYuanDengJi <= enYiYuanDengJi.ErJiJiaDeng) {
						ziRanZaiHaiJiBie = enZiRanZaiHaiJiBie.Zhong;
					} else if (GameDatas.yiYuan.yiYuanDengJi <= enYiYuanDengJi.SanJiYiDeng) {
						ziRanZaiHaiJiBie = enZiRanZaiHaiJiBie.Da;
					} else if (GameDatas.yiYuan.yiYuanDengJi <= enYiYuanDengJi.SanJiTeDeng) {
						ziRanZaiHaiJiBie = enZiRanZaiHaiJiBie.TeDa;
					}
					// Type and level travel to DoZiRanZaiHaiSelect as one "type,level" string of
					// enum names.
					GameManager.gameManagerInsta.selectPanel.ShowPanel ("拒  绝", "接  收", "灾情：本市发生" + CommonDefine.GetEnumDescription (ziRanZaiHaiJiBie) + CommonDefine.GetEnumDescription (ziRanZaiHaiType) + "，现有一批患者欲入院治疗，是否全部接收？\r\n<color=#ff0000>（特殊事件：接收该批患者后医院每个科室每天增加" + GameDatas.GetZiRanZaiHaiAddGongZuoQiangDu (ziRanZaiHaiJiBie) + "点工作强度，持续" + GameDatas.RandomShiJianDatas [shiJianType].zhuangTaiChiXuShiJian + "天）</color>", DoZiRanZaiHaiSelect, ziRanZaiHaiType + "," + ziRanZaiHaiJiBie);
					break;
				case enShiJianType.ZhuanJiaHuiZhen:
					GameManager.gameManagerInsta.selectPanel.ShowPanel ("拒  绝", "同  意", "院长大人，某医院向我院申请，希望我院专家与其医院医生进行一次联合会诊，是否同意？\r\n<color=#ff0000>（特殊事件：参与联合会诊的医生每天增加" + GameDatas.ZhuanJiaHuiZhenGongZuoQiangDu + "点工作强度，持续" + GameDatas.RandomShiJianDatas [shiJianType].zhuangTaiChiXuShiJian + "天）</color>", DoZhuanJiaHuiZhen, null);
					break;
				case enShiJianType.LingDaoShiCha:
					// If the logistics budget was approved, the inspection has no effect.
					// Otherwise a reputation-loss state is added right away with no choice
					// offered.
					if (GameDatas.yiYuan.isHouQin) {
						GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "本市领导前来视察，医院工作井条有序，各位领导对医院给予了高度赞扬！");
					} else {
						GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "本市领导前来视察，指出医院环境脏乱差，勒令医院整改！\r\n<color=#ff0000>（特殊事件：医院声望降低，持续时间" + GameDatas.RandomShiJianDatas [shiJianType].zhuangTaiChiXuShiJian + "天）</color>", null);
						YiYuanZhuangTaiData zhuangTai;
						List<string> canShu = new List<string> ();
						canShu.Add (GameDatas.LingDaoShiChaBingRenBiLi.ToString ());
						zhuangTai = new YiYuanZhuangTaiData (enYiYuanZhuangTai.ShengWangJiangDi, enShiJianType.LingDaoShiCha, GameDatas.yiYuan.yiYuanDateTimeNow, canShu);
						GameDatas.yiYuan.yiYuanZhuangTaiList.Add (zhuangTai);
						GameDatas.SaveYiYuanZhuangTaiData ();
					}
					break;
				case enShiJianType.YiShengTuiXiu:
					// If no doctor retires, isHit becomes false. DoShiJia still runs for this
					// type, and the loop goes on to the next type.
					isHit = DoYiShengTuiXiu ();
					break;
				}
				GameDatas.DoShiJia (shiJianType);
			}
			if (isHit)
				return true;
		}
		return false;
	}

	/// <summary>
	/// 弹出医闹赔偿
	/// </summary>
	private void ShowYiNaoPeiChang(){
		// The same amount is read again in DoPeiChangSelect. Only accidents from the roll in
		// RandomShiJian set the ZhiYuLvDiYiNao marker. WuDuanYiNao prompts are not stored as
		// pending.
		long peiChangJinE = GameDatas.GetYiNaoPeiChangJinE ();
		string yinaoTiShi = "";
		if (GameDatas.yiYuan.daiChuLiShiJian == enDaiChuLiShiJian.ZhiYuLvDiYiNao) {
			yinaoTiShi = "院长大人，由于本院医生工作压力过大导致一起医疗事故，事故病人家属大闹医院，要求医院支付<color=#ca8f43>" + CommonDefine.NumberToString(peiChangJinE) + "元</color>人民币作为赔偿金，是否支付？";
		} else {
			yinaoTiShi = "院长大人，一病人家属大闹医院，要求医院支付<color=#ca8f43>" + CommonDefine.NumberToString(peiChangJinE) + "元</color>人民币作为赔偿金，是否支付？";
		}
		GameManager.gameManagerInsta.selectPanel.ShowPanel ("拒  绝", "支  付", yinaoTiShi, DoPeiChangSelect, null);
	}

	/// <summary>
	/// 医闹赔偿选择
	/// </summary>
	public void DoPeiChangSelect(object obj,bool isRightButtonClick){
		// Outcomes: paying successfully brings no penalty. Failing to pay, or refusing, adds a
		// reputation-loss state only in the accident case. The state uses type WuDuanYiNao, so
		// that type's duration applies.
		bool isZhuangTaiOver = true;
		if (isRightButtonClick) {
			enTongGuanTongJiZiJinType type = GameDatas.yiYuan.daiChuLiShiJian == enDaiChuLiShiJian.ZhiYuLvDiYiNao ? enTongGuanTongJiZiJinType.shiGuPeiChangJin : enTongGuanTongJiZiJinType.yiLaoPeiChangJin;
			long peiChangJinE = GameDatas.GetYiNaoPeiChangJinE ();
			if (GameManager.gameManagerInsta.DoChangeYiYuanZiJin (-peiChangJinE, type)) {
				GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "院长亲自出面安抚病人家属并支付了赔偿金，本次事件成功平息！");
				isZhuangTaiOver = false;
			} else {
				string tiShi = "";
				if (GameDatas.yiYuan.daiChuLiShiJian == enDaiChuLiShiJian.ZhiYuLvDiYiNao) {
					tiShi = "医院资金不足以支付赔偿金，医院声望大幅受损（持续" + GameDatas.RandomShiJianDatas [enShiJianType.WuDuanYiNao].zhuangTaiChiXuShiJian + "天）！";
				} else {
					tiShi = "医院资金不足以支付赔偿金，但由于医闹患者家属并无正当理由，因此本次事件未对医院造成负面影响！";
					isZhuangTaiOver = false;
				}
				GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", tiShi);
			}
		} else {
			string tishi = "";
			if (GameDatas.yiYuan.daiChuLiShiJian == enDaiChuLiShiJian.ZhiYuLvDiYiNao) {
				tishi = "拒绝支付赔偿金，医院声望大幅受损（持续" + GameDatas.RandomShiJianDatas [enShiJianType.WuDuanYiNao].zhuangTaiChiXuShiJian + "天）！";
			} else {
				tishi = "拒绝支付赔偿金，由于医闹患者家属并无正当理由，因此本次事件未对医院造成负面影响！";
				isZhuangTaiOver = false;
			}
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", tishi);
		}
		if (isZhuangTaiOver) {
			YiYuanZhuangTaiData zhuangTai;
			List<string> canShu = new List<string> ();
			canShu.Add (GameDatas.YiLiaoShiGuBingRenBiLi.ToString ());
			zhuangTai = new YiYuanZhuangTaiData (enYiYuanZhuangTai.ShengWangJiangDi, enShiJianType.WuDuanYiNao, GameDatas.yiYuan.yiYuanDateTimeNow, canShu);
			GameDatas.yiYuan.yiYuanZhuangTaiList.Add (zhuangTai);
			GameDatas.SaveYiYuanZhuangTaiData ();
		}
		GameDatas.yiYuan.daiChuLiShiJian = enDaiChuLiShiJian.NULL;
		GameDatas.SaveYiYuanData ();
	}

	/// <summary>
	/// 免费治疗伤员选择
	/// </summary>
	public void DoMianFeiZhiLiaoSelect(object obj,bool isRightButtonClick){
		// Accepting adds a workload state with the extra workload at index 0. When it expires,
		// RandomShiJian grants one goodness point.
		if (isRightButtonClick) {
			YiYuanZhuangTaiData zhuangTai;
			List<string> canShu = new List<string> ();
			canShu.Add (GameDatas.MianFeiZhiLiaoGongZuoQiangDu.ToString ());
			zhuangTai = new YiYuanZhuangTaiData (enYiYuanZhuangTai.AddGongZuoQiangDu, enShiJianType.MianFeiZhiLiao, GameDatas.yiYuan.yiYuanDateTimeNow,canShu);
			GameDatas.yiYuan.yiYuanZhuangTaiList.Add (zhuangTai);
			GameDatas.SaveYiYuanZhuangTaiData ();
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "成功接收入院！");
		} else {
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("哎…", "小女孩儿：呜呜呜呜呜…");
		}
	}

	/// <summary>
	/// 捐赠科室选择
	/// </summary>
	public void DoJuanZengKeShiSelect(object obj,bool isRightButtonClick){
		if (isRightButtonClick) {
			ShiJianKuoJianData kuojianData = (ShiJianKuoJianData)obj;
			// The target department is one grade below the offered grade. The first department at
			// that grade in enumeration order is expanded.
			enKeShiDengJi keshiDengJiXiao = kuojianData.keShiDengJi - 1;
			KeShi keshi = null;
			foreach (KeyValuePair<enKeShi,KeShi> keshiItem in GameDatas.yiYuan.playerkeShis) {
				if (keshiItem.Value.keShiDengJi == keshiDengJiXiao) {
					keshi = keshiItem.Value;
					break;
				}
			}
			if (keshi == null) {
				GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "无" + CommonDefine.GetEnumDescription (keshiDengJiXiao) + "科室可供扩建！");
			} else {
				GameManager.gameManagerInsta.keShiPanel.KuoJianKeShi (keshi, true);
			}
		} else {
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "你拒绝了该神秘富豪的捐赠并表示那些所谓的善举都是自己的义务和责任！", null);
		}
	}

	/// <summary>
	/// 教学任务选择
	/// </summary>
	public void DoJiaoXueSelect(object obj,bool isRightButtonClick){
		if (!isRightButtonClick)
			return;
		// Only opens the department picker. The teaching state is created elsewhere after a
		// department is chosen.
		GameManager.gameManagerInsta.selectKeShiPanel.ShowPanel (enSelectKeShiPanelType.JiaoXue);
	}

	/// <summary>
	/// 自然灾害选择接受
	/// </summary>
	public void DoZiRanZaiHaiSelect(object obj,bool isRightButtonClick){
		if (isRightButtonClick) {
			// Splits the "type,level" string built in RandomShiJian.
			string[] split = obj.ToString().Split(new string[]{","},StringSplitOptions.None);

			enZiRanZaiHaiJiBie ziRanZaiHaiJiBie = (enZiRanZaiHaiJiBie)Enum.Parse (typeof(enZiRanZaiHaiJiBie), split [1]);
			List<string> canShu = new List<string> ();
			canShu.Add (GameDatas.GetZiRanZaiHaiAddGongZuoQiangDu (ziRanZaiHaiJiBie).ToString ());
			// The order workload, type, level is the layout RandomShiJian reads back when the
			// state expires.
			canShu.Add (split [0]);
			canShu.Add (ziRanZaiHaiJiBie.ToString ());
			YiYuanZhuangTaiData zhuangTai = new YiYuanZhuangTaiData (enYiYuanZhuangTai.AddGongZuoQiangDu, enShiJianType.ZiRanZaiHai, GameDatas.yiYuan.yiYuanDateTimeNow,canShu);
			GameDatas.yiYuan.yiYuanZhuangTaiList.Add (zhuangTai);
			GameDatas.SaveYiYuanZhuangTaiData ();
				GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "成功接收入院！");
		}
	}

	/// <summary>
	/// 专家联合会诊选择接受
	/// </summary>
	public void DoZhuanJiaHuiZhen(object obj,bool isRightButtonClick){
		if (!isRightButtonClick)
			return;
		// Every ZhuRenYiShi on staff is sent.
		List<string> zhuRenYiShiIds = GetZhuRenYiShiIds ();
		if (zhuRenYiShiIds.Count == 0) {
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "本院" + CommonDefine.GetEnumDescription (enLinChuangZhiCheng.ZhuRenYiShi) + "数量不足，无法进行专家联合会诊！");
		} else {
			List<string> canShu = new List<string> ();
			// Index 0 is the intensity. The ZhuRenYiShi ids follow and are read back when the
			// state expires.
			canShu.Add (GameDatas.ZhuanJiaHuiZhenGongZuoQiangDu.ToString ());
			canShu.AddRange (zhuRenYiShiIds); 
			YiYuanZhuangTaiData zhuangTai = new YiYuanZhuangTaiData (enYiYuanZhuangTai.AddGongZuoQiangDu, enShiJianType.ZhuanJiaHuiZhen, GameDatas.yiYuan.yiYuanDateTimeNow, canShu);
			GameDatas.yiYuan.yiYuanZhuangTaiList.Add (zhuangTai);
			GameDatas.SaveYiYuanZhuangTaiData ();
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "成功派遣<color=#ca8f43>" + zhuRenYiShiIds.Count + "名</color>" + CommonDefine.GetEnumDescription(enLinChuangZhiCheng.ZhuRenYiShi) + "参与本次专家联合会诊！");
		}
	}

	/// <summary>
	/// 获得主任医师ID列表
	/// </summary>
	private List<string> GetZhuRenYiShiIds(){
		List<string> result = new List<string> ();
		foreach (KeyValuePair<int,YiSheng> yiShengItem in GameDatas.yiYuan.playerYiShengs) {
			if (yiShengItem.Value.linChuangZhiCheng == enLinChuangZhiCheng.ZhuRenYiShi) {
				result.Add (yiShengItem.Value.ysId.ToString());
			}
		}
		return result;
	}

	/// <summary>
	/// 后勤预算选择
	/// </summary>
	public void DoHouQinYuSuanSelect(object obj,bool isRightButtonClick){
		// Approval sets isHouQin only when the payment succeeds. Refusing or being short of money
		// turns it off, and LingDaoShiCha checks this flag.
		if (isRightButtonClick) {
			if (GameManager.gameManagerInsta.DoChangeYiYuanZiJin (-GameDatas.HouQinYuSuans [GameDatas.yiYuan.yiYuanDengJi],enTongGuanTongJiZiJinType.houQinFeiYong)) {
				GameDatas.yiYuan.isHouQin = true;
				GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "审核并批准了后勤部的年度预算，后勤部正常工作中！");
			} else {
				GameDatas.yiYuan.isHouQin = false;
				GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "医院资金不足，无法通过预算，后勤部停止正常工作！");
			}
		} else {
			GameDatas.yiYuan.isHouQin = false;
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "拒绝了后勤部的年度预算，后勤部停止正常工作！");
		}
		GameDatas.yiYuan.daiChuLiShiJian = enDaiChuLiShiJian.NULL;
		GameDatas.SaveYiYuanData ();
	}

	/// <summary>
	/// 医生退休
	/// </summary>
	private bool DoYiShengTuiXiu(){
		// Retirement chance by age: under 60 none, 60–64 5%, 65–69 10%, 70–74 30%, 75–79 50%,
		// 80–84 80%, 85–89 90%, and 90 or older always.
		string tuichuString = string.Empty;
		List<YiSheng> tuiXiuYiShengs = new List<YiSheng> ();
		foreach (var item in GameDatas.yiYuan.playerYiShengs) {
			if (item.Value.GetAge () < 60)
				continue;
			double tuiXiuPinLv = 0;
			if (item.Value.GetAge () < 65) {
				tuiXiuPinLv = 0.05f;
			} else if (item.Value.GetAge () < 70) {
				tuiXiuPinLv = 0.1f;
			} else if (item.Value.GetAge () < 75) {
				tuiXiuPinLv = 0.3f;
			} else if (item.Value.GetAge () < 80) {
				tuiXiuPinLv = 0.5f;
			} else if (item.Value.GetAge () < 85) {
				tuiXiuPinLv = 0.8f;
			} else if (item.Value.GetAge () < 90) {
				tuiXiuPinLv = 0.9f;
			} else {
				tuiXiuPinLv = 1;
			}
			if (CommonDefine.RandomHit(tuiXiuPinLv)) {
				tuiXiuYiShengs.Add (item.Value);
				if (tuichuString != string.Empty)
					tuichuString += "\r\n\r\n";
				tuichuString += CommonDefine.GetEnumDescription(item.Value.ekeShi) + "的" + CommonDefine.GetEnumDescription(item.Value.linChuangZhiCheng) + item.Value.renYuanName + "医生在本院工作了" + item.Value.GetGongZuoNianXian () + "年，鉴于身体原因正式向医院提交退休申请！";
			}
		}
		// Removal waits until the loop over playerYiShengs has finished.
		foreach (var item in tuiXiuYiShengs) {
			GameDatas.RemovePlayerYiSheng (item);
		}
		if (tuichuString == string.Empty) {
			return false;
		} else {
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("感  谢", tuichuString);
			return true;
		}
	}

	/// <summary>
	/// 进行职称考试(报名)
	/// </summary>
	private void DoZhiChengKaoShiBaoMing(){
		// Each doctor's DoZhiChengKaoShiBaoMing returns true when that doctor signed up. The data
		// is saved only when at least one did, and a notice appears either way.
		string tiShi = string.Empty;
		foreach (var ysItem in GameDatas.yiYuan.playerYiShengs) {
			if (ysItem.Value.DoZhiChengKaoShiBaoMing ()) {
				if (tiShi != string.Empty)
					tiShi += "\r\n\r\n";
				tiShi += "本院" + CommonDefine.GetEnumDescription (ysItem.Value.ekeShi) + CommonDefine.GetEnumDescription (ysItem.Value.linChuangZhiCheng) + ysItem.Value.renYuanName + "报名了于" + GameDatas.ZhiChengKaoShiRi.Replace ('/', '月') + "日举行的临床职称考试！";
			}
		}
		if (tiShi == string.Empty) {
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", "一年一度的临床职称考试报名开始了，很遗憾本院没有符合报名条件的医生！");
		} else {
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", tiShi);
			GameDatas.SavePlayerYiShengData ();
		}
	}

	/// <summary>
	/// 进行职称考试
	/// </summary>
	private void DoZhiChengKaoShi(){
		// Lists the doctors whose DoZhiChengKaoShi returned true. No dialog appears when none did.
		string tiShi = string.Empty;
		foreach (var ysItem in GameDatas.yiYuan.playerYiShengs) {
			if (ysItem.Value.DoZhiChengKaoShi ()) {
				if (tiShi != string.Empty)
					tiShi += "\r\n\r\n";
				tiShi += "本院" + CommonDefine.GetEnumDescription (ysItem.Value.ekeShi) + CommonDefine.GetEnumDescription (ysItem.Value.linChuangZhiCheng) + ysItem.Value.renYuanName + "参与了临床职称考试，考试结果将于" + GameDatas.ZhiChengKaoShiJieGuoRi.Replace ('/', '月') + "日公布！";
			}
		}
		if (tiShi != string.Empty) {
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", tiShi);
		}
	}

	/// <summary>
	/// 临床职称考试结果
	/// </summary>
	private void DoZhiChengKaoShiJieGuo(){
		// Each doctor whose DoZhiChengKaoShiJieGuo returns true has already been promoted, so the
		// title read here is the new one.
		string tiShi = string.Empty;
		foreach (var ysItem in GameDatas.yiYuan.playerYiShengs) {
			if (ysItem.Value.DoZhiChengKaoShiJieGuo ()) {
				if (tiShi != string.Empty)
					tiShi += "\r\n\r\n";
				tiShi += "恭喜本院<color=#ca8f43>" + CommonDefine.GetEnumDescription (ysItem.Value.ekeShi) + "的" + ysItem.Value.renYuanName + "医生</color>临床职称考试成绩合格，临床职称提升为<color=#ca8f43>【" + CommonDefine.GetEnumDescription (ysItem.Value.linChuangZhiCheng) + "】</color>";
			}
		}
		if (tiShi != string.Empty) {
			GameManager.gameManagerInsta.selectPanel.ShowPanel ("确  定", tiShi);
		}
		// Saves on every result day, even when nobody passed.
		GameDatas.SavePlayerYiShengData();
	}
}
