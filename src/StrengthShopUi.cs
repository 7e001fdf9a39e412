/*
 * Shop panel that sells strength for diamonds. On start it builds one item per StrengthData entry,
 * each item knowing this shop and its index so it can call ClickBuy. A purchase takes diamonds,
 * adds strength, then plays a falling-reward animation that refreshes the top bar's strength after
 * 0.8 s and clears isBuying when done.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
/// <summary>
/// 购买体力购买界面.
/// </summary>
public class StrengthShopUi : MonoBehaviour
{
    public GameObject content;
    public GameObject strengthItem;
    public GameObject imgAwardModel;
    public GameObject canvas;
	public Image palTopUi;
    public Text txtBuyFail;
    /// <summary>
    /// ClickBuy ignores taps while this is true. RecharSuccess clears it when the animation loop
    /// ends.
    /// </summary>
    protected bool isBuying;
    protected int selectIndex;
    public TopUiManager topUiManager;
    // Use this for initialization
	void Start ()
	{
        isBuying = false;
        LoadCoinItems();
	}

    /// <summary>
    /// Existing children are destroyed, which takes effect at frame end, before the fresh items are
    /// instantiated from the strengthItem template.
    /// </summary>
    protected virtual void LoadCoinItems()
    {
        for (int i = 0; i < content.transform.childCount; i++)
        {
            GameObject itemGo = content.transform.GetChild(i).gameObject;
            Destroy(itemGo);
        }

        int strengthCount = RechargeDataManager.GetStrengthDataCount();
        for (int i = 0; i < strengthCount; i++)
        {
            GameObject itemGo = Instantiate(strengthItem);
            itemGo.transform.SetParent(content.transform, false);
            StrengthItem itemCom = itemGo.GetComponent<StrengthItem>();
            itemCom.SetCurrencyInfo(this, i);
            itemCom.SetItemContent();
        }
    }

    public void RechargeEvent()
    {
        StartCoroutine(RecharSuccess());
    }

    IEnumerator RecharSuccess()
    {
        int awardImgCount = 50;
        // Half the screen width minus 10 px, converted to canvas units. Screen.width 1080 with
        // screenScale.x 1 gives a spawn range of ±530. The halving is integer division.
        float posXRange = (Screen.width / 2 - 10) / GameDataManager.screenScale.x;
        StartCoroutine(RefreshResultDelay(0.8f));
        // Spawns 50 icons, one per frame. Each falls linearly to local Y of -Screen.height - 30
        // over a random 0.3 to 0.8 s and is destroyed 0.1 s after its fall ends.
        for (int i = 0; i < awardImgCount; i++)
        {
            GameObject imgAward = Instantiate(imgAwardModel);
            imgAward.transform.SetParent(canvas.transform, false);
            float initPosX = UnityEngine.Random.Range(-posXRange, posXRange);
            imgAward.transform.localPosition += new Vector3(initPosX, 0, 0);
            float time = UnityEngine.Random.Range(0.3f, 0.8f);
            var posY = -Screen.height - 30;
            Tween tween = imgAward.transform.GetComponent<Image>().rectTransform.DOLocalMoveY(posY, time);
            tween.SetEase(Ease.Linear);

            StartCoroutine(UIBaseManager.DestroyObjDelay(time + 0.1f, imgAward));


            yield return null;
        }
        isBuying = false;
    }

    /// <summary>
    /// Virtual so subclasses can refresh a different currency. This one refreshes strength through
    /// the TopUiManager on palTopUi.
    /// </summary>
    protected virtual IEnumerator RefreshResultDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        palTopUi.GetComponent<TopUiManager>().RereshCurrencyDelay(AwardType.strength);
    }

    public void ClickBuy(int index)
    {
        if (isBuying)
        {
            return;
        }
        selectIndex = index;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);

        StrengthData data = RechargeDataManager.GetStrengthData(selectIndex);
        // Diamonds are deducted first. A false return opens the diamond shop. If the strength
        // change returns false, no animation or tracking runs.
        if (GameDataManager.ChangeDiamondOnline(-(int)data.price))
        {
            if (GameDataManager.ChangeStrenth(data.count))
            {
                RechargeEvent();
                UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, "strenth", string.Empty, data.price, 0);
                GameSDKManager.GetInstance().FBLogBuyItem("strenth", "diamond", data.price);
            }

        }
        else
        {
            topUiManager.ClickDiamondShop();
        }
    }
}
