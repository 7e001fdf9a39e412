/*
 * Holds the epic offer button: Clear removes the children, Init adds a new MultiEpicOfferBtn, and
 * CheckHasEpicOffer stays true until the gift is sold.
 */
using UnityEngine;

public class MultiEpicOfferControl : MonoBehaviour {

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
        GameObject offerBtn = ResourceManager.CreateUiObj("shop/MultiEpicOfferBtn");	
		offerBtn.transform.SetParent(transform, false);
	}

	protected bool CheckHasEpicOffer()
	{
		if (GameSDKManager.GetInstance().GetIapIns().IsMutiEpicGiftSaled())
		{
			return false;
		}

		return true;
	}
}
