/*
 * Base for equipment display borders. LoadEquipInfo asks the overridable GetEquip to fill
 * equipData, then builds the characteristic text, one property row per non-skill entry, the model
 * show and the optional name. CheckPush, PushEquip, GetEquip and LoadButton are hooks with empty
 * or default bodies here. Closing goes through ClickBtnClose, once per instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipPush : MonoBehaviour
{
    public GameObject palPropItem;
    public GameObject rtCamera;
    public GameObject palMask;
    public Canvas cvsUI;
    public EquipComeShow equipShow;
    protected EquipType equipType;
    protected GameObject erulerObj;
    protected EquipData equipData;
    public Text txtCharacteristic;

    protected GameObject callBackLayer;
    protected LayerIndex layerIndex;
    protected GameObject callBackBorder;

    /// <summary>
    /// Set on the first ClickBtnClose and not reset here, so the close sound, tracking call and pop
    /// run at most once.
    /// </summary>
    protected bool isClose;


    /// <summary>
    /// By default the push is allowed; derived borders can return false.
    /// </summary>
    public virtual bool CheckPush()
    {
        return true;
    }

    public void SetCallBackLayer(GameObject layer, LayerIndex layerIdx)
    {
        this.callBackLayer = layer;
        this.layerIndex = layerIdx;
    }

    protected virtual void PushEquip(EquipType type)
    {

    }

    /// <summary>
    /// An override must assign equipData, because LoadEquipInfo reads it right after this call.
    /// </summary>
    protected virtual void GetEquip(EquipType type)
    {

    }


    protected void LoadEquipInfo(EquipType equipType)
    {
        this.GetEquip(equipType);
        string pathPrefixSprites = UIBaseManager.GetUiSpritePath("EquipShop/");
        pathPrefixSprites += this.equipData.itemPath;

        // The characteristic text is optional on the prefab; when present, it is shown only for
        // equipment with a characteristic.
        if (this.txtCharacteristic != null)
        {
            if (this.equipData.chrct != EquipCharacteristic.none)
            {
                this.txtCharacteristic.gameObject.SetActive(true);
                this.txtCharacteristic.text = DescManager.GetInstance().GetChrctDesc(this.equipData);
            }
            else
            {
                this.txtCharacteristic.gameObject.SetActive(false);
            }
            
        }
       
        GameObject palProp = this.transform.Find("palProp").gameObject;
        for (int i = 0; i < palProp.transform.childCount; i++)
        {
            Destroy(palProp.transform.GetChild(i).gameObject);
        }

        // Builds rows as the compare border does, but with one slider whose value is the raw
        // property divided by the type's limitData; for example, 30 with a limit of 100 gives 0.3.
        // i stays the levelDataList index, so skill entries do not shift the lookups.
        for (int i = 0; i < this.equipData.levelDataList.Count; i++)
        {
            if (this.equipData.levelDataList[i].propType == (int)PropType.skill)
            {
                continue;
            }
            int propType = this.equipData.levelDataList[i].propType;
            GameObject itemObj = Instantiate(this.palPropItem);
            itemObj.transform.SetParent(palProp.transform, false);
            PropTypeData data = EquipDataManager.GetPropTypeData(propType);
            Text txtProp = itemObj.transform.Find("txtPropItem").GetComponent<Text>();
            txtProp.text = data.name;
            float curProp = EquipDataManager.GetEquipPropData(this.equipData, (PropType)propType);

            Slider propItem = itemObj.transform.Find("sldPropItem").GetComponent<Slider>();
            propItem.value = EquipDataManager.GetEquipPropDataByIndex(this.equipData, i) / data.limitData;

            Text txtPercent = itemObj.transform.Find("txtPercent").GetComponent<Text>();
            txtPercent.text = EquipDataManager.GetPropDataDesc((PropType)propType, curProp);
            Image imgEffect = itemObj.transform.Find("imgEffect").GetComponent<Image>();
            UIBaseManager.SetPropEffectSprite((PropType)propType, ref imgEffect);
        }

        this.equipShow.StartShow(equipData);

        // The name label is optional and is filled only when the child exists.
        if (this.transform.Find("txtName") != null)
        {
            Text txtName = this.transform.Find("txtName").GetComponent<Text>();
            txtName.text = this.equipData.name;
        }

    }

    protected virtual void LoadButton()
    { }

    /// <summary>
    /// Pops the border, hides the optional mask, then calls ShowParticles with true and -1.
    /// </summary>
    public void CloseBorder()
    {
        UIBaseManager.PopBorder();
        if (this.palMask != null)
        {
            this.palMask.SetActive(false);
        }

        UIBaseManager.ShowParticles(true, -1);
    }

    public virtual void  ClickBtnClose()
    {
        if (this.isClose)
        {
            return;
        }
        this.isClose = true;

        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        UmengTrack.Track(UmengTrack.TRACK_ID.tryEquip, 0, "exit", this.equipData.umengID, 0, 0);
        this.CloseBorder();
    }
}
