/*
 * Builds and drives a horizontally scrolled stage-select screen for classic matches, and routes
 * the player from a chosen stage into matchmaking. On enable it rebuilds one card per classic
 * stage between two spacer blocks, restores the slider to the last played stage, and starts a
 * polling loop that refreshes online player counts. Card clicks, the rule flip, ad-funded play and
 * the escape key share the isRulling, isClickingShow, isBanBack and isViewAdv flags, which block
 * input while an animation, popup or video is pending. After setup, CheckPop shows at most one
 * popup per enable, in priority order: stage unlock notice, entry-fee coin offer, then expiring
 * stage gift.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ClassicSleceUI : MonoBehaviour {

	public Image imgContent;
	public SliderControl sliderControl;

	/// <summary>
	/// True while the selected card shows its rule face; ClickItemBtn then flips the card back
	/// instead of starting a match.
	/// </summary>
	protected bool isRulling;
	/// <summary>
	/// Set during the 0.1 s between a flip request and ShowRule swapping the card faces; blocks
	/// further flips and item clicks meanwhile.
	/// </summary>
	protected bool isClickingShow;

    public TopUiManager topUiManager;
    public Image palMask;
    public BuyEquipPush buyEquipPush;
    public Button btnRankings;

	public MultiLeftOfferControl multiLeftOfferControl;

    protected List<GameObject> particleList = new List<GameObject>();
	public GameObject imgAwardModel;
	/// <summary>
	/// Separates the first enable (full StartProc) from later enables (OnEnableProc).
	/// </summary>
	protected bool isInit = false;

	/// <summary>
	/// Held true for 2 s after the guide appears so OverSkillGuid ignores taps that come too early.
	/// </summary>
	protected bool isLookingRule = false;

	/// <summary>
	/// While true, the escape key is ignored; set for 1 s after the guide closes and 2.5 s after a
	/// stage-unlock popup.
	/// </summary>
	protected bool isBanBack = false;

    /// <summary>
    /// True from an ad request until one of the ad callbacks; blocks repeat requests and the escape
    /// key.
    /// </summary>
    protected bool isViewAdv = false;

    void OnEnable() {
		// Cleared on each enable so a ban timer left from a previous visit cannot keep escape
		// blocked.
		isBanBack = false;
		if (!isInit) {
			StartProc ();
			isInit = true;
		} else {
			OnEnableProc ();
		}
		// Runs after the items are rebuilt, so any popup opens over a populated list.
		CheckPop();        
    }

	void OnDisable() {
		UIBaseManager.OnDisableProc ();
	}

	/// <summary>
	/// Repeat-visit setup: unlike StartProc it keeps the existing particle list and does not call
	/// sliderControl.InitData again.
	/// </summary>
	protected void OnEnableProc() {
		UIBaseManager.UiInit (palMask, topUiManager);
		 isRulling = false;
		isClickingShow = false;
		StartCoroutine(ScroolToItemDelay(0f));
		LoadItems ();
		UIBaseManager.SetParticles (particleList);
        UIBaseManager.ShowParticles (false);		
		// The scroll start and the first online-count refresh wait 0.1 s, after the items from
		// LoadItems are in place.
		StartCoroutine(DoScrollDelay(0.1f));
		// isForce makes the first refresh write counts even when CDManager reports no refresh is
		// due.
		StartCoroutine (CheckRefreshOnlilne (0.1f, true));
	}

	IEnumerator CheckPushDelay(float delay) {
		yield return new WaitForSeconds (delay);
		buyEquipPush.CheckPush ();		
	}

	protected void StartProc() {
		UIBaseManager.UiInit (palMask, topUiManager);
		isRulling = false;
        isClickingShow = false;	

        particleList = new List<GameObject>();
        LoadItems ();
        
        UIBaseManager.SetParticles (particleList);
        UIBaseManager.ShowParticles (false);
        
        // The count passed includes the two spacer blocks, so the slider's child indexes match the
        // indexes used by GetItem and ClickItemBtn.
        sliderControl.InitData(imgContent.transform.childCount,  0);
		StartCoroutine (ScroolToItemDelay (0f));
		StartCoroutine(DoScrollDelay(0.1f));
		StartCoroutine (CheckRefreshOnlilne (0.1f, true));
	}

	protected void GuidRush() {
		GameObject btmGuid = transform.parent.transform.Find ("btmGuid").gameObject;
		btmGuid.SetActive (true);
		// Raised before the guide can be dismissed and cleared by ReleaseLookGuid after 2 s.
		isLookingRule = true;
		StartCoroutine (ReleaseLookGuid ());
		Image imgClick = btmGuid.transform.Find ("btmPorm").Find ("btnNext").Find ("imgClick").GetComponent<Image> ();
		float curY = imgClick.transform.localPosition.y;
		// The hand icon bobs 20 units down and back, 0.75 s each way; SetLoops(-1) repeats the
		// sequence without end.
		float tarY = curY - 20;
		Tweener t1 = imgClick.rectTransform.DOLocalMoveY (tarY, 0.75f);
		Tweener t2 = imgClick.rectTransform.DOLocalMoveY (curY, 0.75f);
		Sequence s = DOTween.Sequence ();
		s.Append(t1);
		s.Append(t2);
		s.SetLoops (-1);
	}

	IEnumerator ReleaseLookGuid() {
		yield return new WaitForSeconds (2);
		isLookingRule = false;
	}

	public void OverSkillGuid() {
		if (isLookingRule) {
			return;
		}
		GameDataManager.FinishRushGuid ();
		// The guide panel is a sibling of this screen, found under the parent by name.
		GameObject btmGuid = transform.parent.transform.Find ("btmGuid").gameObject;
		btmGuid.SetActive (false);
		// Escape stays blocked for 1 s after the guide closes.
		isBanBack = true;
		StartCoroutine (ReleaseBanBack(1f));
	}

	IEnumerator ReleaseBanBack(float delay) {
		yield return new WaitForSeconds (delay);
		isBanBack = false;
	}

	protected virtual IEnumerator ScroolToItemDelay(float delay) {
		yield return new WaitForSeconds (delay);
		// Subclasses override GetCurLev to pick which card the slider centres on and enlarges.
		int toIndex = GetCurLev ();
		sliderControl.ItemScrollAndScaleUp (toIndex, true);
	}

	protected virtual int GetCurLev() {
		return ClassicDataManager.lastGameLev;
	}

	IEnumerator DoScrollDelay(float delay) {
		yield return new WaitForSeconds (delay);
		sliderControl.SetScrollStart ();
	}

	protected void AddSelectBolck() {
		GameObject go = ResourceManager.CreateGameObjFullPath (ResourceManager.pathUiPref + "palMultiStageBlock");
		go.transform.SetParent (imgContent.transform, false);		
	}

	/// <summary>
	/// Layout after this runs: child 0 is a spacer, children 1..N are the stage cards in data
	/// order, and child N+1 is a second spacer. Code elsewhere relies on that layout: SetItemChange
	/// skips index 0, and the online-count loops use childCount-2 and GetChild(i + 1).
	/// </summary>
	protected virtual void LoadItems() {
		if (imgContent.transform.childCount > 0) {
			for (int i = 0; i < imgContent.transform.childCount; ++i) {
				// Unity's Destroy is deferred until the end of the frame, so childCount does not
				// shrink during this loop and each old child gets its turn.
				GameObject.Destroy (imgContent.transform.GetChild (i).gameObject);
			}
		}
		AddSelectBolck ();
		
		List<ClassicSoloData> sdatas = ClassicDataManager.GetClassicSoloDatas ();
		for (int i = 0; i < sdatas.Count; ++i) {
			// Cards are numbered from 1, so card index equals its child index within imgContent.
			LoadItem (i + 1);
		}
		
		AddSelectBolck ();	
	}

	/// <summary>
	/// Fills one card from the stage data at index: fee, prize, trophy texts, map sprite, rule
	/// text, name, and lock state.
	/// </summary>
	protected virtual void LoadItem(int index) {
		ClassicSoloData sdata = ClassicDataManager.GetClassicData (index);

        GameObject classicItem = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "ClassicItem");
		classicItem.transform.SetParent (imgContent.transform, false);

        classicItem.GetComponent<ClassicSoloItem>().SetSelectUi(this);

        GameObject f = classicItem.transform.Find("palMap").gameObject;

		f.transform.Find("palFee").Find("txtFee").GetComponent<Text>().text = sdata.fee.ToString();
		// The shown prize is twice the fee, for example a fee of 500 shows 1000.
		f.transform.Find("palPrize").Find("txtAward").GetComponent<Text>().text= (sdata.fee*2).ToString();
		int curTrophy = GameDataManager.GetMultiTrophy (sdata.stage);
		classicItem.transform.Find ("palMap").Find ("palIntegration").Find ("txtIntegration").GetComponent<Text> ().text = curTrophy.ToString () + "/" + GameDataManager.GetMultiStageTrophyData (sdata.stage).maxTrophy.ToString ();//玩家所持积分上限
		classicItem.transform.Find ("palMap").Find ("palIntegration").Find ("txtWinIntegration").GetComponent<Text> ().text = GameDataManager.GetMultiStageTrophyData (sdata.stage).winTrophy.ToString();//加的积分
		classicItem.transform.Find ("palMap").Find ("palIntegration").Find ("txtLoseIntegration").GetComponent<Text> ().text = "-" + GameDataManager.GetMultiStageTrophyData (sdata.stage).loseTrophy.ToString();//扣分

        string fullname = UIBaseManager.GetStarUiSpritePath("classicselect/");

        Image imgMap = f.transform.Find("imgMapBG").GetComponent<Image>();
		fullname += sdata.mapPath;
        // The sprite path is the star UI folder for "classicselect/" followed by the stage's
        // mapPath, loaded through Resources.
        imgMap.overrideSprite = Resources.Load(fullname, typeof(Sprite)) as Sprite;

		GameObject goRule = classicItem.transform.Find ("palRule").gameObject;

		Text nameText = goRule.transform.Find ("Text").GetComponent<Text>();
		nameText.text = "The player who gets 2 set points first wins the game";

		Text feeText = goRule.transform.Find ("txtFeeDesc").GetComponent<Text> ();
		feeText.text = "no rental fee";
		// Each card starts with its map face visible; ShowRule switches to this rule face.
		goRule.SetActive (false);
		// Only cards whose prefab has an imgName node get a stage name.
		if (f.transform.Find ("imgName") != null) {
			Text nameTxt = f.transform.Find ("imgName").Find ("txtName").GetComponent<Text> ();
			nameTxt.text = DescManager.GetInstance().GetStageNickName(sdata.scene);
		}
		// A locked card is not clickable, hides its fee and shows total trophies over the trophies
		// needed to unlock it.
		if (GameDataManager.IsMutiStageUnlock (sdata.stage)) {
			classicItem.GetComponent<Button> ().interactable = true;
			classicItem.transform.Find ("palMap").Find ("palLock").gameObject.SetActive (false);
			classicItem.transform.Find ("palMap").Find("palFee").gameObject.SetActive(true);
		} else {
			classicItem.GetComponent<Button> ().interactable = false;
			classicItem.transform.Find ("palMap").Find ("palLock").gameObject.SetActive (true);
			classicItem.transform.Find ("palMap").Find("palFee").gameObject.SetActive(false);
			classicItem.transform.Find ("palMap").Find ("palLock").Find ("txtCond").GetComponent<Text> ().text = GameDataManager.GetTotalTrophy().ToString() + "/" + GameDataManager.GetMultiStageTrophyData (sdata.stage).unlockTrophy.ToString ();
		}		

		SetFreeAdvToPlay (classicItem.transform, index);
	}

	/// <summary>
	/// The ad badge starts hidden and is shown only when stage index + 1 is unlocked and
	/// CanShowVideo returns nonzero. Card 1 is therefore checked against stage 2.
	/// </summary>
	protected virtual void SetFreeAdvToPlay(Transform item, int index) {
		GameObject palAdv = item.transform.Find ("palAdv").gameObject;
		palAdv.SetActive (false);
		
		if (!GameDataManager.IsMutiStageUnlock (index + 1)) {
			return;
		}
		
		if (GameSDKManager.s_instance.CanShowVideo () != 0) {
			palAdv.SetActive (true);
		}
	}

    /// <summary>
    /// Writes every card's online player count, then schedules CheckRefreshOnlilne to run again in
    /// 5 s.
    /// </summary>
    void DoCheckRefreshOnline()
    {
        if (CDManager.CheckRefreshOnlineCount())
        {
            // childCount-2 skips the two spacer blocks; card i+1 takes the online count at
            // zero-based position i.
            for (int i = 0; i < imgContent.transform.childCount-2;i++ )
            {
                GameObject f1 = imgContent.transform.GetChild(i + 1).gameObject;
                Text txt = f1.transform.Find("palMap").Find("txtPlayerCount").GetComponent<Text>();
                txt.text = CDManager.GetOnlineCount(GameDataManager.gameMode, i).ToString();
            }
        }
        else
        {
            for (int i = 0; i < imgContent.transform.childCount-2;i++ )
            {
                GameObject f1 = imgContent.transform.GetChild(i + 1).gameObject;
                Text txt = f1.transform.Find("palMap").Find("txtPlayerCount").GetComponent<Text>();
                txt.text = CDManager.GetOnlineCount(GameDataManager.gameMode, i).ToString();
            }            
        }
        StartCoroutine(CheckRefreshOnlilne(5));

    }

    /// <summary>
    /// Polls online counts: after each wait it rewrites them if CDManager says a refresh is due, or
    /// always when isForce is set, then restarts itself with a 5 s delay and isForce false.
    /// </summary>
    IEnumerator CheckRefreshOnlilne(float delay, bool isForce=false) {
		yield return new WaitForSeconds (delay);
        if (CDManager.CheckRefreshOnlineCount())
        {
            for (int i = 0; i < imgContent.transform.childCount-2;i++ )
            {
                GameObject f1 = imgContent.transform.GetChild(i + 1).gameObject;
                Text txt = f1.transform.Find("palMap").Find("txtPlayerCount").GetComponent<Text>();
                txt.text = CDManager.GetOnlineCount(GameDataManager.gameMode, i).ToString();
            }
        }
		else if (isForce) {
			for (int i = 0; i < imgContent.transform.childCount-2;i++ )
			{
                GameObject f1 = imgContent.transform.GetChild(i + 1).gameObject;
				Text txt = f1.transform.Find("palMap").Find("txtPlayerCount").GetComponent<Text>();
				txt.text = CDManager.GetOnlineCount(GameDataManager.gameMode, i).ToString();
			}
		}
		// Each run starts the next, so one call keeps a chain of 5 s refreshes going.
		StartCoroutine(CheckRefreshOnlilne(5));        
    }

	public GameObject GetItem(int index) {
		// index is a child index, so 0 and childCount-1 return the spacer blocks.
		GameObject go = imgContent.transform.GetChild (index).gameObject;
		return go;
	}

	public void ChangeItemScale(int index, float start, float end, float scaleTime) {
		GameObject go = imgContent.transform.GetChild (index).gameObject;
        StartCoroutine(go.GetComponent<ClassicSoloItem>().ChangeItemScale(index, start, end, scaleTime));
	}

	/// <summary>
	/// Scales the item from start to end over scaleTime seconds with SmoothStep easing. curTime is
	/// clamped so the last frame lands exactly on end. When scaleTime is 0 or less the loop never
	/// runs and the item stays at start.
	/// </summary>
	public IEnumerator ChangeItemScale1(int index, float start, float end, float scaleTime) {
		float curTime = 0;
		GameObject item = imgContent.transform.GetChild (index).gameObject;
		item.transform.localScale = new Vector3 (start, start, start);
		while (curTime < scaleTime) {
			curTime += Time.deltaTime;
			if (curTime > scaleTime) {
				curTime = scaleTime;
			}
			float scale = Mathf.SmoothStep (start, end, curTime / scaleTime);
			item.transform.localScale = new Vector3 (scale, scale, scale);
			yield return null;
		}
	}

	/// <summary>
	/// Called with a closeness value in scale: 0 gives 0.8, 0.5 gives 0.9, 1 gives 1.0. Index 0 is
	/// the leading spacer and is left alone.
	/// </summary>
	public void SetItemChange(int index, float scale, bool isArrive=false) {
		if (index <= 0) {
			return;
		}
		float lastScale = 0.8f + 0.2f * scale;
		GameObject item = imgContent.transform.GetChild (index).gameObject;
		item.transform.localScale = new Vector3 (lastScale, lastScale, lastScale);		
		// When the slider settles on a card, it is forced back to its map face with no rotation,
		// undoing any half-finished rule flip.
		if (isArrive) {
			item.transform.Find ("palRule").gameObject.SetActive (false);
			item.transform.Find ("palMap").gameObject.SetActive (true);
			item.transform.eulerAngles = new Vector3 (0, 0, 0);
		}
	}

	void Update() {
		UpdateProc ();
	}

	/// <summary>
	/// Escape goes to the shared back handler unless an unlock or guide ban, or a pending ad, is
	/// active.
	/// </summary>
	protected virtual void UpdateProc() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (isBanBack) {
				return;
			}

			if (isViewAdv) {
				return;
			}
            UIBaseManager.EspaseProc();
        }
	}

    /// <summary>
    /// A card click starts a match for the stage under the slider. While a flip is pending it does
    /// nothing, and while the rule face shows it flips back instead.
    /// </summary>
    public virtual void ClickItemBtn()
    {

        if (isClickingShow) {
            return;
        }
        if (isRulling)
        {
            ClickBackBtn();
            return;
        }

        // Because the leading spacer is child 0, the slider index is also the data index given to
        // ClassicDataManager.
        int curIndex = sliderControl.index;
        ClassicDataManager.curLevel = curIndex;
        // The selection is saved before the gold check, so it is kept even when the player cannot
        // pay.
        ClassicDataManager.SetLastGameLev();

        if (GameDataManager.gold < ClassicDataManager.GetCurClassicData().fee) {
			UIBaseManager.PushANewBorder("common/CoinsNotEnoughBorder", null, BorderShowMode.scaleUp);
			return;
		}

		MatchGame ();
    }

    public virtual void MatchGame() {
        ClassicDataManager.GeneneralPlayOrder();
        UIBaseManager.PushAndGotoCvs ("cvsClassicMatch", true, false);
    }

	/// <summary>
	/// Takes a 1-based stage number; stage 2 sets curLevel to 1. Unlike ClickItemBtn, there is no
	/// gold check.
	/// </summary>
	protected virtual void GotoPlayLev(int stage) {
		ClassicDataManager.curLevel = stage-1;
        ClassicDataManager.GeneneralPlayOrder();
        UIBaseManager.PushAndGotoCvs ("cvsClassicMatch", true, false);
	}

	/// <summary>
	/// Levels 1 and 2 pass without loading stage data. Higher levels must meet the stage's
	/// equipment threshold through UIBaseManager.CheckMeetEquipLimit.
	/// </summary>
	protected virtual bool IsPlayerMeetTheLevRequest(int lev) {
		if (lev <= 2) {
			return true;
		}
		ClassicSoloData sdata = ClassicDataManager.GetClassicData (lev);		
		int threshold = sdata.threshold;
		return UIBaseManager.CheckMeetEquipLimit (threshold, this);
	}

	protected void ShowPropLimited(int curPropValue, int requiredPropValue, int threshold) {
		GameObject go = UIBaseManager.PushNewBorder("palPropLimited", transform.parent, BorderShowMode.scaleUp);
		PromptPropLimited prompt = go.transform.GetComponent<PromptPropLimited> ();
		prompt.SetSelectUi (this, threshold);
        prompt.SetPromptContent(curPropValue, requiredPropValue);
        
    }

    /// <summary>
    /// Starts a 0.5 s rotation of the selected card; ShowRule switches it to the rule face after
    /// 0.1 s.
    /// </summary>
    public void ClickRulesBtn() {
		if (isClickingShow) {
			return;
		}
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);

        int curIndex = sliderControl.index;
		GameObject item = imgContent.transform.GetChild (curIndex).gameObject;

        isRulling = true;
        isClickingShow = true;
        UIBaseManager.MakeobjRotate (item, item.transform.eulerAngles, 0.5f, false);
		StartCoroutine (ShowRule (0.1f, curIndex));
	}

	public void ClickBackBtn() {
		if (isClickingShow) {
			return;
		}
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);

        int curIndex = sliderControl.index;
		GameObject item = imgContent.transform.GetChild (curIndex).gameObject;

        isRulling = false;
        isClickingShow = true;        
        // Same flow as ClickRulesBtn with isRulling cleared, so ShowRule brings back the map face.
        UIBaseManager.MakeobjRotate (item, item.transform.eulerAngles, 0.5f, true);
        StartCoroutine (ShowRule (0.1f, curIndex));
    }

	/// <summary>
	/// Re-reads sliderControl.index when it fires instead of using index, so it changes whichever
	/// card is selected after the 0.1 s wait.
	/// </summary>
	protected IEnumerator ShowRule(float delay, int index) {
		yield return new WaitForSeconds (delay);
        
		isClickingShow = false;

        GameObject item = imgContent.transform.GetChild (sliderControl.index).gameObject;
		if (isRulling) {
			item.transform.Find ("palMap").gameObject.SetActive (false);
			item.transform.Find ("palRule").gameObject.SetActive (true);
		} else {
			item.transform.Find ("palMap").gameObject.SetActive (true);
			item.transform.Find ("palRule").gameObject.SetActive (false);
		}
	}

	public virtual void ClickRankings() {
		GameSDKManager.s_instance.ShowLeaderBorder (0);
	}

	public virtual void ClickRankingsBegan() {
		UIBaseManager.MakeBtnScale (btnRankings, true);
	}

	public virtual void ClickRankingsCancle() {
		UIBaseManager.MakeBtnScale (btnRankings, false);
	}

	/// <summary>
	/// For a still-locked stage, wobbles the lock icon through 30, -20, 15, -8, 3 and 0 degrees,
	/// about 1.65 s in all. id is used both as the data index and as the child index.
	/// </summary>
	public virtual IEnumerator CheckStageLock(float delay, int id) {
		yield return new WaitForSeconds (delay);
		if (GameDataManager.IsMutiStageUnlock (ClassicDataManager.GetClassicData (id).stage)) {
			yield break;
		}
		Image imgV = imgContent.transform.GetChild(id).Find("palMap").Find("palLock").Find("lock").GetComponent<Image>();
		DG.Tweening.Tween t1 = imgV.rectTransform.DORotate(new Vector3 (0,0,30),0.15f);
		DG.Tweening.Tween t2 = imgV.rectTransform.DORotate(new Vector3 (0,0,-20),0.3f);
		DG.Tweening.Tween t3 = imgV.rectTransform.DORotate(new Vector3 (0,0,15),0.3f);
		DG.Tweening.Tween t4 = imgV.rectTransform.DORotate(new Vector3 (0,0,-8),0.3f);
		DG.Tweening.Tween t5 = imgV.rectTransform.DORotate(new Vector3 (0,0,3),0.3f);
		DG.Tweening.Tween t6 = imgV.rectTransform.DORotate(new Vector3 (0,0,0),0.3f);
		
		DG.Tweening.Sequence s = DG.Tweening.DOTween.Sequence();
		s.Append(t1);
		s.Append(t2);
		s.Append(t3);
		s.Append(t4);
		s.Append(t5);
		s.Append(t6);
	}

	/// <summary>
	/// Popups only appear when online play is possible. Each check that shows one returns, so one
	/// enable shows at most one popup.
	/// </summary>
	protected void CheckPop() {
        if (!NetManager.GetInstance().CanPlayOnline())
        {
            return;
        }
        if (CheckPopNewStageUnlock())
        {
            return;
        }
        if (CheckStageFeeOffer())
        {
            PopStageCoinOfferBorder();

            // The fee-offer pop is recorded and the side offers refreshed right after the border
            // opens.
            PopDataManager.GetInstance().SetStageOfferFeePop();

            multiLeftOfferControl.RefreshOffer();
            return;
        }

        if (CheckPopStageLastProom())
        {
            return;
        }

    }

    /// <summary>
    /// True only when the current multi stage is above 2, the fee-offer pop is allowed, the player
    /// has lost at least one game, and gold is below that stage's entry fee.
    /// </summary>
    public bool CheckStageFeeOffer() {
        int stage = GameDataManager.GetMultiStage();
        if (stage <= 2)
		{
			return false;
		}

        if (PopDataManager.GetInstance().IsPopStageFeeOffer())
		{
            if (GameDataManager.gameFailedTime <= 0) {
				return false;
			}
			int fee = this.GetGameFee(stage);
			if (GameDataManager.gold < fee)
			{
				return true;
			}
		}
        return false;
    }

    private void PopStageCoinOfferBorder()
    {
       GameObject go = UIBaseManager.PushANewBorder("shop/CoinOfferBorder", this.transform.parent, BorderShowMode.scaleUp);
       go.transform.Find("body").GetComponent<EnterFeeIapItem>().InitItem(this.topUiManager, true);
       // A purchase in this border runs BuyCoinSuccessCallback, which plays the award effect and
       // refreshes currency.
       go.transform.Find("body").GetComponent<EnterFeeIapItem>().buySucessEventHandler += this.BuyCoinSuccessCallback;
        GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "enterfee", "pop", 0, 0);
        GameSDKManager.GetInstance().FBLogRecommendPop("enterfee", "pop");
    }

    protected void BuyCurrencySuccessEvent()
    {
        this.GetComponent<DimondsFlyDown>().StartMove(this.imgAwardModel, this.transform.parent);
        this.topUiManager.ReflushGold();
        this.topUiManager.ReflushDiamond();

        this.multiLeftOfferControl.RefreshOffer();
    }

    public void BuyCoinSuccessCallback(object sender, System.EventArgs e)
    {
        this.BuyCurrencySuccessEvent();
    }

	/// <summary>
	/// Shows the stage gift offer when a gift exists (-1 means none) and its remaining time is at
	/// most lastGiftPromDay days, counted in seconds.
	/// </summary>
	protected bool CheckPopStageLastProom()
    {
        if (!PopDataManager.GetInstance().IsPopStageLastProm())
        {
            return false;
        }
        int gift = GameSDKManager.GetInstance().GetIapIns().GetMultiStageGift();
		if (gift == -1)
		{
			return false;
		}
		float leftTime = GameSDKManager.GetInstance().GetIapIns().GetStageGiftLeftTime(gift);
		if (leftTime <= GameConfig.lastGiftPromDay * GameConfig.secondsOfDay)
		{
			this.PopStageGiftBorder();
            PopDataManager.GetInstance().AddStageLastPromPop();
            return true;
		}
        return false;
    }

    /// <summary>
    /// Searches stages 2 through GetMultiTrophyCount() for the first one unlocked but not yet
    /// announced, and announces only that one per call.
    /// </summary>
    protected bool CheckPopNewStageUnlock()
    {
        int newStage = 0;
        for (int i = 1; i < GameDataManager.GetMultiTrophyCount(); ++i)
        {
            if (GameDataManager.IsMutiStageUnlockNotNotice(i + 1))
            {
                newStage = i + 1;
                break;
            }
        }        
        if (newStage > 0)
        {
            GameObject go = UIBaseManager.PushANewBorder("unlockStage", this.transform.parent, BorderShowMode.scaleUp);
            go.GetComponent<StageUnlock>().InitContent(newStage);
            // Closing the unlock popup opens the stage gift offer next.
            go.GetComponent<StageUnlock>().closeEvent += this.StageUnlockSureCallback;
            // Marked as noticed at once, so the same stage is not announced again on the next
            // enable.
            GameDataManager.SetMutiStageUnlockNoticed(newStage);
            ResetLastPlayLevel();

            // Escape is blocked for 2.5 s so the unlock popup cannot be backed out of at once.
            DealUnLockBackBan(newStage);
            return true;
        }
        return false;
    }

    protected void DealUnLockBackBan(int stage)
    {
        
        isBanBack = true;
        StartCoroutine(ReleaseBanBackDelay(2.5f));
        
    }

    IEnumerator ReleaseBanBackDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isBanBack = false;
    }
    protected virtual void ResetLastPlayLevel()
    {
        ClassicDataManager.lastGameLev = ClassicDataManager.GetLastPlayIndex();
    }

    void StageUnlockSureCallback(object sender, System.EventArgs e)
    {
        this.PopStageGiftBorder();
    }

    void StageUnlockToPlayCallback(object sender, System.EventArgs e)
    {
        this.GotoPlayLev(2);
    }

    void BuyOfferCallback(object sender, System.EventArgs e)
    {
        this.topUiManager.ReflushGold();
        this.topUiManager.ReflushDiamond();

        multiLeftOfferControl.RefreshOffer();
    }

    private void PopStageGiftBorder()
    {
        GameObject go = UIBaseManager.PushANewBorder("shop/IapMultiStageBorder", this.transform.parent, BorderShowMode.scaleUp);
        go.transform.Find("body").GetComponent<MultiStageIap>().InitItem(this.topUiManager, true);
        go.transform.Find("body").GetComponent<MultiStageIap>().buySucessEventHandler += BuyOfferCallback;
        GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "multiStageOffer", "pop", 0, 0);
        GameSDKManager.GetInstance().FBLogRecommendPop("multiStageOffer", "pop");
    }

    /// <summary>
    /// Records the selected level, then asks the SDK for a rewarded video. The CanShowVideo state
    /// is passed along, and isViewAdv stays set until one of the callbacks below clears it.
    /// </summary>
    public void ClickBtnToPlayWithAdv()
    {
        if (isViewAdv) {
            return;
        }
        isViewAdv = true;
        int cardState = GameSDKManager.s_instance.CanShowVideo();
        SetLev();
        GameSDKManager.s_instance.ShowVideo (SDKEventType.viewAdvForMultyGame, this, cardState);
    }

    public virtual void SetLev() {
        ClassicDataManager.curLevel = sliderControl.index;
    }

	/// <summary>
	/// After the ad, the match starts without the gold check ClickItemBtn applies.
	/// </summary>
	public virtual void ViewAdvForGameCallback()
	{
        isViewAdv = false;
        ClassicDataManager.SetLastGameLev();
        MatchGame();
    }

    public void ViewAdvForGameFailedCallback()
    {
        isViewAdv = false;
        UIBaseManager.PromptViewAdvFailed(null);
    }

    /// <summary>
    /// Stage numbers are 1-based and data indexes one less, so stage 3 reads the fee at index 2.
    /// </summary>
    public virtual int GetGameFee(int stage)
    {
        return ClassicDataManager.GetClassicData(stage - 1).fee;
    }
}
