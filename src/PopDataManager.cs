using UnityEngine;
using System;

/// <summary>
/// 弹出数据管理
/// </summary>
public class PopDataManager
{
	/// <summary>
	/// Singleton for popup limits; most counters reset once per day in RefreshPopData.
	/// </summary>
	private static PopDataManager instance = null;

	/*---------------------------数据-------------------------------*/
	// 刷新次数
	public int popRefreshCount = 0;
	/// <summary>
	/// 是否弹过第一次首冲弹窗
	/// </summary>
	public int isPopFirstPurchase = 0;
	// 弹出当日
	private string popStartTime = string.Empty;
	// 是否评过分
	public int isLike = 0;

	public bool isMainPoped;

	/// <summary>
	/// 评分提示弹出次数
	/// </summary>
	public int ratePopCount = 0;
	public static int ratePopTotal = 2;

	/// <summary>
	/// 免费能量提醒弹出次数
	/// </summary>
	public int energyPopCount = 0;
	public static int energyPopTotal = 2;

	/// <summary>
	/// 免费双倍提醒弹出次数
	/// </summary>
	public int doubleRewardPopCount = 0;
	public static int doubleRewardPopTotal = 1;

	/// <summary>
	/// 能量源按钮弹出次数
	/// </summary>
	public int energyBtnPopCount = 0;
	public const int energyBtnPopTotal = 1;

	/// <summary>
	/// 免费双倍按钮弹出次数
	/// </summary>
	public int doubleBtnPopCount = 0;
	public const int doubleBtnPopTotal = 1;
	/// <summary>
	/// 挑战失败装备弹出次数
	/// </summary>
	public int failedEquipPopCount = 0;
	public const int failedEquipPopTotal = 9;
	/// <summary>
	/// 减少宝箱时间弹出次数
	/// </summary>
	public int reduceChestTimeCount = 0;
	public const int reduceChestTimeTotal = 5;

	/// <summary>
	/// 宝箱提示卸载弹出次数
	/// </summary>
	public int isPopChestGuid = 0;

	/// <summary>
	/// 最大弹出数量
	/// </summary>
	public int maxPopRmAdv = 5;
	/// <summary>
	/// 弹出引导卷轴提示弹出次数
	/// </summary>
	public int isPopRushGuid = 0;

	/// <summary>
	/// 弹出礼包弹出次数
	/// </summary>
	public int popDailyCount = 0;
	/// <summary>
	///  关卡末尾促销包弹出次数
	/// </summary>
	public int stageLastPromPopCount = 0;

	public int isPopNewSale = 0;

	/// <summary>
	/// 体力为0时关卡促销条播放次数
	/// </summary>
	public int stageOfferFeePopCount = 0;
	public static int stageStageFeeOfferTotal = 1;
	/// <summary>
	/// 训练界面体力
	/// </summary>
	public int trainStaminaPopCount = 0;
	public static int trainStaminaTotal = 1;
	/// <summary>
	/// 训练界面弹窗按钮
	/// </summary>

	public int popTrainBtnIndex = -1;
	public string popTrainBtnStartTime = string.Empty;
	public float popBtnLastTime = 108000;

	public	int isPopSpinDaily = 0;


	/// <summary>
	/// 广告页面推广弹出次数
	/// </summary>
	public int isPopRmAdv;

	protected	PopDataManager ()
	{
	}

	public static PopDataManager GetInstance ()
	{
		if (instance == null) {
			instance = new PopDataManager ();
		}
		return instance;
	}

	/// <summary>
	/// Loads the local data.
	/// </summary>
	public void LoadLocalData ()
	{
		isMainPoped = false;

		popRefreshCount = PlayerPrefs.GetInt("popRefreshCount", 0);
		isPopFirstPurchase = PlayerPrefs.GetInt ("isPopFirstPurchase", 0);
		isLike = PlayerPrefs.GetInt ("isLike", 0);
		ratePopCount = PlayerPrefs.GetInt ("ratePopCount", 0);
		energyPopCount = PlayerPrefs.GetInt ("energyPopCount", 0);
		doubleRewardPopCount = PlayerPrefs.GetInt ("doubleRewardPopCount", 0);
		energyBtnPopCount = PlayerPrefs.GetInt ("energyBtnPopCount", 0);
		doubleBtnPopCount = PlayerPrefs.GetInt ("doubleBtnPopCount", 0);
		failedEquipPopCount = PlayerPrefs.GetInt ("failedEquipPopCount", 0);
		popTrainBtnIndex = PlayerPrefs.GetInt ("popTrainBtnIndex", -1);
		popTrainBtnStartTime = PlayerPrefs.GetString ("popTrainBtnStartTime", string.Empty);
		popDailyCount = PlayerPrefs.GetInt ("popDailyCount", 0);
		isPopChestGuid = PlayerPrefs.GetInt("isPopChestGuid", 0);
		isPopRushGuid = PlayerPrefs.GetInt("isPopRushGuid", 0);
		stageLastPromPopCount = PlayerPrefs.GetInt("stageLastPromPopCount", 0);
		reduceChestTimeCount = PlayerPrefs.GetInt("reduceChestTimeCount", 0);
		stageOfferFeePopCount = PlayerPrefs.GetInt("stageOfferFeePopCount", 0);
		trainStaminaPopCount = PlayerPrefs.GetInt("trainStaminaPopCount", 0);
		isPopNewSale = PlayerPrefs.GetInt ("isPopNewSale", 0);
		isPopSpinDaily = PlayerPrefs.GetInt ("isPopSpinDaily", 0);
		isPopRmAdv = PlayerPrefs.GetInt("isPopRmAdv", 0);
		popStartTime = PlayerPrefs.GetString("popStartTime", string.Empty);
	}

