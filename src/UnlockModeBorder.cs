/*
 * Base popup for unlocking a game mode; subclasses call Init when enabled and override
 * InitModeButton and GotoGame. Init fills the button label, reveals "unlockButton" after 0.5
 * seconds and starts the prompt's jump animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using System;
using Random = UnityEngine.Random;

public class UnlockModeBorder : BorderBase {
    public Button btnMode;
    public Image btmProm;

    protected void Init() {
        InitModeButton();
        StartCoroutine(ShowUnlockParticleDelay());
        btmProm.GetComponent<JumpAndBack>().StartMoveLater();
    }

    protected virtual void InitModeButton()
    {

    }
    protected IEnumerator ShowUnlockParticleDelay() {
        yield return new WaitForSeconds(0.5f);
        GameObject unlockButton = transform.Find("body").Find("unlockButton").gameObject;
        unlockButton.SetActive(true);
    }

    public void ClickBtnMode() {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // All borders, this one included, are cleared before GotoGame switches canvas.
        UIBaseManager.ClearAllBorders();
        GotoGame();
    }
    public void ClickBtnModeBegan() {
        UIBaseManager.MakeBtnScale(btnMode, true);
    }
    public void ClickBtnModeCancle() {
        UIBaseManager.MakeBtnScale(btnMode, false);
    }
    public virtual void GotoGame()
    {

    }
}
