using UnityEngine;

/// <summary>
/// 界面画布管理: sits on the object that holds the menu canvases (its children named cvs*) and
/// shows one of them at a time. In a game scene the scene's own canvas is set as the current one
/// instead (UIBaseManager.SetGameUi). UIBaseManager keeps the registered instance.
/// </summary>
public class UiCvsManager : MonoBehaviour
{
    private GameObject curCvs = null;  //当前显示的cvs

    void Awake()
    {
        UIBaseManager.SetCvsManager(this);
    }

    /// <summary>
    /// Scenes loaded through PushAndGotoSenceCvs/PushCvsAndLoadSenceAsync open the screen on top of
    /// the back stack. A game scene has already set its canvas by now and keeps it.
    /// </summary>
    void Start()
    {
        if (curCvs == null)
        {
            string uiName = UIBaseManager.GetTopUiName();
            if (uiName == string.Empty)
            {
                // An empty back stack means the root screen, as UIBaseManager.ClearUi seeds it.
                uiName = "cvsMainMenu";
            }
            GotoUi(uiName);
        }
    }

    /// <summary>
    /// Shows the child canvas of that name and hides the other cvs* children.
    /// </summary>
    public void GotoUi(string name)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.name == name)
            {
                child.SetActive(true);
                curCvs = child;
            }
            else if (child.name.StartsWith("cvs"))
            {
                child.SetActive(false);
            }
        }
    }

    //游戏场景中设置当前ui界面
    public void SetCurUiInGame(Canvas cvsGame)
    {
        curCvs = cvsGame.gameObject;
    }

    /// <summary>
    /// Parents a border pushed without a parent under the current canvas.
    /// </summary>
    public void AddChild(Transform child)
    {
        if (curCvs != null)
        {
            child.SetParent(curCvs.transform, false);
        }
        else
        {
            child.SetParent(transform, false);
        }
    }

    public GameObject GetUiCvs()
    {
        return curCvs;
    }
}
