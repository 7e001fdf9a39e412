/*
 * Chooses how the CanvasScaler matches the screen by comparing the screen aspect with a 960x640
 * reference, which is 1.5. At 1920x1080 (1.78) it matches height. At 4:3 (1.33) the factor is
 * nonzero, so it matches width.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasMatch : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        float standardWidth = 960;
        float standardHeight = 640;
        float deviceWidth = 0;
        float deviceHeight = 0;
        float resultNum = 0;
        deviceWidth = Screen.width;
        deviceHeight = Screen.height;

        float targetratio = standardWidth / standardHeight;
        float gameratio = deviceWidth / deviceHeight;
        if (gameratio < targetratio)
        {
            resultNum = targetratio / gameratio;
        }
        CanvasScaler currentCanvasScaler = transform.GetComponent<CanvasScaler>();
        if (resultNum == 0)
        {
            currentCanvasScaler.matchWidthOrHeight = 1.0f;//根据高度自适应
        }
        else
        {
            currentCanvasScaler.matchWidthOrHeight = 0.0f;//根据宽度自适应
        }
    }
}
