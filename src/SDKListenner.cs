using UnityEngine;


/// <summary>
/// Returns a waiting SDK request to idle once GameConfig.waitingTimeForSDK seconds pass, and clears
/// a completed one at once.
/// </summary>
public class SDKListenner : MonoBehaviour
{
    float lstnTime;

    // Use this for initialization
    void Start()
    {
        lstnTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Android and iOS debug builds skip the timeout entirely, so the SDK status is never reset
        // there.
        if (GameConfig.platformType == PlatformType.andirodDebug ||
            GameConfig.platformType == PlatformType.iosDebug)
        {
            return;
        }
        

        if (GameSDKManager.s_instance.GetSdkStatus() == SDKStatus.waiting)
        {
            if (lstnTime < GameConfig.waitingTimeForSDK)
            {
                lstnTime += Time.deltaTime;
            }
            else
            {
                // The timer restarts so the next waiting request gets the full wait.
                lstnTime = 0f;
                GameSDKManager.s_instance.SetSdkStatus(SDKStatus.idle);
            }
        }
        else if (GameSDKManager.s_instance.GetSdkStatus() == SDKStatus.compelete)
        {
            lstnTime = 0f;
            GameSDKManager.s_instance.SetSdkStatus(SDKStatus.idle);
        }
    }
}
