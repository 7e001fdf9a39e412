/*
 * For levels whose bridleMoveType is bottleMXN, reads the level's special target data to decide
 * whether to keep showing a randomly picked bottle type on the gift icon and whether to keep
 * changing bottles on the BottleTargetGroup. If neither is enabled, the object deactivates itself
 * in Start. Both loops are coroutines that reschedule themselves: they act only while the main
 * target movement is timing and not force-stopped, and otherwise check again every 0.5 seconds.
 * Start must cache gameControl and the child references before any coroutine runs. The public
 * ShowHitError methods flash error feedback on the same children.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BottleChange : MonoBehaviour
{
    public GameUiBaseManager gameUiManager;
    /// <summary>
    /// Stays 0 until the first indicate, then holds 1 to 3, matching the sprite on the gift icon.
    /// </summary>
    public int curIndicateType = 0;
    GameControl gameControl;
    GameObject change;
    Image imgGift;
    Image errorFlag;
    public bool isChange = false;
    public bool isIndicate = false;
    /// <summary>
    /// Defaults of 3 seconds are replaced from the special target data only when the matching
    /// feature is enabled.
    /// </summary>
    float indicateInterval = 3f;
    float changeInterval = 3f;
    public GameObject followProm;

    void Start()
    {
        // Both checks run before gameUiManager is touched, so a disabled instance never reads
        // gameControl or searches for its children.
        isIndicate = CheckOpenIndicate();
        isChange = CheckChange();
        if (isIndicate == false && isChange == false)
        {
            gameObject.SetActive(false);
            return;
        }
        gameControl = gameUiManager.gameControl;
        change = transform.Find("btmGift").Find("change").gameObject;
        imgGift = transform.Find("btmGift").Find("imgGift").GetComponent<Image>();
        errorFlag = transform.Find("btmGift").Find("errorFlag").GetComponent<Image>();

        if (isIndicate == true)
        {
            // The argument is evaluated now, so an indicateInterval of 0 or less gives a single
            // indicate after 1.5 seconds and no repeats.
            StartCoroutine(ChangeBottleIndicateDelay(1.5f, IsIndicateChangeSelf()));
            if (followProm != null)
            {
                StartCoroutine(PromFollowMe(2f));
            }
        }
        else
        {
            transform.Find("btmGift").gameObject.SetActive(false);
            if (followProm != null)
            {
                followProm.gameObject.SetActive(false);
            }
        }

        if (isChange == true)
        {
            StartCoroutine(ChangeBottleDelay(1f));
        }
    }

    bool CheckChange()
    {
        if (GameDataManager.GetGameLevData().bridleMoveType == TargetType.bottleMXN)
        {
            SpecicalTargetData sp = SpecicalTargetsData.GetSpecialData(TargetType.bottleMXN, GameDataManager.GetGameLevData().specId);
            if (sp.isChange == 1)
            {
                changeInterval = sp.changeInterval;
                // Clamps the period, so a configured 0.4 becomes 1 and bottles change at most once
                // per second.
                if (changeInterval < 1f)
                {
                    changeInterval = 1f;
                }
                return true;
            }
        }
        return false;
    }

    bool CheckOpenIndicate()
    {
        if (GameDataManager.GetGameLevData().bridleMoveType == TargetType.bottleMXN)
        {
            SpecicalTargetData sp = SpecicalTargetsData.GetSpecialData(TargetType.bottleMXN, GameDataManager.GetGameLevData().specId);
            if (sp.indicate == 0)
            {
                return false;
            }
            // Unlike changeInterval this is not clamped; a value of 0 or less turns off repeating
            // through IsIndicateChangeSelf.
            indicateInterval = sp.indicateInterval;
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsIndicateChangeSelf()
    {
        if (indicateInterval <= 0)
        {
            return false;
        }
        return true;
    }

    public IEnumerator ChangeBottleIndicateDelay(float delay, bool isChangeSelf = false)
    {
        yield return new WaitForSeconds(delay);
        if (isChangeSelf == true)
        {
            ChangeIndicateSelf();
        }
        else
        {
            ChangeBottleIndicate();
        }
    }
    void ChangeIndicateSelf()
    {
        bool isCondition = false;
        // When movement is active the next indicate follows after indicateInterval; otherwise the
        // check is retried 0.5 seconds later.
        if (gameControl.targetsControl.GetMainTargetMovement().isTiming == true && gameControl.targetsControl.GetMainTargetMovement().isStopForce == false)
        {
            ChangeBottleIndicate();
            StartCoroutine(ChangeBottleIndicateDelay(indicateInterval, true));
            isCondition = true;
        }
        if (isCondition == false)
        {
            StartCoroutine(ChangeBottleIndicateDelay(0.5f, true));
        }
    }
    void ChangeBottleIndicate()
    {
        // The integer overload excludes the upper bound, so the result is 1, 2 or 3, cast to
        // BottleTargetType.
        curIndicateType = UnityEngine.Random.Range(1, 4);
        string uiPath = UIBaseManager.GetUiSpritePath(SpecicalTargetsData.GetBottleName((BottleTargetType)curIndicateType));
        // The change effect shows for 1.5 seconds, while the gift image is hidden and reappears
        // 0.15 seconds later with the new sprite and a sound.
        change.gameObject.SetActive(true);
        StartCoroutine(UIBaseManager.HideObjDelay(1.5f, change));
        imgGift.gameObject.SetActive(false);
        StartCoroutine(ShowIndicateChange(uiPath, 0.15f));
    }
    IEnumerator ShowIndicateChange(string path, float delay)
    {
        yield return new WaitForSeconds(delay);
        MusicManager.PlaySoundWithEvent(SoundEvent.changegift);
        imgGift.gameObject.SetActive(true);
        imgGift.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    public void ShowHitErrorBottle()
    {
        errorFlag.gameObject.SetActive(true);
        StartCoroutine(UIBaseManager.HideObjDelay(1.5f, errorFlag.gameObject));
    }

    IEnumerator ChangeBottleDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Once the game is after finish, no further change is scheduled and the loop ends.
        if (gameControl.isAfterFinish == false)
        {
            bool isCondition = false;
            // Calls ChangeBottle through a cast to BottleTargetGroup, then waits changeInterval;
            // while movement is inactive it retries every 0.5 seconds.
            if (gameControl.targetsControl.GetMainTargetMovement().isTiming == true && gameControl.targetsControl.GetMainTargetMovement().isStopForce == false)
            {
                (gameControl.bridleManager as BottleTargetGroup).ChangeBottle();
                StartCoroutine(ChangeBottleDelay(changeInterval));
                isCondition = true;
            }
            if (isCondition == false)
            {
                StartCoroutine(ChangeBottleDelay(0.5f));
            }
        }
    }

    public void ShowHitErrorGift()
    {
        errorFlag.gameObject.SetActive(true);
        StartCoroutine(UIBaseManager.HideObjDelay(1.5f, errorFlag.gameObject));
        transform.Find("imgProm").gameObject.SetActive(true);
        StartCoroutine(UIBaseManager.HideObjDelay(1.5f, transform.Find("imgProm").gameObject));
        // Each loop scales up to 1.25 in 0.3 seconds and back in 0.3 seconds; two loops give a 1.2
        // second pulse.
        Tween t1 = transform.GetComponent<Image>().rectTransform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.3f);
        Tween t2 = transform.GetComponent<Image>().rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(t1);
        mySequence.Append(t2);
        mySequence.SetLoops(2);
    }

    IEnumerator PromFollowMe(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The move and the hiding of followProm both take 1 second, so followProm disappears as
        // this object reaches its local origin.
        transform.DOLocalMove(Vector3.zero, 1f);
        StartCoroutine(UIBaseManager.HideObjDelay(1f, followProm.gameObject));
    }
}
