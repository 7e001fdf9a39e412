/*
 * Runs the loading scene: it prepares game settings and text, plays a 47-frame sprite animation
 * and spins a second loading image. A status text cycles through four strings once per second
 * while LoadingManager drives the load.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneLoading : LoadingManager {
    public Text txtConnect;
    protected int connectCount;
    protected float connectTime;

    public SceneLoading() {
    }

    /// <summary>
    /// On first launch, the screen resolution is set and the text descriptions are initialised.
    /// Later visits re-initialise the text only while isSettingLang is set.
    /// </summary>
    private void Awake() {
        this.loadingTime = 3f;
        if (!GameDataManager.isGameInit) {
            this.SetScreenResolution();
            DescManager.GetInstance().Init();
            return;
        }
        if (GameDataManager.isSettingLang) {
            DescManager.GetInstance().Init();
            return;
        }
    }

    private void Start() {
        this.connectCount = 0;
        this.connectTime = 0f;
        this.StartProc();
    }

    private void Update() {
        this.LoadingUpdate();
    }

    protected override void PreLoadLodingRes() {
        this.LoadingWithSpriteFrame();
    }

    private void LoadingWithSpriteFrame() {
        SpriteFrameManager.LoadingFrame = SpriteFrameManager.InitSpriteFrame(UIBaseManager.GetUiSpritePath("effect/loading/"), "loading_", 47);
        SpriteAnimation component = base.transform.Find("imgLoading").GetComponent<SpriteAnimation>();
        component.InitSpriteFrame(SpriteFrameManager.LoadingFrame, true, 20, 0f);
        component.play();
    }

    protected override void ShowLoading() {
        // Spins imgLoding2 clockwise around this object at 180 degrees per second.
        this.imgLoding2.transform.RotateAround(base.transform.position, Vector3.forward * -1f, 180f * Time.deltaTime);
        float interval = 1f;
        this.connectTime += Time.deltaTime;
        if (this.connectTime > interval) {
            this.connectTime = 0f;
            this.connectCount++;
            // The text index cycles 1, 2, 3, 0 as connectCount goes 1, 2, 3, 4.
            int loadStringIndex = this.connectCount % 4;
            this.txtConnect.text = DescManager.GetInstance().GetLoadString(loadStringIndex);
        }
    }
}
