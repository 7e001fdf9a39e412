/*
 * Picks at most one equipment promotion banner and fills it. CheckHasEquipProm hides both panels
 * and stops if online play is unavailable. It first looks for a new item that beats the equipped
 * one, and only then for an equipped item that has enough cards to upgrade. The chosen id is kept
 * in equipId. LoadEquipInfo and both click handlers read it, so the checks must run before those
 * calls. Each click handler blocks repeat taps for 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EquipPromBanner : MonoBehaviour
{
	public Transform palNewEquipmentProm;
	public Transform palEquipmentUpgradeProm;

	public Button btnUpdate;
	public Button btnNoUpdate;

	/// <summary>
	/// Records which of the two banners the last successful check chose.
	/// </summary>
	protected EquipPromBannerType bannerType;

	protected bool isClick = false;

	/// <summary>
	/// Holds the item shown by the banner. Any value of 0 or less means nothing was found.
	/// </summary>
	protected int equipId = -1;

	public void CheckHasEquipProm()
	{
		isClick = false;
		// Resetting and hiding both panels first means a failed check leaves no banner from an
		// earlier call on screen.
		equipId = -1;
		palNewEquipmentProm.gameObject.SetActive(false);

		palEquipmentUpgradeProm.gameObject.SetActive(false);
		if(!NetManager.GetInstance().CanPlayOnline())
		{
			return;
		}
		// A new-equipment banner takes precedence, so the upgrade check runs only when none
		// qualifies.
		if(CheckHasNewEquipProm())
		{
			return;
		}
		CheckHasEquipUpgradeProm();
	}

	public bool CheckHasNewEquipProm()
	{
		if(EquipDataManager.GetNewEquipCount()<=0)
		{
			return false;
		}
		
		equipId = GetNewBestEquip();
		if(equipId<=0)
		{
			return false;
		}
		
		bannerType = EquipPromBannerType.newEquip;
		LoadNewEquipInfo();
		return true;
	}

	/// <summary>
	/// Types are tried in the order bow, battleBow, arrow, sight, gear, and the first type with a
	/// qualifying new item wins. The gear result is returned as is, so it may be -1.
	/// </summary>
	protected virtual int GetNewBestEquip()
	{
		int equipId = -1;
		equipId = GetNewBestEquipByType(EquipType.bow);
		if(equipId>0)
		{
			return equipId;
		}
		equipId = GetNewBestEquipByType(EquipType.battleBow);
		if(equipId>0)
		{
			return equipId;
		}
		equipId = GetNewBestEquipByType(EquipType.arrow);
		if(equipId>0)
		{
			return equipId;
		}
		equipId = GetNewBestEquipByType(EquipType.sight);
		if(equipId>0)
		{
			return equipId;
		}
		equipId = GetNewBestEquipByType(EquipType.gear);
		return equipId;
	}

	//获取全新武器有没有较好的,若没有则返回-1
	protected int GetNewBestEquipByType(EquipType type)
	{
		int equipId = -1;
		// Within a type, the first match becomes the candidate. A later item replaces it if its
		// quality is higher, or, failing that, if its unlock is higher. Example: candidate A
		// (quality 2, unlock 5) and B (quality 1, unlock 7) gives B, because the unlock test runs
		// when quality is not higher.
		for(int i=0; i<EquipDataManager.GetNewEquipCount(); i++)
		{
			EquipData newEquip = EquipDataManager.GetNewEquipData(i);
			if(newEquip.type == type)
			{
				if(equipId==-1)
				{
					equipId = newEquip.id;
				}
				else if(newEquip.quality>EquipDataManager.GetEquipData(equipId).quality)
				{
					equipId = newEquip.id;
				}
				else if(newEquip.unlock>EquipDataManager.GetEquipData(equipId).unlock)
				{
					equipId = newEquip.id;
				}
			}
		}
		//检查这个equipId是否比当前武器好
		if(equipId<=0)
		{
			return equipId;
		}
		EquipData bestNewEquip = EquipDataManager.GetEquipData(equipId);
		EquipData curEquip = EquipDataManager.GetCurEquipData(bestNewEquip.type);
		// The candidate counts only if its unlock is above that of the item currently equipped in
		// the same slot; an equal unlock also rejects it.
		if(curEquip.unlock>=bestNewEquip.unlock)
		{
			equipId = -1;
		}
		return equipId;
	}

	//检查是否有武器可以提升
	public bool CheckHasEquipUpgradeProm()
	{
		equipId = GetCanUpgradeEquip();
		if(equipId<=0)
		{
			return false;
		}

		bannerType = EquipPromBannerType.upgrade;
		LoadUpgradeEquipInfo();

		return true;
	}

	/// <summary>
	/// The order here is bow, arrow, sight, gear, with no battleBow. The result is the id of the
	/// equipped item in the first slot that can upgrade.
	/// </summary>
	protected virtual int GetCanUpgradeEquip()
	{
		CheckCanEquipUpgradeByType(EquipType.bow);
		if(CheckCanEquipUpgradeByType(EquipType.bow)){
			return EquipDataManager.GetCurEquipId(EquipType.bow);
		}
		CheckCanEquipUpgradeByType(EquipType.arrow);
		if(CheckCanEquipUpgradeByType(EquipType.arrow)){
			return EquipDataManager.GetCurEquipId(EquipType.arrow);
		}
		CheckCanEquipUpgradeByType(EquipType.sight);
		if(CheckCanEquipUpgradeByType(EquipType.sight)){
			return EquipDataManager.GetCurEquipId(EquipType.sight);
		}
		CheckCanEquipUpgradeByType(EquipType.gear);
		if(CheckCanEquipUpgradeByType(EquipType.gear)){
			return EquipDataManager.GetCurEquipId(EquipType.gear);
		}
		return -1;
	}

	public bool CheckCanEquipUpgradeByType(EquipType type)
	{
		EquipData curEquipData = EquipDataManager.GetCurEquipData(type);
		if(EquipDataManager.IsEquipMaxLev(curEquipData.id))
		{
			return false;
		}
		int percentCard = EquipDataManager.GetNextLevPercentCard(curEquipData.id);
		int needCard = EquipDataManager.GetNextLevNeedCard(curEquipData.id);
		// Upgradable means not at max level and holding at least the cards needed, so 10/10 passes
		// and 9/10 fails.
		if(percentCard<needCard)
		{
			return false;
		}
		return true;
	}

	private void LoadNewEquipInfo()
	{
		palNewEquipmentProm.gameObject.SetActive(true);
		Transform equipItem = palNewEquipmentProm.transform.Find("scaleShow");
		LoadEquipInfo(equipItem);
	}
	
	private void LoadUpgradeEquipInfo()
	{
		palEquipmentUpgradeProm.gameObject.SetActive(true);
		Transform equipItem = palEquipmentUpgradeProm.transform.Find("scaleShow");
		LoadEquipInfo(equipItem);
	}

	private void LoadEquipInfo(Transform equipItem)
	{
		EquipData curEquipData = EquipDataManager.GetEquipData(equipId);

		Transform levItemLevsParent = equipItem.Find("PlayerEquipItem").transform.Find("equipLev").transform;
		// With no cards yet, the item shows the "new" mark and hides the level bar. With any
		// cards, it shows the level bar instead.
		if(EquipDataManager.GetEquipCardCount(curEquipData.id) > 0)
		{
			equipItem.transform.Find("imgNew").gameObject.SetActive(false);
			levItemLevsParent.gameObject.SetActive(true);
		}
		else
		{
			equipItem.transform.Find("imgNew").gameObject.SetActive(true);
			levItemLevsParent.gameObject.SetActive(false);
		}

		Image uiEquipItem = equipItem.transform.Find("PlayerEquipItem").GetComponent<Image>();
		SetOneEquipItem(uiEquipItem, curEquipData);
	}

	private void SetOneEquipItem(Image equipItem, EquipData equipData)
	{
		// Frame, background, level badge and icon sprites are loaded from Resources by path, using
		// the paths that EquipDataManager gives for this item.
		equipItem.overrideSprite = Resources.Load(EquipDataManager.GetEquipQualityPath(equipData),typeof(Sprite)) as Sprite;
		Image imgBg = equipItem.transform.Find("btmEquipShow").GetComponent<Image>();
		imgBg.overrideSprite = Resources.Load(EquipDataManager.GetEquipQualityBgPath(equipData),typeof(Sprite)) as Sprite;

		string pathHead = UIBaseManager.GetUiSpritePath("EquipShop/");
		string picPathEquip = pathHead + equipData.itemPath;
		Image imgEquip = equipItem.transform.Find("imgEquip").GetComponent<Image>();
		imgEquip.sprite = Resources.Load(picPathEquip,typeof(Sprite)) as Sprite;

		Text txtName = equipItem.transform.Find("txtName").GetComponent<Text>();
		txtName.text = equipData.name;

		Transform parentLev = equipItem.transform.Find("equipLev").transform;

		Image imgLev = parentLev.Find("imgLev").GetComponent<Image>();
		imgLev.overrideSprite = Resources.Load(EquipDataManager.GetEquipLevPath(equipData),typeof(Sprite)) as Sprite;
		Text txtLev = imgLev.transform.Find("txtLev").GetComponent<Text>();
		txtLev.text = EquipDataManager.GetEquipLev(equipData.id).ToString();

		int percentCard = EquipDataManager.GetNextLevPercentCard(equipData.id);
		int needCard = EquipDataManager.GetNextLevNeedCard(equipData.id);
		// At max level, the progress text shows the full-level label and the slider is filled,
		// instead of a card count.
		if(EquipDataManager.IsEquipMaxLev(equipData.id))
		{
			SetEquipMaxLev(parentLev);
		}
		else
		{
			Text txtLevLvupPercent = parentLev.Find("txtLevupPercent").GetComponent<Text>();
			txtLevLvupPercent.text = percentCard+"/"+needCard;
			Slider sldLevLvupPercent = parentLev.Find("sldLevupPercent").GetComponent<Slider>();
			// The float cast avoids integer division: 3 of 4 cards gives 0.75.
			sldLevLvupPercent.value = percentCard / ((float)needCard);
			if(percentCard>=needCard)
			{
				SetEquipCanUpgrade(parentLev,true);
			}
			else
			{
				SetEquipCanUpgrade(parentLev,false);
			}
		}
	}

	private void SetEquipMaxLev(Transform  levParent)
	{
		Text txtLevLvupPercent = levParent.Find("txtLevupPercent").GetComponent<Text>();
		txtLevLvupPercent.text = DescManager.GetInstance().GetFullLev();
		Slider sldLevLvupPercent = levParent.Find("sldLevupPercent").GetComponent<Slider>();
		sldLevLvupPercent.value = 1f;
		Transform imgUp = levParent.Find("imgUp");
		imgUp.gameObject.SetActive(false);
		SpriteAnimation spriteAnimEffect = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
		spriteAnimEffect.stop();
	}

	private void SetEquipCanUpgrade(Transform  levParent,bool canUpgrade)
	{
		if(!canUpgrade)
		{
			Transform imgUp = levParent.Find("imgUp");
			imgUp.gameObject.SetActive(false);
			SpriteAnimation spriteAnimEffect = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
			spriteAnimEffect.stop();
		}
		else
		{
			Transform imgUp = levParent.Find("imgUp");
			imgUp.gameObject.SetActive(true);
			SpriteAnimation spriteAnimEffect = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
			// The up-arrow is shown and the effect animation starts only when the cards are enough
			// to upgrade; otherwise both are hidden or stopped.
			spriteAnimEffect.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15, 1f);
			spriteAnimEffect.play();
		}
	}

	public void ClickBtnViewNewEquip()
	{
		// The click sound plays even when the guard below ignores the tap.
		MusicManager.PlaySoundWithEvent(SoundEvent.clickItem);
		if(isClick)
		{
			return;
		}
		isClick = true;
		StartCoroutine(ReleaseClickDelay());

		// The item leaves the new-equipment list before the compare border opens, so later checks
		// no longer offer it.
		EquipDataManager.RemoveNewEquips(equipId);
		GameObject uiBorderOut = UIBaseManager.PushANewBorder("EquipShop/CompareEquipBorder", null, BorderShowMode.scaleUp, null);
		uiBorderOut.transform.GetComponent<CompareEquipBorder>().LoadEquipInfo(equipId, null);
		palNewEquipmentProm.gameObject.SetActive(false);
	}

	IEnumerator ReleaseClickDelay()
	{
		yield return new WaitForSeconds(1.5f);
		isClick = false;
	}

	public void ClickBtnUpgradeEquip()
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.clickItem);
		if(isClick)
		{
			return;
		}
		isClick = true;
		StartCoroutine(ReleaseClickDelay());

		// This re-runs the whole check, which resets equipId and hides both panels. The id passed
		// to the border is whatever the re-check picks, which may be -1 or a new item.
		CheckHasEquipProm();
		GameObject uiBorderOut = UIBaseManager.PushANewBorder("EquipShop/SelectEquipBorder", null, BorderShowMode.scaleUp, null);
		uiBorderOut.transform.GetComponent<SelectEquipPush>().LoadEquipInfo(equipId, null);
		palEquipmentUpgradeProm.gameObject.SetActive(false);
	}
}
