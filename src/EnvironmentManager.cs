/*
 * Keeps the current wind for a shot and shows it on screen. ResetWindParam sets minWind and
 * maxWind from the data for the current game mode. resetWindForce or resetWindForceWithCourse then
 * rolls a force and an angle and starts the indicator animation. AddWindOffset,
 * AddWindOffsetNoDist and AddWindImpulse read windForce and the angle to push the shot. In course
 * mode the indicator animation is split in two: ShowWindForeCourse starts the first step, and
 * PlayForceCourseStep2 must be called later to move the panel away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EnvironmentManager : MonoBehaviour
{
    public WindDirection windDirection;     // 风向
    /// <summary>
    /// Only z is set. Rightward wind is near 0 degrees and leftward wind near 180, offset in
    /// 5-degree steps.
    /// </summary>
    public Vector3 windEulerAngle;
    public Text txtWindForce;
    public Image imgWindForce;
    public Image imgBtmWind;
    public GameObject OffsetWindBegin;
    public GameObject OffsetWindEnd;
    public float windImpulse;               // 风力偏移 冲量
    /// <summary>
    /// Holds the offset length computed by the latest AddWindOffset or AddWindOffsetNoDist call.
    /// </summary>
    private float windOffset;               // 风力偏移等效位移
    public float windForce;                 // 风力强度（转换为米/秒）
    public float minWind = 1;  
    public float maxWind = 2;                  

    public void AwakeProc()
    {
        ResetWindParam();
    }

    public void ResetWindParamForRound()
    {
        RoundLevData curRoundlevelData = RoundDataManager.GetCurRoundLevelData();
        minWind = curRoundlevelData.minWind;
        maxWind = curRoundlevelData.maxWind;
        imgBtmWind.gameObject.SetActive(false);

        if (RoundDataManager.selfSkillStatus == RoundSkillType.hideWindDirection)
        {
            imgBtmWind.transform.Find("imgDirection").gameObject.SetActive(false);
        }
        else
        {
            imgBtmWind.transform.Find("imgDirection").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// count matters only in course mode. Modes not listed here keep the bounds they already had.
    /// </summary>
    public void ResetWindParam(int count = 0)
    {
        if(GameDataManager.gameMode == GameMode.train || GameDataManager.gameMode == GameMode.mission || GameDataManager.gameMode == GameMode.drawPrize )
        {
            GameLevData levData = GameDataManager.GetGameLevData();
            minWind = levData.minWind;
            maxWind = levData.maxWind;
        }
        else if(GameDataManager.gameMode == GameMode.classicsolo)
        {
            ClassicSoloData classicData = ClassicDataManager.GetCurClassicData();
            // gameRound counts from 1, so round 1 reads roundDatas[0].
            minWind = classicData.roundDatas[ClassicDataManager.gameRound - 1].minWind;
            maxWind = classicData.roundDatas[ClassicDataManager.gameRound - 1].maxWind;
            imgBtmWind.gameObject.SetActive(false);
        }
        else if(GameDataManager.gameMode == GameMode.rush)
        {
            ResetWindParamForRush();
        }
        else if (GameDataManager.gameMode == GameMode.course)
        {
            // With count 0 there is no wind. Otherwise the bounds follow count, so count 2 gives a
            // force between 2.1 and 2.6.
            if(count == 0)
            {
                minWind = 0;
                maxWind = 0;
            }
            else
            {
                minWind = count + 0.1f;
                maxWind = count + 0.6f;
            }
        }
        else if (GameDataManager.gameMode == GameMode.round)
        {
           ResetWindParamForRound();
        }
    }

    public void ResetWindParamForRush()
    {
        RushLevData curRushlevelData = RushDataManager.GetCurRushLevelData();
        minWind = curRushlevelData.minWind;
        maxWind = curRushlevelData.maxWind;
        imgBtmWind.gameObject.SetActive(false);
    }

    // 为向右的偏移量
    /// <summary> 添加无视距离的风力偏移 </summary>
    /// <param name="distance">希望指定的距离</param>
    /// <returns></returns>
   public Vector3 AddWindOffsetNoDist(GameObject obj, float distance = 15)
    {
        if (obj == null)
            return new Vector3(0, 0, 0);

        // 获取环境信息（风等）
        EquipData trollyEquip = EquipDataManager.GetCurEquipData(EquipType.arrow);
        float windResistPercent = EquipDataManager.GetEquipPropData(trollyEquip, PropType.windResistance);
        EquipData bowEquip = GetBowData();
        float strength = EquipDataManager.GetEquipPropData(bowEquip, PropType.strength);
        // A stronger bow shrinks the offset. For example, strength 2 halves it.
        float deltaMul = 1 / strength;
        // 风力偏移
        windOffset = (1 - windResistPercent) * windForce * GameConfig.windCoefficient * deltaMul; // 此处用1代表单位deltaTime
        // The z angle sets the push direction through its cosine and sine on X and Y. The result
        // is then rescaled to windOffset, so only its direction counts.
        Vector3 offset = new Vector3(Mathf.Cos(PublicFunction.GetArcValue(windEulerAngle.z)), Mathf.Sin(PublicFunction.GetArcValue(windEulerAngle.z)), 0);
        offset = offset.normalized * windOffset;
        return offset;
    }

    protected EquipData GetBowData()
    {
        if (GameDataManager.gameMode == GameMode.train)
        {
            return EquipDataManager.GetCurEquipData(EquipType.bow);
        }
        else
        {
            return EquipDataManager.GetCurEquipData(EquipType.battleBow);
        }
    }

    ///  添加风力偏移 <param name="distance">希望指定的距离</param>
    public Vector3 AddWindOffset(GameObject obj, float distance = 15, bool isPowerReduce = false)
    {
        if (obj == null)
            return new Vector3(0, 0, 0);

        // 获取环境信息（风等）
        EquipData trollyEquip = EquipDataManager.GetCurEquipData(EquipType.arrow);
        float windResistPercent = EquipDataManager.GetEquipPropData(trollyEquip, PropType.windResistance);
        EquipData bowEquip = GetBowData();
        float strength = EquipDataManager.GetEquipPropData(bowEquip, PropType.strength);
        // Holding strength at 1 or more keeps deltaMul at most 1.
        if (strength < 1)
            strength = 1;
        float deltaMul = 1 / strength;
        float multiple = 1 / GameConfig.standardDistance;
        float distanceMul = distance * multiple;

        // The floor on deltaMul makes distanceMul * deltaMul at least 1. For example, at twice the
        // standard distance with strength 4, deltaMul rises from 0.25 to 0.5 and the product is 1.
        // With strength 1.5 the product is 2 * 0.667 = 1.33. At or below the standard distance the
        // product is always exactly 1.
        if(deltaMul < (1 / distanceMul))
        {
            deltaMul = 1 / distanceMul;
        }
        // A higher wind resistance on the arrow lowers the force. For example, a resistance of 0.3
        // leaves 70% of the wind.
        windOffset = (1 - windResistPercent) * windForce * GameConfig.windCoefficient * distanceMul * deltaMul; // 此处用1代表单位deltaTime
        Vector3 offset = new Vector3(Mathf.Cos(PublicFunction.GetArcValue(windEulerAngle.z)), Mathf.Sin(PublicFunction.GetArcValue(windEulerAngle.z)), 0);
        offset = offset.normalized * windOffset;
        return offset;
    }

    /// <summary> 给刚体添加风力冲量 </summary>
    /// <param name="rb"></param>
    public void AddWindImpulse(Rigidbody rb)
    {
        // The impulse uses only the left or right choice and ignores the angle tilt.
        windImpulse = windForce * GameConfig.windCoefficient;

        Vector3 forceDir = new Vector3();
        if (windDirection == WindDirection.right)
        {
            forceDir = Vector3.right;
        }
        else
        {
            forceDir = Vector3.left;
        }
        rb.AddForce(forceDir * windImpulse, ForceMode.Impulse);
    }

    /// <summary> 设置风力 </summary>
    /// <param name="isNoWind"></param>
    /// <param name="isHide"></param>
    public void resetWindForce(bool isNoWind = false, bool isHide = false)
    {
        if (isNoWind)
        {
            windForce = 0;
        }
        else
        {
            windForce = Random.Range(minWind, maxWind);
            // Rounds down to one decimal, so 1.57 becomes 1.5. A roll between 0 and 0.1 becomes 0.
            windForce = Mathf.Floor(windForce * 10) / 10;
        }
        // With zero force the angle and the indicator are left as they were, and only the
        // direction is reset.
        if (windForce == 0)
        {
            windDirection = WindDirection.right;
        }
        else
        {
            GeneralWindAngle();
            ShowWindFore(isHide);
        }
    }

    // 生成一个随机的角度
    public void GeneralWindAngle()
    {
        // 左右
        windDirection = (WindDirection)Random.Range(0, 2);
        float delta = 5;
        int minOffset = -(int)(GameConfig.maxWindEulerAngle / delta);
        // Adding 1 makes the exclusive upper limit include the mirror of minOffset. If
        // maxWindEulerAngle is 20, offsets run from -4 to 4, giving -20 to 20 degrees in 5-degree
        // steps, or 160 to 200 for leftward wind.
        int maxOffset = -minOffset + 1;
        int offset = Random.Range(minOffset, maxOffset);

        windEulerAngle.x = 0;
        windEulerAngle.y = 0;
        if (windDirection == WindDirection.right)
        {
            windEulerAngle.z = offset * delta;
        }
        else
        {
            windEulerAngle.z = 180 + offset * delta;
        }
    }

    public void resetWindForceWithCourse()
    {
        windForce = Random.Range(minWind, maxWind);
        windForce = Mathf.Floor(windForce * 10) / 10;
        if (windForce == 0)
        {
            windDirection = WindDirection.right;
        }
        else
        {
            GeneralWindAngle();
            ShowWindForeCourse();
        }
    }

    public void ShowWindFore(bool isHide = false)
    {
        txtWindForce.text = "" + windForce;
        Vector3 dir = windEulerAngle;
        imgWindForce.transform.rotation = Quaternion.Euler(dir);
        StartCoroutine(PlayForce(isHide));
    }
    
    /// <summary>
    /// Only the force and its text change. The direction and angle keep their old values.
    /// </summary>
    public void SetNoWind()
    {
        windForce = 0;
        txtWindForce.text = "" + windForce;
    }

    /// <summary>
    /// Timeline: the panel shrinks from 1.8x to normal over 0.3 s. At 0.2 s the arrow slides 30
    /// units back toward local x 0. At 0.7 s the panel moves to OffsetWindEnd over 0.2 s. When the
    /// direction is hidden, the arrow stays inactive and the "hideWindDrct" child is shown instead.
    /// </summary>
    IEnumerator PlayForce(bool isHideWindDrct = false)
    {
        imgBtmWind.gameObject.SetActive(true);
        imgBtmWind.transform.localPosition = OffsetWindBegin.transform.localPosition;
        imgBtmWind.transform.localScale = new Vector3(1.8f, 1.8f, 0.5f);
        Vector3 moveDirection = OffsetWindEnd.transform.localPosition;
        imgWindForce.gameObject.SetActive(false);
        if (!isHideWindDrct)
        {
            if (imgBtmWind.transform.Find("hideWindDrct") != null)
                imgBtmWind.transform.Find("hideWindDrct").gameObject.SetActive(false);

            Vector3 posWindForce = imgWindForce.transform.localPosition;
            float offsetWindForce = 30;
            if (windDirection == WindDirection.right)
            {
                // The arrow starts on the side the wind comes from, so the slide follows the wind
                // direction.
                offsetWindForce = -30;
            }
            else
            {
                offsetWindForce = 30;
            }
            imgWindForce.transform.localPosition = posWindForce + new Vector3(offsetWindForce, 0, 0);

            imgWindForce.gameObject.SetActive(true);
        }
        else
        {
            if (imgBtmWind.transform.Find("hideWindDrct") != null)
                imgBtmWind.transform.Find("hideWindDrct").gameObject.SetActive(true);
        }

        Tween twScale = imgBtmWind.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
        twScale.SetEase(Ease.Linear);
        twScale.SetAutoKill();

        yield return new WaitForSeconds(0.2f);

        Tween twMoveX = imgWindForce.rectTransform.DOLocalMoveX(0, 0.3f);
        twMoveX.SetEase(Ease.Linear);
        twMoveX.SetAutoKill();

        yield return new WaitForSeconds(0.5f);

        Tween twMove = imgBtmWind.rectTransform.DOLocalMove(moveDirection, 0.2f);
        twMove.SetEase(Ease.Linear);
        twMove.SetAutoKill();

    }

    public void ShowWindForeCourse()
    {
        txtWindForce.text = "" + windForce;
        // Course mode flips the arrow about Y by 0 or 180 degrees instead of using the z tilt.
        Vector3 dir = new Vector3(0, (int)windDirection * 180, 0);
        imgWindForce.transform.rotation = Quaternion.Euler(dir);
        StartCoroutine(PlayForceCourseStep1());
    }

    IEnumerator PlayForceCourseStep1()
    {
        imgBtmWind.gameObject.SetActive(true);
        imgBtmWind.transform.localPosition = OffsetWindBegin.transform.localPosition;
        imgBtmWind.transform.localScale = new Vector3(1.8f, 1.8f, 1);
        imgWindForce.gameObject.SetActive(false);

        Vector3 posWindForce = imgWindForce.transform.localPosition;
        float offsetWindForce = 30;
        if (windDirection == WindDirection.right)
        {
            offsetWindForce = -30;
        }
        else
        {
            offsetWindForce = 30;
        }
        imgWindForce.transform.localPosition = posWindForce + new Vector3(offsetWindForce, 0, 0);

        Tween twScale = imgBtmWind.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
        twScale.SetEase(Ease.Linear);
        twScale.SetAutoKill();

        yield return new WaitForSeconds(0.2f);

        // Here the arrow appears only when its slide starts. The panel stays at OffsetWindBegin
        // until PlayForceCourseStep2 runs.
        imgWindForce.gameObject.SetActive(true);
        Tween twMove = imgWindForce.rectTransform.DOLocalMoveX(0, 0.3f);
        twMove.SetEase(Ease.Linear);
        twMove.SetAutoKill();

    }

    public void PlayForceCourseStep2()
    {
        Vector3 moveDirection = OffsetWindEnd.transform.localPosition;
        Tween twMove = imgBtmWind.rectTransform.DOLocalMove(moveDirection, 0.2f);
        twMove.SetEase(Ease.Linear);
        twMove.SetAutoKill();
    }
}
