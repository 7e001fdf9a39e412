/*
 * Keeps the top UI manager and shows the stored player name in txtName.
 */
using UnityEngine;
using UnityEngine.UI;

public class UsrNameSetUi : MonoBehaviour {
    TopUiManager topUiManager;
    public void Init(TopUiManager topUi) {
        topUiManager = topUi;
        transform.Find("txtName").GetComponent<Text>().text = GameDataManager.GetPlayerName();
    }
}
