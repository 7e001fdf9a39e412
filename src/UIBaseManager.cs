/*
 * Keeps two static stacks for a Unity UI. One is a back-navigation stack of screen names with a
 * parallel list of per-screen wake-up callback flags. The other is a stack of pop-up panels, each
 * described by a BorderInfo record. Push methods append to a stack and then switch screens through
 * UiCvsManager or SceneOperator, or create or activate a panel and tween it in; pop and back
 * methods drop the top entry and then tween, destroy, hide or navigate. EspaseProc joins the two:
 * it closes the top panel if one is open, otherwise goes back a screen, exiting the game from the
 * last one. The rest are DOTween animation helpers, sprite-path builders, head-image download and
 * caching through GameSDKManager, and shortcuts that push common prompt panels; SetCvsManager must
 * run before anything that reaches uiCvsManager.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;


/// <summary>
/// The enum default is show (0), so every BorderInfo made with new starts in show mode. Only
/// PushANewBorder sets create, and that value makes EspaseProc hand the close to the panel's
/// BorderBase component.
/// </summary>
public enum BorderCreateMode
{
    show = 0,
    create
};

/// <summary>
/// Chooses the tween a push method plays and the matching reverse tween the pop methods play.
/// </summary>
public enum BorderShowMode
{
    scaleUp = 0,
    flyFromTop,
    /// <summary>
    /// appear plays no tween on push; PopRemoveABorder and PopRemoveABorderByName destroy an appear
    /// panel at once instead of after 0.5 s.
    /// </summary>
    appear
};

/// <summary>
/// Selects which cached head texture in GameSDKManager the head-image methods read or write: the
/// rival's or the player's own.
/// </summary>
public enum TextrueIndex
{
    oppentHead = 0,
    selfHead
}


/// <summary>
/// Every member used from outside is static, so the stacks and flags are shared by the whole game
/// for as long as it runs.
/// </summary>
public class UIBaseManager
{
    public static Image palMask;  //常驻灰色遮罩
    /// <summary>
    /// The last element is the current screen. Every method that adds or removes here does the same
    /// to listNessBeginCallBack, so both lists keep equal length and entry i of one belongs to
    /// entry i of the other.
    /// </summary>
    private static List<string> listUI = new List<string>(); //所有打开过的ui，用户回退操作
    /// <summary>
    /// The last element is the top panel; push methods append, the Pop methods remove the last
    /// record, and only RemoveBorder can take one from the middle.
    /// </summary>
    private static List<BorderInfo> listBorder = new List<BorderInfo>(); //所有打开的板子

    private static List<bool> listNessBeginCallBack = new List<bool>() ;  //true表示需要在Start调用uimainmenu的OnStartPoc来执行回调界面的OnWakeup，false表示在EspaceProc中执行的回调界面的OnWakeup
    /// <summary>
    /// Held by reference: SetParticles stores the caller's own list object, and HideParticles and
    /// ShowParticles toggle the objects in it.
    /// </summary>
    private static List<GameObject> particles = null;  //粒子系统，用于弹板子是隐藏，关闭板子时显示

    /// <summary>
    /// Null until UiInit receives one; RefreshGold, RefreshDiamond and RefreshStamina skip their
    /// call while it is null.
    /// </summary>
    public static TopUiManager topUi = null; //通用头部UI，金币钻石配置

    /// <summary>
    /// Must be set through SetCvsManager before PushAndGotoCvs, BackAndHideCvs, SetGameUi or a
    /// PushANewBorder without parent, since each dereferences it.
    /// </summary>
    private static UiCvsManager uiCvsManager = null;  //当前所在cvs
    /// <summary>
    /// Cleared by UiInit, and by EspaseProc when palCoins, palDiamond or palAdvForDouble is on top;
    /// for coins and diamond a true flag also restores particles if that panel is the only one
    /// open.
    /// </summary>
    public static bool isTopBan = false;
    /// <summary>
    /// Cleared by UiInit, and by EspaseProc when palSetting (which then also restores particles) or
    /// palAdvForDouble is on top.
    /// </summary>
    public static bool isBottomBan = false;
    public static bool isShowStrength = false;
    /// <summary>
    /// Records whether the particle group is meant to be visible. Only the non-restore calls of
    /// HideParticles and ShowParticles change it; the restore calls read it to decide whether to
    /// act at all.
    /// </summary>
    public static bool isParticlesShow = false;

    /// <summary>
    /// Run at scene setup. It empties and drops the particle list it held and clears every panel
    /// record, but leaves the screen back stack and the current UiCvsManager as they were.
    /// </summary>
    public static void UiInit(Image uiMask = null, TopUiManager top = null)//初始化遮罩和顶部UI
    {
        topUi = top;   //顶部UI
        palMask = uiMask;
        topUi = top; //TopUiManager类
        UIBaseManager.isTopBan = false;
        UIBaseManager.isBottomBan = false;
        if (UIBaseManager.particles != null)
        {
            UIBaseManager.particles.Clear();
            UIBaseManager.particles = null;
        }
        ResetBorderList();
    }

    // 弹板子时防止和后退栈滞一起弹
    private static void RemoveRedundantUi(string name)
    {
        // IndexOf finds the first match only, and every push goes through here, so a name sits in
        // the stack at most once and re-pushing moves it to the top. Example: [cvsMainMenu,
        // cvsShop, cvsLevel] plus cvsShop becomes [cvsMainMenu, cvsLevel, cvsShop].
        int tempIndex = listUI.IndexOf(name);
        if (tempIndex >= 0)
        {
            listUI.RemoveAt(tempIndex);
            // Removed at the same index so the flag list stays aligned with the names.
            listNessBeginCallBack.RemoveAt(tempIndex);
        }
    }

    public static void SetCvsManager(UiCvsManager cvsManager)
    {
        uiCvsManager = cvsManager;
    }

    public static UiCvsManager GetCurCvs()
    {
        return uiCvsManager;
    }

    /// <summary>
    /// Returns an empty string for an index past the end; a negative index is not checked, so the
    /// list indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public static string GetUiName(int index)
    {
        if (index >= listUI.Count)
        {
            return string.Empty;
        }
        return listUI[index];
    }

    /// <summary>
    /// Returns the current screen's name, or an empty string while nothing is on the stack.
    /// </summary>
    public static string GetTopUiName()
    {
        if (listUI.Count == 0)
        {
            return string.Empty;
        }
        return listUI[listUI.Count - 1];
    }

    public static void SetGameUi(Canvas cvsGame) //2019设置当前ui界面
    {
        // Dereferences uiCvsManager, so SetCvsManager must have run first.
        uiCvsManager.SetCurUiInGame(cvsGame);
    }

    public static void RemoveGameUi(string uiName)
    {
        // Removes the named screen from any depth without navigating; the shown screen stays, and
        // a name not on the stack is ignored.
        int tempIndex = listUI.IndexOf(uiName);
        if (tempIndex >= 0)
        {
            listUI.RemoveAt(tempIndex);
            listNessBeginCallBack.RemoveAt(tempIndex);
        }
    }

    /// <summary>
    /// Order matters: the old entry goes first and the append follows, so uiName becomes the top
    /// with isNeedCallback as its flag, and only then does the canvas manager switch to it.
    /// </summary>
    public static void PushAndGotoCvs(string uiName, bool isUseSound = true, bool isNeedCallback = false)//gotoui"uiName"用工具自己拿栈顶的ui
    {
        RemoveRedundantUi(uiName);
        listUI.Add(uiName);
        listNessBeginCallBack.Add(isNeedCallback);
        if (isUseSound) {
            MusicManager.PlaySoundWithEvent(SoundEvent.goNextSence);
        }
        uiCvsManager.GotoUi(uiName);
    }

    //跳到下个界面
    public static void PushAndGotoSenceCvs(string uiName, bool isUseSound = true, bool isNeedCallback = false)
    {
        RemoveRedundantUi(uiName);
        listUI.Add(uiName);
        listNessBeginCallBack.Add(isNeedCallback);
        if (isUseSound) {
            MusicManager.PlaySoundWithEvent(SoundEvent.goNextSence);
        }
        // The scene loaded is always MainMenu, whatever uiName is; uiName only becomes the stack
        // top, where GetTopUiName and IsNeedStartCallBack can read it once the scene is up.
        SceneOperator.GotoScene("MainMenu");
    }

    //异步加载
    public static AsyncOperation PushCvsAndLoadSenceAsync(string uiName, bool isUseSound = false, bool isNeedCallback = false)
    {
        RemoveRedundantUi(uiName);
        listUI.Add(uiName);
        listNessBeginCallBack.Add(isNeedCallback);
        if (isUseSound) {
            MusicManager.PlaySoundWithEvent(SoundEvent.goNextSence);
        }
        // Same stack update as PushAndGotoSenceCvs, but MainMenu loads asynchronously and the
        // AsyncOperation is returned so the caller can wait on it or read its progress. Sound is
        // off by default here.
        return SceneManager.LoadSceneAsync("MainMenu");
    }

    /// <summary>
    /// Only records the screen on the stack; nothing is shown or loaded, so a later navigation or
    /// back call has to act on it.
    /// </summary>
    public static void PushUiName(string uiName, bool isNeedCallback = false)   //push到后退栈ui
    {
        RemoveRedundantUi(uiName);
        listNessBeginCallBack.Add(isNeedCallback);
        listUI.Add(uiName);
    }

    //清理路径
    public static void ClearUi()
    {
        // Resets the stack to the single entry cvsMainMenu with flag false, so a back press from
        // there reaches the exit branch of BackAndRemove and BackAndHideCvs.
        listUI.Clear();
        listNessBeginCallBack.Clear();
        listUI.Add("cvsMainMenu");
        listNessBeginCallBack.Add(false);
    }

    /// <summary>
    /// Reads the current screen's flag; on an empty list the index -1 throws, so at least one push
    /// or ClearUi must have run.
    /// </summary>
    public static bool IsNeedStartCallBack()//资源管理器中，一开始就开始
    {
        return listNessBeginCallBack[listNessBeginCallBack.Count - 1];
    }

    /// <summary>
    /// Marks the current screen's callback as done so the next check returns false; same non-empty
    /// precondition as IsNeedStartCallBack.
    /// </summary>
    public static void ExecNeedStartCallBackEnd() //资源管理器中，一开始就开始
    {
        listNessBeginCallBack[listNessBeginCallBack.Count - 1] = false;
    }

    public static void BackAndRemove(bool isNeedCallbak = false) //masteroperator用,后退跳转到上个界面并销毁
    {
        // The back sound plays before the branch, so it is heard even when the call ends in
        // ExitGame.
        MusicManager.PlaySoundWithEvent(SoundEvent.backNextSence, -1);
        if (listUI.Count <= 1)   //如果是在主界面退出游戏
        {
            GameSDKManager.s_instance.ExitGame();
        }
        else
        {
            listUI.RemoveAt(listUI.Count - 1);  //再顶掉当前界面
            listNessBeginCallBack.RemoveAt(listNessBeginCallBack.Count - 1);  //再顶掉当前界面
            // After the pop, the screen now on top gets the caller's flag, replacing the one
            // stored when it was pushed. Example: [cvsMainMenu, cvsShop] with BackAndRemove(true)
            // leaves [cvsMainMenu] flagged true and loads the scene named cvsMainMenu.
            listNessBeginCallBack[listNessBeginCallBack.Count - 1] = isNeedCallbak;
            SceneOperator.GotoScene(listUI[listUI.Count - 1]); //跳到栈顶界面
        }
    }

    public static void BackAndHideCvs(bool isNeedCallbak = false) //masteroperator用,后退跳转到上个界面并销毁
    {
        // Same stack handling as BackAndRemove, but the new top is shown through the canvas
        // manager instead of loading a scene by that name.
        MusicManager.PlaySoundWithEvent(SoundEvent.backNextSence, -1);
        if (listUI.Count <= 1)   //如果是在主界面退出游戏
        {
            GameSDKManager.s_instance.ExitGame();
        }
        else
        {
            listUI.RemoveAt(listUI.Count - 1);  //再顶掉当前界面
            listNessBeginCallBack.RemoveAt(listNessBeginCallBack.Count - 1);  //再顶掉当前界面
            listNessBeginCallBack[listNessBeginCallBack.Count - 1] = isNeedCallbak;
            uiCvsManager.GotoUi(listUI[listUI.Count - 1]);
        }
    }


    //跳到当前界面，不加入堆栈中
    public static void GotoCurUi(bool isNeedCallbak = false)
    {
        // Loads the scene named by the current top without touching either list; an empty stack
        // throws.
        SceneOperator.GotoScene(listUI[listUI.Count - 1]);
    }

    public static void RemoveCurUI()
    {
        // Pops the top screen and its flag without navigating anywhere; on an empty stack
        // RemoveAt(-1) throws.
        listUI.RemoveAt(listUI.Count - 1);
        listNessBeginCallBack.RemoveAt(listNessBeginCallBack.Count - 1);  //再顶掉当前界面
    }

    public static void CheckTryEquipExpire()
    {
    }

    //设置button样式
    public static void ChangeBtnStatus(Button btn, string pathBtn = "", string pathName = "", string pathBtm = "")
    {
        // Non-interactable buttons keep their look. An empty path leaves that image alone; a
        // non-empty one sets overrideSprite, which is drawn in place of the sprite without
        // replacing it.
        if (!btn.interactable)
        {
            return;
        }

        if (pathBtn != string.Empty)
        {
            Image srcImg = btn.transform.GetComponent<Image>();
            srcImg.overrideSprite = Resources.Load(pathBtn, typeof(Sprite)) as Sprite;
        }

        if (pathName != string.Empty)
        {
            Image tarImg = btn.transform.Find("imgName").GetComponent<Image>();
            if (tarImg != null)
            {
                tarImg.overrideSprite = Resources.Load(pathName, typeof(Sprite)) as Sprite;
            }
        }

        if (pathBtm != string.Empty)
        {
            Image tarImg = btn.transform.Find("imgBtm").GetComponent<Image>();
            if (tarImg != null)
            {
                tarImg.overrideSprite = Resources.Load(pathBtm, typeof(Sprite)) as Sprite;
            }
        }
    }

    //设置button文字放大缩小
    public static void ChangeBtnStatusScale(Button btn, bool isEnlarge = true)
    {
        // Only the child imgName grows to 1.2 on enlarge, so the button frame keeps its size; the
        // other case restores 1. Null or non-interactable buttons, or a button without that child,
        // are left as they are.
        if (btn == null)
        {
            return;
        }
        if (!btn.interactable)
        {
            return;
        }
        if (btn.transform.Find("imgName"))
        {
            Image imgBtn = btn.transform.Find("imgName").GetComponent<Image>();
            if (imgBtn == null)
            {
                return;
            }
            if (isEnlarge)
            {
                imgBtn.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
            else
            {
                imgBtn.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    //四季使用按钮统一大小
    public static void MakeBtnScale(Button btn, bool isEnlarge)
    {
        // Scales the whole button to 1.05 on x and y with z kept at 1, or back to 1; null or
        // non-interactable buttons are left alone.
        if (btn == null)
        {
            return;
        }
        if (!btn.interactable)
        {
            return;
        }
        if (isEnlarge)
        {
            btn.transform.localScale = new Vector3(1.05f, 1.05f, 1);
        }
        else
        {
            btn.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    #region 界面大小适配

    public static void ResetBorderList()
    {
        listBorder.Clear();
    }

    public static void OnDisableProc()
    {

    }

    #endregion

    //申请新板子接口
    public static GameObject PushNewBorder(string borderName, Transform parent, BorderShowMode showMode = BorderShowMode.flyFromTop, MonoBehaviour self = null)
    {
        // Builds a panel from a prefab name under parent. createMode stays show and self is
        // whatever the caller passes, possibly null, so the panel is later found by name through
        // PopBorder, PopRemoveBorder or RemoveBorder.
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
        BorderInfo tempBorder = new BorderInfo();

        GameObject TempObj = ResourceManager.CreateUiObj(borderName);
        TempObj.transform.SetParent(parent, false);
        // The name is read from the created object itself, so whatever name the object carries is
        // the key the by-name pops search for.
        tempBorder.name = TempObj.name;
        Transform borderMask = TempObj.transform.Find("borderMask");
        if (borderMask != null)
        {
            borderMask.gameObject.SetActive(true);
        }
        // initPosY is the prefab's starting y before the fly-in, and PopBorderPos returns to it.
        // Example: a panel authored at y 900 slides down to 0 on push and back up to 900 on pop.
        tempBorder.initPosY = TempObj.transform.localPosition.y;
        tempBorder.showMode = showMode;
        tempBorder.self = self;
        // With this set, PopBorder destroys the panel 0.3 s after starting its close tween instead
        // of keeping it.
        tempBorder.isRemoveWhenExit = true;
        listBorder.Add(tempBorder);

        {
            // appear plays nothing here, leaving the panel where the prefab placed it. The tween
            // drives the root object's Image, which the prefab must have.
            if (showMode == BorderShowMode.flyFromTop)
            {
                PushBorderPos(TempObj.GetComponent<Image>());
            }
            else if (showMode == BorderShowMode.scaleUp)
            {
                PushBorderScale(TempObj.GetComponent<Image>());
            }
        }
        return TempObj;
    }

    /// <summary>
    /// Creates a self-contained pop-up that needs children palMask and body, plus offsetInitBorder
    /// when flying from the top. createMode create makes EspaseProc call its BorderBase.CloseBorder
    /// instead of popping it directly.
    /// </summary>
    public static GameObject PushANewBorder(string borderName, Transform parent = null, BorderShowMode showMode = BorderShowMode.flyFromTop, MonoBehaviour self = null)
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
        BorderInfo tempBorder = new BorderInfo();

        GameObject TempObj = ResourceManager.CreateUiObj(borderName);
        // Without a parent the panel is added to the current canvas through uiCvsManager.
        if (parent != null)
        {
            TempObj.transform.SetParent(parent, false);
        }
        else
        {
            uiCvsManager.AddChild(TempObj.transform);
        }
        tempBorder.name = TempObj.name;
        tempBorder.createMode = BorderCreateMode.create;
        Transform borderMask = TempObj.transform.Find("palMask");
        if (borderMask != null)
        {
            borderMask.gameObject.SetActive(true);
        }
        if (showMode == BorderShowMode.flyFromTop)
        {
            // The fly-back target comes from the offsetInitBorder child's local y, not from the
            // root, because the tweens move the body child. For scaleUp and appear initPosY stays
            // 0 and is never read.
            tempBorder.initPosY = TempObj.transform.Find("offsetInitBorder").transform.localPosition.y;
        }
        tempBorder.showMode = showMode;
        // self is a MonoBehaviour on the panel's root; PopRemoveABorder, PopRemoveABorderByName
        // and EspaseProc reach the panel through it.
        tempBorder.self = TempObj.GetComponent<MonoBehaviour>();
        tempBorder.isRemoveWhenExit = true;
        listBorder.Add(tempBorder);

        {
            if (showMode == BorderShowMode.flyFromTop)
            {
                PushBorderPos(TempObj.transform.Find("body").GetComponent<Image>());
            }
            else if (showMode == BorderShowMode.scaleUp)
            {
                PushBorderScale(TempObj.transform.Find("body").GetComponent<Image>());
            }
        }
        return TempObj;
    }

    /// <summary>
    /// Reopens a panel already in the scene. GameObject.Find returns only active objects, so the
    /// panel named borderName must still be active; if none is found borderObj is null and
    /// SetActive throws.
    /// </summary>
    public static void PushBorder(string borderName, BorderShowMode showMode = BorderShowMode.flyFromTop, MonoBehaviour self = null) //applicatio用打开某界面
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
        BorderInfo tempBorder = new BorderInfo();
        tempBorder.name = borderName;

        GameObject borderObj = GameObject.Find(tempBorder.name);
        borderObj.SetActive(true);
        Image borderImg = borderObj.GetComponent<Image>();

        Transform borderMask = borderImg.transform.Find("borderMask");
        if (borderMask != null)
        {
            borderMask.gameObject.SetActive(true);
        }
        // The current local y is stored as the fly-back position, so the close tween returns the
        // panel to wherever it stood when pushed.
        tempBorder.initPosY = borderImg.transform.localPosition.y;
        tempBorder.showMode = showMode;
        tempBorder.self = self;

        // isRemoveWhenExit stays false and createMode show, so PopBorder keeps the object and
        // hides it only when self was given.
        listBorder.Add(tempBorder);

        if (showMode == BorderShowMode.flyFromTop)
        {
            PushBorderPos(borderImg);
        }
        else if (showMode == BorderShowMode.scaleUp)
        {
            PushBorderScale(borderImg);
        }
    }

    //直接显示面板
    public static void PushSpecicalBorder(GameObject borderObj, string borderName, BorderShowMode showMode = BorderShowMode.flyFromTop, MonoBehaviour self = null)
    {
        // Like PushBorder but takes the object itself, so an inactive panel works too. The later
        // by-name pops still use GameObject.Find with borderName, so it has to equal the object's
        // name.
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
        BorderInfo tempBorder = new BorderInfo();
        tempBorder.name = borderName;

        borderObj.SetActive(true);
        Image borderImg = borderObj.GetComponent<Image>();

        Transform borderMask = borderImg.transform.Find("borderMask");
        if (borderMask != null)
        {
            borderMask.gameObject.SetActive(true);
        }
        tempBorder.initPosY = borderImg.transform.localPosition.y;
        tempBorder.showMode = showMode;
        tempBorder.self = self;

        tempBorder.createMode = BorderCreateMode.show;
        listBorder.Add(tempBorder);

        if (showMode == BorderShowMode.flyFromTop)
        {
            PushBorderPos(borderImg);
        }
        else if (showMode == BorderShowMode.scaleUp)
        {
            PushBorderScale(borderImg);
        }
    }

    //从上一branch点返回，弹出一个板子并删除
    public static void PopRemoveBorder()
    {
        // With no panel open there is no sound and nothing changes.
        if (listBorder.Count == 0)
        {
            return;
        }

        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);
        BorderInfo tempBorder = listBorder[listBorder.Count - 1];
        // Finds the panel by its recorded name; GameObject.Find returns the first active match, so
        // the panel must be active and its name unique.
        Image borderImg = GameObject.Find(tempBorder.name).GetComponent<Image>();

        Transform borderMask = borderImg.transform.Find("borderMask");
        if (borderMask != null)
        {
            borderMask.gameObject.SetActive(false);
        }
        if (tempBorder.showMode == BorderShowMode.flyFromTop)
        {
            PopBorderPos(borderImg, tempBorder.initPosY);
        }
        else if (tempBorder.showMode == BorderShowMode.scaleUp)
        {
            PopBorderScale(borderImg);
        }
        // The record goes at once while the object lives 1.0 s more, longer than either close
        // tween (0.5 s or 0.3 s), so the animation finishes before destruction.
        listBorder.RemoveAt(listBorder.Count - 1);
        GameObject.Destroy(borderImg.gameObject, 1.0f);
    }

    //申请领取大宝箱后直接删除所有板子
    public static void ClearAllBorders()
    {
        // Drops every panel record in one go, with no close tweens, no sound and no mask changes.
        if (listBorder.Count == 0)
        {
            return;
        }
        for (int i = 0; i < listBorder.Count; i++)
        {
            // Created pop-ups are destroyed through self.gameObject. A panel pushed by name has no
            // self and is kept, so that its next PushBorder still finds it.
            if (listBorder[i].self != null)
            {
                GameObject.Destroy(listBorder[i].self.gameObject);
            }
        }
        listBorder.Clear();
    }

    public static void PopRemoveABorder()
    {
        if (listBorder.Count == 0)
        {
            return;
        }

        // Closes the top panel through its self reference, which fits panels pushed with
        // PushANewBorder: it needs self, a palMask child and a body child.
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);
        BorderInfo tempBorder = listBorder[listBorder.Count - 1];


        Transform borderMask = tempBorder.self.transform.Find("palMask");

        borderMask.gameObject.SetActive(false);

        // The animated modes destroy the root after 0.5 s, at least as long as either close tween;
        // appear has no tween and is destroyed at once. The record leaves the stack immediately in
        // every case.
        if (tempBorder.showMode == BorderShowMode.flyFromTop)
        {
            PopBorderPos(tempBorder.self.transform.Find("body").GetComponent<Image>(), tempBorder.initPosY);
            GameObject.Destroy(tempBorder.self.gameObject, 0.5f);
        }
        else if (tempBorder.showMode == BorderShowMode.scaleUp)
        {
            PopBorderScale(tempBorder.self.transform.Find("body").GetComponent<Image>());
            GameObject.Destroy(tempBorder.self.gameObject, 0.5f);
        }
        else if (tempBorder.showMode == BorderShowMode.appear)
        {
            GameObject.Destroy(tempBorder.self.gameObject);
        }
        listBorder.RemoveAt(listBorder.Count - 1);
    }

    public static void PopRemoveABorderByName(string name)
    {
        if (listBorder.Count == 0)
        {
            return;
        }

        BorderInfo tempBorder = listBorder[listBorder.Count - 1];

        // Acts only when the named panel is on top; if it sits lower in the stack, the call does
        // nothing. Callers pass the full object name, such as WaitingServerRespBorder(Clone) from
        // OverNetWaiting.
        if (tempBorder.name != name)
        {
            return;
        }

        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);


        Transform borderMask = tempBorder.self.transform.Find("palMask");

        borderMask.gameObject.SetActive(false);

        if (tempBorder.showMode == BorderShowMode.flyFromTop)
        {
            PopBorderPos(tempBorder.self.transform.Find("body").GetComponent<Image>(), tempBorder.initPosY);
            GameObject.Destroy(tempBorder.self.gameObject, 0.5f);
        }
        else if (tempBorder.showMode == BorderShowMode.scaleUp)
        {
            PopBorderScale(tempBorder.self.transform.Find("body").GetComponent<Image>());
            GameObject.Destroy(tempBorder.self.gameObject, 0.5f);
        }
        else if (tempBorder.showMode == BorderShowMode.appear)
        {
            GameObject.Destroy(tempBorder.self.gameObject);
        }
        listBorder.RemoveAt(listBorder.Count - 1);
    }


    public static void PopBorder()
    {
        if (listBorder.Count == 0)
        {
            return;
        }

        // Closes the top panel found by name, which suits records from PushNewBorder, PushBorder
        // and PushSpecicalBorder; EspaseProc uses it for every panel not in create mode.
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);
        BorderInfo tempBorder = listBorder[listBorder.Count - 1];
        Image borderImg = GameObject.Find(tempBorder.name).GetComponent<Image>();

        Transform borderMask = borderImg.transform.Find("borderMask");
        if (borderMask != null)
        {
            borderMask.gameObject.SetActive(false);
        }
        if (tempBorder.showMode == BorderShowMode.flyFromTop)
        {
            PopBorderPos(borderImg, tempBorder.initPosY);
        }
        else if (tempBorder.showMode == BorderShowMode.scaleUp)
        {
            PopBorderScale(borderImg);
        }
        // The record is dropped before the object's fate is decided, so the stack no longer lists
        // the panel while its close tween or delayed hide is still running.
        listBorder.RemoveAt(listBorder.Count - 1);

        if (tempBorder.isRemoveWhenExit)
        {
            // Destroyed after 0.3 s, the length of the scaleUp close tween.
            GameObject.Destroy(borderImg.gameObject, 0.3f);
        }
        else//关闭当前界面
        {
            // Kept pop-ups are only hidden when they were shown rather than created. The hide
            // waits 0.5 s so the close tween can finish. The coroutine runs on tempBorder.self; a
            // panel pushed by name has none and stays active, so that its next PushBorder finds it.
            if (tempBorder.createMode == BorderCreateMode.show && tempBorder.self != null)
            {
                tempBorder.self.StartCoroutine(HideObjDelay(0.5f, borderImg.gameObject));
            }
        }
    }

    public static void RemoveBorder(string borderName)
    {
        // Removes the first record with this name from any depth and tweens it out, but neither
        // hides its mask nor destroys or deactivates the object. The sound plays even when no
        // record matches.
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);
        for (int i = 0; i < listBorder.Count; i++)
        {

            if (borderName == listBorder[i].name)
            {
                BorderInfo tempBorder = listBorder[i];

                Image borderImg = GameObject.Find(tempBorder.name).GetComponent<Image>();

                if (tempBorder.showMode == BorderShowMode.flyFromTop)
                {
                    PopBorderPos(borderImg, tempBorder.initPosY);
                }
                else if (tempBorder.showMode == BorderShowMode.scaleUp)
                {
                    PopBorderScale(borderImg);
                }
                listBorder.RemoveAt(i);
                // Needed because RemoveAt shifts the later records down; only the first match is
                // handled.
                break;
            }
        }
    }
    public static int GetBorderCount()
    {
        return listBorder.Count;
    }

    public static BorderInfo GetCurBorderInfo()
    {
        // Returns null when no panel is open, so callers can test for that case.
        if (listBorder.Count == 0)
        {
            return null;
        }
        return listBorder[listBorder.Count - 1];
    }

    //弹出板子处理
    private static void PushBorderPos(Image border)
    {
        // SetUpdate(true) makes the tween ignore Time.timeScale, so panels still animate while the
        // game is paused at timeScale 0. OutBack overshoots 0 a little before settling.
        Tween mTween = border.GetComponent<Image>().rectTransform.DOLocalMoveY(0, 0.5f).SetUpdate(true);
        mTween.SetEase(Ease.OutBack);
    }

    private static void PopBorderPos(Image border, float posY)
    {
        Tween mTween = border.GetComponent<Image>().rectTransform.DOLocalMoveY(posY, 0.5f).SetUpdate(true);
        // InBack pulls back slightly before moving to posY.
        mTween.SetEase(Ease.InBack);
    }

    public static void PushBorderScale(Image border)//板的伸缩缩放
    {
        // The panel is activated and collapsed to scale 0 first, so the 0.5 s tween always grows
        // it from nothing to full size.
        border.gameObject.SetActive(true);
        border.transform.localScale = new Vector3(0, 0, 0);
        Tween mTween = border.rectTransform.DOScale(1, 0.5f).SetUpdate(true);
        mTween.SetEase(Ease.OutBack);
    }

    private static void PopBorderScale(Image border)//板的伸缩缩放
    {
        float tempTime = 0.3f;
        // Shrinks to 0 in 0.3 s; the object stays active, and the caller decides whether it is
        // destroyed or hidden.
        Tween mTween = border.rectTransform.DOScale(0, tempTime).SetUpdate(true);
        mTween.SetEase(Ease.InBack);

        BorderInfo tempBorder = listBorder[listBorder.Count - 1];
    }

    #region 通用提示
    public static void EspaseProc()//escape键处理， MainMenu里OnDisable 时调用UIMask里的ondisable
    {
        // While a purchase or a server request is pending, back input is ignored entirely;
        // ShowPurchaseWaiting and ShowNetWaiting set these flags and their Over methods clear
        // them.
        if (GameSDKManager.GetInstance().isPurchasing)
        {
            return;
        }
        if (NetManager.GetInstance().isWaitingServer)
        {
            return;
        }
        if (listBorder.Count > 0) //板子不为空
        {
            // palSignin and btmGiveAway(Clone) cannot be closed with back; the key is swallowed
            // while one of them is on top.
            if ("palSignin" == listBorder[listBorder.Count - 1].name || "btmGiveAway(Clone)" == listBorder[listBorder.Count - 1].name)
            {
                return;
            }

            // Created pop-ups close themselves through BorderBase.CloseBorder, so this path skips
            // the grey mask, the flag handling below and PopBorder; listBorder is not touched
            // here.
            if (listBorder[listBorder.Count - 1].createMode == BorderCreateMode.create)
            {
                listBorder[listBorder.Count - 1].self.GetComponent<BorderBase>().CloseBorder();
                return;
            }
            // The shared grey mask is turned off before the top panel pops; the Unity object test
            // skips it when UiInit was given none.
            if (palMask)
            {
                palMask.gameObject.SetActive(false);
            }

            // Per-panel state: the coin and diamond panels restore particles only when they were
            // the last panel, the setting panel restores them whenever isBottomBan was set, and
            // the level-entry and strength panels hide them in restore mode instead.
            if ("palCoins" == listBorder[listBorder.Count - 1].name)
            {
                if (isTopBan)
                {
                    isTopBan = false;
                    if (listBorder.Count == 1)  //防止从后退板子层出来，粒子系统不消失
                    {
                        ShowParticles(true);
                    }
                }
            }
            else if ("palDiamond" == listBorder[listBorder.Count - 1].name)
            {
                if (isTopBan)
                {
                    isTopBan = false;
                    if (listBorder.Count == 1)  //防止从后退板子层出来，粒子系统不消失
                    {
                        ShowParticles(true);
                    }
                }
            }
            else if ("palSetting" == listBorder[listBorder.Count - 1].name)
            {
                if (isBottomBan)
                {
                    isBottomBan = false;
                    ShowParticles(true);
                }
            }
            else if ("palEnterLevel" == listBorder[listBorder.Count - 1].name)
            {
                HideParticles(true);
            }
            else if ("palAdvForDouble" == listBorder[listBorder.Count - 1].name)
            {
                isTopBan = false;
                isBottomBan = false;
            }
            else if ("palStrength" == listBorder[listBorder.Count - 1].name)
            {
                isShowStrength = false;
                HideParticles(true);
            }
            else if ("palPushBuyEquip" == listBorder[listBorder.Count - 1].name) //推荐购买装备板
            {
                ShowParticles(true);
            }
            else if ("palPushTryEquip" == listBorder[listBorder.Count - 1].name) //推荐试用装备板
            {
                ShowParticles(true);
            }

            // Every panel that is not in create mode reaches this pop, whether or not one of the
            // name branches matched.
            PopBorder();
        }
        else
        {
            // No panel open: go back one screen, or exit the game from the last one.
            BackAndHideCvs();
        }
    }

    /// <summary>
    /// Unlike EspaseProc, this skips the pending-purchase and server checks, the name rules and the
    /// create-mode hand-off, and pops the top panel directly with PopBorder.
    /// </summary>
    public static void EspaseToQuitProc()//续关板特殊处理
    {
        if (listBorder.Count > 0) //板子不为空
        {
            PopBorder();
        }
        else
        {
            BackAndHideCvs();
        }
    }

    #endregion

    #region 常用动画接口

    public static Text TextFadeIn(string textName, Transform transform, string strContent = "")//加字效果
    {
        // Creates a text item, grows it from 0.1 to full size in 0.5 s, then fades it out over 1.5
        // s, 2 s in all. The object stays in place at alpha 0; the caller receives it and decides
        // when to destroy it.
        Text textItem = ResourceManager.CreateUiObj(textName).GetComponent<Text>();
        textItem.transform.SetParent(transform, false);
        if (strContent != string.Empty)
        {
            textItem.text = strContent;
        }
        Sequence aq = DOTween.Sequence();
        //加字效果
        textItem.gameObject.SetActive(true);
        textItem.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Tween scaleUp = textItem.transform.DOScale(1, 0.5f).SetUpdate(true);
        scaleUp.SetEase(Ease.InOutBack);

        Tween fideout = textItem.DOFade(0, 1.5f);

        fideout.SetEase(Ease.InQuad);

        aq.Append(scaleUp);
        aq.Append(fideout);
        aq.SetAutoKill();
        return textItem;
    }

    public static Image ImageScaleOut(string textName, Transform transform, float moveDist, float moveTime = 0.3f)//加字效果
    {
        // Moves the image to local y moveDist while growing it from 0.3 to 1; Join makes both run
        // together, so the whole animation lasts moveTime, 0.3 s by default.
        Image textItem = ResourceManager.CreateUiObj(textName).GetComponent<Image>();
        textItem.transform.SetParent(transform, false);
        Sequence aq = DOTween.Sequence();
        //加字效果
        textItem.gameObject.SetActive(true);
        textItem.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        Tween moveUp = textItem.transform.DOLocalMoveY(moveDist, moveTime).SetUpdate(true);
        moveUp.SetEase(Ease.Linear);
        Tween scaleUp = textItem.transform.DOScale(1, moveTime);
        scaleUp.SetAutoKill();
        scaleUp.SetEase(Ease.OutBack);

        aq.Append(moveUp);
        aq.Join(scaleUp);

        aq.SetAutoKill();
        return textItem;
    }

    public static Text TextMoveUp(string textName, Transform transform, float moveDist, string strContent = "", float moveTime = 0.5f)//加字效果
    {
        // moveDist is an absolute local y, not an offset. The move takes moveTime and a 1 s fade
        // follows, so the defaults give 1.5 s in all.
        Text textItem = ResourceManager.CreateUiObj(textName).GetComponent<Text>();
        textItem.transform.SetParent(transform, false);
        if (strContent != string.Empty)
        {
            textItem.text = strContent;
        }
        Sequence aq = DOTween.Sequence();
        //加字效果
        textItem.gameObject.SetActive(true);
        Tween moveUp = textItem.transform.DOLocalMoveY(moveDist, moveTime).SetUpdate(true);
        moveUp.SetEase(Ease.Linear);

        Tween fideout = textItem.DOFade(0, 1.0f);

        fideout.SetEase(Ease.InQuad);

        aq.Append(moveUp);
        aq.Append(fideout);
        aq.SetAutoKill();
        return textItem;
    }

    public static Image TextBtmMoveUp(string textName, Transform transform, float moveDist, string strContent = "", float moveTime = 0.5f)//加字效果
    {
        // Only moves the item to local y moveDist, with no fade; the text goes into a child named
        // Text.
        Image textItem = ResourceManager.CreateUiObj(textName).GetComponent<Image>();
        textItem.transform.SetParent(transform, false);
        if (strContent != string.Empty)
        {
            textItem.transform.Find("Text").GetComponent<Text>().text = strContent;
        }

        Sequence aq = DOTween.Sequence();
        //加字效果
        textItem.gameObject.SetActive(true);

        Tween moveUp = textItem.transform.DOLocalMoveY(moveDist, moveTime).SetUpdate(true);
        moveUp.SetEase(Ease.Linear);
        aq.Append(moveUp);
        aq.SetAutoKill();
        return textItem;
    }

    /// <summary>
    /// Overload for an existing image: activates it and moves it to local y moveDist without
    /// creating anything.
    /// </summary>
    public static Image TextBtmMoveUp(Image img, float moveDist, float moveTime = 0.5f)//加字效果
    {
        Sequence aq = DOTween.Sequence();
        //加字效果
        img.gameObject.SetActive(true);

        Tween moveUp = img.transform.DOLocalMoveY(moveDist, moveTime).SetUpdate(true);
        moveUp.SetEase(Ease.Linear);
        aq.Append(moveUp);
        aq.SetAutoKill();
        return img;
    }

    public static Text TextMoveUp(string path, Transform transform, float moveDist, string strContent = "", Vector3 initPos = new Vector3(), float moveTime = 0.5f)//加字效果
    {
        // Creates the text from a full resource path and places it at initPos in the parent's
        // local space before moving it.
        Text textItem = ResourceManager.CreateGameObjFullPath(path).GetComponent<Text>();
        textItem.transform.SetParent(transform, false);
        textItem.transform.localPosition = initPos;
        if (strContent != string.Empty)
        {
            textItem.text = strContent;
        }
        Sequence aq = DOTween.Sequence();
        //加字效果
        textItem.gameObject.SetActive(true);
        // Here the target is relative to initPos. Example: initPos y 20 and moveDist 50 end at y
        // 70, then the 1 s fade follows.
        float posY = moveDist + initPos.y;
        Tween moveUp = textItem.transform.DOLocalMoveY(posY, moveTime).SetUpdate(true);
        moveUp.SetEase(Ease.Linear);

        Tween fideout = textItem.DOFade(0, 1.0f);

        fideout.SetEase(Ease.InQuad);

        aq.Append(moveUp);
        aq.Append(fideout);
        aq.SetAutoKill();
        return textItem;
    }


    public static Text TextArrMoveUp(string textName, Transform transform, float moveDist, string strContent = "", bool isUseInitPos = false, Vector3 initPos = new Vector3())//加字效果
    {
        // With isUseInitPos, initPos is a world position; without it the prefab's own local y is
        // the start.
        Text textItem = ResourceManager.CreateUiObj(textName).GetComponent<Text>();
        textItem.transform.SetParent(transform, false);
        if (strContent != string.Empty)
        {
            textItem.text = strContent;
        }
        Sequence aq = DOTween.Sequence();
        //加字效果
        textItem.gameObject.SetActive(true);
        if (isUseInitPos)
        {
            textItem.transform.position = initPos;
        }
        // Example: a local y of 10 after placement and moveDist 60 give a target of 70.
        float posY = textItem.transform.localPosition.y + moveDist;
        Tween moveUp = textItem.transform.DOLocalMoveY(posY, 0.5f).SetUpdate(true);
        moveUp.SetEase(Ease.Linear);

        aq.Append(moveUp);
        // Every Image and Text under the item, root included, fades over 1 s from the 1 s mark:
        // the 0.5 s move, a 0.5 s pause, then the fade, 2 s in total.
        Image[] imgCom = textItem.GetComponentsInChildren<Image>();
        for (int i = 0; i < imgCom.Length; i++)
        {
            Tween fideout = imgCom[i].DOFade(0, 1.0f).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }
        Text[] textCom = textItem.GetComponentsInChildren<Text>();
        for (int i = 0; i < textCom.Length; i++)
        {
            Tween fideout = textCom[i].DOFade(0, 1.0f).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }
        aq.SetAutoKill();
        return textItem;
    }

    public static Image ImageArrMoveUp(string textName, Transform transform, float moveDist, bool isUseInitPos = false, Vector3 initPos = new Vector3())//加字效果
    {
        // Same timeline as TextArrMoveUp, but initPos is applied as a local position here.
        Image textItem = ResourceManager.CreateUiObj(textName).GetComponent<Image>();
        textItem.transform.SetParent(transform, false);

        Sequence aq = DOTween.Sequence();
        //加字效果
        textItem.gameObject.SetActive(true);
        if (isUseInitPos)
        {
            textItem.transform.localPosition = initPos;
        }
        float posY = textItem.transform.localPosition.y + moveDist;
        Tween moveUp = textItem.transform.DOLocalMoveY(posY, 0.5f).SetUpdate(true);
        moveUp.SetEase(Ease.Linear);

        aq.Append(moveUp);
        Image[] imgCom = textItem.GetComponentsInChildren<Image>();
        for (int i = 0; i < imgCom.Length; i++)
        {
            Tween fideout = imgCom[i].DOFade(0, 1.0f).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }
        Text[] textCom = textItem.GetComponentsInChildren<Text>();
        for (int i = 0; i < textCom.Length; i++)
        {
            Tween fideout = textCom[i].DOFade(0, 1.0f).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }
        aq.SetAutoKill();
        return textItem;
    }

    //UI转圈圈动画
    public static void MakeobjRotate(GameObject obj, Vector3 erlurAngel, float duration, bool isNative = false)
    {
        // Adds a half turn about y to the given angles: +180 normally, -180 when isNative.
        // Example: (0, 0, 0) with isNative ends at (0, -180, 0).
        Vector3 tempVector = new Vector3(0, 180, 0);
        if (isNative)
        {
            tempVector.y = -180;
        }

        Vector3 endAngle = erlurAngel + tempVector;
        Tween tw = obj.GetComponent<Image>().rectTransform.DORotate(endAngle, duration);
    }

    //UI转圈圈动画
    public static void MakeobjRotate(GameObject obj, Quaternion quaternion, float duration)
    {
        Tween tw = obj.GetComponent<Image>().rectTransform.DORotateQuaternion(quaternion, duration);
        tw.SetAutoKill();
    }

    //飞出屏幕
    public static void FlyOut(GameObject obj, Vector3 targetPos, float duration, Ease ease)
    {
        // Moves to targetPos in the parent's local space with the caller's ease; the object stays
        // where it lands.
        Tween tw = obj.GetComponent<Image>().rectTransform.DOLocalMove(targetPos, duration);
        tw.SetEase(ease);
        tw.SetAutoKill();
    }

    //逐渐显示，并且缩小显示
    public static void FadeInAndScale(GameObject obj, float duration)
    {
        // Activates the object, shrinks it to 0.1, then grows it to 1 while its Image fades to
        // full alpha over the same duration. The alpha is not reset first, so an image already
        // opaque only scales.
        Sequence aq = DOTween.Sequence();
        obj.SetActive(true);
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Tween scaleUp = obj.transform.DOScale(1, duration).SetUpdate(true);
        scaleUp.SetEase(Ease.InOutBack);

        Tween fideout = obj.GetComponent<Image>().DOFade(1, duration);
        fideout.SetEase(Ease.InQuad);
        aq.Append(scaleUp);
        aq.Join(fideout);
        aq.SetAutoKill();
    }

    //逐渐不显示
    public static void FadeOut(GameObject obj, float duration)
    {
        // Fades the Image to alpha 0 without deactivating the object.
        Tween fideout = obj.GetComponent<Image>().DOFade(0, duration);
        fideout.SetEase(Ease.InQuad);
    }

    //逐渐不显示并且缩小显示
    public static void FadeOutScale(GameObject obj, float duration, Ease ease)
    {
        // The fade to 0 and the shrink to zero run together; only the shrink uses the caller's
        // ease.
        Tween fideout = obj.GetComponent<Image>().DOFade(0, duration);
        fideout.SetEase(Ease.InQuad);
        Tween scaleUp = obj.GetComponent<Image>().rectTransform.DOScale(new Vector3(0, 0, 0), duration);
        scaleUp.SetEase(ease);
        Sequence aq = DOTween.Sequence();
        aq.Append(fideout);
        aq.Join(scaleUp);
        aq.SetAutoKill();
    }

    //逐渐显示
    public static void FadeIn(GameObject obj, float duration, Ease ease = Ease.InQuad)
    {
        // Alpha is forced to 0 before the fade so it always starts invisible, unlike FadeInScale,
        // which animates from the current alpha.
        Image imgImage = obj.GetComponent<Image>();
        Color tempcolor = imgImage.color;
        tempcolor.a = 0;
        imgImage.color = tempcolor;
        Tween fideout = obj.GetComponent<Image>().DOFade(1, duration);
        fideout.SetEase(ease);
    }

    //逐渐显示并且放大
    public static void FadeInScale(GameObject obj, float duration, Ease ease)
    {
        // The fade to alpha 1 and the scale to 1 both start from the current values and share the
        // caller's ease.
        Tween fideout = obj.GetComponent<Image>().DOFade(1f, duration);
        fideout.SetEase(ease);
        Tween scaleUp = obj.GetComponent<Image>().rectTransform.DOScale(new Vector3(1, 1, 1), duration);
        scaleUp.SetEase(ease);
        Sequence aq = DOTween.Sequence();
        aq.Append(fideout);
        aq.Join(scaleUp);
        aq.SetAutoKill();
    }

    //数组逐渐显示
    public static void ArrFideIn(GameObject obj, float duration, Ease ease)
    {
        // Activates the object and fades every Image and Text in it to alpha 1 over duration, all
        // starting 1 s into the sequence, so nothing changes during the first second. The fades
        // use Linear.
        Sequence aq = DOTween.Sequence();
        obj.SetActive(true);
        Image[] imgCom = obj.GetComponentsInChildren<Image>();
        for (int i = 0; i < imgCom.Length; i++)
        {
            Tween fideout = imgCom[i].DOFade(1, duration).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }
        Text[] textCom = obj.GetComponentsInChildren<Text>();
        for (int i = 0; i < textCom.Length; i++)
        {
            Tween fideout = textCom[i].DOFade(1, duration).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }
        aq.SetAutoKill();
    }

    //数组逐渐不显示
    public static void ArrFideOut(GameObject obj, float duration, Ease ease)
    {
        // Mirror of ArrFideIn toward alpha 0; the object is activated first and stays active after
        // the fade.
        Sequence aq = DOTween.Sequence();
        obj.SetActive(true);
        Image[] imgCom = obj.GetComponentsInChildren<Image>();
        for (int i = 0; i < imgCom.Length; i++)
        {
            Tween fideout = imgCom[i].DOFade(0, duration).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }
        Text[] textCom = obj.GetComponentsInChildren<Text>();
        for (int i = 0; i < textCom.Length; i++)
        {
            Tween fideout = textCom[i].DOFade(0, duration).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }
        aq.SetAutoKill();
    }

    //移动到目标点并且逐渐不显示
    public static void MoveAndFideOut(GameObject obj, Vector3 targetPos, Vector3 targetScale, float duration, Ease ease = Ease.Linear)
    {
        // Moves in world space to targetPos, fades to 0 and scales to targetScale, all at once
        // with the same ease and duration.
        Image imgItem = obj.GetComponent<Image>();
        Tween moveTween = imgItem.rectTransform.DOMove(targetPos, duration);
        moveTween.SetEase(ease);

        Tween fideout = imgItem.DOFade(0, duration);
        fideout.SetEase(ease);

        Tween scaleTween = imgItem.rectTransform.DOScale(targetScale, duration);
        scaleTween.SetEase(ease);

        Sequence aq = DOTween.Sequence();
        aq.Append(moveTween);
        aq.Join(fideout);
        aq.Join(scaleTween);
        aq.SetAutoKill();
    }

    //移动到目标点
    public static void LocalMoveTo(GameObject obj, Vector3 targetPos, float duration, Ease ease)
    {
        // Local-space move of the object's RectTransform; the object needs an Image component.
        Image imgItem = obj.GetComponent<Image>();
        Tween moveTween = imgItem.rectTransform.DOLocalMove(targetPos, duration);
        moveTween.SetEase(ease);
        moveTween.SetAutoKill();
    }

    //移动到目标点
    public static void MoveTo(GameObject obj, Vector3 targetPos, float duration, Ease ease)
    {
        // World-space counterpart of LocalMoveTo.
        Image imgItem = obj.GetComponent<Image>();
        Tween moveTween = imgItem.rectTransform.DOMove(targetPos, duration);
        moveTween.SetEase(ease);
        moveTween.SetAutoKill();
    }

    #endregion

    #region 粒子系统处理
    //隐藏一组物体
    public static void HideObjList(List<GameObject> objList)
    {
        // Deactivates each object in list order; the list itself is not kept.
        for (int i = 0; i < objList.Count; i++)
        {
            objList[i].SetActive(false);
        }
    }

    //显示一组物体
    public static void ShowObjList(List<GameObject> objList)
    {
        for (int i = 0; i < objList.Count; i++)
        {
            objList[i].SetActive(true);
        }
    }

    //对象池里保存层下所有粒子效果
    public static void SetParticles(List<GameObject> paticlelist)
    {
        // The old list is emptied before the new one is stored. If the caller passes the same list
        // object it registered before, that Clear empties it too, leaving nothing to toggle.
        if (particles != null)
        {
            particles.Clear();
        }
        particles = paticlelist;
    }

    //弹起板子，是否隐藏粒子效果部分
    public static void HideParticles(bool isNeedRestore = false, int index = -1)
    {
        // Does nothing until a list is set, and any index other than -1 also does nothing.
        if (particles == null)
        {
            return;
        }
        if (index == -1)
        {
            // Restore mode hides the particles temporarily, under a panel for example, only when
            // they are meant to be shown, and keeps isParticlesShow true so ShowParticles(true)
            // can bring them back. Without restore the flag is cleared and every particle is
            // hidden.
            if (isNeedRestore)
            {
                if (isParticlesShow)
                {
                    for (int i = 0; i < particles.Count; i++)
                    {
                        // Destroyed or missing entries are skipped in this branch.
                        if (particles[i] != null)
                        {
                            particles[i].SetActive(false);
                        }
                    }
                }
            }
            else
            {
                isParticlesShow = false;
                for (int i = 0; i < particles.Count; i++)
                {
                    particles[i].SetActive(false);
                }
            }
        }
    }



    //关闭板子，是否现实粒子效果部分
    public static void ShowParticles(bool isRestore = false, int index = -1)
    {
        if (particles == null)
        {
            return;
        }
        if (index == -1)
        {
            // Restore mode shows them again only if isParticlesShow says they should be visible;
            // the other mode sets that flag and shows them all.
            if (isRestore)
            {
                if (isParticlesShow)
                {
                    for (int i = 0; i < particles.Count; i++)
                    {
                        particles[i].SetActive(true);
                    }
                }
            }
            else
            {
                isParticlesShow = true;
                for (int i = 0; i < particles.Count; i++)
                {
                    particles[i].SetActive(true);
                }
            }
        }

    }

    #endregion

    #region 游戏过关更新用接口
    /// <summary>
    /// A coroutine, run through some MonoBehaviour's StartCoroutine; WaitForSeconds uses scaled
    /// time, so the wait stalls while Time.timeScale is 0.
    /// </summary>
    public static IEnumerator DestroyObjDelay(float delay, GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        GameObject.Destroy(obj);
    }

    public static IEnumerator ShowObjDelay(float delay, GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        obj.gameObject.SetActive(true);
    }

    /// <summary>
    /// PopBorder runs this on a kept panel's self to deactivate it 0.5 s after its close tween
    /// starts.
    /// </summary>
    public static IEnumerator HideObjDelay(float delay, GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        obj.gameObject.SetActive(false);
    }

    public static void SetAwardTypeSprite(AwardType type, ref Image img)
    {
        // Sprites come from the shared star folder through GetStarUiSpritePath; award types other
        // than gold, diamond and strength leave the image unchanged.
        switch (type)
        {
            case AwardType.gold:
                img.sprite = Resources.Load(GetStarUiSpritePath("Shop/ty_6"), typeof(Sprite)) as Sprite;
                break;
            case AwardType.diamond:
                img.sprite = Resources.Load(GetStarUiSpritePath("Shop/ty_7"), typeof(Sprite)) as Sprite;
                break;
            case AwardType.strength:
                img.sprite = Resources.Load(GetStarUiSpritePath("Shop/guanka_9"), typeof(Sprite)) as Sprite;
                break;
            default:
                break;
        }
    }

    public static void FideIn(Image img, float duration, Ease ease)
    {
        // Activates the image, forces alpha to 0 and fades to full alpha over duration.
        img.gameObject.SetActive(true);
        Color tempColor = img.color;
        tempColor.a = 0;
        img.color = tempColor;
        Tween tw = img.DOFade(1, duration);
        tw.SetEase(ease);
        tw.SetAutoKill();
    }

    public static Image AwardPromMoveUp(Transform transform, float moveDist, AwardType type, int award, Vector3 initPos = new Vector3())//加字效果
    {
        // Builds a reward popup from the btmAward prefab, whose children imgAward and txtAward get
        // the matching icon and the text "+ " plus the amount; award 50 gives "+ 50".
        Image textItem = ResourceManager.CreateUiObj("btmAward").GetComponent<Image>();
        textItem.transform.SetParent(transform, false);

        Image imgAward = textItem.transform.Find("imgAward").GetComponent<Image>();
        SetAwardTypeSprite(type, ref imgAward);
        Text textaward = textItem.transform.Find("txtAward").GetComponent<Text>();
        textaward.text = "+ " + award;
        Sequence aq = DOTween.Sequence();
        //加字效果
        textItem.gameObject.SetActive(true);

        textItem.transform.localPosition = initPos;
        // initPos is local, so the popup rises moveDist from it in 1 s; every Image and Text then
        // fades in 0.5 s from the 1 s mark, 1.5 s in all, matching the destroy delay in
        // ShowAwardCountDelay.
        float posY = textItem.transform.localPosition.y + moveDist;
        Tween moveUp = textItem.transform.DOLocalMoveY(posY, 1f).SetUpdate(true);
        moveUp.SetEase(Ease.Linear);

        aq.Append(moveUp);
        Image[] imgCom = textItem.GetComponentsInChildren<Image>();
        for (int i = 0; i < imgCom.Length; i++)
        {
            Tween fideout = imgCom[i].DOFade(0, 0.5f).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }
        Text[] textCom = textItem.GetComponentsInChildren<Text>();
        for (int i = 0; i < textCom.Length; i++)
        {
            Tween fideout = textCom[i].DOFade(0, 0.5f).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }

        aq.SetAutoKill();
        return textItem;
    }

    public static Image AwardPromWorldMoveUp(Transform transform, float moveDist, AwardType type, int award, Vector3 initPos = new Vector3())//加字效果
    {
        Image textItem = ResourceManager.CreateUiObj("btmAward").GetComponent<Image>();
        textItem.transform.SetParent(transform, false);

        Image imgAward = textItem.transform.Find("imgAward").GetComponent<Image>();
        SetAwardTypeSprite(type, ref imgAward);
        Text textaward = textItem.transform.Find("txtAward").GetComponent<Text>();
        textaward.text = "+ " + award;
        Sequence aq = DOTween.Sequence();
        //加字效果
        textItem.gameObject.SetActive(true);

        // initPos is a world position here; the rise target is computed from the local y that
        // results from it.
        textItem.transform.position = initPos;
        float posY = textItem.transform.localPosition.y + moveDist;
        Tween moveUp = textItem.transform.DOLocalMoveY(posY, 1f).SetUpdate(true);
        moveUp.SetEase(Ease.Linear);

        aq.Append(moveUp);
        Image[] imgCom = textItem.GetComponentsInChildren<Image>();
        for (int i = 0; i < imgCom.Length; i++)
        {
            Tween fideout = imgCom[i].DOFade(0, 0.5f).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }
        Text[] textCom = textItem.GetComponentsInChildren<Text>();
        for (int i = 0; i < textCom.Length; i++)
        {
            Tween fideout = textCom[i].DOFade(0, 0.5f).SetUpdate(true);
            fideout.SetEase(Ease.Linear);
            aq.Insert(1f, fideout);
        }
        aq.SetAutoKill();
        return textItem;
    }

    /// <summary>
    /// Clones srcObj under parent at srcObj's world position and flies the clone to targetObj's
    /// world position, scaling it until its rect matches the target's width and height while it
    /// spins one full turn.
    /// </summary>
    public static void CloneFlyToTargetObj(GameObject srcObj, GameObject targetObj, MonoBehaviour whoDoIt, Transform parent, float duration = 0.8f, bool isDestroyLater = true)//加字效果
    {
        GameObject cloneObj = GameObject.Instantiate(srcObj, parent);
        cloneObj.transform.position = srcObj.transform.position;

        // The added Canvas with overrideSorting draws the clone at sorting order 22, above
        // canvases with a lower order, while it flies.
        Canvas tem_cs = cloneObj.AddComponent<Canvas>();
        tem_cs.overrideSorting = true;
        tem_cs.sortingOrder = 22;

        Image imgItem = cloneObj.GetComponent<Image>();
        Tween moveTween = imgItem.rectTransform.DOMove(targetObj.transform.position, duration);
        moveTween.SetEase(Ease.Linear);
        moveTween.SetAutoKill();

        float scaleX = 1.0f;
        float scaleY = 1.0f;

        Image targetRect = targetObj.GetComponent<Image>();
        // The scale is the ratio of the target rect to the clone rect. Example: a 60×60 target and
        // a 120×90 clone give x 0.5 and y about 0.67.
        scaleX = targetRect.rectTransform.rect.width / imgItem.rectTransform.rect.width;
        scaleY = targetRect.rectTransform.rect.height / imgItem.rectTransform.rect.height;

        Vector3 targetScale = new Vector3(scaleX, scaleY, duration);
        Tween scaleTween = imgItem.rectTransform.DOScale(targetScale, duration);
        scaleTween.SetEase(Ease.Linear);
        scaleTween.SetAutoKill();

        Sequence aq = DOTween.Sequence();
        aq.Append(moveTween);
        aq.Join(scaleTween);
        aq.SetAutoKill();

        //装备转动
        Sequence rotateaq = DOTween.Sequence();
        // Two half-turns of duration/2 each, appended one after the other to -180 and then -360
        // degrees about z, run in a separate sequence alongside the move.
        Tween rotateOne = imgItem.rectTransform.DORotate(new Vector3(0, 0, -180), duration / 2, RotateMode.Fast);
        rotateOne.SetEase(Ease.Linear);
        rotateOne.SetAutoKill();
        Tween rotateTwo = imgItem.rectTransform.DORotate(new Vector3(0, 0, -360), duration / 2, RotateMode.Fast);
        rotateTwo.SetEase(Ease.Linear);
        rotateTwo.SetAutoKill();
        rotateaq.Append(rotateOne);
        rotateaq.Append(rotateTwo);
        rotateaq.SetAutoKill();

        if (isDestroyLater)
        {
            // The clone is destroyed after a fixed 1.0 s rather than after duration; the coroutine
            // runs on whoDoIt.
            whoDoIt.StartCoroutine(DestroyObjDelay(1.0f, cloneObj));
        }
    }

    /// <summary>
    /// Overload that puts the clone under srcObj's own parent and adds no Canvas, so it keeps its
    /// normal draw order.
    /// </summary>
    public static void CloneFlyToTargetObj(GameObject srcObj, GameObject targetObj, MonoBehaviour whoDoIt, float duration = 0.8f, bool isDestroyLater = true)//加字效果
    {
        GameObject cloneObj = GameObject.Instantiate(srcObj, srcObj.transform.parent);
        cloneObj.transform.position = srcObj.transform.position;
        Image imgItem = cloneObj.GetComponent<Image>();
        Tween moveTween = imgItem.rectTransform.DOMove(targetObj.transform.position, duration);
        moveTween.SetEase(Ease.Linear);
        moveTween.SetAutoKill();

        float scaleX = 1.0f;
        float scaleY = 1.0f;

        Image targetRect = targetObj.GetComponent<Image>();
        scaleX = targetRect.rectTransform.rect.width / imgItem.rectTransform.rect.width;
        scaleY = targetRect.rectTransform.rect.height / imgItem.rectTransform.rect.height;

        Vector3 targetScale = new Vector3(scaleX, scaleY, duration);
        Tween scaleTween = imgItem.rectTransform.DOScale(targetScale, duration);
        scaleTween.SetEase(Ease.Linear);
        scaleTween.SetAutoKill();

        Sequence aq = DOTween.Sequence();
        aq.Append(moveTween);
        aq.Join(scaleTween);
        aq.SetAutoKill();

        //装备转动
        Sequence rotateaq = DOTween.Sequence();
        Tween rotateOne = imgItem.rectTransform.DORotate(new Vector3(0, 0, -180), duration / 2, RotateMode.Fast);
        rotateOne.SetEase(Ease.Linear);
        rotateOne.SetAutoKill();
        Tween rotateTwo = imgItem.rectTransform.DORotate(new Vector3(0, 0, -360), duration / 2, RotateMode.Fast);
        rotateTwo.SetEase(Ease.Linear);
        rotateTwo.SetAutoKill();
        rotateaq.Append(rotateOne);
        rotateaq.Append(rotateTwo);
        rotateaq.SetAutoKill();

        if (isDestroyLater)
        {
            whoDoIt.StartCoroutine(DestroyObjDelay(1.0f, cloneObj));
        }
    }


    public static void CloneFlyToTargetObj1(GameObject srcObj, GameObject targetObj, MonoBehaviour whoDoIt, float duration = 0.8f, bool isDestroyLater = true)//加字效果
    {
        // The clone is created under targetObj's parent, so the local-space move to targetObj's
        // localPosition lands exactly on it.
        GameObject cloneObj = GameObject.Instantiate(srcObj, targetObj.transform.parent);
        cloneObj.transform.position = srcObj.transform.position;
        Image imgItem = cloneObj.GetComponent<Image>();
        Tween moveTween = imgItem.rectTransform.DOLocalMove(targetObj.transform.localPosition, duration);
        moveTween.SetEase(Ease.Linear);
        moveTween.SetAutoKill();

        float scaleX = 1.0f;
        float scaleY = 1.0f;

        Image targetRect = targetObj.GetComponent<Image>();
        scaleX = targetRect.rectTransform.rect.width / imgItem.rectTransform.rect.width;
        scaleY = targetRect.rectTransform.rect.height / imgItem.rectTransform.rect.height;

        Vector3 targetScale = new Vector3(scaleX, scaleY, duration);
        Tween scaleTween = imgItem.rectTransform.DOScale(targetScale, duration);
        scaleTween.SetEase(Ease.Linear);
        scaleTween.SetAutoKill();

        Sequence aq = DOTween.Sequence();
        aq.Append(moveTween);
        aq.Join(scaleTween);
        aq.SetAutoKill();

        //装备转动
        Sequence rotateaq = DOTween.Sequence();
        Tween rotateOne = imgItem.rectTransform.DORotate(new Vector3(0, 0, -180), duration / 2, RotateMode.Fast);
        rotateOne.SetEase(Ease.Linear);
        rotateOne.SetAutoKill();
        Tween rotateTwo = imgItem.rectTransform.DORotate(new Vector3(0, 0, -360), duration / 2, RotateMode.Fast);
        rotateTwo.SetEase(Ease.Linear);
        rotateTwo.SetAutoKill();
        rotateaq.Append(rotateOne);
        rotateaq.Append(rotateTwo);
        rotateaq.SetAutoKill();

        if (isDestroyLater)
        {
            whoDoIt.StartCoroutine(DestroyObjDelay(1.0f, cloneObj));
        }
    }


    public static void CreateFlyToTargetObj(string srcName, GameObject targetObj, MonoBehaviour whoDoIt, string text, Transform parent, float duration = 0.8f, bool isDestroyLater = true)//加字效果
    {
        // Creates a fresh object from a prefab name instead of cloning, writes text into an
        // optional child named Text, and flies it from its prefab position to the target with the
        // same scaling and spin as CloneFlyToTargetObj.
        GameObject cloneObj = ResourceManager.CreateUiObj(srcName);
        cloneObj.transform.SetParent(parent, false);
        if (cloneObj.transform.Find("Text"))
        {
            cloneObj.transform.Find("Text").GetComponent<Text>().text = text;
        }
        Image imgItem = cloneObj.GetComponent<Image>();

        Tween moveTween = imgItem.rectTransform.DOMove(targetObj.transform.position, duration);

        moveTween.SetEase(Ease.Linear);

        moveTween.SetAutoKill();

        float scaleX = 1.0f;
        float scaleY = 1.0f;

        Image targetRect = targetObj.GetComponent<Image>();
        scaleX = targetRect.rectTransform.rect.width / imgItem.rectTransform.rect.width;
        scaleY = targetRect.rectTransform.rect.height / imgItem.rectTransform.rect.height;

        Vector3 targetScale = new Vector3(scaleX, scaleY, duration);
        Tween scaleTween = imgItem.rectTransform.DOScale(targetScale, duration);
        scaleTween.SetEase(Ease.Linear);
        scaleTween.SetAutoKill();

        Sequence aq = DOTween.Sequence();
        aq.Append(moveTween);
        aq.Join(scaleTween);
        aq.SetAutoKill();

        //装备转动
        Sequence rotateaq = DOTween.Sequence();
        Tween rotateOne = imgItem.rectTransform.DORotate(new Vector3(0, 0, -180), duration / 2, RotateMode.Fast);
        rotateOne.SetEase(Ease.Linear);
        rotateOne.SetAutoKill();
        Tween rotateTwo = imgItem.rectTransform.DORotate(new Vector3(0, 0, -360), duration / 2, RotateMode.Fast);
        rotateTwo.SetEase(Ease.Linear);
        rotateTwo.SetAutoKill();
        rotateaq.Append(rotateOne);
        rotateaq.Append(rotateTwo);
        rotateaq.SetAutoKill();

        if (isDestroyLater)
        {
            // Destroyed 0.2 s after the flight ends; the default duration of 0.8 gives 1.0 s.
            whoDoIt.StartCoroutine(DestroyObjDelay(duration + 0.2f, cloneObj));
        }
    }

    public static void CreateFlyToTargetObjNoScale(string srcName, GameObject targetObj, MonoBehaviour whoDoIt, string text, Transform parent, float duration = 0.8f, bool isDestroyLater = true)//加字效果
    {
        // Same as CreateFlyToTargetObj, but it only moves, with no scaling or spin.
        GameObject cloneObj = ResourceManager.CreateUiObj(srcName);
        cloneObj.transform.SetParent(parent, false);
        if (cloneObj.transform.Find("Text"))
        {
            cloneObj.transform.Find("Text").GetComponent<Text>().text = text;
        }
        Image imgItem = cloneObj.GetComponent<Image>();

        Tween moveTween = imgItem.rectTransform.DOMove(targetObj.transform.position, duration);
        moveTween.SetEase(Ease.Linear);
        moveTween.SetAutoKill();

        if (isDestroyLater)
        {
            whoDoIt.StartCoroutine(DestroyObjDelay(duration + 0.2f, cloneObj));
        }
    }

    public static void CreateAndFlyToTarget(string srcName, GameObject targetObj, MonoBehaviour whoDoIt, Transform parent, float duration = 0.8f, bool isDestroyLater = true)//加字效果
    {
        GameObject cloneObj = ResourceManager.CreateUiObj(srcName);
        cloneObj.transform.SetParent(parent, false);
        // Starts at the parent's local origin and is destroyed exactly when the move ends.
        cloneObj.transform.localPosition = new Vector3(0, 0, 0);
        Image imgItem = cloneObj.GetComponent<Image>();

        Tween moveTween = imgItem.rectTransform.DOMove(targetObj.transform.position, duration);
        moveTween.SetEase(Ease.Linear);
        moveTween.SetAutoKill();

        if (isDestroyLater)
        {
            whoDoIt.StartCoroutine(DestroyObjDelay(duration, cloneObj));
        }
    }

    public static void CreateAndFlyToTargetWithOffset(string srcName, GameObject targetObj, MonoBehaviour whoDoIt, Transform parent, Vector3 offset, float duration = 0.8f, bool isDestroyLater = true)//加字效果
    {
        GameObject cloneObj = ResourceManager.CreateUiObj(srcName);
        cloneObj.transform.SetParent(parent, false);
        cloneObj.transform.localPosition = new Vector3(0, 0, 0);

        // TransformPoint turns offset, given in targetObj's local space, into the world point to
        // fly to, so the offset follows the target's position, scale and rotation.
        Vector3 tVec = targetObj.transform.TransformPoint(offset);

        Image imgItem = cloneObj.GetComponent<Image>();

        Tween moveTween = imgItem.rectTransform.DOMove(tVec, duration);
        moveTween.SetEase(Ease.Linear);
        moveTween.SetAutoKill();
        if (isDestroyLater)
        {
            whoDoIt.StartCoroutine(DestroyObjDelay(duration, cloneObj));
        }
    }

    public static void CreateAndFlyFromPosToTarget(string srcName, GameObject targetObj, MonoBehaviour whoDoIt, Transform parent, Vector3 StartPos, float duration = 0.8f, bool isDestroyLater = true)//加字效果
    {
        GameObject cloneObj = ResourceManager.CreateUiObj(srcName);
        cloneObj.transform.SetParent(parent, false);
        // StartPos is a world position.
        cloneObj.transform.position = StartPos;

        Image imgItem = cloneObj.GetComponent<Image>();

        Tween moveTween = imgItem.rectTransform.DOMove(targetObj.transform.position, duration);
        moveTween.SetEase(Ease.Linear);
        moveTween.SetAutoKill();

        if (isDestroyLater)
        {
            whoDoIt.StartCoroutine(DestroyObjDelay(duration, cloneObj));
        }
    }

    #endregion

    public static void CloneEquipFlyToEquip(GameObject srcObj, GameObject targetObj, MonoBehaviour whoDoIt, float duration = 0.8f, bool isDestroyLater = true)//加字效果
    {
        // Unlike the other clone flights, the end scale is a fixed 0.3 instead of the target's
        // size ratio, and the clone is destroyed when the flight ends.
        GameObject cloneObj = GameObject.Instantiate(srcObj, targetObj.transform.parent);
        cloneObj.transform.position = srcObj.transform.position;
        Image imgItem = cloneObj.GetComponent<Image>();
        Tween moveTween = imgItem.rectTransform.DOLocalMove(targetObj.transform.localPosition, duration);
        moveTween.SetEase(Ease.Linear);
        moveTween.SetAutoKill();

        Image targetRect = targetObj.GetComponent<Image>();
        Vector3 targetScale = new Vector3(0.3f, 0.3f, 0.3f);
        Tween scaleTween = imgItem.rectTransform.DOScale(targetScale, duration);
        scaleTween.SetEase(Ease.Linear);
        scaleTween.SetAutoKill();

        Sequence aq = DOTween.Sequence();
        aq.Append(moveTween);
        aq.Join(scaleTween);
        aq.SetAutoKill();

        //装备转动
        Sequence rotateaq = DOTween.Sequence();
        Tween rotateOne = imgItem.rectTransform.DORotate(new Vector3(0, 0, -180), duration / 2, RotateMode.Fast);
        rotateOne.SetEase(Ease.Linear);
        rotateOne.SetAutoKill();
        Tween rotateTwo = imgItem.rectTransform.DORotate(new Vector3(0, 0, -360), duration / 2, RotateMode.Fast);
        rotateTwo.SetEase(Ease.Linear);
        rotateTwo.SetAutoKill();
        rotateaq.Append(rotateOne);
        rotateaq.Append(rotateTwo);
        rotateaq.SetAutoKill();

        if (isDestroyLater)
        {
            whoDoIt.StartCoroutine(DestroyObjDelay(duration, cloneObj));
        }
    }

    //物体本身飞向目标，完成后销毁
    public static void FlyToTargetObj(GameObject srcObj, GameObject targetObj, MonoBehaviour whoDoIt)
    {
        // Moves srcObj itself, not a clone, in local space to the target's localPosition over 0.8
        // s, so both need the same parent for it to land on the target; srcObj is destroyed after
        // 1.0 s.
        Image imgItem = srcObj.GetComponent<Image>();
        Tween moveTween = imgItem.rectTransform.DOLocalMove(targetObj.transform.localPosition, 0.8f);
        moveTween.SetEase(Ease.Linear);
        moveTween.SetAutoKill();

        float scaleX = 1.0f;
        float scaleY = 1.0f;

        Image targetRect = targetObj.GetComponent<Image>();
        scaleX = targetRect.rectTransform.rect.width / imgItem.rectTransform.rect.width;
        scaleY = targetRect.rectTransform.rect.height / imgItem.rectTransform.rect.height;

        Vector3 targetScale = new Vector3(scaleX, scaleY, 0.8f);
        Tween scaleTween = imgItem.rectTransform.DOScale(targetScale, 0.8f);
        scaleTween.SetEase(Ease.Linear);
        scaleTween.SetAutoKill();

        Sequence aq = DOTween.Sequence();
        aq.Append(moveTween);
        aq.Join(scaleTween);
        aq.SetAutoKill();

        //装备转动
        Sequence rotateaq = DOTween.Sequence();
        Tween rotateOne = imgItem.rectTransform.DORotate(new Vector3(0, 0, -180), 0.4f, RotateMode.Fast);
        rotateOne.SetEase(Ease.Linear);
        rotateOne.SetAutoKill();
        Tween rotateTwo = imgItem.rectTransform.DORotate(new Vector3(0, 0, -360), 0.4f, RotateMode.Fast);
        rotateTwo.SetEase(Ease.Linear);
        rotateTwo.SetAutoKill();
        rotateaq.Append(rotateOne);
        rotateaq.Append(rotateTwo);
        rotateaq.SetAutoKill();

        whoDoIt.StartCoroutine(DestroyObjDelay(1.0f, srcObj));
    }

    //飞入物品
    //以宝箱为原点向右飞入物品
    public static IEnumerator FlyInItemFromRightDelay(float delay, GameObject item)
    {
        // The sound plays and the item jumps to local x equal to its width before the wait; after
        // delay it slides to x 0 in 0.15 s. Example: width 200 starts at x 200.
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
        //一开始将物品放在角落屏幕外
        Image imgItem = item.GetComponent<Image>();
        Vector3 pos = item.transform.localPosition;
        pos.x = imgItem.rectTransform.rect.width;
        item.transform.localPosition = pos;

        //等到指定时间后飞入物品
        yield return new WaitForSeconds(delay);

        Tween twFlyIn = imgItem.rectTransform.DOLocalMoveX(0, 0.15f);

        twFlyIn.SetAutoKill();
        twFlyIn.SetEase(Ease.Linear);
    }

    //飞入物品
    //以宝箱为原点向右飞入物品
    public static IEnumerator FlyInItemFromLeftDelay(float delay, GameObject item)
    {
        //等到指定时间后飞入物品
        yield return new WaitForSeconds(delay);

        // Everything happens after the wait here: the item jumps one width to the left of x 0 and
        // slides back to 0 in 0.2 s.
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
        //一开始将物品放在角落屏幕外
        Image imgItem = item.GetComponent<Image>();
        Vector3 pos = item.transform.localPosition;
        pos.x = -imgItem.rectTransform.rect.width;
        item.transform.localPosition = pos;

        Tween twFlyIn = imgItem.rectTransform.DOLocalMoveX(0, 0.2f);

        twFlyIn.SetAutoKill();
        twFlyIn.SetEase(Ease.Linear);
    }

    //飞出物品
    //向右飞出物品
    public static IEnumerator FlyOutItemToRightDelay(float delay, GameObject item)
    {
        //飞出物品
        //等到指定时间后飞入物品
        yield return new WaitForSeconds(delay);
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);

        //一开始将物品放在角落屏幕外
        Image imgItem = item.GetComponent<Image>();
        // Slides from the current local x one width further right in 0.2 s; the item stays active
        // at its new spot.
        Vector3 pos = item.transform.localPosition;
        pos.x += imgItem.rectTransform.rect.width;
        Tween twFlyOut = imgItem.rectTransform.DOLocalMoveX(pos.x, 0.2f);

        twFlyOut.SetAutoKill();
        twFlyOut.SetEase(Ease.Linear);
    }

    public static void ShowAndScaleDown(GameObject obj, float duration)
    {
        // Puts the object 25 units above its current local y at scale 1.5, activates it, then
        // drops it back to the original y while shrinking to 1 over duration.
        Image ItemImage = obj.GetComponent<Image>();
        Vector3 pos = ItemImage.transform.localPosition;
        Vector3 c1Pos = ItemImage.transform.localPosition;
        pos.y += 25;
        ItemImage.transform.localPosition = pos;
        ItemImage.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        obj.SetActive(true);

        Tween scaleUp = obj.GetComponent<Image>().rectTransform.DOScale(1, duration);
        scaleUp.SetAutoKill();
        scaleUp.SetEase(Ease.OutQuad);

        Tween moveY = obj.GetComponent<Image>().rectTransform.DOLocalMoveY(c1Pos.y, duration);
        moveY.SetEase(Ease.InQuad);
        // The second SetEase replaces the first, so the drop uses OutQuad.
        moveY.SetEase(Ease.OutQuad);

        Sequence aq = DOTween.Sequence();
        aq.Append(moveY);
        aq.Join(scaleUp);
    }

    private void ShowComplelteOneOnTotal()
    {
    }

    public static IEnumerator RefreshCurrcencyDelay(TopUiManager topUiManager, float delay, AwardType type)
    {
        // After the delay, plays the reward sound and asks the given top bar to refresh the
        // counter for that award type.
        yield return new WaitForSeconds(delay);

        MusicManager.PlaySoundWithEvent(SoundEvent.reward);
        topUiManager.RereshCurrencyDelay(type);
    }

    //试用装备期限到期
    public static IEnumerator CheckTryTimeExpired(float delay, EquipType type, MonoBehaviour whodoit)
    {
        yield return new WaitForSeconds(delay);
    }

    //试用装备期限到期统一处理
    private static void TryEquipExpiredCallback(MonoBehaviour whodoit, EquipType type)
    {
        // Dispatches on the GameObject name and casts to the matching concrete type; a component
        // whose name matches but whose type differs throws InvalidCastException, and any other
        // name is ignored.
        switch (whodoit.name)
        {
            case "palPushEquip":
                ((PushEquip)whodoit).TryEquipExpiredCallback();
                break;
            case "EQSUiControl":
                ((EquipShopUiManager)whodoit).TryEquipExpiredCallback(type);
                break;
            case "TrainUiController(Clone)":
            case "MissionUiController(Clone)":
            case "ClassicUiController(Clone)":
            case "RushUiController(Clone)":
            case "PrizeUiController(Clone)":
                ((GameUiBaseManager)whodoit).TryEquipExpiredCallback(type);
                break;
            default:
                break;
        }
    }

    //试用装备刷新界面
    static void TryEquipRefreshCallback(MonoBehaviour whodoit, EquipType type)
    {
        // Same name-based dispatch as TryEquipExpiredCallback, for the refresh event.
        switch (whodoit.name)
        {
            case "palPushEquip":
                ((PushEquip)whodoit).TryEquipRefreshCallback();
                break;
            case "EQSUiControl":
                ((EquipShopUiManager)whodoit).TryEquipRefreshCallback();
                break;
            case "TrainUiController(Clone)":
            case "MissionUiController(Clone)":
            case "ClassicUiController(Clone)":
            case "RushUiController(Clone)":
            case "PrizeUiController(Clone)":
                ((GameUiBaseManager)whodoit).TryEquipRefreshCallback(type);
                break;
            default:
                break;
        }
    }

    //得到奖励对应的路径
    public static string GetAwardPath(AwardType type)
    {

        string path;
        // Award types without their own branch get the same image as gold.
        if (type == AwardType.gold)
        {
            path = UIBaseManager.GetUiSpritePath("public/ne_jb_2");
        }
        else if (type == AwardType.diamond)
        {
            path = UIBaseManager.GetUiSpritePath("public/ne_qb_1");
        }
        else if (type == AwardType.strength)
        {
            path = UIBaseManager.GetUiSpritePath("public/ne_nl_1");
        }
        else
        {
            path = UIBaseManager.GetUiSpritePath("public/ne_jb_2");
        }
        return path;
    }

    public static void ScaleInImage(Image image)
    {
        // Activates the image and grows it from 0.01 to 1 in 0.3 s, unaffected by Time.timeScale.
        image.gameObject.SetActive(true);
        image.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Tween scaleOut = image.rectTransform.DOScale(1f, 0.3f).SetUpdate(true);
        scaleOut.SetUpdate(true);
        scaleOut.SetEase(Ease.OutBack);
    }

    public static void ScaleOutImage(Image image)
    {
        float tempTime = 0.3f;
        // Shrinks to 0 in 0.3 s without deactivating the image.
        Tween mTween = image.rectTransform.DOScale(0, tempTime).SetUpdate(true);
        mTween.SetEase(Ease.InBack);
    }

    //设置货币图标
    public static void SetCurrencyImage(Image image, CurrencyType type)
    {
        // Any type other than gold gets the diamond icon.
        string path = GetUiSpritePath("public/");
        if (type == CurrencyType.gold)
        {
            path += "ne_jb_2";
        }
        else
        {
            path += "ne_qb_1";
        }

        image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    //弹出广告观看失败提示
    public static void PromptViewAdvFailed(GameObject obj = null)
    {
        // Pushes a created scaleUp prompt under the current canvas through PushANewBorder.
        GameObject grp = PushANewBorder("common/ShowAdvFailedBorder", null, BorderShowMode.scaleUp, null);

    }

    #region 切换头像
    public static void DownloadPicture(string url, Image image, TextrueIndex textrueIndex, MonoBehaviour whoDoit)
    {
        // The download coroutine belongs to whoDoit, so it stops if that object is destroyed or
        // deactivated before the download ends.
        whoDoit.StartCoroutine(UpdateImageWithTexture(url, image, textrueIndex));
    }

    private static IEnumerator UpdateImageWithTexture(string picURL, Image image, TextrueIndex textrueIndex)
    {
        // WWW fetches the image, and yielding it resumes once the request completes. On error only
        // a log line is written and the image keeps its old sprite.
        WWW wwwTexture = new WWW(picURL);

        yield return wwwTexture;

        if (wwwTexture.error != null)
        {
            Debug.Log("error :" + wwwTexture.error);
        }
        else
        {
            if (textrueIndex == TextrueIndex.selfHead)
            {
                // The texture is cached in GameSDKManager first, then a sprite covering the whole
                // texture with a centre pivot is built from the cached copy.
                GameSDKManager.s_instance.SetSelfHeadTexture(wwwTexture.texture);
                image.sprite = Sprite.Create(GameSDKManager.s_instance.GetSelfHeadTexture(), new Rect(0, 0, GameSDKManager.s_instance.GetSelfHeadTexture().width, GameSDKManager.s_instance.GetSelfHeadTexture().height), new Vector2(0.5f, 0.5f));
            }
            else if (textrueIndex == TextrueIndex.oppentHead)
            {
                GameSDKManager.s_instance.SetRivalHeadTexture(wwwTexture.texture);
                image.sprite = Sprite.Create(GameSDKManager.s_instance.GetRivalHeadTexture(), new Rect(0, 0, GameSDKManager.s_instance.GetRivalHeadTexture().width, GameSDKManager.s_instance.GetRivalHeadTexture().height), new Vector2(0.5f, 0.5f));
            }
        }
    }

    public static void RefreshHeadImage(Image image, int headIndex, string url, MonoBehaviour whoDoit)
    {
        // Loads a local head sprite from the path HeadManager gives for headIndex.
        string tempHeadStr = HeadManager.GetHeadPath(headIndex);
        image.sprite = Resources.Load(tempHeadStr, typeof(Sprite)) as Sprite;
    }

    public static void RefreshHeadImage(Image image, int headIndex)
    {
        string tempHeadStr = HeadManager.GetHeadPath(headIndex);
        image.sprite = Resources.Load(tempHeadStr, typeof(Sprite)) as Sprite;
    }

    public static void RefreshGoogleHeadImage(Image image, TextrueIndex textrueIndex, string url, MonoBehaviour whoDoit)
    {
        // Uses the cached texture when GameSDKManager has one, otherwise downloads it; the
        // download both caches the texture and sets the sprite, so later calls find the cache.
        if (textrueIndex == TextrueIndex.selfHead)
        {

            if (GameSDKManager.s_instance.GetSelfHeadTexture() != null)
            {
                image.sprite = Sprite.Create(GameSDKManager.s_instance.GetSelfHeadTexture(), new Rect(0, 0, GameSDKManager.s_instance.GetSelfHeadTexture().width, GameSDKManager.s_instance.GetSelfHeadTexture().height), new Vector2(0.5f, 0.5f));
            }
            else
            {
                DownloadPicture(url, image, textrueIndex, whoDoit);
            }
        }
        else if (textrueIndex == TextrueIndex.oppentHead)
        {
            if (GameSDKManager.s_instance.GetRivalHeadTexture() != null)
            {
                image.sprite = Sprite.Create(GameSDKManager.s_instance.GetRivalHeadTexture(), new Rect(0, 0, GameSDKManager.s_instance.GetRivalHeadTexture().width, GameSDKManager.s_instance.GetRivalHeadTexture().height), new Vector2(0.5f, 0.5f));
            }
            else
            {
                DownloadPicture(url, image, textrueIndex, whoDoit);
            }
        }
    }

    public static void RefreshGoogleHeadImage(Image image, TextrueIndex textrueIndex)
    {
        // Cache-only variant: with no cached texture the image is left unchanged.
        if (textrueIndex == TextrueIndex.selfHead)
        {
            if (GameSDKManager.s_instance.GetSelfHeadTexture() != null)
            {
                image.sprite = Sprite.Create(GameSDKManager.s_instance.GetSelfHeadTexture(), new Rect(0, 0, GameSDKManager.s_instance.GetSelfHeadTexture().width, GameSDKManager.s_instance.GetSelfHeadTexture().height), new Vector2(0.5f, 0.5f));
            }
        }
        else if (textrueIndex == TextrueIndex.oppentHead)
        {
            if (GameSDKManager.s_instance.GetRivalHeadTexture() != null)
            {
                image.sprite = Sprite.Create(GameSDKManager.s_instance.GetRivalHeadTexture(), new Rect(0, 0, GameSDKManager.s_instance.GetRivalHeadTexture().width, GameSDKManager.s_instance.GetRivalHeadTexture().height), new Vector2(0.5f, 0.5f));
            }
        }
    }

    public static void DownloadTexture(string url, TextrueIndex textureIndex, MonoBehaviour whoDoit)
    {
        // Downloads and caches the texture without touching any Image, so a later
        // RefreshGoogleHeadImage can use it.
        whoDoit.StartCoroutine(GetTexture(url, textureIndex));
    }

    private static IEnumerator GetTexture(string picURL, TextrueIndex textureIndex)
    {
        WWW wwwTexture = new WWW(picURL);

        yield return wwwTexture;

        if (wwwTexture.error != null)
        {
            Debug.Log("error :" + wwwTexture.error);
        }
        else
        {
            if (textureIndex == TextrueIndex.oppentHead)
            {
                GameSDKManager.s_instance.SetRivalHeadTexture(wwwTexture.texture);
            }
            else if (textureIndex == TextrueIndex.selfHead)
            {
                GameSDKManager.s_instance.SetSelfHeadTexture(wwwTexture.texture);
            }
        }
    }
    #endregion

    //资源路径获得
    public static string GetUiSpritePath(string uiName)
    {
        // Builds a Resources.Load path. Example: public/ne_jb_2 becomes ArcherySprite/ plus
        // GameConfig.gameName plus /public/ne_jb_2.
        return "ArcherySprite/" + GameConfig.gameName + "/" + uiName;
    }

    public static string GetStarUiSpritePath(string uiName)
    {
        // Same layout with the fixed folder ArcheryStar in place of the configured game name.
        return "ArcherySprite/" + "ArcheryStar" + "/" + uiName;
    }

    #region 游戏过关用流程
    //显示奖励，延迟显示
    public static IEnumerator ShowAwardCountDelay(float delay, GameObject chest, AwardType Type, int award)
    {
        // Waits, shows the reward popup at the chest's local origin rising 75 units, then yields
        // the nested DestroyObjDelay so the popup is removed 1.5 s later, when its animation has
        // ended.
        yield return new WaitForSeconds(delay);

        //显示文本动画
        Vector3 initPos = new Vector3(0, 0, 0);
        Image imgAward = UIBaseManager.AwardPromMoveUp(chest.transform, 75, Type, award, initPos);

        yield return UIBaseManager.DestroyObjDelay(1.5f, imgAward.gameObject);
    }

    //显示奖励，延迟显示
    public static IEnumerator ShowAwardCountDelay(float delay, GameObject chest, AwardType Type, int award, Vector3 offset)
    {
        yield return new WaitForSeconds(delay);

        //显示文本动画
        Vector3 initPos = offset;
        // Same as the other overload, but the popup starts at offset in the chest's local space.
        Image imgAward = UIBaseManager.AwardPromMoveUp(chest.transform, 75, Type, award, initPos);

        yield return UIBaseManager.DestroyObjDelay(1.5f, imgAward.gameObject);
    }
    #endregion

    public static void SetPropEffectSprite(PropType type, ref Image img)
    {
        // Maps each prop type to its icon in the game's public sprite folder; other types leave
        // the image unchanged.
        switch (type)
        {
            case PropType.strength:
                img.sprite = Resources.Load(GetUiSpritePath("public/jineng_2"), typeof(Sprite)) as Sprite;
                break;
            case PropType.windResistance:
                img.sprite = Resources.Load(GetUiSpritePath("public/jineng_3"), typeof(Sprite)) as Sprite;
                break;
            case PropType.drawProficiency:
                img.sprite = Resources.Load(GetUiSpritePath("public/jineng_1"), typeof(Sprite)) as Sprite;
                break;
            case PropType.enthusiasm:
                img.sprite = Resources.Load(GetUiSpritePath("public/jineng_4"), typeof(Sprite)) as Sprite;
                break;
            case PropType.skill:
                img.sprite = Resources.Load(GetUiSpritePath("public/jineng_6"), typeof(Sprite)) as Sprite;
                break;
            case PropType.bounds:
                img.sprite = Resources.Load(GetUiSpritePath("public/jineng_5"), typeof(Sprite)) as Sprite;
                break;
            case PropType.zoomin:
                img.sprite = Resources.Load(GetUiSpritePath("public/daoju_1"), typeof(Sprite)) as Sprite;
                break;
            default:
                break;
        }
    }

    //设置单机或多机push buy装备板
    public static void CheckFailedPushEquip()
    {
        // Train mode prepares a single-player recommendation and every other mode the multiplayer
        // one; then the failed-equip count goes up, the failure counter resets to 0 and the
        // recommendation panel is pushed and loaded.
        if (GameDataManager.gameMode == GameMode.train)
        {
            EquipDataManager.GeneralSinglePushEquip();
        }
        else
        {
            EquipDataManager.GeneralMultiPushEquip();
        }



        PopDataManager.GetInstance().AddFailedEquipCount();
        GameDataManager.gameFailedTime = 0;
        GameObject subBoard = PushANewBorder("EquipShop/PushFailedEquipBorder", null, BorderShowMode.scaleUp, null);
        subBoard.GetComponent<FailedEquipPushBorder>().LoadEquipInfo();
    }

    //刷新国家图标
    public static void RefreshCountrySprite(int countryIndex, ref Image img)
    {
        // The path is country/ plus the file CountryManager gives for the index, placed under the
        // game's sprite folder.
        string path = "country/" + CountryManager.GetCountryPath(countryIndex);
        path = GetUiSpritePath(path);
        img.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    //刷新获得的奖励的图片
    public static void RefreshPrizeImage(ref Image img, AwardType type, int id = 1)
    {
        // id is read only for equip, as an equipment id, and for prop, cast to GamePropType; types
        // without a branch get the same image as gold.
        string path = string.Empty;

        if (type == AwardType.gold)
        {
            path = UIBaseManager.GetUiSpritePath("public/ne_jb_4");
        }
        else if (type == AwardType.diamond)
        {
            path = UIBaseManager.GetUiSpritePath("public/ne_qb_2");
        }
        else if (type == AwardType.strength)
        {
            path = UIBaseManager.GetUiSpritePath("public/ne_nl_1");
        }
        else if (type == AwardType.equip)
        {
            EquipData equipData = EquipDataManager.GetEquipData(id);
            path = UIBaseManager.GetUiSpritePath("EquipShop/" + equipData.itemPath);
        }
        else if (type == AwardType.prop)
        {
            path = UIBaseManager.GetPropPath((GamePropType)id);
        }
        else if (type == AwardType.chest)
        {
            path = UIBaseManager.GetStarUiSpritePath("chest/zjm_9");
        }
        else
        {
            path = UIBaseManager.GetUiSpritePath("public/ne_jb_4");
        }

        img.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// 刷新装备道具的等级
    /// </summary>
    /// <param name="type">道具类型</param>
    /// <param name="img">ui图片</param>
    public static void RefreshGamePropImage(GamePropType type, ref Image img)
    {
        // Loads the icon whose path GetPropPath returns for the type.
        string path = UIBaseManager.GetPropPath(type);
        img.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    //剧情道具路径
    public static string GetPropPath(GamePropType type)
    {
        // Types without a branch get the same image as bullseye.
        if (type == GamePropType.bullseye)
        {
            return UIBaseManager.GetUiSpritePath("public/daoju_3");
        }
        else if (type == GamePropType.nowind)
        {
            return UIBaseManager.GetUiSpritePath("public/daoju_2");
        }
        else if (type == GamePropType.roomin)
        {
            return UIBaseManager.GetUiSpritePath("public/daoju_1");
        }
        else if (type == GamePropType.timestop)
        {
            return UIBaseManager.GetUiSpritePath("public/daoju_4");
        }

        return UIBaseManager.GetUiSpritePath("public/daoju_3");
    }

    #region 更新引导
    //检测是否满足兑换限制
    public static bool CheckMeetEquipLimit(int threshold, MonoBehaviour whoDothis)
    {
        // Compares the current bow's strength with that of the equipment whose id is threshold,
        // both as integer hundredths with one hundredth of slack. Example: current 0.59 gives 59
        // and required 0.60 gives 60 - 1 = 59, so the check passes.
        EquipData curBowData = EquipDataManager.GetCurEquipData(EquipType.bow);
        float curStrengthValue = EquipDataManager.GetEquipPropData(curBowData, PropType.strength);
        int curStrengthProp = Mathf.RoundToInt(curStrengthValue * 100);

        EquipData requiredStrengthData = EquipDataManager.GetEquipData(threshold);
        float requiredStrengthValue = EquipDataManager.GetEquipPropData(requiredStrengthData, PropType.strength);
        int requiredStrengthProp = Mathf.RoundToInt(requiredStrengthValue * 100) - 1;

        // A bow with removePowerLimit always passes; on failure the prompt is shown before false
        // is returned.
        if (curStrengthProp >= requiredStrengthProp || curBowData.chrct == EquipCharacteristic.removePowerLimit)
        {
            return true;
        }
        else
        {
            ShowPropLimited(curStrengthProp, requiredStrengthProp, threshold, whoDothis);
            return false;
        }
    }

    //弹出提示
    static void ShowPropLimited(int curPropValue, int requiredPropValue, int threshold, MonoBehaviour whoDothis)
    {
        // Pushes the palPropLimited prefab beside the calling UI, under its parent, and fills it
        // with the caller, the threshold and both values for the prompt.
        GameObject palPropLimited = UIBaseManager.PushNewBorder("palPropLimited", whoDothis.transform.parent, BorderShowMode.scaleUp, null);

        PromptPropLimited comp = palPropLimited.transform.GetComponent<PromptPropLimited>();
        comp.SetSelectUi(whoDothis, threshold);
        comp.SetPromptContent(curPropValue, requiredPropValue);
    }

    //展示原生广告
    public static void ShowNativeAdv(Image refImage, Canvas curCvs)
    {
        //广告的实际宽高
        int srcWidth = (int)(refImage.GetComponent<RectTransform>().rect.width * (Screen.width / curCvs.GetComponent<CanvasScaler>().referenceResolution.x));
        // Width and height convert the rect from reference-resolution units to pixels. Example: a
        // 300×200 image on a 1080×1920 screen with reference 720×1280 gives 450×300.
        int srcHeight = (int)(refImage.GetComponent<RectTransform>().rect.height * (Screen.height / curCvs.GetComponent<CanvasScaler>().referenceResolution.y));

        //广告左上角位置
        Vector3 worldPos = refImage.transform.position;

        // The image's world position becomes a screen point through the canvas camera.
        Vector2 srcPoint = RectTransformUtility.WorldToScreenPoint(curCvs.worldCamera, worldPos);
        // Half the size, by integer division, is subtracted from that point to get the position
        // handed to ShowNativeAds. Example: point (540, 960) and size 450×300 give (315, 810).
        int posX = (int)(srcPoint.x - srcWidth / 2);
        int posY = (int)(srcPoint.y - srcHeight / 2);

        GameSDKManager.s_instance.ShowNativeAds(posX, posY, srcWidth, srcHeight);
    }

    //展示原生广告
    public static void ShowNativeAdv1(Image refImage, Canvas curCvs)
    {
        // Same size calculation, but the ad is centred on the screen instead of following the
        // image. Example: a 1080×1920 screen and a 450×300 ad give (315, 810).
        int srcWidth = (int)(refImage.GetComponent<RectTransform>().rect.width * (Screen.width / curCvs.GetComponent<CanvasScaler>().referenceResolution.x));
        int srcHeight = (int)(refImage.GetComponent<RectTransform>().rect.height * (Screen.height / curCvs.GetComponent<CanvasScaler>().referenceResolution.y));

        int posX = Screen.width / 2 - srcWidth / 2;
        int posY = Screen.height / 2 - srcHeight / 2;

        Debug.Log(string.Empty + Screen.width + "  " + Screen.height);

        GameSDKManager.s_instance.ShowNativeAds(posX, posY, srcWidth, srcHeight);
    }
    #endregion

    #region 可能已废弃

    //展示温馨提示板
    public static void ShowBanner()
    {
        if (GameDataManager.IsShowNative())
        {
            GameSDKManager.s_instance.ShowBannerToTop(false);
        }
    }

    //文本板子向右移动，弃用
    public static Image TextBtmMoveOutFromLeft(string textName, Transform transform, string strContent = "", float moveTime = 0.5f)//加字效果
    {
        // Slides the item right by its own width from its prefab position through LocalMoveTo.
        Image textItem = ResourceManager.CreateUiObj(textName).GetComponent<Image>();
        textItem.transform.SetParent(transform, false);

        if (strContent != string.Empty)
        {
            textItem.transform.Find("Text").GetComponent<Text>().text = strContent;
        }
        textItem.gameObject.SetActive(true);

        Vector3 posVec = textItem.transform.localPosition;
        posVec.x += textItem.rectTransform.rect.width;
        LocalMoveTo(textItem.gameObject, posVec, moveTime, Ease.Linear);

        return textItem;
    }

    #endregion

    #region 回到主界面流程
    //回到主界面
    public static void BackToHome()
    {
        // ClearUi leaves [cvsMainMenu]; PushAndGotoCvs then removes and re-adds it, so the stack
        // ends with cvsMainMenu alone, flag false, and the menu is shown with the forward sound.
        UIBaseManager.ClearUi();
        UIBaseManager.PushAndGotoCvs("cvsMainMenu");
    }
    #endregion

    #region 涉及后台请求流程
    //刷新金币显示
    public static void RefreshGold()
    {
        // Skipped while UiInit has not supplied a top bar.
        if (topUi != null)
        {
            topUi.ReflushGold();
        }
    }

    //刷新钻石显示
    public static void RefreshDiamond()
    {
        if (topUi != null)
        {
            topUi.ReflushDiamond();
        }
    }

    //刷新docter(体力)显示
    public static void RefreshStamina()
    {
        if (topUi != null)
        {
            topUi.RefreshStrength();
        }
    }

    //显示等待后台返回界面
    public static void ShowNetWaiting()
    {
        // The flag is set before the panel appears, so EspaseProc ignores back input while it
        // shows; appear mode means no tween.
        NetManager.GetInstance().isWaitingServer = true;
        PushANewBorder("common/WaitingServerRespBorder", null, BorderShowMode.appear, null);
    }

    //结束等待后台返回界面
    public static void OverNetWaiting()
    {
        NetManager.GetInstance().isWaitingServer = false;
        // The flag is cleared even if the waiting panel is no longer on top, in which case the pop
        // by name does nothing and the panel stays open.
        PopRemoveABorderByName("WaitingServerRespBorder(Clone)");
    }

    //显示领取奖励失败
    public static void ShowRewardFailed()
    {
        GameObject subBoard = PushANewBorder("common/showRewardFailedBorder", null, BorderShowMode.scaleUp, null);
    }

    //显示支付失败
    public static void ShowPurchaseFailed()
    {
        PushANewBorder("common/IapFailedBorder", null, BorderShowMode.scaleUp, null);
    }

    //钻石不足
    public static void ShowDiamondNotEnough()
    {
        PushANewBorder("common/DimondNotEnoughBorder", null, BorderShowMode.scaleUp, null);
    }
    //显示等待支付返回界面
    public static void ShowPurchaseWaiting()
    {
        // Same pattern as ShowNetWaiting, using the purchasing flag that EspaseProc also checks.
        GameSDKManager.GetInstance().isPurchasing = true;
        PushANewBorder("common/PurchasingBorder", null, BorderShowMode.appear, null);
    }

    //结束等待支付返回界面
    public static void OverPurchaseWaiting()
    {
        GameSDKManager.GetInstance().isPurchasing = false;
        // Like OverNetWaiting, the flag clears even when the panel is not on top and therefore
        // stays.
        PopRemoveABorderByName("PurchasingBorder(Clone)");
    }

    //网络请求失败
    public static void PopNetFaileBorder(Action reconnect, Action offline, Transform parent = null)
    {
        // Pushes the login-failure panel, under parent if given or else the current canvas, and
        // hands it the reconnect and offline callbacks.
        GameObject subBoard = PushANewBorder("net/LoginFailBorder", parent, BorderShowMode.scaleUp, null);

        subBoard.GetComponent<LoginFailBorder>().Init(reconnect, offline);
    }

    //获取排名失败的板子
    public static void PopRankFaileBorder()
    {
        GameObject subBoard = PushANewBorder("common/showLoadRankFailedBorder", null, BorderShowMode.scaleUp, null);
    }

    public static void PopNoRankBorder()
    {
        GameObject subBoard = PushANewBorder("common/PromiseNorankBorder", null, BorderShowMode.scaleUp, null);
    }
    #endregion
}

/// <summary>
/// One record per open panel in the panel stack; the push method that made it fills the fields, and
/// the pops and EspaseProc read them.
/// </summary>
public class BorderInfo //板子信息
{
    /// <summary>
    /// Key for GameObject.Find in the by-name pops and for the name checks in EspaseProc and
    /// PopRemoveABorderByName.
    /// </summary>
    public string name;//板子名
    /// <summary>
    /// Local y the flyFromTop close tween returns to; read only in that mode.
    /// </summary>
    public float initPosY;//初始位置
    public BorderCreateMode createMode; //是否临时申请
    public BorderShowMode showMode;
    /// <summary>
    /// The panel's own component for created panels, or the caller's for other pushes. When it is
    /// null, PopBorder cannot hide a kept panel and ClearAllBorders leaves that object alone.
    /// </summary>
    public MonoBehaviour self; //临时板子用
    /// <summary>
    /// Set only by PushNewBorder and PushANewBorder; with it PopBorder destroys the object, without
    /// it the object is kept.
    /// </summary>
    public bool isRemoveWhenExit;//关闭是立刻删除或者放进池子
}
