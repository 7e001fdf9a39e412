/*
 * Drives the popup for one free chest slot. Init reads the slot and chest data, fills the
 * inherited title, totals and gold, and then picks one of three button layouts based on which
 * slot, if any, is already counting down. The buttons do one of three things: start the countdown,
 * spend diamonds to open at once, or play a video to cut the wait. Each path that changes the slot
 * raises startOpenChest so the owner can redraw. Opening also raises showReceiveSlotArgs before
 * the slot is marked received. isClickBtn and isViewViedeo block repeated taps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeChestView : ChestContentView
{
	public Transform palLock;
	public Transform palCutDown;
	public Button btnUnlockFree;
	public Button btnUnlockWithDimonds;
	public Button btnReduceTime;

	private int slotIndex;
	/// <summary>
	/// Blocks a second video request; it is cleared by either video callback, or three seconds
	/// after the tap, whichever comes first.
	/// </summary>
	private bool isViewViedeo;

	/// <summary>
	/// Raised after every change to the slot; FreeSlotsController subscribes right after calling
	/// Init and redraws all slots in response.
	/// </summary>
	public event StartOpenEventHandler startOpenChest;
	public delegate void StartOpenEventHandler(object sender,EventArgs e);
	
	public override void Init(int index)
	{
		isClickBtn = false;
		isViewViedeo = false;
		slotIndex = index;
		// The slot's stage and chest id decide the title and the chest data that every later price
		// and timer uses.
		FreeSolt slotData = GameChestDataManager.GetInstance ().GetFreeSlotData (index);
		chestData = GameChestDataManager.GetInstance ().GetChestData (slotData.chestId);
		LoadTitle (slotData.stage);
		LoadTotal ();
		LoadGold ();
		if (IsHasGoodEquip ()) {
			LoadGood ();
		}
		SetLockOrWait ();
	}

	/// <summary>
	/// True only when the SDK reports at least one available video and PopDataManager also allows a
	/// time reduction.
	/// </summary>
	private bool IsCanReduceTime()
	{
		if(GameSDKManager.s_instance.CanShowVideo()>0 && PopDataManager.GetInstance().IsCanReduceChestTime()){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Picks the layout from the single waiting slot. If none is waiting, the free unlock button is
	/// shown with the full unlock time. If this slot is the waiting one, the countdown is shown,
	/// the diamond price is based on the remaining time, and the video button appears when allowed.
	/// If another slot is waiting, this one shows as locked and its price is based on the full
	/// unlock time.
	/// </summary>
	protected void SetLockOrWait()
	{
		int waitIndex = GameChestDataManager.GetInstance ().GetWaitUnlockFreeSlot ();
		if (waitIndex < 0) {// no slot is waitting unlock
			btnUnlockFree.gameObject.SetActive (true);
			SetUnlockTime ();
			palLock.gameObject.SetActive (false);
			palCutDown.gameObject.SetActive (false);
			btnUnlockWithDimonds.gameObject.SetActive (false);
			btnReduceTime.gameObject.SetActive (false);
		} else if (waitIndex == slotIndex) {//current is wait unlock
			btnUnlockFree.gameObject.SetActive (false);
			palLock.gameObject.SetActive (false);
			palCutDown.gameObject.SetActive (true);
			btnUnlockWithDimonds.gameObject.SetActive (true);
			if(IsCanReduceTime()){
				btnReduceTime.gameObject.SetActive (true);
			}else{
				btnReduceTime.gameObject.SetActive (false);
			}
			SetCutDown ();
			SetWaitUnlockButtonPrice ();
		} else {// some slot is waitting unlock, current is locked
			btnUnlockFree.gameObject.SetActive (false);
			palLock.gameObject.SetActive (true);
			palCutDown.gameObject.SetActive (false);
			btnUnlockWithDimonds.gameObject.SetActive (true);
			btnReduceTime.gameObject.SetActive (false);
			SetButtonPrice ();
		}
	}

	protected void SetCutDown()
	{
		Text txtCutDown = palCutDown.Find ("txtCutDown").GetComponent<Text> ();
		// The countdown component gets the slot index and the chest's full unlock time, and works
		// out the display from those itself.
		txtCutDown.GetComponent<FreeSlotCuntdown> ().StartCutDown (slotIndex,chestData.unlockTime);
	}

	protected void SetUnlockTime()
	{
		Text txtCutDown = btnUnlockFree.transform.Find ("txtCutDown").GetComponent<Text> ();
		txtCutDown.text = TimeManager.CalCutdownTimeString(chestData.unlockTime," ");
	}

	/// <summary>
	/// Prices a chest that has not started counting, so the cost is based on the chest's whole
	/// unlockTime.
	/// </summary>
	protected void SetButtonPrice()
	{
		Text txtCost = btnUnlockWithDimonds.transform.Find ("txtCost").GetComponent<Text> ();
		int diamonds = PublicFunction.TimeConverToDimonds (chestData.unlockTime);
		txtCost.text = diamonds.ToString ();
	}

	/// <summary>
	/// Prices the waiting slot from its remaining seconds, so the cost drops as the countdown runs
	/// and after each video reduction.
	/// </summary>
	protected void SetWaitUnlockButtonPrice()
	{
		int leftTime = GameChestDataManager.GetInstance ().GetSlotUnlockLeftTime (slotIndex);
		Text txtCost = btnUnlockWithDimonds.transform.Find ("txtCost").GetComponent<Text> ();
		int diamonds = PublicFunction.TimeConverToDimonds (leftTime);
		txtCost.text = diamonds.ToString ();
	}

	public void ClickBtnStartUnlock()
	{
		// A tap is ignored while isClickBtn is set; LockClick runs before any data changes, so a
		// quick double tap cannot start the unlock twice.
		if (isClickBtn) {
			return;
		}
		LockClick ();
		// The order matters: the slot is marked waiting first, then the owner redraws from the new
		// state, and only then is the popup closed.
		GameChestDataManager.GetInstance ().WaitUnlockFreeSlot (slotIndex);
		startOpenChest (this,new EventArgs());

		UIBaseManager.PopRemoveABorder ();

	}

	public void ClickBtnStartUnlockBegan()
	{
		UIBaseManager.MakeBtnScale (btnUnlockFree,true);
	}

	public void ClickBtnStartUnlockCancel()
	{
		UIBaseManager.MakeBtnScale (btnUnlockFree,false);
	}

	public void ClickBtnOpenNow()
	{
		if (isClickBtn) {
			return;
		}
		LockClick ();
		FreeSolt slotData = GameChestDataManager.GetInstance ().GetFreeSlotData (slotIndex);
		int needTime = 0;
		// A waiting slot is charged for its remaining time; a locked slot is charged for the full
		// unlock time.
		if (slotData.status == FreeSlotStatus.waitUnlock) {
			int leftTime = GameChestDataManager.GetInstance ().GetSlotUnlockLeftTime (slotIndex);
			needTime = PublicFunction.TimeConverToDimonds (leftTime);
		}else{
			needTime = PublicFunction.TimeConverToDimonds (chestData.unlockTime);
		}
		if (GameDataManager.diamond >= needTime) {
			GameDataManager.ChangeDiamondOnline(-needTime);
			OpenChest();
		} else {
			// On a shortfall the click lock is released so the player can try again after the
			// diamond popup closes; no diamonds are taken.
			isClickBtn = false;
			UIBaseManager.PushANewBorder ("common/DimondNotEnoughBorder", null, BorderShowMode.scaleUp, null);
		}
	}

	public void ClickBtnOpenNowBegan()
	{
		UIBaseManager.MakeBtnScale (btnUnlockWithDimonds,true);
	}

	public void ClickBtnOpenNowCancel()
	{
		UIBaseManager.MakeBtnScale (btnUnlockWithDimonds,false);
	}
	
	/// <summary>
	/// Wraps the slot index in event args so the receiver can look up the slot's chest and stage
	/// itself.
	/// </summary>
	protected void CallShowReceiveChestProc()
	{
		ShowReceiveSlotEventArgs e = new ShowReceiveSlotEventArgs ();
		e.slotIndex = slotIndex;
		OnShowReceiveChest (e);
	}

	protected void OnShowReceiveChest(ShowReceiveSlotEventArgs e)
	{
		if (this.showReceiveSlotArgs != null)
		{
			this.showReceiveSlotArgs(this, e);
		}
	}

	public event EventHandler<ShowReceiveSlotEventArgs> showReceiveSlotArgs;

	public void ClickBtnReduceTimeBegan()
	{
		UIBaseManager.MakeBtnScale (btnReduceTime,true);
	}

	public void ClickBtnReduceTimeCancel()
	{
		UIBaseManager.MakeBtnScale (btnReduceTime,false);
	}

	public void ClickBtnReduceTime()
	{
		if (isViewViedeo) {
			return;
		}
		isViewViedeo = true;
		// The release coroutine re-enables the button after three seconds even if neither video
		// callback ever arrives.
		StartCoroutine (ReleaseViewVideo());
		int times = GameSDKManager.s_instance.CanShowVideo ();
		GameSDKManager.s_instance.ShowVideo (SDKEventType.viewAdvForReduceChestTime,this,times);
	}

	private IEnumerator ReleaseViewVideo()
	{
		yield return new WaitForSeconds (3f);
		isViewViedeo = false;
	}

	/// <summary>
	/// Handles a finished video by recording one more reduction and then reading the remaining time
	/// again. If time is still left, the diamond price is refreshed and the owner redraws. If it
	/// has reached zero, the reduction count is reset and the chest opens without a charge.
	/// </summary>
	public void ReduceTimeCallback()
	{
		isViewViedeo = false;
		GameChestDataManager.GetInstance().AddAdvReduceTimes();
		int cutDownTime = GameChestDataManager.GetInstance ().GetSlotUnlockLeftTime (slotIndex);
		if (cutDownTime > 0) {
			SetWaitUnlockButtonPrice ();
			startOpenChest(this,new EventArgs());
		}else{
			GameChestDataManager.GetInstance().ResetAdvReduceTimes();
			OpenChest();
		}
	}

	/// <summary>
	/// The popup closes first. The receive event then fires while the slot still holds its chest id
	/// and stage, which the handler reads. Only after that does ReceiveFreeSlotForce change the
	/// slot and the owner redraw.
	/// </summary>
	private void OpenChest()
	{
		UIBaseManager.PopRemoveABorder ();

		CallShowReceiveChestProc ();
		GameChestDataManager.GetInstance ().ReceiveFreeSlotForce (slotIndex);
		startOpenChest (this,new EventArgs());
	}

	/// <summary>
	/// Re-enables the video button at once and shows the failure prompt, leaving the slot
	/// unchanged.
	/// </summary>
	public void ReduceTimeFailedCallback()
	{
		isViewViedeo = false;
		UIBaseManager.PromptViewAdvFailed (null);
	}
}
