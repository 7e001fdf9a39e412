/*
 * Base panel for chest details. Subclasses set chestData, then call LoadTitle, LoadTotal, LoadGold
 * and, when the chest holds good cards, LoadGood; each loader writes into named children of the
 * four panel transforms. chestData must be set before any loader runs, and acv holds the stage
 * that LoadGold passes to the stage-based gold queries. isClickBtn is a short click lock that
 * LockClick raises and a coroutine clears after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ChestContentView : BorderBase
{
	protected GameChestData chestData;
	public Transform palTitle;
	public Transform palTotal;
	public Transform palGood;
	public Transform palGold;
	protected bool isClickBtn;

	/// <summary>
	/// Starts at 1 so that LoadGold has a stage even if no Init set one.
	/// </summary>
	protected int acv = 1;

	public virtual void Init(int chestId)
	{
		InitData(chestId);
	}

	protected void InitData(int chestId)
	{
		chestData = GameChestDataManager.GetInstance().GetChestData(chestId);
	}

	protected virtual void LoadTitle(int stg)
	{
		acv = stg;
		ImgChestShow();
		Text txtName = palTitle.Find("txtChestName").GetComponent<Text>();
		txtName.text = DescManager.GetInstance().GetChestName(chestData.quality);

		Text txtStage = palTitle.Find("txtStage").GetComponent<Text>();
		txtStage.text = DescManager.GetInstance().GetStageName(acv);
	}

	protected void ImgChestShow()
	{
		Image imgChest = palTitle.Find("imgChest").GetComponent<Image>();
		imgChest.overrideSprite = Resources.Load(GameChestDataManager.GetInstance().GetChestIconPath(chestData.quality), typeof(Sprite))as Sprite; 
		
		// Rebuilds the quality effect under the chest image each time the title loads.
		CreatePaticleForChest(chestData.quality, imgChest.transform);

		imgChest.GetComponent<ChestJumpOut>().StartMove();
	}

	IEnumerator ChestJumpOut(Image imgChest, float delay)
	{
		yield return new WaitForSeconds(delay);
		imgChest.GetComponent<ChestJumpOut>().StartMove();
	}

	protected virtual void LoadTotal()
	{
		Text txtTotal = palTotal.Find("txtCount").GetComponent<Text>();
		txtTotal.text = chestData.totalCard.ToString();
	}

	private void CreatePaticleForChest(ChestQuality qa, Transform parent)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append("chest/");
		// Old effects are cleared first so that repeated loads do not stack them; because Destroy
		// is deferred, iterating over childCount removes all of them.
		if(parent.childCount != 0)
		{
			for(int i = 0; i < parent.childCount; i++)
			{
				GameObject.Destroy(parent.GetChild(i).gameObject);
			}
		}

		// Only golden, diamonds and platinum chests get an effect; for example, golden loads
		// "chest/tx_chest_view_golden". Any other quality returns after clearing.
		if(qa == ChestQuality.golden)
		{
			sb.Append("tx_chest_view_golden");
		}
		else if(qa == ChestQuality.diamonds)
		{
			sb.Append("tx_chest_view_dimond");
		}
		else if (qa == ChestQuality.platinum)
		{
			sb.Append("tx_chest_view_platinum");
		}
		else
			return;
		
		GameObject paticle = ResourceManager.CreateParticle(sb.ToString());
		paticle.transform.SetParent(parent, false);
	}

	protected bool IsHasGoodEquip()
	{
		if(GameChestDataManager.GetInstance().GetGoodCardCount(chestData.id) > 0)
			return true;
		else
			return false;
	}

	protected virtual void LoadGood()
	{
		int rare = GameChestDataManager.GetInstance().GetLeastRareCard(chestData.id);
		Transform palRare = palGood.Find("palGoodCard").Find("palRare");
		// A count of zero hides its sub-panel, so stale counts from a previous chest are not
		// shown.
		if(rare > 0)
		{
			palRare.gameObject.SetActive(true);
			Text txt = palRare.Find("txtCount").GetComponent<Text>();
			txt.text = rare.ToString();
		}
		else
			palRare.gameObject.SetActive(false);

		int epic = GameChestDataManager.GetInstance().GetLeastEpicCard(chestData.id);
		Transform palEpic = palGood.Find("palGoodCard").Find("palEpic");
		if(epic > 0)
		{
			palEpic.gameObject.SetActive(true);
			Text txt = palEpic.Find("txtCount").GetComponent<Text>();
			txt.text =  epic.ToString();
		}
		else
			palEpic.gameObject.SetActive(false);
	}

	protected void LoadGold()
	{
		// Win, sign and free-reward chests scale gold with the stage acv, single chests use a
		// separate stage-based query, and every other type ignores the stage.
		if( chestData.type == ChestType.winChest 
		|| chestData.type == ChestType.signChest
		|| chestData.type == ChestType.freeReward)
		{
			palGold.Find("txtCount").GetComponent<Text>().text = GameChestDataManager.GetInstance().GetChestGoldSqureIncrt(chestData.id, acv);
		}
		else if( chestData.type == ChestType.singleChest)
		{
			palGold.Find("txtCount").GetComponent<Text>().text = GameChestDataManager.GetInstance().GetChestSingleGoldSqureIncrt(chestData.id, acv);
		}
		else
		{
			palGold.Find("txtCount").GetComponent<Text>().text = GameChestDataManager.GetInstance().GetChestGoldSqure(chestData.id);
		}
	}

	protected IEnumerator ReleaseClick()
	{
		yield return new WaitForSeconds(1.5f);
		isClickBtn = false;
	}

	/// <summary>
	/// Callers check isClickBtn before calling this; failure paths may clear it early to allow a
	/// retry.
	/// </summary>
	protected void LockClick()
	{
		isClickBtn = true;
		
		StartCoroutine(ReleaseClick());
	}

	///<summary>
	/// the methed of close this border
	///</summary>
	public override void ClickBtnClose()
	{
		// Stops a double close.
		if(isBtnLocked)
			return;

		isBtnLocked = true;
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

		Image imgChest = palTitle.Find("imgChest").GetComponent<Image>();
		// The first child is the quality effect added by CreatePaticleForChest, and it is hidden
		// before CloseBorder runs.
		if(imgChest.transform.childCount > 0)
			imgChest.transform.GetChild(0).gameObject.SetActive(false);
		
		CloseBorder();
	}
}
