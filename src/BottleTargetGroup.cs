/*
 * Spawns and tracks the bottles on a shelf. Start reads the level's bottle layout: fixed mode
 * fills rows of slots once, and change mode leaves a single empty row for ChangeBottle to fill.
 * giftsFlag keeps one entry per slot position in a row, holding 0 for empty or the bottle's colour
 * type. BottleTarget hits, the hide animation and the refill check all read or write it.
 * ChangeBottle shrinks away the current bottles, waits until every flag is cleared, then grows
 * three new random bottles in distinct slots.
 */
using UnityEngine;
using System.Collections;

public class BottleTargetGroup : BridleManager
{
    public int curIndicateType;

    /// <summary>
    /// Indexed by slot position within a row, so bottles at the same position in different rows
    /// share one entry.
    /// </summary>
    System.Collections.Generic.List<int> giftsFlag;

    void Awake()
    {
        Init();
    }

    protected override void Init()
    {
        giftsFlag = new System.Collections.Generic.List<int>();
        shooters = new System.Collections.ArrayList();
        // Unlike the balloon group, this group uses its parent object as the bridle frame.
        bridleFrame = this.transform.parent.gameObject;
               
        GameSenceInitor gameMgr = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        gameController = gameMgr.gameController;
        gameControl = gameController.GetComponent<GameControl>();            
        isVibrating = false;
        hitCount = 0;
    }

    void Start()
    {
        SpecicalTargetData targetData = SpecicalTargetsData.GetSpecialData(TargetType.bottlePlat, GameDataManager.GetGameLevData().specId);
        // isChange 0 means a fixed layout; any other value means ChangeBottle deals the bottles
        // later.
        if (targetData.isChange == 0)
        {
            InitForNoChangeMode(targetData);
        }
        else
        {
            InitForChangeMode(targetData);
        }      
    }

    void InitForNoChangeMode(SpecicalTargetData targetData)
    {
        string name = "target/bottleRow" + targetData.childArray;
        int giftCount = 0;
        for (int i = 0; i < targetData.rowCount; i++)
        {
            GameObject bottleRow = ResourceManager.CreateGameObj(name);
            bottleRow.transform.SetParent(transform, false);
            // Rows step 28 units along local z, so three rows sit at 0, 28 and 56.
            bottleRow.transform.localPosition = new Vector3(0, 0, 28 * i);
            giftCount = bottleRow.transform.childCount;
            
            // The flags are sized once, from the first row.
            if (i == 0)
            {
                for (int n = 0; n < bottleRow.transform.childCount; n++)
                {
                    giftsFlag.Add(0);
                }   
            }

            for (int n = 0; n < bottleRow.transform.childCount; n++)
            {             
                CreateABottle(i, n, targetData.arrayType);
            }
        }
        // giftCount is the slot count of the last row, not the total over all rows.
        SetPrize(giftCount);       
    }

    void SetPrize(int giftCount)
    {
        if (GameDataManager.gameMode == GameMode.drawPrize)
        {
            gameControl.gameDrawPrize.Init(giftCount, gameControl);
        }
    }

    void InitForChangeMode(SpecicalTargetData targetData)
    {
        string name = "target/bottleRow" + targetData.childArray;
        GameObject bottleRow = ResourceManager.CreateGameObj(name);
        bottleRow.transform.SetParent(transform, false);
        bottleRow.transform.localPosition = new Vector3(0, 0, 0);
        // The flags start at 0, so the row stays empty until ChangeBottle fills it.
        for (int n = 0; n < bottleRow.transform.childCount; n++)
        {
            giftsFlag.Add(0);
        }  
    }

    void CreateABottoleRegular(int rowNum, int offsetNum)
    {
        // Colours cycle by slot: slots 0, 1, 2 and 3 get types 1, 2, 3 and 1, and every regular
        // bottle uses size tier 1.
        int type = offsetNum % 3 + 1;
        int scoreNum = 1;
        GameObject bottle = SpecicalTargetsData.CreateNewBottle((BottleTargetType)type);
        Transform row = transform.GetChild(rowNum);
        Transform offset = row.transform.GetChild(offsetNum);
        // If no bottle prefab is returned, the slot's flag is left as it was.
        if (bottle != null)
        {
            bottle.transform.SetParent(offset, false);
            bottle.transform.localPosition = new Vector3(0f, 0f, 0f);
            bottle.transform.GetComponent<BottleTarget>().Init(gameControl, this, (BottleTargetType)type, scoreNum, offsetNum);
            giftsFlag[offsetNum] = type;
        }
    }

    void CreateABottoleRandom(int rowNum, int offsetNum, bool isHide = false)
    {
        // Integer Random.Range excludes the upper bound, so the colour and the size tier are each
        // 1 to 3.
        int type = Random.Range(1, 4);
        int scoreNum = Random.Range(1, 4);
        GameObject bottle = SpecicalTargetsData.CreateNewBottle((BottleTargetType)type);
        Transform row = transform.GetChild(rowNum);
        Transform offset = row.transform.GetChild(offsetNum);
        if (bottle != null)
        {
            bottle.transform.SetParent(offset, false);
            bottle.transform.localPosition = new Vector3(0f, 0f, 0f);
            bottle.transform.GetComponent<BottleTarget>().Init(gameControl, this, (BottleTargetType)type, scoreNum, offsetNum);
            giftsFlag[offsetNum] = type;
            if (isHide)
            {
                // A zero y scale keeps the bottle flat until ShowBottleDelay grows it.
                bottle.transform.localScale = new Vector3(GameConfig.bottleScale, 0.0f, GameConfig.bottleScale);
            }
        }
    }

