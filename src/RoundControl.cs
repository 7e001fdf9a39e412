/*
 * Runs one head-to-head archery match between the player and an AI rival over three or five
 * rounds, with overtime rounds after a tie. Awake builds the scene, UI, camera and targets, and
 * Start charges the entry, logs the start and places the shooters. After that, Update hands every
 * frame to roundStateMachine. The methods here move the shared status field through the
 * ShootStatus values, often after an Invoke delay that ends in NoticeNextStatus. Scores, rounds,
 * skills and the current player index live in the static RoundDataManager. comleteCount counts the
 * shots taken on the current arrow, and isFinishAdvance marks a match already decided, so later
 * stages can end it early.
 */
using UnityEngine;
using DG.Tweening;

public class RoundControl : ClassicControl {

	/// <summary>
	/// Created from a prefab in InitGameUi. InitGameObjAndParam then looks up the child objects
	/// under it, so it must exist before that call.
	/// </summary>
	public RoundUiManager roundUiManager;
	/// <summary>
	/// Not assigned anywhere here, so it must be set on the component before the first Update runs.
	/// </summary>
	public RoundStateMachine roundStateMachine;
	/// <summary>
	/// Set by CheckFinishAdvance when one side's lead can no longer be caught in the rounds left.
	/// NextArrowPrapre, ChangeShootStatutsDelay and GotoNextRound read it to end the match early.
	/// </summary>
	protected bool isFinishAdvance=false;
	void Awake(){
		AwakeProc ();
	}
	void Start () {		
		StartProc ();
	}
	/// <summary>
	/// Nothing else runs per frame here; all per-frame match logic goes through the state machine.
	/// </summary>
	void Update(){
		roundStateMachine.StateUpdate ();
	}

	/// <summary>
	/// init must run first, because the resets below and the shooter and camera setup need the
	/// scene objects, UI, camera manager and targets it creates.
	/// </summary>
	protected override void AwakeProc(){
		init ();
		aimTime=0;
		isTimeCritical=false;
		isTurnPrepare=false;
		isBowInRange=true;
		addTimeArrowAndSight=0;
		status=ShootStatus.showSence;
		shootResult=ShootResult.outBridle;

		isOtherAimPrepare=false;
		isAiHitOtherBrilde=false;
		isPlayerHitOtherBrilde=false;
		RingsManager.curRing=0;

		// Initialises both shooters by index. Only the shooter at index 0 gets true as its second
		// argument.
		int index=0;
		for(index=0;index<2;index++){
			bool tag=false;
			if(index==0){
				tag=true;
			}
			senceInitor.shooters[index].transform.GetComponent<ShooterManager>().Init(index,tag);
		}
		// When aimViewMode is 1, the shoot camera's start rotation is also reset after the camera
		// is initialised.
		cameraManager.Init ();
		if(GameConfig.aimViewMode==1){
			cameraManager.ResetShootCameraStartRatation(true);
		}
	}


	/// <summary>
	/// The order matters because each step uses what the previous ones set up. InitSence needs
	/// senceInitor and the round data. InitGameObjAndParam searches under the roundUiManager that
	/// InitGameUi creates. environmentManager is only found in InitGameObjAndParam, so its
	/// AwakeProc must come last.
	/// </summary>
	protected override void init(){
		
		ReadConfData();
		RoundDataManager.InitData();
		senceInitor = GameObject.Find ("SenceInit").GetComponent<GameSenceInitor> ();
		InitSence ();
		InitGameUi ();
		InitGameObjAndParam ();
		CreateTargets();
		InitDistanceFlag ();
		environmentManager.AwakeProc ();
	}

	/// <summary>
	/// When the current round data's self is 2, mirrors each shooter's local x so the two swap
	/// sides. For example, x = 3 becomes -3. The check does not depend on i, so each shooter is
	/// flipped exactly once.
	/// </summary>
	protected void SwitchShooter(){
		int i = 0;
		for(i=0;i<2;i++){
			if(RoundDataManager.GetCurRoundData().self ==2){
				//左右交互
				Vector3 tmpPos=senceInitor.shooters[i].transform.localPosition;
				tmpPos.x=-tmpPos.x;
				senceInitor.shooters[i].transform.localPosition=tmpPos;
			}
		}		
	}

	/// <summary>
	/// Copies the round timings from GameConfig into the inherited fields. ChangeShootStatutsDelay
	/// later uses them as Invoke delays.
	/// </summary>
	protected override void ReadConfData(){
		
		timeBtwRound=GameConfig.timeBtwRound;
		timeWhenMoveCnt=GameConfig.timeWhenMoveCnt;
		timeWhenshowResult=GameConfig.timeWhenshowResult;
		timeJudgeWhoWin=GameConfig.judgeWhoWinTime;
	}

	/// <summary>
	/// The round data's self picks the starting shooter: self 1 uses shooters[0] and self 2 uses
	/// shooters[1].
	/// </summary>
	protected override void InitSence(){
		InitShooter ();
		senceInitor.gameController = transform.gameObject;
		shooterManager = senceInitor.shooters[RoundDataManager.GetCurRoundData().self-1].GetComponent<ShooterManager> ();
	}

	public override void InitGameUi(){
	    string path=ResourceManager.pathGameCorePref;
		path+="RoundUiController";
		roundUiManager=ResourceManager.CreateGameObjFullPath(path).GetComponent<RoundUiManager>();
	}


	/// <summary>
	/// All of these are found by name. GameInfo must be a child of the round UI prefab, and
	/// EnvmController and GameUiShow must sit under GameInfo.
	/// </summary>
	protected override void InitGameObjAndParam(){
		senceInitor.gameInfo = roundUiManager.transform.Find ("GameInfo").gameObject;
		cameraManager=GameObject.Find ("CameraController").GetComponent<CameraManager>();
		environmentManager = senceInitor.gameInfo.transform.Find ("EnvmController").GetComponent<EnvironmentManager> ();
		aimTimeManager=senceInitor.gameInfo.transform.Find ("GameUiShow").GetComponent<AimTimeManager>();
		arrowCountManager=senceInitor.gameInfo.transform.Find ("GameUiShow").GetComponent<ArrowCountManager>();
	}


 	/// <summary>
 	/// Runs after Awake, so targetsControl already exists for ResetCurBridle. Deducts the trophy
 	/// cost for the level, raises the play-count statistic by one, sends the "uus" message, tracks
 	/// a level event with code 1, then starts the game.
 	/// </summary>
 	protected override void	StartProc(){
		ResetCurBridle ();
		GameDataManager.DeducteMultiTrophy (RoundDataManager.curLevel);
		status = ShootStatus.showSence;
		GameDataManager.SetStaticData(GameStasticsType.roundRecord,GameDataManager.roundPlayCount+1);


		NetManager.GetInstance().SendMsgToWs("uus",null,null,30f,2);
		UmengTrack.Track(UmengTrack.TRACK_ID.Level,1,RoundDataManager.GetCurRoundData().umengID,string.Empty);



		CheckHasAsync("cvsBattleFinish");
		InitOtherParam ();
		BeginRoundGame();

	}

	/// <summary>
	/// Restarts the target movement, then puts the current shooter forward and the other one back.
	/// </summary>
	public void BeginRoundGame(){
		targetsControl.ResumeTargetsMove ();
		ChangeShooters();
	}
	/// <summary>
	/// Takes the current target and recomputes the player's arrow impulse for the level distance.
	/// outBridleZ is the target's z plus outRange; for example, z 20 with outRange 2 gives 22. The
	/// miss checks add further margins on top of this.
	/// </summary>
	public override void ResetCurBridle(){
		bridle=targetsControl.GetCurBridle();
		bridleManager=bridle.GetComponent<BridleManager>();
		CalArrowImplus (GetBridleDesignDistance());
		outBridleZ=bridle.transform.position.z;
		outBridleZ=outBridleZ+targetsControl.outRange;
	}

	/// <summary>
	/// Maps curPlayerIndex to a shooter. If self is 1 the index is used as is; if self is 2 it is
	/// mirrored. For example, self 2 with curPlayerIndex 0 returns shooters[1].
	/// </summary>
	protected override ShooterManager GetCurShooter(){
		if (RoundDataManager.GetCurRoundData ().self == 1) {
			return senceInitor.shooters [RoundDataManager.curPlayerIndex].GetComponent<ShooterManager> ();
		} else {
			return senceInitor.shooters [1 - RoundDataManager.curPlayerIndex].GetComponent<ShooterManager> ();
		}
	}
	/// <summary>
	/// The opposite mapping to GetCurShooter, so the two methods always return different shooters
	/// of the pair.
	/// </summary>
	protected ShooterManager GetViewShooter(){
		if (RoundDataManager.GetCurRoundData ().self == 1) {
			return senceInitor.shooters [1 - RoundDataManager.curPlayerIndex].GetComponent<ShooterManager> ();
		} else {
			return senceInitor.shooters [RoundDataManager.curPlayerIndex].GetComponent<ShooterManager> ();
		}
	}
	/// <summary>
	/// Pushes the viewing shooter back to z = -5 and brings the current shooter to z = 0. The shoot
	/// camera's world position is saved first and restored afterwards, so these moves never shift
	/// the camera.
	/// </summary>
	protected void ChangeShooters(){
		Vector3 curCameraPos = cameraManager.shootCamera.gameObject.transform.position;
		ShooterManager viewShooter = GetViewShooter ();
		Vector3 tmpPos=viewShooter.gameObject.transform.position;
		tmpPos.z=-5;
		viewShooter.gameObject.transform.position=tmpPos;
		ShooterManager curShooter = GetCurShooter ();
		tmpPos=curShooter.gameObject.transform.position;
		tmpPos.z=0;
		curShooter.gameObject.transform.position=tmpPos;
		cameraManager.shootCamera.gameObject.transform.position = curCameraPos;
	}

	public override float GetBridleDesignDistance(){
        RoundLevData curData =RoundDataManager.GetCurRoundLevelData();
		return curData.distBridle;
	}

	public override void ResetShootCameraPostion(){
		cameraManager.ResetAimOffset ();
		Vector3 tmpPos = GameConfig.RoundStartPos;
		cameraManager.shootCamera.gameObject.transform.position = tmpPos;
	}

	public override void ShowPlayerTurn (){
		cameraManager.ShowRoundPalyerTurn ();
	}

	/// <summary>
	/// Waits a random 0.3 to 1.5 seconds before advancing the state. The Invoke uses the method
	/// name as a string, so renaming NoticeNextStatus breaks every delayed call without a compile
	/// error.
	/// </summary>
	public override void OtherDrawIdleProc (){
		float delayShoot = UnityEngine.Random.Range(0.3f,1.5f);
		Invoke ("NoticeNextStatus",delayShoot);
	}