	public void Init ()
	{
	}

	/// <summary>
	/// Checks the after init.
	/// </summary>
	public void CheckAfterInit ()
	{
		// Runs the daily reset before SetPopLimit, which depends on the refresh count the reset
		// increments.
		if (TimeManager.GetInstance().IsDayRefresh(popStartTime)) {
			RefreshPopData();
		}

		// 设置弹窗次数上限
		SetPopLimit ();
	}

	/// <summary>
	/// Refreshs the pop data.
	/// </summary>
	private void RefreshPopData ()
	{
		// Counts reset days; it feeds SetPopLimit.
		popRefreshCount ++;
		PlayerPrefs.SetInt("popRefreshCount", popRefreshCount);
		popStartTime = TimeManager.GetInstance().Now().ToString();
		PlayerPrefs.SetString("popStartTime", popStartTime);

		energyPopCount = 0;
		PlayerPrefs.SetInt("energyPopCount", energyPopCount);
		doubleRewardPopCount = 0;
		PlayerPrefs.SetInt ("doubleRewardPopCount", doubleRewardPopCount);

		energyBtnPopCount = 0;
		PlayerPrefs.SetInt ("energyBtnPopCount", energyBtnPopCount);
		doubleBtnPopCount = 0;
		PlayerPrefs.SetInt ("doubleBtnPopCount", doubleBtnPopCount);
		failedEquipPopCount = 0;
		PlayerPrefs.SetInt ("failedEquipPopCount", failedEquipPopCount);
		popTrainBtnStartTime = string.Empty;
		PlayerPrefs.SetString("popTrainBtnStartTime", popTrainBtnStartTime);
		popTrainBtnIndex = -1;
		PlayerPrefs.SetInt("popTrainBtnIndex", popTrainBtnIndex);
		reduceChestTimeCount = 0;
		PlayerPrefs.SetInt("reduceChestTimeCount", reduceChestTimeCount);

		popDailyCount = 0;
		PlayerPrefs.SetInt("popDailyCount", popDailyCount);
		stageLastPromPopCount = 0;
		PlayerPrefs.SetInt("stageLastPromPopCount", stageLastPromPopCount);


		ratePopCount = 0;
		PlayerPrefs.SetInt("ratePopCount", ratePopCount);
		stageOfferFeePopCount = 0;
		PlayerPrefs.SetInt("stageOfferFeePopCount", stageOfferFeePopCount);
		trainStaminaPopCount = 0;
		PlayerPrefs.SetInt("trainStaminaPopCount", trainStaminaPopCount);

		isPopNewSale = 0;
		PlayerPrefs.SetInt("isPopNewSale", isPopNewSale);

		isPopSpinDaily = 0;
		PlayerPrefs.SetInt("isPopSpinDaily", isPopSpinDaily);

		isPopRmAdv = 0;
		PlayerPrefs.SetInt("isPopRmAdv", isPopRmAdv);
		// A new day also restores the free spin and allows the video spin popup again.
		LucySpinDataManager.GetInstance().ResetFreeSpin();
		LucySpinDataManager.GetInstance().ResetPopVideoSpin();
		PlayerPrefs.Save();
	}

	public void SetPopLimit ()
	{
		// Allows 2 rate popups a day for the first four resets, then 1.
		if (popRefreshCount <= 3) {
			// 前四天
			ratePopTotal = 2;
		} else {
			ratePopTotal = 1;
		}
	}

	/// <summary>
	/// 玩家已经弹过第一次首冲弹窗
	/// </summary>
	public void FirstPurchasePop ()
	{
		isPopFirstPurchase = 1;
		PlayerPrefs.SetInt ("isPopFirstPurchase", isPopFirstPurchase);
		PlayerPrefs.Save ();
	}

