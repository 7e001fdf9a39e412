/*
 * Level selection for the rush mode: LoadItems builds one card per rush data entry, ClickItemBtn
 * turns the slider index into RushDataManager.curLevel and either opens the coins-not-enough
 * border or matches, and MatchGame orders players and moves to the cvsRushMatch canvas. The
 * lastGameLev value set in ResetLastPlayLevel is what ScroolToItemDelay scrolls to, and the
 * isBanBack and isViewAdv flags, cleared on each enable, block the Escape key.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RushSelectUi : ClassicSleceUI
{
    #region UiBaseManager

    void OnEnable()
    {
        isBanBack = false;
        isViewAdv = false;
        if(!isInit)
        {
            StartProc();
            isInit = true;
        }
        else
        {
            OnEnableProc();
        }
        // CheckPop runs on every enable, after either the first-time or the repeat setup.
        CheckPop();
    }

    void OnDisable()
    {
        UIBaseManager.OnDisableProc();
    }

    void Update()
    {
        UpdateProc();
    }

    protected override void UpdateProc()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while back is banned or an advert is showing; otherwise
            // UIBaseManager.EspaseProc handles it.
            if(isBanBack)
            {
                return;
            }
            if(isViewAdv)
            {
                return;
            }
            UIBaseManager.EspaseProc();
        }
    }
    #endregion

    protected override void LoadItems()
    {
        if(imgContent.transform.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed and the loop
            // reaches every old card.
            for(int i = 0 ; i < imgContent.transform.childCount ; i++)
            {
                Destroy(imgContent.transform.GetChild(i).gameObject);
            }
        }
        // AddSelectBolck runs once before and once after the loop, so the level cards sit between
        // the results of those two calls.
        AddSelectBolck();
        List<RushData> rushDatas = RushDataManager.GetRushDatas();
        for(int i = 0 ; i < rushDatas.Count ; i++)
        {
            // Card indices run from 1 through Count.
            LoadItem(i+1);    
        }
        AddSelectBolck();
    }

    protected override void LoadItem(int index)
    {
        RushData rushData = RushDataManager.GetRushData(index);
        RushLevData rushLevData = RushDataManager.GetRushLevelData(index);
        GameObject clItem = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "ClassicItem");
        clItem.transform.SetParent(imgContent.transform,false);
        clItem.GetComponent<ClassicSoloItem>().SetSelectUi(this);
        GameObject palMap = clItem.transform.Find("palMap").gameObject;
        palMap.transform.Find("palFee").Find("txtFee").GetComponent<Text>().text = rushData.fee.ToString();
        // The prize shown is twice the fee, for example 40 gives 80.
        palMap.transform.Find("palPrize").Find("txtAward").GetComponent<Text>().text = (rushData.fee * 2).ToString();
        int curTrophy =GameDataManager.GetMultiTrophy(rushData.stage);
        // Trophy labels read current over stage maximum, for example "12/50", then the win value,
        // then the loss value with a minus sign in front.
        clItem.transform.Find("palMap").Find("palIntegration").Find("txtIntegration").GetComponent<Text>().text = curTrophy+"/"+GameDataManager.GetMultiStageTrophyData(rushData.stage).maxTrophy;
        clItem.transform.Find("palMap").Find("palIntegration").Find("txtWinIntegration").GetComponent<Text>().text = GameDataManager.GetMultiStageTrophyData(rushData.stage).winTrophy.ToString();
        clItem.transform.Find("palMap").Find("palIntegration").Find("txtLoseIntegration").GetComponent<Text>().text = "-"+GameDataManager.GetMultiStageTrophyData(rushData.stage).loseTrophy.ToString();

        //设置地图名字
        string spritePath = UIBaseManager.GetStarUiSpritePath("classicselect/");
        Image mapNameImage = clItem.transform.Find("palMap").Find("imgMapBG").GetComponent<Image>();
        spritePath += rushData.mapPath;
        mapNameImage.overrideSprite = Resources.Load(spritePath, typeof(Sprite)) as Sprite;
        //设置规则
        GameObject palRule = clItem.transform.Find("palRule").gameObject;
        Text txtRule = palRule.transform.Find("Text").GetComponent<Text>();
        txtRule.text = "The player who scores more than their rival in 45 seconds wins the game";
        Text txtFeeDesc = palRule.transform.Find("txtFeeDesc").GetComponent<Text>();
        txtFeeDesc.text = "no rental fee";

        // The rule panel is filled but starts hidden.
        palRule.SetActive(false);
        // Only cards whose prefab has an imgName child get a stage nickname.
        if(palMap.transform.Find("imgName") != null)
        {
            Text txtMapNameDesc = clItem.transform.Find("palMap").Find("imgName").Find("txtName").GetComponent<Text>();
            txtMapNameDesc.text = DescManager.GetInstance().GetStageNickName(rushData.scene);
        }

        //如果玩家历史达到了恒定值设置为可用，否则置为不可用
        if(GameDataManager.IsMutiStageUnlock(rushData.stage))
        {
            clItem.GetComponent<Button>().interactable = true;
            clItem.transform.Find("palMap").Find("palLock").gameObject.SetActive(false);
            clItem.transform.Find("palMap").Find("palFee").gameObject.SetActive(true);
        }
        else
        {
            clItem.GetComponent<Button>().interactable = false;
            clItem.transform.Find("palMap").Find("palLock").gameObject.SetActive(true);
            clItem.transform.Find("palMap").Find("palFee").gameObject.SetActive(false);
            // A locked card hides the fee and shows total trophies over the unlock requirement,
            // for example "120/300".
            clItem.transform.Find("palMap").Find("palLock").Find("txtCond").GetComponent<Text>().text = GameDataManager.GetTotalTrophy()+"/"+GameDataManager.GetMultiStageTrophyData(rushData.stage).unlockTrophy.ToString();
        }
        SetFreeAdvToPlay(clItem.transform, index);
    }

    public override void ClickItemBtn()
    {
		if(isClickingShow)
		{
			return;
		}
        // While the rules are showing, the item press acts as the back button.
        if(isRulling)
        {
            ClickBackBtn();
        }
        else
        {
            int index = sliderControl.index;
            RushData rushData = RushDataManager.GetRushData(index);
            RushDataManager.curLevel = index;
            RushDataManager.SetLastGameLev();
            // curLevel and SetLastGameLev are applied before the gold check, so they take effect
            // even when the border opens; for example 80 gold against a fee of 100 opens it.
            if(GameDataManager.gold < rushData.fee)
            {
                UIBaseManager.PushANewBorder("common/CoinsNotEnoughBorder",null,BorderShowMode.scaleUp,null);
            }
            else
            {
                MatchGame();
            }
        }
    }

    public override void MatchGame()
    {
        RushDataManager.GeneneralPlayOrder();
        UIBaseManager.PushAndGotoCvs("cvsRushMatch", true, false);
    }

    protected override void GotoPlayLev(int stage)
    {
        // Stages are numbered from 1 and curLevel from 0, so stage 3 sets curLevel 2.
        RushDataManager.curLevel = stage-1;
        RushDataManager.GeneneralPlayOrder();
        UIBaseManager.PushAndGotoCvs("cvsRushMatch", true, false);
    }

    public override void ClickRankings()
    {
        GameSDKManager.s_instance.ShowLeaderBorder(0);
    }

    protected override IEnumerator ScroolToItemDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        int toIndex = GetCurLev();
        sliderControl.ItemScrollAndScaleUp(toIndex,true);
    }

    protected override bool IsPlayerMeetTheLevRequest(int lev)
    {
        // Levels up to 2 have no requirement; higher levels pass their stored threshold and this
        // screen to UIBaseManager.CheckMeetEquipLimit.
        if(lev <= 2)
        {
            return true;
        }
        else
        {
            RushData rushData = RushDataManager.GetRushData(lev);
            int threshold = rushData.threshold;
            return UIBaseManager.CheckMeetEquipLimit(threshold,this);
        }
    }

    protected override void ResetLastPlayLevel()
    {
        RushDataManager.lastGameLev = RushDataManager.GetLastPlayIndex();
    }

    protected override int GetCurLev()
    {
        return RushDataManager.lastGameLev;
    }

    public override void SetLev()
    {
        RushDataManager.curLevel = sliderControl.index;
    }

    public override void ViewAdvForGameCallback()
    {
        // After an advert the flag is cleared, the last level is recorded and the match starts
        // without the gold check made in ClickItemBtn.
        isViewAdv = false;
        RushDataManager.SetLastGameLev();
        MatchGame();
    }

    public override int GetGameFee(int stage)
    {
        // The stage is numbered from 1 and the rush data is read at stage minus one, for example
        // stage 2 reads entry 1.
        return RushDataManager.GetRushData(stage-1).fee;
    }
}
