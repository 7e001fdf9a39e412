/*
 * Builds the balloon field at startup. Start reads the level's balloon layout, stacks rows of
 * balloon slots and puts a balloon into each slot, giving each one the GameControl found through
 * the scene initializer.
 */
using UnityEngine;
using System.Collections;

public class BalloonGroup : BridleManager
{
    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Replaces the base setup without calling it. The group itself is the bridle frame, and
    /// gameControl has to be found here before Start hands it to each balloon.
    /// </summary>
    protected override void Init()
    {
        shooters = new System.Collections.ArrayList();
        bridleFrame = this.gameObject;

        GameSenceInitor initor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        gameController = initor.gameController;
        gameControl = gameController.GetComponent<GameControl>();
        isVibrating = false;
        hitCount = 0;
    }

    void Start()
    {
        SpecicalTargetData targetData = SpecicalTargetsData.GetSpecialData(TargetType.baloon, GameDataManager.GetGameLevData().specId);
        // The level's childArray value, appended to the path, picks the row prefab.
        string name = "target/ballonrow" + targetData.childArray;
        for (int i = 0; i < targetData.rowCount; i++)
        {
            GameObject ballonRow = ResourceManager.CreateGameObj(name);
            ballonRow.transform.SetParent(transform, false);
            // Rows step 20 units along local z, so three rows sit at 0, 20 and 40.
            ballonRow.transform.localPosition = new Vector3(0, 0, 20 * i);
            Transform childArrayTran = ballonRow.transform.Find("ChildArray");
            for (int n = 0; n < childArrayTran.childCount; n++)
            {
                Transform child = childArrayTran.GetChild(n);
                GameObject targetObj = ResourceManager.CreateGameObj("target/qiqiu");
                targetObj.transform.SetParent(child, false);
                targetObj.transform.localPosition = Vector3.zero;
                targetObj.GetComponent<BalloonTargets>().Init(gameControl);
            }
        }
        // As the gift and bottle groups do, a prize game draws on each balloon.
        if (GameDataManager.gameMode == GameMode.drawPrize)
        {
            gameControl.gameDrawPrize.Init(GetComponentsInChildren<BalloonTargets>().Length, gameControl);
        }
    }

}
