/*
 * Stage-unlock popup: InitContent fills the stage label and map thumbnail from RoundData, then
 * plays a timed unlock animation. The animation wobbles and pulses the map in a DOTween sequence,
 * fades the lock mask, plays the unlock sound, shows the unlock badge and finally scales the OK
 * button in. OK requests the border's removal and then raises unlockSure.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class StageUnlock : BorderBase
{
    protected int curStage;
    public Button btnOk;

    public delegate void UnlockSureEventHandler(object sender, EventArgs e);
    public event UnlockSureEventHandler unlockSure;

    public void ClickBtnOk(){
        UIBaseManager.PopRemoveABorder();
        if(unlockSure != null){
            unlockSure(this, new EventArgs());
        }
    }

    public void ClickBtnOkBegan(){
        UIBaseManager.MakeBtnScale(btnOk, true);
    }

    public void ClickBtnOkCancel(){
        UIBaseManager.MakeBtnScale(btnOk, false);
    }

    public void InitContent(int stage){
        curStage = stage;
        // The label is stage plus the number with no space, e.g. stage 7 gives stage7.
        transform.Find("body").Find("imgName").Find("txtName").GetComponent<Text>().text = "stage" + stage;

        RoundData rd = RoundDataManager.GetRoundData(stage);
        string path =  UIBaseManager.GetStarUiSpritePath("classicselect/");
        // The map sprite path is the star UI classicselect folder plus rd.mapPath.
        path += rd.mapPath;
        transform.Find("body").Find("btmMap").Find("btmMap").Find("map").GetComponent<Image>().overrideSprite = Resources.Load (path, typeof(Sprite)) as Sprite;

        StartCoroutine(ShowItemUnlock(0.1f));
    }

    IEnumerator ShowItemUnlock(float delay){
        yield return new WaitForSeconds(delay);
        Image btmMap = transform.Find("body").Find("btmMap").GetComponent<Image>();
        
        // Appended in order, the four rotations take 0.075 + 0.15 + 0.15 + 0.075 = 0.45 s, and the
        // scale pulse takes another 0.3 s.
        Tween twRotation1 = btmMap.rectTransform.DORotate(new Vector3(0, 0, 3), 0.075f);
        Tween twRotation2 = btmMap.rectTransform.DORotate(new Vector3(0, 0, -3), 0.15f);
        Tween twRotation3 = btmMap.rectTransform.DORotate(new Vector3(0, 0, 3), 0.15f);
        Tween twRotation4 = btmMap.rectTransform.DORotate(new Vector3(0, 0, 0), 0.075f);

        Tween twscale1 = btmMap.rectTransform.DOScale(1.1f, 0.2f);
        Tween twscale2 = btmMap.rectTransform.DOScale(1f, 0.1f);

        Sequence seq = DOTween.Sequence();
        seq.Append(twRotation1);
        seq.Append(twRotation2);
        seq.Append(twRotation3);
        seq.Append(twRotation4);
        seq.Append(twscale1);
        seq.Append(twscale2);

        // This wait matches the rotation phase, so the mask fade starts as the scale pulse begins;
        // counting the 0.1 s delay, the sound and badge come at 0.75 s and the button tween at
        // 1.05 s.
        yield return new WaitForSeconds(0.45f);

        Image maskLock = btmMap.transform.Find("btmMap").Find("maskLock").GetComponent<Image>();
        
        UIBaseManager.ArrFideOut(maskLock.gameObject, 0.1f, Ease.Linear);

        yield return new WaitForSeconds(0.2f);

        MusicManager.PlaySoundWithEvent(SoundEvent.unlock);

        GameObject unlockBig = btmMap.transform.Find("unlockBig").gameObject; 
        unlockBig.SetActive(true);

        yield return new WaitForSeconds(0.3f);

        Button btnOk = transform.Find("body").Find("btnOk").GetComponent<Button>();
        // Scales to 1 from whatever scale the button has, with an OutBack overshoot.
        Tween twBtnScale = btnOk.transform.DOScale(1f, 0.3f);
        twBtnScale.SetEase(Ease.OutBack);
    }
}
