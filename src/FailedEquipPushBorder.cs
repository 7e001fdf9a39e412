/*
 * Shows a trial panel for one piece of equipment and lets the player unlock a try by watching a
 * video. LoadEquipInfo first stores the equipment whose id is EquipDataManager.tryOnceId in
 * equipData, which every later step and both video callbacks read. It then fills the
 * characteristic area, the property rows, the level area (shown as maxed) and the name, and starts
 * the preview 0.1 seconds later. ClickBtnTryEquip asks GameSDKManager for a video and passes this
 * border along. ViewVideoSuccessCallback records the try and opens a completion border, while
 * ViewVideoFailedCallback closes this one and shows a prompt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/*
 *  试穿道具界面。
 * */
public class FailedEquipPushBorder : BorderBase {
	//预设条目
	public GameObject palPropItem;
	//布阵角色信息
	public EquipComeShow equipShow;

    protected EquipType equipType;
    /// <summary>
    /// Set by GetEquip; the setters, the delayed preview and the success callback all read it, so
    /// GetEquip must run before any of them.
    /// </summary>
    protected EquipData equipData;

    public UnityEngine.UI.Image btmSkill;
    /// <summary>
    /// Blocks repeated taps on the try button until ReleaseVideoDelay clears it two seconds later.
    /// </summary>
    protected bool isShowVideo;

    //----------------------------------------------------------
    public void LoadEquipInfo()
    {
        // Clears the tap guard so a reloaded panel accepts a tap at once.
        isShowVideo = false;
        GetEquip();
        SetEquipSkillInfo();
        SetEuipProp();
        SetEquipLevInfo();
        // The preview waits 0.1 seconds in a coroutine, so SetName on the next line runs before
        // equipShow.StartShow.
        StartCoroutine(StartEquipShowDelay(0.1f));
        SetName();
    }

    protected void GetEquip()
    {
        equipData = EquipDataManager.GetEquipData(EquipDataManager.tryOnceId);
    }

    protected void SetEquipSkillInfo()
    {
        // The hasSkill and txtNoskill children are toggled so that exactly one of them is visible.
        Transform skillParent = btmSkill.transform.Find("hasSkill");
        Transform noSkillParent = btmSkill.transform.Find("txtNoskill");
        //有技能
        if (equipData.chrct != EquipCharacteristic.none)
        {
            skillParent.gameObject.SetActive(true);
            noSkillParent.gameObject.SetActive(false);
            Text txtSkill = skillParent.Find("txtCharacteristic").GetComponent<Text>();
            txtSkill.text = DescManager.GetInstance().GetTryChrctDesc(equipData);
            Image effect = skillParent.Find("imgEffect").GetComponent<Image>();
            // Resources.Load with "as Sprite" gives null if the path has no sprite, which leaves
            // the image blank.
            effect.sprite = Resources.Load(ResourceManager.GetEquipCharacterPath(equipData.chrct), typeof(Sprite)) as Sprite;
        }
        //无技能
        else
        {
            skillParent.gameObject.SetActive(false);
            noSkillParent.gameObject.SetActive(true);
        }
    }

