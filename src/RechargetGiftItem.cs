/*
 * Fills one gift card in the recharge gift list and passes its buy and preview clicks on. The
 * parent list calls SetGiftUi and SetGiftIndex before SetItemContent. The buy click hands
 * giftIndex back to that parent's BuyGiftRequest, and the preview opens under the parent's own
 * parent transform. SetItemContent keeps the data, then sets the image, price, description texts
 * and a looping pulse on the help button. Only the first award set is shown. A local isBuying
 * flag, cleared by a coroutine after two seconds, ignores repeated taps in between.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary> 
/// 礼包项, 与具体礼包无关
/// </summary>
public class RechargetGiftItem : MonoBehaviour
{
    /// <summary>
    /// Assigned by SetGiftUi. It must be set before ClickBtnBuy or ClickBtnHelp, because both of
    /// them use it.
    /// </summary>
    protected RechargetGiftUi giftUi = null;//父对象
    protected bool isBuying = false;//是否正在购买
    /// <summary>
    /// Gift slot number. The parent uses it to look up recharge data, and it is matched against
    /// curIndex to find this card again when the card fades out after a purchase.
    /// </summary>
    public int giftIndex;//礼包索引

    /// <summary>
    /// Kept from SetItemContent so the help button can rebuild the equipment id list later.
    /// </summary>
    private RechargeGiftData itemData;   //物品数据

    /// <summary>
    /// 设置父对象
    /// </summary>
    public void SetGiftUi(RechargetGiftUi ui)
    {
        giftUi = ui;
    }

    public void SetGiftIndex(int index)
    {
        giftIndex = index;
    }

    /// <summary>
    /// 购买按钮
    /// </summary>
    public virtual void ClickBtnBuy()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        // Taps within two seconds of an accepted tap stop here, though the click sound above still
        // plays for them.
        if (isBuying) return;
        isBuying = true;
        // This flag is cleared only by time, not by the purchase result. The parent's own isBuying
        // still blocks a second billing request while one is open.
        StartCoroutine(CancelBuyFlagDelay(2f));// 是为了防止购买中断,发生异常

        giftUi.BuyGiftRequest(giftIndex);
    }

    public virtual void SetItemContent(RechargeGiftData data, string price)
    {
        itemData = data;

        SetEquipImage(data);//设置图片
        SetGiftPrice(price);
        SetEquipContent(data);//设置文本内容
        ScaleHelp();
    }

    protected void ScaleHelp()
    {
        //问号按钮动画
        Button btnHelp = transform.Find("btnHelp").GetComponent<Button>();
        // Grows to 1.25 times over 0.5 s, then shrinks back to normal size over 1.5 s.
        // SetLoops(-1) repeats this two-second cycle until the tween is killed.
        Tween tween1 = btnHelp.transform.DOScale(1.25f, 0.5f);
        Tween tween2 = btnHelp.transform.DOScale(1f, 1.5f);
        Sequence sequence = DOTween.Sequence();
        sequence.Append(tween1);    // 动画1
        sequence.Append(tween2);   // 动画2
        sequence.SetLoops(-1);   // 无限次播放
    }

    protected void SetGiftPrice(string price)
    {
        Button btnBuy = transform.Find("btnBuy").GetComponent<Button>();
        Text txtPrice = btnBuy.transform.Find("txtPrice").GetComponent<Text>();
        txtPrice.text = price;
    }

    /// <summary>
    /// 设置物品描述
    /// </summary>
    protected virtual void SetEquipContent(RechargeGiftData data)
    {
        Text txtDesc = transform.Find("txtDesc").GetComponent<Text>();
        // priceDesc goes to txtDesc and desc goes to txtEquipContents, and each passes through the
        // description parser first.
        txtDesc.text = DescManager.GetInstance().ParseDescString(data.priceDesc);
        Text txtGiftContents = transform.Find("txtEquipContents").GetComponent<Text>();
        txtGiftContents.text = DescManager.GetInstance().ParseDescString(data.desc);

        GameObject btmContent = transform.Find("btmContent").gameObject;//底下资源显示类型
        Text txtCoin = btmContent.transform.Find("txtCoin").GetComponent<Text>();
        Text txtCash = btmContent.transform.Find("txtCash").GetComponent<Text>();

        // Only the first award set is shown, and an empty awardDatas list throws here. The awtype,
        // awardId and award lists are read with the same index, so they must be the same length.
        RechargeAwardData awardData = data.awardDatas[0];
        GameObject btmEquip = btmContent.transform.Find("btmEquip").gameObject;
        GameObject btmBow = btmEquip.transform.Find("btmBow").gameObject;//底下弓箭数据
        GameObject palEquipBow = btmBow.transform.Find("palEquipPropData").gameObject;//弓箭数据
        GameObject btmArrow = btmEquip.transform.Find("btmArrow").gameObject;//底下弓箭数据
        GameObject palEquipArrow = btmArrow.transform.Find("palEquipPropData").gameObject;//弓箭数据
        GameObject btmSight = btmEquip.transform.Find("btmSight").gameObject;//底下瞄准器数据
        GameObject palEquipSight = btmSight.transform.Find("palEquipPropData").gameObject;//瞄准器数据


        // An equipment reward turns on the matching bow, arrow or sight panel, which otherwise
        // keeps its prefab state. Diamond and gold rewards set the cash and coin labels, and a
        // later entry of the same kind overwrites an earlier one.
        for (int i = 0; i < awardData.awtype.Count; i++)
        {
            if (awardData.awtype[i] == AwardType.equip)
            {
                EquipData equipData = EquipDataManager.GetEquipData(awardData.awardId[i]);
                if (equipData.type == EquipType.arrow)
                {
                    btmArrow.SetActive(true);
                    LoadeEquipDataForItem(equipData, palEquipArrow);
                }
                else if (equipData.type == EquipType.bow)
                {
                    btmBow.SetActive(true);
                    LoadeEquipDataForItem(equipData, palEquipBow);
                }
                else if (equipData.type == EquipType.sight)
                {
                    btmSight.SetActive(true);
                    LoadeEquipDataForItem(equipData, palEquipSight);
                }
            }
            else if (awardData.awtype[i] == AwardType.diamond)
            {
                txtCash.text = awardData.award[i].ToString();
            }
            else if (awardData.awtype[i] == AwardType.gold)
            {
                txtCoin.text = awardData.award[i].ToString();
            }
        }
    }

    /// <summary>
    /// 加载装备数据显示
    /// </summary>
    protected void LoadeEquipDataForItem(EquipData equipData, GameObject palEquip)
    {
        // Adds one row to the given panel for each property in levelDataList that is not hidden.
        // Rows are appended to what the panel already holds.
        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            int type = equipData.levelDataList[i].propType;
            if(EquipDataManager.IsHidproperty((PropType)type))
            {
                //隐藏属性
                continue;
            }

            PropTypeData pTypeData = EquipDataManager.GetPropTypeData(type);
            // The value is taken from the equipment for this property type and then formatted by
            // GetPropDataDesc for the row text.
            float propData = EquipDataManager.GetEquipPropData(equipData, (PropType)type);

            GameObject itemObj = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "itemEquipPropData");
            itemObj.transform.SetParent(palEquip.transform, false);
            itemObj.transform.Find("txtPropName").GetComponent<Text>().text = pTypeData.name;
            itemObj.transform.Find("txtPropData").GetComponent<Text>().text = EquipDataManager.GetPropDataDesc((PropType)type, propData);
        }
    }

    /// <summary>
    /// 设置装备图片
    /// </summary>
    protected void SetEquipImage(RechargeGiftData data)
    {
        Image equipImage = transform.Find("imgEquip").GetComponent<Image>();
        // The path is the rechargeGift sprite folder plus imgPath. If no Sprite loads, the cast
        // yields null and the image gets no sprite.
        string equipImagePath = UIBaseManager.GetUiSpritePath("rechargeGift/") + data.imgPath;
        equipImage.sprite = Resources.Load(equipImagePath, typeof(Sprite)) as Sprite;
    }

    protected IEnumerator CancelBuyFlagDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isBuying = false;
    }

    /// <summary>
    /// 点击预览按钮
    /// </summary>
    public void ClickBtnHelp()
    {
        // Collects only equipment ids from the first award set and leaves out gold and diamond
        // entries. A gift with no equipment therefore sends an empty list to the preview.
        RechargeAwardData awardData = itemData.awardDatas[0];
        List<int> equipIdList = new List<int>();
        for (int i = 0; i < awardData.awtype.Count; i++)
        {
            if (awardData.awtype[i] == AwardType.equip)
                equipIdList.Add(awardData.awardId[i]);
        }

        // The preview is parented under giftUi's parent, so SetGiftUi must have run first.
        GameObject giftPreview = UIBaseManager.PushNewBorder("palPushGiftEquip", giftUi.transform.parent);
        GiftEquipPreview preview = giftPreview.GetComponent<GiftEquipPreview>();
        preview.InitContent(equipIdList);
    }

}
