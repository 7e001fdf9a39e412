/*
 * Base for shop purchase cards: it guards taps, runs the billing flow and hands a result to the
 * BuySuccessCallback that each card overrides. ClickBtnBuy goes through StartBilling, which online
 * first asks the server with "qss" and bills only on an approved reply, and offline bills at once.
 * ClickBtnBuy1 goes through StartBuyProduct, which bills by product id. isClickBuy blocks repeat
 * taps for 1.5 seconds; isBuying blocks a second purchase until a result, a timeout, or, on the
 * product path, 10 seconds pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IapItemBase : BorderBase
{
	public Button btnBuy;
	public TopUiManager topUi;
	/// <summary>
	/// Stays -1 until set; subclasses pass it to GetIapData to find their price and contents.
	/// </summary>
	public int iapId = -1;
	public Transform curCvs;
	protected bool isClickBuy;
	protected bool isBuying;
	/// <summary>
	/// Set through InitItem(top, isDestroy); subclasses read it on success to decide whether to
	/// close their border.
	/// </summary>
	protected bool isDestroyAfterBuy = false;

	/// <summary>
	/// Occurs when buy sucess event handler.
	/// </summary>
	public event BuySucessEventHandler buySucessEventHandler;

	public delegate void BuySucessEventHandler(object sender, EventArgs e);

	public virtual void ClickBtnBuy()
	{
		if (isClickBuy) {
			return;
		}
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		isClickBuy = true;
		StartCoroutine(ReleaseClickBuy());
		StartBilling();
	}

	public virtual void ClickBtnBuy1()
	{
		if (isClickBuy) {
			return;
		}
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		isClickBuy = true;
		StartCoroutine(ReleaseClickBuy());
		StartBuyProduct();
	}

	/// <summary>
	/// Press and release handlers scale the buy button down and back.
	/// </summary>
	public void ClickBtnBuyBegan()
	{
		UIBaseManager.MakeBtnScale(btnBuy, true);
	}

	public void ClickBtnBuyCanle()
	{
		UIBaseManager.MakeBtnScale(btnBuy, false);
	}

	protected IEnumerator ReleaseClickBuy()
	{
		yield return new WaitForSeconds(1.5f);
		isClickBuy = false;
	}

	//初始化各个礼包
	public virtual void InitItem() {}

	/// <summary>
	/// Stores the top bar and close flag before calling the virtual InitItem, so the override runs
	/// with them already set.
	/// </summary>
	public void InitItem(TopUiManager top, bool isDestroy = false)
	{
		topUi = top;
		isDestroyAfterBuy = isDestroy;
		InitItem();
	}

	public void StartBuyProduct()
	{
		if (!isBuying) {
			isBuying = true;
			// On this path isBuying is also released by OverBuying after 10 seconds.
			StartCoroutine(OverBuying());
			UIBaseManager.ShowPurchaseWaiting();
			StartCoroutine("BuyProduct");
		}
	}

	protected IEnumerator OverBuying()
	{
		yield return new WaitForSeconds(10f);
		isBuying = false;
	}

	protected IEnumerator BuyProduct()
	{
		yield return null;
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		// Bills by the entry's product id and passes this card to the SDK, unlike DoBilling, which
		// passes iapId and NetBuyCallback.
		GameSDKManager.s_instance.DoBilling(iapData.productid, this, 2, 0);
	}

	private void CheckCanDoBilling(NetAckData netSeqData)
	{
		// Proceeds only when the reply code is 0 and status is 1; any other reply is handled like
		// a timeout: isBuying cleared, waiting hidden, failure shown.
		if (netSeqData.code == 0 && netSeqData.msgData ["status"].AsInt == 1) {
			StartCoroutine (DoBilling ());
		} else {
			BuyTimeout ();
		}
	}

	//购买回调
	public virtual void BuyCallback(bool result = false)
	{
		// The default only clears isBuying.
		isBuying = false;
	}

	//上报服务器购买或取得礼包等经济事件
	public virtual void RechargeEvent()
	{
	}

	protected void DoBuySuccessCallback()
	{
		if (buySucessEventHandler != null) {
			// Raised only when a listener is attached.
			buySucessEventHandler (this, new EventArgs ());
		}
	}

	protected void CreateGetMoneyParticle()
	{
		// The particle is parented to the current UI canvas keeping its local transform, and is
		// destroyed after 3 seconds.
		GameObject saleNotice = ResourceManager.CreateParticle ("archerystars/tx_iapmoney");
		saleNotice.transform.SetParent (UIBaseManager.GetCurCvs ().GetUiCvs().transform, false);
		Destroy (saleNotice, 3.0f);
	}

	/// <summary>
	/// Starts the billing.
	/// </summary>
	public void StartBilling()
	{
		if (!isBuying) {
			isBuying = true;
			UIBaseManager.ShowPurchaseWaiting ();
			if (GameConfig.isOnline) {
				// The server check times out after 10 seconds into BuyTimeout.
				NetManager.GetInstance ().SendMsgToWs ("qss", CheckCanDoBilling, BuyTimeout, 10.0f);
			} else {
				StartCoroutine (DoBilling ());
			}
		}
	}

	protected IEnumerator DoBilling()
	{
		// Waits one frame before starting billing.
		yield return null;
		GameSDKManager.GetInstance ().DoBilling (iapId, NetBuyCallback);
	}

	//购买返回
	protected virtual void NetBuyCallback(NetAckData ackData)
	{
		isBuying = false;
		UIBaseManager.OverPurchaseWaiting ();
		// Code 0 and transHasSuc both count as success; any other code shows the failure message.
		if (ackData.code == 0 || ackData.code == ServerRetCode.transHasSuc) {
			BuySuccessCallback ();
		} else {
			ShowBuyFailed ();
		}
	}

	protected void ShowBuyFailed()
	{
		UIBaseManager.ShowPurchaseFailed ();
	}

	protected virtual void BuyTimeout()
	{
		isBuying = false;
		UIBaseManager.OverPurchaseWaiting ();
		ShowBuyFailed ();
	}
		
	//购买内购购买成功的回调，具体在各个子类实现
	protected virtual void BuySuccessCallback()
	{
		
	}

	//商城项目用来创建Transaction的通用方法。特殊商场项目可以重写这个方法以创建项目特有的transaction数据结构
	protected virtual TransactonData GenenralTransData(IapData iapData)
	{
		// Only the price is filled, from rmb; overrides add item-specific data.
		TransactonData ret = new TransactonData ();
		ret.price = iapData.rmb;
		return ret;
	}
}
