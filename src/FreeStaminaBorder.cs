/*
 * Border that offers stamina for watching a video ad. A click locks further clicks and asks the
 * SDK whether a video can be shown. A result of 0 fails straight away; any other result starts the
 * video, passing this border and that result. The success callback adds 3 stamina, refreshes the
 * display and replaces this border with a reward border.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeStaminaBorder : BorderBase {

    bool isViewVedio = false;

    public void ClickViewVideoForStamina()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        if (isViewVedio) return;
        isViewVedio = true;
        // The coroutine releases the lock after 1.5 s even if no callback arrives; either callback
        // also releases it at once.
        StartCoroutine(ReleaseVideoDleay());
        int ret = GameSDKManager.GetInstance().CanShowVideo();
        if (ret == 0)
        {
            ViewAdvForTrainFailedCallback();
            return;
        }
        GameSDKManager.GetInstance().ShowVideo(SDKEventType.viewAdvForTrain, this, ret);
    }

    private IEnumerator ReleaseVideoDleay()
    {
        yield return new WaitForSeconds(1.5f);
        isViewVedio = false;
    }

    public void ViewAdvForStaminaCallback()
    {
        isViewVedio = false;

        ClassicDataManager.SetLastGameLev();

        GameDataManager.ChangeStrenth(3);
        RewardData rd = new RewardData();
        rd.awType = AwardType.strength;
        rd.awardId = -1;
        rd.qa = CardQuality.excellent;
        rd.count = 3;

        UIBaseManager.RefreshStamina();

        CloseBorder();
        GameObject borderOb = UIBaseManager.PushANewBorder("common/GameRewardBorder", null, BorderShowMode.appear, null);

        GameRewardShow gameRewardShow = borderOb.transform.GetComponent<GameRewardShow>();
        gameRewardShow.ShowReward(rd);
    }

    public void ViewAdvForTrainFailedCallback()
    {
        isViewVedio = false;
        CloseBorder();
        UIBaseManager.PromptViewAdvFailed();
    }
}
