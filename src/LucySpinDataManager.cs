using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// Lazily created singleton holding the lucky-wheel state; ReadConf must run before any spin or
/// GetSpinData call, or the lists are null.
/// </summary>
public class LucySpinDataManager
{

	private	static LucySpinDataManager instance = null;

	/*---------------------数据--------------------- */
	private List<SpinData> spinDatas = null;
	// 免费转盘
	private List<int> freeSpins= null;
	//vip转盘
	private List<int>  vipSpins =null;

	// 视频倒计时
	public const float videoSpinCd = 8;

	public int isFirstSpin;
	public int isFirstVipSpin;

	// 检测是否可以免费转盘
	public int canFreeSpin = 1;
	// 是否弹出免费转盘
	public int isPopVideoSpin = 1;

	//检查是否可以视频转盘
	// 上次转盘时间
	public string videoSpinTime = string.Empty;


	public int bigPrizeAdd = 0;	


	private SpinType spinType = SpinType.free;
	// 记录转盘结果
	private	int spinResult = -1;

	public const int epicEquipNeedWhenNotOwned =20;
	public const int epicEquipeedWhenOwned = 10;
	/*--------------------外部调用------------------- */
	protected LucySpinDataManager ()
	{
	}

	public static	LucySpinDataManager GetInstance ()
	{
		if (instance == null) {
			instance = new LucySpinDataManager ();
		}
		return instance;
	}


	/// <summary>
	/// 初始化
	/// </summary>
	public void Init ()
	{
		LoadLocalData ();
	}

	/// <summary>
	/// Reads the conf.
	/// </summary>
	public void ReadConf ()
	{
		// Ids are 1-based and must equal their position plus one in spinDatas, since lookups use
		// id - 1.
		spinDatas = JsonUtil.ParsLuckySpinDatas ();
		freeSpins = new List<int>();
		vipSpins =new List<int>();
		for (int i = 0; i < spinDatas.Count; i++) {
			if (spinDatas[i].type == SpinType.free) {
				freeSpins.Add (spinDatas[i].id);
			} else {
				vipSpins.Add (spinDatas[i].id);
			}
		}
	}

	/// <summary>
	/// Loads the local data.
	/// </summary>
	public void LoadLocalData ()
	{
		canFreeSpin = PlayerPrefs.GetInt ("canFreeSpin", 1);
		// The fallback here is 0, not the field's initial 1, so a fresh install can pop the video
		// spin.
		isPopVideoSpin = PlayerPrefs.GetInt ("isPopVideoSpin", 0);

		videoSpinTime = PlayerPrefs.GetString("videoSpinTime");
		isFirstSpin = PlayerPrefs.GetInt("isFirstSpin", 1);
		isFirstVipSpin = PlayerPrefs.GetInt ("isFirstVipSpin", 1);

		bigPrizeAdd = PlayerPrefs.GetInt("bigPrizeAdd", 0);
	}

