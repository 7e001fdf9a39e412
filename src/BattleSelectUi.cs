/*
 * Builds and runs the battle-mode stage picker: a scrolling panel with one item per round from
 * RoundDataManager, where tapping an item leads to the match canvas. OnEnable runs the base setup
 * the first time and the re-enable path afterwards, then calls CheckPop. Each item shows the fee,
 * a prize of twice the fee, trophy progress, the map sprite, and either the fee panel or a lock
 * panel, depending on GameDataManager's unlock state. Choosing a stage stores the slider index as
 * RoundDataManager's current level, then compares gold with the fee. Escape is ignored while back
 * is banned or a video is being watched.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

#region BattleSelectUi
public class BattleSelectUi : ClassicSleceUI
{
	#region system
	private void OnEnable()
	{
		// Cleared on every enable so Escape works again after an earlier screen banned it.
		isBanBack = false;
		if(!isInit)
		{
			StartProc();
			isInit = true;
		}
		else
		{			
			OnEnableProc();
		}

		CheckPop();
	}

	private void OnDisable()
	{
		UIBaseManager.OnDisableProc();
	}

	private void Update()
	{
		UpdateProc();
	}
	
	protected override void UpdateProc()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (isBanBack)
				return;
			// While a video is playing, Escape must not leave the screen; ViewAdvForGameCallback
			// clears this flag.
			if (isViewAdv) {
				return;
			}
			UIBaseManager.EspaseProc();
		}
	}
	#endregion


	#region region creat
	protected  override void LoadItems()
	{
		//delete all child
		if(imgContent.transform.childCount>0)
		{
			// Unity's Destroy is deferred until the end of the frame, so childCount stays the same
			// during this loop and every old child is removed.
			for(int i=0;i<imgContent.transform.childCount;i++)
			{
				Destroy(imgContent.transform.GetChild(i).gameObject);
			}
		}

		// One AddSelectBolck call comes before the round items and one after, so the rounds sit
		// between them.
		AddSelectBolck();

		// Round indices are 1-based: with three rounds, LoadItem is called with 1, 2 and 3.
		for(int i=0;i<RoundDataManager.GetRoundDatas().Count;i++)
		{
			this.LoadItem(i+1);	
		}

		AddSelectBolck();
	}

	protected override void LoadItem(int index)
	{
		RoundData classData = RoundDataManager.GetRoundData(index);
		GameObject go = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "ClassicItem");
		go.transform.SetParent(imgContent.transform, false);
		go.GetComponent<ClassicSoloItem>().SetSelectUi(this);
		go.transform.Find("palMap").Find("palFee").Find("txtFee").GetComponent<Text>().text = classData.fee.ToString();
		// The prize is the fee doubled, so a fee of 100 shows 200.
		go.transform.Find("palMap").Find("palPrize").Find("txtAward").GetComponent<Text>().text = (classData.fee *2).ToString();
		 
		int curMultiTrophy = GameDataManager.GetMultiTrophy(index);
		// Shows current trophies over the stage maximum, for example "40/100".
		go.transform.Find("palMap").Find("palIntegration").Find("txtIntegration").GetComponent<Text>().text = curMultiTrophy+"/"+ GameDataManager.GetMultiStageTrophyData(index).maxTrophy;
		go.transform.Find("palMap").Find("palIntegration").Find("txtWinIntegration").GetComponent<Text>().text = GameDataManager.GetMultiStageTrophyData(index).winTrophy.ToString();
		go.transform.Find("palMap").Find("palIntegration").Find("txtLoseIntegration").GetComponent<Text>().text = "-" +GameDataManager.GetMultiStageTrophyData(index).loseTrophy.ToString();

		//map
		string spritePath = UIBaseManager.GetStarUiSpritePath("classicselect/");
		GameObject rootMap = go.transform.Find("palMap").gameObject;
		Image imgMapbg = go.transform.Find("palMap").Find("imgMapBG").GetComponent<Image>();
		spritePath += classData.mapPath;

		// overrideSprite is set, so the prefab's own sprite field is left as it is; the path is
		// the star UI folder for "classicselect/" plus the round's mapPath.
		imgMapbg.overrideSprite = Resources.Load(spritePath, typeof(Sprite)) as Sprite;

		// rule
		GameObject rootRule = go.transform.Find("palRule").gameObject;
		Text ruleText = rootRule.transform.Find("Text").GetComponent<Text>();
		
		// init text.
		ruleText.text = "The player who scores more than their rival with 5 shot wins the game";
		
		Text feeText =  rootRule.transform.Find("txtFeeDesc").GetComponent<Text>();
		feeText.text = "no rental fee";
		
		//default close. 
		rootRule.SetActive(false);

		// The name plate is optional in the prefab, so it is filled only when imgName exists.
		if( go.transform.Find("palMap").Find("imgName") != null)
		{
			Text stageNameText =  go.transform.Find("palMap").Find("imgName").Find("txtName").GetComponent<Text>();
			stageNameText.text = DescManager.GetInstance().GetStageName(index);
		}
		if(GameDataManager.IsMutiStageUnlock(index))
		{
			go.GetComponent<Button>().interactable = true;
			go.transform.Find("palMap").Find("palLock").gameObject.SetActive(false);
			go.transform.Find("palMap").Find("palFee").gameObject.SetActive(true);
		}
		else
		{
			go.GetComponent<Button>().interactable = false;
			go.transform.Find("palMap").Find("palLock").gameObject.SetActive(true);
			go.transform.Find("palMap").Find("palFee").gameObject.SetActive(false);
			// For a locked stage, shows total trophies against the unlock requirement, for example
			// "35/50".
			go.transform.Find("palMap").Find("palLock").Find("txtCond").GetComponent<Text>().text = GameDataManager.GetTotalTrophy()+"/"+ GameDataManager.GetMultiStageTrophyData(index).unlockTrophy.ToString();
		}

		SetFreeAdvToPlay(go.transform, index);
	}
	#endregion

	#region region action
	//播放视频看 解锁下一个关卡.
	protected override void SetFreeAdvToPlay(Transform item, int index)
	{
		// The video panel starts hidden; it is shown only for an unlocked stage when CanShowVideo
		// returns nonzero.
		GameObject root = item.transform.Find ("palAdv").gameObject;
		root.SetActive (false);
		if(!GameDataManager.IsMutiStageUnlock(index))
		{
			return;
		}
		if(GameSDKManager.s_instance.CanShowVideo() != 0){
			root.SetActive (true);
		}
	}
	#endregion

	public override void ClickItemBtn()
	{
		if(isClickingShow)
			return;
		// While the rule panel is showing, a tap acts as Back and does not start a game.
		if(isRulling)
		{
			this.ClickBackBtn();
			return;
		}
		int index = sliderControl.index;
		
		
		//get pay fee ,used in game to trim golden.
		RoundData classData = RoundDataManager.GetRoundData(index);
		// The level is recorded before the gold check, so it is stored even when the coins border
		// appears instead of a match.
		RoundDataManager.curLevel = index;
		RoundDataManager.SetLastGameLev();
		
		// Only gold strictly below the fee is blocked; gold equal to the fee is enough to play.
		if(GameDataManager.gold < classData.fee)
		{
			//未免钱不够
			UIBaseManager.PushANewBorder("common/CoinsNotEnoughBorder", null, BorderShowMode.scaleUp, null);
		}else{
			//比赛现实.
			MatchGame();
		}
	}

	protected override void ResetLastPlayLevel ()
	{
		// Keeps the last played level of the classic and rush managers aligned with battle's.
		RoundDataManager.lastGameLev = RoundDataManager.GetLastPlayIndex ();

		//classic , rush same to battle.
		ClassicDataManager.lastGameLev = ClassicDataManager.GetLastPlayIndex ();
		RushDataManager.lastGameLev = RushDataManager.GetLastPlayIndex ();
	}

	public override void MatchGame ()
	{
		// The play order is generated before the match canvas is pushed.
		RoundDataManager.GeneneralPlayOrder ();
		UIBaseManager.PushAndGotoCvs ("cvsBattleMatch", true,false);
	}

	protected override void GotoPlayLev(int stage)
	{
		RoundDataManager.curLevel = stage;
		RoundDataManager.GeneneralPlayOrder ();
		UIBaseManager.PushAndGotoCvs ("cvsBattleMatch", true,false);
	}

	public override void ClickRankings ()
	{
		GameSDKManager.s_instance.ShowLeaderBorder (0);
	}

	#region scroll action
	protected  override IEnumerator ScroolToItemDelay(float delay)
	{
		yield return new WaitForSeconds(delay);//delay is important.
		int toIndex = this.GetCurLev();

		// The delay comes first; the slider then scrolls to RoundDataManager.lastGameLev and
		// enlarges that item.
		sliderControl.ItemScrollAndScaleUp(toIndex, true);
	}
	#endregion

	#region check unclock action
	public override IEnumerator CheckStageLock(float delay, int id)
	{
		yield return new WaitForSeconds(delay);//delay 
		if(!GameDataManager.IsMutiStageUnlock(id))
		{
			Image go = imgContent.transform.GetChild(id).Find("palMap").Find("palLock").Find("lock").GetComponent<Image>(); 

			// The lock icon swings to 60, -45, 20, -15 and 5 degrees, then back to 0, over 0.15 +
			// 5 × 0.3 = 1.65 seconds, in a shake that dies down.
			Tween moveToright = go.rectTransform.DORotate(new Vector3(0,0,60),0.15f);
			Tween moveToLeft = go.rectTransform.DORotate(new Vector3(0F,0F,-45F),0.3f);
			Tween  moveToright2 = go.rectTransform.DORotate(new Vector3(0,0,20),0.3f);
			
			Tween  moveToLeft2 = go.rectTransform.DORotate(new Vector3(0,0,-15),0.3f);
			
			Tween  moveToright3 = go.rectTransform.DORotate(new Vector3(0,0,5),0.3f);

			Tween  moveToLeft3 = go.rectTransform.DORotate(new Vector3(0,0,0),0.3f);
			
			//创建一个序列（仿照flash的时间轴）
			Sequence s=DOTween.Sequence();
			
			//将要做的动作都添加到序列中，这样序列就可以按照你安排的顺序执行动作。
			s.Append(moveToright);
			s.Append(moveToLeft);
			s.Append(moveToright2);
			s.Append(moveToLeft2);
			
			s.Append(moveToright3);
			s.Append(moveToLeft3);
		}
	}
	#endregion

	#region save load stage


	protected override int GetCurLev()
	{
		return RoundDataManager.lastGameLev;
	}

	protected override bool IsPlayerMeetTheLevRequest(int lev)
	{
		//2级之下可以自由,否则检查Equip等级
		if (lev <= 2) 
		{
			return true;
		}

		//2级以上检查等级threshold.
		RoundData classData = RoundDataManager.GetRoundData(lev);
		int threshold = classData.threshold;
		// The round's threshold decides whether the equipment limit is met.
		return UIBaseManager.CheckMeetEquipLimit (threshold, this);
	}
	#endregion

	// 开发测试用，解开所有关卡
	public void ClickBtnUnlockAll()
	{
		// Unlocks every multi stage, for testing.
		GameDataManager.UnlockAllMultiStage();
	}

	public override void SetLev()
	{
		RoundDataManager.curLevel = sliderControl.index;
	}

	public override void ViewAdvForGameCallback ()
	{
		// Clears the flag so Escape works again, then records the level and starts the match.
		isViewAdv = false;
		RoundDataManager.SetLastGameLev ();
		MatchGame ();
	}

	public override int GetGameFee(int stage)
	{
		return RoundDataManager.GetRoundData(stage).fee;
	}
}
#endregion
