/*
 * Runs the free sign chest button. When enabled online, it updates the cooldown and count, then
 * starts a coroutine that polls GameChestDataManager every 0.05 s and rewrites the count text
 * whenever CheckSignChestCd reports a change. When IsSignChestInCd returns true the button is
 * enabled; otherwise a second coroutine counts the cooldown text down until that call turns true,
 * and then enables it. A tap generates the awards first, then grants them locally offline, or
 * sends an "rfc" request online and shows the award popup once the server replies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignChestController : MonoBehaviour
{
	public Button btnFreeChest;
	public Image imgNoCD;
	public Image imgCD;
	public TopUiManager topUi;

	/// <summary>
	/// Offline, the button and both cooldown images are hidden, and no polling starts.
	/// </summary>
	private void OnEnable()
	{
		if (NetManager.GetInstance ().CanPlayOnline ()) {
			RefreshSign ();
		}else{
			btnFreeChest.gameObject.SetActive(false);
			imgNoCD.gameObject.SetActive(false);
			imgCD.gameObject.SetActive(false);
		}
	}

	private void ShowNotNet()
	{
		btnFreeChest.transform.Find("btmLight").GetComponent<RotationZLoop> ().Stop ();
		btnFreeChest.interactable = false;
		imgNoCD.gameObject.SetActive (false);
		imgCD.gameObject.SetActive (true);
		Text txtCdTime = imgCD.transform.Find ("txtCDTime").GetComponent<Text> ();
		txtCdTime.text = string.Empty;
	}

	/// <summary>
	/// Settles the cooldown once before choosing the layout, so a cooldown that ended while the
	/// view was hidden shows as ready straight away.
	/// </summary>
	private void RefreshSign()
	{
		btnFreeChest.gameObject.SetActive(true);
		CheckSignChestCdOver ();
		StartCoroutine (CheckSignCountAddLoop (0.05f));
		if (GameChestDataManager.GetInstance ().IsSignChestInCd()) {
			ShowCanSign ();
		} else {
			ShowCannotSign();
		}
	}

	/// <summary>
	/// Has no end condition of its own; each tick schedules the next one 0.05 s later.
	/// </summary>
	IEnumerator CheckSignCountAddLoop(float delay)
	{
		yield return new WaitForSeconds (delay);
		bool signCountChange = GameChestDataManager.GetInstance().CheckSignChestCd ();
		if (signCountChange) {
			ChangeSignCount();
		}
		StartCoroutine (CheckSignCountAddLoop(0.05f));
	}

	private void CheckSignChestCdOver()
	{
		bool signCountChange = GameChestDataManager.GetInstance().CheckSignChestCd ();
		if (signCountChange) {
			ChangeSignCount();
		}
	}

	/// <summary>
	/// Polls every 0.05 s, updating the cooldown text each tick, until IsSignChestInCd returns
	/// true, and then switches to the ready layout.
	/// </summary>
	IEnumerator CheckSignChestCdOver(float delay)
	{
		yield return new WaitForSeconds (delay);
		bool signCountChange = GameChestDataManager.GetInstance().CheckSignChestCd ();
		if (signCountChange) {
			ChangeSignCount();
		}
		if (GameChestDataManager.GetInstance().IsSignChestInCd ()) {
			ShowCanSign();
		} else {
			RefreshCdTime ();
			StartCoroutine (CheckSignChestCdOver (0.05f));
		}
	}

	private void ShowCanSign()
	{
		imgNoCD.gameObject.SetActive (true);
		imgCD.gameObject.SetActive (false);
		btnFreeChest.interactable = true;
		btnFreeChest.transform.Find("btmLight").GetComponent<RotationZLoop> ().StartMove ();
		ChangeSignCount ();
	}

	/// <summary>
	/// Shows signChestCount from the data manager; ShowCanSign and both cooldown checks call this
	/// to keep the text in step.
	/// </summary>
	private void ChangeSignCount()
	{
		Text txtcount = imgNoCD.transform.Find ("btmCount").Find("Text").GetComponent<Text> ();
		txtcount.text = GameChestDataManager.GetInstance ().signChestCount.ToString ();
	}

	private void ShowCannotSign()
	{
		btnFreeChest.transform.Find("btmLight").GetComponent<RotationZLoop> ().Stop ();
		btnFreeChest.interactable = false;
		imgNoCD.gameObject.SetActive (false);
		imgCD.gameObject.SetActive (true);
		RefreshCdTime ();
		StartCoroutine (CheckSignChestCdOver (0.05f));
	}

	private void RefreshCdTime()
	{
		float signChestCd = GameChestDataManager.GetInstance().GetSignCdTime();
		string timeStr = TimeManager.CalCutdownTimeString (signChestCd, string.Empty);
		Text txtCdTime = imgCD.transform.Find ("txtCDTime").GetComponent<Text> ();
		txtCdTime.text = timeStr;
	}

	public void ClickBtnReceiveBegan()
	{
		UIBaseManager.MakeBtnScale (btnFreeChest,true);
	}
	
	public void ClickBtnReceiveCancel()
	{
		UIBaseManager.MakeBtnScale (btnFreeChest,false);
	}

	/// <summary>
	/// The awards are generated before either branch runs, so the offline grant and the online
	/// popup both use the same generated set.
	/// </summary>
	public void ClickBtnReceive()
	{
		//地图倍加
		GameChestDataManager.GetInstance ().GeneralChestAwards (GameChestDataManager.GetInstance().signChest,GameDataManager.GetMultiStage());
		if (!GameConfig.isOnline) {
			GameChestDataManager.GetInstance ().ReceiveChestAward ();
			ShowRewarddChest ();
		} else {
			NetManager.GetInstance().SendMsgToWs("rfc",new System.Action<NetAckData>(NetRewardCallback),new System.Action(ShowRewardNetFailed),10f,0);
			UIBaseManager.ShowNetWaiting();
		}
	}
	
	private void testSingalChest()
	{
		for (int i = 0; i < 100; i++) {
			GameChestDataManager.GetInstance ().GeneralChestAwards (GameChestDataManager.GetInstance ().signChest, 1);
			GameChestDataManager.GetInstance ().PrintChestAwards ();
		}
	}

	private void NetRewardCallback(NetAckData ackData)
	{
		UIBaseManager.OverNetWaiting();
		// A code of zero counts as success; any other code, like a network failure, shows the
		// failed popup.
		if (ackData.code == 0) {
			ShowRewarddChest ();
		} else {
			ShowRewardChestFailed ();
		}
	}

	/// <summary>
	/// The popup receives stage 1 and subscribes before Init runs; RefreshSign then redraws the
	/// button for the new count and cooldown.
	/// </summary>
	private void ShowRewarddChest()
	{
		GameObject chestPalgo = UIBaseManager.PushANewBorder ("ChestAndCard/palChestAward",transform.parent.parent,BorderShowMode.appear,null);
		ChestAwardShow chestAskg = chestPalgo.transform.GetComponent<ChestAwardShow>();
		chestAskg.receiveChestAward += new ChestAwardShow.ReceiveChestAwardEventHandler(ReceiveChestAwardCallback);
		chestAskg.Init (GameChestDataManager.GetInstance ().signChest, 1, true);
		RefreshSign ();
	}

	private void ShowRewardNetFailed()
	{
		UIBaseManager.OverNetWaiting();
		ShowRewardChestFailed ();
	}

	private void ShowRewardChestFailed()
	{
		GameObject palgo = UIBaseManager.PushANewBorder ("common/showRewardFailedBorder",null,BorderShowMode.scaleUp,null);
	}

	/// <summary>
	/// Runs when the award popup raises its event, and refreshes the diamond and gold displays.
	/// </summary>
	private void ReceiveChestAwardCallback(object sender,EventArgs e)
	{
		StartCoroutine(topUi.RefreshDiamondResultDelay (0));
		StartCoroutine(topUi.RefreshGoldResultDelay (0));
	}
}
