/*
 * Prepares the archery shop screen on enable: hides the banner, initialises the shared UI and
 * shows the multi-stage gift panel only when a stage gift is on offer. One frame later it sets the
 * scrollbar to 1 unless a pending shop call event is found. Escape goes to the shared back
 * handler.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ArcheryShopUi : MonoBehaviour
{
    public Scrollbar scroll;
    public Image content;
    public Image btmCoins;
    public MultiStageIap multiStageIap;
    public Transform topPos;
    public Transform buttomPos;
    public Transform chestPos;
    void OnEnable()
    {
        GameSDKManager.s_instance.HideBanner();
        UIBaseManager.UiInit();

        // Expiry is checked before the read, so a gift that just ran out yields -1, which means
        // none.
        GameSDKManager.GetInstance().GetIapIns().CheckHasStageGiftExpire();
        int multiStage = GameSDKManager.GetInstance().GetIapIns().GetMultiStageGift();
        if (multiStage == -1)
        {
            Debug.LogWarning("no stage gift pop");
            multiStageIap.gameObject.SetActive(false);
        }
        else
        {
            multiStageIap.gameObject.SetActive(true);
        }

        StartCoroutine(GotoValue());
    }

    IEnumerator GotoValue()
    {
        yield return null;
        // The && chain stops at the first event found, and in that case the scroll is left as it
        // is.
        if (!GameEventManager.CheckHasEvent(GameEventType.callShopDimonds, GetComponent<GoToDimondsShopEvent>()) && !GameEventManager.CheckHasEvent(GameEventType.callShopGolds, GetComponent<GotoGoldShopEvent>()) && !GameEventManager.CheckHasEvent(GameEventType.callShopChest, GetComponent<GoToChestSaleEvent>()))
        {
            scroll.value = 1;
        }
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIBaseManager.EspaseProc();
        }
    }
}
