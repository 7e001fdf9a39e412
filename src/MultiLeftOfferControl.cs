/*
 * Decides which single offer fills the left slot each time it is enabled or refreshed. Both
 * controllers are cleared first, so nothing shows when offline; otherwise the stage fee offer
 * wins, and the epic offer is shown only if no fee offer applies.
 */
using UnityEngine;

public class MultiLeftOfferControl : MonoBehaviour {

	public ClassicSleceUI classicSelectUI;

	public TopUiManager topUi;

	public MultiEpicOfferControl epicOfferControl;
	
	public MultiFeeOfferController feeOfferController;

	void OnEnable () {
		RefreshOffer();
	}

	public void RefreshOffer(){
		feeOfferController.Clear();
		epicOfferControl.Clear();

		if(!NetManager.GetInstance().CanPlayOnline())
		{
			return;
		}

		if(CheckStageFeeOffer())
		{
			return;
		}

		if(CheckStageEpicOffer()){
			return;
		}
	}

	protected bool CheckStageFeeOffer(){
		if( IsStageFeeOffer()){
			feeOfferController.Init();
			return true;
		}
		return false;
	}

	protected bool CheckStageEpicOffer(){
		// The epic offer is initialized only while the epic gift is unsold.
		if(GameSDKManager.GetInstance().GetIapIns().IsMutiEpicGiftSaled()){
			return false;
		}else{
			epicOfferControl.Init();
			return true;
		}
	}

	public bool IsStageFeeOffer(){
		return PopDataManager.GetInstance().IsShowStageFeeBtn();
	}
}
