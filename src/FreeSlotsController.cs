/*
 * Shows the four free chest slots and reacts to taps on them. When enabled online, it first
 * settles any running countdown, then draws each slot from GameChestDataManager data as hidden,
 * locked, counting down or ready. A tap on a ready slot hands the chest over directly; any other
 * tap opens a FreeChestView whose events lead back here, either to redraw or to show the award.
 * While a slot is counting down, a coroutine polls every 0.2 s and redraws every slot once none is
 * waiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class FreeSlotsController : MonoBehaviour
{
	public const int FREE_ZERO_SLOT = 0;
	private int slotCount;
	public TopUiManager topUi;

	/// <summary>
	/// Online, a countdown that ran out while the view was hidden is settled before drawing, so the
	/// slot shows as ready straight away; offline, every slot button is hidden.
	/// </summary>
	private void OnEnable()
	{
		if (NetManager.GetInstance ().CanPlayOnline ()) {
			CheckSlotWaitUnlock ();
			RefreshAllFreeSlots ();
		}else{
			HideAllFreeSlots();
		}
	}

	public void HideAllFreeSlots()
	{
		// The slot count is fixed at four: children 0 to 3 must each have a "btnCardChest" child.
		for (int index=0; index<4; index++) {
			Transform freeSlotTf = transform.GetChild (index).Find ("btnCardChest");
			freeSlotTf.gameObject.SetActive(false);
		}
	}

	public void RefreshAllFreeSlots()
	{
		for (int index=0; index<4; index++) {
			RefreshFreeFlot (index);
		}
	}

	/// <summary>
	/// Old effects under the chest image are always destroyed. A new particle is only added for
	/// golden, diamonds and platinum chests, so other qualities end up with no effect at all.
	/// </summary>
	private void CreatePaticleForChest(ChestQuality qa,Transform parent)
	{
		StringBuilder stb = new StringBuilder ();
		stb.Append ("chest/");
		if (parent.childCount != 0) {
			for(int i=0;i<parent.childCount;i++){
				Destroy(parent.GetChild(i).gameObject);
			}
		}
		if (qa == ChestQuality.golden) {
			stb.Append ("tx_chest_golden");
		} else if (qa == ChestQuality.diamonds) {
			stb.Append ("tx_chest_dimond");
		} else if (qa == ChestQuality.platinum) {
			stb.Append ("tx_chest_platinum");
		} else {
			return;
		}
		GameObject particlego = ResourceManager.CreateParticle (stb.ToString());
		particlego.transform.SetParent (parent, false);
	}

	/// <summary>
	/// Redraws one slot from its data. A chestId of zero or less means the slot is empty and its
	/// button is hidden. The item is re-initialised on every refresh, and the icon, effect and
	/// bottom panel are chosen from the chest quality and the slot status.
	/// </summary>
	private void RefreshFreeFlot(int index)
	{
		slotCount = 0;
		FreeSolt slotData = GameChestDataManager.GetInstance ().GetFreeSlotData (index);
		Transform freeSlotTf = transform.GetChild (index).Find ("btnCardChest");
		freeSlotTf.GetComponent<FreeSlotItem> ().Init (index, this);
		if (slotData.chestId <= 0) {
			freeSlotTf.gameObject.SetActive (false);
			return;
		}else{
			freeSlotTf.gameObject.SetActive (true);
			slotCount++;
		}
		Image imgChest = freeSlotTf.Find ("imgChest").GetComponent<Image> ();
		imgChest.transform.localPosition = new Vector3 (0, 0, 0);
		GameChestData chestData = GameChestDataManager.GetInstance ().GetChestData (slotData.chestId);
		imgChest.overrideSprite = Resources.Load (GameChestDataManager.GetInstance ().GetChestIconPath (chestData.quality),typeof(Sprite)) as Sprite;
		CreatePaticleForChest (chestData.quality,imgChest.transform);

		Transform btmOpen = freeSlotTf.transform.Find ("btmOpen");
		Transform btmLock = freeSlotTf.transform.Find ("btmLock");
		Transform btmWaitUnlock = freeSlotTf.transform.Find ("btmWaitUnlock");
		if (slotData.status == FreeSlotStatus.locked) {
			btmLock.gameObject.SetActive (true);
			btmWaitUnlock.gameObject.SetActive(false);
			btmOpen.gameObject.SetActive(false);
			int waitIndex = GameChestDataManager.GetInstance ().GetWaitUnlockFreeSlot ();
			Text txtProm = btmLock.Find ("txtProm").GetComponent<Text> ();
			// The locked prompt depends on whether any slot is currently counting down, because
			// only one slot can wait at a time.
			if(waitIndex == -1){
				txtProm.text = DescManager.GetInstance().GetChestUnlockProm();
			}else{
				txtProm.text = DescManager.GetInstance().GetChestLokedProm();
			}
		}  else if (slotData.status == FreeSlotStatus.waitUnlock) {
			btmLock.gameObject.SetActive (false);
			btmOpen.gameObject.SetActive(false);
			btmWaitUnlock.gameObject.SetActive(true);
			Text txtCutDown = btmWaitUnlock.Find ("txtCutDown").GetComponent<Text> ();
			int leftTime = GameChestDataManager.GetInstance().GetSlotUnlockLeftTime(index);
			// The countdown text runs itself from the slot index and the full unlock time, while
			// the price below uses the current remaining time.
			txtCutDown.GetComponent<FreeSlotCuntdown>().StartCutDown(index,chestData.unlockTime);
			Text txtCost = btmWaitUnlock.Find ("txtCost").GetComponent<Text> ();
			int diamonds = PublicFunction.TimeConverToDimonds(leftTime);
			txtCost.text = diamonds.ToString();
			GameObject btmVedio = btmWaitUnlock.transform.Find("btmVedio").gameObject;
			// The video shortcut appears only when a video is available and a time reduction is
			// allowed, the same test FreeChestView uses.
			if(IsCanReduceTime()){
				btmVedio.SetActive(true);
			}else{
				btmVedio.SetActive(false);
			}
		} else if (slotData.status == FreeSlotStatus.unlock) {
			btmLock.gameObject.SetActive (false);
			btmWaitUnlock.gameObject.SetActive(false);
			btmOpen.gameObject.SetActive(true);
			SpriteAnimation imgEffect = btmOpen.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
			imgEffect.InitSpriteFrame(SpriteFrameManager.advSpriteFrame,true,15,1);
			imgEffect.play();
			imgChest.transform.GetComponent<JumpAndBack> ().StartMoveLater ();
		}
	}

	private bool IsCanReduceTime()
	{
		if(GameSDKManager.s_instance.CanShowVideo()>0 && PopDataManager.GetInstance().IsCanReduceChestTime()){
			return true;
		}
		return false;
	}

	/// <summary>
	/// A ready slot is collected straight from the list and counted through AddMultiChestCount; a
	/// locked or waiting slot opens the detail popup instead.
	/// </summary>
	public void ClickChest(int index)
	{
		FreeSolt slotData = GameChestDataManager.GetInstance ().GetFreeSlotData (index);
		if (slotData.status == FreeSlotStatus.unlock) {
			ReceiveFreeChest(index);
			GameChestDataManager.GetInstance().AddMultiChestCount();
		} else {
			ViewFreeBorder(index);
		}
	}

	/// <summary>
	/// Slots whose chest holds good cards get the larger popup prefab. Both events are subscribed
	/// on each newly pushed popup, so its actions lead back to a redraw here.
	/// </summary>
	private void ViewFreeBorder(int index)
	{
		FreeSolt slotData = GameChestDataManager.GetInstance ().GetFreeSlotData (index);
		GameObject viewborder;
		if(GameChestDataManager.GetInstance().GetGoodCardCount(slotData.chestId) > 0){
			viewborder = UIBaseManager.PushANewBorder ("ChestAndCard/FreeSlotViewBorder",transform.parent.parent,BorderShowMode.scaleUp,null);
		}else{
			viewborder = UIBaseManager.PushANewBorder ("ChestAndCard/FreeSlotViewNormalBorder",transform.parent.parent,BorderShowMode.scaleUp,null);
		}
		FreeChestView freeView = viewborder.GetComponent<FreeChestView> ();
		freeView.Init (index);
		freeView.startOpenChest += new FreeChestView.StartOpenEventHandler (FreeSlotChangeCallback);
		freeView.showReceiveSlotArgs += new EventHandler<ShowReceiveSlotEventArgs> (ShowReceiveChestCallback);
	}

	/// <summary>
	/// The chest is given and the award popup is set up from slotData before ReceiveFreeSlot
	/// changes the slot; the redraw then shows the slot in its new state.
	/// </summary>
	private void ReceiveFreeChest(int index)
	{
		FreeSolt slotData = GameChestDataManager.GetInstance ().GetFreeSlotData (index);
		GameChestDataManager.GetInstance ().GiveAChest (slotData.chestId,slotData.stage);
		GameObject chestPalgo = UIBaseManager.PushANewBorder ("ChestAndCard/palChestAward",transform.parent.parent,BorderShowMode.appear,null);
		chestPalgo.transform.GetComponent<ChestAwardShow>()
			.Init (slotData.chestId, slotData.stage, true);
		GameChestDataManager.GetInstance ().ReceiveFreeSlot (index);
		RefreshAllFreeSlots ();
	}

	/// <summary>
	/// Rechecks the same slot index every 0.2 s for as long as any slot is still waiting; once none
	/// is waiting it redraws every slot and stops.
	/// </summary>
	IEnumerator CheckSlotWaitUnlockLoop(float delay,int index)
	{
		yield return new WaitForSeconds (delay);

		GameChestDataManager.GetInstance ().CheckFreeFlotUnlock (index);
		int waitIndex = GameChestDataManager.GetInstance ().GetWaitUnlockFreeSlot ();
		if (waitIndex >= 0) {
			StartCoroutine (CheckSlotWaitUnlockLoop(0.2f,index));
		}else{
			RefreshAllFreeSlots();
		}
	}

	/// <summary>
	/// The slot is checked once straight away, and the polling loop starts only if it is still
	/// waiting after that check.
	/// </summary>
	private void CheckSlotWaitUnlock()
	{
		int index = GameChestDataManager.GetInstance ().GetWaitUnlockFreeSlot ();
		if (index >= 0) {
			GameChestDataManager.GetInstance ().CheckFreeFlotUnlock (index);
			index = GameChestDataManager.GetInstance ().GetWaitUnlockFreeSlot ();
			if (index >= 0) {
				StartCoroutine (CheckSlotWaitUnlockLoop (0.2f, index));
			}
		}
	}

	private void FreeSlotChangeCallback(object sender,EventArgs e)
	{
		RefreshAllFreeSlots ();
	}

	/// <summary>
	/// Runs when a popup opens a chest for diamonds or after a video. It gives the chest using the
	/// stage still stored in the slot, shows the award and redraws, then updates the top bar's
	/// diamonds and gold, since either may have changed.
	/// </summary>
	private void ShowReceiveChestCallback(object sender,ShowReceiveSlotEventArgs e)
	{
		FreeSolt slotData = GameChestDataManager.GetInstance().GetFreeSlotData(e.slotIndex);
		GameChestData chestData = GameChestDataManager.GetInstance().GetChestData(slotData.chestId);
		GameChestDataManager.GetInstance().GiveAChest(chestData.id,slotData.stage);
		GameObject chestPalgo = UIBaseManager.PushANewBorder ("ChestAndCard/palChestAward",transform.parent.parent,BorderShowMode.appear,null);
		chestPalgo.transform.GetComponent<ChestAwardShow> ().Init (chestData.id, slotData.stage, true);
		RefreshAllFreeSlots ();
		topUi.ReflushDiamond();
		topUi.ReflushGold();
	}

}
