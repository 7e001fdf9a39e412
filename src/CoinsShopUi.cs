/*
 * Gold shop screen: it builds one CoinsShopItem per gold recharge entry, runs in-app purchases one
 * at a time and plays a falling-image effect when currency is granted. StartBuyProduct records the
 * selected index, sets isBuying and starts BuyProduct, which calls SDK billing and then waits.
 * BuyCallback grants the gold for that index or shows a failure border, then clears isBuying to
 * end the wait. Several members are virtual and the state they use is protected.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class CoinsShopUi : MonoBehaviour
{
    public GameObject content;

    public GameObject coinsItem;
    public GameObject imgAwardModel;
    public GameObject cvsCoinsShop;

    /// <summary>
    /// Kept index-aligned with listImgAward: entry i of each list belongs to the same award image,
    /// and UpdateProc removes them in pairs.
    /// </summary>
    protected List<Tween> listTween;
    protected List<GameObject> listImgAward;

    public Image palTopUi;

    public Text txtBuyFail;

    protected JSONNode m_pruducts;

    protected bool isBuying;
    /// <summary>
    /// Recharge index of the product being bought; BuyCallback reads it to choose the gold amount.
    /// </summary>
    protected int selectIndex;

    void Start()
    {
        StartProc();
    }

    void OnEnable()
    {
        StartProc();
    }


    void OnDisable()
    {
        for(int i = 0; i < listTween.Count; i++)
        {
            // Destroys the tracked award images; StartProc recreates listTween on the next enable.
            Destroy(listImgAward[i]);
        }
        listImgAward.Clear();
    }

    /// <summary>
    /// Runs on both Start and OnEnable, resetting the purchase flag and starting with empty
    /// tracking lists.
    /// </summary>
    protected virtual void StartProc()
    {
        this.isBuying = false;
        this.listTween = new List<Tween>();
        this.listImgAward = new List<GameObject>();
    }

    void Update()
    {
        UpdateProc();
    }

    protected void UpdateProc()
    {
        int i = 0;
        while (i < this.listTween.Count)
        {
            // A tween whose target is gone drops both entries. The index advances only when
            // nothing was removed, because RemoveAt shifts the next entry into slot i.
            if (null == listTween[i].target)
            {
                Destroy(listImgAward[i]);
                this.listTween.RemoveAt(i);
                this.listImgAward.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
    }

    public virtual void LoadCoinItems()
    {
        for (int i = 0; i < content.transform.childCount; i++)
        {
            GameObject childObj = content.transform.GetChild(i).gameObject;
            GameObject.Destroy(childObj);
        }

        int itemCount = RechargeDataManager.GetGoldDatasCount();
        for (int i = 0; i < itemCount; i++)
        {
            GameObject itemObj = GameObject.Instantiate(coinsItem);
            itemObj.transform.SetParent(content.transform, false);
            CoinsShopItem csItem = itemObj.GetComponent<CoinsShopItem>();
            csItem.SetCurrencyInfo(CurrencyType.gold, i);
            csItem.SetItemContent();
        }

        Debug.Log("LoadCoinItems ok");
    }

    public void RechargeEvent()
    {
        StartCoroutine(RecharSuccess());
    }
    IEnumerator RecharSuccess()
    {
        // Aims for about 60 images over 1.2 s. Each frame spawns 60 × deltaTime / 1.2, truncated,
        // with a minimum of one. At 60 fps that is 0.83, so one per frame; at 20 fps, 2.5 becomes
        // 2.
        int awardImgCount = 60;
        float lastTime = 0f;
        float showTime = 1.2f;
        // Half the screen width less 10, in canvas units; for example 1080 px at scale 1 gives
        // 530. The Y target is half the height plus 10, negated, so the images fall past the
        // bottom edge.
        float posXRange = (Screen.width / 2 - 10) / GameDataManager.screenScale.x;
        float posYRange = - (Screen.height / 2 + 10) / GameDataManager.screenScale.y;


        // The delayed gold refresh runs only when the top bar has no gameUi.
        if (this.palTopUi.GetComponent<TopUiManager>().gameUi == null)
        {
            StartCoroutine(RefreshResultDelay(0.8f));
        }

        while (lastTime <= showTime)
        {
            lastTime += Time.deltaTime;

            float curDelta = Time.deltaTime;
            int curCount = (int)(awardImgCount * curDelta / showTime);
            if (curCount < 1)
            {
                curCount = 1;
            }

            for (int i = 0; i < curCount; i++)
            {
                GameObject awardImgObj = GameObject.Instantiate(imgAwardModel);
                awardImgObj.transform.SetParent(cvsCoinsShop.transform, false);
                float itemPosX = UnityEngine.Random.Range(-posXRange, posXRange);
                awardImgObj.transform.localPosition = awardImgObj.transform.localPosition + (new Vector3(itemPosX, 0, 0));

                float itemMoveDuration = UnityEngine.Random.Range(0.3f, 0.8f);
                Tween tween = awardImgObj.GetComponent<Image>().rectTransform.DOLocalMoveY(posYRange, itemMoveDuration);
                tween.SetEase(Ease.Linear);
                // Each image is destroyed after 1 s, by which time its 0.3–0.8 s move has ended.
                Destroy(awardImgObj.gameObject, 1.0f);
            }
            yield return null;

        }
        
    }

    protected virtual IEnumerator RefreshResultDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        this.palTopUi.GetComponent<TopUiManager>().RereshCurrencyDelay(AwardType.gold);
    }


	public void ClickBack()
	{
		UIBaseManager.BackAndHideCvs (false);
	}

	public void ClickAdvForGold()
	{
        MusicManager.PlaySoundWithEvent(SoundEvent.reward);
		// Only release builds for Android or iOS show a video; other platforms grant the reward at
		// once.
		if (GameConfig.platformType == PlatformType.andirodRelease || GameConfig.platformType == PlatformType.iosRelease)
		{
			int ret = GameSDKManager.s_instance.CanShowVideo();
			GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForGold, this, ret);
		}
        else
        {
            AdvForGoldCallback();
        }
	}

	public void AdvForGoldCallback()
	{
        MusicManager.PlaySoundWithEvent(SoundEvent.reward);
		GameDataManager.ChangeDiamondOnline (GameConfig.goldPerAdv);
		StartCoroutine (RecharSuccess());

		UmengTrack.Track (UmengTrack.TRACK_ID.BonusItem, 2, 
            "diamond", "", GameConfig.goldPerAdv, 1);
	}

	public virtual void BuyCallback(bool result = false)
	{
        if (result)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.reward);

            RechargeData rcData = RechargeDataManager.GetGoldData(this.selectIndex);
            GameDataManager.ChangeGoldOnline(rcData.coins);
            RechargeEvent();

            Debug.Log("iap_for_coin: rmb:" + rcData.rmb + ",coins:" + rcData.coins);
            //金币换算价格还原为统一评量价格
            float valueByUsd = Mathf.Floor(rcData.coins) / rcData.rmb;
            CheckHasIapCallback(this.palTopUi.GetComponent<TopUiManager>().whoIsDoingIap);
            UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1,
               rcData.productid, rcData.coins.ToString(), rcData.rmb, valueByUsd);
        }
        else
        {
            UIBaseManager.PushANewBorder("common/IapFailedBorder", null, BorderShowMode.scaleUp);
        }
        // Both outcomes clear the billing owner and isBuying, which ends the wait in BuyProduct.
        this.palTopUi.GetComponent<TopUiManager>().whoIsDoingIap = null;
        isBuying = false;
	}

    protected virtual void CheckHasIapCallback(MonoBehaviour whoDoBilling)
    {
        // Only the object named EQSUiControl is notified, and the cast expects its component to be
        // an EquipShopUiManager.
        if (whoDoBilling != null && whoDoBilling.gameObject.name == "EQSUiControl")
        {
            ((EquipShopUiManager)whoDoBilling).IapCallback();
        }
    }

    

	public void ProductsCallback(string products)
	{
		this.m_pruducts = JSON.Parse(products);
	}

	protected IEnumerator RemoveGmoDelay(GameObject gameObject, float delaytime)
	{
		yield return new WaitForSeconds (delaytime);
		GameObject.Destroy (gameObject);
	}

    public virtual void StartBuyProduct(string pid, int index)
    {
        // Requests made while a purchase is running are ignored.
        if (isBuying == false)
        {
            selectIndex = index;
            isBuying = true;
            StartCoroutine("BuyProduct", pid);
        }
    }
    protected virtual IEnumerator BuyProduct(string productid)
    {
        GameSDKManager.s_instance.DoBilling(productid, this, 2, 0);

        // Yields every frame until BuyCallback clears isBuying.
        while(isBuying)
        {
            yield return null;
        }
    }

    
}
