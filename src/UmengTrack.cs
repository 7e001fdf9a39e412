/*
 * Forwards analytics events to GameSDKManager.s_instance through Track. TRACK_ID starts at 1, and
 * each later member is one higher. The prop helpers map each prop type to a label and a value
 * before sending.
 */
using UnityEngine;

public class UmengTrack {
	public enum TRACK_ID
	{
		Level = 1,
		levup,
		gameScore,
		Missions,
		MissionsRound,
		BuyItem,
		UseProp,
		WatchVedio,
		Iap,
		Bonus,
		dailyTask,
		achievement,
		BonusItem,
		sign,
		tutorial,
		tryEquip,
		miniGame,
		leagueWinning,
		leagueLevel,
		spin,
		recommendPop,
	}
		
	public static void Track(TRACK_ID id, int para1, string spara1 = "", string spara2 = "",float fpara1 = 0, float fpara2 = 0)
	{
		GameSDKManager.s_instance.UmengTrack (id, para1, spara1, spara2, fpara1, fpara2);
	}

	public static void SendBuyPropToUmeng(GamePropType type, int count)
	{
		if (type == GamePropType.bullseye) {
			// The float argument is a fixed per-unit value times count: 5 for bullseye and 3 for
			// the others. Any type not matched earlier is reported as zoomin.
			Track (TRACK_ID.BuyItem, 1, "aimeye", string.Empty, 5 * count, 0.0f);
		} else if (type == GamePropType.nowind) {
			Track (TRACK_ID.BuyItem, 1, "removewind", string.Empty, 3 * count, 0.0f);
		} else {
			Track (TRACK_ID.BuyItem, 1, "zoomin", string.Empty, 3 * count, 0.0f);
		}
	}

	public static void SendUsePropToUmeng(GamePropType type)
	{
		if (type == GamePropType.bullseye) {
			Track (TRACK_ID.UseProp, 1, "aimeye", string.Empty, 5 , 0.0f);
		} else if (type == GamePropType.nowind) {
			Track (TRACK_ID.UseProp, 1, "removewind", string.Empty, 3, 0.0f);
		} else {
			Track (TRACK_ID.UseProp, 1, "zoomin", string.Empty, 3, 0.0f);
		}
	}

	public static void SendBonusPropToUmeng(GamePropType type,int count)
	{
		if (type == GamePropType.bullseye) {
			Track (TRACK_ID.miniGame, 0, "aimeye", string.Empty, count, 1);
		} else if (type == GamePropType.nowind) {
			Track (TRACK_ID.miniGame, 0, "removewind", string.Empty, count, 1);
		} else {
			Track (TRACK_ID.miniGame, 0, "zoomin", string.Empty, count, 1);
		}
	}
}
