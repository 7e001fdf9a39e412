/*
 * Debug panel whose input handlers parse the typed text and write it into the shooterMovement on
 * the game control: stability, rocker capsule drag and speed type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TestBowParam : MonoBehaviour {

    public GameUiManger gameUiManger;
    public InputField inputStability;
    public InputField inputDrag;
    public InputField inputSpeedType;
    public Camera uiCamera;

    public void OnSpeedChanged()
    {
        gameUiManger.gameControl.GetComponent<shooterMovement>().stability = (float)Convert.ToDouble(inputStability.text);
    }

    public void OnDragChanged()
    {
        gameUiManger.gameControl.GetComponent<shooterMovement>().rockerCapsule.drag = (float)Convert.ToDouble(inputDrag.text);
    }

    public void OnDSpeedTypeChanged()
    {
        // Typed as 1-based and stored as an index: typing 1 stores 0.
        gameUiManger.gameControl.GetComponent<shooterMovement>().speedType = Convert.ToInt32(inputSpeedType.text) - 1;
    }
}