	/// <summary>
	/// Advances status after a delay. A shown result moves to the centring view. After centring,
	/// the match either ends early or, when comleteCount is 2, both sides have shot and the next
	/// arrow starts. Otherwise the turn passes to the side that has not shot yet. Any status not
	/// listed here is left unchanged.
	/// </summary>
	protected override void NoticeNextStatus(){
		if (status == ShootStatus.showResult) {
			status = ShootStatus.moveToBridleCenter;
		} else if (status == ShootStatus.otherShowResult) {
			status = ShootStatus.otherMoveToBridleCenter;
		} else if (status == ShootStatus.otherMoveToBridleCenter) {
			if(CheckFinishAdvance() == true){
				NextArrowPrapre ();
			}else{
				if (comleteCount == 2) {
					status = ShootStatus.nextArrow;
				}else{
					status = ShootStatus.selfTurn;
				}
			}
		} else if (status == ShootStatus.moveToBridleCenter) {
			if(CheckFinishAdvance() == true){
				NextArrowPrapre ();
			}else{
				if (comleteCount == 2) {
					status = ShootStatus.nextArrow;
				}else{
					status = ShootStatus.otherTurn;
				}
			}
		} else if (status == ShootStatus.aimTimeOut) {
			if(CheckFinishAdvance() == true){
				NextArrowPrapre ();
			}else{
				if (comleteCount == 2) {
					status = ShootStatus.nextArrow;
				}else{
					// A timed-out shot still counts as taken, so the turn goes to whichever side
					// was not the timed-out shooter.
					if(shooterManager.isSelf == true){
						status = ShootStatus.otherTurn;
					}else{
						status = ShootStatus.selfTurn;
					}
				}
			}
		} else if (status == ShootStatus.otherIdle) {
			OtherIdle ();
		} else if (status == ShootStatus.judgeWhoWin) {
			// Sends judgeWhoWin on to nextRound, where GotoNextRound decides whether the match is
			// over.
			status= ShootStatus.nextRound;
		}
	}

	/// <summary>
	/// Ignores taps while paused, while a UI element took the click, or while a face is shown.
	/// Otherwise a tap or click shows a "not your turn" prompt 100 px away from the touch: below it
	/// near the top edge, above it elsewhere. For example, on a 1920 px screen a tap at y 1700 is
	/// above 1620, so the prompt goes to y 1600. The point is converted through the UI camera and
	/// given z = 20.
	/// </summary>
	protected override void CheckTouchWhenOtherTurn(){
		if (roundUiManager.isPause == true) {
			return;
		}

		if (roundUiManager.isGameUiClick == true) {
			return;
		}
		if (roundUiManager.gameface.isShowFace == true) {
			return;
		}
		Vector3 clickPos = Input.mousePosition;
		if (Input.GetMouseButtonDown (0) || (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began)) {
			clickPos = Input.mousePosition;
			if(clickPos.y>Screen.height-300f){
				clickPos.y-=100f;
			}else{
				clickPos.y+=100f;
			}
			Vector3 targetPos=GetGameUi().transform.Find("UICamera").GetComponent<Camera>().ScreenToWorldPoint(clickPos);
			targetPos.z=20f;
			roundUiManager.ShowNotYourTurn (targetPos);
			
		} 				

	}

	/// <summary>
	/// The AI only keeps drawing while the aim time has not run out. Player taps are still answered
	/// during its turn.
	/// </summary>
	public override void OtherDrawArrow(){
		CheckTouchWhenOtherTurn ();
		if (CheckTimeOut () == false) {
			shooterManager.OtherDrawArrow ();
		}
	}

	/// <summary>
	/// The evaluation used for matchmaking is only recorded for the player's own shots while no
	/// self skill is active. realScore is only used for the on-screen points.
	/// </summary>
	protected override void ScoreProc(int score,int realScore){
		RoundDataManager.RecordScore (shooterManager.isSelf, score);
		if (shooterManager.isSelf == true&&RoundDataManager.selfSkillStatus==RoundSkillType.none) {
			RoundMatchBase.GetInstance().RecordEvaluate(score);
		}
		roundUiManager.RecordScore(shooterManager.isSelf);
		roundUiManager.showPoint (realScore, false);
	}

	/// <summary>
	/// Adds this frame's time to aimTime and refreshes the timer display. The limit is skillAimTime
	/// when the reduce-aim-time skill hits the current shooter, otherwise maxAimTime. Past the
	/// limit, the player's or the AI's timeout handler runs and true is returned, so callers skip
	/// drawing or aiming that frame.
	/// </summary>
	protected override bool CheckTimeOut(){
		aimTime += Time.deltaTime;
		roundUiManager.ReflushAimTime ();
		float maxTime = GameConfig.maxAimTime;
		if (IsReduceAimTime() == true) {
			maxTime=GameConfig.skillAimTime;
		}
		if (aimTime >= maxTime) {
			if(shooterManager.isSelf==true){
				AimTimeOutProc();
			}else{
				OtherAimTimeOutProc();
			}
			cameraManager.ResetViewField();
			return true;
		}

		return false;
	}




	/// <summary>
	/// comleteCount is raised here for the AI's shot, matching the increment in shoot for the
	/// player's. The target is paused so the arrow flies at a still target.
	/// </summary>
	protected override void OtherShootParamPrepare(){
		roundUiManager.EndAimTime ();
		isOtherAimOver = false;
		comleteCount++;
		targetsControl.PauseTargetsMove ();
		shootForestLastTime=0;
		isPreCalRings=false;
	}
	/// <summary>
	/// The velocity is computed before the arrow is detached; after SetParent(null) it flies in
	/// world space. The bow comes back after 0.2 seconds, and status shootForecast hands the flight
	/// over to the state machine.
	/// </summary>
	public override void OtherShoot(){
		OtherShootParamPrepare ();
		OtherCalAndArrowAddVelocity ();
		shooterManager.arrow.transform.SetParent (null);
		shooterManager.isArrowNew=false;
		aimTimeManager.isTiming=false;
		HideBowAndShooter ();
		Invoke("ResetBowAndShooter",0.2f);
		shooterManager.ShowArrowEffect ();
		cameraManager.ResetViewField();
		status = ShootStatus.shootForecast;
		MusicManager.PlaySoundWithEvent(SoundEvent.arrowShot);
		RestAiBehavio ();
	}

	/// <summary>
	/// Schedules NoticeNextStatus with a delay that depends on status. A player miss waits
	/// timeWaitWhenOutBridle instead of the normal result time. Statuses not listed here schedule
	/// nothing, so the state would stay where it is.
	/// </summary>
	public override void ChangeShootStatutsDelay(){
		if (status == ShootStatus.showResult) {
			if (isHitBridle == true) {
				Invoke ("NoticeNextStatus", timeWhenshowResult);
			} else {
				Invoke ("NoticeNextStatus",GameConfig.timeWaitWhenOutBridle);
			}
		} else if (status == ShootStatus.otherShowResult) {
			Invoke ("NoticeNextStatus", timeWhenshowResult);
		} else if(status == ShootStatus.moveToBridleCenter){
			Invoke ("NoticeNextStatus", timeWhenMoveCnt+GameConfig.timeAfterMoveCnt);
		}else if(status == ShootStatus.otherMoveToBridleCenter){
			Invoke ("NoticeNextStatus", timeWhenMoveCnt+GameConfig.timeAfterMoveCnt);
		}else if(status == ShootStatus.judgeWhoWin){	
			// judgeWhoWin waits judgeWhoWinTime normally, and judgeWhoWinOverTime once the final
			// regular round is reached or the match ended early. For example, round 6 of a
			// five-round game uses the overtime delay.
			float subDelta = timeJudgeWhoWin;
			int totalRound=5;
			if(IsThreeRoundGame()==true){
				totalRound = 3;
			}
			if(RoundDataManager.gameRound >= totalRound){
				subDelta = GameConfig.judgeWhoWinOverTime;
			}else if(isFinishAdvance == true){
				subDelta = GameConfig.judgeWhoWinOverTime;
			}
			Invoke ("NoticeNextStatus", subDelta);
		}else if(status == ShootStatus.nextRound){
			Invoke ("NoticeNextStatus", timeBtwRound);
		}else if(status == ShootStatus.aimTimeOut){
			Invoke ("NoticeNextStatus", GameConfig.aimTimeOutPromptTime);
		}
	}

	/// <summary>
	/// Only level 1 with classic targets is a three-round game; every other combination plays five
	/// rounds.
	/// </summary>
	protected bool IsThreeRoundGame(){
		if (RoundDataManager.curLevel == 1 
			&& targetsControl.family == TargetFamily.classic) {
			return true;
		}else{
			return false;
		}
	}
	/// <summary>
	/// Clears the per-arrow shot count and the aim flags, resets the shooters and shows the face
	/// button again, which shoot hides. It then branches on game length and on whether the match
	/// was already decided.
	/// </summary>
	public override void NextArrowPrapre(){
		comleteCount = 0;
		isEnterBridle = false;
		isOtherAimPrepare = false;
		isAimPrepare = false;
		GotoNextArrow();
		roundUiManager.gameface.btnFace.gameObject.SetActive (true);
		if (IsThreeRoundGame () == true) {
			if (isFinishAdvance == true) {
				FinishGameAdvanceForThreeRound ();
			} else {
				NextArrowPrapreForThreeRound ();
			}
		} else {
			if (isFinishAdvance == true) {
				FinishGameAdvanceForFiveRound ();
			} else {
				NextArrowPrapreForFiveRound ();
			}
		}

	}
	/// <summary>
	/// A draw shows no face.
	/// </summary>
	protected override void ShowResultFace(){
		if (RoundDataManager.gameResult == GameResult.win) {
			AiLoseGameFace();
		}else if(RoundDataManager.gameResult == GameResult.fail){
			AiWinGameFace();
		}
	}

	/// <summary>
	/// Before round 5 the match simply moves on. In round 5 the normal result is shown. In overtime
	/// the result is shown only when gameResult is no longer a draw; otherwise it returns straight
	/// to nextRound without tracking or a delay, so another overtime round follows. Classic and
	/// people targets pass true to CalRoundResult.
	/// </summary>
	protected void NextArrowPrapreForFiveRound(){
		if (RoundDataManager.gameRound >= 5) {
			CheckHasAsync("cvsBattleFinish");
			GameResult hitRet = GameResult.draw;
			if(targetsControl.family==TargetFamily.classic||targetsControl.family==TargetFamily.people){
				hitRet = RoundDataManager.CalRoundResult(true,5);
			}else{
				hitRet = RoundDataManager.CalRoundResult(false,5);
			}
			status=ShootStatus.judgeWhoWin;
			if(RoundDataManager.gameRound==5){
				roundUiManager.ShowRoundResult(hitRet);
				ShowResultFace();
			}else{
				if( RoundDataManager.gameResult != GameResult.draw){
					roundUiManager.ShowOverTimeResult(hitRet);
				}else{
					status=ShootStatus.nextRound;
					return;
				}
			}
			TrackGameScore();
			ChangeShootStatutsDelay();
		} else {
			status = ShootStatus.nextRound;
		}
	}

