/*
 * Holds the fee offer button: Clear removes the children and Init adds a new MultiFeeOfferBtn.
 * CheckHasFeeOffer uses the same multi epic gift sold check as the epic control.
 */
using UnityEngine;

public class MultiFeeOfferController : MonoBehaviour {

	public TopUiManager topUi;
	
	public void Clear()
	{
        // Destroy is deferred to the end of the frame, so childCount holds steady and every child
        // is reached.
        for (int i = 0; i < transform.childCount; i++)
		{
			Destroy( transform.GetChild(i).gameObject);
		}
	}

	public void Init()
	{		
        GameObject offerBtn = ResourceManager.CreateUiObj("shop/MultiFeeOfferBtn");	
		offerBtn.transform.SetParent(transform, false);
	}

	protected bool CheckHasFeeOffer()
	{
		if (GameSDKManager.GetInstance().GetIapIns().IsMutiEpicGiftSaled())
		{
			return false;
		}

		return true;
	}
}