    protected IEnumerator StartEquipShowDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        equipShow.StartShow(equipData);
    }

    protected virtual void SetEuipProp()
    {
        GameObject parent = transform.Find("body").Find("palBaseInfo").Find("palProp").gameObject;
        for (int i = 0; i < parent.transform.childCount; ++i)
        {
            // Destroy takes effect at the end of the frame, so childCount and the indices stay
            // stable while this loop runs.
            Destroy(parent.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < equipData.levelDataList.Count; ++i)
        {
            //如果不显示仇杀属性
            if (equipData.levelDataList[i].propType == 2)
            {
                // Skipped entries still use up an index, so i keeps matching levelDataList and not
                // the row count: with types [0, 2, 1], two rows are built and the second reads
                // index 2.
                continue;
            }
            else
            {
                int type = equipData.levelDataList[i].propType;
                GameObject add = GameObject.Instantiate(palPropItem);
                // Passing false keeps the prefab's local layout rather than its world position
                // under the new parent.
                add.transform.SetParent(parent.transform, false);
                //设置属性名称
                PropTypeData propType = EquipDataManager.GetPropTypeData(type);
                Text txtPropName = add.transform.Find("txtPropItem").GetComponent<Text>();
                txtPropName.text = propType.name;
                //获得属性值
                float propValue = EquipDataManager.GetTryEquipPropData(equipData, (PropType)type);
                //设置属性进度条
                Transform propItem = add.transform.Find("eqipPropItem");
                Slider propItemSlider = propItem.Find("sldPropItem").GetComponent<Slider>();
                propItemSlider.value = EquipDataManager.GetEquipMaxPropPercentByIndex(equipData, i);
                //设置属性进度条
                Slider propSelfMaxSlider = propItem.Find("sldPropSelfMax").GetComponent<Slider>();
                propSelfMaxSlider.value = EquipDataManager.GetEquipMaxPropPercentByIndex(equipData, i);
                //设置属性值
                Text txtPercent = add.transform.Find("txtPercent").GetComponent<Text>();
                txtPercent.text = EquipDataManager.GetPropDataDesc((PropType)type, propValue);
                //设置属性图标
                Image effect = add.transform.Find("imgEffect").GetComponent<Image>();
                // The image is passed by ref so the manager can assign its sprite.
                UIBaseManager.SetPropEffectSprite((PropType)type, ref effect);
            }
        }
    }

    public void SetEquipLevInfo()
    {
        Transform levParent = transform.Find("body").Find("palBaseInfo").Find("equipLev").transform;

        Transform stageParent = transform.Find("body").Find("palBaseInfo").Find("btmUnlockStage").transform;
        // Only the level block is shown here; the unlock-stage block stays hidden.
        stageParent.gameObject.SetActive(false);

        levParent.gameObject.SetActive(true);
        //设置Lev
        Image imgLev = levParent.Find("imgLev").GetComponent<Image>();
        imgLev.overrideSprite = Resources.Load(EquipDataManager.GetEquipLevPath(equipData), typeof(Sprite)) as Sprite;
        Text txtLev = imgLev.transform.Find("txtLev").GetComponent<Text>();
        txtLev.text = equipData.maxLev.ToString();
        // Virtual hook: this class shows the level as full, and subclasses can also change their
        // buttons.
        SetEquipMaxLev(levParent);
    }

    protected virtual void SetEquipMaxLev(Transform levParent)
    {
        //设置升级进度条
        Text txtLevupPercent = levParent.Find("txtLevupPercent").GetComponent<Text>();
        txtLevupPercent.text = "Max";
        Slider sldLevupPercent = levParent.Find("sldLevupPercent").GetComponent<Slider>();
        // A full bar and the "Max" label, with the up arrow hidden and the level-up animation
        // stopped.
        sldLevupPercent.value = 1f;
        levParent.Find("imgUp").gameObject.SetActive(false);
        //设置特效
        SpriteAnimation stateLevup = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
        stateLevup.stop();
    }

    protected void SetName()
    {
        // Only the last lookup is checked; if body, palBaseInfo or btmName were missing, the
        // chained Find would throw before reaching it.
        if (transform.Find("body").Find("palBaseInfo").Find("btmName").Find("txtName") != null)
        {
            Text txtName = transform.Find("body").Find("palBaseInfo").Find("btmName").Find("txtName").GetComponent<Text>();
            txtName.text = equipData.name;
        }
    }

    public void ClickBtnTryEquip()
    {
        if (isShowVideo)
        {
            return;
        }

        isShowVideo = true;
        // The guard is released after two seconds whatever the video outcome.
        StartCoroutine(ReleaseVideoDelay());

        int showCallback = GameSDKManager.s_instance.CanShowVideo();
        // The availability result from CanShowVideo and this border are both handed to ShowVideo.
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTryEquip, this, showCallback);
    }

    IEnumerator ReleaseVideoDelay()
    {
        yield return new WaitForSeconds(2f);
        isShowVideo = false;
    }

    public void ViewVideoSuccessCallback()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.collectACoin);

        // The try is recorded before tracking, then this border closes before the completion
        // border is pushed.
        EquipDataManager.TryOnce();
        UmengTrack.Track(UmengTrack.TRACK_ID.tryEquip,0,"view", equipData.umengID);

        CloseBorder();
        UIBaseManager.PushANewBorder("common/CompleteBorder");
    }

    public void ViewVideoFailedCallback()
    {
        CloseBorder();
        // The failure prompt is given this border's GameObject after CloseBorder.
        UIBaseManager.PromptViewAdvFailed(gameObject);
    }
}
