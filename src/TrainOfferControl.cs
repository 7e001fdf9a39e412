/*
 * Creates gift offer buttons for training tools. PopRandom keeps the tools in popList whose gift
 * is still unsold and picks one at random. PopGiftButton then creates that tool's button under
 * this object and raises its pop count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class TrainOfferControl : MonoBehaviour {

	public TopUiManager topUi;

	public List<TrainToolType> popList;

	private bool isInit;

	void OnEnable () {

	}

	private void PopRandom(){
		List<TrainToolType> canPopList = new List<TrainToolType>();
		for(int i=0;i<popList.Count;i++){
			if(IsGiftHasSaling(popList[i])){
				canPopList.Add(popList[i]);
			}
		}

		if(canPopList.Count <= 0){
			return;
		}

		// The integer Range excludes the upper bound, so the index stays inside canPopList.
		int index = UnityEngine.Random.Range(0,canPopList.Count);

		PopGiftButton(canPopList[index]);
	}

	/// <summary>
	/// Only energyUnlimited and doubleReward can be on sale; any other type counts as not on sale.
	/// </summary>
	private bool IsGiftHasSaling(TrainToolType type){
		switch(type){
		case TrainToolType.energyUnlimited:
			return !GameSDKManager.GetInstance().GetIapIns().IsUnlimitSaled();
		case TrainToolType.doubleReward:
			return !GameSDKManager.GetInstance().GetIapIns().IsDoubleSaled();
		}
		return false;
	}

	private bool IsUnlimitSaling(){
		return !GameSDKManager.GetInstance().GetIapIns().IsUnlimitSaled() 
				&& PopDataManager.GetInstance().IsEnergyBtnPop() && GameDataManager.curTrainLevel >= 10;
	}

	private bool IsDoubleSaling(){
		return !GameSDKManager.GetInstance().GetIapIns().IsDoubleSaled()
				&& PopDataManager.GetInstance().IsDoubleBtnPop()&& GameDataManager.curTrainLevel >= 10;
	}

	public void PopGiftButton(TrainToolType type){
		StringBuilder path = new StringBuilder();
		path.Append("shop/");
		switch(type){
		case TrainToolType.doubleReward:
			path.Append("DoubleRewardOfferBtn");
			PopDataManager.GetInstance().AddDoubleBtnPopCount();
			break;
		case TrainToolType.energyUnlimited:
			path.Append("EnergyNolimitedOfferBtn");
			PopDataManager.GetInstance().AddEnergyBtnPopCount();
			break;
		// Unknown types fall back to the double-reward button without raising any pop count.
		default:
			path.Append("DoubleRewardOfferBtn");
			break;
		}
		GameObject insObj = ResourceManager.CreateUiObj(path.ToString());
		insObj.transform.SetParent(transform,false);
	}
}
