/*
 * Runs an equipment shop screen in Unity. Each time the screen is enabled, it rebuilds two areas
 * from EquipDataManager: the per-type selector panel (palSelectEquipBags) and the per-type
 * equipment bags (gmobjAllEquipBags). It then keeps both in step as the player equips, upgrades,
 * buys or unlocks items. The field equipType holds the selected type, and equipId the equipment
 * whose buy area ShowEquipBuy lays out. ShowEquipBuy also picks btnBuy and eventType, which
 * ClickBuyBtn reads to either equip or buy. Popup borders receive this instance, and the public
 * callback methods redraw the affected slots, sharing SetOneEquipItem to draw each equipment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Text;


public class EquipShopUiManager : MonoBehaviour 
{
    /// <summary>
    /// Row prefab, cloned once for each visible property in ShowEquip and parented under palProp.
    /// </summary>
    public GameObject palPropItem;  
    Text    txtName;
    GameObject palProp;
    /// <summary>
    /// Holds either btnBuySmall or btnBuyLarget. It is assigned only in ShowEquipBuy, so
    /// IsEquipUnlock and the press handlers depend on ShowEquipBuy having run first.
    /// </summary>
    Button btnBuy;
    public Image palTop;
    public GameObject rtCamera;       
    public GameObject btnBow;
    public GameObject btnArrow;
    public GameObject btnGear;
    public GameObject btnSight;
    public Image imgAbout;
    public Text txtDesc;

    public Button   btnPrev;
    public Button   btnNext;

    public Image palMask;   

    public GameObject equipContent;

    public TopUiManager topUiManager;

    public BottomManager bottomUi;    

    public Button btnAdvForTry;
    public BuyEquipPush buyEquipPush;   

    public Button btnAfterBuyConfirm;
    public Canvas cvsUi;
    public EquipComeShow equipShow;

    public Button btnFree;
    public Button btnBuyLarget;
    public Button btnBuySmall;

    /// <summary>
    /// Guards ClickBtnFreeEquip against repeat presses. It is set on a press and cleared one second
    /// later by ReleaseFree, so a quick double tap pushes only one free-unlock border.
    /// </summary>
    bool isViewFree = false;

    public Text txtCharacteristic;

    /// <summary>
    /// Property rows created by ShowEquip. They are destroyed and rebuilt on every call, so rows
    /// from the previous equipment never remain.
    /// </summary>
    List<GameObject> propItemList = new List<GameObject>();     

    GameObject erulerObj;

    /// <summary>
    /// Equipment described by the buy area. ShowEquipBuy, BuyEquip, ObainNewEquip, TryOnceSuccess
    /// and ClickBtnFreeEquip all read it.
    /// </summary>
    int equipId;
    /// <summary>
    /// Currently selected type. SelectEquipType reads it as the previous selection before
    /// overwriting it, so it must still hold the old type when that method starts.
    /// </summary>
    EquipType equipType;
    EquipType lastType;

    /// <summary>
    /// Set by ShowEquipBuy and read by ClickBuyBtn: 0 means the shown equipment is not owned and
    /// the button buys; 1 means it is owned and the button equips.
    /// </summary>
    int eventType;

    /// <summary>
    /// Position in equipsByTypeGrp of the highlighted list item. SelectItem clears the highlight at
    /// this position, and ObainNewEquip recomputes it after an equipment is granted.
    /// </summary>
    public int     index;

    /// <summary>
    /// Equipment ids for the list under equipContent; child i of equipContent shows
    /// equipsByTypeGrp[i].
    /// </summary>
    List<int> equipsByTypeGrp;

    int loadBitchStart;
    int loadBitchCount = 10;
    
    public EquipUnlockEvent unlockEvent;

    public Transform equipGuid;

    /// <summary>
    /// Stays false until the first OnEnable runs StartProc. Later enables take the lighter
    /// OnEnableProc path.
    /// </summary>
    bool isInit = false;

    public RotationZLoop chestLight;
    
    public  SwitchBlockScroll   switchScroll;

    public  GameObject  gmobjAllEquipBags;
    public  Image       palSelectEquipBags;

    /// <summary>
    /// Hides the ad banner every time the screen appears. The first enable runs the full StartProc
    /// and clears the free-button guard. Later enables only rebuild the panels, skipping UI init,
    /// the guide check and the chest light.
    /// </summary>
    void OnEnable()
    {
        GameSDKManager.s_instance.HideBanner();
        if (!isInit)
        {
            StartProc();
            isViewFree = false;
            isInit = true;
        }
        else
        {
            OnEnableProc();
        }
    }

    void OnDisable()
    {        
        UIBaseManager.OnDisableProc();
    }

    /// <summary>
    /// One-time setup. LoadPlayerSelectEquips must run before SelectEquipType, because
    /// SetOneSelectEquip hides each slot's info and upgrade buttons and SelectEquipType then shows
    /// the right one for the selected type. Running them in the other order would leave both
    /// buttons hidden.
    /// </summary>
    void StartProc()
    {
        UIBaseManager.UiInit(palMask);

        switchScroll.InitScroll();
        LoadPlayerSelectEquips();
        // isFirstLoad is true here, so no previous slot is restored, and bow becomes the selected
        // type.
        SelectEquipType(EquipType.bow, true);
        LoadEquipItems();
        // Runs only on the first enable, so the guide overlay is decided once per lifetime of this
        // component.
        CheckHasEquipGuid();
        chestLight.StartMoveLater();
    }

    public void EquipShopGuidEvent()
    {
    }

    public void ThresholdGuidEvent()
    {
    }

    /// <summary>
    /// Same rebuild as StartProc, without UiInit, the guide check or the chest light. The
    /// isFirstLoad argument again skips resetting the previous type's slot.
    /// </summary>
    void OnEnableProc()
    {
        switchScroll.InitScroll();
        LoadPlayerSelectEquips();
        SelectEquipType(EquipType.bow, true);
        LoadEquipItems();
    }

    // Update is called once per frame
    void Update()
    {
        // Unity maps the Android back key to Escape, so both go to UIBaseManager's shared back
        // handler.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIBaseManager.EspaseProc();
        }
    }

    /// <summary>
    /// Rebuilds the detail panel for equipId: destroys old property rows, then sets the name, an
    /// optional characteristic line and one row per visible property. It finishes by laying out the
    /// buy area.
    /// </summary>
    void ShowEquip()
    {       
        // claearn equip props
        for (int i = 0; i < propItemList.Count; ++i )
        {
            Destroy(propItemList[i]);
        }
        propItemList.Clear();

        EquipData equipData = EquipDataManager.GetEquipData(equipId);

        //set title
        txtName.text = equipData.name;

        //set desc
        if (equipData.chrct != EquipCharacteristic.none)
        {
            txtCharacteristic.gameObject.SetActive(true);
            txtCharacteristic.text = DescManager.GetInstance().GetChrctDesc(equipData);
        }
        else
        {
            txtCharacteristic.gameObject.SetActive(false);
        }
        
        // set prop

        propItemList = new List<GameObject>();
        // Rows follow levelDataList order. Hidden property types are skipped, so there can be
        // fewer rows than list entries while i still indexes levelDataList.
        for (int i = 0; i < equipData.levelDataList.Count; ++i )
        {
            int propType = equipData.levelDataList[i].propType;
            if (EquipDataManager.IsHidproperty((PropType)propType))
            {
                continue;
            }
            
            GameObject propItem = Instantiate(palPropItem);
            // Passing false to SetParent keeps the prefab's local layout values instead of
            // preserving its world position.
            propItem.transform.SetParent(palProp.transform, false);
            propItemList.Add(propItem);

            PropTypeData  propData = EquipDataManager.GetPropTypeData(propType);
            Text    propName        = propItem.transform.Find("txtPropItem").GetComponent<Text>();
            propName.text = propData.name;
            
            float propValue = EquipDataManager.GetEquipPropData(equipData, (PropType)propType);          
            Slider propSldValue = propItem.transform.Find("sldPropItem").GetComponent<Slider>();
            // The bar fills by the value at position i divided by the type's limitData. The
            // percent label below uses the value looked up by property type instead.
            propSldValue.value = EquipDataManager.GetEquipPropDataByIndex(equipData, i) / propData.limitData;

            Text propPercent = propItem.transform.Find("txtPercent").GetComponent<Text>();
            propPercent.text = EquipDataManager.GetPropDataDesc((PropType)propType, propValue);          

            // set icon
            Image img = propItem.transform.Find("imgEffect").GetComponent<Image>();
            UIBaseManager.SetPropEffectSprite((PropType)propType, ref img);
        }        
        // The buy area depends on ownership and balance, so it is refreshed whenever the detail
        // panel is rebuilt.
        ShowEquipBuy();        
    }

    public void ViewVideoSuccessCallback()
    {
        TryOnceSuccess();
    }

    /// <summary>
    /// Handles a finished rewarded video. EquipDataManager first records unlocks earned by video,
    /// then unlockEvent reports whether one applies. If so, the equipment is granted as if bought
    /// and removed from the new-unlock list. Otherwise the shown equipment becomes current for
    /// equipType (third argument false), the try is tracked, and a success border is pushed on the
    /// parent transform.
    /// </summary>
    public void TryOnceSuccess()
    {
        EquipData equipData = EquipDataManager.GetEquipData(equipId);
        EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.viewVedio);
        bool isUnlocked = unlockEvent.CheckNewEquipUnlock(EquipUnlockCond.viewVedio);  
        if (isUnlocked == true)
        {
            ObainNewEquip();
            EquipDataManager.RemoveNewUnlockEquips(equipData.id);
        }
        else
        {
            MusicManager.PlaySound("sound/GetEquip");
            if (equipData != null)
            {
                EquipDataManager.SetCurEquipId(equipType, equipData.id, false);
            }
            UmengTrack.Track(UmengTrack.TRACK_ID.tryEquip, 0, "view",  equipData.umengID, 0, 0);
            UIBaseManager.PushNewBorder("palCompleteSuccess", transform.parent, BorderShowMode.scaleUp);
        }        
    }
    
    public void ViewVideoFailedCallback()
    {  
        // The failure prompt is anchored to the ad button before the button is hidden.
        UIBaseManager.PromptViewAdvFailed(btnAdvForTry.gameObject);
        btnAdvForTry.gameObject.SetActive(false);        
    }

    public void TryEquipExpiredCallback(EquipType type)
    {
    }


    public void TryEquipRefreshCallback()
    {
        // Writes the remaining try time for the selected type into the countdown label on the ad
        // button. The label is found through the imgCdBtm child, so that hierarchy must exist.
        Text txtCutdown = btnAdvForTry.transform.Find("imgCdBtm").Find("txtCutdown").GetComponent<Text>();
        float surplusTime = CDManager.CalEquipTrySurplusTime(equipType); 
        txtCutdown.text = CDManager.TransToMSDataTime(surplusTime);                
    }

    /// <summary>
    /// Balances may change after an in-app purchase, so the buy area is laid out again to update
    /// prices and enabled state.
    /// </summary>
    public void IapCallback()
    {               
        ShowEquipBuy();        
    }

    /// <summary>
    /// Lays out the buy area for equipId. Free equipment shows the free button beside the small buy
    /// button; other equipment shows only the large one, and the visible one becomes btnBuy. Owned
    /// equipment sets eventType 1 and shows EQUIP, or EQUIPPED with the button disabled if it is
    /// already current. Unowned equipment sets eventType 0, then either shows the level lock and
    /// stops, or shows the price and greys out the button when the balance is short.
    /// </summary>
    void ShowEquipBuy()
    {        
        EquipData equipData = EquipDataManager.GetEquipData(equipId);

        if (EquipDataManager.IsEquipFree(equipId))
        {
            btnFree.gameObject.SetActive(true);
            btnBuySmall.gameObject.SetActive(true);
            btnBuyLarget.gameObject.SetActive(false);
            btnBuy = btnBuySmall;
        }
        else
        {
            btnFree.gameObject.SetActive(false);
            btnBuySmall.gameObject.SetActive(false);
            btnBuyLarget.gameObject.SetActive(true);
            btnBuy = btnBuyLarget;
        }        

        // All children are looked up by name under whichever button was just chosen, so both
        // button prefabs need the same child names.
        GameObject txtHasEquip = btnBuy.transform.Find("txtHasEquip").gameObject;

        GameObject imgGold = btnBuy.transform.Find("imgGold").gameObject;
        GameObject txtPrice = btnBuy.transform.Find("txtPrice").gameObject;

        GameObject imgEquiping = btnBuy.transform.Find("imgEquiping").gameObject;

        GameObject txtOriPrice = btnBuy.transform.Find("txtOriPrice").gameObject;   
        txtOriPrice.SetActive(false);

        string strIconPath = UIBaseManager.GetUiSpritePath("public/");
        // Gold gets one currency icon, and every other currency gets the other.
        if (equipData.currency == CurrencyType.gold)
        {
            strIconPath += "ne_jb_2";
        }
        else
        {
            strIconPath += "ne_qb_1";
        }

        imgGold.GetComponent<Image>().overrideSprite = Resources.Load(strIconPath, typeof(Sprite)) as Sprite;

        // check has equip 
        if (EquipDataManager.IsOwnedEquip(equipId))
        {
            // With eventType 1, the next ClickBuyBtn equips instead of buying.
            eventType = 1;
            
            // Owned equipment skips the level check, so any lock badge left from an earlier layout
            // is hidden here.
            GameObject imgLevLock = btnBuy.transform.Find("imgLevLock").gameObject;
            imgLevLock.SetActive(false);

            txtHasEquip.SetActive(true);
            imgGold.SetActive(false);
            txtPrice.SetActive(false);

            // Already current for this type: the button stays visible but disabled, so it cannot
            // be equipped twice.
            if (EquipDataManager.GetCurEquipId(equipType) == equipId)
            {
                string strPath = UIBaseManager.GetUiSpritePath("public/shop_g_10");
                btnBuy.GetComponent<Image>().overrideSprite = Resources.Load(strPath, typeof(Sprite)) as Sprite;

                txtHasEquip.GetComponent<Text>().text = "EQUIPPED";
                btnBuy.interactable = false;
            }
            else
            {
                string strPath = UIBaseManager.GetUiSpritePath("public/shop_g_10");
                btnBuy.GetComponent<Image>().overrideSprite = Resources.Load(strPath, typeof(Sprite)) as Sprite;
                txtHasEquip.GetComponent<Text>().text = "EQUIP";
                btnBuy.interactable = true;               
            }
        }
        else
        {
            eventType = 0;
            
            txtHasEquip.SetActive(false);
            imgGold.SetActive(true);
            txtPrice.SetActive(true);

            // When the level requirement is not met, IsEquipUnlock has already disabled the button
            // and shown the lock. The early return leaves the price text and button sprite
            // unchanged.
            if (IsEquipUnlock(equipData) == true)
            {
                return;
            }
            
            txtPrice.GetComponent<Text>().text = equipData.price.ToString();
            string strPath = UIBaseManager.GetUiSpritePath("public/shop_g_11");
            btnBuy.GetComponent<Image>().overrideSprite = Resources.Load(strPath, typeof(Sprite)) as Sprite;
            
            if (equipData.currency == CurrencyType.gold)
            {
                // The comparison is >=, so an exact balance is enough. With 500 gold and a price
                // of 800, the button is greyed and disabled; with 800 or more, it is enabled.
                if (GameDataManager.gold >= equipData.price)
                {
                    btnBuy.interactable = true;
                }
                else
                {
                    string strPath2 = UIBaseManager.GetUiSpritePath("public/ne_ty_bt11");
                    btnBuy.GetComponent<Image>().overrideSprite = Resources.Load(strPath2, typeof(Sprite)) as Sprite;
                    btnBuy.interactable = false;
                }
            }
            else
            {
                int price = equipData.price;
                if (GameDataManager.diamond >= price)
                {
                    btnBuy.interactable = true;
                }
                else
                {
                    string strPath3 = UIBaseManager.GetUiSpritePath("public/ne_ty_bt11");
                    btnBuy.GetComponent<Image>().overrideSprite = Resources.Load(strPath3, typeof(Sprite)) as Sprite;
                    btnBuy.interactable = false;
                }
            }
        }       
    }

    /// <summary>
    /// Returns true when the player's level is below equipData.unlock. In that case it disables
    /// btnBuy and shows the lock badge with "LV." plus the required level. Otherwise it hides the
    /// badge and returns false. Example: level 4 against unlock 6 shows "LV.6" and returns true.
    /// </summary>
    bool IsEquipUnlock(EquipData equipData)
    {        
        bool isUnlock = GameDataManager.lev >= equipData.unlock;
        GameObject imgLevLock = btnBuy.transform.Find("imgLevLock").gameObject;
        imgLevLock.SetActive(!isUnlock);        
        if (!isUnlock)
        {            
            btnBuy.interactable = false;
            Text txtLev = imgLevLock.transform.Find("txtLev").GetComponent<Text>();
            txtLev.text = "LV." + equipData.unlock;

            return true;
        }
        return false;
    }

    IEnumerator RefreshItemDelay(float delay, int index)
    {
        yield return new WaitForSeconds(delay);
        RefreshItem(index);
    }

    /// <summary>
    /// Waits one frame, then refreshes every list item and reselects index. Unity applies Destroy
    /// at the end of the frame, so right after LoadEquips the destroyed children still occupy the
    /// first child indices that RefreshItem and SelectItem read.
    /// </summary>
    IEnumerator RefreshItems()
    {
        yield return null;

        for(int i = 0; i < equipsByTypeGrp.Count; ++i)
        {
            RefreshItem(i);
        }

        SelectItem(index);
    }

    IEnumerator SelectItemDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        SelectItem(index);
    }

    /// <summary>
    /// Makes equipId current for equipType. The following layout then shows EQUIPPED with the
    /// button disabled.
    /// </summary>
    void DressEquip()
    {
        EquipDataManager.SetCurEquipId(equipType, equipId);
        ShowEquipBuy();       
    }

    /// <summary>
    /// Charges the price in the equipment's currency by passing a negative amount to
    /// ChangeGoldOnline or ChangeDiamondOnline, and the returned bool picks the branch. On success,
    /// the equipment is granted, the matching balance in the top bar is redrawn, purchase events
    /// are logged, and a success border is pushed on cvsUi. On failure, the top bar opens the coin
    /// or diamond shop for that currency.
    /// </summary>
    void BuyEquip()
    {
        EquipData equipData = EquipDataManager.GetEquipData(equipId);

        bool isSucess = false;
        // check gold or diamond
        if (equipData.currency == CurrencyType.gold)
        {            
            isSucess = GameDataManager.ChangeGoldOnline(-equipData.price);
        }
        else
        {
            isSucess = GameDataManager.ChangeDiamondOnline(-equipData.price);
        }

        if(isSucess)
        {
            ObainNewEquip();      
            
            if(equipData.currency == CurrencyType.gold )
                palTop.GetComponent<TopUiManager>().ReflushGold();
            else
                palTop.GetComponent<TopUiManager>().ReflushDiamond();
            
            // Analytics and SDK purchase logs receive the equipment's tracking id and price.
            UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, equipData.umengID, string.Empty, equipData.price, 0);
            GameSDKManager.GetInstance().FBLogBuyItem(equipData.umengID, "diamond", equipData.price);
            UIBaseManager.PushNewBorder("palCompleteSuccess", cvsUi.transform, BorderShowMode.scaleUp);
        }else
        {
            if( equipData.currency == CurrencyType.gold )
                topUiManager.ClickCoinShop();
            else
                topUiManager.ClickDiamondShop();
        }
    }

    /// <summary>
    /// Grants equipId through EquipDataManager and plays the pickup sound. It then moves index to
    /// the equipment's position in the type's show order and lays out the buy area again, which now
    /// reads EQUIP because the item is owned.
    /// </summary>
    public void ObainNewEquip()
    {
        MusicManager.PlaySound("sound/GetEquip");

        EquipData equipData = EquipDataManager.GetEquipData(equipId);
        EquipDataManager.ObtainNewEquip(equipData);

        index = EquipDataManager.GetEquipShowIndex(equipType, equipId);

        ShowEquipBuy();         
    }

    /// <summary>
    /// Routes the tap by the eventType set in the last ShowEquipBuy: 1 equips, and any other value
    /// buys.
    /// </summary>
    public void ClickBuyBtn()
    {      
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);   
        if (eventType == 1)
        {
            // equip it
            DressEquip();
        }
        else
        {
            BuyEquip();
        }
    }

    /// <summary>
    /// Skips the press-scale effect while btnBuy is disabled. ClickBuyBtnUp applies the same check
    /// before restoring the scale.
    /// </summary>
    public void ClickBuyBtnDown()
    {
        if (btnBuy.interactable == false)
        {
            return ;
        }
        UIBaseManager.MakeBtnScale(btnBuy, true);
    }

    public void ClickBuyBtnUp()
    {
        if(btnBuy.interactable == false)
        {
            return ;
        }
        UIBaseManager.MakeBtnScale(btnBuy, false);
    }

    /// <summary>
    /// Prev and Next switch between the pressed sprite ending in 13b and the normal one ending in
    /// 13. Prev passes its path as the third argument of ChangeBtnStatus, and Next passes it as the
    /// first.
    /// </summary>
    public void ClickPrevDown()
    {
        UIBaseManager.ChangeBtnStatus(btnPrev, string.Empty, string.Empty, "UISprite/EquipShop/archery_bottun_13b");
    }

    public void ClickPrevUp()
    {
        UIBaseManager.ChangeBtnStatus(btnPrev, string.Empty, string.Empty, "UISprite/EquipShop/archery_bottun_13");
    }

    public void ClickNextDown()
    {
        UIBaseManager.ChangeBtnStatus(btnNext, "UISprite/EquipShop/archery_bottun_13b", string.Empty, string.Empty);
    }

    public void ClickNextUp()
    {
        UIBaseManager.ChangeBtnStatus(btnNext, "UISprite/EquipShop/archery_bottun_13", string.Empty, string.Empty);
    }


    public void ClickBackBtn()
    {       
        UIBaseManager.BackAndHideCvs(false);
    }
    
    /// <summary>
    /// Pushes the about border on cvsUi, sliding it in from the top.
    /// </summary>
    public void ClickBtnAbout()
    {       
        UIBaseManager.PushANewBorder("EquipShop/palAbout", cvsUi.transform, BorderShowMode.flyFromTop);
    }

    /// <summary>
    /// Hides the about panel's borderMask child, then asks UIBaseManager to pop the border.
    /// </summary>
    public void ClickCloseAbout()
    {
        GameObject palMask = imgAbout.transform.Find("borderMask").gameObject;
        palMask.SetActive(false);
        UIBaseManager.PopBorder();
    }

    /// <summary>
    /// Clears equipContent and creates one item for each entry of equipsByTypeGrp. Destroy is
    /// deferred to the end of the frame, so during this frame the new items are appended after the
    /// old children, which still count in childCount and GetChild.
    /// </summary>
    void LoadEquips(EquipType type)
    {
        int childCount = equipContent.transform.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            Destroy(equipContent.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < equipsByTypeGrp.Count; ++i)
        {
            LoadEquipItem(i);
        }
    }

    /// <summary>
    /// Updates the price area of list item idx, which must pair with equipsByTypeGrp[idx]. Owned
    /// equipment shows the owned label and hides the price and currency icon; unowned equipment
    /// shows its price. The original-price label is always hidden.
    /// </summary>
    public void RefreshItem(int idx)
    {
        GameObject equipItem = equipContent.transform.GetChild(idx).gameObject;
        EquipData equipData = EquipDataManager.GetEquipData(equipsByTypeGrp[idx]);

        Text txtOwned = equipItem.transform.Find("txtOwned").GetComponent<Text>();
        Text txtPrice = equipItem.transform.Find("txtPrice").GetComponent<Text>();
        Text txtOriPrice = equipItem.transform.Find("txtOriPice").GetComponent<Text>();
        Image imgGole = equipItem.transform.Find("imgGole").GetComponent<Image>();

        int equipId = equipsByTypeGrp[idx];
        if (EquipDataManager.IsOwnedEquip(equipId))
        {
            txtOwned.gameObject.SetActive(true);
            txtPrice.gameObject.SetActive(false);
            imgGole.gameObject.SetActive(false);
        }
        else
        {
            txtOwned.gameObject.SetActive(false);
            txtPrice.gameObject.SetActive(true);
            imgGole.gameObject.SetActive(true);
            txtPrice.text = equipData.price.ToString();
        }

        txtOriPrice.gameObject.SetActive(false);
    }

    /// <summary>
    /// Instantiates the equipItem prefab under equipContent and stores its list position and this
    /// manager on its EquipItem component. It then fills the equipment icon, the currency icon and
    /// the new badge.
    /// </summary>
    void LoadEquipItem(int idx)
    {
        EquipData equipData = EquipDataManager.GetEquipData(equipsByTypeGrp[idx]);

        GameObject equipItem = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "equipItem");
        equipItem.transform.SetParent(equipContent.transform, false);
        equipItem.GetComponent<EquipItem>().index = idx;
        equipItem.GetComponent<EquipItem>().SetEquipShopUI(this);

        string strPicPath = UIBaseManager.GetUiSpritePath("EquipShop/");
        strPicPath += equipData.itemPath;
       
        Image imgIcon = equipItem.transform.Find("imgEquip").GetComponent<Image>();
        imgIcon.sprite = Resources.Load(strPicPath, typeof(Sprite)) as Sprite;

        Image imgGole = equipItem.transform.Find("imgGole").GetComponent<Image>();
        string strIconPath = UIBaseManager.GetUiSpritePath("public/");
        if (equipData.currency == CurrencyType.gold)
        {
            strIconPath += "ne_jb_1";
        }
        else
        {
            strIconPath += "ne_jb_1x";
        }

        imgGole.sprite = Resources.Load(strIconPath, typeof(Sprite)) as Sprite;

        if (EquipDataManager.IsInNewEquip(equipData.id))
        {
            equipItem.transform.Find("imgNew").gameObject.SetActive(true);
        }
        else
        {
            equipItem.transform.Find("imgNew").gameObject.SetActive(false);
        }

        // Special equipment (isSpec 1) is hidden until it is owned. The object still exists, so
        // child indices keep matching equipsByTypeGrp.
        if (equipData.isSpec == 1 && !EquipDataManager.IsOwnedEquip(equipData.id))
        {
            equipItem.SetActive(false);            
        }
    }

    /// <summary>
    /// Moves the selection highlight from the child at the index field to newIndex; the index field
    /// itself is not updated here. If the newly selected equipment was flagged new, its badge is
    /// hidden and the flag removed, and then the type buttons' new flags are recomputed.
    /// </summary>
    public void SelectItem(int newIndex)
    {      
        MusicManager.PlaySoundWithEvent(SoundEvent.clickItem, -1);          
        GameObject equipItem = equipContent.transform.GetChild(index).gameObject;
        equipItem.transform.Find("imgSelect").gameObject.SetActive(false);

        GameObject equipItem2 = equipContent.transform.GetChild(newIndex).gameObject;

        equipItem2.transform.Find("imgSelect").gameObject.SetActive(true);

        int id = equipsByTypeGrp[newIndex];
        if (EquipDataManager.IsInNewEquip(id))
        {
            equipItem2.transform.Find("imgNew").gameObject.SetActive(false);
            EquipDataManager.RemoveNewEquips(id);
        }

        CheckTypeHasNew();
    }

    /// <summary>
    /// Sets the new flag on each of the bow, arrow, sight and gear buttons to on exactly when
    /// EquipDataManager still lists a new equipment of that type, and off otherwise.
    /// </summary>
    public void CheckTypeHasNew()
    {
        if (EquipDataManager.IsTypeInNewEquip(EquipType.bow))
        {           
            btnBow.transform.Find("flagNew").gameObject.SetActive(true);
        }
        else
        {
            btnBow.transform.Find("flagNew").gameObject.SetActive(false);
        }

        if (EquipDataManager.IsTypeInNewEquip(EquipType.arrow))
        {
            
            btnArrow.transform.Find("flagNew").gameObject.SetActive(true);
        }
        else
        {
            btnArrow.transform.Find("flagNew").gameObject.SetActive(false);
        }

        if (EquipDataManager.IsTypeInNewEquip(EquipType.sight))
        {
            
            btnSight.transform.Find("flagNew").gameObject.SetActive(true);
        }
        else
        {
            btnSight.transform.Find("flagNew").gameObject.SetActive(false);
        }

        if (EquipDataManager.IsTypeInNewEquip(EquipType.gear))
        {

            btnGear.transform.Find("flagNew").gameObject.SetActive(true);
        }
        else
        {
            btnGear.transform.Find("flagNew").gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Press and release scaling for the ad button, the after-buy confirm button and the free
    /// button all go through UIBaseManager.MakeBtnScale.
    /// </summary>
    public void ClickBtnAdvForTryBegin()
    {
        UIBaseManager.MakeBtnScale(btnAdvForTry, true);  
    }

    public void ClickBtnAdvForTryCancel()
    {
        UIBaseManager.MakeBtnScale(btnAdvForTry, false);
    }

    public void ClickBtnAfterBuyConfirmBegin()
    {
        UIBaseManager.MakeBtnScale(btnAfterBuyConfirm, true);
    }

    public void ClickBtnAfterBuyConfirmCancel()
    {
        UIBaseManager.MakeBtnScale(btnAfterBuyConfirm, false);
    }

    public void ClickBtnAfterBuyConfirm()
    {

    }

    /// <summary>
    /// Opens the free-unlock border for equipId. The isViewFree guard blocks repeat presses for one
    /// second, and ReleaseFree starts before the border lookup. The border name comes from the
    /// equipment's unlockCond, and an empty name pushes nothing. A pushed border gets the equipment
    /// id and this manager through FreeWayForEquip.InitEquipInfo.
    /// </summary>
    public void ClickBtnFreeEquip()
    {
        if (isViewFree)
        {
            return ;
        }
        isViewFree = true;

        StartCoroutine(ReleaseFree());
        EquipData equipData = EquipDataManager.GetEquipData(equipId);
        string pushName = EquipDataManager.GetFreeUnlockBorderName(equipData.unlockCond);
        if (pushName != string.Empty)
        {
            GameObject freeWayBorder = UIBaseManager.PushNewBorder(pushName, transform.parent, BorderShowMode.scaleUp);
            freeWayBorder.GetComponent<FreeWayForEquip>().InitEquipInfo(equipId, this);            
        }
    }

    public void ClickBtnFreeEquipBegan()
    {
        UIBaseManager.MakeBtnScale(btnFree, true);
    } 

    public void ClickBtnFreeEquipEnd()
    {
        UIBaseManager.MakeBtnScale(btnFree, false);
    }

    IEnumerator ReleaseFree()
    {
        yield return new WaitForSeconds(1.0f);
        isViewFree = false;
    }

    #region

    // load finished equip and show of entrance icon 
    protected void LoadPlayerSelectEquips()
    {
        // Child i of the selector panel shows the current equipment of the type whose value is i +
        // 1. With four children, types 1 to 4 are filled.
        for (int i = 0; i < palSelectEquipBags.transform.childCount; ++i)
        {
            SetOneSelectEquip((EquipType)(i + 1));
        }
    }

    /// <summary>
    /// Redraws the selector slot for a type, at child (int)type - 1, with the type's label and its
    /// current equipment. It hides both the info and upgrade buttons; SelectEquipType shows the
    /// right one again for the selected type.
    /// </summary>
    protected void SetOneSelectEquip(EquipType type)
    {
        Image selectImg = palSelectEquipBags.transform.GetChild((int)type - 1).GetComponent<Image>();

        // type
        Text txtType = selectImg.transform.Find("btmType").Find("txtType").GetComponent<Text>();
        txtType.text = DescManager.GetInstance().GetEquipTypeString(type);

        // eqiup item
        EquipData equipData = EquipDataManager.GetCurEquipData(type);

        Image playerEquipItem = selectImg.transform.Find("PlayerEquipItem").GetComponent<Image>();
        SetOneEquipItem(playerEquipItem, equipData);

        playerEquipItem.transform.Find("btnInfo").gameObject.SetActive(false);
        playerEquipItem.transform.Find("btnUpgrade").gameObject.SetActive(false);
    }

    /// <summary>
    /// Shared renderer for one equipment card, used by the selector slots and the bag slots. It
    /// sets quality frame, background, icon, name and level, then either the max-level look or card
    /// progress toward the next level.
    /// </summary>
    private void SetOneEquipItem(Image equipItem, EquipData equipData)
    {
        // quality
        equipItem.overrideSprite = Resources.Load(EquipDataManager.GetEquipQualityPath(equipData), typeof(Sprite)) as Sprite;

        // qa btm
        Image qaBtm = equipItem.transform.Find("btmEquipShow").GetComponent<Image>();
        qaBtm.overrideSprite = Resources.Load(EquipDataManager.GetEquipQualityBgPath(equipData), typeof(Sprite)) as Sprite;

        // equip logo
        string strPicPath = UIBaseManager.GetUiSpritePath("EquipShop/");
        strPicPath += equipData.itemPath;
        Image imgEquip = equipItem.transform.Find("imgEquip").GetComponent<Image>();
        imgEquip.sprite = Resources.Load(strPicPath, typeof(Sprite)) as Sprite;

        // name
        Text txtName = equipItem.transform.Find("txtName").GetComponent<Text>();
        txtName.text = equipData.name;

        // level
        Transform levParent = equipItem.transform.Find("equipLev").transform;
        Image levImg = levParent.Find("imgLev").GetComponent<Image>();
        levImg.overrideSprite = Resources.Load(EquipDataManager.GetEquipLevPath(equipData), typeof(Sprite)) as Sprite;
        Text txtLev = levImg.transform.Find("txtLev").GetComponent<Text>();
        txtLev.text = EquipDataManager.GetEquipLev(equipData.id).ToString();

         // next level percent
         int nextLevPercentValue = EquipDataManager.GetNextLevPercentCard(equipData.id);
         int nextLevNeedValue = EquipDataManager.GetNextLevNeedCard(equipData.id);

         // max lev
         if(EquipDataManager.IsEquipMaxLev(equipData.id))
         {
             SetEquipMaxLev(levParent);
         }
         else 
         {
             // show the num
             Text txtPercent = levParent.Find("txtLevupPercent").GetComponent<Text>();
             // Example: 3 of 5 cards shows "3/5" and a slider at 0.6. The float cast keeps 3/5
             // from becoming 0 through integer division.
             txtPercent.text = nextLevPercentValue + "/" + nextLevNeedValue;

             Slider sldPercent = levParent.Find("sldLevupPercent").GetComponent<Slider>();
             sldPercent.value = nextLevPercentValue / (float)nextLevNeedValue;

             // is can upgrade
             if (nextLevPercentValue >= nextLevNeedValue)
             {
                 SetEquipCanUpgrade(levParent, true);
             }
             else
             {
                 SetEquipCanUpgrade(levParent, false);
             }
         }
    }

    /// <summary>
    /// At max level the progress text reads "full lev.", the slider is full, and the up arrow and
    /// its animation are off.
    /// </summary>
    private void SetEquipMaxLev(Transform levParent)
    {       
        Text txtPercent = levParent.Find("txtLevupPercent").GetComponent<Text>();
        txtPercent.text = "full lev.";

        Slider sldPercent = levParent.Find("sldLevupPercent").GetComponent<Slider>();
        sldPercent.value = 1.0f;

        levParent.Find("imgUp").gameObject.SetActive(false);

        SpriteAnimation upgradeEffect = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
        upgradeEffect.stop();
    }

    /// <summary>
    /// When an upgrade is possible, shows the up arrow and starts the upgrade animation from
    /// SpriteFrameManager.advSpriteFrame with arguments true, 15 and 1. Otherwise it hides the
    /// arrow and stops the animation.
    /// </summary>
    private void SetEquipCanUpgrade(Transform levParent, bool canUpgrade)
    {
        if (canUpgrade)
        {
            levParent.Find("imgUp").gameObject.SetActive(true);

            SpriteAnimation upgradeEffect = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
            upgradeEffect.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15, 1);
            upgradeEffect.play();
        }
        else
        {
            levParent.Find("imgUp").gameObject.SetActive(false);

            SpriteAnimation upgradeEffect = levParent.Find("imgEffect").GetComponent<SpriteAnimation>();
            upgradeEffect.stop();
        }
    }

    /// <summary>
    /// Plays a particle effect on the type's selector slot, placed at z -20 and destroyed after 2
    /// seconds. It then snaps the slot to 1.1 scale and tweens it back to 1 over 0.3 seconds with
    /// DOTween.
    /// </summary>
    private void ShowChangeEquip(EquipType type)
    {
        // show effect
        Image selectImg = palSelectEquipBags.transform.GetChild((int)type - 1).GetComponent<Image>();

        GameObject particle = ResourceManager.CreateParticle("archerystars/SelectEquipItem");
        particle.transform.SetParent( selectImg.transform  , false );
        particle.transform.localPosition = new Vector3( 0 , 0 , -20 );
        UIBaseManager.DestroyObjDelay( 2.0f , particle );

        // scale hor btn
        selectImg.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        selectImg.rectTransform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.3f);
    }

    /// <summary>
    /// Moves the selected look between selector slots. Unless isFirstLoad is set, the previous
    /// equipType's slot returns to the shop_15 background with both buttons hidden, and the new
    /// slot gets shop_16. Exactly one button is then shown: info at max level or when cards are
    /// short, or upgrade with its animation once the card count reaches the requirement. equipType
    /// is assigned last so the reset still sees the old type.
    /// </summary>
    protected void SelectEquipType(EquipType type, bool isFirstLoad = false )
    {
        if (!isFirstLoad)
        {
            Image lastSelectTypeImg = palSelectEquipBags.transform.GetChild((int)equipType - 1).GetComponent<Image>();
            Image lastPlayerEquipImg = lastSelectTypeImg.transform.Find("PlayerEquipItem").GetComponent<Image>();

            // change bg 2
            StringBuilder strBtmBuilder = new StringBuilder();
            strBtmBuilder.Append(UIBaseManager.GetStarUiSpritePath("public/"));
            strBtmBuilder.Append("shop_15");

            lastSelectTypeImg.overrideSprite = Resources.Load(strBtmBuilder.ToString(), typeof(Sprite)) as Sprite;

            lastPlayerEquipImg.transform.Find("btnInfo").gameObject.SetActive(false);
            lastPlayerEquipImg.transform.Find("btnUpgrade").gameObject.SetActive(false);
        }

        Image selectTypeImg = palSelectEquipBags.transform.GetChild((int)type - 1).GetComponent<Image>();
        Image playerEquipImg = selectTypeImg.transform.Find("PlayerEquipItem").GetComponent<Image>();

        // change bg
        {
            StringBuilder strBtmBuilder2 = new StringBuilder();
            strBtmBuilder2.Append(UIBaseManager.GetStarUiSpritePath("public/"));
            strBtmBuilder2.Append("shop_16");

            selectTypeImg.overrideSprite = Resources.Load(strBtmBuilder2.ToString(), typeof(Sprite)) as Sprite;
        }
        //change btm burtton
        EquipData equipData = EquipDataManager.GetCurEquipData(type);
        int nextLevPercentValue = EquipDataManager.GetNextLevPercentCard(equipData.id);
        int nextLevNeedValue = EquipDataManager.GetNextLevNeedCard(equipData.id);

        GameObject btnUpgrade = playerEquipImg.transform.Find("btnUpgrade").gameObject;
        SpriteAnimation upgradeEffect = btnUpgrade.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
        GameObject btnInfo = playerEquipImg.transform.Find("btnInfo").gameObject;
        if (EquipDataManager.IsEquipMaxLev(equipData.id))
        {
            btnInfo.SetActive(true);
            upgradeEffect.stop();
            btnUpgrade.SetActive(false);
        }
        else if (nextLevPercentValue >= nextLevNeedValue)
        {
            btnInfo.SetActive(false);
            btnUpgrade.gameObject.SetActive(true);
            
            upgradeEffect.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15, 1);
            upgradeEffect.play();
        }
        else
        {
            btnInfo.SetActive(true);
            upgradeEffect.stop();
            btnUpgrade.SetActive(false);
        }

        equipType = type;
    }

    /// <summary>
    /// A tap on the already selected type is ignored. Otherwise the type whose value equals the
    /// argument is selected.
    /// </summary>
    public void ClickBtnSelectEquipType(int type)
    {  
        if ((int)equipType == type)
        {
            return ;
        }
        SelectEquipType((EquipType)type);
    }

    #endregion

    #region equiplist page

    /// <summary>
    /// Redraws the bag panels for type values 1 through 5 inclusive.
    /// </summary>
    void LoadEquipItems()
    {
        for (int i = 1; i <= 5; ++i)
        {  
            LoadOneTypeEquipItems((EquipType)i);
        }
    }

    void ReloadEquipItemsWhenChange(EquipType type, int equipId, int oldEquipId)
    {
        LoadOneTypeChangeEquipItems(type, equipId, oldEquipId);
    }

    /// <summary>
    /// Redraws only the two slots affected by a swap, the new and the old equipment, so their
    /// selected frames trade places.
    /// </summary>
    void LoadOneTypeChangeEquipItems(EquipType type, int equipId, int oldEquipId)
    {
        // Bag panels are indexed by the raw type value, while the selector panel uses value minus
        // one. For example, type value 2 reads bag child 2 but selector child 1.
        Transform itemList = gmobjAllEquipBags.transform.GetChild((int)type).Find("show").Find("palContent");
        List<int> equipGrp = EquipDataManager.GetEquipGrpShow(type);
        for (int i = 0; i < equipGrp.Count; ++i )
        {
            if (equipGrp[i] == equipId || equipGrp[i] == oldEquipId)
            {
                LoadOneEquipByGrpIndex(itemList, equipGrp, type, i);
            }
        }
    }

    /// <summary>
    /// After an upgrade, only the slot holding the upgraded equipment is redrawn.
    /// </summary>
    void LoadOneEquipItemAfterUpdate(EquipType type, int equipId)
    {
        Transform itemList = gmobjAllEquipBags.transform.GetChild((int)type).Find("show").Find("palContent");
        List<int> equipGrp = EquipDataManager.GetEquipGrpShow(type);
        for (int i = 0; i < equipGrp.Count; ++i )
        {
            if (equipGrp[i] == equipId)
            {
                LoadOneEquipByGrpIndex(itemList, equipGrp, type, i);
            }
        }
    }

    /// <summary>
    /// Redraws every slot of a type. Slots are not created here: slot i pairs with equipGrp[i]
    /// through GetChild, so palContent must already hold at least as many children as
    /// GetEquipGrpShow returns.
    /// </summary>
    void LoadOneTypeEquipItems(EquipType type)
    {
        Transform itemList = gmobjAllEquipBags.transform.GetChild((int)type).Find("show").Find("palContent");
        List<int> equipGrp = EquipDataManager.GetEquipGrpShow(type);
        for (int i = 0; i < equipGrp.Count; ++i )
        {
            LoadOneEquipByGrpIndex(itemList, equipGrp, type, i);
        }
    }

    /// <summary>
    /// Binds slot index to equipGrp[index] through EquipItem.InitItem, then fills the inner
    /// scaleShow node. It shows the selected frame for the current equipment, the lock fog with
    /// unlock text when no cards are held, and the new badge, and draws the card with
    /// SetOneEquipItem.
    /// </summary>
    void LoadOneEquipByGrpIndex(Transform itemList, List<int> equipGrp, EquipType type, int index)
    {
        EquipData equipData = EquipDataManager.GetEquipData(equipGrp[index]);

        Transform itemParent = itemList.GetChild(index);
        itemParent.GetComponent<EquipItem>().InitItem(type, index, this);
        itemParent = itemParent.Find("scaleShow");

        Image unselectImg = itemParent.Find("imgUnSelect").GetComponent<Image>();
        Image selectImg = itemParent.Find("imgSelect").GetComponent<Image>();

        Image btmSelect = selectImg.transform.Find("btmSelect").GetComponent<Image>();
        btmSelect.overrideSprite = Resources.Load(EquipDataManager.GetEquipQaBtmPath(equipData), typeof(Sprite)) as Sprite;
        
        // check is equiping
        if (EquipDataManager.GetCurEquipId(type) == equipData.id)
        {
            unselectImg.gameObject.SetActive(false); 
            selectImg.gameObject.SetActive(true);        
        }
        else 
        {
            unselectImg.gameObject.SetActive(true); 
            selectImg.gameObject.SetActive(false);         
        }        

        Image lockFog = itemParent.Find("PlayerEquipItem").Find("imgLock").GetComponent<Image>();
        Transform equipLev = itemParent.Find("PlayerEquipItem").transform.Find("equipLev").transform;

        // A card count above zero counts as unlocked here. At zero, the level row is hidden and
        // the lock fog shows the unlock requirement.
        if (EquipDataManager.GetEquipCardCount(equipData.id) > 0)
        {
            lockFog.gameObject.SetActive(false);
            equipLev.gameObject.SetActive(true);
        }
        else 
        {
            lockFog.gameObject.SetActive(true);
            equipLev.gameObject.SetActive(false);

            // unlock condition
            Text txtUnlock = lockFog.transform.Find("btmUnlockStage").Find("txtUnlock").GetComponent<Text>();
            // Bows use the single-equip unlock wording, and all other types use the multi-equip
            // wording.
            if (type == EquipType.bow)
            {
                txtUnlock.text = DescManager.GetInstance().GetSingleEquipUnlockString(equipData.unlock);
            }
            else
            {
                txtUnlock.text = DescManager.GetInstance().GetMultiEquipUnlockString(equipData.unlock);
            }
        }  
        
        if (EquipDataManager.IsInNewEquip(equipData.id))
        {
            itemParent.transform.Find("imgNew").gameObject.SetActive(true);
        }
        else 
        {
            itemParent.transform.Find("imgNew").gameObject.SetActive(false);
        }

        Image equipItem = itemParent.Find("PlayerEquipItem").GetComponent<Image>();        
        SetOneEquipItem(equipItem, equipData);        
    }

    /// <summary>
    /// Opens the select border for the equipment at position index in the type's show order,
    /// passing this manager along.
    /// </summary>
    public void ShowAEquipBorder(EquipType type, int index)
    {    
        MusicManager.PlaySoundWithEvent(SoundEvent.clickItem, -1);            
        GameObject border = UIBaseManager.PushANewBorder("EquipShop/SelectEquipBorder", cvsUi.transform, BorderShowMode.scaleUp);
        	
        border.transform.GetComponent<SelectEquipPush>().LoadEquipInfo(EquipDataManager.GetEquipGrpShow(type)[index], this);
    }

    public void ShowCompareEquipBorder(EquipType type, int index)
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickItem, -1);            
        GameObject border = UIBaseManager.PushANewBorder("EquipShop/CompareEquipBorder", cvsUi.transform, BorderShowMode.scaleUp);
        border.transform.GetComponent<CompareEquipBorder>().LoadEquipInfo(EquipDataManager.GetEquipGrpShow(type)[index], this);

        // Hides the guide overlay once the guide flag reads 1, so it does not cover the compare
        // border.
        if(GameDataManager.isGuidEquipment == 1)
        {
            equipGuid.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Runs after an upgrade. It redraws the selector slot, then reapplies the selected look;
    /// SelectEquipType must follow SetOneSelectEquip, which hides both buttons. Finally it redraws
    /// the upgraded bag slot and the gold display.
    /// </summary>
    public void UpgradeAEquipCallBack(int equipId)
    {
        EquipData equip = EquipDataManager.GetEquipData(equipId);
        // update playerSelectInfo
        SetOneSelectEquip(equip.type);

        // update equip info
        SelectEquipType(equip.type);

        // upddate one equip item
        LoadOneEquipItemAfterUpdate(equip.type, equipId);

        // reflush gold
        topUiManager.ReflushGold();
    }

    /// <summary>
    /// Makes equipData current, redraws its selector slot, selects its type, plays the change
    /// effect, then redraws the slots of the new and old equipment. oldEquipData must be non-null,
    /// because its id is read.
    /// </summary>
    public void ChangeEquipCallBack(EquipData equipData, EquipData oldEquipData)
    {
        // set cur equip
        EquipDataManager.SetCurEquipId(equipData.type, equipData.id);

        // update playerSelectInfo
        SetOneSelectEquip(equipData.type);

        // update equip info
        SelectEquipType(equipData.type);

        // change show
        ShowChangeEquip(equipData.type);

        // update show bag 
        ReloadEquipItemsWhenChange(equipData.type, equipData.id, oldEquipData.id);
    }

    /// <summary>
    /// Opens the select border for the current equipment of the tapped type, rather than a bag
    /// slot's equipment.
    /// </summary>
    public void ClickBtnSelectTypeEquip(int type)
    {       
        MusicManager.PlaySoundWithEvent(SoundEvent.clickItem, -1);
        int curEquip = EquipDataManager.GetCurEquipId((EquipType)type);

        GameObject border = UIBaseManager.PushANewBorder("EquipShop/SelectEquipBorder", cvsUi.transform, BorderShowMode.scaleUp);
        border.transform.GetComponent<SelectEquipPush>().LoadEquipInfo(curEquip, this);
    }

    #endregion

    #region equipment guid check

    /// <summary>
    /// Shows the equipment guide only when the guide flag is 0, equipment 3 is owned, and the
    /// current bow id is 1. If equipment 3 is owned but a different bow is current, the change
    /// guide is marked instead and the overlay stays hidden. Every other case simply hides it.
    /// </summary>
    private void CheckHasEquipGuid()
    {
        if(GameDataManager.isGuidEquipment == 0)    
        {
            if (EquipDataManager.IsOwnedThisEquip(3))
            {
                if (EquipDataManager.GetCurEquipId(EquipType.bow) == 1)
                {
                    ShowEquipGuid();
                }
                else
                {
                    GameDataManager.SetEquipmentChangeGuid();
                    equipGuid.gameObject.SetActive(false);
                }
            }
            else
            {
                equipGuid.gameObject.SetActive(false);
            }
        }
        else
        {
            equipGuid.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the overlay, starts the finger animation, and records the guide through
    /// GameDataManager.SetEquipmentGuid.
    /// </summary>
    private void ShowEquipGuid()
    {
        equipGuid.gameObject.SetActive(true);
        Image imgFinger = equipGuid.Find("finger").Find("imgFinger").GetComponent<Image>();
        imgFinger.GetComponent<FingerTouch>().StartMove();
        GameDataManager.SetEquipmentGuid();
    }

    #endregion

    #region go to chest's shop 

    /// <summary>
    /// Switches to the cvsShop canvas, then raises callShopChest with a null payload.
    /// </summary>
    public void ClickGotoChestShop()
    {
        UIBaseManager.PushAndGotoCvs("cvsShop", true);
        GameEventManager.NoticeTriggerEvent(GameEventType.callShopChest, null);
    }

    #endregion
}
