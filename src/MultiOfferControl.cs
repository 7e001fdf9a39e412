/*
 * Rebuilds its children on every enable. Existing children are destroyed, and one stage offer
 * button is created under this object if the store, after checking expiry, reports a stage other
 * than -1.
 */
using UnityEngine;

public class MultiOfferControl : MonoBehaviour {

	public TopUiManager topUi;

	void OnEnable() {
		for(int i = 0; i < transform.childCount; i++){
			Destroy(transform.GetChild(i).gameObject);
		}

		if(CheckHasStageOffer())
		{
			GameObject insObj = ResourceManager.CreateUiObj("shop/StageOfferBtn");
			insObj.transform.SetParent(transform,false);
		}
	}

	protected bool CheckHasStageOffer(){
		GameSDKManager.GetInstance().GetIapIns().CheckHasStageGiftExpire();
		int stage = GameSDKManager.GetInstance().GetIapIns().GetMultiStageGift();
		if(stage == -1){
			return false;
		}else{
			return true;
		}
	}
}
