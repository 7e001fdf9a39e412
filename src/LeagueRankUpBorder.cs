/*
 * Shows the player's league rank within a five-row window of neighbours, then animates the
 * player's row moving up into place. InitRankUp picks an online or offline fill. Both paths load
 * the league header, set playerRank, find the player's slot with GetSelfIndex, fill the list rows
 * plus the floating row btmPlayerCenterRank, then start PlayRankUp. The animation starts the
 * floating row one slot below the player's and ends by showing the upgrade marker and the OK
 * button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class LeagueRankUpBorder:BorderBase
{
    public Image palPlayerCenterRanks;
    public Image btmPlayerCenterRank;
    public Image btmLeagueInfo;
    public Button btnOk;
    /// <summary>
    /// Set by InitOnline or InitOffLine before GetSelfIndex and the row fillers read it.
    /// </summary>
    protected int playerRank=0;
    public virtual void InitRankUp()
    {
        if(!GameConfig.isOnline)
        {
            InitOffLine();
        }
        else
        {
            InitOnline();
        }
    }

    /// <summary>
    /// Fills the slots with consecutive ranks starting at rank+1. For playerRank 7, selfIndex is 2,
    /// rank is 4 and slots 0 to 4 show ranks 5 to 9. When the loop reaches the player's slot, it
    /// also fills the floating row with that rank's data.
    /// </summary>
    private void InitOnline()
    {
        LoadWeekLeagueInfo();
        playerRank=LeagueLevDataManager.GetInstance().rank;
        int selfIndex=GetSelfIndex();
        int rank=playerRank-selfIndex-1;
        for(int i=rank;i<rank+5;i++)
        {
            if(i-rank==selfIndex)
                ResetMemberItemValueOnline(playerRank,selfIndex,true);
            ResetMemberItemValueOnline(i+1,i-rank,false);
        }
        StartCoroutine(PlayRankUp(selfIndex));
    }
    /// <summary>
    /// Fills the player's slot and the floating row with local player data. Rows above show the
    /// rank they look up. Rows below look up one rank lower than they display: for playerRank 7,
    /// slot 3 reads member rank 7 and shows 8.
    /// </summary>
    private void InitOffLine()
    {
        LoadWeekLeagueInfo();
        playerRank=LeagueLevDataManager.GetInstance().GetPlayerLeagueRank();
        int selfIndex=GetSelfIndex();
        for(int i=0;i<5;i++)
        {
            if(i==selfIndex)
            {
                ResetSelfItemValue(i,false);
                ResetSelfItemValue(i,true);
            }
            else
            {
                int rank=0;
                if(i<selfIndex)
                {
                    rank=playerRank-(selfIndex-i);
                    ResetMemberItemValue(rank,i,0);
                }
                else
                {
                    rank=playerRank+(i-selfIndex)-1;
                    ResetMemberItemValue(rank,i,1);
                }
            }
        }
        StartCoroutine(PlayRankUp(selfIndex));
    }
    /// <summary>
    /// Keeps the player in the middle slot (2), except near the ends of a 20-place table: rank 1
    /// gives 0, rank 2 gives 1, rank 19 gives 3 and rank 20 gives 4.
    /// </summary>
    protected int GetSelfIndex()
    {
        int selfIndex=2;
        if(playerRank<3)
            selfIndex=playerRank-1;
        else if(playerRank>18)
            selfIndex=4-(20-playerRank);
        return selfIndex;
    }
    /// <summary>
    /// Writes the finish-time text once; this method sets no timer to update it.
    /// </summary>
    protected void LoadWeekLeagueInfo()
    {
        btmLeagueInfo.transform.Find("txtLeagueName").GetComponent<Text>().text=LeagueLevDataManager.GetInstance().GetLeagueData().name;
        string spritePath=UIBaseManager.GetStarUiSpritePath("league/"+LeagueLevDataManager.GetInstance().GetLeagueData().icon);
        btmLeagueInfo.transform.Find("imgLev").GetComponent<Image>().sprite=Resources.Load(spritePath,typeof(Sprite)) as Sprite;
        btmLeagueInfo.transform.Find("txtFinishTime").GetComponent<Text>().text=TimeManager.GetInstance().CalCutdownTimeString(LeagueLevDataManager.GetInstance().seasonFinishTime," ");
    }
    /// <summary>
    /// true writes into list slot index; false writes into the floating row and ignores index.
    /// </summary>
    protected void ResetSelfItemValue(int index,bool isShowItem)
    {
        Transform trItem;
        if(isShowItem)
            trItem=palPlayerCenterRanks.transform.GetChild(index);
        else
            trItem=btmPlayerCenterRank.transform;
        trItem.transform.Find("txtRank").GetComponent<Text>().text=playerRank.ToString();
        Transform trHead=trItem.transform.Find("btmHead");
        UIBaseManager.RefreshHeadImage(trHead.transform.Find("imgHead ").GetComponent<Image>(),HeadManager.selfHead,string.Empty,this);
        string spritePathCountry=UIBaseManager.GetUiSpritePath("country/"+CountryManager.GetCountryPath(CountryManager.selectIndex));
        trHead.transform.Find("imgContry").GetComponent<Image>().sprite=Resources.Load(spritePathCountry,typeof(Sprite)) as Sprite;
        trHead.transform.Find("txtName").GetComponent<Text>().text=GameDataManager.GetPlayerName();
        trItem.transform.Find("btmWinnings").Find("txtWeekWinnings").GetComponent<Text>().text=PublicFunction.ConvertNumToScientific(LeagueLevDataManager.GetInstance().playerWeekWinning);
    }
    /// <summary>
    /// Rank data comes from GetRealMemberInfoRank; isShowSelf sends it to the floating row instead
    /// of slot index.
    /// </summary>
    protected void ResetMemberItemValueOnline(int rank,int index,bool isShowSelf=false)
    {
        LeagueMemberInfo minfo=LeagueLevDataManager.GetInstance().GetRealMemberInfoRank(rank);
        Transform trItem;
        if(isShowSelf)
        {
            trItem=btmPlayerCenterRank.transform;
        }
        else
        {
            trItem=palPlayerCenterRanks.transform.GetChild(index);
        }
        trItem.transform.Find("txtRank").GetComponent<Text>().text=rank.ToString();
        Transform trHead=trItem.transform.Find("btmHead");
        UIBaseManager.RefreshHeadImage(trHead.transform.Find("imgHead ").GetComponent<Image>(),minfo.head,string.Empty,this);
        string spritePathCountry=UIBaseManager.GetUiSpritePath("country/"+CountryManager.GetCountryPath(minfo.country));
        trHead.transform.Find("imgContry").GetComponent<Image>().sprite=Resources.Load(spritePathCountry,typeof(Sprite)) as Sprite;
        trHead.transform.Find("txtName").GetComponent<Text>().text=minfo.name;
        trItem.transform.Find("btmWinnings").Find("txtWeekWinnings").GetComponent<Text>().text=PublicFunction.ConvertNumToScientific(minfo.winning);
    }
    /// <summary>
    /// offset changes only the displayed number, not the rank used for the lookup.
    /// </summary>
    protected void ResetMemberItemValue(int rank,int index,int offset)
    {
        LeagueMemberInfo minfo=LeagueLevDataManager.GetInstance().GetMemberInfoByRank(rank);
        Transform trItem=palPlayerCenterRanks.transform.GetChild(index);
        trItem.transform.Find("txtRank").GetComponent<Text>().text=(rank+offset).ToString();
        Transform trHead=trItem.transform.Find("btmHead");
        UIBaseManager.RefreshHeadImage(trHead.transform.Find("imgHead ").GetComponent<Image>(),minfo.head,string.Empty,this);
        string spritePathCountry=UIBaseManager.GetUiSpritePath("country/"+CountryManager.GetCountryPath(minfo.country));
        trHead.transform.Find("imgContry").GetComponent<Image>().sprite=Resources.Load(spritePathCountry,typeof(Sprite)) as Sprite;
        trHead.transform.Find("txtName").GetComponent<Text>().text=minfo.name;
        trItem.transform.Find("btmWinnings").Find("txtWeekWinnings").GetComponent<Text>().text=PublicFunction.ConvertNumToScientific(minfo.winning);
    }
    #region button event
    public void ClickBtnOk()
    {
        UIBaseManager.PopRemoveABorder();
    }
    public void ClickBtnOkBegan()
    {
        UIBaseManager.MakeBtnScale(btnOk,true);
    }
    public void ClickBtnOkCancel()
    {
        UIBaseManager.MakeBtnScale(btnOk,false);
    }
    #endregion
    /// <summary>
    /// Waits one frame before reading slot positions, then places the floating row on the slot
    /// below the player's. When the player is in slot 4 there is no slot below, so nothing moves
    /// and this coroutine does not show the OK button.
    /// </summary>
    private IEnumerator PlayRankUp(int playerIndex)
    {
        yield return null;
        if(playerIndex<4)
        {
            Transform trPos=palPlayerCenterRanks.transform.GetChild(playerIndex+1);
            btmPlayerCenterRank.transform.position=trPos.transform.position;
            StartCoroutine(RankUpStep(0.3f,playerIndex));
        }
    }
    private IEnumerator RankUpStep(float delay,int playerIndex)
    {
        yield return new WaitForSeconds(delay);
        Vector3 targetPos=palPlayerCenterRanks.transform.GetChild(playerIndex).transform.position;
        // The move and the scale are appended, so they run one after the other for 0.6 seconds in
        // total. The 0.8-second wait below outlasts both before the sound and the reveals.
        Tween twMoveUp=btmPlayerCenterRank.rectTransform.DOMoveY(targetPos.y,0.3f);
        Tween twScaleIn=btmPlayerCenterRank.rectTransform.DOScale(1f,0.3f);
        Sequence seq=DOTween.Sequence();
        seq.Append(twMoveUp);
        seq.Append(twScaleIn);
        yield return new WaitForSeconds(0.8f);
        MusicManager.PlaySoundWithEvent(SoundEvent.leagueRankup,-1);
        GameObject itemUpgrade=btmPlayerCenterRank.transform.Find("ItemUpgrade").gameObject;
        itemUpgrade.SetActive(true);
        btnOk.gameObject.SetActive(true);
    }
}
