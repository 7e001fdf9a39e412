/*
 * Picks a sprite path from paths by the current language enum's integer value, loads it at start
 * and gives the Image its native size.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SpritTextWithLanguage : MonoBehaviour
{
    public List<string> paths = new List<string>(); 
    void Start()
    {
        Image img = GetComponent<Image>();
        img.overrideSprite = Resources.Load(ResourceManager.GetStarUiSpritePath(paths[(int)DescManager.GetInstance().gameLanguageType]), typeof(Sprite)) as Sprite;
        img.SetNativeSize();
    }
}
