/*
 * Tracks an excitement gauge that rises or falls with each shot's score and starts a timed burst
 * once it fills. Callers pass scores to RefreshExcetingPercentWithScore, which picks a difficulty
 * table, updates excetingPrecent and animates the pre-add and add sliders. When the gauge reaches
 * 1.0, GotoExceting resets it, fills the burst slider and starts the flicker overlay. Each frame,
 * Update drains excetingValue and counts down curExcetingTime until GotoCalm hides the burst
 * visuals. Start must run before any score arrives, because it looks up the sliders the other
 * methods write to.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class ExcetingUi : MonoBehaviour {
    /// <summary>
    /// Overlay shown only during a burst; ShowSpeedBurst fades its alpha for as long as
    /// IsInExceting is true.
    /// </summary>
    public Image imgExceting;

    /// <summary>
    /// Jumps straight to the new gauge value while sldAddExceting animates toward it, so the gap
    /// between the two bars shows the latest change.
    /// </summary>
    private Slider sldPreAddExceting;
    private Slider sldAddExceting;
    /// <summary>
    /// Displays the draining burst meter excetingValue.
    /// </summary>
    private Slider sldExceting;
    /// <summary>
    /// Holds the txtTime label with the remaining burst seconds; it is visible only between
    /// GotoExceting and GotoCalm.
    /// </summary>
    private Image imgExcetingTime;

    /// <summary>
    /// Gauge fill earned from shot scores, kept in 0..1 by the Cal methods; reaching 1 triggers a
    /// burst and resets it to 0.
    /// </summary>
    public float excetingPrecent;
    /// <summary>
    /// Burst meter, set to 1 on entering a burst and drained in RefreshExceting; the burst ends
    /// when it reaches 0.
    /// </summary>
    public float excetingValue;
    /// <summary>
    /// Burst duration in seconds shown on the timer, computed once in Start.
    /// </summary>
    private float maxLastTime;

    //variable for exceting change

    private float curExcetingTime;

    // Use this for initialization
    void Start () {
        excetingPrecent = 0.0f;
        excetingValue = 0.0f;

        // The timer length is the configured base plus the sight's effect, but only when the
        // equipped sight has the increaseBurst characteristic.
        maxLastTime = GameConfig.maxExcetingTime;
        EquipData sightEquip = EquipDataManager.GetCurEquipData(EquipType.sight);
        if(sightEquip.chrct == EquipCharacteristic.increaseBurst)
        {
            maxLastTime += EquipDataManager.GetEquipChrctEffect(sightEquip);
        }

        //time static
        curExcetingTime = 0.0f;

        //show
        imgExceting.gameObject.SetActive(false);

        //base image control
        sldPreAddExceting = transform.Find("scaleExciting").Find("sldPreIncreaceExceting").GetComponent<Slider>();
        // All three bars start empty so the first score animates up from zero.
        sldPreAddExceting.value = 0.0f;
        sldAddExceting = transform.Find("scaleExciting").Find("sldAddExceting").GetComponent<Slider>();
        sldAddExceting.value = 0.0f;
        sldExceting = transform.Find("scaleExciting").Find("sldExceting").GetComponent<Slider>();
        sldExceting.value = 0.0f;
        imgExcetingTime = transform.Find("imgTime").GetComponent<Image>();
        // The timer label stays hidden until a burst begins.
        imgExcetingTime.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
        // Draining runs every frame, so a burst counts down even when no scores arrive.
        RefreshExceting();
    }

    public void ShowExceting()
    {
        this.gameObject.SetActive(true);
    }

    public void HideExceting()
    {
        this.gameObject.SetActive(false);
    }

    //Exceting change
    protected EquipData GetBowData()
    {
        // Classic solo reads the bow slot and every other mode reads the battle bow slot, so the
        // enthusiasm bonus follows the bow used in the current mode.
        if(GameDataManager.gameMode == GameMode.classicsolo)
        {
            return EquipDataManager.GetCurEquipData(EquipType.bow);
        }
        else
        {
            return EquipDataManager.GetCurEquipData(EquipType.battleBow);
        }
    }

    /// <summary>
    /// Maps a score to a gauge change for low difficulty. A score below 1 empties the gauge (−1)
    /// and a score below 8 costs 0.2. The 8, 9 and 10 bands give 0.2, 0.35 and 0.6, and
    /// GameConfig.minBullEye or more gives a full 1.0. For example, 8.5 with a bow enthusiasm of
    /// 0.5 adds 0.2 × 1.5 = 0.3.
    /// </summary>
    protected void CalExcetingPrecentLow(float score)
    {
        float exVal = 0.0f;

        //set effect exceting
        if (score < 1.0f)
        {
            exVal = -1.0f;
        }
        else if (score < 8.0f && score > 0.0f)
        {
            exVal = -0.2f;
        }
        else if (score >= 8.0f && score < 9.0f)
        {
            exVal += 0.2f;
        }
        else if (score >= 9.0f && score < 10.0f)
        {
            exVal += 0.35f;
        }
        else if (score >= 10.0f && score < GameConfig.minBullEye)
        {
            exVal += 0.6f;
        }
        else
        {
            exVal += 1.0f;
        }

        //equipment effect
        EquipData bowData = GetBowData();
        float enthusiasmVal = 1.0f + EquipDataManager.GetEquipPropData(bowData, PropType.enthusiasm);
        // Enthusiasm scales only gains; penalties apply unscaled, so a better bow fills the gauge
        // faster without softening misses.
        if (exVal > 0.0f)
        {
            excetingPrecent = excetingPrecent + exVal * enthusiasmVal;
        }
        else
        {
            excetingPrecent = excetingPrecent + exVal;
        }

        //check range
        if (excetingPrecent < 0.0f)
        {
            excetingPrecent = 0.0f;
        }
        else if (excetingPrecent > 1.0f)
        {
            excetingPrecent = 1.0f;
        }
    }

    /// <summary>
    /// Same flow as the low table with a stricter curve: scores below 7 cost 0.25, the 7, 8, 9 and
    /// 10 bands give 0.15, 0.25, 0.4 and 0.6, and minBullEye or more gives a full 1.0.
    /// </summary>
    protected void CalExcetingPrecentNormal(float score)
    {
        float exVal = 0.0f;
        if (score < 1.0f)
        {
            exVal = -1.0f;
        }
        else if (score < 7.0f && score > 0.0f)
        {
            exVal = -0.25f;
        }
        else if (score >= 7.0f && score < 8.0f)
        {
            exVal = 0.15f;
        }
        else if (score >= 8.0f && score < 9.0f)
        {
            exVal = 0.25f;
        }
        else if (score >= 9.0f && score < 10.0f)
        {
            exVal = 0.4f;
        }
        else if (score >= 10.0f && score < GameConfig.minBullEye)
        {
            exVal = 0.6f;
        }
        else
        {
            exVal = 1.0f;
        }

        //equipment effect
        EquipData bowData = GetBowData();
        float enthusiasmVal = 1.0f + EquipDataManager.GetEquipPropData(bowData, PropType.enthusiasm);
        if (exVal > 0.0f)
        {
            excetingPrecent = excetingPrecent + exVal * enthusiasmVal;
        }
        else
        {
            excetingPrecent = excetingPrecent + exVal;
        }

        //check range
        if (excetingPrecent < 0.0f)
        {
            excetingPrecent = 0.0f;
        }
        else if (excetingPrecent > 1.0f)
        {
            excetingPrecent = 1.0f;
        }
    }

    /// <summary>
    /// Hard table: below 7 costs 0.25 as in normal, but hits pay more per band (0.2, 0.36, 0.45 and
    /// 0.6). A 9.5 with zero enthusiasm moves the gauge from 0.5 to 0.95.
    /// </summary>
    protected void CalExcetingPrecentHard(float score)
    {
        float exVal = 0.0f;
        if (score < 1.0f)
        {
            exVal -= 1.0f;
        }
        else if (score < 7.0f && score > 0.0f)
        {
            exVal -= 0.25f;
        }
        else if (score >= 7.0f && score < 8.0f)
        {
            exVal += 0.2f;
        }
        else if (score >= 8.0f && score < 9.0f)
        {
            exVal += 0.36f;
        }
        else if (score >= 9.0f && score < 10.0f)
        {
            exVal += 0.45f;
        }
        else if (score >= 10.0f && score < GameConfig.minBullEye)
        {
            exVal += 0.6f;
        }
        else
        {
            exVal += 1.0f;
        }

        //equipment effect
        EquipData bowData = GetBowData();
        float enthusiasmVal = 1.0f + EquipDataManager.GetEquipPropData(bowData, PropType.enthusiasm);
        if (exVal > 0.0f)
        {
            excetingPrecent = excetingPrecent + exVal * enthusiasmVal;
        }
        else
        {
            excetingPrecent = excetingPrecent + exVal;
        }

        //check range
        if (excetingPrecent < 0.0f)
        {
            excetingPrecent = 0.0f;
        }
        else if (excetingPrecent > 1.0f)
        {
            excetingPrecent = 1.0f;
        }
    }

    /// <summary>
    /// Entry point for each scored shot. The default is low difficulty, and any value other than
    /// low or normal uses the hard table.
    /// </summary>
    public void RefreshExcetingPercentWithScore(float score, GameDifficult difficulty = GameDifficult.low)
    {
        // Keeps the value from before the change so the add bar can animate from it and a rise can
        // be detected.
        float exciDelt = excetingPrecent;
        if (difficulty == GameDifficult.low)
        {
            CalExcetingPrecentLow(score);
        }
        else if (difficulty == GameDifficult.normal)
        {
            CalExcetingPrecentNormal(score);
        }
        else
        {
            CalExcetingPrecentHard(score);
        }

        // The pre-add bar jumps at once to the new value; the add bar then catches up over time.
        sldPreAddExceting.value = excetingPrecent;

        //exceting check
        if (excetingPrecent >= 1.0f)
        {
            //full exceting
            GotoExceting();
            // GotoExceting has already reset the gauge to 0, so this path starts no add-bar
            // animation.
            ShowExcetingFull();
        }
        else
        {
            // The cheer plays only for a rise; a drop still animates the add bar downward.
            if (excetingPrecent > exciDelt)
            {
                ShowGetSomeExceting();
            }
            StartCoroutine(AddExcetingProcess(exciDelt, excetingPrecent));
        }
    }

    /// <summary>
    /// Over 0.5 s, moves the add bar from the old to the new value, whether the new value is
    /// higher or lower.
    /// </summary>
    IEnumerator AddExcetingProcess(float oldExcetingValue, float newExcetingValue)
    {
        //start value control
        this.sldAddExceting.value = oldExcetingValue;

        float totalLastTime = 0.5f;
        float lastTime = 0.0f;

        // The loop ends once the bar equals the target, which the 0.5 s cap assigns directly. At
        // 0.25 s the bar sits halfway between the old and new values.
        while (this.sldAddExceting.value != newExcetingValue)
        {
            lastTime += Time.deltaTime;

            if (lastTime >= totalLastTime)
            {
                lastTime = totalLastTime;
                this.sldAddExceting.value = newExcetingValue;
                break;
            }

            this.sldAddExceting.value = Mathf.Lerp(oldExcetingValue, newExcetingValue, lastTime / totalLastTime);
            yield return null;
        }
    }

    void ShowGetSomeExceting()
    {
        // The whole panel bobs up 20 units in 0.15 s and back down in 0.25 s.
        Tween twIn = transform.GetComponent<Image>().rectTransform.DOLocalMoveY(20.0f, 0.15f);
        Tween twOut = transform.GetComponent<Image>().rectTransform.DOLocalMoveY(0.0f, 0.25f);
        Sequence sqce = DOTween.Sequence();
        sqce.Append(twIn);
        sqce.Append(twOut);

        Transform goodWordParent = this.transform.Find("goodWords");
        // Random.Range with int arguments excludes the upper bound, so any child index from 0 to
        // childCount − 1 can be picked; goodWords needs at least one child.
        int iRandom = UnityEngine.Random.Range(0, goodWordParent.childCount);
        Text goodWord = goodWordParent.GetChild(iRandom).GetComponent<Text>();
        goodWord.gameObject.SetActive(true);
        // Scaling from zero with OutBack easing makes the word pop, overshooting slightly before
        // it settles at full size.
        goodWord.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        Tween twGoodWord = goodWord.rectTransform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.3f).SetEase(Ease.OutBack);
        StartCoroutine(UIBaseManager.HideObjDelay(1.0f, goodWord.gameObject));
    }

    /// <summary>
    /// Pulses the gauge frame to 1.1×1.25 in 0.15 s and back over 0.5 s, then pops the txtBurst
    /// label from zero scale the same way the cheer words appear.
    /// </summary>
    void ShowExcetingFull()
    {
        //effect
        Tween twScale01 = this.transform.Find("scaleExciting").GetComponent<Image>().rectTransform.DOScale(new Vector3(1.1f, 1.25f, 1.25f), 0.15f);
        Tween twScale02 = this.transform.Find("scaleExciting").GetComponent<Image>().rectTransform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.5f);
        Sequence sqce = DOTween.Sequence();
        sqce.Append(twScale01);
        sqce.Append(twScale02);

        Text txtBurst = this.transform.Find("txtBurst").GetComponent<Text>();
        txtBurst.gameObject.SetActive(true);
        txtBurst.transform.localScale = new Vector3(0, 0, 0);
        Tween twInMarker = txtBurst.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetEase(Ease.OutBack);
        StartCoroutine(UIBaseManager.HideObjDelay(1.0f, txtBurst.gameObject));
    }

    /// <summary>
    /// Fills the burst bar to full within 0.05 s, starting from the gauge value at the moment the
    /// burst began; that is about three frames at 60 fps.
    /// </summary>
    IEnumerator GoExcetProcess(float oldExcetingValue)
    {
        //start value control
        this.sldExceting.value = oldExcetingValue;

        float totalLastTime = 0.05f;
        float lastTime = 0.0f;

        while (this.sldExceting.value <= 1.0f)
        {
            lastTime += Time.deltaTime;

            if (lastTime >= totalLastTime)
            {
                lastTime = totalLastTime;
                this.sldExceting.value = 1.0f;
                break;
            }

            this.sldExceting.value = Mathf.Lerp(oldExcetingValue, 1.0f, lastTime / totalLastTime);
            yield return null;
        }
    }

    private void GotoExceting()
    {
        //exciting switch
        this.excetingValue = 1.0f;
        // curExcetingTime and excetingValue are both set here but drained separately. The timer in
        // txtTime counts down in seconds, while the meter falls at GameConfig.excetingDescUnit per
        // second, and only the meter reaching 0 calls GotoCalm.
        this.curExcetingTime = this.maxLastTime;

        // The coroutine receives the pre-add value before the next lines reset it, so the burst
        // bar starts from where the gauge stood.
        StartCoroutine(GoExcetProcess(sldPreAddExceting.value));

        //reset when move out
        excetingPrecent = 0.0f;
        sldPreAddExceting.value = excetingPrecent;
        sldAddExceting.value = excetingPrecent;

        // Turning burst_status off and then on makes it deactivate and activate again, even if it
        // was still active from an earlier burst.
        this.sldExceting.transform.Find("burst_status").gameObject.SetActive(false);
        this.sldExceting.transform.Find("burst_status").gameObject.SetActive(true);

        //show
        this.imgExcetingTime.gameObject.SetActive(true);
        this.imgExceting.gameObject.SetActive(true);

        //special effect
        StopCoroutine("ShowSpeedBurst");
        // The string-based start pairs with the string-based stop just before it, so a new burst
        // replaces any flicker loop still running instead of adding a second one.
        StartCoroutine("ShowSpeedBurst");

        this.imgExcetingTime.transform.Find("txtTime").GetComponent<Text>().text = this.curExcetingTime.ToString("F1") + "''";

        //play sound
        MusicManager.PlaySoundWithEvent(SoundEvent.excting);

        //add exciting count task
        DailyDataManager.AddCompPercetCount(TaskType.rushBurstCount, 1);
    }

    /// <summary>
    /// Every 0.11 s, fades the overlay over 0.1 s, to a random alpha in 0.7..1 on even steps and
    /// back to 0.5 on odd steps, so the brightness alternates while IsInExceting holds.
    /// </summary>
    IEnumerator ShowSpeedBurst()
    {
        Color color = imgExceting.color;
        color.a = 0.5f;
        imgExceting.color = color;

        int count = 0;
        while (IsInExceting())
        {
            float targetA = 0.5f;
            if (count % 2 == 0)
            {
                targetA = UnityEngine.Random.Range(0.7f, 1.0f);
            }
            Tween twFadeIn = imgExceting.DOFade(targetA, 0.1f);
            count++;
            yield return new WaitForSeconds(0.11f);
        }
    }

    /// <summary>
    /// Clears the burst state and hides its visuals. The flicker loop is stopped here directly,
    /// because resetting curExcetingTime alone would end it only at its next 0.11 s check.
    /// </summary>
    private void GotoCalm()
    {
        excetingValue = 0.0f;
        curExcetingTime = 0.0f;
        sldExceting.value = excetingValue;

        //show
        this.sldExceting.transform.Find("burst_status").gameObject.SetActive(false);
        this.imgExcetingTime.gameObject.SetActive(false);
        this.imgExceting.gameObject.SetActive(false);

        //special effect
        StopCoroutine("ShowSpeedBurst");
    }

    protected void RefreshExceting()
    {
        // Nothing happens outside a burst, because excetingValue stays 0 until GotoExceting sets
        // it.
        if (excetingValue > 0.0f)
        {
            excetingValue -= GameConfig.excetingDescUnit * Time.deltaTime;

            // The frame that takes the meter to or below 0 ends the burst instead of updating the
            // bar and the timer text.
            if (excetingValue <= 0.0f)
            {
                excetingValue = 0.0f;
                GotoCalm();
            }
            else
            {
                curExcetingTime -= Time.deltaTime;
                sldExceting.value = excetingValue;
                this.imgExcetingTime.transform.Find("txtTime").GetComponent<Text>().text = this.curExcetingTime.ToString("F1");
            }
        }
    }

    /// <summary>
    /// Reads the countdown, not the meter, so it turns false while the burst bar is still draining
    /// if the meter outlasts the timer.
    /// </summary>
    public bool IsInExceting()
    {
        if(this.curExcetingTime > 0.0f)
        {
            return true;
        }
        return false;
    }
}
