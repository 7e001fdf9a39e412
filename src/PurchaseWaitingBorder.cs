/*
 * Border shown while a purchase is pending. The loading image spins and the close button stays
 * hidden for 20 seconds. Closing clears GameSDKManager's isPurchasing flag before the base close
 * pops the border and raises closeEvent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PurchaseWaitingBorder : BorderBase
{
    public Image imgLoading;

    void Start()
    {
        btnBorder.gameObject.SetActive(false);
        StartCoroutine(ShowCancleBtnLater(20f));
    }

    void Update()
    {
        // Turns 180 degrees per second clockwise around the parent, scaled by frame time.
        imgLoading.transform.RotateAround(imgLoading.transform.parent.position, Vector3.forward * -1, 180 * Time.deltaTime);
    }

    IEnumerator ShowCancleBtnLater(float delay)
    {
        yield return new WaitForSeconds(delay);
        btnBorder.gameObject.SetActive(true);
    }

    public override void ClickBtnClose()
    {
        if (isBtnLocked)
        {
            return;
        }
        isBtnLocked = true;

        GameSDKManager.GetInstance().isPurchasing = false;

        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        CloseBorder();
    }
}
