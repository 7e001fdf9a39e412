/*
 * Sets the success border's image for the bought training gift type and resizes the image to fit
 * that sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class PurchaseTrainSuccessBorder : BorderBase {
	public Image imgGift;

	public void init(TrainGiftType type)
	{
		StringBuilder spritePath = new StringBuilder();
		spritePath.Append (UIBaseManager.GetStarUiSpritePath ("Shop/"));
		// Unlimited energy and double reward each have their own sprite; any other type gets the
		// third.
		if (type == TrainGiftType.unlimitedEnergy) {
			spritePath.Append ("ui_fb_tl_01");
		} else if (type == TrainGiftType.doubleReward) {
			spritePath.Append ("ui_fb_db_01");
		} else {
			spritePath.Append ("ui_fb_dj_01");
		}
		imgGift.sprite = Resources.Load (spritePath.ToString (), typeof(Sprite)) as Sprite;
		// Sizes the image to the loaded sprite's native pixel size.
		imgGift.SetNativeSize ();
	}
}