	/// <summary>
	/// Same scoring as the normal end but reached early. It always uses ShowRoundResult, never the
	/// overtime display.
	/// </summary>
	protected void FinishGameAdvanceForFiveRound(){
		CheckHasAsync("cvsBattleFinish");
		GameResult hitRet = GameResult.draw;
		if(targetsControl.family==TargetFamily.classic||targetsControl.family==TargetFamily.people){
			hitRet = RoundDataManager.CalRoundResult(true,5);
		}else{
			hitRet = RoundDataManager.CalRoundResult(false,5);
		}
		status=ShootStatus.judgeWhoWin;
		roundUiManager.ShowRoundResult(hitRet);	
		ShowResultFace();
		TrackGameScore();
		ChangeShootStatutsDelay();

	}

	/// <summary>
	/// Unlike the five-round version, only the classic family passes true to CalRoundResult here.
	/// </summary>
	protected void FinishGameAdvanceForThreeRound(){
		CheckHasAsync("cvsBattleFinish");
		GameResult hitRet = GameResult.draw;
		if(targetsControl.family==TargetFamily.classic){
			hitRet = RoundDataManager.CalRoundResult(true,3);
		}else{
			hitRet = RoundDataManager.CalRoundResult(false,3);
		}
		status=ShootStatus.judgeWhoWin;
		roundUiManager.ShowRoundResult(hitRet);	
		ShowResultFace();
		TrackGameScore();
		ChangeShootStatutsDelay();
		
	}
	
	/// <summary>
	/// Works like the five-round version with 3 as the limit. Round 3 shows the normal result, and
	/// later rounds show the overtime result or, on a draw, go on to another round.
	/// </summary>
	protected void NextArrowPrapreForThreeRound(){
		if (RoundDataManager.gameRound >= 3) {
			CheckHasAsync("cvsBattleFinish");
			GameResult hitRet = GameResult.draw;
			if(targetsControl.family==TargetFamily.classic){
				hitRet = RoundDataManager.CalRoundResult(true,3);
			}else{
				hitRet = RoundDataManager.CalRoundResult(false,3);
			}
			status=ShootStatus.judgeWhoWin;
			if(RoundDataManager.gameRound==3){
				roundUiManager.ShowRoundResult(hitRet);	
				ShowResultFace();
			}else{
				if( RoundDataManager.gameResult != GameResult.draw){
					roundUiManager.ShowOverTimeResult(hitRet);
				}else{
					status=ShootStatus.nextRound;
					return;
				}
			}
			TrackGameScore();
			ChangeShootStatutsDelay();
		} else {
			status = ShootStatus.nextRound;
		}
	}


	/// <summary>
	/// Only classic and people targets can end early. Other families return false and leave
	/// isFinishAdvance as it was.
	/// </summary>
	protected bool CheckFinishAdvance(){
		if (targetsControl.family == TargetFamily.classic) {
			isFinishAdvance=CheckClassicFinishAdvance();
			return isFinishAdvance;
		} else if (targetsControl.family == TargetFamily.people) {
			isFinishAdvance = CheckPeopelFinishAdvance();
			return isFinishAdvance;
		}else{
			return false;
		}
	}

