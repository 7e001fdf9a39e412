/*
 * Drives one entry in the challenge list. It fills the entry's texts, award icon and buttons from
 * the mission data at a stored index, starts that mission on a click, opens the skip payment
 * panel, and removes itself with a fade once its award is taken. SetMissionIdx must run before
 * SetItemContent, because the index selects both the mission data and the reward. The mission UI
 * manager is looked up by object name in Start and shared by the play, skip and removal handlers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Text;
using DG.Tweening;

public class MissionItemManager : MonoBehaviour {
    //引用
    public MissionUIManager missionUIManager;
	//变量
	private int index;
	/// <summary>
	/// Set when removal begins and not cleared here, so RemoveAfterAward runs its steps at most
	/// once.
	/// </summary>
	private bool isDeleting = false;

	/// <summary>
	/// True for 1.5 seconds after a play click; further clicks in that time are ignored.
	/// </summary>
	private bool isPlaying = false;

	// Use this for initialization
	void Start () {
		// Overwrites any reference set in the Inspector.
		missionUIManager = GameObject.Find("MissionUiController").gameObject.GetComponent<MissionUIManager>();
	}

    public void delete() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Only the root image's tween calls delete when it completes. The child Image and Text fades
    /// use the same 0.5 second linear curve, so they all end together.
    /// </summary>
    public void DeleteAfterFadeOut() {
        DG.Tweening.Tween twIconFade = GetComponent<Image>().DOFade(0, 0.5f);
        twIconFade.SetEase(Ease.Linear) ;
        twIconFade.OnComplete(delete);

        Image[] children = this.GetComponentsInChildren< Image >();
        for (int i =0;i<children.Length;i++ ) {
            DG.Tweening.Tween twIconFadeOut = children[i].GetComponent<Image>().DOFade(0, 0.5f);
            twIconFadeOut.SetEase(Ease.Linear) ;
        }
        Text[] texts = this.GetComponentsInChildren<Text>() ;
        for(int i=0;i<texts.Length;i++){
            Tween twTextFade = texts[i].GetComponent<Text>().DOFade(0,0.5f);
            twTextFade.SetEase(Ease.Linear);
        }
    }

    /// <summary>
    /// Sets the index.
    /// index of GameLevData to be displayed in this Item
    /// </summary>
    /// <param name="missionIdx">Index.</param>
    public void SetMissionIdx(int missionIdx) {
        index = missionIdx;
    }

    /// <summary>
    /// A finished mission shows only btnFinish; otherwise btnStart and btnSkip are shown and skip
    /// is kept interactable.
    /// </summary>
    public void CheckFinish(bool isFinish) {
        GameObject btnFinish = transform.Find("btnFinish").gameObject;
        GameObject btnStart = transform.Find("btnStart").gameObject;
        GameObject btnSkip = transform.Find("btnSkip").gameObject;
        btnFinish.SetActive(isFinish);
        btnStart.SetActive(!isFinish);
        btnSkip.SetActive(!isFinish);
        btnSkip.GetComponent<Button>().interactable = !isFinish;
    }
    /// <summary>
    /// Sets the item content.
    /// </summary>
    public void SetItemContent() {
        GameLevData gameLevData = MissionDataManager.GetCurMissionData(index);
        // 设置内容
        Text target = transform.Find("txtTarget").GetComponent<Text>();
        // A newline is added only between targets, so two targets give two lines with no trailing
        // newline.
        StringBuilder targetDescs = new StringBuilder();
        for (int i = 0; i < gameLevData.gameTargetList.Count; i++) {
            if (i != 0) {
                targetDescs.Append("\n") ;
            }
            targetDescs.Append(GameLevTargetManager.GetTargetDescForMission (gameLevData.gameTargetList [i]));
        }
        target.text = targetDescs.ToString ();
        // 奖励
        Image gold = transform.Find("imgGold").GetComponent<Image>();
        UIBaseManager.SetAwardTypeSprite (( AwardType )gameLevData.awardType, ref gold);
        int awardCoin = GameLevTargetManager.BalanceMissionReward (index);
        Text txtGold = transform.Find("txtGold").GetComponent<Text>();
        txtGold.text = "x "+ awardCoin.ToString();
        // 编号
        Text txtidx = transform.Find("txtMissionIdx").GetComponent<Text>();
        // The shown number is the mission id plus one, so id 0 reads CHALLENGE1.
        txtidx.text = "CHALLENGE" + (MissionDataManager.GetCurMissionData(index).id+1);

        // The finished state is read from the saved bitmap at the mission's id.
        CheckFinish (BitMapManager.GetBitmap (MissionDataManager.GetBitMaps (), gameLevData.id));
    }

	//进入游戏
	public void GotoGameCallBack(){
		// 防止重复点击
		if(isPlaying){
			return;
		}
		isPlaying = true;
		// The flag is cleared after 1.5 seconds even when the power check below fails and the game
		// is not entered.
		StartCoroutine (UnlockPlayDelay());
		//播放点击音效
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
		// 设置进入的关卡
		MissionDataManager.curIndex = index;
		// 检查体力
		if(missionUIManager.CheckPowerEnough()){
			// 进入挑战模式的游戏
			missionUIManager.GotoGame();
		}
	}

	private IEnumerator UnlockPlayDelay(){
		yield return new WaitForSeconds (1.5f);
		isPlaying = false;
	}
		
    /// <summary>
    /// Stops sprite-frame playback, hands this index to the manager to scroll to and reorder
    /// around, disables the content grid, starts the fade that destroys this object, then refreshes
    /// missions, checks equipment unlocks and tracks completion.
    /// </summary>
    public void RemoveAfterAward() {
        // 将item从布局中删除
        if (!isDeleting) {
            SpriteFrameManager.BatchStop();
            isDeleting = true;
            // 充值滚动条到这个Item
            missionUIManager.RecharSuccess(index);
            // 重新排列
            missionUIManager.ReOrderMissionItems(index);
            missionUIManager.UnEnableContentGrid();
            // 开始 fade 动画
            // 动画完毕后删除
            DeleteAfterFadeOut();
            missionUIManager.CheckRefreshMission();
            CheckHasUnlockNewEquip();
            UmengTrack.Track(UmengTrack.TRACK_ID.Missions, 0, "complete", MissionDataManager.GetCurMissionData(index).umengID, 0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Both unlock conditions are checked, but only the pass-challenge condition is forwarded to
    /// the manager's unlock event.
    /// </summary>
    void CheckHasUnlockNewEquip() {
        EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.levup);
        // 完成挑战槽解锁
        EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.passChallenge);
        missionUIManager.equipUnlockEvent.CheckNewEquipUnlock(EquipUnlockCond.passChallenge);
    }

    public void ClickSkipBtn() {
        // 显示支付面板
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // Stores this entry's index as the manager's current index before the palPayForSkip panel
        // is pushed from the top.
        missionUIManager.curIndex = index;
        UIBaseManager.PushBorder("palPayForSkip", BorderShowMode.flyFromTop, null);
        missionUIManager.palMaskMission.gameObject.SetActive(true);
        SpriteFrameManager.BatchStop();
    }
}
