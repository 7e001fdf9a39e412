/*
 * Shows the player's league after a season change. It plays the league-update sound and sets the
 * league icon and name from the current league data. It then picks the rank-up or stay result
 * image according to isUp.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewSeasonDivision : BorderBase
{
	public NewSeasonDivision()
	{
	}

	public void InitNewDivisionInfo(bool isUp)
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.leagueUpdate, -1);
		Transform body = base.transform.Find("body");
		string starUiSpritePath = UIBaseManager.GetStarUiSpritePath("league/" + LeagueLevDataManager.GetInstance().GetLeagueData().icon);
		body.transform.Find("imgLev").GetComponent<Image>().overrideSprite = (Resources.Load(starUiSpritePath, typeof(Sprite)) as Sprite);
		body.transform.Find("txtName").GetComponent<Text>().text = LeagueLevDataManager.GetInstance().GetLeagueData().name;
		// Only a rise activates tx_division. With isUp false, that object keeps whatever active
		// state it already has.
		if (isUp)
		{
			body.transform.Find("imgReuslt").GetComponent<Image>().overrideSprite = (Resources.Load(DescManager.GetInstance().GetLeagueRankupDescPath(), typeof(Sprite)) as Sprite);
			body.transform.Find("tx_division").gameObject.SetActive(true);
		}
		else
		{
			body.transform.Find("imgReuslt").GetComponent<Image>().overrideSprite = (Resources.Load(DescManager.GetInstance().GetLeagueStayDescPath(), typeof(Sprite)) as Sprite);
		}
	}
}
