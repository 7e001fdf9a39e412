/*
 * Result panel shown after an equipment levels up, animating from the old level to the new one.
 * LoadEquipInfo(int) loads the record and then builds the skill block, the property rows, the
 * level badge and the equipment picture, in that order. Property bars start at the previous
 * level's fraction and grow to the new one after half a second. At the same time the card-progress
 * bar drains from full, and the level badge pops and switches from the old number to the new. The
 * stored data must already hold the new level, because the old level is shown as that level minus
 * one.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EquipUpgradeBorder : BorderBase
{
    public GameObject palPropItem;
    protected EquipData equipData;

    public Image equipShow;
    public Image btmSkill;
    public Button btnOk;

    private bool isClose = false;

    protected void GetEquip(int equipId)
    {
        equipData = EquipDataManager.GetEquipData(equipId);
    }

    public void LoadEquipInfo(int equipId)
    {
        // GetEquip must come first because every later step reads equipData.
        GetEquip(equipId);
        SetEquipSkillInfo();
        SetEuipProp();
        ShowEquipLevup();
        LoadEquipInfo();

        // The name text is optional at this place in the hierarchy; LoadEquipInfo() also writes
        // the name under body/palBaseInfo/btmName.
        if(transform.Find("txtName")) {
            Text txtName = transform.Find("txtName").GetComponent<Text>();
            txtName.text = equipData.name;
        }
    }

    protected void SetEquipSkillInfo()
    {
        Transform innerSkill = btmSkill.transform.Find("hasSkill");
        Transform noSkill = btmSkill.transform.Find("txtNoskill");
        if (equipData.chrct != EquipCharacteristic.none)
        {
            innerSkill.gameObject.SetActive(true);
            noSkill.gameObject.SetActive(false);

            Text txtCharacter = innerSkill.Find("txtCharacteristic").GetComponent<Text>();
            txtCharacter.text = DescManager.GetInstance().GetChrctDesc(equipData);

            string skillPath = ResourceManager.GetEquipCharacterPath(equipData.chrct);
            Image imgEffect = innerSkill.Find("imgEffect").GetComponent<Image>();
            imgEffect.sprite = Resources.Load(skillPath, typeof(Sprite)) as Sprite;
        }
        else
        {
            innerSkill.gameObject.SetActive(false);
            noSkill.gameObject.SetActive(true);
        }
    }

    protected void SetEuipProp()
    {
        GameObject palParent = transform.Find("body").Find("palBaseInfo").Find("palProp").gameObject;

        //clear prev prop
        for (int i = 0; i < palParent.transform.childCount; ++i)
        {
            // Old rows are removed only at the end of the frame, so childCount stays unchanged and
            // the index stays valid while this loop runs.
            Destroy(palParent.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < equipData.levelDataList.Count; ++i)
        {
            int propType = equipData.levelDataList[i].propType;
            // Skill entries are skipped but i keeps counting, so the percent lookups use the index
            // in levelDataList.
            if (propType == (int)PropType.skill)
            {
                continue;
            }
            GameObject palItem = GameObject.Instantiate(palPropItem);
            palItem.transform.SetParent(palParent.transform, false);

            //name
            PropTypeData propData = EquipDataManager.GetPropTypeData(propType);
            Text txtPropItem = palItem.transform.Find("txtPropItem").GetComponent<Text>();
            txtPropItem.text = propData.name;

            //value
            float nowValue = EquipDataManager.GetEquipPropData(equipData, (PropType)propType);

            //slider
            Transform sldParent = palItem.transform.Find("eqipPropItem");
            Slider sldPropItem = sldParent.Find("sldPropItem").GetComponent<Slider>();
            // prev is the fraction at the level before the upgrade, and new is the fraction now.
            float prevPropPercent = EquipDataManager.GetEquipPropPrevPercentByIndex(equipData, i);
            float newPropPercent = EquipDataManager.GetEquipPropPercentByIndex(equipData, i);

            // The current-level bar starts at the old fraction while the next-level bar already
            // shows the new one, and the animation fills the gap between them.
            sldPropItem.value = prevPropPercent;

            Slider sldPropNextLev = sldParent.Find("sldPropNextLev").GetComponent<Slider>();
            sldPropNextLev.value = newPropPercent;

            Slider sldPropSelfMax = sldParent.Find("sldPropSelfMax").GetComponent<Slider>();
            sldPropSelfMax.value = EquipDataManager.GetEquipMaxPropPercentByIndex(equipData, i);

            //percent
            Text txtNum = palItem.transform.Find("txtPercent").GetComponent<Text>();
            txtNum.text = EquipDataManager.GetPropDataDesc((PropType)propType, nowValue);

            // Each row starts its own coroutine, and all of them wait the same 0.5 s, so the bars
            // grow together.
            StartCoroutine(ShowEuipUpgrade(0.5f, sldPropItem, prevPropPercent, newPropPercent));

            //upgrade add text
            Text txtLevUpAdd = palItem.transform.Find("txtLevUpAddData").GetComponent<Text>();
            txtLevUpAdd.gameObject.SetActive(true);

            // The amount gained for entry i, formatted by property type for the row's gain label.
            float upgradeAddValue = EquipDataManager.GetEquipPropUpgradeAddByIndex(equipData, i);

            txtLevUpAdd.text = DescManager.GetInstance().GetEquipPropUpgradeAddDesc(
               (PropType)propType, upgradeAddValue);

            //prop image
            Image imgProp = palItem.transform.Find("imgEffect").GetComponent<Image>();
            UIBaseManager.SetPropEffectSprite((PropType)propType, ref imgProp);

            //refrese top equipshow boder image
            Image btmSelect = transform.Find("body").Find("palBaseInfo").Find("EquipShow").Find("btmSelect").GetComponent<Image>();
            // The quality background depends only on equipData, so every pass of the loop sets the
            // same sprite.
            btmSelect.overrideSprite = Resources.Load(EquipDataManager.GetEquipQaBtmPath(equipData), typeof(Sprite)) as Sprite;
        }
    }

    /// <summary>
    /// After delay, moves the slider linearly from start to end over 0.5 s, one step per frame.
    /// curTime is clamped so the last frame lands exactly on end: with 0.2 s frames it reaches 0.2,
    /// 0.4, then 0.6 clamped to 0.5, giving end.
    /// </summary>
    private IEnumerator ShowEuipUpgrade(float delay, Slider sldPropItem, float start, float end)
    {
        yield return new WaitForSeconds(delay);

        float showTime = 0.5f;
        float curTime = 0;
        while (curTime < showTime)
        {
            curTime += Time.deltaTime;

            if (curTime > showTime)
            {
                curTime = showTime;
            }
            float curValue = Mathf.Lerp(start, end, curTime / showTime);
            sldPropItem.value = curValue;
            yield return null;
        }
    }

    public void ShowEquipLevup()
    {
        //show the prev level info.
        Transform palEquipLev = transform.Find("body").Find("palBaseInfo").Find("equipLev").transform;

        //lev info
        Image imgLev = palEquipLev.Find("imgLev").GetComponent<Image>();
        string levPth = EquipDataManager.GetEquipLevPath(equipData);
        imgLev.overrideSprite = Resources.Load(levPth, typeof(Sprite)) as Sprite;

        Text txtLev = imgLev.transform.Find("txtLev").GetComponent<Text>();
        // Shows the level before the upgrade; ShowCostCardDelay later replaces it with the stored
        // level, for example 4 and then 5.
        txtLev.text = (EquipDataManager.GetEquipLev(equipData.id) - 1).ToString();

        int nextLevPercent = EquipDataManager.GetNextLevPercentCard(equipData.id);
        int nextLevNeedPercent = EquipDataManager.GetNextLevNeedCard(equipData.id);
        Text txtLevupPercent = palEquipLev.Find("txtLevupPercent").GetComponent<Text>();

        // At max level the progress text reads "Full Level" instead of have/need.
        if (EquipDataManager.IsEquipMaxLev(equipData.id))
        {
            txtLevupPercent.text = "Full Level";
        }
        else
        {
            txtLevupPercent.text = nextLevPercent + "/" + nextLevNeedPercent;
        }

        Slider sldLevupPercent = palEquipLev.Find("sldLevupPercent").GetComponent<Slider>();
        // The bar starts full so that ShowCostCardDelay can drain it to show the cards spent.
        sldLevupPercent.value = 1f;

        //play card leavup anim
        StartCoroutine(ShowCostCardDelay(0.5f, palEquipLev));
    }

    private IEnumerator ShowCostCardDelay(float delay, Transform equipLev)
    {
        yield return new WaitForSeconds(delay);

        Slider sldLevupPercent = equipLev.Find("sldLevupPercent").GetComponent<Slider>();
        Image imgLev = equipLev.Find("imgLev").GetComponent<Image>();

        //cost
        float totalTime = 0.6f;
        float lastTime = 0;
        // Drains the bar from 1 to 0 over 0.6 s, clamped like the property bars so that it ends at
        // exactly 0.
        while (lastTime < totalTime)
        {
            lastTime += Time.deltaTime;
            if (lastTime > totalTime)
            {
                lastTime = totalTime;
            }
            sldLevupPercent.value = Mathf.Lerp(1, 0, lastTime / totalTime);
            yield return null;
        }

        // Scales to 1.2 over 0.2 s and then back to 1 over 0.1 s, chained in one sequence.
        DG.Tweening.Tween twScaleUp = imgLev.rectTransform.DOScale(1.2f, 0.2f);
        DG.Tweening.Tween twScaleDown = imgLev.rectTransform.DOScale(1f, 0.1f);
        DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
        seq.Append(twScaleUp);
        seq.Append(twScaleDown);

        // Waits out the scale-up, so the sound, the new number and the light appear at the badge's
        // largest size as the 0.1 s shrink begins.
        yield return new WaitForSeconds(0.2f);

        MusicManager.PlaySoundWithEvent(SoundEvent.cardlevup);

        Text txtLev = imgLev.transform.Find("txtLev").GetComponent<Text>();
        txtLev.text = EquipDataManager.GetEquipLev(equipData.id).ToString();
        GameObject light = imgLev.transform.Find("light").gameObject;

        light.SetActive(true);
        // The light stays visible for 1.5 s.
        UIBaseManager.HideObjDelay(1.5f, light);
    }

    protected void LoadEquipInfo()
    {
        // Sets the name, the quality frame and background, and the item picture from the EquipShop
        // sprite folder plus itemPath; leagueLevup appears after one second.
        transform.Find("body").Find("palBaseInfo").Find("btmName").Find("txtName").GetComponent<Text>().text = equipData.name;
        Image imgEquipShow = equipShow.transform.Find("PlayerEquipItem").GetComponent<Image>();
        string strImgPath = EquipDataManager.GetEquipQualityPath(equipData);
        imgEquipShow.overrideSprite = Resources.Load(strImgPath, typeof(Sprite)) as Sprite;

        Image btmShow = imgEquipShow.transform.Find("btmEquipShow").GetComponent<Image>();
        string strBtmImgPath = EquipDataManager.GetEquipQualityBgPath(equipData);
        btmShow.overrideSprite = Resources.Load(strBtmImgPath, typeof(Sprite)) as Sprite;

        string strImgPath1 = UIBaseManager.GetUiSpritePath("EquipShop/");
        strImgPath1 += equipData.itemPath;
        Image imgEquip = imgEquipShow.transform.Find("imgEquip").GetComponent<Image>();
        imgEquip.sprite = Resources.Load(strImgPath1, typeof(Sprite)) as Sprite;

        GameObject leaveLevup = equipShow.transform.Find("leagueLevup").gameObject;
        StartCoroutine(UIBaseManager.ShowObjDelay(1f, leaveLevup));
    }

    public void ClickBtnOkBegan()
    {
        // Pressing scales the button, and ClickBtnOkCancle reverts the scale.
        UIBaseManager.MakeBtnScale(btnOk, true);
    }

    public void ClickBtnOkCancle()
    {
        UIBaseManager.MakeBtnScale(btnOk, false);
    }
}