    void CreateABottle(int rowNum, int offsetNum, TargetArrayType arrayType)
    {
        if (arrayType == TargetArrayType.random)
        {
            CreateABottoleRandom(rowNum, offsetNum);
        }
        else
        {
            CreateABottoleRegular(rowNum, offsetNum);
        }
    }

    /// <summary>
    /// Starts shrinking every occupied slot, then starts a refill that waits for all flags to
    /// clear.
    /// </summary>
    public void ChangeBottle()
    {
        HideAndRemoveBottles();
        StartCoroutine(GeneralBitchBottleRandom(0.2f));
    }

    void HideAndRemoveBottles()
    {
        for (int i = 0; i < giftsFlag.Count; i++)
        {
            if (giftsFlag[i] > 0)
            {
                StartCoroutine(HideBottleDelay(0.0f, i));
            }
        }
    }

    /// <summary>
    /// Waits 0.2 seconds, then checks again every 0.05 seconds until every slot is empty. It then
    /// picks three distinct slots in row 0 and grows new bottles there. Row 0 needs at least three
    /// slots, or the picking loop never ends.
    /// </summary>
    System.Collections.IEnumerator GeneralBitchBottleRandom(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (CheckCanGeneralNewBitchBottles())
        {
            SpecicalTargetData targetData = SpecicalTargetsData.GetSpecialData(TargetType.gift, GameDataManager.GetGameLevData().specId);
            System.Collections.Generic.List<int> newPosInd = new System.Collections.Generic.List<int>();
            while (newPosInd.Count < 3)
            {
                int pos = Random.Range(0, giftsFlag.Count);
                if (newPosInd.IndexOf(pos) < 0)
                {
                    newPosInd.Add(pos);
                }
            }
            for (int i = 0; i < newPosInd.Count; i++)
            {
                CreateABottoleRandom(0, newPosInd[i], true);
            }

            ShowBitchBottle(0f);
        }
        else
        {
            StartCoroutine(GeneralBitchBottleRandom(0.05f));
        }
    }

    void ShowBitchBottle(float delay)
    {
        for (int i = 0; i < giftsFlag.Count; i++)
        {
            if (giftsFlag[i] > 0)
            {
                StartCoroutine(ShowBottleDelay(delay, i));
            }
        } 
    }

    bool CheckCanGeneralNewBitchBottles()
    {
        for (int i = 0; i < giftsFlag.Count; i++)
        {
            if (giftsFlag[i] > 0)
            {
                return false;
            }
        }
        return true;
    }

    System.Collections.IEnumerator ShowBottleDelay(float delay, int pos)
    {
        yield return new WaitForSeconds(delay);
        Transform bottleRow = this.transform.GetChild(0);
        // Expects the bottle to be the last child of its slot in row 0.
        Transform slot = bottleRow.GetChild(pos);
        GameObject bottle = slot.GetChild(slot.childCount - 1).gameObject;
        float lastShowTime = 0f;
        float showTime = 0.2f;
        bool isShowOver = false;
        // Grows the y scale from 0 to bottleScale over 0.2 seconds, so after 0.1 seconds it is
        // half of bottleScale. The time is clamped so the last frame lands exactly on full height.
        while (!isShowOver)
        {
            lastShowTime += Time.deltaTime;
            if (lastShowTime > showTime)
            {
                isShowOver = true;
                lastShowTime = showTime;
            }

            Vector3 scale = new Vector3(GameConfig.bottleScale, GameConfig.bottleScale * Mathf.Lerp(0f, 1f, lastShowTime / showTime), GameConfig.bottleScale);
            bottle.transform.localScale = scale;
            yield return null;
        }
    }

    /// <summary>
    /// Shrinks the bottle the same way, then destroys it and clears its flag; clearing the flag is
    /// what lets the refill in GeneralBitchBottleRandom go ahead.
    /// </summary>
    System.Collections.IEnumerator HideBottleDelay(float delay, int pos)
    {
        yield return new WaitForSeconds(delay);
        Transform bottleRow = this.transform.GetChild(0);
        Transform slot = bottleRow.GetChild(pos);
        GameObject bottle = slot.GetChild(slot.childCount - 1).gameObject;
        Debug.LogWarning("HideBottleDelay pos=" + pos);
        float lastShowTime = 0f;
        float showTime = 0.2f;
        bool isShowOver = false;
        while (!isShowOver)
        {
            lastShowTime += Time.deltaTime;
            if (lastShowTime > showTime)
            {
                isShowOver = true;
                lastShowTime = showTime;
            }

            Vector3 scale = new Vector3(GameConfig.bottleScale, Mathf.Lerp(GameConfig.bottleScale, 0f, lastShowTime / showTime), GameConfig.bottleScale);
            bottle.transform.localScale = scale;
            yield return null;
        }
        Destroy(bottle);
        RemoveGiftAtPos(pos);
    }

    public void AddGiftAtPos(int pos, int type)
    {
        giftsFlag[pos] = type;
    }

    public void RemoveGiftAtPos(int pos)
    {
        giftsFlag[pos] = 0;
    }

    /// <summary>
    /// Counts the slots whose flag is non-zero, that is, the positions holding a bottle.
    /// </summary>
    public int GetGiftCountOnTheTable()
    {
        int count = 0;
        for (int i = 0; i < giftsFlag.Count; i++)
        {
            if (giftsFlag[i] > 0)
            {
                count++;
            }
        }
        return count;
    }
}
