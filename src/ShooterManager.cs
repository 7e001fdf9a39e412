/*
 * Builds one archer's bow, sight, arrow and glove models under this object and animates the bow
 * draw each frame. Init reads the draw time from config, picks equipment data for the local player
 * or the opponent, creates the bow, then the sight, then the arrow, and shifts every child so the
 * sight lines up in x and y. DrawArrow (player input) and OtherDrawArrow (no input) share
 * curDrawtime, isDrawing and the stored rest poses. They move the arrow, bowstring, arm and elbow
 * away from those poses and hand over to GameControl through setShootStatus at full draw. The
 * other methods reset the aim, spawn a new arrow for each round, and show or hide the arrow's
 * named effect children, either at once or after a coroutine delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShooterManager : MonoBehaviour
{

    /// <summary>
    /// Set in Init from the parent's GameControl component, so the parent must have one before Init
    /// runs.
    /// </summary>
    public GameControl gameControl;
    /// <summary>
    /// Euler angles written by ResetShootRotation; its z part is never changed there.
    /// </summary>
    public Vector3 initRotation;
    /// <summary>
    /// Seconds of draw built up so far, shared by DrawArrow and OtherDrawArrow and reset to 0 at
    /// each full draw.
    /// </summary>
    private float curDrawtime;
    /// <summary>
    /// Set true by CreateNewArrow; DrawArrow returns at once while it is false.
    /// </summary>
    public bool isArrowNew;
    /// <summary>
    /// Marks a draw in progress, so the draw sound is played once at its start rather than every
    /// frame.
    /// </summary>
    public bool isDrawing;
    /// <summary>
    /// Bow position under this transform, taken from GameConfig; also part of the arrow's rest
    /// position.
    /// </summary>
    private Vector3 bowOffset;

    /// <summary>
    /// Loaded prefab; the live copies are held in arrow, bow and sight.
    /// </summary>
    private GameObject arrowModel;
    private GameObject bowModel;

    private GameObject sightModel;


    public EquipData arrowData;
    public EquipData bowData;
    public EquipData sightData;
    public EquipData gloveData;

    /// <summary>
    /// Arrow rest pose: bowData.arrowOffset + bowOffset, later shifted by offsetForSight.
    /// </summary>
    private Vector3 initArrowPos;
    private Vector3 initArrowEuler;


    /// <summary>
    /// The "bowstring" child of the bow copy, moved back along z while drawing.
    /// </summary>
    private GameObject bowString;
    private Vector3 initBowstringPos;

    public GameObject rightArm;
    public GameObject rightElbow;
    /// <summary>
    /// Rest poses for the arm and elbow, captured in InitEquips after the arm is set to
    /// bowData.armOffset.
    /// </summary>
    private Vector3 initRightArmPos;
    public Vector3 inityRightElbowArmEuler;

    /// <summary>
    /// Local z distance the arrow, string and arm move at full draw; ReadConfData overwrites it
    /// from GameConfig.
    /// </summary>
    public float drawDistance = 0.5f;
    /// <summary>
    /// Seconds to reach full draw. Example: a config time of 0.5 and a drawProficiency of 0.2 give
    /// 0.5 × 0.8 = 0.4.
    /// </summary>
    private float timeDrawArrow = 0.5f;


    public bool isSelf = true;
    private GameUiBaseManager gameUiManager;
    /// <summary>
    /// The current arrow copy; each CreateNewArrow call replaces this reference.
    /// </summary>
    public GameObject arrow;

    public GameObject bow;

    public GameObject sight;

    /// <summary>
    /// Computed in CreateNewBow and added to every child by AdjustShooterChildOffset.
    /// </summary>
    private Vector3 offsetForSight;

    /// <summary>
    /// The order matters: gameUiManager needs gameControl, InitEquips needs isSelf, and the
    /// AimOffsetObj child is placed only after the bow and sight exist and have been shifted.
    /// </summary>
    public void Init(int playerIndex = 0, bool isSelfOrOther = true)
    {
        ReadConfData();
        gameControl = transform.parent.GetComponent<GameControl>();
        
        isSelf = isSelfOrOther;
        gameUiManager = gameControl.GetGameUi();
        InitEquips(playerIndex);
        GameObject pivot = transform.Find("AimOffsetObj").gameObject;
        // Shooter 0 puts the pivot at the bow plus sight position plus a camera gap; other
        // shooters use a fixed offset chosen by game mode.
        if (playerIndex == 0)
        { 
            pivot.transform.localPosition = bow.transform.localPosition + sight.transform.localPosition + GameConfig.distBtwSghtAndCame;
        }
        else
        {
            if (GameDataManager.gameMode == GameMode.round)
            pivot.transform.localPosition = GameConfig.RoundViewOtherOffset;
            else
                pivot.transform.localPosition = GameConfig.ClassicViewOtherOffset;
        }
    }

    /// <summary>
    /// Reads the gear of the current local player through GetCurEquipData, whatever isSelf will
    /// later be; Init calls this before isSelf is assigned.
    /// </summary>
    private void ReadConfData()
    {
        drawDistance = GameConfig.drawDistance;
        EquipData curGloveData = EquipDataManager.GetCurEquipData(EquipType.gear);
        float drawProficiency = EquipDataManager.GetEquipPropData(curGloveData, PropType.drawProficiency);
        timeDrawArrow = GameConfig.timeDrawArrow * (1 - drawProficiency);
    }

    /// <summary>
    /// The bow must exist before its "sight" and "bowstring" children are looked up. The arm must
    /// be placed before its rest pose is stored, and the offset shift runs only after every child
    /// has been created.
    /// </summary>
    private void InitEquips(int shooterIdx)
    {
        bowOffset = GameConfig.bowOffset;
        // Classic solo uses the bow slot and other modes use battleBow. The local player reads
        // current equipment and others read opponent equipment.
        if (isSelf)
        {
            //自己的模型
            if (GameDataManager.gameMode == GameMode.classicsolo)
            {
                bowData = EquipDataManager.GetCurEquipData(EquipType.bow);
            }
            else
            {
                bowData = EquipDataManager.GetCurEquipData(EquipType.battleBow);
            }
            arrowData = EquipDataManager.GetCurEquipData(EquipType.arrow);
            sightData = EquipDataManager.GetCurEquipData(EquipType.sight);
            gloveData = EquipDataManager.GetCurEquipData(EquipType.gear);
        }
        else
        {
            if (GameDataManager.gameMode == GameMode.classicsolo)
            {
                bowData = EquipDataManager.GetOpponentEquipData(EquipType.bow);
            }
            else
            {
                bowData = EquipDataManager.GetOpponentEquipData(EquipType.battleBow);
            }
            arrowData = EquipDataManager.GetOpponentEquipData(EquipType.arrow);
            sightData = EquipDataManager.GetOpponentEquipData(EquipType.sight);
            gloveData = EquipDataManager.GetOpponentEquipData(EquipType.gear);
        }

        // Uses the first fileName entry as the prefab name, so the list must not be empty.
        bowModel = ResourceManager.LoadEquipPrep(bowData.fileName[0]);

        initArrowPos = bowData.arrowOffset + bowOffset;
        initArrowEuler = new Vector3(0, 0, 0);

        CreateNewBow();
        // The bow's own "sight" placeholder gives the mount position; it is hidden and replaced by
        // a sight copy at the same local position.
        GameObject go = bow.transform.Find("sight").gameObject;

        sightModel = ResourceManager.LoadEquipPrep(sightData.fileName[0]);
        go.SetActive(false);
        CreateNewSight(go.transform.localPosition);

        bowString = bow.transform.Find("bowstring").gameObject;
        initBowstringPos = bowString.transform.localPosition;
        rightArm.transform.localPosition = bowData.armOffset;
        initRightArmPos = rightArm.transform.localPosition;
        inityRightElbowArmEuler = rightElbow.transform.localEulerAngles;
        arrowModel = ResourceManager.LoadEquipPrep(arrowData.fileName[0]);
        CreateNewArrow(shooterIdx);
        // Clears any draw state before the first draw.
        curDrawtime = 0;
        isDrawing = false;
        ChangeGlave(shooterIdx);
        AdjustShooterChildOffset();
        ResetShootRotation();
    }

    /// <summary>
    /// Only classic solo and rush ask their match singleton; every other mode returns false.
    /// </summary>
    bool IsSameOppent()
    {
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            return ClassicDentargMatch.GetInstance().isSameOppent;
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            return RushDentargMatch.GetInstance().isSameOppent;
        }

        return false;
    }

    /// <summary>
    /// Shifts each direct child and initArrowPos by the same amount, so arrows created later still
    /// start at the shifted rest pose. A second call would shift everything twice.
    /// </summary>
    private void AdjustShooterChildOffset()
    {
        initArrowPos += offsetForSight;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition += offsetForSight;
        }
    }

    /// <summary>
    /// Turns an index into the equipment group list into an EquipData through its ID.
    /// </summary>
    EquipData GeneralAiEquipData(EquipType type)
    {
        int index = GetAiEquipIndex(type);  //同等级
        int propID = EquipDataManager.GetEquipsByGrpType(type)[index];
        EquipData propData = EquipDataManager.GetEquipData(propID);
        return propData;
    }

    //生成敌方装备弓，箭，瞄准镜，手套. 范围在当前装备的[-2,+2]之内 
    int GetAiEquipIndex(EquipType type)
    {
        int equipGrpCount = EquipDataManager.GetEquipsByGrpType(type).Count;
        // This first random pick is overwritten in every branch below.
        int index = Random.Range(0, equipGrpCount);
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            // rnd is 0 to 3. For 0 to 2 (three chances in four) the index is curLevel-2 to
            // curLevel+2, since the int upper bound is exclusive. For 3 it is curLevel-2 up to the
            // last index.
            int rnd = Random.Range(0, 4);
            if (rnd <= 2)
            {
                
                // Example: curLevel 1 gives Range(-1, 4), so -1 to 3, and the clamp below turns -1
                // into 0.
                index = Random.Range(ClassicDataManager.curLevel - 2, ClassicDataManager.curLevel + 3);
            }
            else
            {
                index = Random.Range(ClassicDataManager.curLevel - 2, equipGrpCount);
            }
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            int rnd = Random.Range(0, 4);
            if (rnd <= 2)
            {
                index = Random.Range(RushDataManager.curLevel - 2, RushDataManager.curLevel + 3);
            }
            else
            {
                index = Random.Range(RushDataManager.curLevel - 2, equipGrpCount);
            }
        }
        else//自动逐关才有这种情况
        {
            int rnd = Random.Range(0, 4);
            if (rnd <= 2)
            {
                index = Random.Range(RoundDataManager.curLevel - 2, RoundDataManager.curLevel + 3);
            }
            else
            {
                index = Random.Range(RoundDataManager.curLevel - 2, equipGrpCount);
            }
        }
        // Clamps into 0 to count-1, since the level-based bounds can fall outside the list.
        if (index < 0) index = 0;
        else if (index > equipGrpCount-1) index = equipGrpCount-1;

        return index;
    }

    /// <summary>
    /// Chooses a band of the group list from the player level and the AI level. With a count of 10
    /// and player level 1 or 2: AI level 9 or more gives 3–9, 4 to 8 gives 0–5, and lower gives
    /// 0–2. Above level 2 the bands are 5–9, 3–7 and 3–4. Any mode other than classic solo reads
    /// rush data.
    /// </summary>
    int GetAiEquipIndex1(EquipType type)
    {
        int equipGrpCount = EquipDataManager.GetEquipsByGrpType(type).Count;
        int index = Random.Range(0, equipGrpCount);
        int expectDifficulty = 2;

        int curLevel=1;
        int opponentLevel=1;
        int aiLevelUp = 9;
        int aiLevelMin = 4;

        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            ClassicDentargMatch match = ClassicDentargMatch.GetInstance();
            curLevel = ClassicDataManager.curLevel;
            opponentLevel = match.GetAiLev();
        }
        else
        {
            curLevel = RushDataManager.curLevel;
            RushDentargMatch match = RushDentargMatch.GetInstance();
            opponentLevel = match.GetAiLev();
        }

        if (curLevel <= expectDifficulty)
        {
            if (opponentLevel >= aiLevelUp)
            {
                index = Random.Range(equipGrpCount / 3, equipGrpCount);
            }
            else if (opponentLevel >= aiLevelMin)
            {
                index = Random.Range(0, equipGrpCount * 3 / 5);
            }
            else
            {
                index = Random.Range(0, equipGrpCount / 3);
            }
        }
        else
        {
            if (opponentLevel >= aiLevelUp)
            {
                index = Random.Range(equipGrpCount / 2, equipGrpCount);
            }
            else if (opponentLevel >= aiLevelMin)
            {
                index = Random.Range(equipGrpCount / 3, equipGrpCount * 4 / 5);
            }
            else
            {
                index = Random.Range(equipGrpCount/3, equipGrpCount/2);
            }
        }

        return index;
    }

    /// <summary>
    /// offsetForSight = -sightLocal - bowOffset with z set to 0. Example: bowOffset (0.1,0.2,0.3)
    /// and sight (0,0.05,0.1) give (-0.1,-0.25,0). The bow moves to (0,-0.05,0.3), which puts the
    /// sight at x=0, y=0.
    /// </summary>
    public void CreateNewBow()
    {
        bow = GameObject.Instantiate(bowModel);
        bow.transform.SetParent(transform, false);
        bow.transform.localPosition = bowOffset;
        bow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

        Vector3 sightOffsetBow = bow.transform.Find("sight").transform.localPosition;
        Vector3 sightOffsetZero = -sightOffsetBow;
        offsetForSight = sightOffsetZero - bowOffset;
        offsetForSight.z = 0;
    }
    /// <summary>
    /// Parented to the bow with worldPositionStays false, so pos stays relative to the bow.
    /// </summary>
    public void CreateNewSight(Vector3 pos)
    {
        sight = GameObject.Instantiate(sightModel);
        sight.transform.SetParent(bow.transform, false);
        sight.transform.localPosition = pos;
    }



    /// <summary>
    /// Places a fresh arrow at the rest pose with its effect children hidden and re-arms DrawArrow.
    /// The prefab must carry an ArrowObj component.
    /// </summary>
    public void CreateNewArrow(int shooterIdx = 0)
    {
        arrow = GameObject.Instantiate(arrowModel);
        arrow.transform.SetParent(transform, false);
        arrow.transform.localPosition = initArrowPos;
        arrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        if (arrow.transform.Find("erraweffect") != null)
        {
            GameObject go = arrow.transform.Find("erraweffect").gameObject;
            go.SetActive(false);
        }
        if (arrow.transform.Find("taileffect") != null)
        {
            GameObject go = arrow.transform.Find("taileffect").gameObject;
            go.SetActive(false);
        }
        isArrowNew = true;
        arrow.transform.GetComponent<ArrowObj>().SetShooter(shooterIdx);
        // Adds an empty child at GameConfig.offsetCameraForStartShoot under the new arrow.
        GameObject followObj = new GameObject("followObj");
        followObj.transform.SetParent(arrow.transform);
        followObj.transform.localPosition = GameConfig.offsetCameraForStartShoot;
        // The && checks run left to right, so the cast to RushUiManager happens only in rush mode
        // for shooter 0.
        if (GameDataManager.gameMode == GameMode.rush && shooterIdx == 0 && ((RushUiManager)gameControl.GetGameUi()).excetingUi.IsInExceting())
        {
            GameObject go = ResourceManager.CreateParticle("archerystars/arrow_fire");
            go.transform.parent = arrow.transform;
            // The fire particle sits 0.5 units back along the arrow's local z.
            go.transform.localPosition = new Vector3(0, 0, -0.5f);
        }
    }


    /// <summary>
    /// The random point lies within radius 2. x becomes -2 to 2 and y becomes -3 to -1, since -1 -
    /// |y| is never above -1. This sets the world rotation directly.
    /// </summary>
    public void ResetShootRotation()
    {
        var pos = Random.insideUnitCircle * 2;
        initRotation.x = pos.x;
        initRotation.y = -1 - Mathf.Abs(pos.y);
        transform.rotation = Quaternion.Euler(initRotation);
    }

    /// <summary>
    /// The local player gets current equipment. A same-opponent match gets the opponent's gear
    /// entry. Otherwise a random entry from the group list is used.
    /// </summary>
    EquipData GetGearData(EquipType equipType)
    {
        EquipData data;
        if (isSelf)
        {
            data = EquipDataManager.GetCurEquipData(equipType);
        }
        else if (IsSameOppent())
        {
            data = EquipDataManager.GetOpponentEquipData(EquipType.gear);
        }
        else
        {
            int count = EquipDataManager.GetEquipsByGrpType(equipType).Count;
            int rand_index = Random.Range(0, count);
            int gearID = EquipDataManager.GetEquipsByGrpType(equipType)[rand_index];
            data = EquipDataManager.GetEquipData(gearID);
        }
        return data;
    }
    /// <summary>
    /// For entry i it looks up the child "Glaves" + (i+1) under wolfarms_skin_new; for example i=0
    /// gives "Glaves1". An empty file name hides that child, and any other name sets its material
    /// on every child below it.
    /// </summary>
    public void ChangeGlave(int shooterIdx = 0)
    {
        for (int i = 0; i < gloveData.fileName.Count; i++)
        {
            string gloveIndex = "Glaves";
            gloveIndex = gloveIndex + (i + 1).ToString();
            //同型号所有手套下的子模型要调Avatar
            GameObject glaves = transform.Find("wolfarms_skin_new").Find(gloveIndex).gameObject;
            if (gloveData.fileName[i]==string.Empty)
            {
                glaves.SetActive(false);
            }
            else
            {
                glaves.SetActive(true);
                string path_ = ResourceManager.pathGamePref + "character/wolfarms_xzst/Materials/" + gloveData.fileName[i];
                for (int j = 0; j < glaves.transform.childCount; j++)
                {
                    // Every child of this glove object must have a SkinnedMeshRenderer.
                    glaves.transform.GetChild(j).GetComponent<SkinnedMeshRenderer>().material = Resources.Load(path_, typeof(Material)) as Material;
                }
            }
        }
    }


    /// <summary>
    /// Runs per frame. While mouse button 0 is held or the first touch is moving, rate =
    /// curDrawtime / timeDrawArrow drives the pose. The arrow, string and arm move back by
    /// drawDistance × rate and the arrow roll and elbow angle grow by 9 × rate degrees. Example:
    /// 0.2 s of a 0.4 s draw gives rate 0.5, so 0.25 back and 4.5 degrees.
    /// </summary>
    public void DrawArrow()
    {
        if (!isArrowNew)
        {
            return;
        }
        Vector3 pos = initArrowPos;
        Vector3 rotation = initArrowEuler;
        Vector3 pos2 = initBowstringPos;
        Vector3 pos3 = initRightArmPos;
        Vector3 rotation2 = inityRightElbowArmEuler;
        float angle2 = 9;

        if (Input.GetMouseButton(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved))
        {
            if (!isDrawing)
            {
                isDrawing = true;
                MusicManager.PlaySound("sound/BowDraw");
            }
            curDrawtime += Time.deltaTime;
            // totalTime equals timeDrawArrow in both cases, so rate can go a little above 1 on the
            // frame that completes the draw.
            float totalTime = curDrawtime > timeDrawArrow ? timeDrawArrow : timeDrawArrow;

            float rate = curDrawtime / totalTime;
            pos.z = initArrowPos.z - drawDistance * rate;
            rotation.z = initArrowEuler.z + angle2 * rate;
            pos2.z = initBowstringPos.z - drawDistance * rate;
            pos3.z = initRightArmPos.z - drawDistance * rate;
            rotation2.x = inityRightElbowArmEuler.x + angle2 * rate;
            // At full draw the timer resets, but this frame still applies the full pose computed
            // above before control passes to the aiming state.
            if (curDrawtime >= timeDrawArrow)
            {
                curDrawtime = 0;
                if (isDrawing)
                {
                    isDrawing = false;
                }
                gameControl.setShootStatus(ShootStatus.aiming);
                // In classic solo, mission and drawPrize modes the pause button is hidden once
                // aiming starts.
                if (GameDataManager.gameMode == GameMode.classicsolo || GameDataManager.gameMode == GameMode.mission || GameDataManager.gameMode == GameMode.drawPrize)
                {
                    GameObject playBtn = gameUiManager.btnPauseGame.gameObject;
                    playBtn.SetActive(false);
                }
            }
        }
        else
        {
            if (isDrawing)
            {
                isDrawing = false;
                MusicManager.StopSound();
            }
            // On release the draw relaxes twice as fast. Example: 0.2 s drops by 0.04 per frame at
            // a deltaTime of 0.02, and it stops at 0.
            curDrawtime -= 2 * Time.deltaTime;
            if (curDrawtime < 0f)
            {
                curDrawtime = 0f;
            }

            float rate = curDrawtime / timeDrawArrow;
            pos.z = initArrowPos.z - drawDistance * rate;
            rotation.z = initArrowEuler.z + angle2 * rate;
            pos2.z = initBowstringPos.z - drawDistance * rate;
            pos3.z = initRightArmPos.z - drawDistance * rate;
            rotation2.x = inityRightElbowArmEuler.x + angle2 * rate;
            // Keeps the arrow from moving forward past its rest position.
            if (pos.z > initArrowPos.z)
            {
                pos.z = initArrowPos.z;
            }
        }

        arrow.transform.localPosition = pos;
        arrow.transform.localRotation = Quaternion.Euler(rotation);
        bowString.transform.localPosition = pos2;
        rightArm.transform.localPosition = pos3;
        rightElbow.transform.localRotation = Quaternion.Euler(rotation2);
    }

    public GameObject GetCurArrow()
    {
        return arrow;
    }

    /// <summary>
    /// Aims at bridle centre 0 plus a random x/y offset within radius 0.2; 2000 is passed through
    /// to LookatPoint unchanged.
    /// </summary>
    public void ResetMoveShootRotationExceting()
    {
        var pos = Random.insideUnitCircle * 0.2f;
        Vector3 initRotation = gameControl.bridleManager.GetBridleCenterPos(0);
        initRotation.x = initRotation.x + pos.x;
        initRotation.y = initRotation.y + pos.y;
        gameControl.LookatPoint(this.gameObject, initRotation, 2000);
    }

    /// <summary>
    /// The offset is pos pushed out by 0.75 along its own direction, so usually 0.75 to 1.25 from
    /// centre. Its y is halved and made non-negative, so the aim is never below the centre.
    /// </summary>
    public void ResetMoveShootRotation()
    {
        var pos = Random.insideUnitCircle * 0.5f;
        Vector3 aimpos = new Vector3(pos.x, pos.y, 0f);
        aimpos = aimpos.normalized * 0.75f;
        aimpos.x += pos.x;
        aimpos.y += pos.y;
        Vector3 initRotation = gameControl.bridleManager.GetBridleCenterPos(0);
        initRotation.x = initRotation.x + aimpos.x;
        initRotation.y = initRotation.y + Mathf.Abs(aimpos.y) * 0.5f;
        gameControl.LookatPoint(this.gameObject, initRotation, 2000);
    }
    /// <summary>
    /// Puts the string back at its rest position without touching the arrow or the arm.
    /// </summary>
    public void ResetBowString()
    {
        bowString.transform.localPosition = initBowstringPos;
    }

    /// <summary>
    /// Replaces the arrow reference with a new copy and moves the arm back to rest; the previous
    /// arrow object is not changed here.
    /// </summary>
    public void NewRoundPrepare(int shooterIdx = 0)
    {
        CreateNewArrow(shooterIdx);
        rightArm.transform.localPosition = initRightArmPos;
    }

    /// <summary>
    /// Advances the draw on every call with no input check and no isArrowNew check. isDrawing is
    /// not cleared at full draw, so later calls do not replay the sound.
    /// </summary>
    public void OtherDrawArrow()
    {
        Vector3 pos = initArrowPos;
        Vector3 rotation = initArrowEuler;
        Vector3 pos2 = initBowstringPos;
        Vector3 pos3 = initRightArmPos;
        Vector3 rotation2 = inityRightElbowArmEuler;

        float angle2 = 9;

        if (!isDrawing)
        {
            isDrawing = true;
            MusicManager.PlaySound("sound/BowDraw");
        }
        curDrawtime += Time.deltaTime;
        pos.z = initArrowPos.z - drawDistance * curDrawtime / timeDrawArrow;
        rotation.z = initArrowEuler.z + angle2 * curDrawtime / timeDrawArrow;
        pos2.z = initBowstringPos.z - drawDistance * curDrawtime / timeDrawArrow;
        pos3.z = initRightArmPos.z - drawDistance * curDrawtime / timeDrawArrow;
        rotation2.x = inityRightElbowArmEuler.x + angle2 * curDrawtime / timeDrawArrow;

        // Hands over to otherAim; the pose applied this frame uses a ratio at or above 1.
        if (curDrawtime >= timeDrawArrow)
        {
            curDrawtime = 0;
            gameControl.setShootStatus(ShootStatus.otherAim);
        }

        arrow.transform.localPosition = pos;
        arrow.transform.localRotation = Quaternion.Euler(rotation);
        bowString.transform.localPosition = pos2;
        rightArm.transform.localPosition = pos3;
        rightElbow.transform.localRotation = Quaternion.Euler(rotation2);
    }

    /// <summary>
    /// Either argument may be null.
    /// </summary>
    public void HideArrowEffect(GameObject headffect, GameObject taileffect)
    {
        if (headffect != null)
        {
            headffect.SetActive(false);
        }
        if (taileffect != null)
        {
            taileffect.SetActive(false);
        }
    }

    /// <summary>
    /// Acts on the current arrow, including a fire particle found by the name "arrow_fire(Clone)".
    /// </summary>
    public void HideArrowEffect()
    {
        if (arrow.transform.Find("erraweffect") != null)
        {
            GameObject go = arrow.transform.Find("erraweffect").gameObject;
            go.SetActive(false);
        }
        if (arrow.transform.Find("taileffect") != null)
        {
            GameObject go = arrow.transform.Find("taileffect").gameObject;
            go.SetActive(false);
        }
        if (arrow.transform.Find("arrow_fire(Clone)") != null)
        {
            arrow.transform.Find("arrow_fire(Clone)").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts a 0.2 s coroutine on this component; it stops if this GameObject is disabled or
    /// destroyed first.
    /// </summary>
    public void HideArrowEffectDlay(GameObject curarrow)
    {
        StartCoroutine(HideArrowEffectDlay(0.2f, curarrow));
    }

    IEnumerator HideArrowEffectDlay(float delay, GameObject curarrow)
    {
        yield return new WaitForSeconds(delay);
        HideArrowEffect(curarrow);
    }
    /// <summary>
    /// The head and tail effects come from curarrow, but the fire particle is looked up on the
    /// arrow field, which may hold a newer arrow by the time a delayed call runs.
    /// </summary>
    public void HideArrowEffect(GameObject curarrow)
    {
        if (curarrow.transform.Find("erraweffect") != null)
        {
            GameObject go = curarrow.transform.Find("erraweffect").gameObject;
            go.SetActive(false);
        }
        if (curarrow.transform.Find("taileffect") != null)
        {
            GameObject go = curarrow.transform.Find("taileffect").gameObject;
            go.SetActive(false);
        }
        if (arrow.transform.Find("arrow_fire(Clone)") != null)
        {
            arrow.transform.Find("arrow_fire(Clone)").gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Hides the current arrow's effects at once with no delay; the head and tail are switched off
    /// in place.
    /// </summary>
    public void HideArrowEffectDlay()
    {
        GameObject heffect = null;
        if (arrow.transform.Find("erraweffect") != null)
        {
            heffect = arrow.transform.Find("erraweffect").gameObject;
            heffect.SetActive(false);
        }
        GameObject teffect = null;
        if (arrow.transform.Find("taileffect") != null)
        {
            teffect = arrow.transform.Find("taileffect").gameObject;
            teffect.SetActive(false);
        }
        if (arrow.transform.Find("arrow_fire(Clone)") != null)
        {
            arrow.transform.Find("arrow_fire(Clone)").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unparents the head and tail effects so they stay where they are while the arrow moves on,
    /// then switches them off after 0.2 s. A missing effect is passed on as null, which the hiding
    /// overload ignores.
    /// </summary>
    public void HideArrowEffectDlay1()
    {
        GameObject heffect = null;
        if (arrow.transform.Find("erraweffect") != null)
        {
            heffect = arrow.transform.Find("erraweffect").gameObject;
            heffect.transform.SetParent(null);
        }
        GameObject teffect = null;
        if (arrow.transform.Find("taileffect") != null)
        {
            teffect = arrow.transform.Find("taileffect").gameObject;
            teffect.transform.SetParent(null);
        }
        StartCoroutine(HideArrowEffectDlay(0.2f, heffect, teffect));
    }

    /// <summary>
    /// After the wait it acts on whichever arrow the field holds at that time.
    /// </summary>
    IEnumerator HideArrowEffectDlay(float delay)
    {
        yield return new WaitForSeconds(delay);
        HideArrowEffect();
    }
    IEnumerator HideArrowEffectDlay(float delay, GameObject headffect, GameObject taileffect)
    {
        yield return new WaitForSeconds(delay);
        HideArrowEffect(headffect, taileffect);
    }

    /// <summary>
    /// Turns on both head and tail effects of the current arrow, where present.
    /// </summary>
    public void ShowArrowEffect()
    {
        if (arrow.transform.Find("erraweffect") != null)
        {
            GameObject go = arrow.transform.Find("erraweffect").gameObject;
            go.SetActive(true);
        }
        if (arrow.transform.Find("taileffect") != null)
        {
            GameObject go = arrow.transform.Find("taileffect").gameObject;
            go.SetActive(true);
        }
    }
    /// <summary>
    /// Turns on only the tail effect.
    /// </summary>
    public void ShowOtherArrowEffect()
    {
        if (arrow.transform.Find("taileffect") != null)
        {
            GameObject go = arrow.transform.Find("taileffect").gameObject;
            go.SetActive(true);
        }
    }



    /// <summary>
    /// An iterator: it does nothing unless the caller passes it to StartCoroutine.
    /// </summary>
    public IEnumerator ShowArrowEffectDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        ShowArrowEffect();
    }



}
