/*
 * Reward popup that shows a gold amount in short scientific form and starts the chest jump-out
 * animation. It can also spawn a coin particle on the current canvas.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class GoldRewardView : BorderBase{

	public Text txtReward;
	public Image imgReward;

	public delegate void OpenChestNowEventArgs(object sender, EventArgs e);
	public event OpenChestNowEventArgs openSlotArgs; 
		
	public virtual void Init(int reward, bool isReward = false)
	{
		txtReward.text = PublicFunction.ConvertNumToScientific(reward);
		imgReward.GetComponent<ChestJumpOut> ().StartMove ();

		// The particle is created only when the caller marks this as an actual reward.
		if (isReward) {
			CreateGetMoneyParticle ();
		}
	}
    protected void CreateGetMoneyParticle()
	{
		GameObject ballParticle = ResourceManager.CreateParticle("archerystars/tx_iapmoney");
		ballParticle.transform.SetParent(UIBaseManager.GetCurCvs().GetUiCvs().transform, false);
		// The particle destroys itself after 3 seconds, so callers need not clean it up.
		Destroy(ballParticle, 3);
	}
}
