/*
 * Panel that pushes an equipment item on trial: Init records the equipment type and starts
 * UIBaseManager's try-time check for this panel, the public callbacks refresh the countdown text
 * or end the trial, and the advert button asks GameSDKManager for a video tied to this panel,
 * guarded by isViewAdv until a success or failure callback arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushEquip : MonoBehaviour
{
    public Button btnViewAdvForEquip;

    public Image pushEquip;

    public GameObject palPropItem;

    public Button btnPushEquip;

    EquipType equipType;

    bool isViewAdv;
    public void Init(EquipType type)
    {
        equipType = type;
        // Cleared on each Init so a reused panel accepts an advert press again.
        isViewAdv = false;
        StartCoroutine(UIBaseManager.CheckTryTimeExpired(0.5f, equipType, this));
    }

    void LoadEquipInfo(EquipData equipData)
    {
        string spritePath = UIBaseManager.GetUiSpritePath("EquipShop/");
        spritePath += equipData.itemPath;
        Image equipImage = transform.Find("pushEquip").Find("imgEquip").GetComponent<Image>();
        equipImage.sprite = Resources.Load(spritePath,typeof(Sprite)) as Sprite;
        GameObject palProp = transform.Find("palProp").gameObject;
        // Destroy takes effect at the end of the frame, so the child count stays fixed and
        // indexing by i reaches every old child.
        for(int i = 0 ; i < palProp.transform.childCount ; i++)
        {
            Destroy(palProp.transform.GetChild(i).gameObject);
        }
        for(int i = 0; i < equipData.levelDataList.Count ; i++)
        {
            int propType = equipData.levelDataList[i].propType;
            GameObject propItem = Instantiate(palPropItem);
            propItem.transform.SetParent(palProp.transform,false);
            PropTypeData txtData = EquipDataManager.GetPropTypeData(propType);
            Text txtPropItem = propItem.transform.Find("txtPropItem").GetComponent<Text>();
            txtPropItem.text = txtData.name;
            Slider sldPropItem = propItem.transform.Find("sldPropItem").GetComponent<Slider>();
            // The float cast makes this a fractional division, for example 30 over a limit of 120
            // puts the slider at 0.25.
            sldPropItem.value = (float)EquipDataManager.GetEquipPropDataByIndex(equipData,i) / txtData.limitData;
            Image imgEffect = propItem.transform.Find("imgEffect").GetComponent<Image>();
            UIBaseManager.SetPropEffectSprite((PropType)propType,ref imgEffect);
        }
    }

    public void TryEquipExpiredCallback()
    {
        gameObject.SetActive(false);
        // Ending the trial hides the panel and makes the best owned equipment of the same type
        // current.
        EquipData equipData = EquipDataManager.GetBestOwnedEquip(equipType);
        EquipDataManager.SetCurEquipId(equipType,equipData.id,true);
    }
    public void TryEquipRefreshCallback()
    {
        Text txtTryCd = btnViewAdvForEquip.transform.Find("imgCdBtm").Find("txtCutdown").GetComponent<Text>();
        // The remaining seconds are formatted by CDManager.TransToMSDataTime for the countdown
        // label.
        float  surplusSec = CDManager.CalEquipTrySurplusTime(equipType);
        txtTryCd.text = (CDManager.TransToMSDataTime(surplusSec));
    }

    public void ClickBtnAdv()
    {
		if(isViewAdv)
		{
			return;
		}
        int showType = GameSDKManager.s_instance.CanShowVideo();
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTryEquip, this, showType);
		// The flag is set after ShowVideo returns and cleared only by ViewVideoSuccessCallback or
		// ViewVideoFailedCallback.
		isViewAdv = true;
    }

    public void ViewVideoSuccessCallback()
    {
        isViewAdv = false;
    }

    public void ViewVideoFailedCallback()
    {
        UIBaseManager.PromptViewAdvFailed(btnViewAdvForEquip.gameObject);
        isViewAdv = false;
    }

    public void ClickBtnAdvBegan()
    {
        UIBaseManager.MakeBtnScale(btnViewAdvForEquip, true);
    }

    public void ClickBtnAdvCancle()
    {
        UIBaseManager.MakeBtnScale(btnViewAdvForEquip, false);
    }

    public void ClickBtnPushEquipBegan()
    {
        UIBaseManager.MakeBtnScale(btnPushEquip, true);
    }

    public void ClickBtnPushEquipCancle()
    {
        UIBaseManager.MakeBtnScale(btnPushEquip, false);
    }
}
