/*
 * Drives the main menu screen. Each time it is enabled, it sets the mode buttons for online or
 * offline and for their unlock stage, sets up the free-cash video button and starts the league
 * timer loops. One frame later it shows at most one popup, picked by priority. Button handlers set
 * GameDataManager.gameMode before pushing a selection canvas or loading a scene. The bools
 * isSetFlag, isPlayGift and isClickMiniGame act as click locks that delayed coroutines release,
 * and isSetCd records which of the ad button's two layouts is showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class MenuUiManager : MonoBehaviour
{
		public GameObject palMask;

		public Button btnMusicInSet;

		public Button btnSoundInSet;

		public Button btnTrain;

		public Button btnMissions;

		public Button btnOlympics;

		public Button btnAdv;

		public Button btnPrize;

		public Button btnEquipShop;

		public Button btnOffline;

		public Button btnGiftBox;

		public Button btnClassic;

		public Button btnBattle;

		public Button btnMinigame;

		public TopUiManager topUiManager;

		public BottomManager bottomManager;

		public SignUi signUi;

		public Image palProtected;

		public GameObject btmTrainingGuid;

		public Button btnSetting;

		public FreeEquipGuid freeEquipGuid;

		public LeagueTimer leagueTimer;


		public GiftPopControl giftPopControl;
        
		public ChestGuid chestGuid;

		public RushGuid rushGuid;

		public ClassicGuid classicGuid;

        public TrainGuid trainGuid;

		public BattleGuid battleGuid;

		public IapLostPop iapLostPop;

		public CoinsShopUi coinsShopUi;

		/// <summary>
		/// Set by clickBtnTestTween and destroyed by FadeOutFinish when that tween ends.
		/// </summary>
		Text txtTest;

		/// <summary>
		/// Countdown text under the ad button; SetAdvForCoin looks it up, so it must run before
		/// CheckAdvCoinCD, CheckAdvForCoin or ClickBtnAdvEnd write to it.
		/// </summary>
		Text txtCDForAdv;

		/// <summary>
		/// True while the ad button shows its cooldown layout (imgCdBtm on, imgNoCdBtm off);
		/// CheckAdvForCoin compares it with CDManager so layouts and the effect animation only
		/// change when the cooldown state flips.
		/// </summary>
		bool isSetCd = false;
		/// <summary>
		/// Filled by InitParticles with the effect objects under the mode buttons and the
		/// free-equip badge, then handed to UIBaseManager.
		/// </summary>
		public List<GameObject> particleList;
		/// <summary>
		/// Click lock for ClickBtnFlag, cleared one second later by ReleaseFlagLock and also reset
		/// in UiInit.
		/// </summary>
		bool isSetFlag = false;
		/// <summary>
		/// Click lock for ClickBtnPrize, cleared 1.5 s later by ReleasePlayPrize and also reset in
		/// UiInit.
		/// </summary>
		bool isPlayGift = false;
		/// <summary>
		/// Video availability cached by CheckAdvReady and CheckHasAdv; CheckAdvCoinCD shows or
		/// hides the ad button from this value instead of asking the SDK again.
		/// </summary>
		bool isVedioReady =false;
		/// <summary>
		/// Click lock for ClickBtnMiniGame, cleared 1.5 s later by ReleaseMinigame.
		/// </summary>
		bool isClickMiniGame = false;
		/// <summary>
		/// Unity calls this every time the object is activated, so every refresh and coroutine in
		/// UiInit starts again on each return to the menu.
		/// </summary>
		private void OnEnable ()
		{
			UiInit ();
		}
		private void OnDisable()
		{
			UIBaseManager.OnDisableProc();
		}

		/// <summary>
		/// Called once per UiInit. It caches the countdown text, loads the effect frames and shows
		/// the button only when the SDK reports a video type other than 0. During cooldown it shows
		/// the countdown layout, stops the effect and sets isSetCd; otherwise it shows the ready
		/// layout and plays the effect. The countdown text is written even when the button is
		/// hidden.
		/// </summary>
		private void SetAdvForCoin()
		{
			txtCDForAdv = btnAdv.transform.Find("imgCdBtm").Find ("txtCutdown").GetComponent<Text> ();
			btnAdv.transform.Find ("txtReward").GetComponent<Text> ().text = "Free Cash!";
			SpriteAnimation btnAdvAnimation = btnAdv.transform.Find ("imgEffect").GetComponent<SpriteAnimation> ();
			btnAdvAnimation.InitSpriteFrame (SpriteFrameManager.advSpriteFrame);
			int videoType = GameSDKManager.s_instance.CanShowVideo ();
			if (videoType != 0) {
				btnAdv.gameObject.SetActive (true);
				if (CDManager.IsAdvGoldInCD()) {
					// CheckCDForAdvGold can end the cooldown, so interactable is read again after
					// it instead of being set straight to false.
					CDManager.CheckCDForAdvGold ();
					btnAdv.interactable = !CDManager.IsAdvGoldInCD ();
					btnAdv.transform.Find ("imgCdBtm").gameObject.SetActive (true);
					btnAdv.transform.Find ("imgNoCdBtm").gameObject.SetActive (false);
					isSetCd = true;
					btnAdvAnimation.stop ();
				} else {
					btnAdv.transform.Find ("imgCdBtm").gameObject.SetActive (false);
					btnAdv.transform.Find ("imgNoCdBtm").gameObject.SetActive (true);
					isSetCd = false;
					btnAdvAnimation.play ();
				}
			} else {
				btnAdv.gameObject.SetActive (false);
			}
			float timeSpan = CDManager.CalSurplusTimeForAdvTime ();
			txtCDForAdv.text = CDManager.TransToDataTime(timeSpan);
		}

		/// <summary>
		/// Shows the ad button and refreshes its countdown only when the cached isVedioReady is
		/// true; otherwise it hides the button and returns false, which makes CheckAdvForCoin skip
		/// all of its cooldown handling.
		/// </summary>
		private bool CheckAdvCoinCD()
		{
			if (isVedioReady) {
				btnAdv.gameObject.SetActive (true);
				float timeSpan = CDManager.CalSurplusTimeForAdvTime ();
				txtCDForAdv.text = CDManager.TransToDataTime (timeSpan);
				return true;
			} else {
				btnAdv.gameObject.SetActive (false);
			}
			return false;
		}

		/// <summary>
		/// After the delay it picks the prize button's layout. The free layout shows how many free
		/// plays remain. The paid layout shows GameConfig.payForGiftGameOnce as the price and,
		/// while free plays remain but are on cooldown, the time until the next one.
		/// </summary>
		IEnumerator SetPrizeButton(float delay)
		{
			yield return new WaitForSeconds (delay);
			GameObject pay = btnPrize.transform.Find ("pay").gameObject;
			GameObject free = btnPrize.transform.Find ("free").gameObject;
			if (CDManager.CanPrizeFree ()) {
				free.SetActive (true);
				pay.SetActive (false);
				Text txtFreeTime = free.transform.Find ("btmFreeTime").Find ("txtFreeTime").GetComponent<Text> ();
				txtFreeTime.text = CDManager.GetFreeCount ().ToString ();
			} else {
				free.SetActive (false);
				pay.SetActive (true);


				Text price = pay.transform.Find ("txtPrice").GetComponent<Text> ();
				price.text = GameConfig.payForGiftGameOnce.ToString();
				Text txtFreeTime = pay.transform.Find ("txtFreeTime").GetComponent<Text> ();
				// With no free plays left (a count of 0 or below), the free-time text and its
				// label are both hidden.
				if (CDManager.GetFreeCount () <= 0) {
					txtFreeTime.gameObject.SetActive (false);
					pay.transform.Find ("txtFreeDesc").gameObject.SetActive (false);
				} else {
					txtFreeTime.gameObject.SetActive (true);
					pay.transform.Find ("txtFreeDesc").gameObject.SetActive (true);
					txtFreeTime.text = CDManager.GetPrizeCdTime();
				}
			}
		}

		/// <summary>
		/// Writes the train button's strength label, then starts itself again with a 0.5 s delay,
		/// so one start keeps it updating every half second. An unlimited purchase shows +∞;
		/// otherwise a strength of 7 with a threshold of 30 reads 7/30.
		/// </summary>
		IEnumerator SetTrainStrenth(float delay)
		{
			yield return new WaitForSeconds (delay);
			if (GameSDKManager.GetInstance ().GetIapIns ().IsUnlimitSaled ()) {
				btnTrain.transform.Find ("imgStrength").Find ("Text").GetComponent<Text> ().text = "+∞";
			} else {
				btnTrain.transform.Find ("imgStrength").Find ("Text").GetComponent<Text> ().text = GameDataManager.strenth + "/" + GameConfig.maxStrenthRestroeThreshold;
			}
			StartCoroutine (SetTrainStrenth (0.5f));
		}
		/// <summary>
		/// DoRefreshOnline runs before CheckModeBtnUnlock, so the lock check decides the final
		/// interactable state of the classic and rush buttons. SetAdvForCoin caches txtCDForAdv
		/// before any other code writes to it. Popups wait one frame through CheckPop, and the
		/// palProtect cover is hidden after 0.5 s.
		/// </summary>
		private void UiInit ()
		{
			if (GameConfig.isTestInAndrior) {
				GameSDKManager.s_instance.HideBannerForce ();
			}
			// Clearing the click locks here keeps a lock from staying set when its releasing
			// coroutine never finished.
			isSetFlag = false;
			isPlayGift = false;
			UIBaseManager.UiInit ();
			DoRefreshOnline ();
			CheckModeBtnUnlock ();
            if (GameConfig.platformType == PlatformType.andirodRelease) {
				UIBaseManager.ShowBanner ();
            }
			CheckSetFlag ();
			SetAdvForCoin ();
			leagueTimer.CheckLeagueRankRefreshLoop (5);
			leagueTimer.CheckLeagueSeasonFinishLoop (2f);
			StartCoroutine (UIBaseManager.HideObjDelay (0.5f, transform.Find ("palProtect").gameObject));
			StartCoroutine (InitSignDelay ());
			StartCoroutine (CheckPop());
		}

		/// <summary>
		/// The one-frame wait lets the rest of UiInit and this frame's enable work finish before
		/// PopOnlyOne decides what to show.
		/// </summary>
		IEnumerator CheckPop ()
		{
				yield return null;
				PopOnlyOne ();
		}

		/// <summary>
        /// 弹窗触发机制
        /// 1. 联网状态下，先判断联赛周结算和内购丢单，如果有则不再弹其他窗
        /// 2. 单机模式最高优先级训练新手引导
        /// 3. 联机模式的触发机制
        ///    a 判断有无解锁弹窗和新手引导
        ///    b 如果都没有，判断每日转盘弹窗
        ///    c 如果前两步都不满足，则弹出礼包
        /// </summary>
		private void PopOnlyOne()
		{
            // Online state is read once, so both online branches below use the same answer even if
            // the connection changes during the checks.
            bool isOnline = NetManager.GetInstance().CanPlayOnline();
			if (isOnline)
			{
				bool isCheck = LeagueLevDataManager.GetInstance().IsLeagueWeekFinish();
				if (isCheck)
				{
					return;
				}
				// A true result from either the league-week check or this check ends the method,
				// so nothing else opens on this visit.
				isCheck = iapLostPop.CheckHasIapLost();
				if (isCheck)
				{
					return;
				}
			}
            bool isCheckSingle = CheckSingleModeGuid();
            if(isCheckSingle)
            {
                    return; //单机模式新手引导
            }
            if (isOnline)
            {
                // Both checks run before the test, so the guide check still runs even when an
                // unlock popup was just pushed.
                bool isCheckOnlineGuidUnlock = CheckMultiModeUnlockPop();
                bool isCheckOnlineGuid = CheckMultiModeGuid();
                if(isCheckOnlineGuidUnlock || isCheckOnlineGuid)
                {
                        return;//多模式解锁新手引导
                }
                // The daily spin is tried only when no unlock popup or guide applies, and the gift
                // popup only when the spin was not shown.
                if (CheckSpinPop())
                {
                    return;
                }
                giftPopControl.Pop();
            }
		}

		private bool CheckModeUnlock1()
		{
			return false;
		}

		private bool CheckSingleModeGuid()
		{
			if (trainGuid.CheckHasTrainGuid())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// With guidMode 0, a battle guide ends the check. With any other guidMode, PlayBatttleGuid
		/// is called whenever isUnlockBattle is not 3, and the check goes on. The chest, rush and
		/// classic guides are then tried in that order, stopping at the first that reports one.
		/// </summary>
		private bool CheckMultiModeGuid()
		{
            if(GameConfig.guidMode == 0)
            {
                if(battleGuid.CheckHasGuid())
                {
                    return true;
                }
            } else {
				if (GameDataManager.isUnlockBattle != 3)
				{
					GameDataManager.PlayBatttleGuid();
				}
			}

			if(chestGuid.CheckHasChestGuid())
			{
				return true;
			}
			if(rushGuid.CheckHasRushGuid())
			{
				return true;
			}

			if(classicGuid.CheckHasClassicGuid())
			{
				return true;
			}
            
            return false;
		}

        /// <summary>
        /// An isPopSpinDaily of 0 opens the spin border and then calls SetPopSpin. Returning true
        /// tells PopOnlyOne to open nothing else.
        /// </summary>
        private bool CheckSpinPop()
        {
            if (PopDataManager.GetInstance().isPopSpinDaily == 0)
            {
                PopSpinDaily();
                PopDataManager.GetInstance().SetPopSpin();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Subscribing ReceiveAwardCallback before Init lets the top bar's gold and diamond totals
        /// redraw when a spin reward is taken.
        /// </summary>
        private void PopSpinDaily()
        {
            GameObject newBorderSrc = UIBaseManager.PushANewBorder("minigame/SpinBorder", null, BorderShowMode.scaleUp);
            SpinControl spinControl = newBorderSrc.GetComponent<SpinControl>();
            spinControl.receiveSpinReward += ReceiveAwardCallback;
            spinControl.Init();
        }

		/// <summary>
		/// Rush is checked before classic and the first true wins, so at most one unlock border is
		/// pushed per call.
		/// </summary>
		private bool CheckMultiModeUnlockPop()
        {
            bool isCheck = CheckRushUnlockPop();
            if (isCheck)
            {
                return true;
            }
            isCheck = CheckClassicUnlockPop();
            if (isCheck)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// isUnlockRush works as a stage. At 1, it calls UnlockRushGuid, redraws the button lock
        /// and pushes the unlock border. At 2 with rushPlayCount 0, it returns true without showing
        /// anything, which still stops PopOnlyOne from opening the spin or gift. At 2 with plays
        /// recorded, it calls PlayRushGuid and lets the checks continue. Any other value does
        /// nothing.
        /// </summary>
        private bool CheckRushUnlockPop()
        {
            if (GameDataManager.isUnlockRush == 1){
                GameDataManager.UnlockRushGuid();
                CheckRushBtnUnlock();
                UIBaseManager.PushANewBorder("multigame/UnlockRushBorder", null, BorderShowMode.scaleUp);
                return true;
            }
            if(GameDataManager.isUnlockRush == 2)
            {
                if(GameDataManager.rushPlayCount == 0)
                {
                    return true;
                }
                GameDataManager.PlayRushGuid();
                return false;
            }
            return false;
        }

        /// <summary>
        /// Same staging as CheckRushUnlockPop, using isUnlockClassic and classicPlayCount.
        /// </summary>
        private bool CheckClassicUnlockPop()
        {
			if (GameDataManager.isUnlockClassic == 1){
				GameDataManager.UnlockClassicGuid();
				CheckClassicBtnUnlock();
				UIBaseManager.PushANewBorder("multigame/UnlockClassicBorder", null, BorderShowMode.scaleUp);
				return true;
			}
			if(GameDataManager.isUnlockClassic == 2)
			{
				if(GameDataManager.classicPlayCount == 0)
				{
					return true;
				}
				GameDataManager.PlayClassicGuid();
				return false;
			}
			return false;
        }

		private void CheckModeBtnUnlock()
		{
			CheckClassicBtnUnlock();
			CheckRushBtnUnlock();
		}

		/// <summary>
		/// The lock panel is found under the button's parent, while the unlock panel is a child of
		/// the button itself. Stage 2 or higher counts as unlocked, and the button is clickable
		/// only while online. Below 2, the lock panel shows the GameConfig.classicUnlock value and
		/// the button stays disabled.
		/// </summary>
		private void CheckClassicBtnUnlock()
		{
			Transform palLock = btnClassic.transform.parent.Find ("palLock");
			Transform palUnlock = btnClassic.transform.Find ("palUnlock");
			if (GameDataManager.isUnlockClassic >= 2) {
				palLock.gameObject.SetActive (false);
				palUnlock.gameObject.SetActive (true);
				if (NetManager.GetInstance().CanPlayOnline()) {
					btnClassic.interactable = true;
				} else {
					btnClassic.interactable = false;
				}
			} else {
				palLock.gameObject.SetActive (true);
				palUnlock.gameObject.SetActive (false);
				palLock.Find ("unLock").Find ("Text").GetComponent<Text> ().text = GameConfig.classicUnlock.ToString ();
				btnClassic.interactable = false;
			}
		}

		/// <summary>
		/// Same as CheckClassicBtnUnlock for btnOlympics, using isUnlockRush and
		/// GameConfig.rushUnlock.
		/// </summary>
		private void CheckRushBtnUnlock()
		{
			Transform palLock = btnOlympics.transform.parent.Find ("palLock");
			Transform palUnlock = btnOlympics.transform.Find ("palUnlock");
			if (GameDataManager.isUnlockRush >= 2) {
				palLock.gameObject.SetActive (false);
				palUnlock.gameObject.SetActive (true);
				if (NetManager.GetInstance().CanPlayOnline()) {
					btnOlympics.interactable = true;
				} else {
					btnOlympics.interactable = false;
				}
			} else {
				palLock.gameObject.SetActive (true);
				palUnlock.gameObject.SetActive (false);
				palLock.Find ("unLock").Find ("Text").GetComponent<Text> ().text = GameConfig.rushUnlock.ToString ();
				btnOlympics.interactable = false;
			}
		}

		/// <summary>
		/// The settings button's marker stays visible until the stored isSetFlag is 1; ClickBtnFlag
		/// is where that stored flag is finished.
		/// </summary>
		private void CheckSetFlag()
		{
			if (GameDataManager.isSetFlag == 1) {
				btnSetting.transform.Find ("imgFlagProc").gameObject.SetActive (false);
			} else {
				btnSetting.transform.Find ("imgFlagProc").gameObject.SetActive (true);
			}
		}

		private IEnumerator InitSignDelay()
		{
				yield return null;
				if (!signUi.CheckSignin()) {
				}
		}
		/// <summary>
		/// Collects the effects by child name, so a renamed child makes Find return null and the
		/// following .gameObject access throw. The list is handed to UIBaseManager and hidden right
		/// away.
		/// </summary>
		private void InitParticles()
		{
			particleList = new List<GameObject> ();
			GameObject tx_gkjs_jbshanguang_huang_btn_1 = btnOlympics.transform.Find ("z_xzanniu_1").gameObject;
			GameObject tx_gkjs_jbshanguang_huang_btn_21 = btnClassic.transform.Find ("z_xzanniu_2").gameObject;
			GameObject tx_gkjs_jbshanguang_huang_btn_3 = btnTrain.transform.Find ("z_xzanniu_3").gameObject;
			GameObject sha4 = btnMissions.transform.Find ("z_xzanniu_4").gameObject;
			GameObject tx_gkjs_jbshanguang_yin3 = freeEquipGuid.transform.Find ("imgEquip").Find ("tx_gkjs_jbshanguang_yin2").gameObject;
			particleList.Add (tx_gkjs_jbshanguang_huang_btn_1);
			particleList.Add (tx_gkjs_jbshanguang_huang_btn_21);
			particleList.Add (tx_gkjs_jbshanguang_huang_btn_3);
			particleList.Add (sha4);
			particleList.Add (tx_gkjs_jbshanguang_yin3);
			UIBaseManager.SetParticles(particleList);
			UIBaseManager.ShowParticles (false);
		}
        
        // Update is called once per frame
		private void Update ()
		{
			// Unity maps the Android back key to Escape, so the hardware back button also goes
			// through UIBaseManager.EspaseProc.
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				UIBaseManager.EspaseProc ();
			}
		}

		/// <summary>
		/// Nothing happens unless CheckAdvCoinCD reports a ready video. During cooldown it switches
		/// to the countdown layout only once, guarded by isSetCd, and updates the text on every
		/// call. When the cooldown is over it switches back and restarts the effect, again only on
		/// the change.
		/// </summary>
		private void CheckAdvForCoin()
		{
			if (!CheckAdvCoinCD())
			{
				return;
			}
			if (CDManager.IsAdvGoldInCD())
			{
				CDManager.CheckCDForAdvGold ();
				if (!isSetCd) {
					btnAdv.interactable = !CDManager.IsAdvGoldInCD ();
					btnAdv.transform.Find ("imgCdBtm").gameObject.SetActive (true);
					btnAdv.transform.Find ("imgNoCdBtm").gameObject.SetActive (false);
					isSetCd = true;
				}
				float timeSpan = CDManager.CalSurplusTimeForAdvTime ();
				txtCDForAdv.text = CDManager.TransToDataTime(timeSpan);
			}
			else
			{
				if (isSetCd) {
					isSetCd = false;
					btnAdv.interactable = !CDManager.IsAdvGoldInCD ();
					btnAdv.transform.Find ("imgCdBtm").gameObject.SetActive (false);
					btnAdv.transform.Find ("imgNoCdBtm").gameObject.SetActive (true);
					SpriteAnimation btnAdvAnimation = btnAdv.transform.Find ("imgEffect").GetComponent<SpriteAnimation> ();
					btnAdvAnimation.play ();
				}
			}
		}

        //客户端自动判断视频是否准备好
		private void CheckAdvReady()
		{
			// Samples the SDK once now; CheckHasAdv then checks again every 2 seconds.
			int videoType = GameSDKManager.s_instance.CanShowVideo ();
			if (videoType != 0) {
				isVedioReady = true;
			} else {
				isVedioReady = false;
			}
			StartCoroutine (CheckHasAdv (2.0f));
		}

		/// <summary>
		/// Restarts itself after each check, so a single start keeps isVedioReady refreshed every 2
		/// seconds from then on.
		/// </summary>
		private IEnumerator CheckHasAdv(float delay)
		{
			yield return new WaitForSeconds (delay);
			int videoType = GameSDKManager.s_instance.CanShowVideo ();
			if (videoType != 0) {
				isVedioReady = true;
			} else {
				isVedioReady = false;
			}
			StartCoroutine (CheckHasAdv (2.0f));
		}



		/// <summary>
		/// A training-guide state of 0 is marked over before the player enters training; gameMode
		/// is set before the train selection canvas is pushed.
		/// </summary>
		public void ClickBtnTrain (string sceneName)
		{
			if(GameDataManager.isGuidTraining == 0)
			{
				GameDataManager.GuidTraingingOver();
			}
			GameDataManager.gameMode = GameMode.train;
			UIBaseManager.PushAndGotoCvs("cvsTrainSelect",true,false);
		}

		public void ClickBtnMission (string sceneName)
		{
			GameDataManager.gameMode = GameMode.mission;
			UIBaseManager.PushAndGotoCvs("cvsMissionSelect",true,false);
		}

		public void ClickBtnSound()
		{
			MusicManager.ChangeSoundEnable ();
			MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		}

		public void ClickBtnMusic()
		{
			MusicManager.ChangeMusicEnable ();
			MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		}

        public void KillSelf(GameObject obj)
        {
            Destroy(obj);
        }

		private void FadeOutFinish()
		{
			Destroy (txtTest.gameObject);
		}


		/// <summary>
		/// Builds a two-second DOTween timeline on the txtTestTween text. In the first second it
		/// slides to local x 0 with InOutBack. In the second, it fades alpha to 0 while a scale to
		/// 3 and a 180-degree rotation run alongside it, both inserted at 1 s. FadeOutFinish then
		/// destroys the text.
		/// </summary>
		public void clickBtnTestTween()
		{
			txtTest = GameObject.Find ("txtTestTween").GetComponent<Text> ();
			Sequence sequence = DOTween.Sequence ()
             .Append(txtTest.rectTransform.DOLocalMoveX(0, 1).SetUpdate(true).SetEase(Ease.InOutBack))
             .Append(txtTest.DOFade(0, 1).SetEase(Ease.Linear).OnComplete(this.FadeOutFinish))
             .Insert(1, txtTest.rectTransform.DOScale(3, 1).SetEase(Ease.Linear))
             .Insert(1, txtTest.rectTransform.DORotate(Vector3.forward * 180, 1).SetEase(Ease.Linear))
                .OnComplete(FadeOutFinish);
		}


		public void ClickBtnSetting()
		{
			//如果一直点设置按钮也给去掉红色的标签
			btnSetting.transform.Find ("imgFlagProc").gameObject.SetActive (false);
			// The settings border is given topUiManager through Init right after it is pushed.
			GameObject tempObj = UIBaseManager.PushANewBorder ("common/SettingBorder", null, BorderShowMode.flyFromTop);
			tempObj.GetComponent<SettingBorder> ().Init (topUiManager);
		}

		/// <summary>
		/// Acts only while isBottomBan is set and clears it before popping the border, so a second
		/// call in a row does nothing.
		/// </summary>
		public void ClickCloseSetting()
		{
			if (!UIBaseManager.isBottomBan) 
			{
				return;
			}
			UIBaseManager.isBottomBan = false;
			MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
			UIBaseManager.PopBorder ();
			UIBaseManager.HideParticles ();
		}

		/// <summary>
		/// On picks the shezhi_2 sprite and off picks shezhi_1. Only overrideSprite is set, so the
		/// Image's base sprite is left as it was.
		/// </summary>
		public void SetBtnMask(Button button, bool isOn)
		{
			if (isOn) {
				button.GetComponent<Image> ().overrideSprite = Resources.Load (UIBaseManager.GetUiSpritePath("public/shezhi_2"), typeof(Sprite)) as Sprite;
			} else {
				button.GetComponent<Image> ().overrideSprite = Resources.Load (UIBaseManager.GetUiSpritePath("public/shezhi_1"), typeof(Sprite)) as Sprite;
			}
		}

		/// <summary>
		/// SetBtnMask reads isSoundEnable after the toggle, so the button sprite matches the new
		/// state.
		/// </summary>
		public void ClickBtnSoundInSet()
		{
			MusicManager.ChangeSoundEnable ();
			MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
			SetBtnMask (btnSoundInSet, MusicManager.isSoundEnable);
		}

		/// <summary>
		/// SetBtnMask reads isMusicEnable after the toggle, so the button sprite matches the new
		/// state.
		/// </summary>
		public void ClickBtnMusicInSet()
		{
			MusicManager.ChangeMusicEnable ();
			MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
			SetBtnMask (btnMusicInSet, MusicManager.isMusicEnable);
		}

		public void ClickBtnRecharge(string sceneName)
		{
		}

		public void ClickBtnEquipShop()
		{
		}

		private void SelectButton(Button btn)
		{
			btn.transform.Find ("imgSelect").gameObject.SetActive (true);
		}

		private void CancleSelectButton(Button btn)
		{
			btn.transform.Find ("imgSelect").gameObject.SetActive (false);		
		}

		/// <summary>
		/// Each Began/Cancel pair passes true on press and false on cancel to
		/// UIBaseManager.MakeBtnScale for that button; the matching End or click handler performs
		/// the action.
		/// </summary>
		public void ClickBtnTrainBegan()
		{
			UIBaseManager.MakeBtnScale (btnTrain, true);
		}

		public void ClickBtnTrainCancel()
		{
			UIBaseManager.MakeBtnScale (btnTrain, false);
		}

		/// <summary>
		/// Same steps as ClickBtnTrain, but PushAndGotoCvs is called without the third argument
		/// that ClickBtnTrain passes as false.
		/// </summary>
		public void ClickBtnTrainEnd()
		{
			if(GameDataManager.isGuidTraining == 0)
			{
				GameDataManager.GuidTraingingOver();
			}
			GameDataManager.gameMode = GameMode.train;
			UIBaseManager.PushAndGotoCvs ("cvsTrainSelect", true);
		}

		public void ClickBtnMissionBegan()
		{
			UIBaseManager.MakeBtnScale (btnMissions, true);
		}

		public void ClickBtnMissionCancel()
		{
			UIBaseManager.MakeBtnScale (btnMissions, false);
		}

		public void ClickBtnMissionEnd()
		{
			GameDataManager.gameMode = GameMode.mission;
			UIBaseManager.PushAndGotoCvs("cvsMissionSelect",true);
		}

		public void ClickBtnOlympicsBegan()
		{
			UIBaseManager.MakeBtnScale (btnOlympics, true);
		}

		public void ClickBtnOlympicsCancel()
		{
			UIBaseManager.MakeBtnScale (btnOlympics, false);
		}

		public void ClickBtnOlympicsEnd()
		{
			GameDataManager.gameMode = GameMode.rush;
			UIBaseManager.PushAndGotoCvs ("cvsRushSelect",true);
		}

		public void ClickBtnAdvBegan()
		{
			UIBaseManager.MakeBtnScale (btnAdv, true);
		}

		public void ClickBtnClassicBegan()
		{
			UIBaseManager.MakeBtnScale (btnClassic, true);
		}

		public void ClickBtnClassicCancel()
		{
			UIBaseManager.MakeBtnScale (btnClassic, false);
		}

		public void ClickBtAdvCancel()
		{
			UIBaseManager.MakeBtnScale (btnAdv, false);
		}

		/// <summary>
		/// Does nothing during cooldown. With a video available, it starts the cooldown and
		/// switches to the countdown layout before ShowVideo, so a second tap finds the button
		/// disabled. Without a video, it floats the imgFlagProm image 50 units above the button and
		/// destroys it after 3 seconds.
		/// </summary>
		public void ClickBtnAdvEnd()
		{
			MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
			if (!CDManager.IsAdvGoldInCD ())
			{
				int videoType = GameSDKManager.s_instance.CanShowVideo ();
				if (videoType != 0) {
					CDManager.SetAdvGoldCD ();
					float timeSpan = CDManager.CalSurplusTimeForAdvTime ();
					txtCDForAdv.text = CDManager.TransToDataTime (timeSpan);
					btnAdv.interactable = false;
					btnAdv.transform.Find ("imgCdBtm").gameObject.SetActive (true);
					btnAdv.transform.Find ("imgNoCdBtm").gameObject.SetActive (false);
					isSetCd = true;
                    // this is passed with the viewAdvForGold event type and the video type that
                    // CanShowVideo returned.
                    GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForGold, this, videoType);
					SpriteAnimation btnAdvAnimation = btnAdv.transform.Find ("imgEffect").GetComponent<SpriteAnimation> ();
					btnAdvAnimation.stop ();
				} else {
					Vector3 prefPos = btnAdv.transform.localPosition + new Vector3 (0, 50, 0);

					Image imgTemp = UIBaseManager.ImageArrMoveUp ("imgFlagProm", transform, 50f, true, prefPos);
					GameObject.Destroy (imgTemp.gameObject, 3);
				}
			}
		}
		/// <summary>
		/// Credits GameConfig.goldPerAdv to diamonds through ChangeDiamondOnline, refreshes the
		/// free-equip badge and logs a tracking event with that amount.
		/// </summary>
		public void AdvForGoldCallback()
		{
			MusicManager.PlaySoundWithEvent (SoundEvent.reward);
			GameDataManager.ChangeDiamondOnline(GameConfig.goldPerAdv);
			freeEquipGuid.RefreshBtnEquipGuid();
			UmengTrack.Track (UmengTrack.TRACK_ID.BonusItem, 2, "diamond", string.Empty, GameConfig.goldPerAdv, 1);
		}

		public void AdvForGoldFailedCallback()
		{
			UIBaseManager.PromptViewAdvFailed (btnAdv.gameObject);
		}

		public void ClickBtnClassic()
		{
			GameDataManager.gameMode = GameMode.classicsolo;
			UIBaseManager.PushAndGotoCvs("cvsClassicSelect",true);
		}

        /// <summary>
        /// Online, it refreshes the counts, shows the three mode buttons with their player counts
        /// and starts RefreshOnline, which keeps polling every 5 s. Offline, it shows the offline
        /// look and starts no polling, so the buttons stay offline until the next UiInit.
        /// </summary>
        private void DoRefreshOnline()
        {
            if (NetManager.GetInstance().CanPlayOnline())
            {
                CDManager.CheckRefreshOnlineCount();
                SetClassicOnline();
                SetTimeOnline();
                SetBattleOnline();
                StartCoroutine(RefreshOnline(5.0f));
            }
            else
            {
                SetClassicOffline();
                SetTimeOffline();
                SetBattleOffline();
            }
        }

		/// <summary>
		/// Returns early while classic is below stage 2, leaving the locked button as it is.
		/// Otherwise it shows the classicsolo online count and the wifi icon and hides the offline
		/// marker.
		/// </summary>
		private void SetClassicOnline()
		{
			if (GameDataManager.isUnlockClassic < 2) {
				return;
			}
			btnClassic.interactable = true;
			btnClassic.transform.Find ("palUnlock").Find ("txtType").GetComponent<Text> ().text = CDManager.GetTotalOnlineCount(GameMode.classicsolo).ToString();
			Image imgOnline = btnClassic.transform.Find ("palUnlock").Find ("imgOnline").GetComponent<Image> ();
			imgOnline.sprite = Resources.Load(UIBaseManager.GetUiSpritePath("mainmenu/pvp_wifi"), typeof(Sprite)) as Sprite;
			Image imgOffLine = btnClassic.transform.Find ("palUnlock").Find ("imgOffLine").GetComponent<Image> ();
			imgOffLine.gameObject.SetActive (false);
		}

		private void SetTimeOnline()
		{
			if (GameDataManager.isUnlockRush < 2) {
				return;
			}
			btnOlympics.interactable = true;
			btnOlympics.transform.Find ("palUnlock").Find ("txtType").GetComponent<Text> ().text = CDManager.GetTotalOnlineCount(GameMode.rush).ToString();
			Image imgOnline = btnOlympics.transform.Find ("palUnlock").Find ("imgOnline").GetComponent<Image> ();
			imgOnline.sprite = Resources.Load(UIBaseManager.GetUiSpritePath("mainmenu/pvp_wifi"), typeof(Sprite)) as Sprite;
			Image imgOffLine = btnOlympics.transform.Find ("palUnlock").Find ("imgOffLine").GetComponent<Image> ();
			imgOffLine.gameObject.SetActive (false);
		}

		/// <summary>
		/// Unlike classic and rush, the battle button has no unlock-stage check here, so online
		/// always makes it clickable.
		/// </summary>
		private void SetBattleOnline()
		{
			btnBattle.interactable = true;
			btnBattle.transform.Find ("txtType").GetComponent<Text> ().text = CDManager.GetTotalOnlineCount(GameMode.round).ToString();
			Image imgOnline = btnBattle.transform.Find ("imgOnline").GetComponent<Image> ();
			imgOnline.sprite = Resources.Load(UIBaseManager.GetUiSpritePath("mainmenu/pvp_wifi"), typeof(Sprite)) as Sprite;
			Image imgOffLine = btnBattle.transform.Find ("imgOffLine").GetComponent<Image> ();
			imgOffLine.gameObject.SetActive (false);
		}

		/// <summary>
		/// Shows ???? in place of a count and the no-signal icon whatever the unlock stage, and
		/// disables the button.
		/// </summary>
		private void SetClassicOffline()
		{
			btnClassic.interactable = false;
			btnClassic.transform.Find ("palUnlock").Find ("txtType").GetComponent<Text> ().text = "????";
			Image imgOnline = btnClassic.transform.Find ("palUnlock").Find ("imgOnline").GetComponent<Image> ();
			imgOnline.sprite = Resources.Load(UIBaseManager.GetUiSpritePath("mainmenu/ne_ty_wifi3"), typeof(Sprite)) as Sprite;
			Image imgOffLine = btnClassic.transform.Find ("palUnlock").Find ("imgOffLine").GetComponent<Image> ();
			imgOffLine.gameObject.SetActive (true);
		}

		private void SetTimeOffline()
		{
			btnOlympics.interactable = false;
			btnOlympics.transform.Find ("palUnlock").Find ("txtType").GetComponent<Text> ().text = "????";
			Image imgOnline = btnOlympics.transform.Find ("palUnlock").Find ("imgOnline").GetComponent<Image> ();
			imgOnline.sprite = Resources.Load(UIBaseManager.GetUiSpritePath("mainmenu/ne_ty_wifi3"), typeof(Sprite)) as Sprite;
			Image imgOffLine = btnOlympics.transform.Find ("palUnlock").Find ("imgOffLine").GetComponent<Image> ();
			imgOffLine.gameObject.SetActive (true);
		}

		private void SetBattleOffline()
		{
			btnBattle.interactable = false;
			btnBattle.transform.Find ("txtType").GetComponent<Text> ().text = "????";
			Image imgOnline = btnBattle.transform.Find ("imgOnline").GetComponent<Image> ();
			imgOnline.sprite = Resources.Load(UIBaseManager.GetUiSpritePath("mainmenu/ne_ty_wifi3"), typeof(Sprite)) as Sprite;
			Image imgOffLine = btnBattle.transform.Find ("imgOffLine").GetComponent<Image> ();
			imgOffLine.gameObject.SetActive (true);
		}

		/// <summary>
		/// Only the first run, from DoRefreshOnline, has isForce false, so it redraws only when
		/// CheckRefreshOnlineCount returns true. Each later run starts with isForce true and
		/// redraws every 5 s regardless. Losing the connection switches all three buttons to
		/// offline, and because the loop keeps going, they come back once the connection returns.
		/// </summary>
		private IEnumerator RefreshOnline(float delay, bool isForce = false)
		{
			yield return new WaitForSeconds (delay);
			if (NetManager.GetInstance().CanPlayOnline())
			{
				if (CDManager.CheckRefreshOnlineCount ())
				{
					SetBattleOnline();
					SetClassicOnline();
					SetTimeOnline();
				}
				else if (isForce)
				{
					SetBattleOnline();
					SetClassicOnline();
					SetTimeOnline();
				}
			} else {
                SetClassicOffline();
                SetTimeOffline();
                SetBattleOffline();
            }
			StartCoroutine (RefreshOnline (5.0f, true));
		}

		public void ClickBtnReload()
		{
			// isReloadOver is cleared before the loading scene starts.
			GameDataManager.isReloadOver = false;
			String resName = "loading";
			SceneOperator.GotoScene (resName);
		}

		/// <summary>
		/// The isSetFlag field blocks repeat taps for one second, while GameDataManager.isSetFlag
		/// is the stored flag. The first visit finishes the stored flag and hides the settings
		/// marker from then on.
		/// </summary>
		public void ClickBtnFlag()
		{
		if (isSetFlag)
		{
			return;
		}
		isSetFlag = true;
		if (GameDataManager.isSetFlag == 0) {
			GameDataManager.FinishSetFlag();
			btnSetting.transform.Find ("imgFlagProc").gameObject.SetActive (false);
		}
        
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		GameObject baseBorder = UIBaseManager.PushANewBorder ("common/BaseInfoBorder", null, BorderShowMode.scaleUp);
			baseBorder.GetComponent<BaseInfoControl> ().Init (topUiManager);
			StartCoroutine(ReleaseFlagLock());
		}

		IEnumerator ReleaseFlagLock()
		{
			yield return new WaitForSeconds (1);
			isSetFlag = false;
		}

		//推币机抽奖游戏
		public void ClickBtnPrize()
		{
			// Taps within 1.5 s are ignored. A free play starts the prize cooldown and goes
			// straight to the game. Otherwise the player confirms through palPlayPrizeProm when
			// diamonds reach the price (50 diamonds against a price of 50 is enough), or is sent
			// to the diamond shop.
			if (isPlayGift)
			{
				return;
			}
			isPlayGift = true;
			StartCoroutine (ReleasePlayPrize (1.5f));
			if (CDManager.CanPrizeFree ())
			{
				CDManager.SetPrizeCD ();
				StartPrizeGame ();
			} else {
				if (GameDataManager.diamond >= GameConfig.payForGiftGameOnce) {
					ShowPlayPrizeProm();
				} else {
					topUiManager.ClickDiamondShop ();
				}

			}
		}

		/// <summary>
		/// Sets drawPrize mode, resets the level targets and prize data, and hides the banner
		/// before loading the Loading scene.
		/// </summary>
		private void StartPrizeGame()
		{
			GameDataManager.gameMode = GameMode.drawPrize;
			GameLevTargetManager.ResetTargetData ();
			PrizeDataManager.ResetPrizeGameData ();
			GameSDKManager.s_instance.HideBanner ();
			SceneOperator.GotoScene ("Loading");
		}

		/// <summary>
		/// Besides releasing the lock, it sets drawPrize mode and resets the prize data again 1.5 s
		/// after the tap.
		/// </summary>
		IEnumerator ReleasePlayPrize(float delay)
		{
			yield return new WaitForSeconds (delay);
			GameDataManager.gameMode = GameMode.drawPrize;
			PrizeDataManager.ResetPrizeGameData ();
			isPlayGift = false;
		}

		public void ClickBtnPrizeBegan()
		{
			UIBaseManager.MakeBtnScale (btnPrize, true);
		}

		public void ClickBtnPrizeCancel()
		{
			UIBaseManager.MakeBtnScale (btnPrize, false);
		}

		protected void ShowPlayPrizeProm()
		{
			UIBaseManager.PushBorder ("palPlayPrizeProm", BorderShowMode.scaleUp);
		}

		/// <summary>
		/// Deducts the price by passing a negative amount to ChangeDiamondOnline, then starts the
		/// game; the balance was checked in ClickBtnPrize when the prompt opened.
		/// </summary>
		public void ClickBtnPlayPrizeSure()
		{
			MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
			GameDataManager.ChangeDiamondOnline (-GameConfig.payForGiftGameOnce);
			StartPrizeGame();
		}

		public void ClickBtnPlayPrizeCancel()
		{
			MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
			UIBaseManager.PopBorder ();
		}

		/// <summary>
		/// The guide's btnTrain child is looked up on each press because it is not held in a field.
		/// </summary>
		public void ClickBtnTrainGuidBegan()
		{
			Button btn = btmTrainingGuid.transform.Find ("btnTrain").GetComponent<Button> ();
			UIBaseManager.MakeBtnScale (btn, true);


		}

		public void ClickBtnTrainGuidCancel()
		{
			Button btn = btmTrainingGuid.transform.Find ("btnTrain").GetComponent<Button> ();
			UIBaseManager.MakeBtnScale (btn, false);
		}

        public void ClickBtnBattle()
        {
			GameDataManager.gameMode = GameMode.round;
            UIBaseManager.PushAndGotoCvs("cvsBattleSelect", true);
        }
        
        public void ClickBtnBattleBegan()
		{
			UIBaseManager.MakeBtnScale (btnBattle, true);
		}

		public void ClickBtnBattleCancel()
		{
			UIBaseManager.MakeBtnScale (btnBattle, false);
		}


		public void ClickBtnMiniGameBegan()
		{
			UIBaseManager.MakeBtnScale (btnMinigame, true);
		}

		public void ClickBtnMiniGameCancel()
		{
			UIBaseManager.MakeBtnScale (btnMinigame, false);
		}

		/// <summary>
		/// Opens the same spin border as the daily popup. The release coroutine is started before
		/// the lock is set, but both happen in the same frame, so the lock still holds for 1.5 s.
		/// </summary>
		public void ClickBtnMiniGame()
		{
			if (isClickMiniGame) {
				return;
			}
			StartCoroutine (ReleaseMinigame ());
			isClickMiniGame = true;
			GameObject newBorderSrc = UIBaseManager.PushANewBorder("minigame/SpinBorder", null, BorderShowMode.scaleUp );
			SpinControl spinControl = newBorderSrc.GetComponent<SpinControl>();
			spinControl.receiveSpinReward += ReceiveAwardCallback;
			spinControl.Init();
		}

		private IEnumerator ReleaseMinigame()
		{
			yield return new WaitForSeconds (1.5f);
			isClickMiniGame = false;
		}

		/// <summary>
		/// Redraws both top-bar totals whatever the reward was; the sender and event args are not
		/// used.
		/// </summary>
		private void ReceiveAwardCallback(object sender, EventArgs e)
		{
			topUiManager.ReflushGold();
			topUiManager.ReflushDiamond();
		}
}