	/// <summary>
	/// Assumes at most 10 points per shot. lastRound is the number of whole rounds left after this
	/// one. When comleteCount is 2 both sides still have lastRound shots. Otherwise one side still
	/// has the current shot, so its bound uses lastRound+1. Overtime never ends early here. For
	/// example, five rounds, round 4, player offensive, comleteCount 1, player 38, rival 25: 25 +
	/// 20 = 45 is not below 38, so play continues; with the rival on 15, 35 &lt; 38 ends the match.
	/// </summary>
	protected bool CheckClassicFinishAdvance(){
		if (RoundDataManager.gameRound > GetTotalRound()) {
			return false;
		}

		int lastRound=GetTotalRound()-RoundDataManager.gameRound;
		if (RoundDataManager.IsPlayerOnTheOffensive () == true) {
			if (comleteCount == 2) {
				if (RoundDataManager.otherScore + 10 * lastRound < RoundDataManager.selfScore) {
					return true;
				} else if (RoundDataManager.selfScore + 10 * lastRound < RoundDataManager.otherScore) {
				
					return true;
				}
			} else {
				if (RoundDataManager.otherScore + 10 * (lastRound+1) < RoundDataManager.selfScore) {
					return true;
				} else if (RoundDataManager.selfScore + 10 * lastRound< RoundDataManager.otherScore) {
				
					return true;
				}
			}
		} else {
			if (comleteCount == 2) {
				
				if (RoundDataManager.otherScore + 10 *lastRound < RoundDataManager.selfScore) {
				
					return true;
				} else if (RoundDataManager.selfScore + 10 *lastRound < RoundDataManager.otherScore) {
				
					return true;
				}
			} else {
				
				if (RoundDataManager.otherScore + 10 *  lastRound < RoundDataManager.selfScore) {
				
					return true;
				} else if (RoundDataManager.selfScore + 10 *(lastRound+1)< RoundDataManager.otherScore) {
				
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same catch-up rule as the classic check, but with 12 as the highest score per shot.
	/// </summary>
	protected bool CheckPeopelFinishAdvance(){
		if (RoundDataManager.gameRound > GetTotalRound()) {
			return false;
		}
		
		int lastRound=GetTotalRound()-RoundDataManager.gameRound;
		if (RoundDataManager.IsPlayerOnTheOffensive () == true) {
			if (comleteCount == 2) {
				if (RoundDataManager.otherScore + 12 * lastRound < RoundDataManager.selfScore) {
					return true;
				} else if (RoundDataManager.selfScore + 12 * lastRound < RoundDataManager.otherScore) {
					
					return true;
				}
			} else {
				if (RoundDataManager.otherScore + 12 * (lastRound+1) < RoundDataManager.selfScore) {
					return true;
				} else if (RoundDataManager.selfScore + 12 * lastRound< RoundDataManager.otherScore) {
					
					return true;
				}
			}
		} else {
			if (comleteCount == 2) {
				
				if (RoundDataManager.otherScore + 12 *lastRound < RoundDataManager.selfScore) {
					
					return true;
				} else if (RoundDataManager.selfScore + 12 *lastRound < RoundDataManager.otherScore) {
					
					return true;
				}
			} else {
				
				if (RoundDataManager.otherScore + 12 *  lastRound < RoundDataManager.selfScore) {
					
					return true;
				} else if (RoundDataManager.selfScore + 12 *(lastRound+1)< RoundDataManager.otherScore) {
					
					return true;
				}
			}
		}
		return false;
		
	}

	/// <summary>
	/// Sends the player's score for analytics under an id built from the level; for example, level
	/// 3 gives "battle_score_3".
	/// </summary>
	private void TrackGameScore(){
		string campId = "battle_score_" + RoundDataManager.curLevel;
		string label = string.Empty;
		int val = RoundDataManager.GetScore(true);
		UmengTrack.Track(UmengTrack.TRACK_ID.gameScore,val,campId,label);
	}

	public override void GotoNextArrow(){
        senceInitor.ResetShooters();
	}

	/// <summary>
	/// After the final regular round, fruit matches always end, and other matches end unless tied.
	/// Before it, only an early decision ends the match. Otherwise the round data, skills, wind and
	/// score display are reset, and the turn goes to the side that did not shoot last. If gameRound
	/// now equals the total plus one, the first overtime round is being prepared.
	/// </summary>
	public override void GotoNextRound(){
		int totalRound=5;
		if(IsThreeRoundGame()==true){
			totalRound = 3;
		}
		if (RoundDataManager.gameRound >= totalRound) {
			if(targetsControl.family==TargetFamily.fruit){
				status =ShootStatus.finish;
				return;
			}
			if(RoundDataManager.gameResult != GameResult.draw){
				status = ShootStatus.finish;
				return;
			}
		} else {
			if(isFinishAdvance == true){
				status =ShootStatus.finish;
				return;
			}
		}
		
		RoundDataManager.ResetRoundData();
		ResetSkillStatus();
		environmentManager.ResetWindParamForRound ();
		roundUiManager.ResetScore ();
		roundUiManager.SetRound ();
		
		if(shooterManager.isSelf == true) {
			status = ShootStatus.otherTurn;
		}else{
			status = ShootStatus.selfTurn;
		}
		if (RoundDataManager.gameRound == (totalRound+1)) {
			status = ShootStatus.overTimePrepaer;
			roundUiManager.OverTimePrepare ();
		}
	}

	/// <summary>
	/// A skill lasts through the round stored in its SkillRound, and a stored round of 0 means
	/// none. The reducePower status is cleared before the impulse is recomputed, so the
	/// recomputation no longer halves the bow strength. Swapping those two lines would keep the
	/// penalty.
	/// </summary>
	protected void ResetSkillStatus(){
		if (RoundDataManager.selfSkillRound > 0 
			&& RoundDataManager.gameRound > RoundDataManager.selfSkillRound) {
			if(RoundDataManager.selfSkillStatus == RoundSkillType.reducePower){
				RoundDataManager.selfSkillStatus = RoundSkillType.none;
				CalArrowImplus(GetBridleDesignDistance());
			}
			RoundDataManager.selfSkillStatus = RoundSkillType.none;
		}
		if (RoundDataManager.rivalSkillRound > 0 
			&& RoundDataManager.gameRound > RoundDataManager.rivalSkillRound) {
			if(RoundDataManager.rivalSkillStatus == RoundSkillType.reducePower){
				RoundDataManager.rivalSkillStatus = RoundSkillType.none;
				CalOtherArrowImplus(GetBridleDesignDistance(),GetOtherShooter().bowData);
			}
			RoundDataManager.rivalSkillStatus = RoundSkillType.none;
		}
	}

	/// <summary>
	/// Flips curPlayerIndex between 0 and 1 and picks the new current shooter. The ring counter is
	/// reset and the target is reset only when targetsControl asks for it. The shooters are then
	/// swapped forward and back.
	/// </summary>
	protected override void ChangePlayerPrepare(){
		RoundDataManager.curPlayerIndex=1-RoundDataManager.curPlayerIndex;
		shooterManager= GetCurShooter();
		cameraManager.ResetShootCamera();
		if(targetsControl.CheckTargetNeedReset()==true){
			ResetCurBridle();
		}
		
		RingsManager.curRing=0;
		bridle=targetsControl.GetCurBridle();
		ChangeShooters ();
		cameraManager.ResetShootCameraPosForChangeTurn ();
		isTurnPrepare=true;
	}

	/// <summary>
	/// In overtime, the heartbeat coroutine starts once; isPlayHeartBeat blocks repeats until shoot
	/// clears it. A tap only starts a shot if the aim time has not run out and the tap did not land
	/// on UI.
	/// </summary>
	public override void IdleProc(){
		if (RoundDataManager.gameRound > GetTotalRound() && isPlayHeartBeat == false) {
			isPlayHeartBeat=true;
			StartCoroutine (PlayHeartBeatWhenOverTime (0f));
		}
		if(CheckTimeOut()==false){
			if (roundUiManager.isGameUiClick == true) {
				return ;
			}
			if (Input.GetMouseButtonDown (0) || (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began)) {
				beginShoot ();
			}			
		}
	}

	/// <summary>
	/// A timeout counts as a shot of 0 points. That keeps comleteCount and the score history in
	/// step, and the arrow is destroyed after a delay.
	/// </summary>
	protected override void AimTimeOutProc(){
		status = ShootStatus.aimTimeOut;
		Destroy (shooterManager.arrow,GameConfig.timeDestoyOutArrow);
		if (shooterManager.isDrawing == true) {
			shooterManager.isDrawing = false;
		}
		comleteCount++;
		ScoreProc(0,0);
		ChangeShootStatutsDelay();
	}
	/// <summary>
	/// The arrow's forward direction is recorded before AddVelocityAndCalResultEvaluate gives it
	/// speed. shootResult is checked only after that call, so a perfect result can spin the arrow.
	/// The face button stays hidden until NextArrowPrapre shows it again.
	/// </summary>
	public override void shoot(){
		shootForestLastTime=0;
		isPreCalRings=false;
		comleteCount++;
		aimTimeManager.isTiming=false;
		MusicManager.PlaySound("sound/ArrowShoot");
		shooterManager.arrow.GetComponent<ArrowObj>().RecordEulerAngle(shooterManager.arrow.transform.forward);
		AddVelocityAndCalResultEvaluate ();

		roundUiManager.EndAimTime ();
		targetsControl.PauseTargetsMove ();

		shooterManager.arrow.transform.SetParent (null);
		shooterManager.isArrowNew = false;
		HideBowAndShooter ();
		Invoke("ResetBowAndShooter",0.12f);
		StartCoroutine(shooterManager.ShowArrowEffectDelay(0));

		cameraManager.ResetViewField();
		StartCoroutine(PlayArrowShotingSoundDelay(0));
		if(isPlayHeartBeat==true){
			isPlayHeartBeat=false;
		}
		if (shootResult == ShootResult.perfecet) {
			shooterManager.arrow.transform.GetComponent<ArrowObj>().StartRotaion();
		}
		roundUiManager.gameface.btnFace.gameObject.SetActive (false);
	}

	/// <summary>
	/// Works like ScoreProc but also stores the distance from the centre for the shooter's side.
	/// </summary>
	private void HitScoreProc(int score,int realScore,float dist,float precisionScore){
		RoundDataManager.RecordScore (shooterManager.isSelf, score);
		RoundDataManager.SetExtalDist (shooterManager.isSelf, dist);
		if (shooterManager.isSelf == true&&RoundDataManager.selfSkillStatus==RoundSkillType.none) {
			RoundMatchBase.GetInstance().RecordEvaluate(score);
		}
		roundUiManager.RecordScore(shooterManager.isSelf);
		roundUiManager.showPoint (realScore,false);
	}

	/// <summary>
	/// With banEvenNumbers in selfSkillStatus and the player shooting an even score, the player
	/// keeps score minus 3 (never below 0) and the rival gains 3. For example, 8 gives the player
	/// 5, and 2 gives 0. On bingo targets, final scores of 16 and 1 trigger special faces.
	/// </summary>
	public override void SelfHitBridlePorc(int score,int realScore,float distWithCenter=0f,float precisionScore=0f){
		PlayScoreSound (score,precisionScore);
		int finalRealScore=score;
		if (IsPlayerBanEvenNumbers (score) == true) {
			finalRealScore=GivePlayerSocreToRival(score);
		}
		HitScoreProc (finalRealScore,realScore,distWithCenter,precisionScore);
		setShootStatus (ShootStatus.showResult);
		cameraManager.NoticeArrowOver ();

		if (targetsControl.family == TargetFamily.bingo) {
			roundUiManager.ShowHitBingoScore(finalRealScore);
			if(finalRealScore==16){
				BingoSixteenFace ();
			}else if (finalRealScore==1){
				BingoOneFace ();
			}
		}
		DailyDataManager.AddCompPercetCount (TaskType.battlesTotal, finalRealScore);
		AiShowFaceWithSelfScore (finalRealScore);
		
	}
	/// <summary>
	/// Runs only when rival faces are enabled and none is showing. A score at or above the bullseye
	/// has a 1 in 3 chance of a face: depressed or anger at 1 in 4 each, fear 2 in 4. A score below
	/// 5 has the same chance: proud 2 in 4, boring or but 1 in 4 each. Scores in between show
	/// nothing.
	/// </summary>
	protected override void AiShowFaceWithSelfScore(int score){
		if (roundUiManager.gameface.isRivalShowFace == false) {
			return;
		}
		if (roundUiManager.gameface.aiFaceInfo.isInShow == true) {
			return;
		}
		if (score >= GetBulleyeSocre()) {
			if (UnityEngine.Random.Range (0, 3) == 0) {
				int tmpRand = UnityEngine.Random.Range (0, 4);
				if (tmpRand == 0) {
					roundUiManager.gameface.SetAiFace (AiMood.depressed, 1.5f, 3.5f);
				} else if (tmpRand == 1) {
					roundUiManager.gameface.SetAiFace (AiMood.anger, 1.5f, 3.5f);
				} else {
					roundUiManager.gameface.SetAiFace (AiMood.fear, 1.5f, 3.5f);
				}
				roundUiManager.gameface.GeneralRivalFaceShow ();
			}
		}else if (score < 5 ) {
			if (UnityEngine.Random.Range (0, 3) == 0) {
				int tmpRand = UnityEngine.Random.Range (0, 4);
				if (tmpRand <= 1) {
					roundUiManager.gameface.SetAiFace (AiMood.pround, 2.5f, 5f);
				} else if (tmpRand <= 2) {
					roundUiManager.gameface.SetAiFace (AiMood.boring, 2.5f, 5f);
				}else{
					roundUiManager.gameface.SetAiFace (AiMood.but, 2.5f, 5f);
				}
				roundUiManager.gameface.GeneralRivalFaceShow ();
			}
		}
	}
	

	/// <summary>
	/// Mirrors SelfHitBridlePorc for the rival: an even score under the rival's ban costs it 3
	/// points, which go to the player. Daily tasks are not counted for rival shots.
	/// </summary>
	public override void OtherHitBridlePorc(int score,int realScore,float distWithCenter=0f,float precisionScore=0f){
		PlayOtherScoreSound (score,precisionScore);
		int finalRealScore=score;
		if (IsRivalBanEvenNumbers (score) == true) {
			finalRealScore=GiveRivalSocreToPlayer(score);
		}
		HitScoreProc (finalRealScore,realScore,distWithCenter,precisionScore);
		setShootStatus (ShootStatus.otherShowResult);
		cameraManager.NoticeArrowOver ();


		if (targetsControl.family == TargetFamily.bingo) {
			roundUiManager.ShowHitBingoScore(finalRealScore);
			if(finalRealScore==16){
				BingoSixteenFace ();
			}else if (finalRealScore==1){
				BingoOneFace ();
			}
		}
		AiShowFaceWithRivalScore (finalRealScore);
	}

	/// <summary>
	/// On a bullseye the 1 in 3 face is proud two times in three and anger otherwise. Below 5 it
	/// picks depressed, fear or anger with equal odds.
	/// </summary>
	protected override void AiShowFaceWithRivalScore(int score){
		if (roundUiManager.gameface.isRivalShowFace == false) {
			return;
		}
		if (roundUiManager.gameface.aiFaceInfo.isInShow == true) {
			return;
		}
		if (score >= GetBulleyeSocre()) {
			if (UnityEngine.Random.Range (0, 3) == 0) {
				if (UnityEngine.Random.Range (0, 3) >0 ) {
					roundUiManager.gameface.SetAiFace (AiMood.pround, 2.5f, 5f);
				} else {
					roundUiManager.gameface.SetAiFace (AiMood.anger, 2.5f, 5f);
				}
				roundUiManager.gameface.GeneralRivalFaceShow ();
			}
		}else if (score < 5 ) {
			if (UnityEngine.Random.Range (0, 3) == 0) {
				int tmpRand = UnityEngine.Random.Range (0, 3);
				if (tmpRand == 0) {
					roundUiManager.gameface.SetAiFace (AiMood.depressed, 2.5f, 5f);
				} else if (tmpRand == 1) {
					roundUiManager.gameface.SetAiFace (AiMood.fear, 2.5f, 5f);
				} else {
					roundUiManager.gameface.SetAiFace (AiMood.anger, 2.5f, 5f);
				}
				roundUiManager.gameface.GeneralRivalFaceShow ();
			}
		}
	}
	/// <summary>
	/// Tasks that are not active today come back null and are skipped. shootAtRing needs an exact
	/// ring match, while aboveRing counts any ring at or above the condition.
	/// </summary>
	protected override void DealFruitDailyEvent(int score,int realScore){
		DailyData tmpData=DailyDataManager.GetDailyDataWithType(TaskType.shootAtRing);
		if(tmpData!=null){
			if(tmpData.conddata == score){
				DailyDataManager.AddCompPercetCount( TaskType.shootAtRing,1);
			}
		}
		tmpData=DailyDataManager.GetDailyDataWithType(TaskType.aboveRing);
		if(tmpData!=null){
			if(score >= tmpData.conddata){
				DailyDataManager.AddCompPercetCount( TaskType.aboveRing,1);
			}
		}
		DailyDataManager.AddCompPercetCount( TaskType.battlesTotal,score);
	}
	/// <summary>
	/// In fruit mode the hit ring is both the score and the displayed value. Only the player's
	/// shots feed the daily tasks.
	/// </summary>
	public override void FruitScoreProc(){
		PlayScoreSound (RingsManager.curRing, RingsManager.curRing);
		HitScoreProc (RingsManager.curRing, RingsManager.curRing,0.01f,RingsManager.curRing);
		if (shooterManager.isSelf) {
			setShootStatus (ShootStatus.showResult);
			AiShowFaceWithSelfScore(RingsManager.curRing);
			DealFruitDailyEvent(RingsManager.curRing, RingsManager.curRing);
		} else {
			setShootStatus (ShootStatus.otherShowResult);
			AiShowFaceWithRivalScore(RingsManager.curRing);
		}
		cameraManager.NoticeArrowOver ();
	}
	/// <summary>
	/// A random unit direction, scaled by the ring radius of the sub-target chosen for the AI's
	/// planned hit.
	/// </summary>
	protected void CalPeopleTargetUnitCircle(){
		TargetAndScore tmpTargetAndScore = RoundMatchBase.GetInstance ().targetAndScore;
		opponentUnitCircle=UnityEngine.Random.insideUnitCircle.normalized*((MultiChildsTargets)bridleManager).GetRadiusPerRing(tmpTargetAndScore.paramIndex);
		rivalHitDirection=opponentUnitCircle;
	}

	protected void CalBingoTargetUnitCircle(){
		opponentUnitCircle=UnityEngine.Random.insideUnitCircle.normalized*0.05f;
		rivalHitDirection=opponentUnitCircle;
	}
	protected void CalFruitTargetUnitCircle(){
		TargetAndScore tmpTargetAndScore = RoundMatchBase.GetInstance ().targetAndScore;
		opponentUnitCircle=UnityEngine.Random.insideUnitCircle.normalized*0.005f;
		rivalHitDirection=opponentUnitCircle;
	}
	/// <summary>
	/// Offsets the target centre by (11 minus the planned score) along rivalHitDirection, so higher
	/// scores land closer to the centre. For example, a score of 9 with direction (0.1, 0) moves x
	/// by 0.2.
	/// </summary>
	protected override Vector3 CalOtherHitPosA(Vector3 bridleCenterPos){
		Vector3 tmpPos = bridleCenterPos;
		tmpPos.x += (11f - opponentScore) * rivalHitDirection.x;
		tmpPos.y += (11f - opponentScore) * rivalHitDirection.y;
		return tmpPos;
	}

	/// <summary>
	/// For sub-target 0 the planned exact score is used as is. For other sub-targets it is
	/// rewritten in the shared targetAndScore: 12 maps to 10.1–10.95, 3 to 9.1–9.95, 1 to 8.1–8.95,
	/// and any other score to 6.1–8.95. The position is then offset like CalOtherHitPosA.
	/// </summary>
	protected Vector3 CalOtherHitPeopelPos(){
		Vector3 tmpPos = ((MultiChildsTargets)bridleManager).GetBridleCenterPos (RoundMatchBase.GetInstance ().targetAndScore.paramIndex);
		if (RoundMatchBase.GetInstance ().targetAndScore.paramIndex == 0) {
			tmpPos.x += (11f - RoundMatchBase.GetInstance ().targetAndScore.exactScore) * rivalHitDirection.x;
			tmpPos.y += (11f - RoundMatchBase.GetInstance ().targetAndScore.exactScore) * rivalHitDirection.y;
		}else{
			if(RoundMatchBase.GetInstance ().targetAndScore.score==12){
				RoundMatchBase.GetInstance ().targetAndScore.exactScore=10f+UnityEngine.Random.Range(0.1f,0.95f);
			}else if( RoundMatchBase.GetInstance ().targetAndScore.score==3){
				RoundMatchBase.GetInstance ().targetAndScore.exactScore=9f+UnityEngine.Random.Range(0.1f,0.95f);
			}else if( RoundMatchBase.GetInstance ().targetAndScore.score==1){
				RoundMatchBase.GetInstance ().targetAndScore.exactScore=8f+UnityEngine.Random.Range(0.1f,0.95f);
			}else{
				RoundMatchBase.GetInstance ().targetAndScore.exactScore=UnityEngine.Random.Range(6f,8f)+UnityEngine.Random.Range(0.1f,0.95f);
			}
			tmpPos.x += (11f - RoundMatchBase.GetInstance ().targetAndScore.exactScore) * rivalHitDirection.x;
			tmpPos.y += (11f -  RoundMatchBase.GetInstance ().targetAndScore.exactScore) * rivalHitDirection.y;
		}
		Debug.LogWarning ("opponentScore=" + RoundMatchBase.GetInstance ().targetAndScore.exactScore);
		return tmpPos;
	}

	/// <summary>
	/// When the AI's planned fault is outTarget, the bingo target is asked for a point outside it.
	/// The small random direction is then added on top.
	/// </summary>
	protected Vector3 CalOtherHitBingoPos(){
		int outTarget = 0;
		if( RoundMatchBase.GetInstance().GetFaultType()==AiFaultType.outTarget){
			outTarget=1;
		}
		TargetAndScore tmpTargetAndScore = RoundMatchBase.GetInstance ().targetAndScore;
		Vector3 tmpPos = ((BingoTarget)bridleManager).GetHitPointPoints (tmpTargetAndScore.paramIndex,outTarget,tmpTargetAndScore.hitNode);	

		tmpPos.x += rivalHitDirection.x;
		tmpPos.y += rivalHitDirection.y;
		Debug.LogWarning ("opponentScore=" + tmpTargetAndScore.score + ",hitNode=" + tmpTargetAndScore.hitNode+",id=" + (tmpTargetAndScore.paramIndex+1));	
		return tmpPos;
	}

	/// <summary>
	/// A negative sub-target index falls back to the reference position of target 0. A planned
	/// score of 0 asks for a point outside the target.
	/// </summary>
	protected Vector3 CalOtherHitFruitPos(){
		TargetAndScore tmpTargetAndScore = RoundMatchBase.GetInstance ().targetAndScore;
		if (tmpTargetAndScore.paramIndex < 0) {
			Debug.LogWarning ("hit ref fruit position");
			return targetsControl.GetTargetRefPos (0);
		} else {
			int outTarget = 0;
			if (tmpTargetAndScore.score == 0) {
				outTarget = 1;
			}
			Vector3 tmpPos = targetsControl.GetHitPointPoints (tmpTargetAndScore.paramIndex, outTarget, tmpTargetAndScore.hitNode);	
			Debug.LogWarning ("opponentScore=" + tmpTargetAndScore.score + ",hitNode=" + tmpTargetAndScore.hitNode + ",id=" + (tmpTargetAndScore.paramIndex + 1));	
			return tmpPos;
		}
	}

	public override GameUiBaseManager GetGameUi(){
		return roundUiManager;
	}

	public override void DrawPrepare(){
		cameraManager.ResetShootCamera ();
		cameraManager.isCameraBackStart = false;
		cameraManager.isCameraGoAhead = false;
		GameObject bntPause = GetGameUi ().btnPauseGame.gameObject;
		bntPause.SetActive (true);
		isEnterBridle=false;
		status = ShootStatus.drawArrow;
	}

	/// <summary>
	/// On the first call of a turn, the AI plans its score, aim time and number of aim steps. Under
	/// reduce-aim-time it takes 4–8 steps. Otherwise it takes 6–14 steps two times in three and
	/// 10–24 otherwise, because the upper bounds are exclusive. The overtime fault sets 50 steps so
	/// the AI runs out of time. Later calls only check taps, time and the next aim step.
	/// </summary>
	public override void OtherAiming(){
		CheckTouchWhenOtherTurn ();
		if (isOtherAimPrepare == false) {
			isOtherAimPrepare = true;
			CalOpponentScore ();
			otherTotalAimTime=UnityEngine.Random.Range(GameConfig.otherMinAimTime,GameConfig.otherMaxAimTime);
			int origMinAimCount=10;
			int origMaxAimCount=25;
			if(IsReduceAimTime()==true){
				origMinAimCount=4;
				origMaxAimCount=9;
			}else{
				int tmpRand=UnityEngine.Random.Range(0,3);
				if(tmpRand>0){
					origMinAimCount=6;
					origMaxAimCount=15;
				}
			}
			otherAimCount = UnityEngine.Random.Range (origMinAimCount, origMaxAimCount);
			if(RoundMatchBase.GetInstance().GetFaultType()==AiFaultType.overtime){
				otherAimCount = 50;
				Debug.LogWarning("ai will aim time out!");
			}
			otherCurAimCount = 0;
			CalOpponentTargetPoint ();
		}

		if (CheckTimeOut () == false) {
			DoAiAimAction ();
		}
	}

	/// <summary>
	/// The direction must be refreshed first, because the hit positions are built from
	/// rivalHitDirection.
	/// </summary>
	protected override void CalOpponentTargetPoint(){
		RefreshRivalTargetDirection ();
		otherHitPos = GetOtherShootPos ();
	}

	/// <summary>
	/// Families with no branch of their own fall back to the classic centre-offset position.
	/// </summary>
	public override Vector3 GetOtherShootPos(){
		if (targetsControl.family == TargetFamily.classic) {
			return CalOtherHitPosA (bridle.GetComponent<BridleManager>().GetBridleCenterPos(0));
		}else if(targetsControl.family == TargetFamily.people){
			return CalOtherHitPeopelPos();
		}else if(targetsControl.family == TargetFamily.bingo){
			return CalOtherHitBingoPos();
		}else if(targetsControl.family == TargetFamily.fruit){
			return CalOtherHitFruitPos();
		}
		return CalOtherHitPosA (bridle.GetComponent<BridleManager>().GetBridleCenterPos(0));
	}


	/// <summary>
	/// Overtime rounds use the extra-time result table instead of the per-shot one. preRings keeps
	/// a copy of the planned score.
	/// </summary>
	protected override void CalOpponentScore(){
		int totalRound=5;
		if( IsThreeRoundGame()==true){
			totalRound = 3;
		}
		if(RoundDataManager.gameRound > totalRound){
			opponentScore = RoundMatchBase.GetInstance().CalExtraTimeResult();		
		}else{
			opponentScore = RoundMatchBase.GetInstance().CalAiOneShootResult();			
		}
		
		
		preRings=opponentScore;
	}


	/// <summary>
	/// Each frame turns the shooter toward otherTargetPoint, using otherAimdegressDetal as the
	/// step. otherAimStepTime is clamped to the interval so the equality test fires exactly once.
	/// For example, with a 0.5 interval and 0.2 frames it goes 0.2, 0.4, then 0.6 clamped to 0.5,
	/// which starts the next step. Once the steps run out, the AI shoots.
	/// </summary>
	protected override void DoAiAimAction(){
		if(isOtherAimOver==true){
			return ;
		}
		if (otherCurAimCount == 0) {
			SetAiAimAction ();
		}
		otherAimStepTime += Time.deltaTime;
		if (otherAimStepTime > otherAimInterval) {
			otherAimStepTime = otherAimInterval;
		}

		LookatPoint(shooterManager.gameObject,otherTargetPoint,otherAimdegressDetal);
		if (otherAimStepTime == otherAimInterval) {
			if(SetAiAimAction()==true){
				OtherShoot ();
			}
		}
	}

	/// <summary>
	/// Returns true, after clearing the counters and drawing, once the step count passes
	/// otherAimCount. The first step is slow: a 1.5 s interval, a spread of two ring radii and a
	/// step of 6. Later steps draw 2, 3 or 4. A 2 gives a 0.5 s interval, the same spread and a
	/// step of 1.8. A 3 or 4 gives a fine step and, half the time, zero spread, otherwise up to
	/// half a radius.
	/// </summary>
	protected override bool SetAiAimAction(){
		++otherCurAimCount;
		if (otherCurAimCount > otherAimCount) {
			otherCurAimCount = 0;
			otherAimStepTime = 0;
			isOtherAimOver = true;
			if(shooterManager.isDrawing==true){
				shooterManager.isDrawing=false;
			}
			return true;
		}
		int dirOffsetIndex = 0;
		otherAimStepTime = 0;
		int tmpRand=1;
		if(otherCurAimCount<=1){
			tmpRand=1;
		}else{
			tmpRand=UnityEngine.Random.Range(2,5);
		}
		if (tmpRand == 1) {
			otherAimInterval = 1.5f;
			otherAimDist = UnityEngine.Random.Range (0, bridleManager.GetRadiusPerRing (0) * 2);
			otherAimdegressDetal=6f;
		}else if(tmpRand == 2){
			otherAimInterval =0.5f;
			otherAimDist = UnityEngine.Random.Range (0, bridleManager.GetRadiusPerRing (0) * 2);
			otherAimdegressDetal=1.8f;
		} else {
			otherAimInterval = 0.5f;
			dirOffsetIndex=UnityEngine.Random.Range (0, 2);
			otherAimdegressDetal=0.59999996f;
			if(dirOffsetIndex !=1){
				otherAimDist=0;
			}else {
				otherAimDist = UnityEngine.Random.Range (0, bridleManager.GetRadiusPerRing (0) * 0.5f);
			}
		}
		
		RefreshOpponentAimOffset ();

		
		return false;
	}

	/// <summary>
	/// Classic targets and unknown families aim by target point; the other families use a random
	/// unit direction instead.
	/// </summary>
	protected override void RefreshRivalTargetDirection(){
		if (targetsControl.family == TargetFamily.classic) {
			CalOtherTargetPoint();
		} else if (targetsControl.family == TargetFamily.people) {
			CalPeopleTargetUnitCircle();
		} else if(targetsControl.family == TargetFamily.bingo){
			CalBingoTargetUnitCircle();
		} else if(targetsControl.family==TargetFamily.fruit){
			CalFruitTargetUnitCircle ();
		} else {
			CalOtherTargetPoint();
		}
	}
	protected override void ResetShooter(){	
		shooterManager.ResetShootRotation ();
	}

	/// <summary>
	/// A face is shown half the time: proud 5 in 8, publicity 1 in 8, boring 2 in 8.
	/// </summary>
	protected override void AiWinGameFace(){
		if (roundUiManager.gameface.isRivalShowFace == false) {
			return;
		}
		if (UnityEngine.Random.Range (0, 2) == 0) {
			int tmpRand=UnityEngine.Random.Range(0,8);
			if(tmpRand<5){
				roundUiManager.gameface.SetAiFace(AiMood.pround,0.5f,1.1f);
			}else if(tmpRand<6){
				roundUiManager.gameface.SetAiFace(AiMood.publicity,0.5f,1.1f);
			}else{
				roundUiManager.gameface.SetAiFace(AiMood.boring,0.5f,1.1f);
			}
			roundUiManager.gameface.GeneralRivalFaceShow ();
			
		}
	}
	/// <summary>
	/// A face is shown one time in three: depressed 5 in 8, boring 1 in 8, anger 2 in 8.
	/// </summary>
	protected override void AiLoseGameFace(){
		if (roundUiManager.gameface.isRivalShowFace == false) {
			return;
		}
		if (UnityEngine.Random.Range (0, 3) == 0) {
			int tmpRand=UnityEngine.Random.Range(0,8);
			if(tmpRand<5){
				roundUiManager.gameface.SetAiFace(AiMood.depressed,0.5f,1.1f);
			}else if(tmpRand<6){
				roundUiManager.gameface.SetAiFace(AiMood.boring,0.5f,1.1f);
			}else{
				roundUiManager.gameface.SetAiFace(AiMood.anger,0.5f,1.1f);
			}
			roundUiManager.gameface.GeneralRivalFaceShow ();	
		}
	}

	/// <summary>
	/// Rewards are only granted when CDManager allows a submission. Experience is floor((expMuti +
	/// 50 × (level − 1)) × the skill bonus); for example, 100 at level 3 with a bonus of 1.2 gives
	/// 240. A win pays floor(fee × (1 + bounds)) gold, and half of that counts toward rank or
	/// league winnings. A draw refunds the fee, pays 75% experience and counts as a win in the
	/// statistics. A loss pays 40% experience and resets the streak. The closing UI and status
	/// steps run either way.
	/// </summary>
	public override void FinishGame(){
		EquipDataManager.CheckIsTryOnce ();
		if (CDManager.CanSumbitScore () == true) {
			CDManager.SetLastSumbitScoreTime ();
			bool isSubmitWinLose=false;
			int addedExp=Mathf.FloorToInt((GameConfig.expMuti+50*(RoundDataManager.curLevel-1))*EquipDataManager.GetPropAdd(PropType.skill));
			if(RoundDataManager.gameResult==GameResult.win) {
				MusicManager.PlaySoundWithEvent(SoundEvent.finish);
				// For example, a fee of 200 with bounds 0.5 pays 300 gold and credits 150 as extra
				// winnings.
				int totalGainGold=Mathf.FloorToInt(RoundDataManager.GetCurGameFee()*(1+EquipDataManager.GetPropAdd(PropType.bounds)));
				GameDataManager.ChangeGoldOnline(totalGainGold);
				int extraGainGold=totalGainGold/2;
				if(GameConfig.isOnline==false){
					CheckRankup(extraGainGold);
				}else{
					LeagueLevDataManager.GetInstance().AddPlayerWeekWinningsCatch(extraGainGold);
					NetManager.GetInstance().SendMsgToWs("upwn",null,null,20,0);
				}

				GameDataManager.SetStaticData(GameStasticsType.roundWin,GameDataManager.roundWinCount+1);
				GameDataManager.SetStaticData(GameStasticsType.winSteak,GameDataManager.winSteakCount+1);
				GameDataManager.SetStaticData(GameStasticsType.roundWinGold,GameDataManager.roundWinGold+extraGainGold);
				isSubmitWinLose=true;

				DailyDataManager.AddCompPercetCount( TaskType.winGameTimes,1);
				DailyDataManager.AddCompPercetCount( TaskType.completeRound,1);
				EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMulti);
				EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMultiGold);
				AiLoseGameFace ();
				UmengTrack.Track(UmengTrack.TRACK_ID.Bonus,5,string.Empty,string.Empty,extraGainGold,0f);

			}else if(RoundDataManager.gameResult==GameResult.draw) {
				MusicManager.PlaySoundWithEvent(SoundEvent.finish);
				GameDataManager.ChangeGoldOnline(RoundDataManager.GetCurGameFee());
				addedExp=Mathf.FloorToInt(addedExp*0.75f);
				GameDataManager.SetStaticData(GameStasticsType.roundWin,GameDataManager.roundWinCount+1);
				GameDataManager.SetStaticData(GameStasticsType.winSteak,GameDataManager.winSteakCount+1);
				EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMulti);
				DailyDataManager.AddCompPercetCount( TaskType.winGameTimes,1);
				DailyDataManager.AddCompPercetCount( TaskType.completeRound,1);
				isSubmitWinLose=true;
			}else{
				MusicManager.PlaySoundWithEvent(SoundEvent.failfinish);
				addedExp=Mathf.FloorToInt(addedExp*0.4f);
				GameDataManager.SetStaticData(GameStasticsType.winSteak,0);
				GameDataManager.gameFailedTime++;
				AiWinGameFace();			
			}

			GameDataManager.ChangeExp(addedExp);
			GameDataManager.ChangeMultiTrophy(RoundDataManager.curLevel,RoundDataManager.gameResult);
			if(isSubmitWinLose==true){
				UmengTrack.Track(UmengTrack.TRACK_ID.Level,2,RoundDataManager.GetCurRoundData().umengID,string.Empty);
			}else{
				UmengTrack.Track(UmengTrack.TRACK_ID.Level,3,RoundDataManager.GetCurRoundData().umengID,string.Empty);
			}


			if(targetsControl.family== TargetFamily.classic){
				RoundMatchBase.GetInstance().BalanceEvaluate(isSubmitWinLose,true);
			}else{
				RoundMatchBase.GetInstance().BalanceEvaluate(isSubmitWinLose,false);
			}
		} else {
			Debug.LogError("multidata is invalid");
		}
		NetManager.GetInstance().SendMsgToWs("uus",null,null,30f,2);
		GameSDKManager.s_instance.HideBanner();
		MusicManager.StopMusic ();
		MusicManager.PlayBGM (0);
		roundUiManager.OverGame ();		
		status = ShootStatus.gameOver;	
		
	}

	/// <summary>
	/// The current shooter decides whose skill this is. While the player shoots, an incoming skill
	/// is stored as the rival's; otherwise it is stored as the player's own. The start round is now
	/// or the next round depending on who is on the offensive. ResetSkillStatus clears it once
	/// gameRound passes that round, and reducePower recomputes the affected impulse right away.
	/// </summary>
	public void UseSkill(RoundSkillType skill){
		//other player send skill	
		if(shooterManager.isSelf==true ){
			RoundDataManager.rivalSkillStatus = skill;
			if(RoundDataManager.IsPlayerOnTheOffensive()==true){
				RoundDataManager.rivalSkillRound = RoundDataManager.gameRound;
			}else{
				RoundDataManager.rivalSkillRound = RoundDataManager.gameRound+1;
			}
			if(skill==RoundSkillType.reducePower){
				ShooterManager otherShooter=GetOtherShooter();
				CalOtherArrowImplus(GetBridleDesignDistance(),otherShooter.bowData);
			}
		} else {
			//player send skill
			RoundDataManager.selfSkillStatus = skill;
			if(RoundDataManager.IsPlayerOnTheOffensive()==true){
				RoundDataManager.selfSkillRound = RoundDataManager.gameRound+1;
			}else{
				RoundDataManager.selfSkillRound = RoundDataManager.gameRound;
			}
			if(skill==RoundSkillType.reducePower){
				CalArrowImplus(GetBridleDesignDistance());
			}
		}
	}

	public override EquipData GetBowData(){
		return EquipDataManager.GetCurEquipData(EquipType.battleBow);
	}


	/// <summary>
	/// Flight time scales with distance, is divided by the bow strength (halved under reducePower,
	/// never below 1) and is floored at a minimum. For example, with strength 2, standardDistance
	/// 10, arrowFlyTime 1 and distance 20: the time is 1 + 1 = 2, divided by 2 gives 1, and the
	/// impulse is 10 × 2 / 1 = 20. A speed cap raises the minimum to 0.5 × distance / 21.
	/// </summary>
	protected override void CalArrowImplus(float distBridle){
		EquipData equipData=GetBowData();
		float bowImplus=EquipDataManager.GetEquipPropData(equipData,PropType.strength);
		if(RoundDataManager.selfSkillStatus == RoundSkillType.reducePower){
			bowImplus *= 0.5f;
		}
		if(bowImplus<1f){
			bowImplus=1f;
		}
		float standFlySpeed = 10f;
		float oriStardDist =GameConfig.standardDistance;
		float oriFlyTime = GameConfig.arrowFlyTime;
		float calFlyTime = oriFlyTime  + ((distBridle - oriStardDist) / oriStardDist) * oriFlyTime;
		float minFlyTime=0.2f;
		if(IsLimitMaxSpeed()==true){
			minFlyTime=0.5f*(distBridle/21f);
		}
		calFlyTime=calFlyTime/bowImplus;
		calFlyTime=calFlyTime<minFlyTime?minFlyTime:calFlyTime;
		arrowImplus = standFlySpeed * (distBridle / oriStardDist) / calFlyTime;
	}

	/// <summary>
	/// Same formula as CalArrowImplus, but with a fixed standard distance of 10, the rival's skill
	/// status, and 30 as the divisor for the speed-cap minimum.
	/// </summary>
	public override void CalOtherArrowImplus(float distBridle,EquipData equipData){
		float bowImplus=EquipDataManager.GetEquipPropData(equipData,PropType.strength);
		if(RoundDataManager.rivalSkillStatus == RoundSkillType.reducePower){
			bowImplus *= 0.5f;
		}
		if(bowImplus<1f){
			bowImplus=1f;
		}
		float standFlySpeed = 10f;
		float oriStardDist =10f;
		float oriFlyTime = GameConfig.arrowFlyTime;
		float calFlyTime = oriFlyTime  + ((distBridle - oriStardDist) / oriStardDist) * oriFlyTime;
		float minFlyTime=0.2f;
		if(IsLimitMaxSpeed()==true){
			minFlyTime=0.5f*(distBridle/30f);
		}
		calFlyTime=calFlyTime/bowImplus;
		calFlyTime=calFlyTime<minFlyTime?minFlyTime:calFlyTime;
		otherArrowImplus = standFlySpeed * (distBridle / oriStardDist) / calFlyTime;
	}

	/// <summary>
	/// The wind offset from the environment is divided by the flight time. The flag tells it
	/// whether the rival's reducePower skill is active.
	/// </summary>
	protected override Vector3 CalWindOffsetAdd(float timeFly){
		Vector3 windAccAdd;
		windAccAdd = new Vector3();
		float designDist = GetBridleDesignDistance ();
		windAccAdd = environmentManager.AddWindOffset (shooterManager.arrow, designDist,IsPlayerReducePower()) / timeFly;
		return windAccAdd;
	}

	/// <summary>
	/// Only the player's noSight skill disables the sight, whoever is shooting.
	/// </summary>
	public override bool IsSightWork(){
		if(RoundDataManager.selfSkillStatus == RoundSkillType.noSight){
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each side's hide-wind skill applies only while that side is shooting.
	/// </summary>
	public override bool IsHideWind(){
		if(RoundDataManager.selfSkillStatus == RoundSkillType.hideWindDirection
		   && shooterManager.isSelf==true){
			return true;
		}
		if(RoundDataManager.rivalSkillStatus == RoundSkillType.hideWindDirection
		   && shooterManager.isSelf==false){
			return true;
		}
		return false;
	}

	public bool IsReduceAimTime(){
		if(RoundDataManager.selfSkillStatus == RoundSkillType.reduceAimTime
		   && shooterManager.isSelf==true){
			return true;
		}
		if(RoundDataManager.rivalSkillStatus == RoundSkillType.reduceAimTime
		   && shooterManager.isSelf==false){
			return true;
		}
		return false;
	}

	public bool IsPlayerBanEvenNumbers(int score){
		if (RoundDataManager.selfSkillStatus == RoundSkillType.banEvenNumbers 
			&& shooterManager.isSelf == true && score%2==0) {
			return true;
		} 
		return false;
	}
	/// <summary>
	/// Takes 3 points from the player's score, never going below 0. The rival is credited exactly 3
	/// either way, so a score of 2 gives the rival 3 while the player drops only 2.
	/// </summary>
	protected int GivePlayerSocreToRival(int score){
		int ret = 0;
		if (score - 3 > 0) {
			ret=score-3;
		}
		RoundDataManager.RecordScore (false, 3);
		roundUiManager.RecordScore (false);
		return ret;
	}
	public bool IsRivalBanEvenNumbers(int score){
		if (RoundDataManager.rivalSkillStatus == RoundSkillType.banEvenNumbers 
			&& shooterManager.isSelf == false && score % 2 == 0) {
			return true;
		}
		return false;
	}
	protected int GiveRivalSocreToPlayer(int score){
		int ret = 0;
		if (score - 3 > 0) {
			ret=score-3;
		}
		RoundDataManager.RecordScore (true, 3);
		roundUiManager.RecordScore (true);
		return ret;
	}
	/// <summary>
	/// Only the rival's reducePower skill counts here; the player's own reducePower is not checked.
	/// </summary>
	protected bool IsPlayerReducePower(){
		if (RoundDataManager.rivalSkillStatus == RoundSkillType.reducePower ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Slows the camera for every shot once gameRound reaches the total, overtime included.
	/// </summary>
	public override bool IsShootWithSlowCamera(float preRings){
		if (RoundDataManager.gameRound >= GetTotalRound()) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The prefab's TargetsControl is replaced by a RoundargetsControl on the same object. Four
	/// settings are copied across before the original is destroyed. Bingo and fruit targets are
	/// handed to the AI strategy. Fruit also shortens timeWhenshowResult to 1.2 s, overriding the
	/// value ReadConfData loaded earlier in init.
	/// </summary>
	public override void CreateTargets(){	
		RoundLevData curData = RoundDataManager.GetCurRoundLevelData ();
		string targetPath = TargetsControl.GetCompositeTargetName (curData.bridleMoveType);
		GameObject tmpTargetGameObj = ResourceManager.CreateGameObj (targetPath);
		TargetsControl tmpTargetsControl = tmpTargetGameObj.GetComponent<TargetsControl> ();
		targetsControl = tmpTargetGameObj.AddComponent<RoundargetsControl> ();
		targetsControl.family = tmpTargetsControl.family;
		targetsControl.mainTargetIndex = tmpTargetsControl.mainTargetIndex;
		targetsControl.outRange = tmpTargetsControl.outRange;
		targetsControl.isResetWhenNoValidTarget = tmpTargetsControl.isResetWhenNoValidTarget;
		targetsControl.Init ();
		targetsControl.gameControl=this;
		Destroy (tmpTargetsControl);

		if (targetsControl.family == TargetFamily.bingo) {
			((BingoAiStrategy)RoundMatchBase.GetInstance ().GetAiStrategy ()).bingoTarget =(BingoTarget)((RoundargetsControl)targetsControl).GetTargetManager (0);
		}else if (targetsControl.family == TargetFamily.fruit) {
			((FruitAiStrategy)RoundMatchBase.GetInstance ().GetAiStrategy ()).fruitTargetControl = (RoundargetsControl)targetsControl;
			timeWhenshowResult=1.2f;
		}
	}
	/// <summary>
	/// Each of the four movement types has a 1 in 4 chance.
	/// </summary>
	public TargetType GeneralTypeRandomForLowLev(){
		int randType = UnityEngine.Random.Range (0, 4);
		
		if (randType == 0) {
			return TargetType.line;
		} else if (randType == 1) {
			return TargetType.VerticalLine;
		} else if (randType == 2) {
			return TargetType.diamond;
		} else {
			return TargetType.stationary;
		}
	}

	/// <summary>
	/// Draws 0 to moveTypeCount inclusive. Values 0 to 7 map to specific types, and anything higher
	/// falls back to line.
	/// </summary>
	public TargetType GeneralTypeRandom(){
		int randType = UnityEngine.Random.Range (0, TargetMovement.moveTypeCount+1);
		
		if (randType == 0) {
			return TargetType.line;
		} else if (randType == 1) {
			return TargetType.circular;
		} else if (randType == 2) {
			return TargetType.diamond;
		} else if (randType == 3) {
			return TargetType.VerticalLine;
		} else if (randType == 4) {
			return TargetType.SArc;
		}else if(randType == 5) {
			return TargetType.Heart;
		}else if(randType == 6) {
			return TargetType.Peach;
		}else if(randType == 7) {
			return TargetType.pendulumClassic;
		}else{
			return TargetType.line;
		}
	}
	
	/// <summary>
	/// outBridleZ already includes outRange, so the fruit threshold sits at the target's z plus
	/// twice outRange.
	/// </summary>
	protected override void OverFruitTargetPorc(){
		float shooterPos = shooterManager.arrow.transform.position.z;
		if (shooterPos >= (outBridleZ + targetsControl.outRange )){
			FruitScoreProc ();
		}
	}
	
	public override void HitFruitFramePorc(){
		FruitScoreProc ();
	}
	
	/// <summary>
	/// For fruit targets this always returns true, so CheckArrowOutBridle's miss handling never
	/// runs for them.
	/// </summary>
	public override bool CheckFruitOutTarget()
	{
		if(targetsControl.family==TargetFamily.fruit){
			OverFruitTargetPorc();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// An arrow that passes outBridleZ plus outTargetBuffer is a miss. It shows -1 points, moves to
	/// the result state of whoever shot and destroys the arrow after a delay.
	/// </summary>
	protected override void CheckArrowOutBridle(){	
		if (CheckFruitOutTarget () == true) {
			return ;
		}
		float shooterPos = shooterManager.arrow.transform.position.z;
		if (shooterPos >= (outBridleZ + GameConfig.outTargetBuffer)){	
			isHitBridle = false;
			MusicManager.PlaySoundWithEvent(SoundEvent.missTarget);
			if (shooterManager.isSelf == true) {
				setShootStatus (ShootStatus.showResult);
			} else {
				setShootStatus (ShootStatus.otherShowResult);
			}
			GetGameUi().showPoint(-1,false);
			cameraManager.NoticeArrowOver();
			Destroy (shooterManager.arrow,GameConfig.timeDestoyOutArrow);
		}	
	}
	public int GetTotalRound(){
		if (IsThreeRoundGame () == true) {
			return 3;
		} else {
			return 5;
		}
	}

	/// <summary>
	/// The same decision as the centring branches of NoticeNextStatus, but applied at once with no
	/// Invoke delay.
	/// </summary>
	public override void JudegeFinishOrGoNextRound(){
		if (status == ShootStatus.otherMoveToBridleCenter) {
			if(CheckFinishAdvance() == true){
				NextArrowPrapre ();
			}else{
				if (comleteCount == 2) {
					status = ShootStatus.nextArrow;
				}else{
					status = ShootStatus.selfTurn;
				}
			}
		} else if (status == ShootStatus.moveToBridleCenter) {
			if(CheckFinishAdvance() == true){
				NextArrowPrapre ();
			}else{
				if (comleteCount == 2) {
					status = ShootStatus.nextArrow;
				}else{
					status = ShootStatus.otherTurn;
				}
			}
		} 
	}

	/// <summary>
	/// Drawing stops once the aim time runs out, and frames where the tap landed on UI are skipped.
	/// </summary>
	public override void DrawArrow(){
		if (CheckTimeOut () == false) {
			if(roundUiManager.isGameUiClick==true){
				return ;
			}
			shooterManager.DrawArrow ();
		}
	}
	/// <summary>
	/// The lead needed depends on who is shooting, who is on the offensive and the target family.
	/// For example, with the player shooting first on classic targets, the rival leads too much at
	/// player + 6. When the rival shoots and the player is on the offensive, the test is rival ≥
	/// player − offset, so it passes even while the rival trails by up to that offset.
	/// </summary>
	protected override bool IsAiLeadTooMuch(){
		if (shooterManager.isSelf == true) {
			if (RoundDataManager.IsPlayerOnTheOffensive () == true) {
				int offset = 0;

				if(targetsControl.family==TargetFamily.classic){
					offset = 6;
				}else if(targetsControl.family==TargetFamily.people){
					offset = 6;
				}else if(targetsControl.family==TargetFamily.fruit){
					offset = 10;
				}else{
					offset = 10;
				}
				if(RoundDataManager.otherScore>=(RoundDataManager.selfScore+offset)){
					return true;
				}
			} else {
				int offset = 0;
				if(targetsControl.family==TargetFamily.classic){
					offset = 11;
				}else if(targetsControl.family==TargetFamily.people){
					offset = 13;
				}else if(targetsControl.family==TargetFamily.fruit){
					offset = 16;
				}else{
					offset = 16;
				}
				if( RoundDataManager.otherScore >= (RoundDataManager.selfScore + offset)){
					return true;
				}
			}
		} else {
			if (RoundDataManager.IsPlayerOnTheOffensive () == true) {
				int offset = 0;
				if(targetsControl.family==TargetFamily.classic){
					offset = 7;
				}else if(targetsControl.family==TargetFamily.people){
					offset = 7;
				}else if(targetsControl.family==TargetFamily.fruit){
					offset = 8;
				}else{
					offset = 3;
				}
				if(RoundDataManager.otherScore >= (RoundDataManager.selfScore - offset)){
					return true;
				}
			} else {
				int offset = 0;
				if(targetsControl.family==TargetFamily.classic){
					offset = 3;
				}else if(targetsControl.family==TargetFamily.people){
					offset = 4;
				}else if(targetsControl.family==TargetFamily.fruit){
					offset = 6;
				}else{
					offset = 10;
				}
				if( RoundDataManager.otherScore >= (RoundDataManager.selfScore + offset)){
					return true;
				}
			}
		}
		
		return false;
	}
	/// <summary>
	/// Mirrors IsAiLeadTooMuch with the two scores swapped. In the player-shooting, not-offensive
	/// case, player ≥ rival − offset passes even while the player trails.
	/// </summary>
	public override bool IsPlayerLeadTooMuch(){
		if (shooterManager.isSelf == true) {
			if (RoundDataManager.IsPlayerOnTheOffensive () == true) {
				int offset = 0;
				if(targetsControl.family==TargetFamily.classic){
					offset = 6;
				}else if(targetsControl.family==TargetFamily.people){
					offset = 6;
				}else if(targetsControl.family==TargetFamily.fruit){
					offset = 10;
				}else{
					offset = 10;
				}
				if(RoundDataManager.selfScore>=(RoundDataManager.otherScore+offset)){
					return true;
				}
			} else {
				int offset = 0;
				if(targetsControl.family==TargetFamily.classic){
					offset = 7;
				}else if(targetsControl.family==TargetFamily.people){
					offset = 7;
				}else if(targetsControl.family==TargetFamily.fruit){
					offset = 8;
				}else{
					offset = 3;
				}
				if(RoundDataManager.selfScore>= (RoundDataManager.otherScore-offset)){
					return true;
				}
			}
		} else {		
			if (RoundDataManager.IsPlayerOnTheOffensive () == true) {
				int offset = 0;
				if(targetsControl.family==TargetFamily.classic){
					offset = 11;
				}else if(targetsControl.family==TargetFamily.people){
					offset = 13;
				}else if(targetsControl.family==TargetFamily.fruit){
					offset = 16;
				}else{
					offset = 16;
				}
				if(RoundDataManager.selfScore>= (RoundDataManager.otherScore+offset)){
					return true;
				}
			} else {
				int offset = 0;
				if(targetsControl.family==TargetFamily.classic){
					offset = 3;
				}else if(targetsControl.family==TargetFamily.people){
					offset = 4;
				}else if(targetsControl.family==TargetFamily.fruit){
					offset = 6;
				}else{
					offset = 10;
				}
				if( RoundDataManager.selfScore >= (RoundDataManager.otherScore + offset)){
					return true;
				}
			}
		}		
		return false;
	}
	/// <summary>
	/// Returns true only when a face was actually shown, which happens one time in three once the
	/// lead test passes: depressed 3 in 6, fear 2 in 6, anger 1 in 6.
	/// </summary>
	protected override bool CheckPlayerLeadTooMuch(){
		if (roundUiManager.gameface.isRivalShowFace == false) {
			return false;
		}
		if (roundUiManager.gameface.aiFaceInfo.isInShow == true) {
			return false;
		}
		if (IsPlayerLeadTooMuch () == true) {
			if (UnityEngine.Random.Range (0, 3) == 0) {
				int tmpRand = UnityEngine.Random.Range (0, 6);
				if (tmpRand < 3) {
					roundUiManager.gameface.SetAiFace (AiMood.depressed, 1f, 3f);
				} else if (tmpRand < 5) {
					roundUiManager.gameface.SetAiFace (AiMood.fear, 1f, 3f);
				} else {
					roundUiManager.gameface.SetAiFace (AiMood.anger, 1f, 3f);
				}
				roundUiManager.gameface.GeneralRivalFaceShow ();	
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same gating as CheckPlayerLeadTooMuch, with boring, proud and publicity faces at 3, 2 and 1
	/// in 6.
	/// </summary>
	protected override bool CheckAiLeadTooMuch(){
		if (roundUiManager.gameface.isRivalShowFace == false) {
			return false;
		}
		if (roundUiManager.gameface.aiFaceInfo.isInShow == true) {
			return false;
		}
		if (IsAiLeadTooMuch () == true) {
			if (UnityEngine.Random.Range (0, 3) == 0) {
				int tmpRand = UnityEngine.Random.Range (0, 6);
				if (tmpRand < 3) {
					roundUiManager.gameface.SetAiFace (AiMood.boring, 1f, 3f);
				} else if (tmpRand < 5) {
					roundUiManager.gameface.SetAiFace (AiMood.pround, 1f, 3f);
				} else {
					roundUiManager.gameface.SetAiFace (AiMood.publicity, 1f, 3f);
				}
				roundUiManager.gameface.GeneralRivalFaceShow ();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Either shooter gets a face only half the time. GeneralRivalFaceShow is still called when
	/// that coin flip set no new face.
	/// </summary>
	public void BingoSixteenFace(){
		if (roundUiManager.gameface.isRivalShowFace == false) {
			return;
		}
		if (roundUiManager.gameface.aiFaceInfo.isInShow == true) {
			return;
		}
		if (shooterManager.isSelf == true) {
			if (UnityEngine.Random.Range (0, 2) == 0) {
				int tmpRand = UnityEngine.Random.Range (0, 6);
				if (tmpRand < 3) {
					roundUiManager.gameface.SetAiFace (AiMood.depressed, 2f, 4f);
				} else if (tmpRand < 5) {
					roundUiManager.gameface.SetAiFace (AiMood.fear, 2f, 4f);
				} else {
					roundUiManager.gameface.SetAiFace (AiMood.but, 2f, 4f);
				}
			}	
			
		} else {
			
			if (UnityEngine.Random.Range (0, 2) == 0) {
				int tmpRand = UnityEngine.Random.Range (0, 6);
				if (tmpRand < 4) {
					roundUiManager.gameface.SetAiFace (AiMood.pround, 1f, 3f);
				} else {
					roundUiManager.gameface.SetAiFace (AiMood.publicity, 1f, 3f);
				}
				
			}
		}
		roundUiManager.gameface.GeneralRivalFaceShow ();
	}

	/// <summary>
	/// On a bingo score of 1, a player shot makes the rival gloat, and a rival shot shows
	/// depressed, fear, but or anger at 2, 2, 1 and 1 in 6. As in BingoSixteenFace, the show call
	/// runs even when no face was set.
	/// </summary>
	public void BingoOneFace(){
		if (roundUiManager.gameface.isRivalShowFace == false) {
			return;
		}
		if (roundUiManager.gameface.aiFaceInfo.isInShow == true) {
			return;
		}
		
		if (shooterManager.isSelf == true) {
			if (UnityEngine.Random.Range (0, 2) == 0) {
				int tmpRand = UnityEngine.Random.Range (0, 6);
				if (tmpRand < 3) {
					roundUiManager.gameface.SetAiFace (AiMood.pround, 1f, 3f);
				} else if (tmpRand < 5) {
					roundUiManager.gameface.SetAiFace (AiMood.publicity, 1f, 3f);
				} else {
					roundUiManager.gameface.SetAiFace (AiMood.but, 1f, 3f);
				}
				
			}	
			
		} else {
			
			if (UnityEngine.Random.Range (0, 2) == 0) {
				int tmpRand = UnityEngine.Random.Range (0, 6);
				if (tmpRand < 2) {
					roundUiManager.gameface.SetAiFace (AiMood.depressed, 1f, 3f);
				} else if (tmpRand < 4) {
					roundUiManager.gameface.SetAiFace (AiMood.fear, 1f, 3f);
				} else if (tmpRand < 5) {
					roundUiManager.gameface.SetAiFace (AiMood.but, 1f, 3f);
				} else {
					roundUiManager.gameface.SetAiFace (AiMood.anger, 1f, 3f);
				}
			}
		}
		roundUiManager.gameface.GeneralRivalFaceShow ();
	}
}
