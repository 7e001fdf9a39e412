/*
 * Button that opens the multi epic IAP popup. After a purchase it refreshes gold and diamonds on
 * the top bar, hides itself and asks the left offer control to refresh. Init reads topUi from the
 * parent MultiEpicOfferControl and MultiLeftOfferControl from the grandparent, so the button must
 * sit at exactly that depth.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MultiEpicPushBtn : MonoBehaviour {

	/*父物体*/
	private TopUiManager topUi;
    private MultiLeftOfferControl multiLeftOfferControl;

    void Start()
    {
        Init();
    }
    protected void Init()
    {   
        multiLeftOfferControl = transform.parent.parent.GetComponent<MultiLeftOfferControl>();
        topUi = transform.parent.GetComponent<MultiEpicOfferControl>().topUi;
    }

    private void HideWhenExpire(object sender, EventArgs e)
    {
        gameObject.SetActive(false);
    }

     

	/**************************************************************************************点击按扭功能************************************************************************************/
	/*
	 * @function Click button to pop up the offer border
	 */	
	public void ClickBtnPushBorder()
	{
		GameObject iapShop = UIBaseManager.PushANewBorder("shop/IapMultiEpicBorder");
        iapShop.transform.Find("body").GetComponent<MultiEpicIap>().InitItem(topUi, true);
        // The handler subscribes to the component of each newly pushed popup, so every open gets
        // its own purchase callback.
        iapShop.transform.Find("body").GetComponent<MultiEpicIap>().buySucessEventHandler += BuyOfferCallback;
	}

    /// <summary>
    /// Gold and diamonds are refreshed before the offer list, so the top bar already shows the
    /// purchase when the offers rebuild.
    /// </summary>
    private void BuyOfferCallback(object sender, EventArgs e)
    {
        topUi.ReflushGold();
        topUi.ReflushDiamond();
        gameObject.SetActive(false);
        multiLeftOfferControl.RefreshOffer();
    }
}
