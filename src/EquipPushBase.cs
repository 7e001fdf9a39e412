/*
 * Shared base for equipment detail panels that fill a UI from one EquipData record. GetEquip must
 * run first, because every other method reads the equipData field it sets. The panel then shows
 * the skill block, one generated row per non-skill property with three sliders, the ownership or
 * level state, and the name, while StartEquipShowDelay hands the record to the EquipComeShow view
 * a moment later. isBuy is a click lock that derived classes set and that ReleaseBuyDelay clears
 * after a delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EquipPushBase: BorderBase
{
    /// <summary>
    /// Prefab cloned once for each property row that SetEuipProp builds.
    /// </summary>
    public GameObject palPropItem;

    public EquipComeShow equipShow; 
    protected EquipType equipType;
    protected EquipData equipData;

    public Image btmSkill;

    /// <summary>
    /// Set by derived click handlers so that repeat clicks are ignored; it is cleared only by
    /// ReleaseBuyDelay.
    /// </summary>
    protected bool isBuy = false;
    protected void GetEquip(int equipId)
    {
        equipData = EquipDataManager.GetEquipData(equipId);
    }

    protected void SetEquipSkillInfo()
    {
        Transform innerSkill = btmSkill.transform.Find("hasSkill");
        Transform noSkill = btmSkill.transform.Find("txtNoskill");
        // none marks an item with no skill; only then is the "no skill" label shown
        // instead of the skill panel.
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

    /// <summary>
    /// Waits delay seconds before calling StartShow, so with the 0.1 passed by the sale panel the
    /// show starts about a tenth of a second after the rest of the panel is filled.
    /// </summary>
    protected IEnumerator StartEquipShowDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        equipShow.StartShow(equipData);
    }

    protected virtual void SetEuipProp()
    {
        // Each Find result is used without a check, so this throws if body, palBaseInfo or palProp
        // is missing.
        GameObject palParent = transform.Find("body").Find("palBaseInfo").Find("palProp").gameObject;

        //clear prev prop
        for (int i = 0; i < palParent.transform.childCount; ++i)
        {
            // Unity defers Destroy to the end of the frame, so childCount stays fixed during this
            // forward loop and every old row is removed; the old rows still sit beside the new
            // ones for the rest of this frame.
            Destroy(palParent.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < equipData.levelDataList.Count; ++i)
        {
            int propType = equipData.levelDataList[i].propType;
            // Skill entries get no row, but i still advances, so the percent lookups below use the
            // position in levelDataList rather than the row count; with a skill entry at index 1,
            // the entry at index 2 becomes the second row but still reads its percents at index 2.
            if(propType == (int)PropType.skill)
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
            // Three stacked sliders show the current level, the next level and this item's own
            // maximum, each as a fraction that EquipDataManager returns for entry i.
            sldPropItem.value = EquipDataManager.GetEquipPropPercentByIndex(equipData, i);

            Slider sldPropNextLev = sldParent.Find("sldPropNextLev").GetComponent<Slider>();
            sldPropNextLev.value = EquipDataManager.GetEquipNextPropPercentByIndex(equipData, i);

            Slider sldPropSelfMax = sldParent.Find("sldPropSelfMax").GetComponent<Slider>();
            sldPropSelfMax.value = EquipDataManager.GetEquipMaxPropPercentByIndex(equipData, i);

            //percent
            Text txtNum = palItem.transform.Find("txtPercent").GetComponent<Text>();
            // Formats the raw value from GetEquipPropData as the row's text.
            txtNum.text = EquipDataManager.GetPropDataDesc((PropType)propType, nowValue);

            //prop image
            Image imgProp = palItem.transform.Find("imgEffect").GetComponent<Image>();
            UIBaseManager.SetPropEffectSprite((PropType)propType, ref imgProp);
        }
    }

    /// <summary>
    /// Shows the unlock hint for equipment that is not owned, and the level badge with card
    /// progress otherwise. For owned items at max level, SetEquipMaxLev fills the progress area and
    /// the method returns early. In every other case the text reads have/need and the slider holds
    /// their ratio, so 3 of 10 cards gives "3/10", a value of 0.3 and SetEquipCanUpgrade(false, 7).
    /// </summary>
    public void SetEquipLevInfo()
    {
        Transform equipLev = transform.Find("body").Find("palBaseInfo").Find("equipLev").transform;
        Transform btmUnlock = transform.Find("body").Find("palBaseInfo").Find("btmUnlockStage").transform;
        if (!EquipDataManager.IsOwnedThisEquip(equipData.id))
        {
            btmUnlock.gameObject.SetActive(true);
            equipLev.gameObject.SetActive(false);

            Text unLockStage = btmUnlock.Find("txtUnlock").GetComponent<Text>();
            // Bow equipment uses the single-equipment unlock text, and every other type uses the
            // multi-equipment text.
            if (equipData.type == EquipType.bow)
            {
                unLockStage.text = DescManager.GetInstance().GetSingleEquipUnlockString(equipData.unlock);
            }
            else
            {
                unLockStage.text = DescManager.GetInstance().GetMultiEquipUnlockString(equipData.unlock);
            }
        }
        else
        {
            btmUnlock.gameObject.SetActive(false);
            equipLev.gameObject.SetActive(true);
            //lev info
            Image imgLev = equipLev.Find("imgLev").GetComponent<Image>();
            string levPth = EquipDataManager.GetEquipLevPath(equipData);
            imgLev.overrideSprite = Resources.Load(levPth, typeof(Sprite)) as Sprite;

            Text txtLev = imgLev.transform.Find("txtLev").GetComponent<Text>();
            txtLev.text = EquipDataManager.GetEquipLev(equipData.id).ToString();

            int nextLevPercent = EquipDataManager.GetNextLevPercentCard(equipData.id);
            int nextLevNeedPercent = EquipDataManager.GetNextLevNeedCard(equipData.id);
            // This check runs before the ratio below, so max-level items never reach the division.
            if (EquipDataManager.IsEquipMaxLev(equipData.id))
            {
                SetEquipMaxLev(equipLev);
                return;
            }

            Text txtLevupPercent = equipLev.Find("txtLevupPercent").GetComponent<Text>();
            txtLevupPercent.text = nextLevPercent + "/" + nextLevNeedPercent;

            Slider sldLevupPercent = equipLev.Find("sldLevupPercent").GetComponent<Slider>();
            sldLevupPercent.value = nextLevPercent / ((float)nextLevNeedPercent);

            //can upgrade
            if (nextLevPercent >= nextLevNeedPercent)
            {
                SetEquipCanUpgrade(equipLev, true);
            }
            else
            {
                int gradeNeedNum = nextLevNeedPercent - nextLevPercent;
                SetEquipCanUpgrade(equipLev, false, gradeNeedNum);
            }
        }
    }

    /// <summary>
    /// Replaces the progress display with "Max" and a full bar, and hides the upgrade sign and
    /// effect.
    /// </summary>
    protected virtual void SetEquipMaxLev(Transform levParent)
    {
        Text txtLevupPercent = levParent.Find("txtLevupPercent").GetComponent<Text>();
        txtLevupPercent.text = "Max";

        Slider sldLevupPercent = levParent.Find("sldLevupPercent").GetComponent<Slider>();
        sldLevupPercent.value = 1;

        GameObject upgradeImg = levParent.Find("imgUp").gameObject;
        upgradeImg.SetActive(false);

        SpriteAnimation anim = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
        anim.stop();
    }

    protected virtual void SetEquipCanUpgrade(Transform levParent, bool canUpgrade, int gradeNeed = 0)
    {
        if (!canUpgrade)
        {
            //hide anim and upgrade sign
            GameObject upgradeImg = levParent.Find("imgUp").gameObject;
            upgradeImg.SetActive(false);

            SpriteAnimation anim = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
            anim.stop();
        }
        else
        {
            //show anim and upgrade sign
            GameObject upgradeImg = levParent.Find("imgUp").gameObject;
            upgradeImg.SetActive(true);

            //play light effect
            SpriteAnimation anim = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
            // The frames from advSpriteFrame are set up again each time the upgradable state is
            // shown, and then played.
            anim.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15);
            anim.play();
        }
    }

    protected void SetName()
    {
        // Only the last lookup is tested, so body, palBaseInfo and btmName must exist or this
        // throws.
        if(this.transform.Find("body").Find("palBaseInfo").Find("btmName").Find("txtName"))
        {
            Text txtName = transform.Find("body").Find("palBaseInfo").Find("btmName").Find("txtName").GetComponent<Text>();
            txtName.text = equipData.name;
        }
    }

    /// <summary>
    /// Clears isBuy after delay seconds; every place that sets isBuy starts this coroutine.
    /// </summary>
    protected IEnumerator ReleaseBuyDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isBuy = false;
    }
}
