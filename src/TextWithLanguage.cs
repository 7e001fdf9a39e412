/*
 * Shows the entry whose index matches the current language value, so list order must follow it.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class TextWithLanguage : MonoBehaviour {
    public List<string> texts = new List<string>();

	void Start () {
        GetComponent<Text>().text = texts[(int)DescManager.GetInstance().gameLanguageType];
    }
}
