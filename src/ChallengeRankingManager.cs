/*
 * Drives the challenge-mode ranking screen. It gates entry on tickets, waits for leaderboard data,
 * fills a top-three podium and a scrolling list, and spends a ticket to start a match. Start
 * either shows the mission prompt when no tickets remain or asks the SDK singleton to load the
 * leaderboard, logging in first when needed. While isLoading is true, Update spins the loading
 * icon each frame; LoadSucCallback or LoadFailCallback ends that state. On success, LoadRankItems
 * reads the SDK's list and self rank, grants any rank reward gold and records a new best rank.
 * Head pictures are fetched by coroutines that set sprites when their downloads finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeRankingManager : MonoBehaviour 
{
	public GameObject content;
	public GameObject RankingItemModel;
	public Image palMedalsPodium;
	public Image palTopRank;
	public Text txtMyRank;
	public Text imgNoRank;
	public Image palWaitingForRank;
	public Image palMask;
	public Button btnPlay;
	public Text txtNoRank;
	/// <summary>
	/// Read by Update every frame and cleared only by the two load callbacks.
	/// </summary>
	public bool isLoading = true;
	public TopUiManager topUiManager;
	public Canvas cvsGame;
	public GameObject palGotoMission;

	/// <summary>
	/// Guards ClickBtnPlay so that a second tap during the 1.5 second exit animation cannot spend
	/// another ticket.
	/// </summary>
	public bool isPrepareGame;
	public Image palRank;

	// Use this for initialization
	void Start () {
		UIBaseManager.UiInit();
		isLoading = true;
		isPrepareGame = false;

		// The mask and the disabled play button keep input blocked until a load callback runs.
		palMask.gameObject.SetActive(true);
		txtNoRank.gameObject.SetActive(false);
		btnPlay.interactable = false;

		// With no tickets there is nothing to play, so the leaderboard is not requested at all and
		// the mask stays up.
		if(GameDataManager.ticket == 0)
		{
			palGotoMission.SetActive(true);
			palWaitingForRank.gameObject.SetActive(false);
			return;
		}

		palGotoMission.SetActive(false);
		palWaitingForRank.gameObject.SetActive(true);

		// Both branches hand this manager to the SDK; the logged-out path also passes
		// topUiManager.
		if(GameSDKManager.s_instance.GetGoogleLoginStatus() == true)
		{
			GameSDKManager.s_instance.BeginLoadGGPLBProc(this, 0);
		}
		else{
			GameSDKManager.s_instance.BeginLoginLoadGGPLBProc(topUiManager, this);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			UIBaseManager.EspaseProc();
		}

		if(isLoading == true)
		{
			WaitingForLoadingRank();
		}
	}

	public void LoadRankItems()
	{
		SetMedalsPodium();

		//遍历所有含子物体并且将其全部清除
		for(int i = 0; i < content.transform.childCount; i++)
		{
			// Destroy is deferred until the end of the frame, so childCount does not shrink while
			// this loop runs and every old row is removed.
			GameObject item = content.transform.GetChild(i).gameObject;
			GameObject.Destroy(item);
		}

		// Entries 0 to 2 belong to the podium, so the list starts at index 3; with three or fewer
		// entries no rows are made.
		var GGRankList = GameSDKManager.s_instance.GetGameLBList();

		//从第4个开始加载
		for(int i = 3; i < GGRankList.Count; i++)
		{
			GameObject item =GameObject.Instantiate(RankingItemModel);
			item.transform .SetParent(content.transform,false);
			
			SetItemContent(item, i);
		}

		// The self rank is written back onto the SDK's self-info object so that later reads of
		// GetGameSelfInfo see it.
		int selfRank = GameSDKManager.s_instance.GetSelfRank();
		GameSDKManager.s_instance.GetGameSelfInfo().rank = selfRank;

		Debug.Log("your rank is" + GameSDKManager.s_instance.GetGameSelfInfo().rank);

		// A rank of zero or below means the player is unranked, which is shown as question marks.
		if(GameSDKManager.s_instance.GetGameSelfInfo().rank > 0)
		{
			int rewardGold = ChallengeDataManager.CheckRewardGold(GameSDKManager.s_instance.GetGameSelfInfo().rank);
			if(rewardGold > 0)
			{
				topUiManager.ChangeGold(rewardGold);
				palRank.transform.Find("txtAwardGold").GetComponent<Text>().text = "+" + rewardGold;
			}

			txtMyRank.text = "Your rank:" + GameSDKManager.s_instance.GetGameSelfInfo().rank;
			// The rise panel shows only for a first recorded rank or an improvement. For example,
			// a stored best of 20 and a new rank of 12 display "8", and then 12 is saved as the
			// best.
			if(GameSDKManager.s_instance.GetGameSelfInfo().rank < ChallengeDataManager.GetGoogleHistRank()
			|| ChallengeDataManager.GetGoogleHistRank() <= 0)
			{
				palRank.gameObject.SetActive(true);
				if(ChallengeDataManager.GetGoogleHistRank() <= 0)
				{
					palRank.transform.Find("txtRiseData").GetComponent<Text>().text = string.Empty;
				}
				else
				{
					int dif = ChallengeDataManager.GetGoogleHistRank() - GameSDKManager.s_instance.GetGameSelfInfo().rank;
					palRank.transform.Find("txtRiseData").GetComponent<Text>().text = dif.ToString();
				}
				ChallengeDataManager.SaveGoogleHistRank(GameSDKManager.s_instance.GetGameSelfInfo().rank);
			}
		}
		else
		{
			txtMyRank.text = "Your rank:????";
		}

	}
	
	void SetItemContent(GameObject item, int index)
	{
		{
			LoadItemeFrmGGP(item, index);
		}
	}
	void LoadItemeFrmGGP(GameObject item, int index)
	{
		var GGRankList = GameSDKManager.s_instance.GetGameLBList();
		GooglePlayScoreInfo info = GGRankList[index];

		// List indices are zero-based, so index 3 displays as rank 4.
		item.transform.Find("txtRank").GetComponent<Text>().text = (index + 1).ToString();
		item.transform.Find("txtName").GetComponent<Text>().text = info.name.ToString();
		item.transform.Find("txtResult").GetComponent<Text>().text = info.score.ToString();
	}

	void LoadItemeFrmFB(GameObject item, int index)
	{
		var FBRankList = GameSDKManager.s_instance.GetFacebookRankList();
		FacebookUserInfo info = (FacebookUserInfo)FBRankList[index];


		item.transform.Find("txtRank").GetComponent<Text>().text = (index + 1).ToString();
		item.transform.Find("txtName").GetComponent<Text>().text = info.name.ToString();
		item.transform.Find("txtResult").GetComponent<Text>().text = info.score.ToString();

		string imgURL = info.imageSource;
		Image imgHead = item.transform.Find("imgHead").GetComponent<Image>();

		DownloadPicture(imgURL, imgHead);
	}

	void SetMedalsPodium()
	{
		{
			LoadMedalsPodiumFrmGGP();
		}
	}

	void LoadMedalsPodiumFrmFB()
	{
		int cnt = GameSDKManager.s_instance.GetFacebookRankList().Count;
		if(cnt == 0)
		{
			txtNoRank.gameObject.SetActive(true);
		}
		int topList = 3;
		if(cnt < 3)
		{
			topList = cnt;
		}
		for(int i = 1; i <= topList; i++)
		{
			var FBRankList = GameSDKManager.s_instance.GetFacebookRankList();
			FacebookUserInfo tt = (FacebookUserInfo)FBRankList[i-1];
			string textName = "txtName" + i;
			palMedalsPodium.gameObject.transform.Find(textName).GetComponent<Text>().text = tt.name;
			string imageName = "imgHead" + i;
				
			string imgURL = tt.imageSource;
			Image imgHead = palMedalsPodium.gameObject.transform.Find(imageName).GetComponent<Image>();

			DownloadPicture(imgURL, imgHead);

			string strText = "txtResult" + i;
			palMedalsPodium.gameObject.transform.Find(strText).GetComponent<Text>().text = tt.score.ToString();
		}
	}

	void LoadMedalsPodiumFrmGGP()
	{
		var GGRankList = GameSDKManager.s_instance.GetGameLBList();

		int cnt = GGRankList.Count;
		if(cnt == 0)
		{
			txtNoRank.gameObject.SetActive(true);
		}
		// Podium slots use 1-based name suffixes. With two entries, only txtName1 and txtName2 and
		// their heads and results are filled, and slot 3 is left as it was.
		int topList = 3;
		if(cnt < 3)
		{
			topList = cnt;
		}
		for(int i = 1; i <= topList; i++)
		{
			//google play
			GooglePlayScoreInfo tt = GGRankList[i-1];
			
			string textName = "txtName" + i;
			palMedalsPodium.gameObject.transform.Find(textName).GetComponent<Text>().text = tt.name;
			string imageName = "imgHead" + i;
				
			string imgURL = tt.headUri;
			Image imgHead = palMedalsPodium.gameObject.transform.Find(imageName).GetComponent<Image>();

			DownloadPicture(imgURL, imgHead);

			string strText = "txtResult" + i;
			palMedalsPodium.gameObject.transform.Find(strText).GetComponent<Text>().text = tt.score.ToString();
		}
	}

	public void ClickBtnPlay()
	{
		if(isPrepareGame)
		{
			return;
		}
		
		GameDataManager.gameMode = GameMode.challenge;
		// When ChangeTicket returns false, only the "Not Enough" text is shown and the scene
		// stays.
		if(GameDataManager.ChangeTicket(-1))
		{
			isPrepareGame = true;
			ChallengeDataManager.ResetChallengeData();
			AIChallegeDataManager.InitAiData();

			// Refreshes the top bar half a second later by method name, so this string must match
			// ReflushTicekt exactly.
			Invoke("ReflushTicekt", 0.5f);

			showCastTicket();
		}
		else
		{
			showNoneTicket();
		}
	}

	public void ReflushTicekt()
	{
		topUiManager.ReflushDiamond();
	}


	public void ClickBtnGoogleRank()
	{
		if(GameConfig.platformType == PlatformType.andirodRelease || GameConfig.platformType == PlatformType.iosRelease)
		{
			GameSDKManager.s_instance.ShowLeaderBorder(0);
		}
	}

	public void LoadRanklist()
	{
	}

	public void InitRankList()
	{
	}

	public void ClickLoadRanklist()
	{
		GameSDKManager.s_instance.BeginGetFBRankProc(this);
	}

	///-----------method -------------
	//加载图片路径
	public void DownloadPicture(string url,Image headImage)
	{
		StartCoroutine(GETTexture(url,headImage));
	}
	
	//加载图片，WWW
	private IEnumerator GETTexture(string picURL, Image headImage)
	{
		// Yielding the WWW object resumes the coroutine once the download has finished or failed.
		WWW wwwTexture = new WWW(picURL);
		yield return wwwTexture;

		if (wwwTexture.error != null)
		{
			Debug.Log("error :" + wwwTexture.error);
		}
		else
		{
			Texture2D tempTexture = wwwTexture.texture;//资源本质就是二进制  把二进制转码后形成png，jpg格式， 同理可以转为文本等形式
			// The image may be destroyed while the download runs, so the sprite is set only if
			// both the texture and the image still exist.
			if(tempTexture == null || headImage == null)
			{
				Debug.Log("error : load head image failed");
				yield break;
			}
			headImage.sprite = Sprite.Create(tempTexture,new Rect(0,0, tempTexture.width ,tempTexture.height), new Vector2(0.5f ,0.5f));
		}
	}
	
	public void ClickBackBtn()
	{

	}

	public void ClickEquipShopBtn()
	{
	}
	public void WaitingForLoadingRank()
	{
		GameObject loadingRank = palWaitingForRank.transform.Find("imgLoadingBtm").gameObject;
		GameObject loadinggIcon = loadingRank.transform.Find("imgLoding").gameObject;

		// Rotating about -Z by 360 * deltaTime turns the icon one full clockwise turn per second
		// around the bottom image's position.
		loadinggIcon.transform.RotateAround(loadingRank.transform.position, Vector3.forward * -1, 360 * Time.deltaTime);
	}

	public void LoadSucCallback()
	{
		palMask.gameObject.SetActive(false);
		isLoading = false;

		palWaitingForRank.gameObject.SetActive(false);
		btnPlay.interactable = true;

		// Rows are built only after the mask is lifted and the play button is enabled.
		LoadRankItems();
	}


	public void LoadFailCallback()
	{
		palMask.gameObject.SetActive(false);
		isLoading = false;

		Image imgLoad = palWaitingForRank.transform.Find("imgLoadingBtm").GetComponent<Image>();
		imgLoad.gameObject.SetActive(false);

		Text txtLoadPrompt = palWaitingForRank.transform.Find("txtPrompt").GetComponent<Text>();
		txtLoadPrompt.text = "Loading Rankings Failed, Please back and enjoy other mode.";

		// Play stays disabled after a failed load, so a challenge cannot start without a ranking.
		btnPlay.interactable = false;
	}

	public void showAwardGoldt(Vector3 initPos)
	{
		StartCoroutine(showAwardGoldProcess(initPos));
	}
	private IEnumerator showAwardGoldProcess(Vector3 initPos)
	{
		// Each of these coroutines waits one frame before spawning its floating element, which is
		// destroyed 1.5 seconds later.
		yield return null;
		Image imgIcon = UIBaseManager.ImageArrMoveUp("btmTicket", transform, 50.0f, true, new Vector3(0.0f, 0.0f, 0.0f));

		StartCoroutine(RemoveGmoDelay(imgIcon.gameObject, 1.5f));
	}

	public void showCastTicket()
	{
		StartCoroutine(ShowCastTicketProcess());
	}
	private IEnumerator ShowCastTicketProcess()
	{
		yield return null;
		var txtPoints = UIBaseManager.TextArrMoveUp("txtCastTicket", cvsGame.transform, -50.0f, "-1");

		StartCoroutine(RemoveGmoAndGotoLoadingDelay(txtPoints.gameObject, 1.5f));
	}

	public void showNoneTicket()
	{
		StartCoroutine(ShowNoneTicketProcess());
	}
	private IEnumerator ShowNoneTicketProcess()
	{
		yield return null;
		var txtPoints = UIBaseManager.TextArrMoveUp("txtCastTicket", palTopRank.transform, -75.0f, "Not Enough", false);

		StartCoroutine(RemoveGmoAndGotoLoadingDelay(txtPoints.gameObject, 1.5f, false));
	}

	/// <summary>
	/// With isGoGame false, only the text is removed; with true, the screen also leaves for the
	/// Loading scene, which is where a spent ticket leads.
	/// </summary>
	private IEnumerator RemoveGmoAndGotoLoadingDelay(GameObject gameObject, float delaytime, bool isGoGame = true)
	{
		yield return new WaitForSeconds(delaytime);
		GameObject.Destroy(gameObject);
		if(isGoGame)
		{
			SceneOperator.GotoScene("Loading");
		}
	}
	private IEnumerator RemoveGmoDelay(GameObject gameObject, float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
		GameObject.Destroy(gameObject);
	}
}
