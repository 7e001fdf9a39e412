/*
 * Sets up the training level map whenever the owning UI calls OnEnableProc. It restores the map
 * and scroll offsets and fills the level buttons in batches of ten spread over time with Invoke.
 * It then scrolls so the highest unlocked level is in view and places a bobbing "you are here"
 * marker on that level's button. Button child index equals level minus one, and levels beyond the
 * child count are skipped. When isNewTraining is set, the marker starts on the previous level and
 * glides to the new one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class TrainLeveBtnManager : MonoBehaviour
{
	public GameObject buttonModel;
    private GameObject offsetReference;

    /// <summary>
    /// loadBitchStart is the next zero-based level index to load. loadBitchCount is the batch size,
    /// shrunk for the final batch.
    /// </summary>
    private int loadBitchStart;
    private int loadBitchCount = 10;

    public TopUiManager topUiManager;
    public ViewAdvForDouble viewAdvForDouble;
    public TranlevUiManager tranlevUiManager;

    public GameObject offsetScrll;
    public GameObject mapBG;
    public GameObject btnLevs;
    public GameObject imgPrecent;

    public Image flagOffset;

    private bool isInit;
    /// <summary>
    /// Captured once from offsetScrll/mapBG. Later enables restore the mapBG field to this
    /// position.
    /// </summary>
    private Vector3 initPosMapBG;

    public void OnEnableProc()
    {
        InitUi();
        ShowLevUnlock();
    }

    void InitUi()
    {
        if (!isInit)
        {
            GameObject MapBG = offsetScrll.transform.Find("mapBG").gameObject;
            initPosMapBG = MapBG.transform.localPosition;
            isInit = true;
        }
        else
        {
            mapBG.transform.localPosition = initPosMapBG;
        }

        // The scroll root goes back to the origin first, because GotoLevPos shifts it relative to
        // its current position.
        offsetScrll.transform.localPosition = new Vector3(0, 0, 0);

        LoadButtonInfosBitch();
        GotoLevPos(GameDataManager.GetUnlockTrainLev());
    }

    void LoadButtonInfosBitch()
    {
        // Both values are reset because the previous run may have shrunk loadBitchCount for its
        // last batch.
        loadBitchStart = 0;
        loadBitchCount = 10;

        LoadButtonsItems();
    }

    void LoadButtonsItems()
    {
        // Example with 25 levels: indices 0–9 are loaded, then 10–19 after 0.05 s, then nLeft 5
        // shrinks the batch to 20–24, and start 25 ≥ 25 stops. With 0 levels nothing loads and the
        // method returns at once.
        int nLeft = GameDataManager.totalTrainLevel - loadBitchStart;
        if (nLeft < loadBitchCount)
        {
            loadBitchCount = nLeft;
        }

        for (int i = loadBitchStart; i < loadBitchStart + loadBitchCount; i++)
        {
            LoadButtonInfo(i);
        }

        loadBitchStart += loadBitchCount;
        if (loadBitchStart >= GameDataManager.totalTrainLevel)
        {
            return;
        }

        // Invoke calls the method by its name string, so renaming LoadButtonsItems stops the later
        // batches without any compile error.
        Invoke("LoadButtonsItems", 0.05f);
    }

    void LoadButtonInfo(int index)
    {
        int lev = index + 1;
        if (lev > btnLevs.transform.childCount)
        {
            return;
        }

        GameObject btnLev = btnLevs.transform.GetChild(lev - 1).gameObject;
        TrainBtn trainBtn = btnLev.transform.GetComponent<TrainBtn>();
        trainBtn.SetTrainLevel(lev, tranlevUiManager);

        // Levels up to the unlocked one are enabled, and the unlocked level itself gets the
        // not-yet-passed look. A starred level's background is map_1a if it has a chest and map_1b
        // otherwise, and its fame sprite is 6 + star, e.g. 3 stars loads pve_fame_9x.
        if (lev <= GameDataManager.GetUnlockTrainLev())
        {
            trainBtn.SetUnlock(true);

            int star = GameDataManager.GetTrainStar(lev);

            if (lev == GameDataManager.GetUnlockTrainLev())
            {
                trainBtn.ShowLevUnlockAndNoPass();
            }

            if (star > 0)
            {
                GameLevData gameLevData = GameDataManager.GetTrainLevData(lev);
                if (gameLevData.chestid > 0)
                {
                    trainBtn.transform.GetComponent<Image>().sprite = Resources.Load(UIBaseManager.GetUiSpritePath("trainmap/map_1a"), typeof(Sprite)) as Sprite;
                }
                else
                {
                    trainBtn.transform.GetComponent<Image>().sprite = Resources.Load(UIBaseManager.GetUiSpritePath("trainmap/map_1b"), typeof(Sprite)) as Sprite;
                }

                Image imgResult = trainBtn.transform.Find("imgResult").GetComponent<Image>();
                imgResult.gameObject.SetActive(true);
                int spriteIndex = 6 + star;
                string reoucesPath = UIBaseManager.GetUiSpritePath("trainmap/pve_fame_") + spriteIndex + "x";
                imgResult.sprite = Resources.Load(reoucesPath, typeof(Sprite)) as Sprite;
            }
        }
        else
        {
            trainBtn.SetUnlock(false);
        }
    }

    void GotoLevPos(int lev)
    {
        // The level is clamped to the child count. The world Y values of the scroll root and the
        // button are divided by screenScale.y, their difference is taken, and the root is lowered
        // by that amount scaled back. Example: root at 0 and button at 600 lowers the root to
        // −600, so the button sits where the root was. A button below the root gives a negative
        // offset, clamped to 0, so no move.
        GameObject offsetGo = btnLevs.transform.GetChild(Mathf.Min(lev, btnLevs.transform.childCount) - 1).gameObject;
        Vector3 refPos = offsetScrll.transform.position;
        Vector3 itemPos = offsetGo.transform.position;
        Vector3 localPos = offsetGo.transform.localPosition;

        float offsetYScreen = refPos.y / GameDataManager.screenScale.y;
        float itemYScreen = itemPos.y / GameDataManager.screenScale.y;
        float offset = itemYScreen - offsetYScreen;
        if (offset < 0)
        {
            offset = 0;
        }

        refPos.y -= offset * GameDataManager.screenScale.y;
        offsetScrll.transform.position = refPos;
    }

    void ShowLevUnlock()
    {
        int unlockLev = GameDataManager.GetUnlockTrainLev();

        // Reaches the button container by path under this object rather than through the btnLevs
        // field.
        GameObject bgGo = base.transform.Find("offsetScrll").Find("mapBG").gameObject;

        flagOffset.gameObject.SetActive(true);
        Image headImg = flagOffset.transform.Find("flagNopass").Find("imgHead").GetComponent<Image>();
        // Uses the local head image unless the Google head option is on. In that case the image is
        // refreshed only while logged in.
        if (!GameConfig.isUseGoogleHead)
        {
            UIBaseManager.RefreshHeadImage(headImg, HeadManager.selfHead);
        }
        else
        {
            if (GameSDKManager.s_instance.GetGoogleLoginStatus())
                UIBaseManager.RefreshGoogleHeadImage(headImg, TextrueIndex.selfHead);
        }
        
        GameObject MapLevel = bgGo.transform.Find("btnLevs").gameObject;

        int lastLev;
        // lastLev is the previous level, or the same level when unlockLev is 1 or less, so the
        // glide then has no distance.
        if (unlockLev <= 1)
        {
            lastLev = unlockLev;
        }
        else
        {
            lastLev = unlockLev - 1;
        }

        GameObject levBtnGo = MapLevel.transform.GetChild(Mathf.Min(unlockLev, MapLevel.transform.childCount) - 1).gameObject;
        GameObject levLastBtnGo = MapLevel.transform.GetChild(Mathf.Min(lastLev, MapLevel.transform.childCount) - 1).gameObject;

        if (GameDataManager.isNewTraining)
        {
            // The marker is placed on the previous button, then reparented to the new one with its
            // world position kept, and moved to local zero over 1 s. Starting the bob at 1.2 s
            // lets that glide finish, so the bob's base Y is the button's own position.
            flagOffset.transform.SetParent(levLastBtnGo.transform, false);
            flagOffset.transform.localPosition = new Vector3(0, 0, 0);

            StartCoroutine(FlagOffsetMoveToDelay(0, levBtnGo));
            StartCoroutine(ShowYourAreHere(1.2f, flagOffset.gameObject));
        }
        else
        {
            flagOffset.transform.SetParent(levBtnGo.transform, false);
            flagOffset.transform.localPosition = new Vector3(0, 0, 0);

            StartCoroutine(ShowYourAreHere(0.2f, flagOffset.gameObject));
        }
    }

    IEnumerator FlagOffsetMoveToDelay(float delay, GameObject father)
    {
        yield return new WaitForSeconds(delay);
        flagOffset.transform.SetParent(father.transform, true);
        UIBaseManager.LocalMoveTo(flagOffset.gameObject, new Vector3(0, 0, 0), 1.0f, Ease.Linear);
    }

    IEnumerator ShowYourAreHere(float delay, GameObject flagOffset)
    {
        yield return new WaitForSeconds(delay);

        // Captures the current local Y as the rest point: the marker rises 10 units in 0.5 s
        // (OutQuad) and falls back in 0.5 s (InQuad). With 10000 loops this runs about 10000 s.
        Vector3 pos = flagOffset.transform.localPosition;
        float upY = pos.y + 10f;
        float downY = pos.y;

        Image flagNopass = flagOffset.GetComponent<Image>();
        flagNopass.gameObject.SetActive(true);

        Sequence mySequence = DOTween.Sequence();

        Tween tweenImgYouAreHereUp = flagNopass.transform.DOLocalMoveY(upY, 0.5f).SetEase(Ease.OutQuad);
        Tween tweenImgYouAreHereDown = flagNopass.transform.DOLocalMoveY(downY, 0.5f).SetEase(Ease.InQuad);
        mySequence.Append(tweenImgYouAreHereUp);
        mySequence.Append(tweenImgYouAreHereDown);
        mySequence.SetLoops(10000);
    }

    /// <summary>
    /// After the delay, plays the reward sound, swaps in the opened-chest sprite and turns on its
    /// glow particle child.
    /// </summary>
    IEnumerator ChestOpenEvent(float delay, Image chest, int chestid)
    {
        yield return new WaitForSeconds(delay);

        MusicManager.PlaySoundWithEvent(SoundEvent.reward);

        chest.sprite = Resources.Load(UIBaseManager.GetUiSpritePath("trainmap/map_baox_2"), typeof(Sprite)) as Sprite;
        GameObject chestParticle = chest.transform.Find("tx_gkn_hqjbfaguang").gameObject;

        chestParticle.SetActive(true);
    }

    IEnumerator ShowAwardCountDelay(float delay, GameObject chest, AwardType Type, int award)
    {
        yield return new WaitForSeconds(delay);

        // The award popup starts 120 units right of the chest, rises 75 units and is destroyed
        // after 1.5 s.
        Vector3 initPos = new Vector3(120f, 0, 0);
        Image btmTicket = UIBaseManager.AwardPromMoveUp(chest.transform, 75.0f, Type, award, initPos);

        UIBaseManager.DestroyObjDelay(1.5f, btmTicket.gameObject);
    }

    IEnumerator AwardDelay(float delay, GameObject srcObj, GameObject targetObj)
    {
        yield return new WaitForSeconds(delay);

        UIBaseManager.FlyToTargetObj(srcObj, targetObj, this);
    }
}
