/*
 * Spinner border shown while awaiting a server reply. The loading image turns 180 degrees per
 * second. The close button, guarded by the shared click lock, plays the click sound and closes
 * through BorderBase, which pops the border and raises closeEvent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WaitingServerResp : BorderBase
{
    public Image imgLoading;

    void Start()
    {
    }

    void Update()
    {
        imgLoading.transform.RotateAround(imgLoading.transform.parent.position, Vector3.forward * -1, 180 * Time.deltaTime);
    }

    IEnumerator ShowCancleBtnLater(float delay)
    {
        yield return new WaitForSeconds(delay);
    }

    public override void ClickBtnClose()
    {
        if (isBtnLocked)
        {
            return;
        }
        isBtnLocked = true;

        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        CloseBorder();
    }

    public override void CloseBorder()
    {
       base.CloseBorder();
    }
}
