/*
 * Shows a debug panel only when GameConfig.isDebug is set. Its safe and danger children switch
 * between a collapsed view and an expanded view. Its buttons reload through the loading scene or
 * unlock every multi-target stage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugOption : MonoBehaviour
{
    /// <summary>
    /// Visible while the panel is collapsed; danger is its counterpart, visible only while
    /// expanded.
    /// </summary>
    public Transform safe;
    public Transform danger;
    
    void OnEnable()
    {
        // In debug mode the panel opens collapsed, which is the same state ClickHideDebug
        // restores.
        if (GameConfig.isDebug)
        {
            this.gameObject.SetActive(true);
            safe.gameObject.SetActive(true);
            danger.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// 重载当前场景
    /// </summary>
    public void ClickBtnReload()
    {
        // The reload flag is cleared before the switch, and the reload goes through the "loading"
        // scene rather than the current one.
        GameDataManager.isReloadOver = false;
        string strCurScene = "loading";
        SceneOperator.GotoScene(strCurScene);
    }

    /// <summary>
    /// 解锁所有多目标关卡
    /// </summary>
    public void ClickBtnUnlockMutiGame()
    {
        GameDataManager.UnlockAllMultiStage();
    }

    public void ClickShowDebug()
    {
        safe.gameObject.SetActive(false);
        danger.gameObject.SetActive(true);
    }

    public void ClickHideDebug()
    {
        safe.gameObject.SetActive(true);
        danger.gameObject.SetActive(false);
    }
    
}
