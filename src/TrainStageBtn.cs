/*
 * Sets up one button in a paged training stage grid, working out its stage number from page and
 * slot. SetContent picks the background by difficulty and shows the level number and stars, or a
 * lock. It then rebuilds the chest preview. Two coroutines run a frame later: one moves the
 * button's parent onto the offset slot for its page, and one adds a particle on the newest
 * unlocked stage. A click records the stage and opens its info border, with a 1.5 second debounce.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using System;
using System.Linq;
using Random = UnityEngine.Random;

public class TrainStageBtn : MonoBehaviour {
    private TrainSelectUi trainSelectUi;
    private int page;
    private int index;
    private int stage;
    public void InitGameData(int pg, int idx, TrainSelectUi selectUi) {
        trainSelectUi = selectUi;
        isClick = false;
        page = pg;
        index = idx;
        // Each page holds 20 stages: page 2, index 0 gives stage 21.
        stage = (pg - 1) * 20 + (idx + 1);
        SetContent();
    }

    private void SetContent() {
        GameLevData trainLev = GameDataManager.GetTrainLevData(stage);
        StartCoroutine(AdjustPosition());

        Image imgStar = transform.Find("imgResult").GetComponent<Image>();
        StringBuilder starImgPath = new StringBuilder();
        starImgPath.Append(UIBaseManager.GetStarUiSpritePath("trainstage/guanka_"));
        // Difficulty 0 uses background variant 8; any other value uses variant 6.
        if (trainLev.difficult == 0) {
            starImgPath.Append("8");
        } else {
            starImgPath.Append("6");
        }
        GetComponent<Image>().overrideSprite = Resources.Load(starImgPath.ToString(), typeof(Sprite)) as Sprite;
        if (stage <= GameDataManager.GetUnlockTrainLev()) {
            GetComponent<Button>().interactable = true;
            transform.Find("txtLevel").gameObject.SetActive(true);
            transform.Find("txtLevel").GetComponent<Text>().text = stage.ToString();
            transform.Find("imgLock").gameObject.SetActive(false);
            int trainLevel = GameDataManager.GetTrainStar(stage);
            bool isShowStar = false;
            // Only the highest unlocked stage gets the highlight particle.
            if (stage == GameDataManager.GetUnlockTrainLev()) {
                StartCoroutine(CreatePaticleDelay());
            }
            if (trainLevel > 0) {
                isShowStar = true;
            } else {
                isShowStar = false;
            }
            if (isShowStar) {
                imgStar.gameObject.SetActive(true);
                // The star sprite follows the star count: 1 star loads variant 3, 3 stars variant
                // 5.
                int iconIndex = 2 + trainLevel;
                string starPath = UIBaseManager.GetStarUiSpritePath("trainstage/guanka_") + iconIndex;
                imgStar.overrideSprite = Resources.Load(starPath, typeof(Sprite)) as Sprite;
            } else {
                imgStar.gameObject.SetActive(false);
            }
        } else {
            GetComponent<Button>().interactable = false;
            imgStar.gameObject.SetActive(false);
            transform.Find("txtLevel").gameObject.SetActive(false);
            transform.Find("imgLock").gameObject.SetActive(true);
        }
        SetChest();
    }

    private void SetChest() {
        Transform chestPos = transform.Find("chestPos");
        // Clears chest previews left from an earlier InitGameData call; Destroy is deferred to the
        // end of the frame, so childCount stays steady during the loop.
        if (chestPos.childCount != 0) {
            for (int i = 0; i < chestPos.childCount; i++) {
                Destroy(chestPos.GetChild(i).gameObject);
            }
        }
        if (GameDataManager.IsChestTrainStage(stage)) {
            GameObject chest = ResourceManager.CreateUiObj("training/TrainChestProm");
            chest.transform.SetParent(chestPos, false);
            chest.GetComponent<TrainChestPreview>().Init(stage);
            GameObject particle = chest.transform.Find("light").gameObject;

            StringBuilder bgImagePath = new StringBuilder();

            // While the stage's chest is still there, the preview button, background guanka_2 and
            // a rotating light show; otherwise guanka_1 shows with no light.
            if (GameDataManager.IsTrainStageHasChest(stage)) {
                chest.transform.Find("btnPreview").gameObject.SetActive(true);
                bgImagePath.Append(UIBaseManager.GetStarUiSpritePath("public/guanka_2"));
                particle.SetActive(true);
                particle.GetComponent<RotationZLoop>().StartMoveLater();
            } else {
                chest.transform.Find("btnPreview").gameObject.SetActive(false);
                bgImagePath.Append(UIBaseManager.GetStarUiSpritePath("public/guanka_1"));
                particle.SetActive(false);
            }
            chest.transform.Find("imgChest").GetComponent<Image>().sprite = Resources.Load(bgImagePath.ToString(), typeof(Sprite)) as Sprite;
        }
    }
    private IEnumerator CreatePaticleDelay() {
        yield return null;
        GameObject trainselect = ResourceManager.CreateParticle("archerystars/trainselect");
        // Placed under "particle" three levels up, at this button's parent position.
        trainselect.transform.SetParent(transform.parent.parent.parent.Find("particle"), false);
        trainselect.transform.position = transform.parent.position;
    }
    private IEnumerator AdjustPosition() {
        yield return null;
        Transform offsetBtn;
        // Odd pages take slot positions from btnOffset1 and even pages from btnOffset2; the holder
        // needs at least index + 1 children.
        if (page % 2 == 1) {
            offsetBtn = transform.parent.parent.parent.Find("btnOffset1");
        } else {
            offsetBtn = transform.parent.parent.parent.Find("btnOffset2");
        }
        transform.parent.position = offsetBtn.GetChild(index).position;
    }
    public void ClickBtnStageBegan() {
        UIBaseManager.MakeBtnScale(transform.GetComponent<Button>(), true);
    }
    public void ClickBtnStageCancel() {
        UIBaseManager.MakeBtnScale(transform.GetComponent<Button>(), false);
    }

    /// <summary>
    /// Debounce flag: after a click, further clicks are ignored for 1.5 seconds; InitGameData
    /// clears it.
    /// </summary>
    private bool isClick = false;
    public void ClickBtnStage() {
        if (isClick) {
            return;
        }
        isClick = true;
        StartCoroutine(ReleaseClickLater());

        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // The shared current level is set before the info border opens for the same stage.
        GameDataManager.curTrainLevel = stage;
        trainSelectUi.ShowTrainStageInfoBorder(stage);
    }

    private IEnumerator ReleaseClickLater() {
        yield return new WaitForSeconds(1.5f);
        isClick = false;
    }
}
