/*
 * Switches a ranking screen between a weekly league panel and a trophies panel and swaps the two
 * tab buttons' sprites to mark the chosen tab. Each enable resets the screen to the weekly tab.
 * Choosing trophies may first send a network request behind a waiting indicator. The panels switch
 * only when that request succeeds; a failure shows a failure border and leaves the weekly panel
 * up. Escape presses are checked each frame and passed to UIBaseManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankUi : MonoBehaviour
{
    /// <summary>
    /// Makes UIBaseManager.UiInit run on the first enable only, not each time the screen is
    /// reopened.
    /// </summary>
    bool isInit;

    public LeagueWeekRankUi leagueWeekRankUi;
    public LeagueThophiesRank leagueThophiesRank;
    public RankType rankType;
    public Button btnMyLeague;
    public Button btnTrophies;

    void OnEnable(){
        if(!isInit){
            isInit = true;
            UIBaseManager.UiInit();
        }

        rankType = RankType.weekWinning;
        leagueWeekRankUi.gameObject.SetActive(true);
        leagueThophiesRank.gameObject.SetActive(false);
        ChangeButtonStatus(btnMyLeague, true);
        ChangeButtonStatus(btnTrophies, false);
    }

    protected void UpdateProc(){
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIBaseManager.EspaseProc();
        }
    }

    void Update()
    {
        UpdateProc();    
    }

    /// <summary>
    /// Picks the selected or unselected sprite by isSelect and loads it from Resources on every
    /// call.
    /// </summary>
    public void ChangeButtonStatus(Button button, bool isSelect){
        string path;
        if(isSelect){
            path = UIBaseManager.GetStarUiSpritePath("public/ty_24");
        }
        else{
            path = UIBaseManager.GetStarUiSpritePath("public/ty_25");
        }
        button.GetComponent<Image>().overrideSprite = Resources.Load (path, typeof(Sprite)) as Sprite;
    }

    public void ClickBtnMyLeague(){
        if(rankType == RankType.weekWinning){
            return;
        }
        rankType = RankType.weekWinning;
        leagueWeekRankUi.gameObject.SetActive(true);
        leagueThophiesRank.gameObject.SetActive(false);
        ChangeButtonStatus(btnMyLeague, true);
        ChangeButtonStatus(btnTrophies, false);
    }
    
    public void ClickBtnTrophiesRank(){
        if(rankType == RankType.trpohiesRank){
            return;
        }
        CheckTrophiesUpdate();
        // The tab sprites switch at once, but rankType changes only once the data is ready, so it
        // still reads weekWinning while a request is pending.
        ChangeButtonStatus(btnMyLeague, false);
        ChangeButtonStatus(btnTrophies, true);
    }

    void CheckTrophiesUpdate(){
        // When no data is needed the switch happens immediately; otherwise it waits for
        // LoadRanksFinish.
        if(LeagueLevDataManager.GetInstance().NeedLoadTrophiesRank()){
            NetManager.GetInstance().SendMsgToWs("qatr", LoadRanksFinish, LoadRanksFailed);
            UIBaseManager.ShowNetWaiting();
        }
        else{
            rankType = RankType.trpohiesRank;
            leagueWeekRankUi.gameObject.SetActive(false);
            leagueThophiesRank.gameObject.SetActive(true);
        }
    }

    void LoadRanksFinish(NetAckData ackData){
        UIBaseManager.OverNetWaiting();
        if(ackData.code == ServerRetCode.success){
            rankType = RankType.trpohiesRank;
            leagueWeekRankUi.gameObject.SetActive(false);
            leagueThophiesRank.gameObject.SetActive(true);
        }
        else{
            // A non-success code takes the same path as a failed request.
            LoadRanksFailed();
        }
    }

    void LoadRanksFailed(){
        UIBaseManager.OverNetWaiting();
        UIBaseManager.PopRankFaileBorder();
    }
}
