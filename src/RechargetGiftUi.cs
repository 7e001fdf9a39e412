/*
 * Builds and runs the recharge gift list: it creates a card per gift, starts purchases through the
 * billing SDK and applies rewards when the result arrives. InitUi shows each unbought gift that
 * has recharge data. AutoPushUi shows up to two chosen gifts. Both clear giftContent and then
 * build cards in a coroutine. A card's click calls BuyGiftRequest, which records curIndex and sets
 * isBuying. BuyCallback later reads curIndex to grant rewards, mark the gift bought, fade that
 * card out and show a result panel, and only then clears isBuying.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RechargetGiftUi : MonoBehaviour
{
    /// <summary>
    /// Parent of the gift cards. Its VerticalLayoutGroup is switched off and on around each card
    /// removal.
    /// </summary>
    public GameObject giftContent; //滑动视窗

    /// <summary>
    /// Gift index of the purchase in progress. It is set in BuyGiftRequest and read by every step
    /// of BuyCallback, and isBuying holds it fixed until that callback finishes.
    /// </summary>
    public int curIndex; //购买的项
    public TopUiManager topUiManager;
    public BottomManager bottomManager;

    /// <summary>
    /// Blocks a second billing request until BuyCallback runs. Both the success and the failure
    /// branch clear it.
    /// </summary>
    private bool isBuying = false;

    public Canvas cvsUI;

    private bool isDeleting = false;

    /// <summary>
    /// Set after the first LoadGiftsDelay so the down-arrow bounce tween starts only once. Later
    /// loads just turn the arrow on.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// 初始化礼包界面
    /// </summary>
    public void InitUi()
    {

        for (int i = 0; i < giftContent.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount does not shrink during
            // the loop and the index walks over every old card.
            GameObject.Destroy(giftContent.transform.GetChild(i).gameObject);
        }

        StartCoroutine(LoadGiftsDelay(0f));
    }

    public void AutoPushUi()
    {
        for (int i = 0; i < giftContent.transform.childCount; i++)
        {
            GameObject.Destroy(giftContent.transform.GetChild(i).gameObject);
        }

        StartCoroutine(AutoLoadGiftsDelay(0f));
        // The pushed view hides the down arrow, while InitUi may show it.
        transform.Find("imgDown").gameObject.SetActive(false);
    }

    private IEnumerator LoadGiftsDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Walks every gift index. A card appears only if the gift is not bought and
        // RechargeDataManager has an entry at the same index, because that entry supplies the
        // price and product id.
        for (int i = 0; i < GiftDataManager.GetRechargeGiftCount(); i++)
        {
            if (GiftDataManager.IsRechargeGiftBuy(i))
            {
                continue;//已经购买过了
            }

            RechargeData rechargeData = RechargeDataManager.GetGiftData(i);
            if (rechargeData == null)
            {
                continue;//不要显示
            }

            // starterRecharge gifts use the prefab with property rows, which RechargetGiftItem
            // fills through its equipment panels. Every other type uses the plain prefab.
            RechargeGiftData data = GiftDataManager.GetRechargetGiftData(i);
            GameObject itemObj;
            //通用礼包
            if (data.type == GiftType.starterRecharge)
            {
                //新手特惠礼包,需要显示属性
                itemObj = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "itemGiftWithProp");
            }
            else
            {
                //钻石礼包，金币礼包
                itemObj = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "itemGiftNoProp");
            }

            // Passing false keeps the prefab's local layout values under the list instead of its
            // world position.
            itemObj.transform.SetParent(giftContent.transform, false);
            RechargetGiftItem giftItem = itemObj.transform.GetComponent<RechargetGiftItem>();
            giftItem.SetGiftUi(this);//设置父对象
            // The loop index i links the card to both data managers and becomes curIndex when the
            // card is bought.
            giftItem.SetGiftIndex(i);
            giftItem.SetItemContent(data, rechargeData.price);//设置模拟的数值
        }

        // The test uses the total gift count, bought gifts included. With 3 gifts of which 2 are
        // bought, the arrow still shows for a single card.
        if (GiftDataManager.GetRechargeGiftCount() > 2)
        {
            Image down = transform.Find("imgDown").GetComponent<Image>();//往下按钮
            down.gameObject.SetActive(true);
            if (!isInit)
            {
                float yValue = down.transform.localPosition.y;
                // Moves 20 units down and back, 0.8 s each way, repeating forever. The isInit
                // check keeps a later load from stacking a second loop on the same arrow.
                Tween tween1 = down.rectTransform.DOLocalMoveY(yValue - 20, 0.8f);
                Tween tween2 = down.rectTransform.DOLocalMoveY(yValue, 0.8f);
                Sequence sequence = DOTween.Sequence();
                sequence.Append(tween1);    // 动画1
                sequence.Append(tween2);   // 动画2
                sequence.SetLoops(-1);   // 无限次播放
            }
        }
        else
            transform.Find("imgDown").gameObject.SetActive(false);

        if (!isInit)
            isInit = true;
    }

    private IEnumerator AutoLoadGiftsDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        int maxPushCount = 2;
        int giftCount = GiftDataManager.GetCanRechargeGiftCount();

        List<int> pushGifts = new List<int>();

        // When exactly four gifts can be bought and the player level is below 12, slots 0 and 1
        // are pushed without checking whether they are bought.
        if (GiftDataManager.GetCanRechargeGiftCount() == 4
            && GameDataManager.lev < 12)
        {
            for (int i = 0; i < 2; i++)
                pushGifts.Add(i);
        }
        else
        {
            // With one buyable gift the cap drops to 1. With none, the while loop is skipped.
            if (giftCount < maxPushCount)
                maxPushCount = giftCount;

            while (pushGifts.Count < maxPushCount)
            {
                // Draws random indices over all gifts and keeps unbought ones not yet chosen. The
                // loop ends only once maxPushCount such indices exist, so GetCanRechargeGiftCount
                // must agree with IsRechargeGiftBuy.
                int index = UnityEngine.Random.Range(0, GiftDataManager.GetRechargeGiftCount());
                if (!GiftDataManager.IsRechargeGiftBuy(index) && pushGifts.IndexOf(index) < 0)
                {
                    pushGifts.Add(index);
                }
            }
        }

        for (int i = 0; i < pushGifts.Count; i++)
        {
            // A pushed gift with no recharge data is skipped, so fewer cards than chosen gifts can
            // appear.
            RechargeData rechargeData = RechargeDataManager.GetGiftData(pushGifts[i]);
            if (rechargeData == null)
            {
                continue;
            }

            RechargeGiftData data = GiftDataManager.GetRechargetGiftData(pushGifts[i]);
            GameObject itemObj;

            //通用礼包
            if (data.type == GiftType.starterRecharge)
            {
                //新手特惠礼包,需要显示属性
                itemObj = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "itemGiftWithProp");
            }
            else
            {
                itemObj = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "itemGiftNoProp");
            }

            itemObj.transform.SetParent(giftContent.transform, false);
            RechargetGiftItem giftItem = itemObj.transform.GetComponent<RechargetGiftItem>();
            giftItem.SetGiftUi(this);//设置父对象
            giftItem.SetGiftIndex(pushGifts[i]);
            giftItem.SetItemContent(data, rechargeData.price);//设置模拟的数值
        }
    }

    /// <summary>
    /// 点击事件,关闭页面
    /// </summary>
    public void ClickBtnCloseGift()
    {
        UIBaseManager.PopBorder();
        transform.Find("imgDown").gameObject.SetActive(false);

        if (UIBaseManager.GetBorderCount() == 0)
            UIBaseManager.ShowParticles(true);
    }

    /// <summary>
    /// 具体某个item的购买请求
    /// </summary>
    public void BuyGiftRequest(int index)
    {
        if (isBuying) return;
        curIndex = index;
        isBuying = true;

        RechargeData data = RechargeDataManager.GetGiftData(curIndex);
        // Hands this component to the billing call. isBuying stays set until BuyCallback runs.
        GameSDKManager.s_instance.DoBilling(data.productid, this, 2);
    }

    /// <summary>
    /// 成功回调
    /// </summary>
    public virtual void BuyCallback(bool result = false)
    {
        if (result)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.sale);

            // 显示获得物品的提示框
            RechargeData rechargeData = RechargeDataManager.GetGiftData(curIndex);
            // Rewards are granted from curIndex before the gift is marked bought below.
            GiveGiftAfterBuy();

            // The coin count, floored, divided by rmb. For example, 120 coins for 6 rmb gives 20,
            // which is sent with the tracking event.
            float price = Mathf.Floor(rechargeData.coins) / rechargeData.rmb;
            Debug.Log("iap_for_gift: rmb:" + rechargeData.rmb + ",coins:" + rechargeData.coins);
            UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1,
                rechargeData.productid, rechargeData.coins.ToString(), rechargeData.rmb, price);
            GiftDataManager.SetRechargeGiftBuy(curIndex);
            // The layout is paused for 0.5 s while the card fades over 0.3 s. The card is
            // destroyed at 0.5 s, when the layout turns back on.
            UnEnableContentGrid();
            FadeOutAndRemoveItem();

            // If the bottom bar reports no gift left, the gift window is popped before the success
            // panel is pushed.
            if (!bottomManager.CheckHasRechargeGift())
            {
                ClickBtnCloseGift();
            }

            RechargeGiftData giftData = GiftDataManager.GetRechargetGiftData(curIndex);
            // The result panel is parented to cvsUI, not to this window.
            GameObject giftSuccessPal = UIBaseManager.PushNewBorder("palBuyGiftSuccess", cvsUI.transform);
            giftSuccessPal.transform.Find("Text").GetComponent<Text>().text = "You have got " + GeGiftContentDesc(giftData) + ", enjoy your game!";
        }
        else
        {
            // On failure, the palCompleteSuccess panel is shown with failure text, and nothing is
            // granted or marked bought.
            GameObject failPal = UIBaseManager.PushNewBorder("palCompleteSuccess", cvsUI.transform);
            failPal.transform.Find("Text").GetComponent<Text>().text = "complete failed!";
        }

        isBuying = false;
    }

    /// <summary>
    /// 获取描述
    /// </summary>
    private string GeGiftContentDesc(RechargeGiftData giftData)
    {
        // Joins the reward parts, putting "  +  " before every entry after index 0. For example,
        // awards [equip Bow, diamond 50, gold 1000] give "Bow  +  50 cash  +  1000 coins".
        RechargeAwardData awardData = giftData.awardDatas[0];
        string desc = string.Empty;
        for (int i = 0; i < awardData.awtype.Count; i++)
        {
            if (awardData.awtype[i] == AwardType.equip)
            {
                EquipData equipData = EquipDataManager.GetEquipData(awardData.awardId[i]);
                if (i > 0)
                    desc = desc + "  +  " + equipData.name;
                else
                    desc += equipData.name;
            }
            else if (awardData.awtype[i] == AwardType.diamond)
            {
                if (i > 0)
                    desc = desc + "  +  " + awardData.award[i].ToString() + " cash";
                else
                    desc = desc + awardData.award[i].ToString() + " cash";
            }
            else if (awardData.awtype[i] == AwardType.gold)
            {
                if (i > 0)
                    desc = desc + "  +  " + awardData.award[i].ToString() + " coins";
                else
                    desc = desc + awardData.award[i].ToString() + " coins";
            }
        }

        return desc;
    }

    /// <summary>
    /// 购买成功后处理
    /// </summary>
    private void GiveGiftAfterBuy()
    {
        // Applies each entry of the first award set once. Each diamond or gold entry also starts
        // its own top-bar refresh, 0.1 s later, on this component.
        RechargeGiftData data = GiftDataManager.GetRechargetGiftData(curIndex);
        RechargeAwardData awardData = data.awardDatas[0];
        for (int i = 0; i < awardData.awtype.Count; i++)
        {
            if (awardData.awtype[i] == AwardType.equip)
            {
                EquipData equipData = EquipDataManager.GetEquipData(awardData.awardId[i]);
                EquipDataManager.ObtainNewEquip(equipData);
            }
            else if (awardData.awtype[i] == AwardType.diamond)
            {
                GameDataManager.ChangeDiamondOnline(awardData.award[i]);
                StartCoroutine(topUiManager.RefreshDiamondResultDelay(0.1f));
            }
            else if (awardData.awtype[i] == AwardType.gold)
            {
                GameDataManager.ChangeGoldOnline(awardData.award[i]);
                StartCoroutine(topUiManager.RefreshGoldResultDelay(0.1f));
            }
        }
    }

    public void UnEnableContentGrid()
    {
        giftContent.GetComponent<VerticalLayoutGroup>().enabled = false;
        // Invoke looks the method up by its name string, so renaming EnableContentGrid breaks this
        // call without any compile error.
        Invoke("EnableContentGrid", 0.5f);
    }

    private void EnableContentGrid()
    {
        giftContent.GetComponent<VerticalLayoutGroup>().enabled = true;
        isDeleting = false;
    }

    /// <summary>
    /// 淡出掉item再进行删除
    /// </summary>
    public void FadeOutAndRemoveItem()
    {
        GameObject curItem = null;
        // Finds the first card whose giftIndex equals curIndex. If none matches, nothing fades and
        // nothing is destroyed.
        for (int i = 0; i < giftContent.transform.childCount; i++)
        {
            GameObject itemObj = giftContent.transform.GetChild(i).gameObject;
            if (itemObj.GetComponent<RechargetGiftItem>().giftIndex == curIndex)
            {
                curItem = itemObj;
                break;
            }
        }

        if (curItem == null) return;

        // Every Image and Text under the card is joined at the start of one sequence, so all of
        // them fade to clear together over 0.3 s.
        Sequence sequence = DOTween.Sequence();
        Image[] images = curItem.GetComponentsInChildren<Image>();

        for (int i = 0; i < images.Length; i++)
        {
            var imgTween = images[i].DOFade(0f, 0.3f)
                    .SetEase(Ease.Linear)
                    .SetAutoKill(true);

            sequence.Join(imgTween);
        }

        Text[] texts = curItem.GetComponentsInChildren<Text>();
        for (int i = 0; i < texts.Length; i++)
        {
            var txtTween = texts[i].DOFade(0f, 0.3f)
                .SetEase(Ease.Linear)
                .SetAutoKill(true);

            sequence.Join(txtTween);
        }

        sequence.SetAutoKill(true);
        // Destroyed 0.5 s later, after the fade, at the moment Invoke re-enables the layout group.
        GameObject.Destroy(curItem, 0.5f);
    }
}
