/*
 * Shows the daily sign-in panel and grants the current day's reward. CheckSignin opens the panel
 * only when SignInDataManager allows a claim, marking each day item as claimed, claimable or
 * locked. ClickBtnReceive grants the reward, records the claim and then starts timed steps. The
 * item animates at once, a double-reward ad is checked at 0.8 s, and the panel closes at 1.5 s.
 * curIndex is fixed when the panel opens, and isShowDouble set by the ad check decides at close
 * whether particles return.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class SignUi : MonoBehaviour {

	//signin contents
	public GameObject signContent;

	//coins ui
	public CoinsShopUi coinsShopUi;
	
	//diamond ui
	public DiamondShopUi diamondShopUi;

	//curIndex
	private int curIndex;

	//isreceving
	private bool isReceving;

	private List<GameObject> listImgAward;

	public TopUiManager topUiManager;

	public Image palMask;

	public Button btnReceive;

	public ViewAdvForDouble viewAdvForDouble;

	public FreeEquipGuid freeEquipGuid;

	private bool isShowDouble;

	/// <summary>
	/// Returns false and leaves the UI untouched when no claim is allowed today.
	/// </summary>
	public bool CheckSignin(){
		if(!SignInDataManager.CheckCanReceive()){
			return false;
		}

		// curIndex is the next unclaimed day: with receiveCount 2 the offered item is the third
		// one, index 2.
		curIndex = SignInDataManager.receiveCount;
		isShowDouble = false;
		
		// Stops when every configured day is claimed, keeping curIndex inside the data list.
		if(curIndex > SignInDataManager.GetSignDataCount()-1){
			return false;
		}

		listImgAward = new List<GameObject>();

		isReceving = false;

		LoadItems();

		palMask.gameObject.SetActive(true);

		UIBaseManager.HideParticles();

		UIBaseManager.PushBorder("palSignin");

		return true;
	}

	private void LoadItems(){
		int count = SignInDataManager.GetSignDataCount();
		for(int i=0;i<count;i++){
			LoadItem(i);
		}
	}

	private void LoadItem(int index){
		SignInData data = SignInDataManager.GetSignData(index);
		if(data == null){
			Debug.LogError("get sign data"+index+" fail,check your conf");
			return;
		}

		// Items match sign data by child order, so signContent needs at least as many children as
		// configured days.
		GameObject item = signContent.transform.GetChild(index).gameObject;
		GameObject imgReceived = item.transform.Find("imgReceived").gameObject;
		GameObject imgCanReceive = item.transform.Find("imgCanReceive").gameObject;
		GameObject btmAward = item.transform.Find("btmAward").gameObject;

		// Days before receiveCount show the received mark, the day equal to it shows the claimable
		// mark, and later days show neither.
		if(SignInDataManager.receiveCount > index){
			imgReceived.SetActive(true);
			imgCanReceive.SetActive(false);
		}else if(SignInDataManager.receiveCount == index){
			imgReceived.SetActive(false);
			imgCanReceive.SetActive(true);
		}else{
			imgReceived.SetActive(false);
			imgCanReceive.SetActive(false);
		}

		Text txtCount = btmAward.transform.Find("txtAwadCount").GetComponent<Text>();
		txtCount.text = "X"+data.award;

		Image imgAward = btmAward.transform.Find("imgAwardType").GetComponent<Image>();

		UIBaseManager.SetAwardTypeSprite(data.awtype,ref imgAward);

		// Only the day being offered gets its glow turned on; ClickBtnReceive turns it off again.
		if(index == curIndex){
			imgAward.transform.Find("tx_gkn_hqjbfaguang").gameObject.SetActive(true);
		}

	}

	public void ClickBtnReceive(){
		// Blocks repeated clicks until CheckSignin resets the flag on the next open.
		if(isReceving) return;

		isReceving = true;

		GameObject item = signContent.transform.GetChild(curIndex).gameObject;
		GameObject btmAward = item.transform.Find("btmAward").gameObject;
		Image imgAward = btmAward.transform.Find("imgAwardType").GetComponent<Image>();
		
		imgAward.transform.Find("tx_gkn_hqjbfaguang").gameObject.SetActive(false);

		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn,-1);

		// Read before ReceiveSign increments receiveCount; curIndex still points at this day
		// afterwards because it was captured at open.
		SignInData data = SignInDataManager.GetSignData(curIndex);

		if(data.awtype == AwardType.gold){
			GameDataManager.ChangeGold(data.award,true);
			UmengTrack.Track(UmengTrack.TRACK_ID.Bonus,1,string.Empty,string.Empty,data.award,0f);

		}else if(data.awtype == AwardType.diamond){
			GameDataManager.ChangeDiamond(data.award,true);
			UmengTrack.Track(UmengTrack.TRACK_ID.BonusItem,1,"diamond",string.Empty,data.award,1f);
		}else if(data.awtype == AwardType.strength){
			GameDataManager.ChangeStrenth(data.award);
		}

	
		// Even with zero delay the coroutine yields once, so the shop recharge effect runs after
		// this method returns.
		StartCoroutine(ShowAwardDelay(0f));

		// Increments and saves receiveCount and the claim time, so CheckCanReceive refuses a
		// second claim on the same day.
		SignInDataManager.ReceiveSign();

		PlaySign(item);

		// Runs at 0.8 s, before BackDelay at 1.5 s, so isShowDouble is known when the panel
		// closes.
		StartCoroutine(ChekHasAdvForDouble(0.8f,data));

		StartCoroutine(BackDelay(1.5f));

		GameDataManager.NewSign();
		EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.sign);
		freeEquipGuid.RefreshBtnEquipGuid();

		UmengTrack.Track(UmengTrack.TRACK_ID.sign,0,(curIndex + 1).ToString(),string.Empty,0f,0f);
	}

	IEnumerator ChekHasAdvForDouble(float delay,SignInData data){
		yield return new WaitForSeconds(delay);

		List<AwardType> awtypes = new List<AwardType>(){data.awtype};
		List<int> awards = new List<int>(){data.award};

		// When a double-reward ad offer is shown, BackDelay leaves particles hidden.
		if(viewAdvForDouble.CheckHasAdv(awtypes,awards,SDKEventType.viewAdvForDoubleSign,freeEquipGuid)){
			isShowDouble = true;
		}
	}

	/// <summary>
	/// Hides the claimable mark and fades in the received mark over 0.8 s. It also floats an award
	/// prompt 50 units above the receive button and destroys it after 1.5 s.
	/// </summary>
	public void PlaySign(GameObject item){
		GameObject imgCanReceive = item.transform.Find("imgCanReceive").gameObject;
		imgCanReceive.gameObject.SetActive(false);
		
		Image imgReceived = item.transform.Find("imgReceived").GetComponent<Image>();
		
		UIBaseManager.FideIn(imgReceived, 0.8f, Ease.Linear);

		SignInData data = SignInDataManager.GetSignData(curIndex);

		StartCoroutine(UIBaseManager.RefreshCurrcencyDelay(topUiManager,0.8f,data.awtype));
		
		Vector3 orgPos = btnReceive.transform.localPosition;
		orgPos.y += 50f;
		
		Image img = UIBaseManager.AwardPromMoveUp(btnReceive.transform.parent,75f,data.awtype,data.award,orgPos);
		
		UIBaseManager.DestroyObjDelay(1.5f,img.gameObject);
	}

	//award
	IEnumerator ShowAwardDelay(float delay){
		yield return new WaitForSeconds(delay);

		SignInData data = SignInDataManager.GetSignData(curIndex);

		MusicManager.PlaySoundWithEvent(SoundEvent.reward,-1);

		if(data.awtype == AwardType.gold){
			coinsShopUi.RechargeEvent();
		}else if(data.awtype == AwardType.diamond){
			diamondShopUi.RechargeEvent();
		}
	}

	IEnumerator BackDelay(float delay){
		yield return new WaitForSeconds(delay);

		palMask.gameObject.SetActive(false);

		UIBaseManager.RemoveBorder("palSignin");

		if(!isShowDouble)
		{
			UIBaseManager.ShowParticles();
		}
	}

	public void ClickBtnReceiveBegan(){
		UIBaseManager.MakeBtnScale(btnReceive,true);
	}

	public void ClickBtnReceiveCancel(){
		UIBaseManager.MakeBtnScale(btnReceive,false);
	}
}
