/*
 * Drives an equip unlock popup. One of two init methods fills the equip name and sprite, then
 * shows either the progress section or the finished section. A virtual hook lets subclasses change
 * the description and play buttons. A play tap sets the game mode and opens the selection canvas
 * for the equip's unlock condition, and a shared isPlay flag blocks repeat taps for half a second.
 * The shop button fires a guide event and opens the equip shop. Child views are looked up by name
 * on every call, so the prefab must contain btmEquip, percent, finish and txtDesc children.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class FreeWayForEquip : MonoBehaviour
{
	public Button btnPlayGame1;
	public Button btnPlayGame2;
	public Button btnShop;

	/// <summary>
	/// Id of the equip on show, set by either init method and read by the click handlers.
	/// </summary>
	protected int equipId;
	/// <summary>
	/// Tap lock shared with subclasses: set on a play tap and cleared by ReleasePlay 0.5 s later.
	/// </summary>
	protected bool isPlay;
    /// <summary>
    /// Shop UI received in InitEquipInfo and handed to the video SDK call in ViewVedioForEquip.
    /// </summary>
    private EquipShopUiManager equipShopUi;
    private bool isGoShop = false;
	public void InitEquipInfo (int eqid ,EquipShopUiManager equipUi)
	{
        equipShopUi = equipUi;
		equipId = eqid;
		EquipData equipData = EquipDataManager.GetEquipData (equipId);

		Text txtEquipName = transform.Find ("btmEquip").Find ("txtName").GetComponent <Text>();
		txtEquipName.text = equipData.name;

		Image imgEquip = transform.Find ("btmEquip").Find ("imgEquip").GetComponent <Image>();
		string totalPath = UIBaseManager.GetUiSpritePath ("EquipShop/");
		totalPath += equipData.itemPath;
		imgEquip.sprite = Resources.Load (totalPath, typeof(Sprite)) as Sprite;

		
		//解锁已得条件
		string targetComplete = " / ";
		if(EquipDataManager.GetUnlockPercent(equipData.unlockCond) > 9999)
		{
			targetComplete = targetComplete + ((EquipDataManager.GetUnlockPercent (equipData.unlockCond)/1000).ToString() + "k");
		}
		else
		{
			targetComplete += EquipDataManager.GetUnlockPercent (equipData.unlockCond).ToString ();
		}
		//解锁已得条件
		Text txtPercent = transform.Find ("percent").Find ("btmTarget").Find ("txtPercent").GetComponent <Text>();
		// The progress text shows the raw unlock progress value, without the k abbreviation used
		// for the target.
		txtPercent.text= EquipDataManager.GetUnlockPercent (equipData.unlockCond).ToString ();

		//预期成绩
		string targetRequired = " / ";
		// A required value above 9999 is shown in thousands with a k suffix. For example, 25000
		// becomes " / 25k", while 9999 stays " / 9999".
		if(equipData.requied > 9999)
		{
			targetRequired = targetRequired + ((equipData.requied/1000).ToString() + "k");
		}
		else
		{
			targetRequired += equipData.requied.ToString ();
		}


		Text txtTarget = transform.Find ("percent").Find ("btmTarget").Find ("txtTarget").GetComponent <Text>();
		txtTarget.text = targetRequired;

		// Runs after the shared name and sprite so each subclass can fill its own description and
		// buttons.
		SetDiffrentInf (equipData);

		// Shows the progress section and hides the finished one; InitEquipInfoFinish does the
		// reverse.
		transform.Find ("finish").gameObject.SetActive (false);
		transform.Find ("percent").gameObject.SetActive (true);

	}
	/// <summary>
	/// Fills the panel for an equip already unlocked. It uses the same name and sprite lookup, but
	/// passes true to GetDescForUnlock and shows the finish section. It does not set equipShopUi.
	/// </summary>
	public void InitEquipInfoFinish (int eqid)
	{
		equipId = eqid;
		EquipData equipData = EquipDataManager.GetEquipData (equipId);

		Text txtEquipName = transform.Find ("btmEquip").Find ("txtName").GetComponent <Text>();
		txtEquipName.text = equipData.name;
		
		Image imgEquip = transform.Find ("btmEquip").Find ("imgEquip").GetComponent <Image>();
		string totalPath = UIBaseManager.GetUiSpritePath ("EquipShop/");	
		totalPath += equipData.itemPath;
		imgEquip.sprite = Resources.Load (totalPath, typeof(Sprite)) as Sprite;

		SetFinishDiffrentInf (equipData);

		transform.Find ("finish").gameObject.SetActive (true);
		transform.Find ("percent").gameObject.SetActive (false);
	}

	/// <summary>
	/// Default fill: the description plus button 1's child Text, set to the play description for
	/// the unlock condition. FreeEventForEquip, FreeMultIForEquip and FreeVideoForEquip replace
	/// this and leave the label as it is.
	/// </summary>
	protected virtual void SetDiffrentInf(EquipData equipData)
	{
		Text txtDesc = transform.Find ("txtDesc").GetComponent <Text>();
		txtDesc.text = EquipDataManager.GetDescForUnlock (equipData, false);

		Text txtBtn = btnPlayGame1.transform.Find ("Text").GetComponent<Text>();
		txtBtn.text = EquipDataManager.GetUnlockPlayDesc (equipData.unlockCond);
	}

	protected virtual void SetFinishDiffrentInf(EquipData equipData)
	{
		Text txtDesc = transform.Find ("txtDesc").GetComponent <Text>();
		txtDesc.text = EquipDataManager.GetDescForUnlock (equipData, true);
	}

	public void ClickBtnClose()
	{
		UIBaseManager.PopRemoveBorder();
	}

	/// <summary>
	/// Locks taps for 0.5 s, closes the popup, then opens the selection canvas for the unlock
	/// condition. Both training conditions go to training selection. A condition outside the five
	/// handled here only closes the popup.
	/// </summary>
	public virtual void ClickBtnPlay1()
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);

		if (isPlay) 
		{
			return;
		}
		
		isPlay = true;
		StartCoroutine (ReleasePlay ());
		
		EquipData equipData = EquipDataManager.GetEquipData (equipId);
		UIBaseManager.PopRemoveBorder();
		if (equipData.unlockCond == EquipUnlockCond.passTraining || equipData.unlockCond == EquipUnlockCond.passTrainingPerfect)
		{
			GotoPlayTraining ();
		}
		else if (equipData.unlockCond == EquipUnlockCond.passChallenge)
		{
			GotoPlayChallenge ();
		}
		else if (equipData.unlockCond == EquipUnlockCond.winClassic)
		{
			GotoPlayClassic ();
		}
		else if (equipData.unlockCond == EquipUnlockCond.winTime)
		{
			GotoPlayRush ();
		}
	}
		
	/// <summary>
	/// Each Began/Cancel pair scales its button on press and restores it on release or cancel.
	/// </summary>
	public void ClickBtnPlay1Began()
	{
		UIBaseManager.MakeBtnScale (btnPlayGame1, true);
	}
	
	public void ClickBtnPlay1Cancel()
	{
		UIBaseManager.MakeBtnScale (btnPlayGame1, false);
	}

	/// <summary>
	/// Does nothing here; FreeMultIForEquip overrides it to open rush selection.
	/// </summary>
	public virtual void ClickBtnPlay2()
	{
	}
	
	public void ClickBtnPlay2Began()
	{
		 UIBaseManager.MakeBtnScale (btnPlayGame2, true);
	}
	
	public void ClickBtnPlay2Cancel()
	{
		 UIBaseManager.MakeBtnScale (btnPlayGame2, false);
	}

	/// <summary>
	/// Unlike the FreeEquipGuidFunction versions, these pass only the canvas name to
	/// PushAndGotoCvs.
	/// </summary>
	protected void GotoPlayTraining()
	{
		GameDataManager.gameMode = GameMode.train;
        UIBaseManager.PushAndGotoCvs("cvsTrainSelect");
	}
	protected void GotoPlayChallenge()
	{
		GameDataManager.gameMode = GameMode.mission;
        UIBaseManager.PushAndGotoCvs("cvsMissionSelect");
	}
	protected void GotoPlayClassic()
	{
		GameDataManager.gameMode = GameMode.classicsolo;
        UIBaseManager.PushAndGotoCvs("cvsClassicSelect");
	}
	protected void GotoPlayRush()
	{
		GameDataManager.gameMode = GameMode.rush;
        UIBaseManager.PushAndGotoCvs("cvsRushSelect");
	}

    /// <summary>
    /// Marks the shop trial as a one-time try before asking the SDK. It then passes the
    /// available-video code and equipShopUi to ShowVideo under the try-equip event.
    /// </summary>
    protected void ViewVedioForEquip()
    {
        EquipDataManager.shopTryType = EquipTryType.once;

        int hasVideo = GameSDKManager.s_instance.CanShowVideo();
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTryEquip, equipShopUi, hasVideo);
    }


    protected IEnumerator PopBorderDelay()
    {
        yield return new WaitForSeconds(2f);
        UIBaseManager.PopRemoveBorder();
    }

	/// <summary>
	/// Clears isPlay after 0.5 s, which is the window in which repeat play taps are ignored.
	/// </summary>
	protected IEnumerator ReleasePlay()
	{
		yield return new WaitForSeconds (0.5f);
		isPlay = false;		
	}
    public void ClickBtnGotoShop()
    {
        // isGoShop is set and never cleared in this class, so each panel instance goes to the shop
        // at most once.
        if (isGoShop)
        {
            return;
        }

        isGoShop = true;

        GameEventManager.NoticeTriggerEvent(GameEventType.ShopGuid, equipId);
        UIBaseManager.PopRemoveBorder();
        
		

        EquipData equipData = EquipDataManager.GetEquipData(equipId);
		// Under the training finish canvas, that canvas is removed and training selection is
		// pushed first. The history below the shop then holds training selection instead of the
		// finish screen.
		if (transform.parent.name == "cvsTrainFinish")
		{	
			UIBaseManager.RemoveCurUI();
			UIBaseManager.PushUiName("cvsTrainSelect");
		}

		UIBaseManager.PushAndGotoCvs ("cvsEquipShop");
    }
	
	public void ClickBtnShopBegan()
	{
		UIBaseManager.MakeBtnScale (btnShop, true);
	}
	
	public void ClickBtnShopCancel()
	{
		UIBaseManager.MakeBtnScale (btnShop, false);
	}
}