	/// <summary>
	/// Sets the frist spin.
	/// </summary>
	public void SetFristSpin ()
	{
		isFirstSpin = 0;		
		PlayerPrefs.SetInt("isFirstSpin", isFirstSpin);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Sets the frist vip spin.
	/// </summary>
	public void SetFristVipSpin ()
	{
		isFirstVipSpin = 0;
		PlayerPrefs.SetInt ("isFirstVipSpin", isFirstVipSpin);
		PlayerPrefs.Save ();
	}
	/// <summary>
	/// 是否能进行视频转盘
	/// </summary>
	/// <returns><c>true</c>, if can video spin was ised, <c>false</c> otherwise.</returns>
	public bool IsCanVideoSpin ()
	{
		// Null or empty means no video spin was ever recorded, so there is no cooldown to wait
		// out.
		if (videoSpinTime == null) {
			return true;
		}
		if (videoSpinTime == string.Empty) {
			return true;
		}
		float leftTime = TimeManager.GetInstance().GetLeftTime(videoSpinTime, videoSpinCd);
		if (leftTime <= 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sets the video cd.
	/// </summary>
	public void SetVideoCd ()
	{
		// Stored as text in the device's current culture; GetLeftTime must parse it back in the
		// same format.
		videoSpinTime = TimeManager.GetInstance().Now().ToString();
		PlayerPrefs.SetString("videoSpinTime", videoSpinTime);
		PlayerPrefs.Save();
	}


	/// <summary>
	/// Resets the free spin.
	/// </summary>
	public void ResetFreeSpin ()
	{
		canFreeSpin = 1;
		PlayerPrefs.SetInt ("canFreeSpin", canFreeSpin);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Resets the pop video spin.
	/// </summary>
	public void ResetPopVideoSpin ()
	{
		isPopVideoSpin = 0;

		PlayerPrefs.SetInt ("isPopVideoSpin", isPopVideoSpin);
		PlayerPrefs.Save ();
	}


	public void PopFreeSpin()
	{
		isPopVideoSpin = 1;
		PlayerPrefs.SetInt ("isPopVideoSpin", isPopVideoSpin);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Uses the free spin.
	/// </summary>
	public void UsFreeSpin ()
	{
		canFreeSpin = 0;
		PlayerPrefs.SetInt ("canFreeSpin", canFreeSpin);
		PlayerPrefs.Save ();
	}


	public void ResetBigPrizeAdd()
	{
		bigPrizeAdd = 0;
		PlayerPrefs.SetInt("bigPrizeAdd", bigPrizeAdd);
		PlayerPrefs.Save();
	}

	public void BigPrizeAdd()
	{
		bigPrizeAdd ++;
		PlayerPrefs.SetInt("bigPrizeAdd", bigPrizeAdd);
		PlayerPrefs.Save();
	}

	// 检查二名武器是否获得
	public bool IsDrawBigPirze ()
	{
		if (EquipDataManager.IsOwnedEquip(GetSpinData(SpinType.vip, 0).awardId)) {
			if (bigPrizeAdd >= epicEquipeedWhenOwned) {
				ResetBigPrizeAdd();
				return true;
			}
		} else {
			if (bigPrizeAdd >= epicEquipNeedWhenNotOwned) {
				ResetBigPrizeAdd();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Counts this spin first, then checks, so with the vip big prize owned the 10th call returns true.
	/// </summary>
	public bool CheckMustBigPrize()
	{
		BigPrizeAdd();
		return IsDrawBigPirze();
	}

	/// <summary>
	/// 是否可以免费转盘
	/// </summary>
	/// <returns><c>true</c>, if free spin was caned, <c>false</c> otherwise.</returns>
	public bool CanFreeSpin ()
	{
		if (canFreeSpin == 1) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 是否可以弹出视频界面
	/// </summary>
	/// <returns><c>true</c>, if pop video spin was caned, <c>false</c> otherwise.</returns>
	public bool CanPopVideoSpin ()
	{
		if (isPopVideoSpin == 0) {
			return true;
		} 
		return false;
	}

	/// <summary>
	/// 获取指定转盘类型以及对应的转盘数据
	/// </summary>
	/// <returns>The spin data.</returns>
	/// <param name="type">Type.</param>
	/// <param name="index">Index.</param>
	public SpinData GetSpinData (SpinType type, int index)
	{
		if (type == SpinType.free) {
			// The index is a position in freeSpins, which is mapped to an id and then to spinDatas
			// via id - 1.
			return spinDatas [freeSpins [index] - 1];
		} else {
			return spinDatas [vipSpins [index] - 1];
		}
	}

	/// <summary>
	/// 获取当前奖品数据
	/// </summary>
	/// <returns>The current spin data.</returns>
	public SpinData GetCurSpinData ()
	{
		if (spinType == SpinType.free) {
			// Valid only after one of the spin methods has set spinResult; at -1 this indexes out
			// of range.
			return spinDatas [freeSpins [spinResult] - 1];
		} else {
			return spinDatas [vipSpins [spinResult] - 1];
		}
	}

	/// <summary>
	/// 视频转盘
	/// </summary>
	/// <returns>The video spin.</returns>
	public int FirstVideoSpin ()
	{
		spinType = SpinType.free;
		spinResult = 0;
		return spinResult;
	}

	/// <summary>
	/// 免费转盘
	/// </summary>
	/// <returns>The spin.</returns>
	public int FreeSpin ()
	{
		spinType = SpinType.free;
		// A roll from 1 to 1000; prop must be cumulative and ascending, e.g. 300, 700, 1000 gives
		// 30%, 40% and 30%.
		int rate = UnityEngine.Random.Range (1, 1001);
		// 必然从第0开始
		spinResult = 0;
		for (int i = 0; i < freeSpins.Count; i++) {
			if (rate <= spinDatas [freeSpins [i] - 1].prop) {
				break;
			}
			// If the last prop is below 1000, a high roll ends at freeSpins.Count, which is past
			// the last slot.
			spinResult++;
		}
		return spinResult;
	}

	public int FirstVipSpin ()
	{

		// Fixed slot for the first VIP spin; the VIP list needs at least 10 entries.
		spinResult = 9;
		spinType = SpinType.vip;
		return spinResult;
	}

	public int VipSpinBigPrize()
	{
		spinResult = 0;
		spinType = SpinType.vip;
		return spinResult;
	}

	/// <summary>
	/// vip转盘
	/// </summary>
	/// <returns>The spin.</returns>
	public int VipSpin ()
	{
		int rate = UnityEngine.Random.Range (1, 1001);
		
		spinResult = 0;
		spinType = SpinType.vip;
		for (int i = 0; i < vipSpins.Count; i++) {
			if (rate <= spinDatas [vipSpins [i] - 1].prop) {
				break;
			}
			spinResult++;
		}
		return spinResult;
	}

	/// <summary>
	/// 获取视频发送剩余时间
	/// </summary>
	/// <returns>The video lef time.</returns>
	public float GetVideoLefTime ()
	{
		// A null time is not caught here, unlike in IsCanVideoSpin.
		if (videoSpinTime == string.Empty) {
			return 0;
		}
		float leftTime = TimeManager.GetInstance().GetLeftTime(videoSpinTime, videoSpinCd);
		if (leftTime <= 0) {
			leftTime = 0;
		}
		return leftTime;
	}

	/// <summary>
	/// Gets the video cd string.
	/// </summary>
	/// <returns>The video cd string.</returns>
	public string GetVideoCdString ()
	{
		float leftTime = GetVideoLefTime ();

		return TimeManager.CalCutdownTimeString(leftTime, string.Empty);
	}


	/// <summary>
	/// 是否可以弹出视频转盘右上角
	/// </summary>
	/// <returns><c>true</c>, if pop video border was caned, <c>false</c> otherwise.</returns>
	public bool CanPopVideoBorder ()
	{
		// Shows only when the free spin is used up, no video popup has run today, the cooldown is
		// over and the SDK reports a video.
		if (CanPopVideoSpin() && !CanFreeSpin()
			&& GetInstance().IsCanVideoSpin()
			&& GameSDKManager.s_instance.CanShowVideo() != 0) {
			return true;
		} 
		return false;
	}
}
