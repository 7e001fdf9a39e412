/*
 * Polls league state while online and leads the player through the end-of-season popups. The rank
 * loop asks the league data manager to refresh ranks every delay seconds. The season loop checks
 * each delay whether the week is over, then opens the season result border. Closing that border
 * grants the reward by rank: a chest for ranks 1 to 3, gold for 4 to 10, and nothing beyond.
 * Closing the reward border refreshes gold and diamonds and then shows the new division border.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class LeagueTimer :MonoBehaviour {
    public TopUiManager topUi;

    bool isPlayerLeagueUpgrade = false;

    /// <summary>
    /// Returns the data manager's answer directly and shows no UI.
    /// </summary>
    public bool CheckLeagueRankRefresh()
    {
        return LeagueLevDataManager.GetInstance().CheckLeagueRankRefresh();
    }

    /// <summary>
    /// A one-time check: if the week is over, it pushes the result border at once and returns true.
    /// </summary>
    public bool CheckLeagueSeasonFinish()
    {
        if (LeagueLevDataManager.GetInstance().IsLeagueWeekFinish())
        {
            PushSeasonResult();
            return true;
        }
        
        return false;
        
    }

    public void CheckLeagueRankRefreshLoop(float delay)
    {
        // The online check happens only here. Once the loop is scheduled, later passes run whether
        // or not the player is still online.
        if (!NetManager.GetInstance().CanPlayOnline())
        {
            return;
        }

        LeagueLevDataManager.GetInstance().CheckLeagueRankRefresh();

        StartCoroutine(CheckLeagueRankRefreshLoopDelay(delay));
    }

    /// <summary>
    /// Unlike the rank loop, this one stops rescheduling once the week is found to be over, so each
    /// started loop pushes the result border at most once.
    /// </summary>
    public void CheckLeagueSeasonFinishLoop(float delay)
    {
        if (!NetManager.GetInstance().CanPlayOnline())
        {
            return;
        }

        if (!LeagueLevDataManager.GetInstance().IsLeagueWeekFinish())
        {
            StartCoroutine(CheckLeagueSeasonFinishLoopDealy(delay));
        }
        else
        {
            PushSeasonResult();
        }

    }


    IEnumerator CheckLeagueRankRefreshLoopDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        LeagueLevDataManager.GetInstance().CheckLeagueRankRefresh();
        StartCoroutine(CheckLeagueRankRefreshLoopDelay(delay));
    }

    IEnumerator CheckLeagueSeasonFinishLoopDealy(float delay)
    {
        yield return new WaitForSeconds(delay);
        
        

        if (!LeagueLevDataManager.GetInstance().IsLeagueWeekFinish())
        {
            StartCoroutine(CheckLeagueSeasonFinishLoopDealy(delay));
        }
        else
        {
            //赛季结束，弹结果
            PushSeasonResult();
        }
    }

    private void PushSeasonResult()
    {
        // The result border is parented to this object's parent, while the reward borders below
        // pass null.
        GameObject borderObj = UIBaseManager.PushANewBorder("multigame/LeagueSeasonResult", transform.parent,BorderShowMode.scaleUp);
        LeagueSeasonResultBorder awardBorder = borderObj.GetComponent<LeagueSeasonResultBorder>();
        // The reward step runs only from this close event, so rewards wait until the player closes
        // the result border.
        awardBorder.closeEvent += new BorderBase.BorderCloseEventHandler(ShowResultCallBack);
    }

    #region resultcallback

    private void ReceiveAwardCallBack(object sender, System.EventArgs e)
    {
        // topUi may be unassigned, in which case the balance refresh is skipped but the division
        // border still appears.
        if (topUi != null)
        {
            topUi.ReflushGold();
            topUi.ReflushDiamond();
        }
        
        ShowNewSeasonBorder();
    }

    private void ShowResultCallBack(object sender, System.EventArgs e)
    {
        ShowSeasonReward();
    }

    private void ShowSeasonReward()
    {
        // Rank and the upgrade flag are read before the member info reset further down. The flag
        // is kept in a field because ShowNewSeasonBorder may run later from a close callback.
        int rank = LeagueLevDataManager.GetInstance().GetPlayerLeagueRank();
        int level = LeagueLevDataManager.GetInstance().leagueLevel;
        isPlayerLeagueUpgrade = LeagueLevDataManager.GetInstance().IsPlayerLeagueUpgrade();
        // For example, rank 2 gets a chest, rank 7 gets gold, and rank 15 gets no reward and goes
        // straight to the division border. A rank of 0 or below would also take the chest branch.
        if (rank <= 3)
        {
            ShowRewardChest(rank);
        }
        else if (rank <= 10)
        {
            ShowRewadGold(rank);
        }

        LeagueLevDataManager.GetInstance().ResetLeagueRankMemberInfo();


        // Ranks 1 to 10 reach the division border through ReceiveAwardCallBack when their reward
        // border is closed.
        if (rank > 10)
        {
            ShowNewSeasonBorder();
        }

        // Week winnings are logged for every rank. The level events fire only on an upgrade, using
        // the level read at the top.
        UmengTrack.Track(UmengTrack.TRACK_ID.leagueWinning, LeagueLevDataManager.GetInstance().playerWeekWinning, "league_season_winnings", LeagueLevDataManager.GetInstance().playerWeekWinning.ToString(), 0.0f, 0.0f);
        GameSDKManager.GetInstance().FBLogLeagueWeekWinning(LeagueLevDataManager.GetInstance().playerWeekWinning);
        
        if (isPlayerLeagueUpgrade)
        {
            UmengTrack.Track (UmengTrack.TRACK_ID.leagueLevel, 0, "level" + level, string.Empty, 0.0f, 0.0f);
            GameSDKManager.GetInstance().FBLogLeagueLevup(level);
        }
    }

    private void ShowNewSeasonBorder()
    {
        GameObject borderObj = UIBaseManager.PushANewBorder("multigame/NewSeasonDivision", transform.parent,BorderShowMode.scaleUp);
        NewSeasonDivision seasonBorder = borderObj.GetComponent<NewSeasonDivision>();
        seasonBorder.InitNewDivisionInfo(isPlayerLeagueUpgrade);
        // Clearing the flag keeps a later division border from repeating the upgrade.
        isPlayerLeagueUpgrade = false;
    }

    private void ShowRewardChest(int playerRank)
    {
        //发奖
        int chestId = LeagueLevDataManager.GetInstance().GetSeasonRewardChestId(playerRank);
        // The chest is granted before its view opens, and closing the view continues to
        // ReceiveAwardCallBack.
        GameChestDataManager.GetInstance().GiveAChest(chestId, GameDataManager.GetMultiStage());


        //展示宝箱
        GameObject borderObj = UIBaseManager.PushANewBorder("ChestAndCard/palChestAward", null, BorderShowMode.appear);
        ChestAwardShow awardShow = borderObj.transform.GetComponent<ChestAwardShow>();
        awardShow.closeEvent += new BorderBase.BorderCloseEventHandler(ReceiveAwardCallBack);
        awardShow.Init(chestId, GameDataManager.GetMultiStage(), false);
    }


    private void ShowRewadGold(int playerRank)
    {
        int goldNum = LeagueLevDataManager.GetInstance().GetSeasonGoldReward(playerRank);
        // The gold is added online before the view is shown; closing the view continues to
        // ReceiveAwardCallBack.
        GameDataManager.ChangeGoldOnline(goldNum);

        GameObject borderObj = UIBaseManager.PushANewBorder("ChestAndCard/LeagueGoldAward",null,BorderShowMode.scaleUp);
        GoldRewardView goldBorder = borderObj.GetComponent<GoldRewardView>();

        goldBorder.closeEvent += new BorderBase.BorderCloseEventHandler(ReceiveAwardCallBack);
        goldBorder.Init(goldNum, true);
    }


    

    #endregion
}
