/*
 * Fills a season-result panel of league members and scrolls it so the player's row is in view.
 * Ranks 1 to 5 go into the promotion panel and rank 6 onward into the normal-zone panel. Start
 * first reads the league header and the player's rank. Offline, it merges the player into the
 * locally held robot members. Online, it lays out the server-ranked members. Last, it starts a
 * coroutine that sets the rank scrollbar. The playerRank field is shared state: it picks the
 * highlighted row and decides where robot members are shifted.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LeagueSeasonResultBorder : BorderBase
{
	public Image palPpromotion;
	public Image palNormalZone;
	public Image btmPpromotion;

	public Image btmLeagueInfo;
	/// <summary>
	/// 1-based rank of the player. LoadWeekLeagueInfo sets it from GetPlayerLeagueRank, and the
	/// online branch of Start replaces it with the manager's rank field.
	/// </summary>
	public int playerRank;

	public Button btnOk;

	public Scrollbar scrollRank;

	public LeagueSeasonResultBorder()
	{
	}

	private void Start()
	{
		// Runs before either loader because it sets playerRank, which the offline merge in
		// LoadLeagueRankItem reads.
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
		base.StartCoroutine(this.ScrollToPlayerPos());
	}

	private IEnumerator ScrollToPlayerPos()
	{
		// Waits one frame, so the scrollbar is set in the frame after the rows were filled rather
		// than inside Start.
		yield return null;
		// Maps rank to scrollbar value: ranks 1 to 3 give 1, ranks 18 and above give 0, and ranks
		// in between fall linearly, because (18 - rank) is divided by the float 15f. For example,
		// rank 4 gives 14/15 ≈ 0.93 and rank 17 gives 1/15 ≈ 0.07.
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
		 yield break;
	}

	private void LoadLeagueRanksOnline()
	{
		// The player's own row is written first. The loop then writes every rank from 1 to the
		// member count onto its own row, and ResetRealMemberItemValue re-highlights the row equal
		// to playerRank, so later writes decide what that row shows.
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
		// Rank picks the panel and the child index. For example, rank 3 is promotion child 2, rank
		// 6 is normal-zone child 0 and rank 8 is normal-zone child 2. Each panel needs enough
		// children for the ranks that land in it.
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
		// The row whose rank equals playerRank gets the ty_31 sprite, and every other row gets
		// ty_32.
		string starUiSpritePath = UIBaseManager.GetStarUiSpritePath("public/ty_32");
		if (rank == this.playerRank)
		{
			starUiSpritePath = UIBaseManager.GetStarUiSpritePath("public/ty_31");
		}
		rankItem.GetComponent<Image>().overrideSprite = (Resources.Load(starUiSpritePath, typeof(Sprite)) as Sprite);
		Transform btmHead = rankItem.transform.Find("btmHead");
		// The child name is looked up with a trailing space, and Find matches names exactly.
		UIBaseManager.RefreshHeadImage(btmHead.transform.Find("imgHead ").GetComponent<Image>(), realMemberInfoRank.head, string.Empty, this);
		string str = "country/" + CountryManager.GetCountryPath(realMemberInfoRank.country);
		string uiSpritePath = UIBaseManager.GetUiSpritePath(str);
		btmHead.transform.Find("imgContry").GetComponent<Image>().sprite = (Resources.Load(uiSpritePath, typeof(Sprite)) as Sprite);
		btmHead.transform.Find("txtName").GetComponent<Text>().text = realMemberInfoRank.name;
		rankItem.transform.Find("btmWinnings").Find("txtWeekWinnings").GetComponent<Text>().text = PublicFunction.ConvertNumToScientific(realMemberInfoRank.winning);
	}

	private void LoadWeekLeagueInfo()
	{
		this.btmLeagueInfo.transform.Find("txtLeagueName").GetComponent<Text>().text = LeagueLevDataManager.GetInstance().GetLeagueData().name;
		this.playerRank = LeagueLevDataManager.GetInstance().GetPlayerLeagueRank();
		string starUiSpritePath = UIBaseManager.GetStarUiSpritePath("league/" + LeagueLevDataManager.GetInstance().GetLeagueData().icon);
		this.btmLeagueInfo.transform.Find("imgLev").GetComponent<Image>().sprite = (Resources.Load(starUiSpritePath, typeof(Sprite)) as Sprite);
		// When leagueLevel equals the level count, the player is in the highest league and the
		// zone label reads Top Zone instead of Promotion Zone.
		if (LeagueLevDataManager.GetInstance().leagueLevel == LeagueLevDataManager.GetInstance().GetLeagueLevCount())
		{
			this.btmPpromotion.transform.Find("txtDesc").GetComponent<Text>().text = "Top Zone";
		}
		else
		{
			this.btmPpromotion.transform.Find("txtDesc").GetComponent<Text>().text = "Promotion Zone";
		}
	}

	private void LoadLeagueRanks()
	{
		// Offline, the player's row is placed at playerRank, then each robot member is placed
		// around it.
		this.LoadLeagueRankItem(this.playerRank, true);
		for (int i = 0; i < LeagueLevDataManager.GetInstance().GetRobotMemberCount(); i++)
		{
			this.LoadLeagueRankItem(i + 1, false);
		}
	}

	/// <summary>
	/// Robots are ranked among themselves from 1 to N, and mergeRank inserts the player among them.
	/// A robot ranked below playerRank keeps its rank, and any other robot moves down one to leave
	/// the player's slot free. For example, with playerRank 4, robots 1 to 3 fill rows 1 to 3,
	/// robot 4 goes to row 5 and robot 5 goes to row 6. The starting value 20 is always
	/// overwritten.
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
	/// Fills the player's row from local profile data: own head, selected country, player name and
	/// week winnings, always with the ty_31 sprite.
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
		// The winnings label is searched for under this border's own transform, so the lookup does
		// not depend on which row was chosen above.
		transform.transform.Find("btmWinnings").Find("txtWeekWinnings").GetComponent<Text>().text = PublicFunction.ConvertNumToScientific(LeagueLevDataManager.GetInstance().playerWeekWinning);
	}

	private void ResetMemberItemValue(int rank, int mergeRank)
	{
		// Member data is fetched by the robot's own rank, but the row is chosen by mergeRank.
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

	public void ClickBtnOk()
	{
	}

	public void ClickBtnOkBegan()
	{
		// MakeBtnScale is called with true when the press begins and with false in
		// ClickBtnOkCancle.
		UIBaseManager.MakeBtnScale(this.btnOk, true);
	}

	public void ClickBtnOkCancle()
	{
		UIBaseManager.MakeBtnScale(this.btnOk, false);
	}
}
