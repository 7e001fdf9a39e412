/*
 * Drives a top bar of gold, diamond and strength counters, the player's name, head, flag, level
 * and trophy readout, and buttons that open shops, settings and login flows. On enable it clears
 * two shared UIBaseManager locks and, only when gameUi is unset, fills the readouts from
 * GameDataManager and starts a strength-restore polling coroutine. The static flags isTopBan and
 * isShowStrength work as locks so a popup border is pushed once and popped once, and closing the
 * last border turns particles back on. Currency changes play a DOTween scale pulse, and the text
 * updates 0.2 s into it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class TopUiManager : MonoBehaviour
{
		public Text txtGold;
		public Button btnGold;
		public Button btndiam;
		public Button btnStrength;
		public Button btnSetting;
		public GameObject palMask;

		public Text txtName;
		public Image imgHead;
		public Image imgFBbtm;

		/// <summary>
		/// Records the caller that opened the coin popup; it is assigned in
		/// ClickCoinShop(MonoBehaviour).
		/// </summary>
		public MonoBehaviour whoIsDoingIap;

		public GameUiBaseManager gameUi;//在设置选项时使用

		void OnEnable(){
				UiInit ();
		}
		private void UiInit(){
				// Both locks are reset on every enable, so a popup that was open when the object
				// was disabled does not keep the buttons blocked.
				UIBaseManager.isShowStrength = false;
				UIBaseManager.isTopBan = false;
				// When gameUi is set, none of the readouts are refreshed and no strength loop is
				// started.
				if (gameUi == null) {
						ReflushGold ();
						ReflushDiamond ();
						RefreshSelfInfo ();
						CheckHasAchivement();
					
						CDManager.CheckRestoreStrength ();
						if (btnStrength != null) {
								BeginCheckStrenthRestroe ();
						}
				}
		}

		/// <summary>
		/// Draws the strength count and countdown at once, then polls every 0.5 s; calling this
		/// again while a loop is running starts a second, parallel loop.
		/// </summary>
		public void BeginCheckStrenthRestroe()
		{
				RefreshStrength();
				RefreshStrengthRestoreTime();
				StartCoroutine(CheckStrengthRestore(0.5f));
		}

		/// <summary>
		/// Each pass waits delay seconds, restores one point if the cooldown has elapsed, refreshes
		/// the countdown and starts a fresh copy of itself; once IsNeedRestoreStrength returns
		/// false the chain ends and must be restarted through BeginCheckStrenthRestroe.
		/// </summary>
		IEnumerator CheckStrengthRestore(float delay)
		{
				yield return new WaitForSeconds(delay);
				//体力是否需要回复
				if (CDManager.IsNeedRestoreStrength()) {
						//CD到了吗
						if (CDManager.IsRestoreStrength ()) {
								//回复N点体力
								CDManager.RestoreOneStrength ();

								//展示回复效果
								ShowRestoreStrength ();
								//判断是否还继续回复
								RefreshStrengthRestoreTime ();
						} else {
								RefreshStrengthRestoreTime();
						}
						
						//一直循环
						StartCoroutine (CheckStrengthRestore (0.5f));
				
				}
		}
	
		/// <summary>
		/// RefreshStrength updates the number immediately, the floating +1 label appears at once,
		/// and the counter pulse follows after 0.8 s.
		/// </summary>
		private void ShowRestoreStrength(){//恢复体力

				//体力变化
				StartCoroutine(UIBaseManager.RefreshCurrcencyDelay(this , 0.8f , AwardType.strength));
				//增益效果
				StartCoroutine(ShowAwardCountDelay(0f , AwardType.strength , 1));


				RefreshStrength();
		}
	
		/// <summary>
		/// The label starts 75 units right of and 75 below the strength button, in the parent's
		/// space; for a button at (100, 200) that is (175, 125). It is destroyed after 1.5 s.
		/// </summary>
		IEnumerator ShowAwardCountDelay(float delay , AwardType Type , int award){
				yield return new WaitForSeconds(delay);
		
				Vector3 initPos = btnStrength.transform.localPosition;
				initPos.x += 75f;
				initPos.y += -75f;
		
				Image btmAward = UIBaseManager.AwardPromMoveUp(btnStrength.transform.parent, 75f ,Type, award , initPos);
				UIBaseManager.DestroyObjDelay(1.5f , btmAward.gameObject);
		}

		//返回主界面
		public void BackToMainMenu () {

				UIBaseManager.BackAndHideCvs(false);
		}

		public void ReflushGold () {

				// Reads the child named txtGold under the gold button, not the txtGold field.
				Text txt = btnGold.transform.Find ("txtGold").gameObject.GetComponent <Text> ();

				txt.text = PublicFunction.ConvertNumToScientific( GameDataManager.gold);
		}

		public void RefreshStrength (){
				Text txtStrength = btnStrength.transform.Find ("txtStrength").GetComponent<Text> ();
				// With the unlimited offer bought the counter reads "+∞"; otherwise it reads
				// current over threshold, e.g. 3 and 5 give "3/5".
				if(GameSDKManager.GetInstance().GetIapIns().IsUnlimitSaled())
					txtStrength.text = "+∞";
				else
						txtStrength.text = GameDataManager.strenth + "/" + GameConfig.maxStrenthRestroeThreshold;
		}

		public void RefreshStrengthRestoreTime () {//刷新恢复时间
				Text txtCutDown = btnStrength.transform.Find ("txtCutDown").GetComponent<Text> ();

				// At or above the threshold the countdown is hidden; below it CDManager supplies
				// and formats the remaining time.
				if (GameDataManager.strenth >= GameConfig.maxStrenthRestroeThreshold) {
						txtCutDown.gameObject.SetActive (false);
				} else {
						txtCutDown.gameObject.SetActive (true);
						float surplusTime = CDManager.CalStrengthSurplusTime ();
						txtCutDown.text = CDManager.TransToMSDataTime (surplusTime);
				}
		}

		/// <summary>
		/// Any type other than gold returns the diamond icon.
		/// </summary>
		public GameObject GetCurrencyImage (CurrencyType type) {//传入货币类型，0是金币，1是钻石
				if (type == CurrencyType.gold) {
						return btnGold.transform.Find ("imgGold").gameObject;
				} else {
						return btndiam.transform.Find ("imgDiamond").gameObject;
				}
		}

		/// <summary>
		/// Strength returns null when there is no strength button, and unlisted types also return
		/// null, so callers must check the result.
		/// </summary>
		public GameObject GetConsumablesImage(AwardType type){//传入消耗品类型。
				if (type == AwardType.diamond) {
						return GetCurrencyImage (CurrencyType.diamond);
				} else if (type == AwardType.gold) {
						return GetCurrencyImage (CurrencyType.gold);
				} else if (type == AwardType.strength) {
						if (btnStrength == null)
								return null;
						return btnStrength.transform.Find ("imgStrength").gameObject;
				} else {
						return null;
				}
		}

		/// <summary>
		/// Pulses the matching text to 1.3x over 0.3 s, then back to 1x over 0.1 s, and rewrites it
		/// at 0.2 s. Gold and diamond values are captured now, while strength is re-read at 0.2 s
		/// through RefreshStrength, so the "+∞" rule still applies. Types other than these three do
		/// nothing.
		/// </summary>
		public void RereshCurrencyDelay(AwardType type){//钻石刷新变化
				Text txtDia;
				int curDia = 0;
				if (type == AwardType.diamond) {
						txtDia = btndiam.transform.Find ("txtDiamond").gameObject.GetComponent <Text> ();
						curDia = GameDataManager.diamond;
				} else if (type == AwardType.gold) {
						txtDia = btnGold.transform.Find ("txtGold").gameObject.GetComponent <Text> ();
						curDia = GameDataManager.gold;
				} else if (type == AwardType.strength) {
						txtDia = btnStrength.transform.Find ("txtStrength").gameObject.GetComponent <Text> ();
						curDia = GameDataManager.strenth;
				} else {
						txtDia = null;
				}

				if (txtDia != null) {
						Tween tw1 = txtDia.rectTransform.DOScale (1.3f, 0.3f).SetEase (Ease.OutQuad).SetAutoKill ();
						Tween tw2 = txtDia.rectTransform.DOScale (1f, 0.1f).SetEase (Ease.OutQuad).SetAutoKill ();

						Sequence seq = DOTween.Sequence ();
						seq.Append (tw1);
						seq.Append (tw2);
						seq.SetAutoKill ();

						if (type == AwardType.strength) {
								StartCoroutine (RefreshStrengthShowDelay (0.2f));
						} else {
								StartCoroutine (ChangeCurrencyShowDelay (0.2f, txtDia, curDia));
						}
				}
		}

		private IEnumerator RefreshStrengthShowDelay(float delay){
				yield return new WaitForSeconds (delay);
				RefreshStrength ();
		}

		/// <summary>
		/// Writes the value captured when the pulse began, so a change made during the 0.2 s wait
		/// only shows on the next refresh.
		/// </summary>
		IEnumerator ChangeCurrencyShowDelay(float delay , Text text , int currency){
				yield return new WaitForSeconds (delay);

				text.text = PublicFunction.ConvertNumToScientific (currency);
		}

		public void ReflushDiamond () {
				Text txt = btndiam.transform.Find ("txtDiamond").gameObject.GetComponent <Text> ();

				txt.text = PublicFunction.ConvertNumToScientific (GameDataManager.diamond);
		}

		//点击换装
		public void GotoEquipShop () {
				UIBaseManager.PushAndGotoCvs("cvsEquipShop");
		}

		public void GotoRechargeShop () {

		}

		//点击金币商店
		public void ClickCoinShop () {
				// Does nothing when NetManager reports that play or reconnecting is not possible.
				if (!NetManager.GetInstance ().CouldPlayOrReconnect ()) {
						return;
				}

				//关闭此界面
				UIBaseManager.PushAndGotoCvs("cvsShop");
				//刷新商店内容
				GameEventManager.NoticeTriggerEvent (GameEventType.callShopGolds);
		}

	/// <summary>
	/// Opens the coin popup over the current screen; while isTopBan is set a second call returns at
	/// once, and ClickCloseCoinShop releases the lock.
	/// </summary>
	public void ClickCoinShop(MonoBehaviour whoDoThis){//弹框购买金币
		if(UIBaseManager.isTopBan)return;

		whoIsDoingIap = whoDoThis;
		UIBaseManager.isTopBan = true;
		palMask.SetActive (true);
		UIBaseManager.PushBorder("palCoins" , BorderShowMode.flyFromTop);
		UIBaseManager.HideParticles(true);
	}

		//点击钻石商店
		public void ClickDiamondShop () {
				if (!NetManager.GetInstance ().CouldPlayOrReconnect ()) {
						return;
				}

				//关闭此界面
				UIBaseManager.PushAndGotoCvs("cvsShop");
				//刷新商店内容
				GameEventManager.NoticeTriggerEvent (GameEventType.callShopDimonds);
		}

		public void ClickDiamondShop(MonoBehaviour whoDothis){
				//关闭此界面
				UIBaseManager.PushAndGotoCvs("cvsShop");
				//刷新商店内容
				GameEventManager.NoticeTriggerEvent (GameEventType.callShopDimonds);
		}

		//弹框按钮
		public void ClickBtnCloseStrength(){//关闭体力边框
				// Acts only while isShowStrength is set; particles come back only once the border
				// stack is empty.
				if(UIBaseManager.isShowStrength){
						UIBaseManager.isShowStrength = false;
						palMask.SetActive(false);
						UIBaseManager.PopBorder();
						if(UIBaseManager.GetBorderCount() == 0){
								UIBaseManager.ShowParticles(true);
						}
				}
		}

		/// <summary>
		/// Does nothing unless isTopBan is set, so a repeated close cannot pop a second border.
		/// </summary>
		public void ClickCloseCoinShop (){
				if(UIBaseManager.isTopBan){
						UIBaseManager.isTopBan = false;
						palMask.SetActive(false);
						UIBaseManager.PopBorder();
						if(UIBaseManager.GetBorderCount() == 0){
								UIBaseManager.ShowParticles(true);
						}
				}
		}

		/// <summary>
		/// The stamina border is created under the grandparent transform and given this manager; it
		/// is blocked while isShowStrength is set.
		/// </summary>
		public void ClickBtnStrength(){
				if(UIBaseManager.isShowStrength)return;

				GameObject borderInst = UIBaseManager.PushANewBorder("training/StaminaShopBorder" , this.transform.parent.parent , BorderShowMode.scaleUp);
				borderInst.GetComponent<StaminaShopBorder>().Init(this , this.transform.parent.parent);
		}

		public void ClickCloseDiamShop (){
		
				// In the settings context the lock is released and the border popped whatever
				// isTopBan holds, and the mask and particles are left as they are.
				if(gameUi != null){//在设置上的
						UIBaseManager.isTopBan = false;
						UIBaseManager.PopBorder();
						
				}else if(UIBaseManager.isTopBan){
						UIBaseManager.isTopBan = false;
						palMask.SetActive(false);
						UIBaseManager.PopBorder();
						if(UIBaseManager.GetBorderCount() == 0){
								UIBaseManager.ShowParticles(true);
						}
				}
		}

		public void ClickGooglePlusEnd () {		//统计界面
				UIBaseManager.PushAndGotoCvs("cvsStastics");
		}

		public void GoogleLogin () {
			if(UIBaseManager.isTopBan) return;
			MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
				// Skips login only when already signed in and the head texture is flagged as
				// loaded; otherwise it starts the Google Play login with this manager as the
				// target.
				if (GameSDKManager.s_instance.GetGoogleLoginStatus () && GameSDKManager.s_instance.IsLoadTexture ())//已登录。
						return;

				GameSDKManager.s_instance.BeginGGPLoginWithUsrInfoProc (this);
		}

		public void ClickFacebookEnd () {
				MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
				GameSDKManager.s_instance.BeginLoginWithUsrInfoProc (this);
		}

		/// <summary>
		/// GameConfig.isUseGoogleHead picks which head refresh runs; level, experience, the
		/// experience slider and the trophy count are then read from named children of the bottom
		/// panel.
		/// </summary>
		public void RefreshSelfInfo () {
				if (GameConfig.isUseGoogleHead) {
						RefreshGoogleLoginSelfLB ();
				} else {
						RefreshGoogleSelfLB ();
				}

				//等级刷新
				Text lev = imgFBbtm.transform.Find("txtLev").GetComponent<Text>();
				lev.text = GameDataManager.lev.ToString();

				Text exp = imgFBbtm.transform.Find("txtExp").GetComponent<Text>();
				exp.text = GameDataManager.GetCurLevGradeExp().ToString();

				Slider sld = imgFBbtm.transform.Find("sldExp").GetComponent<Slider>();
				sld.value = GameDataManager.CalPrecentGrade();

				//刷新奖杯数量
				imgFBbtm.transform.Find("imgTrophy").Find("txtTrophy").GetComponent<Text>().text =  
		    		PublicFunction.ConvertNumToScientific(GameDataManager.GetTotalTrophy());
		}
		
		//检查成就是否有可领取奖励,有的话则显示出来,没有的话则隐藏掉
		private void CheckHasAchivement()
		{
				// Returns silently when the panel or its achieveProm child is missing, so screens
				// without the prompt work.
				if(imgFBbtm==null)
					return;
		
				Transform pToBeCheck = imgFBbtm.transform.Find("achieveProm");
				if(pToBeCheck==null)
					return;
		
				RotationZLoop rotLoop = pToBeCheck.transform.Find("light").GetComponent<RotationZLoop>();
			// When any reward can be claimed, the prompt is shown and its light starts rotating;
			// otherwise the rotation is stopped before both are hidden.
			if (AchievementDataManager.GetCanReceiveCount () > 0) {
					pToBeCheck.gameObject.SetActive(true);
					rotLoop.gameObject.SetActive(true);
					rotLoop.StartMoveLater ();
				}
				else
				{
					rotLoop.Stop();
					rotLoop.gameObject.SetActive(false);
					pToBeCheck.gameObject.SetActive(false);
				}
		}

		public void RefeshSelfWhenLoginSuc () {
				// The loaded flag is set first, so the refresh that follows uses the cached
				// texture or a download instead of starting another login.
				GameSDKManager.s_instance.SetLoadTexture (true);
				if (GameConfig.isUseGoogleHead) {
						RefreshGoogleLoginSelfLB ();
				} else {
						RefreshGoogleSelfLB ();
				}
		}

		public void RefreshGoogleSelfLB () {
				//显示用户名恶心头像
				string name = GameDataManager.GetPlayerName();
				// When not signed in, the user id replaces the player name and the loaded flag is
				// cleared; the head always comes from a Resources sprite.
				if (GameSDKManager.s_instance.GetGoogleLoginStatus ()) {
				
				} else {
						name = GameDataManager.showUserId;
						GameSDKManager.s_instance.SetLoadTexture (false);
				}

				//国家旗帜
				Image imgCountry = imgHead.transform.Find ("imgContry").GetComponent <Image> ();
				UIBaseManager.RefreshCountrySprite (CountryManager.selectIndex, ref imgCountry);

				//个人头像
				string selfHeadPath = HeadManager.GetSelfPath ();
				imgHead.sprite = Resources.Load (selfHeadPath, typeof(Sprite)) as Sprite;


				// The bottom name is written only if a txtName child exists.
				if (imgFBbtm.transform.Find("txtName") != null) {
						Text txtNameBottom = imgFBbtm.transform.Find ("txtName").GetComponent<Text> ();
						txtNameBottom.text = name;
				}
		}

		public void RefreshGoogleLoginSelfLB(){
				//显示用户名恶心头像
				string name = GameDataManager.GetPlayerName();
				// Signed in without the loaded flag, the login flow is restarted; with the flag,
				// the cached texture is used or the head is downloaded from headUri. Signed out,
				// the flag is cleared and the head sprite is left unchanged.
				if (GameSDKManager.s_instance.GetGoogleLoginStatus ()) {

						if (!GameSDKManager.s_instance.IsLoadTexture ()) {
								GameSDKManager.s_instance.BeginGGPLoginWithUsrInfoProc (this);
						} else {
								if (GameSDKManager.s_instance.GetSelfHeadTexture () != null) {
										// The sprite covers the whole texture, with its pivot at
										// the centre.
										imgHead.sprite = Sprite.Create (GameSDKManager.s_instance.GetSelfHeadTexture (), new Rect (0, 0, GameSDKManager.s_instance.GetSelfHeadTexture().width, GameSDKManager.s_instance.GetSelfHeadTexture().height), new Vector2 (0.5f, 0.5f));
								} else {
										downloadPicture (GameSDKManager.s_instance.GetGameSelfInfo ().headUri, imgHead);
								}
						}
			
				} else {
						GameSDKManager.s_instance.SetLoadTexture (false);
				}
		
				//国家旗帜
				Image imgCountry = imgHead.transform.Find ("imgContry").GetComponent <Image> ();
				UIBaseManager.RefreshCountrySprite (CountryManager.selectIndex, ref imgCountry);

				if (imgFBbtm.transform.Find("txtName") != null) {
						Text txtNameBottom = imgFBbtm.transform.Find ("txtName").GetComponent<Text> ();
						txtNameBottom.text = name;
				}
		}

		public void RefreshCountry(){
				//国家旗帜
				Image imgCountry = imgHead.transform.Find ("imgContry").GetComponent <Image> ();
				UIBaseManager.RefreshCountrySprite (CountryManager.selectIndex, ref imgCountry);
		}

		//从FB刷新自己的信息
		private void RefreshFBSelfLB () {
				if (GameSDKManager.s_instance.GetFacebookLoginStatus ()) {
						txtName.text = GameSDKManager.s_instance.GetFbSelfInfo ().name;
						//如果获取到图片
						if (GameSDKManager.s_instance.GetSelfHeadTexture () != null) {
								imgHead.sprite = Sprite.Create (GameSDKManager.s_instance.GetSelfHeadTexture (), new Rect (0, 0, GameSDKManager.s_instance.GetSelfHeadTexture().width, GameSDKManager.s_instance.GetSelfHeadTexture().height), new Vector2 (0.5f, 0.5f));
						} else {
								downloadPicture (GameSDKManager.s_instance.GetFbSelfInfo ().imageSource, imgHead);
						}


				}
		}

		public void downloadPicture (string url, Image image) {
				StartCoroutine (GETTexture (url, image));
		}

		/// <summary>
		/// On error it only logs, and the image keeps its old sprite; on success the texture is
		/// cached in GameSDKManager before the sprite is built, so later refreshes can reuse it.
		/// </summary>
		IEnumerator GETTexture (string picURL, Image image) {
				WWW wwwTexture = new WWW (picURL);
				yield return wwwTexture;
				if (wwwTexture.error != null) {
						Debug.Log ("error :" + wwwTexture.error);
				} else {
						GameSDKManager.s_instance.SetSelfHeadTexture (wwwTexture.texture);
						image.sprite = Sprite.Create (GameSDKManager.s_instance.GetSelfHeadTexture (), new Rect (0, 0, GameSDKManager.s_instance.GetSelfHeadTexture ().width, GameSDKManager.s_instance.GetSelfHeadTexture ().height), new Vector2 (0.5f, 0.5f));
				}
		}

		//增加金币
		public void ChangeGold (int gold) {
				// Applies the delta, then redraws the gold text at once, without the pulse
				// animation.
				GameDataManager.ChangeGold (gold,true);
				ReflushGold ();
		}

		/// <summary>
		/// Callers run this through StartCoroutine to start the gold pulse after a wait.
		/// </summary>
		public IEnumerator RefreshGoldResultDelay(float delay){
				yield return new WaitForSeconds (delay);
				RereshCurrencyDelay (AwardType.gold);
		}

		public IEnumerator RefreshDiamondResultDelay(float delay){
				yield return new WaitForSeconds (delay);
				RereshCurrencyDelay (AwardType.diamond);
		}

		//刷新领取数据
		public void RefreshReceiveData (){
				DailyDataManager.CheckComplete ();

				// The badge shows the claimable count and is hidden when the count is zero.
				int totalNum = AchievementDataManager.GetCanReceiveCount ();

				GameObject imgReceive = imgFBbtm.transform.Find ("imgReceive").gameObject;
				if (totalNum > 0) {
						imgReceive.SetActive (true);
						imgReceive.transform.Find ("txtCount").GetComponent<Text> ().text = totalNum.ToString ();
				} else {
						imgReceive.SetActive (false);
				}
		}

		public void ClickBtnSetting(){//点击设置

				// Opening settings hides the flag marker on the settings button before the border
				// is pushed with no parent and given this manager.
				btnSetting.transform.Find("imgFlagProc").gameObject.SetActive(false);

				GameObject borderInst = UIBaseManager.PushANewBorder("common/SettingBorder" , null , BorderShowMode.flyFromTop);
				borderInst.GetComponent<SettingBorder>().Init(this);
		}
}