	public void AddRatePop ()
	{
		ratePopCount ++;
		PlayerPrefs.SetInt ("ratePopCount", ratePopCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// 是否弹评分窗口
	/// </summary>
	/// <returns><c>true</c>, if pop rate was ised, <c>false</c> otherwise.</returns>
	public bool IsPopRate ()
	{
		// Once isLike is set, the rate popup never shows again.
		if (isLike == 0 && ratePopCount < ratePopTotal) {
			return true;
		}
		return false;
	}

	public static	int stageLastPromPoTotal = 1;
	public void AddStageLastPromPop ()
	{
		stageLastPromPopCount ++;
		PlayerPrefs.SetInt ("stageLastPromPopCount", stageLastPromPopCount);
		PlayerPrefs.Save ();
	}



	public bool IsPopStageLastProm ()
	{
		if (stageLastPromPopCount < stageLastPromPoTotal) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 是否弹免费能量提醒窗口
	/// </summary>
	/// <returns><c>true</c>, if pop energy was ised, <c>false</c> otherwise.</returns>
	public bool IsPopEnergy ()
	{
		// Shown only when unlimited energy is not owned and strength is zero or below.
		if (!GameSDKManager.GetInstance ().GetIapIns ().IsUnlimitSaled ()
			&& energyPopCount < energyPopTotal
			&& GameDataManager.strenth <= 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 是否弹免费双倍提醒窗口
	/// </summary>
	/// <returns><c>true</c>, if pop double was ised, <c>false</c> otherwise.</returns>
	public bool IsPopDouble ()
	{
		if (!GameSDKManager.GetInstance ().GetIapIns ().IsDoubleSaled () && doubleRewardPopCount < doubleRewardPopTotal) {
			return true;
		}
		return false;
	}


	/// <summary>
	/// Determines whether this instance is pop failed equip.
	/// </summary>
	/// <returns><c>true</c> if this instance is pop failed equip; otherwise, <c>false</c>.</returns>
	public bool IsPopFailedEquip ()
	{
		if (GameDataManager.gameFailedTime >= GameConfig.failtimeToPush && failedEquipPopCount < failedEquipPopTotal) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Determines whether this instance is pop daily.
	/// </summary>
	/// <returns><c>true</c> if this instance is pop daily; otherwise, <c>false</c>.</returns>
	public bool IsPopDaily ()
	{
		if (popDailyCount < 1) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds the pop daily count.
	/// </summary>
	public void AddPopDailyCount ()
	{
		popDailyCount ++;
		PlayerPrefs.SetInt ("popDailyCount", popDailyCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Adds the double reward pop.
	/// </summary>
	public void AddDoubleRewardPop ()
	{
		doubleRewardPopCount ++;
		PlayerPrefs.SetInt ("doubleRewardPopCount", doubleRewardPopCount);
		PlayerPrefs.Save ();
	}
		
	/// <summary>
	/// Determines whether this instance is pop stage fee offer.
	/// </summary>
	/// <returns><c>true</c> if this instance is pop stage fee offer; otherwise, <c>false</c>.</returns>
	public bool IsPopStageFeeOffer ()
	{
		// stageOfferFeePopCount is a state: 0 means not popped, 1 means popped so the button
		// shows, and 2 means sold.
		if (stageOfferFeePopCount == 0) {
			return true;
		}
		return false;
	}

	public bool IsShowStageFeeBtn ()
	{
		if (stageOfferFeePopCount == 1) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Determines whether this instance is pop train stamina.
	/// </summary>
	/// <returns><c>true</c> if this instance is pop train stamina; otherwise, <c>false</c>.</returns>
	public bool IsPopTrainStamina()
	{
		if (trainStaminaPopCount < trainStaminaTotal) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds the energy pop.
	/// </summary>
	public void AddEnergyPop ()
	{
		energyPopCount ++;
		PlayerPrefs.SetInt ("energyPopCount", energyPopCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Sets the rate.
	/// </summary>
	public void SetRate ()
	{
		isLike = 1;
		PlayerPrefs.SetInt ("isLike", isLike);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Adds the energy button pop count.
	/// </summary>
	public void AddEnergyBtnPopCount ()
	{
		energyBtnPopCount ++;
		PlayerPrefs.SetInt ("energyBtnPopCount", energyBtnPopCount);
		PlayerPrefs.Save ();
	}


	/// <summary>
	/// Adds the failed equip count.
	/// </summary>
	public void AddFailedEquipCount ()
	{
		failedEquipPopCount ++;
		PlayerPrefs.SetInt ("failedEquipPopCount", failedEquipPopCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Determines whether this instance is energy button pop.
	/// </summary>
	/// <returns><c>true</c> if this instance is energy button pop; otherwise, <c>false</c>.</returns>
	public bool IsEnergyBtnPop ()
	{
		if (energyBtnPopCount < energyBtnPopTotal) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds the double button pop count.
	/// </summary>
	public void AddDoubleBtnPopCount ()
	{
		doubleBtnPopCount ++;
		PlayerPrefs.SetInt ("doubleBtnPopCount", doubleBtnPopCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Sets the stage offer fee pop.
	/// </summary>
	public void SetStageOfferFeePop ()
	{
		stageOfferFeePopCount = 1;
		PlayerPrefs.SetInt ("stageOfferFeePopCount", stageOfferFeePopCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Adds the train stamina pop.
	/// </summary>
	public void AddTrainStaminaPop ()
	{
		trainStaminaPopCount ++;
		PlayerPrefs.SetInt ("trainStaminaPopCount", trainStaminaPopCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Sets the stage fee offer fee saled.
	/// </summary>
	public void SetStageFeeOfferFeeSaled ()
	{
		stageOfferFeePopCount = 2;
		PlayerPrefs.SetInt ("stageOfferFeePopCount", stageOfferFeePopCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Determines whether this instance is double button pop.
	/// </summary>
	/// <returns><c>true</c> if this instance is double button pop; otherwise, <c>false</c>.</returns>
	public bool IsDoubleBtnPop ()
	{
		if (doubleBtnPopCount < doubleBtnPopTotal) {
			return true;
		}
		return false;
	}



	/// <summary>
	/// 检查是否可以弹出弹窗按钮
	/// </summary>
	/// <returns><c>true</c>, if pop button showed was popped, <c>false</c> otherwise.</returns>
	public bool IsPopBtnShowing ()
	{
		if (popTrainBtnStartTime == string.Empty) {
			return false;
		}
		// Parses the stored string in the current culture; it throws if the string does not parse.
		TimeSpan timeSpan = TimeManager.GetInstance().Now() - Convert.ToDateTime(popTrainBtnStartTime);
		float timeSpace = (float)timeSpan.TotalSeconds;
		// True until 108000 seconds, which is 30 hours, have passed since the start time.
		if (timeSpace < popBtnLastTime) {
			return true;
		}
		return false;
	}

	public	float GetPopBtnLeftTime ()
	{
		
		// No empty check here; call it only when IsPopBtnShowing's start time is set.
		TimeSpan timeSpan = TimeManager.GetInstance().Now() - Convert.ToDateTime(popTrainBtnStartTime);
		return popBtnLastTime - (float)timeSpan.TotalSeconds;
	}

	/// <summary>
	/// 是否弹出宝箱指引
	/// </summary>
	public void PopChestGuid ()
	{
		isPopChestGuid = 1;
		PlayerPrefs.SetInt ("isPopChestGuid", isPopChestGuid);
		PlayerPrefs.Save ();
	}


	/// <summary>
	/// 是否弹出引导卷轴指引
	/// </summary>
	public void PopRushGuid ()
	{
		isPopRushGuid = 1;
		PlayerPrefs.SetInt ("isPopRushGuid", isPopRushGuid);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// 是否可以减少宝箱时间
	/// </summary>
	public bool IsCanReduceChestTime ()
	{
		if (reduceChestTimeCount < reduceChestTimeTotal) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 减少宝箱弹出次数
	/// </summary>
	public void AddReduceChestTimeCount ()
	{
		reduceChestTimeCount ++;
		PlayerPrefs.SetInt ("reduceChestTimeCount", reduceChestTimeCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Sets the pop new sale.
	/// </summary>
	public void SetPopNewSale()
	{
		isPopNewSale = 1;
		PlayerPrefs.SetInt("isPopNewSale", isPopNewSale);
		PlayerPrefs.Save ();

	}


	/// <summary>
	/// Sets the pop spin.
	/// </summary>
	public void SetPopSpin ()
	{
		isPopSpinDaily = 1;
		PlayerPrefs.SetInt ("isPopSpinDaily", isPopSpinDaily);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Adds the rm adv pop.
	/// </summary>
	public void AddRmAdvPop ()
	{
		// Despite the name this is a counter, capped by maxPopRmAdv at 5, and reset daily.
		isPopRmAdv ++;
		PlayerPrefs.SetInt ("isPopRmAdv", isPopRmAdv);
		PlayerPrefs.Save ();

	}

	public bool CanPopRmAdv()
	{
		if (isPopRmAdv < maxPopRmAdv) {
			return true;
		}
		return false;
	}
}
