/*
 * Shows two equipment panels side by side: the equipment looked up by the id passed to
 * LoadEquipInfo, and the one EquipDataManager reports as current for that equipment's type.
 * LoadEquipInfo fills the two data fields first. Each panel's load method then runs the same
 * skill, property, level and model routines, with an isSelf flag that picks both the data field
 * and the panel root. Swapping goes through ClickBtnChangeEquip. Upgrading goes through
 * ClickUpgradeEquip, which spends gold, raises the level when enough cards are held and replaces
 * this border with an upgrade border.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompareEquipBorder : BorderBase
{
    /// <summary>
    /// Prefab cloned once per non-skill property row in SetEuipProp; it must contain txtPropItem,
    /// eqipPropItem with its three sliders, txtPercent and imgEffect.
    /// </summary>
    public GameObject palPropItem;
    /// <summary>
    /// Panel root used when isSelf is true (selectedEquipData); children such as btmSkill, palProp,
    /// equipLev and btmName are found under it by name.
    /// </summary>
    public GameObject equipSelect;
    /// <summary>
    /// Panel root used when isSelf is false (curEquipData); it also holds btmUnlockStage, which is
    /// shown when that equipment is not owned.
    /// </summary>
    public GameObject equipCompare;
    /// <summary>
    /// Swap button, shown only when curEquipData is owned.
    /// </summary>
    public Button btnSelect;
    public Transform equipGuid;
    /// <summary>
    /// Optional callback target; when null, ClickBtnChangeEquip stores the new current equipment
    /// itself.
    /// </summary>
    protected EquipShopUiManager shopUi;
    /// <summary>
    /// Equipment looked up by the id given to LoadEquipInfo.
    /// </summary>
    protected EquipData curEquipData;
    /// <summary>
    /// Equipment that EquipDataManager returns as current for curEquipData's type.
    /// </summary>
    protected EquipData selectedEquipData;
    /// <summary>
    /// Set by ClickUpgradeEquip and cleared two seconds later by ReleaseUpgradeDelay, so repeated
    /// upgrade taps inside that window are ignored.
    /// </summary>
    bool isUpgrade = false;

    /// <summary>
    /// Must run before either load method, because every panel routine reads these two fields; the
    /// second lookup depends on the type from the first.
    /// </summary>
    protected void GetEquip(int equipId)
    {
        this.curEquipData = EquipDataManager.GetEquipData(equipId);
        this.selectedEquipData = EquipDataManager.GetCurEquipData(this.curEquipData.type);
    }

    /// <summary>
    /// Order matters: data lookup, then both panels, then the guide check, which reads
    /// curEquipData's ownership.
    /// </summary>
    public void LoadEquipInfo(int equipId, EquipShopUiManager equipShopUiManager)
    {
        this.shopUi = equipShopUiManager;
        this.GetEquip(equipId);
        this.LoadSelectedEquipInfo();
        this.LoadCurEquipInfo();

        CheckHasEquipGuid();
    }



    /// <summary>
    /// Waits delay seconds, then finds the panel's RTCamera child and starts its model show; both
    /// load methods start this with 0.1 s.
    /// </summary>
    private IEnumerator StartEquipShowDelay(float delay, bool isSelf)
    {
        yield return new WaitForSeconds(delay);
        EquipComeShow equipShow;
        EquipData equipData;
        if (isSelf)
        {
            equipShow = this.equipSelect.transform.Find("RTCamera").GetComponent<EquipComeShow>();
            equipData = this.selectedEquipData;
        }
        else
        {
            equipShow = this.equipCompare.transform.Find("RTCamera").GetComponent<EquipComeShow>();
            equipData = this.curEquipData;
        }
        equipShow.StartShow(equipData);
    }


    /// <summary>
    /// Under btmSkill, shows the characteristic block (text and icon) when chrct is not none, and
    /// otherwise shows only the no-skill text.
    /// </summary>
    protected void SetEquipSkillInfo(bool isSelf)
    {
        Image imgBtm;
        EquipData equipData;
        if (isSelf)
        {
            equipData = this.selectedEquipData;
            imgBtm = this.equipSelect.transform.Find("btmSkill").GetComponent<Image>();
        }
        else
        {
            equipData = this.curEquipData;
            imgBtm = this.equipCompare.transform.Find("btmSkill").GetComponent<Image>();
        }


        Transform hasSkillParent = imgBtm.transform.Find("hasSkill");
        Transform txtNoskill = imgBtm.transform.Find("txtNoskill");
        if (equipData.chrct != EquipCharacteristic.none)
        {
            hasSkillParent.gameObject.SetActive(true);
            txtNoskill.gameObject.SetActive(false);


            Text txtTitle = hasSkillParent.Find("txtCharacteristic").GetComponent<Text>();
            txtTitle.text = DescManager.GetInstance().GetChrctDesc(equipData);

            Image imgEffect = hasSkillParent.Find("imgEffect").GetComponent<Image>();
            // If no sprite exists at the built path, Resources.Load returns null and the icon is
            // cleared.
            imgEffect.sprite = Resources.Load(ResourceManager.GetEquipCharacterPath(equipData.chrct), typeof(Sprite)) as Sprite;

        }
        else
        {
            hasSkillParent.gameObject.SetActive(false);
            txtNoskill.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds the property list: old rows are destroyed, then one row is cloned from palPropItem
    /// for each levelDataList entry that is not a skill.
    /// </summary>
    protected void SetEuipProp(bool isSelf)
    {
        GameObject palProp;
        EquipData equipData;
        if (isSelf)
        {
            equipData = this.selectedEquipData;
            palProp = this.equipSelect.transform.Find("palProp").gameObject;
        }
        else
        {
            equipData = this.curEquipData;
            palProp = this.equipCompare.transform.Find("palProp").gameObject;
        }

        // Destroy only takes effect at the end of the frame, so childCount stays the same while
        // this loop runs.
        for (int i = 0; i < palProp.transform.childCount; i++)
        {
            Destroy(palProp.transform.GetChild(i).gameObject);
        }

        // i is the position in levelDataList with skill entries counted, so the ByIndex lookups
        // below stay aligned with the data even though skipped entries get no row.
        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            if (equipData.levelDataList[i].propType == (int)PropType.skill)
            {
                continue;
            }
            int propType = equipData.levelDataList[i].propType;
            GameObject itemObj = Instantiate(this.palPropItem);
            itemObj.transform.SetParent(palProp.transform, false);
            PropTypeData data = EquipDataManager.GetPropTypeData(propType);
            Text txtProp = itemObj.transform.Find("txtPropItem").GetComponent<Text>();
            txtProp.text = data.name;
            float curProp = EquipDataManager.GetEquipPropData(equipData, (PropType)propType);
  
            Transform eqipPropItem = itemObj.transform.Find("eqipPropItem");
            Slider propItem = eqipPropItem.Find("sldPropItem").GetComponent<Slider>();
            // Three overlaid sliders show the current, next-level and maximum values, each taken
            // from a Percent lookup by the same index.
            propItem.value = EquipDataManager.GetEquipPropPercentByIndex(equipData, i);

            Slider propNextLev = eqipPropItem.Find("sldPropNextLev").GetComponent<Slider>();
            propNextLev.value = EquipDataManager.GetEquipNextPropPercentByIndex(equipData, i);

            Slider propMax = eqipPropItem.Find("sldPropSelfMax").GetComponent<Slider>();
            propMax.value = EquipDataManager.GetEquipMaxPropPercentByIndex(equipData, i);

            Text txtPercent = itemObj.transform.Find("txtPercent").GetComponent<Text>();
            txtPercent.text = EquipDataManager.GetPropDataDesc((PropType)propType, curProp);
            Image imgEffect = itemObj.transform.Find("imgEffect").GetComponent<Image>();
            UIBaseManager.SetPropEffectSprite((PropType)propType, ref imgEffect);
        }
    }



    /// <summary>
    /// Fills the level badge and the card progress. At max level the bar is full with a fixed
    /// label. Otherwise it shows held/needed cards; for example, 3 held of 10 needed gives "3/10"
    /// and a slider value of 0.3. The upgrade controls are turned on only when held cards reach the
    /// number needed.
    /// </summary>
    public void SetEquipLevInfo(bool isSelf)
    {
        Transform levParent;
        EquipData equipData;
        if (isSelf)
        {
            equipData = this.selectedEquipData;
            levParent = this.equipSelect.transform.Find("equipLev").transform;
        }
        else
        {
            equipData = this.curEquipData;
            levParent = this.equipCompare.transform.Find("equipLev").transform;
        }

        Image imgLev = levParent.Find("imgLev").GetComponent<Image>();
        // Set through overrideSprite, so the Image's own sprite is left unchanged.
        imgLev.overrideSprite = Resources.Load(EquipDataManager.GetEquipLevPath(equipData), typeof(Sprite)) as Sprite;
        Text txtLev = imgLev.transform.Find("txtLev").GetComponent<Text>();
        txtLev.text = EquipDataManager.GetEquipLev(equipData.id).ToString();

        int curCardNum = EquipDataManager.GetNextLevPercentCard(equipData.id);
        int needCardNum = EquipDataManager.GetNextLevNeedCard(equipData.id);

        if (EquipDataManager.IsEquipMaxLev(equipData.id))
        {
            this.SetEquipMaxLev(levParent, isSelf);
        }


        else
        {
            Text txtLevPercent = levParent.Find("txtLevupPercent").GetComponent<Text>();
            txtLevPercent.text = curCardNum + "/" + needCardNum;
            Slider sldLevPercent = levParent.Find("sldLevupPercent").GetComponent<Slider>();
            // The float cast keeps the division from truncating; integer 3/10 would give 0.
            sldLevPercent.value = curCardNum / ((float)needCardNum);
            if (curCardNum >= needCardNum)
            {
                this.SetEquipCanUpgrade(levParent, true, isSelf);
            }
            else
            {
                // Cards still missing; for example, 10 needed minus 3 held gives 7.
                int gradeNeed = needCardNum - curCardNum;
                this.SetEquipCanUpgrade(levParent, false, isSelf, gradeNeed);
            }
        }
    }

    /// <summary>
    /// At max level the label gets the fixed text, the bar is full, the arrow and upgrade button
    /// are hidden and the effect animation is stopped.
    /// </summary>
    private void SetEquipMaxLev(Transform levParent, bool isSelf)
    {
        Text txtLevPercent = levParent.Find("txtLevupPercent").GetComponent<Text>();
        txtLevPercent.text = "Full Level";
        Slider sldLevPercent = levParent.Find("sldLevupPercent").GetComponent<Slider>();
        sldLevPercent.value = 1;
        EquipData equipData;
        if (isSelf)
        {
            equipData = this.selectedEquipData;
        }
        else
        {
            equipData = this.curEquipData;
        }
        levParent.Find("imgUp").gameObject.SetActive(false);
        SpriteAnimation imgEffect = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
        imgEffect.stop();
        Transform btnUpgrade = levParent.Find("btnUpgrade");
        btnUpgrade.gameObject.SetActive(false);
    }


    /// <summary>
    /// When an upgrade is not possible, hides the arrow and button and stops the effect. Otherwise
    /// shows them, starts the effect animation and writes the gold cost on the button: white when
    /// GameDataManager.gold covers it, red when it does not.
    /// </summary>
    private void SetEquipCanUpgrade(Transform levParent, bool canUpgrade, bool isSelf, int gradeNeed = 0)
    {

        EquipData equipData;
        if (isSelf)
        {
            equipData = this.selectedEquipData;
        }
        else
        {
            equipData = this.curEquipData;
        }

        if (!canUpgrade)
        {
            levParent.Find("imgUp").gameObject.SetActive(false);
            SpriteAnimation imgEffect = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
            imgEffect.stop();
            Transform btnUpgrade = levParent.Find("btnUpgrade");
            btnUpgrade.gameObject.SetActive(false);
        }
        else
        {
            levParent.Find("imgUp").gameObject.SetActive(true);
            SpriteAnimation imgEffect = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
            imgEffect.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15);
            imgEffect.play();

            Transform btnUpgrade = levParent.Find("btnUpgrade");
            btnUpgrade.gameObject.SetActive(true);
            Text txtCounts = btnUpgrade.transform.Find("Text").GetComponent<Text>();
            int gold = EquipDataManager.GetUpdateGoldNeed(equipData);
            txtCounts.text = gold.ToString();
            if (GameDataManager.gold >= gold)
            {
                txtCounts.color = new Color(1, 1, 1);
            }
            else
            {
                txtCounts.color = new Color(1, 0, 0);
            }
        }
    }



    /// <summary>
    /// Fills the panel for selectedEquipData; the model show starts after 0.1 s through a
    /// coroutine.
    /// </summary>
    protected void LoadSelectedEquipInfo()
    {
        this.SetEquipSkillInfo(true);
        this.SetEuipProp(true);
        this.SetEquipLevInfo(true);
        this.StartCoroutine(this.StartEquipShowDelay(0.1f, true));

        Text txtName = this.equipSelect.transform.Find("btmName").Find("txtName").GetComponent<Text>();
        txtName.text = this.selectedEquipData.name;
    }
    /// <summary>
    /// Fills the panel for curEquipData, then either shows the swap button when the equipment is
    /// owned, or hides it and shows the unlock requirement.
    /// </summary>
    protected void LoadCurEquipInfo()
    {
        this.SetEquipSkillInfo(false);
        this.SetEuipProp(false);
        this.SetEquipLevInfo(false);
        this.StartCoroutine(this.StartEquipShowDelay(0.1f, false));

        Text txtName = this.equipCompare.transform.Find("btmName").Find("txtName").GetComponent<Text>();
        txtName.text = this.curEquipData.name;


        GameObject btmUnlockStage = this.equipCompare.transform.Find("btmUnlockStage").gameObject;
        if (EquipDataManager.IsOwnedThisEquip(this.curEquipData.id))
        {
            this.btnSelect.gameObject.SetActive(true);
            btmUnlockStage.SetActive(false);
        }
        else
        {
            this.btnSelect.gameObject.SetActive(false);


            GameObject btmEquipEffect = this.equipCompare.transform.Find("btmUnlockStage").gameObject;
            btmEquipEffect.SetActive(false);
            btmUnlockStage.SetActive(true);
            Text txtUnlock = btmUnlockStage.transform.Find("txtUnlock").GetComponent<Text>();
            // Bow equipment uses the single unlock string; every other type uses the multi form.
            if (this.curEquipData.type == EquipType.bow)
            {
                txtUnlock.text = DescManager.GetInstance().GetSingleEquipUnlockString(this.curEquipData.unlock);
            }
            else
            {
                txtUnlock.text = DescManager.GetInstance().GetMultiEquipUnlockString(this.curEquipData.unlock);
            }

        }

    }
    /// <summary>
    /// With a shop UI, the change is handed to its callback with the new and old data; without one,
    /// the new id is stored directly as current for its type. The guide flag is then set unless it
    /// already equals 2, and the border closes.
    /// </summary>
    public void ClickBtnChangeEquip()
    {
        if (shopUi != null)
        {
            this.shopUi.ChangeEquipCallBack(this.curEquipData, this.selectedEquipData);
        }
        else
        {
            EquipDataManager.SetCurEquipId(this.curEquipData.type, this.curEquipData.id, true);
        }
        if (GameDataManager.isGuidEquipment != 2)
        {
            GameDataManager.SetEquipmentChangeGuid();
        }
        this.ClickBtnClose();
    }

    public void ClickBtnChangeEquipBegan()
    {
        UIBaseManager.MakeBtnScale(this.btnSelect, true);
    }

    public void ClickBtnChangeEquipCancel()
    {
        UIBaseManager.MakeBtnScale(this.btnSelect, false);
    }

    /// <summary>
    /// Guarded by isUpgrade. Its release coroutine starts before the gold check, so the lock clears
    /// after two seconds whether or not the purchase goes ahead.
    /// </summary>
    public void ClickUpgradeEquip(bool isSelect)
    {
        if (isUpgrade)
        {
            return;
        }
        isUpgrade = true;
        StartCoroutine(ReleaseUpgradeDelay(2f));
        EquipData equipData;
        if (isSelect)
        {
            equipData = this.selectedEquipData;
        }
        else
        {
            equipData = this.curEquipData;
        }
        int gold = EquipDataManager.GetUpdateGoldNeed(equipData);
        // Local gold check first; when gold is short, a coins-not-enough border is pushed instead.
        if (GameDataManager.gold >= gold)
        {
            // Continues only when the online gold change reports success; on false nothing more
            // happens, and the lock still clears on its timer.
            if (GameDataManager.ChangeGoldOnline(-gold))
            {
                int curCardNum = EquipDataManager.GetNextLevPercentCard(equipData.id);
                int needCardNum = EquipDataManager.GetNextLevNeedCard(equipData.id);
                // Cards are read again at this point, and the level is raised only when held cards
                // reach the number needed.
                if (curCardNum >= needCardNum)
                {
                    EquipDataManager.UpgradeEquipLevs(equipData.id);
                }

                // This border is closed before the upgrade border is pushed, and the upgrade
                // border then loads the same equipment id.
                this.CloseBorder();
                GameObject nBorder = UIBaseManager.PushANewBorder("EquipShop/EquipUpGradeBorder", null, BorderShowMode.scaleUp);
                EquipUpgradeBorder uBorder = nBorder.GetComponent<EquipUpgradeBorder>();
                uBorder.LoadEquipInfo(equipData.id);
                if (this.shopUi != null)
                {
                    this.shopUi.UpgradeAEquipCallBack(equipData.id);
                }

                // Gold is reported divided by 100; for example, 500 gold is sent as 5.0.
                UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, "equip_upgrade", string.Empty, gold / 100.0f, 0);

                GameSDKManager.GetInstance().FBLogBuyItem("equip_upgrade", "coin", gold);
            }
        }
        else
        {
            UIBaseManager.PushANewBorder("common/CoinsNotEnoughBorder", null, BorderShowMode.scaleUp);
        }
    }
    IEnumerator ReleaseUpgradeDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isUpgrade = false;
    }


    /// <summary>
    /// Shows the guide pointer only while GameDataManager.isGuidEquipment is at most 1 and the
    /// compared equipment is owned, which is also when the swap button is visible.
    /// </summary>
    public void CheckHasEquipGuid()
    {
        if (GameDataManager.isGuidEquipment <= 1 && EquipDataManager.IsOwnedThisEquip(this.curEquipData.id))
        {
            this.equipGuid.gameObject.SetActive(true);
        }
        else
        {
            this.equipGuid.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the guide and starts the finger's move animation.
    /// </summary>
    private void ShowEquipGuid()
    {
        this.equipGuid.gameObject.SetActive(true);
        Image endImg = this.equipGuid.Find("finger").Find("imgFinger").GetComponent<Image>();
        endImg.GetComponent<FingerTouch>().StartMove();
    }
}
