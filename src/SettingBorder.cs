/*
 * Settings panel that toggles sound and music, shows the account id, opens the info, language and
 * data-load borders, and starts rating and sign-in through GameSDKManager. Init must run first
 * with the top UI manager, which the info border receives. Each action is guarded by a lock flag
 * that a coroutine clears after 1 or 1.5 seconds, so repeat taps in that window are ignored.
 * Update spins the loading image every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SettingBorder : BorderBase
{
    bool isSetFlag;

	public Button btnFlag;
    public Button btnSound;
    public Button btnMusic;
    public Button btnLoad;
    public Text txtUsrId;
    TopUiManager topUi;
    public Image imgLoading;
    public GameObject waitingSync;

    bool isRate;    //lock
    bool isSetLanguage;//lock
    bool isLoadData;//lock
    bool isLoginning;//lock

    void Update()
    {
        // Turns the image around its parent's position at 180 degrees per second; the negated
        // forward axis makes it turn clockwise on screen.
        imgLoading.transform.RotateAround(imgLoading.transform.parent.position, Vector3.forward * -1, 180  * Time.deltaTime);
    }

    public void Init(TopUiManager top){
        topUi = top;
        waitingSync.SetActive(false);
        SetBtnMask(btnMusic, MusicManager.isMusicEnable);
        SetBtnMask(btnSound, MusicManager.isSoundEnable);

        SetUserId();

        // A value of 1 means the flag was already set, which hides the prompt image; any other
        // value shows it.
        if(GameDataManager.isSetFlag == 1){
            btnFlag.transform.Find("imgFlagProc").gameObject.SetActive(false);
        }
        else{
            btnFlag.transform.Find("imgFlagProc").gameObject.SetActive(true);
        }
    }
    
    void SetUserId(){
        // An empty account shows the localized no-id text instead.
        if(NetManager.GetInstance().userAccount == string.Empty){
            txtUsrId.text = DescManager.GetInstance().NoUserIdDesc();
        }
        else{
            txtUsrId.text = NetManager.GetInstance().userAccount;
        }
    }

    public void SetBtnMask(Button button, bool isOn){
        string path;
        if(isOn){
            path = UIBaseManager.GetUiSpritePath("public/shezhi_2");
        }
        else{
            path = UIBaseManager.GetUiSpritePath("public/shezhi_1");
        }
        button.GetComponent<Image>().overrideSprite = Resources.Load (path, typeof(Sprite)) as Sprite;
    }

    public void ClickBtnSound(){
        // The setting flips before the click sound is requested, and the sprite is read back from
        // MusicManager so it matches the stored state.
        MusicManager.ChangeSoundEnable();
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        SetBtnMask(btnSound, MusicManager.isSoundEnable);
    }

    public void ClickBtnMusic(){
        MusicManager.ChangeMusicEnable();
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        SetBtnMask(btnMusic, MusicManager.isMusicEnable);
    }

    public void ClickBtnFlag(){
        // This component lock is separate from GameDataManager.isSetFlag, the stored first-time
        // flag.
        if(isSetFlag){
            return;
        }
        isSetFlag = true;

        // Only the first tap ever records the flag and hides the prompt; every tap opens the info
        // border.
        if(GameDataManager.isSetFlag == 0){
            GameDataManager.FinishSetFlag();
            btnFlag.transform.Find("imgFlagProc").gameObject.SetActive(false);
        }
        
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        UIBaseManager.PushANewBorder("common/BaseInfoBorder", null, BorderShowMode.scaleUp, null).GetComponent<BaseInfoControl>().Init(topUi);
        StartCoroutine(ReleaseFlagLock());
    }

    IEnumerator ReleaseFlagLock(){
        yield return new WaitForSeconds(1);
        isSetFlag = false;
    }

    public void ClickBtnFaceBook(){
        Application.OpenURL("https://social.example/game-page");
    }

    public void ClickLike()
    {
        // The click sound plays before the lock check, so ignored taps still make a sound; the
        // same holds in the language, load and login handlers.
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        if(isRate){
            return;
        }
        Debug.LogWarning("GoogleLike now");
        isRate = true;
        StartCoroutine(ReleaseRate());

        PopDataManager.GetInstance().SetRate();

        GameSDKManager.s_instance.GameLike();
    }

    IEnumerator ReleaseRate(){
        yield return new WaitForSeconds(1.5f);
        isRate = false;
    }

    public void ClickBtnLanguage(){
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        if(isSetLanguage){
            return;
        }
        isSetLanguage = true;
        StartCoroutine(ReleaseLanguage());
        UIBaseManager.PushANewBorder("common/LanguageBorder", null, BorderShowMode.flyFromTop, null);
    }

    IEnumerator ReleaseLanguage(){
        yield return new WaitForSeconds(1.5f);
        isSetLanguage = false;
    }

    public void ClickBtnLoad(){
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        if(isLoadData){
            return;
        }        
        isLoadData = true;
        StartCoroutine(ReleaseLoad());

        UIBaseManager.PushANewBorder("common/DataLoadBorder", null, BorderShowMode.flyFromTop, null);
    }

    IEnumerator ReleaseLoad(){
        yield return new WaitForSeconds(1.5f);
        isLoadData = false;
    }

    public void ClickBtnLogin(){
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        if(isLoginning){
            return;
        }
        isLoginning = true;
        StartCoroutine(ReleaseLogin());

        // When already signed in with the texture loaded, no new sign-in starts, though the lock
        // still runs its 1.5 seconds.
        if(GameSDKManager.s_instance.GetGoogleLoginStatus() && GameSDKManager.s_instance.IsLoadTexture()){
            return;
        }

        GameSDKManager.s_instance.BeginGGPLoginWithUsrInfoProc(null);
        waitingSync.SetActive(true);
    }

    IEnumerator ReleaseLogin(){
        yield return new WaitForSeconds(1.5f);
        isLoginning = false;
        // The overlay hides after 1.5 seconds whatever the sign-in result.
        waitingSync.SetActive(false);
    }
}
