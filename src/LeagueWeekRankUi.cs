/*
 * Weekly league standings screen, rebuilt every time it is enabled. It fills the header with
 * league name, icon, countdown to season finish, player rank and zone label. It lays out member
 * rows in the promotion and normal panels, using either the offline robot merge or the online
 * server ranking. It then sets the rank scrollbar and prepares the divisions panel. The divisions
 * panel is switched on briefly to mark and scroll to the player's division, then hidden, and the
 * view and hide buttons toggle it afterwards. The playerRank field decides the merge and the
 * scroll position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LeagueWeekRankUi : MonoBehaviour
{
	public Image palPpromotion;
	public Image palNormalZone;
	public Image btmPpromotion;
	public Button btnViewAllDivisions;
	public Image btmLeagueInfo;
	public int playerRank;
	public Scrollbar scrollRank;
	public GameObject btmLeagueDivisions;
	public Scrollbar scrollDivision;
	public Image palDivision;
	public Button btnViewDivision;
	public Button btnHideDivision;
	private bool isInit;

	public LeagueWeekRankUi()
	{
	}

	private void OnEnable()
	{
		// Must run first, because it sets playerRank; online, that value is then overwritten by
		// the manager's rank.
		this.LoadWeekLeagueInfo();
		if (!GameConfig.isOnline)
		{
			this.LoadLeagueRanks();
		}
		else
		{
			this.playerRank = LeagueLevDataManager.GetInstance().rank;
			this.LoadLeagueRanksOnline();
		}
		// Unlike a coroutine, this sets the scrollbar in the same call that filled the rows.
		this.ScrollToPlayerPos();
		this.InitLeagueDivision();
	}

	private void LoadWeekLeagueInfo()
	{
		this.btmLeagueInfo.transform.Find("txtLeagueName").GetComponent<Text>().text = LeagueLevDataManager.GetInstance().GetLeagueData().name;
		this.playerRank = LeagueLevDataManager.GetInstance().GetPlayerLeagueRank();
		string starUiSpritePath = UIBaseManager.GetStarUiSpritePath("league/" + LeagueLevDataManager.GetInstance().GetLeagueData().icon);
		this.btmLeagueInfo.transform.Find("imgLev").GetComponent<Image>().sprite = (Resources.Load(starUiSpritePath, typeof(Sprite)) as Sprite);
		// Countdown text to seasonFinishTime, with parts separated by a space.
		this.btmLeagueInfo.transform.Find("txtFinishTime").GetComponent<Text>().text = TimeManager.GetInstance().CalCutdownTimeString(LeagueLevDataManager.GetInstance().seasonFinishTime, " ");
		// The header rank always comes from GetPlayerLeagueRank, even when playerRank was replaced
		// by the online rank.
		this.btmLeagueInfo.transform.Find("txtRank").GetComponent<Text>().text = LeagueLevDataManager.GetInstance().GetPlayerLeagueRank().ToString();
		if (LeagueLevDataManager.GetInstance().leagueLevel == LeagueLevDataManager.GetInstance().GetLeagueLevCount())
		{
			this.btmPpromotion.transform.Find("txtDesc").GetComponent<Text>().text = "Top Zone";
		}
		else
		{
			this.btmPpromotion.transform.Find("txtDesc").GetComponent<Text>().text = "Promotion Zone";
		}
	}

	private void LoadLeagueRanksOnline()
	{
		this.LoadLeagueRankItem(this.playerRank, true);
		for (int i = 0; i < LeagueLevDataManager.GetInstance().GetMemberCount(); i++)
		{
			this.LoadLeagueRankItemOnline(i + 1);
		}
	}

	private void LoadLeagueRankItemOnline(int rank)
	{
		this.ResetRealMemberItemValue(rank);
	}

	private void ResetRealMemberItemValue(int rank)
	{
		LeagueMemberInfo realMemberInfoRank = LeagueLevDataManager.GetInstance().GetRealMemberInfoRank(rank);
		Transform rankItem;
		if (rank <= 5)
		{
			rankItem = this.palPpromotion.transform.GetChild(rank - 1);
			rankItem.GetComponent<LeagueMemberItem>().SetIndex(rank - 1, rank);
		}
		else
		{
			rankItem = this.palNormalZone.transform.GetChild(rank - 6);
			rankItem.GetComponent<LeagueMemberItem>().SetIndex(rank - 6, rank);
		}
		string starUiSpritePath;
		// Here the highlighted row is the one matching GetPlayerLeagueRank, not the playerRank
		// field.
		if (rank == LeagueLevDataManager.GetInstance().GetPlayerLeagueRank())
		{
			starUiSpritePath = UIBaseManager.GetStarUiSpritePath("public/ty_31");
		}
		else
		{
			starUiSpritePath = UIBaseManager.GetStarUiSpritePath("public/ty_32");
		}
		rankItem.GetComponent<Image>().overrideSprite = (Resources.Load(starUiSpritePath, typeof(Sprite)) as Sprite);
		Transform btmHead = rankItem.transform.Find("btmHead");
		UIBaseManager.RefreshHeadImage(btmHead.transform.Find("imgHead ").GetComponent<Image>(), realMemberInfoRank.head, string.Empty, this);
		string str = "country/" + CountryManager.GetCountryPath(realMemberInfoRank.country);
		string uiSpritePath = UIBaseManager.GetUiSpritePath(str);
		btmHead.transform.Find("imgContry").GetComponent<Image>().sprite = (Resources.Load(uiSpritePath, typeof(Sprite)) as Sprite);
		btmHead.transform.Find("txtName").GetComponent<Text>().text = realMemberInfoRank.name;
		rankItem.transform.Find("btmWinnings").Find("txtWeekWinnings").GetComponent<Text>().text = PublicFunction.ConvertNumToScientific(realMemberInfoRank.winning);
	}

	private void LoadLeagueRanks()
	{
		this.LoadLeagueRankItem(this.playerRank, true);
		for (int i = 0; i < LeagueLevDataManager.GetInstance().GetRobotMemberCount(); i++)
		{
			this.LoadLeagueRankItem(i + 1, false);
		}
	}

	/// <summary>
	/// Offsets robot ranks around the player. For example, with playerRank 6, robot 5 stays in row
	/// 5 (promotion child 4), robot 6 moves to row 7 (normal-zone child 1), and row 6 is left for
	/// the player.
	/// </summary>
	private void LoadLeagueRankItem(int rank, bool isSelf)
	{
		int mergeRank = 20;
		if (isSelf)
		{
			mergeRank = rank;
		}
		else if (rank < this.playerRank)
		{
			mergeRank = rank;
		}
		else
		{
			mergeRank = rank + 1;
		}
		if (isSelf)
		{
			this.ResetSelfItemValue(rank);
		}
		else
		{
			this.ResetMemberItemValue(rank, mergeRank);
		}
	}

	/// <summary>
	/// Fills the player's row in the offline layout from the local head, selected country, player
	/// name and week winnings.
	/// </summary>
	private void ResetSelfItemValue(int rank)
	{
		Transform rankItem;
		if (rank <= 5)
		{
			rankItem = this.palPpromotion.transform.GetChild(rank - 1);
			rankItem.GetComponent<LeagueMemberItem>().SetIndex(rank - 1, rank);
		}
		else
		{
			rankItem = this.palNormalZone.transform.GetChild(rank - 6);
			rankItem.GetComponent<LeagueMemberItem>().SetIndex(rank - 6, rank);
		}
		string starUiSpritePath = UIBaseManager.GetStarUiSpritePath("public/ty_31");
		rankItem.GetComponent<Image>().overrideSprite = (Resources.Load(starUiSpritePath, typeof(Sprite)) as Sprite);
		Transform btmHead = rankItem.transform.Find("btmHead");
		UIBaseManager.RefreshHeadImage(btmHead.transform.Find("imgHead ").GetComponent<Image>(), HeadManager.selfHead, string.Empty, this);
		string str = "country/" + CountryManager.GetCountryPath(CountryManager.selectIndex);
		string uiSpritePath = UIBaseManager.GetUiSpritePath(str);
		btmHead.transform.Find("imgContry").GetComponent<Image>().sprite = (Resources.Load(uiSpritePath, typeof(Sprite)) as Sprite);
		btmHead.transform.Find("txtName").GetComponent<Text>().text = GameDataManager.GetPlayerName();
		// The winnings label is found from this component's own transform, not from rankItem.
		transform.transform.Find("btmWinnings").Find("txtWeekWinnings").GetComponent<Text>().text = PublicFunction.ConvertNumToScientific(LeagueLevDataManager.GetInstance().playerWeekWinning);
	}

	private void ResetMemberItemValue(int rank, int mergeRank)
	{
		// Data is looked up by the robot's own rank and placed at the shifted mergeRank row.
		LeagueMemberInfo memberInfoByRank = LeagueLevDataManager.GetInstance().GetMemberInfoByRank(rank);
		Transform rankItem;
		if (mergeRank <= 5)
		{
			rankItem = this.palPpromotion.transform.GetChild(mergeRank - 1);
			rankItem.GetComponent<LeagueMemberItem>().SetIndex(mergeRank - 1, mergeRank);
		}
		else
		{
			rankItem = this.palNormalZone.transform.GetChild(mergeRank - 6);
			rankItem.GetComponent<LeagueMemberItem>().SetIndex(mergeRank - 6, mergeRank);
		}
		string starUiSpritePath = UIBaseManager.GetStarUiSpritePath("public/ty_32");
		rankItem.GetComponent<Image>().overrideSprite = (Resources.Load(starUiSpritePath, typeof(Sprite)) as Sprite);
		Transform btmHead = rankItem.transform.Find("btmHead");
		UIBaseManager.RefreshHeadImage(btmHead.transform.Find("imgHead ").GetComponent<Image>(), memberInfoByRank.head, string.Empty, this);
		string str = "country/" + CountryManager.GetCountryPath(memberInfoByRank.country);
		string uiSpritePath = UIBaseManager.GetUiSpritePath(str);
		btmHead.transform.Find("imgContry").GetComponent<Image>().sprite = (Resources.Load(uiSpritePath, typeof(Sprite)) as Sprite);
		btmHead.transform.Find("txtName").GetComponent<Text>().text = memberInfoByRank.name;
		transform.transform.Find("btmWinnings").Find("txtWeekWinnings").GetComponent<Text>().text = PublicFunction.ConvertNumToScientific(memberInfoByRank.winning);
	}

	/// <summary>
	/// Same linear mapping from rank to scroll value as the season result, but applied at once. For
	/// example, rank 10 gives (18 - 10) / 15 ≈ 0.53.
	/// </summary>
	private void ScrollToPlayerPos()
	{
		if (this.playerRank <= 3)
		{
			this.scrollRank.value = 1f;
		}
		else if (this.playerRank <= 17)
		{
			this.scrollRank.value = (18 - this.playerRank) / 15f;
		}
		else
		{
			this.scrollRank.value = 0f;
		}
	}

	private void InitLeagueDivision()
	{
		// The divisions panel is switched on only while its marker and scroll position are set. It
		// is then hidden until ClickBtnViewDivision shows it.
		this.btmLeagueDivisions.gameObject.SetActive(true);
		this.ShowPlayerLeagueDivision();
		this.ScrollToPlayerLeagueDisisionPos();
		this.btmLeagueDivisions.gameObject.SetActive(false);
	}

	private void ShowPlayerLeagueDivision()
	{
		// Children are counted from the highest level down. For example, with 6 levels, level 6
		// marks child 0 and level 1 marks child 5.
		int index = LeagueLevDataManager.GetInstance().GetLeagueLevCount() - LeagueLevDataManager.GetInstance().leagueLevel;
		this.palDivision.transform.GetChild(index).Find("btmSelect").gameObject.SetActive(true);
	}

	private void ScrollToPlayerLeagueDisisionPos()
	{
		int leagueLevel = LeagueLevDataManager.GetInstance().leagueLevel;
		// Levels 1 to 3 give scroll 0, level 4 gives 0.25, level 5 gives 0.6, and any higher level
		// gives 1.
		if (leagueLevel <= 3)
		{
			this.scrollDivision.value = 0f;
		}
		else if (leagueLevel <= 4)
		{
			this.scrollDivision.value = 0.25f;
		}
		else if (leagueLevel <= 5)
		{
			this.scrollDivision.value = 0.6f;
		}
		else
		{
			this.scrollDivision.value = 1f;
		}
	}

	public void ClickBtnViewDivision()
	{
		this.btmLeagueDivisions.gameObject.SetActive(true);
		// Scrolls again on each showing, so the player's division is in view whenever the panel
		// opens.
		this.ScrollToPlayerLeagueDisisionPos();
	}

	public void ClickBtnViewDivisionBegan()
	{
		this.btnViewDivision.gameObject.SetActive(true);
	}

	public void ClickBtnViewDivisionCancle()
	{
		this.btnViewDivision.gameObject.SetActive(true);
	}

	public void ClickBtnHideDivision()
	{
		this.btmLeagueDivisions.gameObject.SetActive(false);
	}

	public void ClickBtnHideDivisionBegan()
	{
		this.btnHideDivision.gameObject.SetActive(true);
	}

	public void ClickBtnHideDivisionCancle()
	{
		this.btnHideDivision.gameObject.SetActive(true);
	}

	public virtual void ClickRankings()
	{
		GameSDKManager.s_instance.ShowLeaderBorder(0);
	}
}
