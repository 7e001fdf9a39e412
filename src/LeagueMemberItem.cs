/*
 * A league list row that, when its award button is pressed, shows the season reward for its stored
 * rank: a chest view for rank 3 or better, otherwise a gold view. The reward amount or chest id
 * comes from the league data manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueMemberItem : MonoBehaviour {

    public Button btnAward;

    int index = -1;
    int rank = -1;

    /// <summary>
    /// Call this before the button can be pressed. With the default rank of -1, the rank &lt;= 3
    /// test picks the chest branch.
    /// </summary>
    public void SetIndex(int idx,int rk)
    {
        index = idx;
        rank = rk;
    }

    public void ClickBtnBtnAward()
    {
        // For example, rank 3 shows a chest and rank 4 shows gold. Ranks past 10 also take the
        // gold branch here, with whatever amount GetSeasonGoldReward returns for them.
        if (rank <= 3)
        {
            ShowRewardChest();
        }
        else
        {
            ShowRewadGold();
        }
    }

    private void ShowRewardChest()
    {
        //展示宝箱
        int chestId = LeagueLevDataManager.GetInstance().GetSeasonRewardChestId(rank);
        GameObject borderObj = UIBaseManager.PushANewBorder("ChestAndCard/LeagueChestView", null, BorderShowMode.scaleUp);
        ChestAwardView awardShow = borderObj.GetComponent<ChestAwardView>();
        awardShow.Init(chestId, GameDataManager.GetMultiStage());
    }


    private void ShowRewadGold()
    {
        int goldNum = LeagueLevDataManager.GetInstance().GetSeasonGoldReward(rank);
        
        GameObject borderObj = UIBaseManager.PushANewBorder("ChestAndCard/LeagueGoldAward", null, BorderShowMode.scaleUp);
        GoldRewardView goldBorder = borderObj.GetComponent<GoldRewardView>();

        goldBorder.Init(goldNum, false);
    }


    public void ClickBtnBtnAwardBegan()
    {
        UIBaseManager.MakeBtnScale(btnAward,true);
    }

    public void ClickBtnBtnAwardCancle()
    {
        UIBaseManager.MakeBtnScale(btnAward, false);
    }


}
