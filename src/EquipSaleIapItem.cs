/*
 * Shows one equipment offer in the shop and keeps its card in step with the player's copy of that
 * equipment. InitItem looks up the purchase entry by iapId, takes the award id of its first
 * content as the equipment sale id, and draws the card through ReloadEquipInfo and
 * SetOneEquipItem. Tapping buy opens a separate purchase border instead of billing directly. When
 * that border raises its buy event, the diamond display and this card are redrawn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EquipSaleIapItem : IapItemBase {
	/// <summary>
	/// Set in InitItem from iapData, so InitItem must run before ClickBtnBuy or ReloadEquipInfo,
	/// which both dereference it.
	/// </summary>
	private EquipData equipData;
	private IapData iapData;

	public override void InitItem ()
	{
		isClickBuy = false;
		isBuying = false;
		iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		// Only the first content entry is read, so the equipment shown is decided by
		// iapContents[0] alone.
		equipData = EquipDataManager.GetEquipSaleData(iapData.iapContents[0].awId);
		ReloadEquipInfo();
	}

	public override void ClickBtnBuy ()
	{
		// Debounce: ReleaseClickBuy clears the flag again after 1.5 seconds, so taps in that
		// window are dropped.
		if (isClickBuy) {
			return;
		}
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		isClickBuy = true;
		StartCoroutine(ReleaseClickBuy());
		// No billing happens here; the pushed border receives the equipment id, award id and
		// purchase id and runs the sale itself.
		GameObject buyEquipBorder = UIBaseManager.PushANewBorder("EquipShop/BuyEquipBorder");
		EquipSaleBorder equipBorder = buyEquipBorder.transform.GetComponent<EquipSaleBorder>();
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		equipBorder.LoadEquipInfo(equipData.id, iapData.iapContents[0].awId, iapData.id);
		// Each accepted tap subscribes on the newly pushed border, so the card refreshes after
		// whichever border instance completes a purchase.
		equipBorder.buyEquipEventHandler += BuyEquipCallback;
	}

	private void BuyEquipCallback(object sender, EventArgs e)
	{
		topUi.ReflushDiamond ();
		ReloadEquipInfo ();
	}

	private void ReloadEquipInfo()
	{
		// Every child is looked up by name under "scaleShow"; Transform.Find returns null for a
		// missing name, so a renamed prefab child throws here.
		Transform curTransform = transform.Find("scaleShow");
		Image bgQuality =  curTransform.transform.Find("btmType").GetComponent<Image>();
		bgQuality.overrideSprite = Resources.Load(EquipDataManager.GetEquipQaBtmPath(equipData), typeof(Sprite)) as Sprite;
		Text txtType = bgQuality.transform.Find("txtType").GetComponent<Text>();
		txtType.text = DescManager.GetInstance().GetEquipTypeString(equipData.type);

		Transform equipLev = curTransform.Find("PlayerEquipItem").transform.Find("equipLev").transform;
		// A card count above zero means the player already holds this equipment: the "new" badge
		// is hidden and the level block shown; at zero it is the reverse.
		if (EquipDataManager.GetEquipCardCount(equipData.id) > 0) {
			curTransform.transform.Find("imgNew").gameObject.SetActive(false);
			equipLev.gameObject.SetActive(true);
		} else {
			curTransform.transform.Find("imgNew").gameObject.SetActive(true);
			equipLev.gameObject.SetActive(false);
		}
		Image itemBg = curTransform.Find("PlayerEquipItem").GetComponent<Image>();
		SetOneEquipItem(itemBg, equipData);
		Text txtPrice = btnBuy.transform.Find("Text").GetComponent<Text>();
		// The label shows the equipment price from EquipDataManager, not iapData.price.
		txtPrice.text = EquipDataManager.GetEquipPrice(equipData.id).ToString();
		// The free button is handled only when the award id is 0, and is shown only when
		// GetSaleCountLeft(0) returns exactly 50; any other count hides it.
		if (iapData.iapContents[0].awId == 0) {
			GameObject btnBuyFree = curTransform.transform.Find("btnBuyFree").gameObject;
			int adLeft = EquipDataManager.GetSaleCountLeft(0);
			if (adLeft == 50) {
				btnBuyFree.SetActive(true);
				SpriteAnimation effectAnim = btnBuyFree.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
				effectAnim.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15);
				effectAnim.play();
			} else {
				btnBuyFree.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Fills one equipment tile: quality frame, bottom background, icon from the "EquipShop/"
	/// sprite path plus itemPath, name, level badge, and upgrade progress from card counts.
	/// </summary>
	private void SetOneEquipItem(Image equipItem, EquipData equipData)
	{
		equipItem.overrideSprite = Resources.Load(EquipDataManager.GetEquipQualityPath(equipData),
			typeof(Sprite)) as Sprite;
		Image bgBtm = equipItem.transform.Find("btmEquipShow").GetComponent<Image>();
		bgBtm.overrideSprite = Resources.Load(EquipDataManager.GetEquipQualityBgPath(equipData),
			typeof(Sprite)) as Sprite;
		string path = UIBaseManager.GetUiSpritePath ("EquipShop/");
		path += equipData.itemPath;
		Image equipImage = equipItem.transform.Find("imgEquip").GetComponent<Image>();
		equipImage.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
		Text txtName = equipItem.transform.Find("txtName").GetComponent<Text>();
		txtName.text = equipData.name;
		Transform levParent = equipItem.transform.Find("equipLev").transform;
		Image imgLev = levParent.Find("imgLev").GetComponent<Image>();
		imgLev.overrideSprite = Resources.Load(EquipDataManager.GetEquipLevPath(equipData),
			typeof(Sprite)) as Sprite;
		Text txtLev = imgLev.transform.Find("txtLev").GetComponent<Text>();
		txtLev.text = EquipDataManager.GetEquipLev(equipData.id).ToString();
		int curCardCount = EquipDataManager.GetNextLevPercentCard(equipData.id);
		int needCardCount = EquipDataManager.GetNextLevNeedCard(equipData.id);
		// At maximum level the progress text, slider and upgrade marker are set by SetEquipMaxLev
		// and the card counts above are not shown.
		if (EquipDataManager.IsEquipMaxLev(equipData.id)) {
			SetEquipMaxLev(levParent);
		} else {
			Text txtLevupPercent = levParent.Find("txtLevupPercent").GetComponent<Text>();
			txtLevupPercent.text = curCardCount + "/" + needCardCount;
			Slider slider = levParent.Find("sldLevupPercent").GetComponent<Slider>();
			// Example: 3 of 5 cards gives text "3/5", slider 0.6 and no upgrade marker; 5 of 5
			// gives slider 1.0 and the marker on.
			slider.value = curCardCount / ((float)needCardCount);
			if (curCardCount >= needCardCount) {
				SetEquipCanUpgrade(levParent, true);
			} else {
				SetEquipCanUpgrade(levParent, false);
			}
		}
	}

	/// <summary>
	/// Toggles the "imgUp" marker; when enabling it restarts the effect animation with the shared
	/// advSpriteFrame frames looped at 15, and when disabling it stops that animation.
	/// </summary>
	private void SetEquipCanUpgrade(Transform levParent, bool canUpgrade)
	{
		if (!canUpgrade) {
			levParent.Find("imgUp").gameObject.SetActive(false);
			SpriteAnimation effectAnim = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
			effectAnim.stop();
		} else {
			levParent.Find("imgUp").gameObject.SetActive(true);
			SpriteAnimation effectAnim = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
			effectAnim.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15);
			effectAnim.play();
		}
	}

	/// <summary>
	/// Shows the full-level text, fills the slider completely and turns off the upgrade marker and
	/// its effect.
	/// </summary>
	private void SetEquipMaxLev(Transform levParent)
	{
		Text txtLevupPercent = levParent.Find("txtLevupPercent").GetComponent<Text>();
		txtLevupPercent.text = DescManager.GetInstance().GetFullLev();
		Slider slider = levParent.Find("sldLevupPercent").GetComponent<Slider>();
		slider.value = 1.0f;
		levParent.Find("imgUp").gameObject.SetActive(false);
		SpriteAnimation effectAnim = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
		effectAnim.stop();
	}
}
