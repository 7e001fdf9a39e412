/*
 * On start, loads the in-app purchase products through the SDK if they are not yet loaded, running
 * the loader as a coroutine on this component.
 */
using UnityEngine;

public class IapListener : MonoBehaviour
{
    public TopUiManager topUi;
    public BottomManager bottomUi;

    void Start()
    {
        CheckIapProducts();
    }

    public void LoadIapProductsCallback()
    {
    }

    public void CheckIapProducts()
    {
        if (!GameSDKManager.GetInstance().GetIapIns().IsLoadProductsSuc())
        {
            StartCoroutine(GameSDKManager.GetInstance().GetIapIns().LoadProducts(10f, this));
        }
    }

}
