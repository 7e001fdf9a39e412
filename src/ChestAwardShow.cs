/*
 * Runs the chest reward screen: it builds one face-down card per award, spawns the chest model and
 * reveals the cards one by one as the chest opens and pops. Either Init resets state, fills
 * chestAwards, builds the cards and calls CreateChest, which subscribes to the ChestAnimator's
 * drop, open and pop events. Once DropChest enables canOpen, Update turns taps into
 * ClickBeginDrawCard or ClickDrawCard. Each open or pop event reveals the card at curIndex and
 * advances it, and DrawNextCardAuto pops again after 3 s without a tap. After the last card,
 * OverDrawCard shows the button panel, where a video can double the shown counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class ChestAwardShow : BorderBase {

	public delegate void ReceiveChestAwardEventHandler(object sender,EventArgs e);
	public delegate void BackEventHandler(object sender,EventArgs e);
	public event ReceiveChestAwardEventHandler receiveChestAward;
	public event BackEventHandler backEvent;
	public ChestAnimator chestAnimator;
	public Transform chestController;
	public Transform cards;
	public Transform cardStartPoint;
	public Image btmProm;
	public Transform palButton;
	private GameChestData chestData;
	/// <summary>
	/// Index of the next card to reveal; OpenChest and PopChest advance it, and DrawNextCardAuto
	/// compares it with the index it captured so that a timer made stale by a tap does nothing.
	/// </summary>
	private int curIndex = 0;
	/// <summary>
	/// Gates tap handling in Update; DropChest sets it true after 1 s, and OverDrawCard clears it
	/// once every card is drawn.
	/// </summary>
	private bool canOpen = false;
	/// <summary>
	/// Moves close, waitOpen, opening, then waitPop and pop for each further card, then over;
	/// Update acts only in close, opening and pop, so taps during waitOpen or waitPop are ignored.
	/// </summary>
	private ChestStatus chestStatus;
	/// <summary>
	/// ClickBtnAdvForDouble returns early while this is set; both Init overloads reset it to false.
	/// </summary>
	private bool isShowVedio = false;
	private List<ChestAward> chestAwards;
	private bool canDouble = true;

	/// <summary>
	/// Resetting every flag here keeps state from an earlier chest from carrying over;
	/// receiveChestAward is raised before the awards are loaded.
	/// </summary>
	public void Init(int chestId,int stage = 1,bool isDouble = true)
	{
		chestData = GameChestDataManager.GetInstance ().GetChestData (chestId);
		if (receiveChestAward != null) {
			receiveChestAward (this,new EventArgs());
		}
		curIndex = 0;
		canDouble = isDouble;
		canOpen = false;
		btmProm.gameObject.SetActive (false);
		chestStatus = ChestStatus.close;
		isShowVedio = false;
		chestAwards = GameChestDataManager.GetInstance ().GetChestAwards ();
		// The cards are built before the chest is created, so they already exist when a chest
		// event reveals one.
		GeneralCards ();
		CreateChest (chestData.quality);
	}

	void CreateChest(ChestQuality qa)
	{
		GameObject chest = ResourceManager.CreateGameObj (GameChestDataManager.GetInstance ().GetChestPrefabPath (qa));
		chest.transform.SetParent (chestController, false);
		chestAnimator = chest.GetComponent<ChestAnimator> ();
		chestAnimator.chestDrop += DropChest;
		chestAnimator.chestOpen += OpenChest;
		chestAnimator.chestPop += PopChest;
	}

	void Update()
	{
		if (canOpen) {
			// A mouse release or the end of the first touch counts as one tap: in close it starts
			// opening, and in opening or pop it requests the next card.
			if (Input.GetMouseButtonUp (0) || (Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Ended)) {
				if (chestStatus == ChestStatus.close) {
					ClickBeginDrawCard ();
				} else if (chestStatus == ChestStatus.opening || chestStatus == ChestStatus.pop) {
					ClickDrawCard ();
				}
			}
		}
	}

	/// <summary>
	/// 生成卡片
	/// </summary>
	public void GeneralCards()
	{
		for (int i = 0; i < chestAwards.Count; i++) {
			GeneralCard (i);
		}
	}

	/// <summary>
	/// The card is parented under the child of cards with the same index, so cards needs at least
	/// one child per award. It starts hidden at cardStartPoint, back side on and turned -180
	/// degrees on Y, and ShowDrawCard later moves it to the slot origin and rotates it face up.
	/// </summary>
	public void GeneralCard(int index)
	{
		GameObject drawCard = ResourceManager.CreateUiObj ("ChestAndCard/DrawCard");
		drawCard.transform.SetParent (cards.GetChild(index),false);
		drawCard.transform.position = cardStartPoint.transform.position;
		ChestAward chestAward = chestAwards [index];
		string carTexturePath = GameChestDataManager.GetInstance ().GetQualityPath(chestAward.carQa);
		string carBgTexturePath = GameChestDataManager.GetInstance ().GetQualityBgPath(chestAward.carQa);
		drawCard.transform.GetComponent<Image> ().overrideSprite = Resources.Load (carTexturePath, typeof(Sprite)) as Sprite;
		drawCard.transform.Find ("btmShow").GetComponent<Image> ().overrideSprite = Resources.Load (carBgTexturePath, typeof(Sprite)) as Sprite;
		Transform goldPart = drawCard.transform.Find ("goldPart");
		Transform equipPart = drawCard.transform.Find ("equipPart");
		if (chestAward.awType == ChestAwardType.equip) {
			goldPart.gameObject.SetActive (false);
			equipPart.gameObject.SetActive (true);
			LoadEquip (equipPart, chestAward);
		} else {
			goldPart.gameObject.SetActive (true);
			equipPart.gameObject.SetActive (false);
			LoadGold (goldPart, chestAward);
		}
		// For example, a count of 5 shows as "X5"; ShowDoubleAwardDelay later rewrites this text
		// with the doubled value.
		drawCard.transform.Find ("txtCount").GetComponent<Text>().text = "X"+chestAward.count.ToString();
		drawCard.transform.Find ("reverseSide").gameObject.SetActive (true);
		drawCard.transform.localEulerAngles = new Vector3 (0.0f, -180.0f, 0.0f);
		drawCard.SetActive (false);
	}

	void LoadGold(Transform goldPart,ChestAward chestAward)
	{
		Image goldPath = goldPart.Find ("imgIcon").GetComponent<Image> ();
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		sb.Append(UIBaseManager.GetStarUiSpritePath("shop/"));
		// Any award that reaches here and is not gold gets the "sc_zs_01" icon.
		if (chestAward.awType == ChestAwardType.gold) {
			sb.Append("sc_jb_01");
		} else {
			sb.Append("sc_zs_01");
		}
		goldPath.overrideSprite = Resources.Load (sb.ToString (), typeof(Sprite)) as Sprite;
	}

	void LoadEquip(Transform equipPart,ChestAward chestAward)
	{
		EquipData equipData = EquipDataManager.GetEquipData (chestAward.awardId);
		Text equipName = equipPart.Find ("txtName").GetComponent<Text> ();
		equipName.text = equipData.name;
		string path = UIBaseManager.GetUiSpritePath ("EquipShop/");
		path += equipData.itemPath;
		Image equipImg = equipPart.Find ("imgIcon").GetComponent<Image> ();
		equipImg.sprite = Resources.Load (path, typeof(Sprite)) as Sprite;
		GameObject btmNew = equipPart.Find ("btmNew").gameObject;
		// The "btmNew" marker is shown only for equipment that EquipDataManager lists as new.
		if (EquipDataManager.IsInNewEquip (equipData.id)) {
			btmNew.SetActive (true);
		} else {
			btmNew.SetActive (false);
		}
	}

	/// <summary>
	/// Shows the prompt, whose text fades in and out over 1 s each in a loop with no end (-1), and
	/// allows taps only 1 s later.
	/// </summary>
	void DropChest(object sender,EventArgs e)
	{
		btmProm.gameObject.SetActive (true);
		Text txtProm = btmProm.transform.Find ("txtProm").GetComponent<Text> ();
		Color c = txtProm.color;
		c.a = 0.0f;
		txtProm.color = c;
		Tween fadeIn = txtProm.DOFade (1.0f, 1.0f).SetEase(Ease.InQuint);
		Tween fadeOut = txtProm.DOFade (0.0f, 1.0f).SetEase(Ease.OutQuint);
		Sequence seq = DOTween.Sequence ();
		seq.Append (fadeIn);
		seq.Append (fadeOut);
		seq.SetLoops (-1);
		MusicManager.PlaySoundWithEvent(SoundEvent.chestappear);
		StartCoroutine (SetCanOpen(1.0f));
	}

	IEnumerator SetCanOpen(float delay)
	{
		yield return new WaitForSeconds (delay);
		canOpen = true;
	}

	/// <summary>
	/// For example, with three awards this reveals card 0, sets curIndex to 1 and schedules an
	/// automatic pop in 3 s; with a single award it goes straight to OverDrawCard.
	/// </summary>
	void OpenChest(object sender,EventArgs e)
	{
		chestStatus = ChestStatus.opening;
		ShowDrawCard (curIndex);
		curIndex++;
		if (curIndex < chestAwards.Count) {
			StartCoroutine (DrawNextCardAuto (3.0f, curIndex));
		} else {
			OverDrawCard();
		}
	}

	void PopChest(object sender,EventArgs e)
	{
		// Same as OpenChest except that the pop state is set after the card starts showing.
		ShowDrawCard (curIndex);
		chestStatus = ChestStatus.pop;
		curIndex++;
		if (curIndex < chestAwards.Count) {
			StartCoroutine (DrawNextCardAuto (3.0f, curIndex));
		} else {
			OverDrawCard();
		}
	}

	/// <summary>
	/// Variant in which a 1 s linear move finishes before a 0.6 s rotation; the back side hides at
	/// 1.18 s (1 + 0.6 × 0.3) and the quality effect shows at 1.3 s (1 + 0.6 − 0.3).
	/// </summary>
	void ShowDrawCard1(int index)
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.drawcard);
		float duration = 1.0f;
		Image _image = cards.GetChild (curIndex).Find ("DrawCard(Clone)").GetComponent<Image> ();
		_image.gameObject.SetActive (true);
		Tween move = _image.rectTransform.DOLocalMove(new Vector3(0.0f,0.0f,0.0f),duration).SetEase(Ease.Linear);
		float turnedTime = 0.6f;
		Tween rotate = _image.rectTransform.DOLocalRotate (new Vector3 (0.0f, 0.0f, 0.0f), turnedTime,RotateMode.Fast); 
		Sequence seq = DOTween.Sequence ();
		seq.Append (move);
		seq.Append (rotate);
		StartCoroutine (TurnedCard (duration + turnedTime * 0.3f,_image.transform));
		StartCoroutine (HighLightCardDelay (_image.transform, index, duration + turnedTime - 0.3f));
	}

	/// <summary>
	/// Move and rotate run together for 1.5 s, since the rotation is inserted at time 0. The back
	/// side hides at 0.45 s (1.5 × 0.3) and the quality effect shows at 1.2 s. The card is looked
	/// up by curIndex, and callers pass curIndex as index.
	/// </summary>
	void ShowDrawCard(int index)
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.drawcard);
		float duration = 1.5f;
		Image _image = cards.GetChild (curIndex).Find ("DrawCard(Clone)").GetComponent<Image> ();
		_image.gameObject.SetActive (true);
		Tween move = _image.rectTransform.DOLocalMove(new Vector3(0.0f,0.0f,0.0f),duration).SetEase(Ease.OutQuad);
		Tween rotate = _image.rectTransform.DOLocalRotate (new Vector3 (0.0f, 0.0f, 0.0f), duration,RotateMode.Fast); 
		Sequence seq = DOTween.Sequence ();
		seq.Append (move);
		seq.Insert (0,rotate);
		StartCoroutine (TurnedCard (duration * 0.3f,_image.transform));
		StartCoroutine (HighLightCardDelay (_image.transform, index, duration - 0.3f));
	}

	IEnumerator TurnedCard(float delay,Transform awardCard)
	{
		yield return new WaitForSeconds (delay);
		awardCard.Find ("reverseSide").gameObject.SetActive (false);
	}

	IEnumerator HighLightCardDelay(Transform awardCard,int index,float delay)
	{
		yield return new WaitForSeconds (delay);
		ChestAward chestAward = chestAwards [index];
		// Epic cards get "epicEffect"; every other quality gets "normalEffect".
		if (chestAward.carQa == CardQuality.epic) {
			awardCard.Find ("epicEffect").gameObject.SetActive (true);
		} else {
			awardCard.Find ("normalEffect").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// imp:自动翻牌方法
	/// </summary>
	IEnumerator DrawNextCardAuto(float delay,int index)
	{
		yield return new WaitForSeconds (delay);
		if (curIndex == index) {
			chestStatus = ChestStatus.waitPop;
			chestAnimator.Pop ();
		}
	}

	/// <summary>
	/// curIndex is not advanced here; PopChest advances it when the animator raises chestPop.
	/// </summary>
	public void ClickDrawCard()
	{
		chestStatus = ChestStatus.waitPop;
		chestAnimator.Pop ();
		if (curIndex < chestAwards.Count) {
			StartCoroutine (DrawNextCardAuto (3.0f, curIndex));
		} else {
			OverDrawCard();
		}
	}

	public void ClickBeginDrawCard()
	{
		chestAnimator.Open ();
		MusicManager.PlaySoundWithEvent(SoundEvent.openchest);
		chestStatus = ChestStatus.waitOpen;
	}

	/// <summary>
	/// Clearing canOpen stops Update from treating further taps as draws.
	/// </summary>
	void OverDrawCard()
	{
		canOpen = false;
		chestStatus = ChestStatus.over;
		StartCoroutine (ShowOverDelay());
	}

	/// <summary>
	/// After one frame, the button panel slides to its local origin over 0.8 s. btnDouble appears
	/// only when doubling is allowed, the chest quality is below quartz and CanShowVideo returns
	/// nonzero.
	/// </summary>
	IEnumerator ShowOverDelay()
	{
		yield return null;
		btmProm.gameObject.SetActive (false);
		palButton.GetComponent<Image>().rectTransform.DOLocalMove(new Vector3(0.0f,0.0f,0.0f),0.8f);
		GameObject btnDouble = palButton.transform.Find ("btnDouble").gameObject;
		if (canDouble) {
			if (chestData.quality < ChestQuality.quartz) {
				if (GameSDKManager.s_instance.CanShowVideo () != 0) {
					btnDouble.SetActive (true);
				} else {
					btnDouble.SetActive (false);
				}
			} else {
				btnDouble.SetActive (false);
			}
		}else{
			btnDouble.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The border is closed before backEvent is raised.
	/// </summary>
	public void ClickBtnOk()
	{
		CloseBorder ();
		if (backEvent != null) {
			backEvent (this,new EventArgs());
		}
	}

	/// <summary>
	/// Scales btnOk on press; ClickBtnOkCancle reverses it.
	/// </summary>
	public void ClickBtnOkBegan()
	{
		Button btn = palButton.transform.Find ("btnOk").GetComponent<Button> ();
		UIBaseManager.MakeBtnScale (btn, true);
	}

	public void ClickBtnOkCancle()
	{
		Button btn = palButton.transform.Find ("btnOk").GetComponent<Button> ();
		UIBaseManager.MakeBtnScale (btn, false);
	}

	/// <summary>
	/// Hides btnDouble so it is used once, and disables btnOk for 2 s through RealeaseBackLock
	/// while the video is requested.
	/// </summary>
	public void ClickBtnAdvForDouble()
	{
		if (isShowVedio) {
			return;
		}
		int canshowvideo = GameSDKManager.s_instance.CanShowVideo();
		GameSDKManager.s_instance.ShowVideo (SDKEventType.viewAdvForDoubleChest,this,canshowvideo);
		palButton.transform.Find ("btnDouble").gameObject.SetActive (false);
		Button btnOk = palButton.transform.Find ("btnOk").GetComponent<Button> ();
		btnOk.interactable = false;
		StartCoroutine (RealeaseBackLock());
	}

	IEnumerator RealeaseBackLock()
	{
		yield return new WaitForSeconds (2.0f);
		Button btnOk = palButton.transform.Find ("btnOk").GetComponent<Button> ();
		btnOk.interactable = true;
	}

	/// <summary>
	/// Offline, the award is granted locally and the doubling shown at once. Online, a "vdc"
	/// message goes to the server with a waiting indicator, and the reply arrives in
	/// NetDoubleAwardCallback or DoubleNetFailedCallback.
	/// </summary>
	public void DoubleAwardCallback()
	{
		if (!GameConfig.isOnline) {
			GameChestDataManager.GetInstance ().ReceiveChestAward ();
			DoubleAwardAftrerVedio ();
		} else {
			NetManager.GetInstance().SendMsgToWs("vdc",NetDoubleAwardCallback,DoubleNetFailedCallback,15f,0);
			UIBaseManager.ShowNetWaiting ();
		}
	}

	public void NetDoubleAwardCallback(NetAckData ackData)
	{
		UIBaseManager.OverNetWaiting ();
		if (ackData.code == ServerRetCode.success) {
			DoubleAwardAftrerVedio ();
		} else {
			DoubleFailedCallback ();
		}
	}

	/// <summary>
	/// Card animations are staggered by 0.6 s per index, so card 0 starts at 0 s, card 1 at 0.6 s
	/// and card 2 at 1.2 s; receiveChestAward is raised at once, not after they finish.
	/// </summary>
	void DoubleAwardAftrerVedio()
	{
		float duration = 0.6f;

		for (int i = 0; i < chestAwards.Count; i++) {
			Transform drawCard = cards.GetChild (i).Find ("DrawCard(Clone)");
			StartCoroutine (ShowDoubleAwardDelay (drawCard,i,duration * i));
		}
		if (receiveChestAward != null) {
			receiveChestAward (this,new EventArgs());
		}
	}

	/// <summary>
	/// The count scales to 1.5 over 0.2 s and back over 0.4 s. At 0.2 s the text turns yellow and
	/// shows twice the stored count, for example 5 becomes "X10", and it returns to white 0.2 s
	/// later. Only the text changes; chestAwards keeps its counts.
	/// </summary>
	IEnumerator ShowDoubleAwardDelay(Transform drawCard,int index,float delay)
	{
		yield return new WaitForSeconds (delay);
		MusicManager.PlaySoundWithEvent (SoundEvent.classicCupCollect);
		drawCard.Find ("doubleEffect").gameObject.SetActive (true);
		Text txtCount = drawCard.Find ("txtCount").GetComponent<Text> ();
		Tween twScaleUp = txtCount.rectTransform.DOScale (1.5f, 0.2f);
		Tween twScaleDown = txtCount.rectTransform.DOScale (1.0f, 0.4f);
		Sequence seq = DOTween.Sequence ();
		seq.Append (twScaleUp);
		seq.Append (twScaleDown);
		yield return new WaitForSeconds (0.2f);
		txtCount.color = new Color (1.0f, 1.0f, 0.0f, 1.0f);
		int award = chestAwards [index].count * 2;
		txtCount.text = "X"+award.ToString();
		yield return new WaitForSeconds (0.2f);
		txtCount.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
	}

	public void DoubleNetFailedCallback()
	{
		UIBaseManager.OverNetWaiting ();
		UIBaseManager.PromptViewAdvFailed ();
	}

	public void DoubleFailedCallback()
	{
		UIBaseManager.PromptViewAdvFailed ();
	}

	public void ClickBtnAdvForDoubleBegan()
	{
		Button btn = palButton.transform.Find ("btnDouble").GetComponent<Button> ();
		UIBaseManager.MakeBtnScale (btn, true);
	}

	public void ClickBtnAdvForDoubleCancle()
	{
		Button btn = palButton.transform.Find ("btnDouble").GetComponent<Button> ();
		UIBaseManager.MakeBtnScale (btn, false);
	}

	/// <summary>
	/// Doubling is disabled for this overload, and the awards are filled from the JSON into a new
	/// list.
	/// </summary>
	public void Init(GameChestData cData,SimpleJSON.JSONClass chest)
	{
		chestData = cData;
		if (receiveChestAward != null) {
			receiveChestAward (this,new EventArgs());
		}
		curIndex = 0;
		canDouble = false;
		canOpen = false;
		btmProm.gameObject.SetActive (false);
		chestStatus = ChestStatus.close;
		isShowVedio = false;
		chestAwards = new List<ChestAward>();
		GameChestDataManager.GetInstance ().FillChestAwards (chestAwards, chest);
		GeneralCards ();
		CreateChest (chestData.quality);
	}
}
