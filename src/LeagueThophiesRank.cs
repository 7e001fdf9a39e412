/*
 * Each time the object is enabled, fills a trophies leaderboard. First comes a fixed row for the
 * player, showing trophy rank, head, name and total trophies. Then one content child per trophies
 * entry shows rank number, head, name, winnings and country flag. The entry at the player's
 * trophies rank is highlighted. The scrollbar is reset to 1 before the rows are filled, and
 * playerRank is written online but not read in this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueThophiesRank : MonoBehaviour
{
	public Image btmLeagueInfo;
	public int playerRank;
	public Transform rankContent;
	public Transform selfRankInfo;

	public Scrollbar scrollRank;

	public LeagueThophiesRank()
	{
	}

	/// <summary>
	/// OnEnable runs on every activation, so all rows are refilled whenever the panel is shown
	/// again.
	/// </summary>
	private void OnEnable()
	{
		if (GameConfig.isOnline)
		{
			this.playerRank = LeagueLevDataManager.GetInstance().rank;
		}
		this.scrollRank.value = 1f;
		this.LoadSelfRank();
		this.LoadRanks();
	}

	private void LoadRanks()
	{
		for (int i = 0; i < LeagueLevDataManager.GetInstance().GetTrophiesCount(); i++)
		{
			LeagueMemberInfo trophiesMemberInfo = LeagueLevDataManager.GetInstance().GetTrophiesMemberInfo(i);
			// Child i of rankContent shows entry i, so the content needs at least as many children
			// as there are trophies entries.
			Transform child = this.rankContent.GetChild(i);
			// The loop index is 0-based, so the shown rank is i + 1. For example, index 0 reads
			// "1".
			child.transform.Find("txtRank").GetComponent<Text>().text = (i + 1).ToString();
			Transform btmHead = child.transform.Find("btmHead");
			UIBaseManager.RefreshHeadImage(btmHead.transform.Find("imgHead ").GetComponent<Image>(), trophiesMemberInfo.head, string.Empty, this);
			btmHead.transform.Find("txtName").GetComponent<Text>().text = trophiesMemberInfo.name;
			child.transform.Find("btmWinnings").Find("txtWeekWinnings").GetComponent<Text>().text = PublicFunction.ConvertNumToScientific(trophiesMemberInfo.winning);
			string str = "country/" + CountryManager.GetCountryPath(trophiesMemberInfo.country);
			string uiSpritePath = UIBaseManager.GetUiSpritePath(str);
			btmHead.transform.Find("imgContry").GetComponent<Image>().sprite = (Resources.Load(uiSpritePath, typeof(Sprite)) as Sprite);
			string starUiSpritePath;
			// Compares the 1-based rank with trophiesRank. For example, trophiesRank 3 highlights
			// child 2 with ty_31, and all other rows get ty_32.
			if (i + 1 == LeagueLevDataManager.GetInstance().trophiesRank)
			{
				starUiSpritePath = UIBaseManager.GetStarUiSpritePath("public/ty_31");
			}
			else
			{
				starUiSpritePath = UIBaseManager.GetStarUiSpritePath("public/ty_32");
			}
			child.GetComponent<Image>().overrideSprite = (Resources.Load(starUiSpritePath, typeof(Sprite)) as Sprite);
		}
	}

	private void LoadSelfRank()
	{
		Transform selfRow = this.selfRankInfo;
		selfRow.transform.Find("txtRank").GetComponent<Text>().text = LeagueLevDataManager.GetInstance().trophiesRank.ToString();
		Transform btmHead = selfRow.transform.Find("btmHead");
		UIBaseManager.RefreshHeadImage(btmHead.transform.Find("imgHead ").GetComponent<Image>(), HeadManager.selfHead, string.Empty, this);
		btmHead.transform.Find("txtName").GetComponent<Text>().text = GameDataManager.GetPlayerName();
		// The player's row shows the total multi trophy count from GameDataManager, not a value
		// from the trophies list.
		selfRow.transform.Find("btmWinnings").Find("txtWeekWinnings").GetComponent<Text>().text = PublicFunction.ConvertNumToScientific(GameDataManager.GetMultiTotalTrophy());
	}
}
