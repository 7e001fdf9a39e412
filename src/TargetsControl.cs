/*
 * Builds and tracks the shootable targets of one target group. On Init it moves the group to the
 * level's depth, starts the group's own movement, and for each child slot loads a model by its
 * type path, parents it to the slot and records it with its TargetParam. The spawned objects and
 * their parameters sit in two lists kept in step by position, and mainTargetIndex is a position in
 * those lists. Hit handling compares a target's hit count with its life, removes it from both
 * lists, chooses a new main target and may notify GameControl when none are left. Pause, resume
 * and restore calls go out to the movement of every moving target, and static tables turn model
 * and composite type values into resource paths and families.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetsControl : MonoBehaviour
{
    /// <summary>
    /// Not assigned anywhere in this class; IsFruitTarget compares it with TargetFamily.fruit.
    /// </summary>
    public TargetFamily family;
    public float outRange = 1f;
    /// <summary>
    /// When true, CheckTargetNeedReset rebuilds the whole group once no entry is both valid and
    /// live; when false that method does nothing and returns false.
    /// </summary>
    public bool isResetWhenNoValidTarget = false;

    /// <summary>
    /// Overwritten in Init with the CompositeTargetsManger found on this same object, and Init
    /// stops early if there is none. It supplies the starting mainTargetIndex and the group-level
    /// isMove flag read by IsMoveTarget.
    /// </summary>
    public CompositeTargetsManger targetsManger;

    public BridleManager mainTargetManager;

    /// <summary>
    /// Spawned target objects, one per recorded TargetParam, kept in step with targetParamlist so
    /// that entry i of one list belongs to entry i of the other. Every add and remove in this class
    /// touches both lists at the same position.
    /// </summary>
    protected List<GameObject> targetList;
    /// <summary>
    /// Parameters of the spawned targets, in the same order as targetList. Positions shift down
    /// when an entry is removed, so lookups by a target's own Index scan for a matching Index
    /// instead of using it as a position.
    /// </summary>
    protected List<TargetParam> targetParamlist;

    /// <summary>
    /// A position in targetList and targetParamlist, not a TargetParam.Index. Seeded from
    /// targetsManger after each build and moved by ResetMainTarget.
    /// </summary>
    public int mainTargetIndex;
    
    /// <summary>
    /// Movement of the group as a whole. When null, InitSelfMovement skips its setup and
    /// PauseTargetsMove and ResumeTargetsMove leave the group itself alone.
    /// </summary>
    public TargetMovement selfMovement;

    /// <summary>
    /// Receives GoWaitContinue when the last target is gone, and ResetCurBridle from
    /// RemoveLifeOutTarget while targets remain.
    /// </summary>
    public GameControl gameControl;

    /// <summary>
    /// Destroys the spawned objects, then empties the parameter list, so both lists end up empty
    /// together. The TargetParam components are not destroyed: they stay on the slot children and
    /// are read again by the next CreateChildTargets.
    /// </summary>
    private void ClearAllTargets()
    {
        ClearTargets();
        targetParamlist.Clear();
    }

    private void ClearTargets()
    {
        // Entries whose object has already been destroyed compare equal to null under Unity's
        // rules and are skipped here.
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i] != null)
            {
                Destroy(targetList[i]);
            }
        }
        targetList.Clear();
    }

    /// <summary>
    /// Entry point for building the group. The lists are created first so that later list walks
    /// always have a list to work on, even if setup stops. Without a CompositeTargetsManger on this
    /// object it logs an error and returns with both lists empty and nothing spawned. Otherwise the
    /// order is depth, own movement, child targets, then the main index, which is read only after
    /// the lists are filled.
    /// </summary>
    public virtual void Init()
    {
        targetList = new List<GameObject>();
        targetParamlist = new List<TargetParam>();
        targetsManger = transform.GetComponent<CompositeTargetsManger>();
        if (targetsManger == null)
        {
            Debug.LogError("Lack componet: CompositeTargetsManger");
            return;
        }
        InitTargetDist();
        InitSelfMovement();
        CreateChildTargets();
        // Taken from the manager as a list position and not range-checked here.
        mainTargetIndex = targetsManger.mainTargetIndex;
    }

    /// <summary>
    /// Rebuilds the group from scratch: destroys the spawned objects, clears both lists and repeats
    /// the same steps as Init. It relies on Init having already created the lists and set
    /// targetsManger. Targets added by CreateOneNewTarget are not recreated; only the slot children
    /// are spawned again.
    /// </summary>
    public virtual void ResetAllTargets()
    {
        ClearAllTargets();
        InitTargetDist();
        InitSelfMovement();
        CreateChildTargets();
        mainTargetIndex = targetsManger.mainTargetIndex;
    }

    /// <summary>
    /// Treats every direct child of this object as one target slot. For child position i it reads
    /// the TargetParam from that child and looks up the parent by name, so position 0 uses a child
    /// named "target1", position 1 uses "target2", and so on.
    /// </summary>
    public virtual void CreateChildTargets()
    {
        GameObject targetsRoot = transform.gameObject;
        for (int i = 0; i < targetsRoot.transform.childCount; i++)
        {
            // The parent comes from the name while the parameters come from the position; they are
            // the same child only when the children are named target1, target2 and so on in that
            // order.
            string name = "target" + (i + 1).ToString();
            Transform parent = targetsRoot.transform.Find(name);
            TargetParam param = (targetsRoot.transform.GetChild(i)).GetComponent<TargetParam>();
            // Each param is marked live before spawning, so a rebuild brings back targets that had
            // been marked dead.
            param.isLive = true;
            // The child position i is passed on as the shoot index.
            CreateOneChildTarget(param, parent, i);
        }
    }

    /// <summary>
    /// Starts the group's own movement with the TargetParam and TargetMovement found on this same
    /// object and the level's move cycle. The selfMovement field only works as an on/off switch
    /// here; setup goes through GetComponent, so both components have to be on this object whenever
    /// selfMovement is set.
    /// </summary>
    public void InitSelfMovement()
    {
        if (selfMovement == null)
        {
            return;
        }
        TargetParam param = GetComponent<TargetParam>();
        param.isLive = true;
        GetComponent<TargetMovement>().Init(param, GetMoveCycle());

    }

    /// <summary>
    /// Spawns one target: the model path comes from GetTargetName for param.type, the object is
    /// parented under the slot, and it is appended to both lists together. The new entry therefore
    /// sits at the end of the lists whatever its param.Index is. hasMoreTarget then decides whether
    /// one bridle or several are wired up.
    /// </summary>
    protected virtual void CreateOneChildTarget(TargetParam param, Transform parent, int shootIndex = 0)
    {
        string name = GetTargetName(param.type);
        GameObject targetObj = ResourceManager.CreateGameObj(name);
        // Passing false keeps the model's local position, rotation and scale, so it appears at the
        // slot rather than staying where it was created.
        targetObj.transform.SetParent(parent, false);
        targetList.Add(targetObj);
        targetParamlist.Add(param);
        if (param.hasMoreTarget)
        {
            InitMultiTarget(param, targetObj, shootIndex);
        }
        else
        {
            InitSingleTarget(param, targetObj, shootIndex);
        }
    }

    /// <summary>
    /// Cycle value handed to every TargetMovement.Init call in this class. It is read from the
    /// current level data on each call, so a change of level is picked up by the next build;
    /// subclasses may override it.
    /// </summary>
    protected virtual float GetMoveCycle()
    {
        return GameDataManager.GetGameLevData().bridleMoveCycle;
    }

    /// <summary>
    /// Wires up a model with a single bridle. With a move pivot the bridle is looked for at
    /// movepivot/bridle, otherwise directly under the model, and a movepivot child must exist
    /// whenever hasMovePivot is set. If no bridle is found nothing is set up, the movement
    /// included, so that target does not move.
    /// </summary>
    protected virtual void InitSingleTarget(TargetParam param, GameObject targetObj, int shootIndex = 0)
    {
        if (param.hasMovePivot)
        {
            if (targetObj.transform.Find("movepivot").Find("bridle") != null)
            {
                BridleManager targetManager = targetObj.transform.Find("movepivot").Find("bridle").GetComponent<BridleManager>();
                // Order: the bridle is assigned its shooter, then given the param's Index, then
                // the model's Movement child is started. targetIndex receives the param's Index,
                // not the list position.
                DistributionTargetToShooter(targetManager, shootIndex);
                targetManager.targetIndex = param.Index;
                targetObj.transform.Find("Movement").GetComponent<TargetMovement>().Init(param, GetMoveCycle());
            }
        }
        else
        {
            if (targetObj.transform.Find("bridle") != null)
            {
                BridleManager targetManager = targetObj.transform.Find("bridle").GetComponent<BridleManager>();
                DistributionTargetToShooter(targetManager, shootIndex);
                targetManager.targetIndex = param.Index;
                targetObj.transform.Find("Movement").GetComponent<TargetMovement>().Init(param, GetMoveCycle());
            }
        }
    }

    /// <summary>
    /// Assigns a bridle to a shooter. This version ignores shootIndex and always passes 0, so every
    /// bridle goes to shooter 0; subclasses may override it to use the index.
    /// </summary>
    protected virtual void DistributionTargetToShooter(BridleManager bridleManager, int shootIndex = 0)
    {
        bridleManager.AddShooter(0);
    }

    /// <summary>
    /// Wires up a model with several bridles. The Movement child is started once for the whole
    /// model, then every direct child named "bridle", under movepivot or under the model itself
    /// when there is no pivot, gets the same shooter and the same param Index. Bridles nested
    /// deeper are not visited. Example: a pivot with children bridle, bridle and frame gives two
    /// wired bridles, both tagged with param.Index.
    /// </summary>
    protected virtual void InitMultiTarget(TargetParam param, GameObject targetObj, int shootIndex = 0)
    {
        if (param.hasMovePivot)
        {
            targetObj.transform.Find("Movement").GetComponent<TargetMovement>().Init(param, GetMoveCycle());
            Transform movePivot = targetObj.transform.Find("movepivot").transform;
            int index = 0;
            for (int i = 0; i < movePivot.childCount; i++)
            {
                // Matched by exact object name, so a child named "bridle (1)" is not picked up.
                if (movePivot.GetChild(i).gameObject.name == "bridle")
                {
                    BridleManager targetManager = movePivot.GetChild(i).GetComponent<BridleManager>();
                    DistributionTargetToShooter(targetManager, shootIndex);
                    targetManager.targetIndex = param.Index;
                    index++;
                }
            }

        }
        else
        {
            targetObj.transform.Find("Movement").GetComponent<TargetMovement>().Init(param, GetMoveCycle());
            int index = 0;
            for (int i = 0; i < targetObj.transform.childCount; i++)
            {
                if (targetObj.transform.GetChild(i).gameObject.name == "bridle")
                {
                    BridleManager targetManager = targetObj.transform.GetChild(i).GetComponent<BridleManager>();
                    DistributionTargetToShooter(targetManager, shootIndex);
                    targetManager.targetIndex = param.Index;
                    index++;
                }
            }
        }
    }

    /// <summary>
    /// Returns the bridle object of the entry at list position index, using the same
    /// movepivot/bridle or bridle path as at spawn. For a model with several bridles Transform.Find
    /// returns the first child named bridle. index is a list position and must be below
    /// GetTargetParamsCount().
    /// </summary>
    public GameObject GetTargetObj(int index)
    {
        if (targetParamlist[index].hasMovePivot)
        {
            return targetList[index].transform.Find("movepivot").Find("bridle").gameObject;

        }
        return targetList[index].transform.Find("bridle").gameObject;
    }

    /// <summary>
    /// Same lookup as GetTargetObj, returning the BridleManager on that bridle.
    /// </summary>
    public BridleManager GetTargetManager(int index)
    {
        if (targetParamlist[index].hasMovePivot)
        {
            return targetList[index].transform.Find("movepivot").Find("bridle").GetComponent<BridleManager>();
        }
        return targetList[index].transform.Find("bridle").GetComponent<BridleManager>();
    }

    /// <summary>
    /// Returns the TargetMovement on the Movement child, which sits directly under the model
    /// whether or not hasMovePivot is set, so both branches follow the same path.
    /// </summary>
    public TargetMovement GetTargetMovement(int index)
    {
        if (targetParamlist[index].hasMovePivot)
        {
            return targetList[index].transform.Find("Movement").GetComponent<TargetMovement>();
        }
        return targetList[index].transform.Find("Movement").GetComponent<TargetMovement>();
    }
    
    /// <summary>
    /// Same lookup as GetTargetMovement, for the entry at mainTargetIndex.
    /// </summary>
    public TargetMovement GetMainTargetMovement()
    {
        if (targetParamlist[mainTargetIndex].hasMovePivot)
        {
            return targetList[mainTargetIndex].transform.Find("Movement").GetComponent<TargetMovement>();
        }
        return targetList[mainTargetIndex].transform.Find("Movement").GetComponent<TargetMovement>();
    }

    /// <summary>
    /// Moves the whole group to the level's depth: only z changes, taken from distBridle, while x
    /// and y are kept. Example: a group at (2, 1, 30) with distBridle 50 ends up at (2, 1, 50).
    /// </summary>
    public virtual void InitTargetDist()
    {
        Vector3 pos = this.transform.position;
        pos.z = GameDataManager.GetGameLevData().distBridle;
        this.transform.position = pos;
    }

    /// <summary>
    /// Returns the spawned model of the main entry, not its bridle; GetCurBridle returns the
    /// bridle.
    /// </summary>
    public virtual GameObject GetMainTarget()
    {
        return targetList[mainTargetIndex];
    }

    /// <summary>
    /// BridleManager of the main entry, found by the same path rule as GetTargetManager.
    /// </summary>
    public virtual BridleManager GetMainTargetManager()
    {
        if (targetParamlist[mainTargetIndex].hasMovePivot)
        {
            return targetList[mainTargetIndex].transform.Find("movepivot").Find("bridle").GetComponent<BridleManager>();

        }
        return targetList[mainTargetIndex].transform.Find("bridle").GetComponent<BridleManager>();
    }

    /// <summary>
    /// Maps a model type to its resource path under target/model/, which CreateOneChildTarget hands
    /// to ResourceManager. The first matching branch wins. Example: TargetModelType.circular gives
    /// "target/model/CircularMoveBridle". Some types share one model: lineObstacle and doorObstacle
    /// both give DoorObstacle, and stationaryObstacle and targetObsta1 both give TargetObsta1.
    /// </summary>
    public static string GetTargetName(TargetModelType movenType)
    {
        string goName = "target/model/";

        if (movenType == TargetModelType.line)
        {
            goName += "LineMoveBridle";
        }
        else if (movenType == TargetModelType.stand)
        {
            goName += "StandBridle";
        }
        else if (movenType == TargetModelType.olympics)
        {
            goName += "OlympicBridle";
        }
        else if (movenType == TargetModelType.circular)
        {
            goName += "CircularMoveBridle";
        }
        else if (movenType == TargetModelType.VerticalLine)
        {
            goName += "VerticalLineMoveBridle";
        }
        else if (movenType == TargetModelType.diamond)
        {
            goName += "DiamondMoveTarget";
        }
        else if (movenType == TargetModelType.SArc)
        {
            goName += "SArcMoveTarget";
        }
        else if (movenType == TargetModelType.Heart)
        {
            goName += "HeartMoveTarget";
        }
        else if (movenType == TargetModelType.Peach)
        {
            goName += "PeachMoveTarget";
        }
        else if (movenType == TargetModelType.baloon)
        {
            goName += "balloongroup";
        }
        else if (movenType == TargetModelType.gift)
        {
            goName += "lipinggroup";
        }
        else if (movenType == TargetModelType.bottlePlat)
        {
            goName += "bottlegroupPlat";
        }
        else if (movenType == TargetModelType.bottleMXN)
        {
            goName += "bottlegroupmxn";
        }
        else if (movenType == TargetModelType.lineObstacle)
        {
            goName += "DoorObstacle";
        }
        else if (movenType == TargetModelType.verticalObstacle)
        {
            goName += "VerticalObstacle1";
        }
        else if (movenType == TargetModelType.stationaryObstacle)
        {
            goName += "TargetObsta1";
        }
        else if (movenType == TargetModelType.simplePendulum)
        {
            goName += "PendulumClassic";
        }
        else if (movenType == TargetModelType.windmillRotation)
        {
            goName += "WindmillRotation";
        }
        else if (movenType == TargetModelType.peopleStand)
        {
            goName += "PeopleStand";
        }
        else if (movenType == TargetModelType.peopleMove)
        {
            goName += "PeopleMove";
        }
        else if (movenType == TargetModelType.peopleMoveFrame)
        {
            goName += "PeopleMoveFrame";
        }
        else if (movenType == TargetModelType.peopleWithRope)
        {
            goName += "PeopleWithRope";
        }
        else if (movenType == TargetModelType.peoplePendulumFrame)
        {
            goName += "PeoplePendulumFrame";
        }
        else if (movenType == TargetModelType.peopelLibra)
        {
            goName += "PeopelLibra";
        }
        else if (movenType == TargetModelType.peopleMoveVertical)
        {
            goName += "PeopleMoveVertical";
        }
        else if (movenType == TargetModelType.peopleSArcMoveTarget)
        {
            goName += "PeopleSArcMoveTarget";
        }
        else if (movenType == TargetModelType.peopleHeartMoveTarget)
        {
            goName += "PeopleHeartMoveTarget";
        }
        else if (movenType == TargetModelType.bearStand)
        {
            goName += "BearStand";
        }
        else if (movenType == TargetModelType.chicken)
        {
            goName += "Chicken";
        }
        else if (movenType == TargetModelType.rabbit)
        {
            goName += "Rabbit";
        }
        else if (movenType == TargetModelType.eagle)
        {
            goName += "eagle";
        }
        else if (movenType == TargetModelType.pig)
        {
            goName += "pig";
        }
        else if (movenType == TargetModelType.deer)
        {
            goName += "deer";
        }
        else if (movenType == TargetModelType.stone1)
        {
            goName += "stone1";
        }
        else if (movenType == TargetModelType.stone2)
        {
            goName += "stone2";
        }
        else if (movenType == TargetModelType.stone3)
        {
            goName += "stone3";
        }
        else if (movenType == TargetModelType.stone4)
        {
            goName += "stone4";
        }
        else if (movenType == TargetModelType.stone5)
        {
            goName += "stone5";
        }
        else if (movenType == TargetModelType.stone6)
        {
            goName += "stone6";
        }
        else if (movenType == TargetModelType.stone7)
        {
            goName += "stone7";
        }
        else if (movenType == TargetModelType.stoneArray1)
        {
            goName += "stoneArray1";
        }
        else if (movenType == TargetModelType.bingoStand)
        {
            goName += "BingoTarget";
        }
        else if (movenType == TargetModelType.watermelon)
        {
            goName += "watermelon";
        }
        else if (movenType == TargetModelType.apple)
        {
            goName += "apple";
        }
        else if (movenType == TargetModelType.pear)
        {
            goName += "pear";
        }
        else if (movenType == TargetModelType.pumpkin)
        {
            goName += "pumpkin";
        }
        else if (movenType == TargetModelType.watermelonWithShotRope)
        {
            goName += "watermelonShortRope";
        }
        else if (movenType == TargetModelType.appleWithShotRope)
        {
            goName += "appleWithShortRope";
        }
        else if (movenType == TargetModelType.pearWithShotRope)
        {
            goName += "pearWithShortRope";
        }
        else if (movenType == TargetModelType.pumpkinWithShotRope)
        {
            goName += "pumpkinWithShortRope";
        }
        else if (movenType == TargetModelType.fruitPeopleStandFrame)
        {
            goName += "FruitPeopleStandFrame";
        }
        else if (movenType == TargetModelType.fruitPeopleProtectHeadFrame)
        {
            goName += "FruitPeopleProtectHeadFrame";
        }
        else if (movenType == TargetModelType.woodenBarrel)
        {
            goName += "WoodenBarrel";
        }else if (movenType == TargetModelType.smallTarget)
        {
            goName += "SmallCircleTarget";
        }else if (movenType == TargetModelType.smallTargetFrame)
        {
            goName += "SmallTargetFrame";
        }
        else if (movenType == TargetModelType.parachuteClassic)
        {
            goName += "ParachuteClassic";
        }
        else if (movenType == TargetModelType.pendulumFruitFrame)
        {
            goName += "PendulumFrame";
        }
        else if (movenType == TargetModelType.watermelonWithLongRope)
        {
            goName += "WatermelonWithLongRope";
        }
        else if (movenType == TargetModelType.appleWithLongRope)
        {
            goName += "AppleWithLongRope";
        }
        else if (movenType == TargetModelType.pearWithLongRope)
        {
            goName += "pearWithLongRope";
        }
        else if (movenType == TargetModelType.pumpkinWithLongRope)
        {
            goName += "PumpkinWithLongRope";
        }
        else if (movenType == TargetModelType.warPeopleMove)
        {
            goName += "WarPeopleMove";
        }
        else if (movenType == TargetModelType.peopleMoveFrame2)
        {
            goName += "PeopleMoveFrame2";
        }
        else if (movenType == TargetModelType.warPeopleWithRope)
        {
            goName += "WarPeopleWithRope";
        }
        else if (movenType == TargetModelType.parachuteWarPeople)
        {
            goName += "ParachuteWarPeople";
        }
        else if (movenType == TargetModelType.warPeopleBastionFrame)
        {
            goName += "WarPeopleBastionFrame";
        }
        else if (movenType == TargetModelType.targetObsta1)
        {
            goName += "TargetObsta1";
        }
        else if (movenType == TargetModelType.simplePendulumObsta)
        {
            goName += "SimplePendulumObsta";
        }
        else if (movenType == TargetModelType.windmillObsta)
        {
            goName += "WindmillObsta";
        }
        else if (movenType == TargetModelType.doorObstacle)
        {
            goName += "DoorObstacle";
        }
        else if (movenType == TargetModelType.GGObstacle)
        {
            goName += "GGObstacle";
        }
        else if (movenType == TargetModelType.verticalObstacle2)
        {
            goName += "VerticalObstacle2";
        }
        else if (movenType == TargetModelType.box1)
        {
            goName += "Box1";
        }
        else if (movenType == TargetModelType.box2)
        {
            goName += "Box2";
        }
        else if (movenType == TargetModelType.smallTargetFrame2)
        {
            goName += "SmallTargetFrame2";
        }
        else if (movenType == TargetModelType.blueFireBallonClassic)
        {
            goName += "BlueFireBallonClassic";
        }
        else if (movenType == TargetModelType.greenFireBallonClassic)
        {
            goName += "GreenFireBallonClassic";
        }
        else if (movenType == TargetModelType.balanceFrame)
        {
            goName += "BalanceFrame";
        }
        else if (movenType == TargetModelType.classicWithShortRope)
        {
            goName += "ClassicWithShortRope";
        }
        else if (movenType == TargetModelType.windFrame)
        {
            goName += "WindFrame";
        }
        else if (movenType == TargetModelType.classicWithWood)
        {
            goName += "ClassicWithWood";
        }
        else if (movenType == TargetModelType.ThreeCircleObsta)
        {
            goName += "ThreeCircleObsta";
        }
        else
        {
            // Any type without a branch above, including enum values with no entry here, gets the
            // StandBridle model.
            goName += "StandBridle";
        }
        return goName;
    }

    /// <summary>
    /// Maps a composite target type to its resource path under target/composite/; nothing in this
    /// class calls it. Example: TargetType.towRowStand gives "target/composite/DoubleStandBridle".
    /// Several names are shortened forms, such as CmpDmndMoveTarget for diamond, and are used as
    /// they stand.
    /// </summary>
    public static string GetCompositeTargetName(TargetType movenType)
    {
        string goName = "target/composite/";

        if (movenType == TargetType.line)
        {
            goName += "LineMoveTarget";
        }
        else if (movenType == TargetType.stationary)
        {
            goName += "StandTarget";
        }
        else if (movenType == TargetType.olympics)
        {
            goName += "ClassicOlymTarget";
        }
        else if(movenType == TargetType.OlymOneTarget)
        {
            goName += "OlymOneTarget";
        }else if(movenType == TargetType.OneBlueFireBallonClassic)
        {
            goName += "OneBlueFireBallonClassic";
        }
        else if (movenType == TargetType.oneFireBallonFlutter)
        {
            goName += "OneFireBallonFlutter";
        }else if(movenType == TargetType.TowFireBallonFlutter)
        {
            goName += "TowFireBallonFlutter";
        }else if(movenType == TargetType.ThreeBlueFireBallonStand)
        {
            goName += "ThreeBlueFireBallonStand";
        }
        else if (movenType == TargetType.oneFireBallonMoveFar)
        {
            goName += "OneFireBallonMoveFar";
        }else if(movenType == TargetType.oneFireBallonMoveSqare)
        {
            goName += "OneFireBallonMoveSqare";
        }
        else if (movenType == TargetType.threeColumnStand)
        {
            goName += "ThreeColumnStand";
        }else if(movenType == TargetType.fiveColumnStand)
        {
            goName += "FiveColumnStand";
        }else if(movenType == TargetType.FiveBlueFireBallonStandRow)
        {
            goName += "FiveBlueFireBallonStandRow";
        }
        else if (movenType == TargetType.towBlueFireBallonStandRow)
        {
            goName += "TowBlueFireBallonStandRow";
        }
        else if (movenType == TargetType.doubleSArcMoveTarget)
        {
            goName += "DoubleSArcMoveTarget";
        }
        else if (movenType == TargetType.OneFireBallonMoveLine)
        {
            goName += "OneFireBallonMoveLine";
        }
        else if (movenType == TargetType.towFireBallonStand)
        {
            goName += "TowFireBallonStand";
        }
        else if (movenType == TargetType.towBalanceClassic)
        {
            goName += "TowBalanceClassic";
        }
        else if (movenType == TargetType.towWindClassic)
        {
            goName += "TowWindClassic";
        }
        else if (movenType == TargetType.FiveParachuteRushClassic)
        {
            goName += "FiveParachuteRushClassic";
        }
        else if (movenType == TargetType.circular)
        {
            goName += "CircularMoveTarget";
        }
        else if (movenType == TargetType.VerticalLine)
        {
            goName += "VerticalLineMoveTarget";
        }
        else if (movenType == TargetType.diamond)
        {
            goName += "CmpDmndMoveTarget";
        }
        else if (movenType == TargetType.SArc)
        {
            goName += "CmpSArcMoveTarget";
        }
        else if (movenType == TargetType.Heart)
        {
            goName += "CmpHrtMvTarget";
        }
        else if (movenType == TargetType.Peach)
        {
            goName += "CmpPchMvTarget";
        }
        else if (movenType == TargetType.baloon)
        {
            goName += "balloontarget";
        }
        else if (movenType == TargetType.gift)
        {
            goName += "lipingtarget";
        }
        else if (movenType == TargetType.bottlePlat)
        {
            goName += "bottlePlatTarget";
        }
        else if (movenType == TargetType.bottleMXN)
        {
            goName += "bottlepmxntarget";
        }
        else if (movenType == TargetType.lineObstacle)
        {
            goName += "LineBridleWithObsta2";
        }
        else if (movenType == TargetType.verticalObstacle)
        {
            goName += "VerticalBridleWithObsta1";
        }
        else if (movenType == TargetType.stationaryObstacle)
        {
            goName += "StandBridleWithObsta1";
        }
        else if (movenType == TargetType.towRowStand)
        {
            goName += "DoubleStandBridle";
        }
        else if (movenType == TargetType.towColumnStand)
        {
            goName += "TowColumnStand";
        }
        else if (movenType == TargetType.towRowOlympics)
        {
            goName += "TowOlymBridle";
        }
        else if (movenType == TargetType.pendulumClassic)
        {
            goName += "PndlmClsscTarget";
        }else if(movenType == TargetType.pndlmXClsscTarget)
        {
            goName += "PndlmXClsscTarget";
        }else if (movenType == TargetType.pndlmZClsscTarget)
        {
            goName += "PndlmZClsscTarget";
        }
        else if (movenType == TargetType.windmillClassic)
        {
            goName += "WindmillClsscTarget";
        }
        else if (movenType == TargetType.peopelStand)
        {
            goName += "PeopleStandTarget";
        }
        else if (movenType == TargetType.peopelMoveAroundZ)
        {
            goName += "PeopelMoveAroundZ";
        }
        else if (movenType == TargetType.peopelMoveAroundX)
        {
            goName += "PeopelMoveAroundX";
        }
        else if (movenType == TargetType.peopelRotateAroundX)
        {
            goName += "PeopelRotateAroundX";
        }
        else if (movenType == TargetType.fivePeopelRotateAroundX)
        {
            goName += "FivePeopelRotateAroundX";
        }
        else if (movenType == TargetType.peopelSimplePendulum)
        {
            goName += "PeopelSimplePendulum";
        }
        else if (movenType == TargetType.towPeopelLibra)
        {
            goName += "TowPeopelLibra";
        }
        else if (movenType == TargetType.peopelVertical)
        {
            goName += "PeopelVertical";
        }
        else if (movenType == TargetType.peopleSArcMove)
        {
            goName += "PeopleSArcMove";
        }
        else if (movenType == TargetType.peopelHeartMove)
        {
            goName += "PeopelHeartMove";
        }
        else if (movenType == TargetType.towPeopelMoveAroundZ)
        {
            goName += "TowPeopelMoveAroundZ";
        }
        else if (movenType == TargetType.bearStand)
        {
            goName += "BearStandTarget";
        }
        else if (movenType == TargetType.hunting1)
        {
            goName += "hunting1";
        }
        else if (movenType == TargetType.hunting2)
        {
            goName += "hunting2";
        }
        else if (movenType == TargetType.hunting3)
        {
            goName += "hunting3";
        }
        else if (movenType == TargetType.hunting4)
        {
            goName += "hunting4";
        }
        else if (movenType == TargetType.hunting5)
        {
            goName += "hunting5";
        }
        else if (movenType == TargetType.hunting6)
        {
            goName += "hunting6";
        }
        else if (movenType == TargetType.hunting7)
        {
            goName += "hunting7";
        }
        else if (movenType == TargetType.bingoStand)
        {
            goName += "BingoStandTarget";
        }
        else if (movenType == TargetType.bingoAllShow)
        {
            goName += "BingoAllShow";
        }
        else if (movenType == TargetType.bingoAllShowRandom)
        {
            goName += "BingoAllShowRandom";
        }
        else if (movenType == TargetType.bingoShow9)
        {
            goName += "BingoShow9";
        }
        else if (movenType == TargetType.bingoShow13)
        {
            goName += "BingoShow13";
        }
        else if (movenType == TargetType.bingoShow13Rotate)
        {
            goName += "BingoShow13Rotate";
        }
        else if (movenType == TargetType.bingoShow7Rotate)
        {
            goName += "BingoShow7Rotate";
        }
        else if (movenType == TargetType.BingoAllShowBanRandom)
        {
            goName += "BingoAllShowBanRandom";
        }
        else if (movenType == TargetType.bingoAllShowRotate)
        {
            goName += "BingoAllShowRotate";
        }
        else if (movenType == TargetType.peopelFruitStand1)
        {
            goName += "PeopelFruitStand1";
        }
        else if (movenType == TargetType.fiveStaticSmallTargets)
        {
            goName += "FiveStaticSmallTargets";
        }
        else if (movenType == TargetType.smallTargetsAtTower)
        {
            goName += "SmallTargetsAtTower";
        }
        else if (movenType == TargetType.smallTargetsAtTower1)
        {
            goName += "SmallTargetsAtTower1";
        }
        else if (movenType == TargetType.smallTargetsAtTower2)
        {
            goName += "SmallTargetsAtTower2";
        }
        else if (movenType == TargetType.courseTarget)
        {
            goName += "CourseTarget";
        }
        else if (movenType == TargetType.fiveRotateYSmallTargets)
        {
            goName += "FiveRotateYSmallTargets";
        }
        else if (movenType == TargetType.fiveRotateXSmallTargets)
        {
            goName += "FiveRotateXSmallTargets";
        }
        else if (movenType == TargetType.fiveRotateXAlternateSmallTargets)
        {
            goName += "FiveRotateXAlternateSmallTargets";
        }
        else if (movenType == TargetType.fiveLineSmallTargets)
        {
            goName += "FiveLineSmallTargets";
        }
        else if (movenType == TargetType.oneParachuteClassic)
        {
            goName += "OneParachuteClassic";
        }
        else if (movenType == TargetType.oneParachuteRushClassic)
        {
            goName += "OneParachuteRushClassic";
        }
        else if (movenType == TargetType.fiveParachuteClassic)
        {
            goName += "FiveParachuteClassic";
        }
        else if (movenType == TargetType.peopelFruitStand2)
        {
            goName += "PeopelFruitStand2";
        }
        else if (movenType == TargetType.peopelFruitStand3)
        {
            goName += "PeopelFruitStand3";
        }
        else if (movenType == TargetType.peopelFruitStand4)
        {
            goName += "PeopelFruitStand4";
        }
        else if (movenType == TargetType.peopelFruitStand5)
        {
            goName += "PeopelFruitStand5";
        }
        else if (movenType == TargetType.peopelFruitProtect1)
        {
            goName += "PeopelFruitProtect1";
        }
        else if (movenType == TargetType.peopelFruitProtect2)
        {
            goName += "PeopelFruitProtect2";
        }
        else if (movenType == TargetType.peopelFruitProtect3)
        {
            goName += "PeopelFruitProtect3";
        }
        else if (movenType == TargetType.barrellFruitStand)
        {
            goName += "BarrellFruitStand";
        }
        else if (movenType == TargetType.barrellFruitJumpLine)
        {
            goName += "BarrellFruitJumpLine";
        }
        else if (movenType == TargetType.barrellFruitJumpSwitch)
        {
            goName += "BarrellFruitJumpSwitch";
        }
        else if (movenType == TargetType.barrellFruitJumpAlternately)
        {
            goName += "BarrellFruitJumpAlternately";
        }
        else if (movenType == TargetType.barrellFruitJumpSlow)
        {
            goName += "BarrellFruitJumpSlow";
        }
        else if (movenType == TargetType.pendulumFruit1)
        {
            goName += "PendulumFruit1";
        }
        else if (movenType == TargetType.pendulumFruit2)
        {
            goName += "PendulumFruit2";
        }
        else if (movenType == TargetType.pendulumFruit3)
        {
            goName += "PendulumFruit3";
        }else if (movenType == TargetType.ThreePeopelFruitStand1)
        {
            goName += "ThreePeopelFruitStand1";
        }else if (movenType == TargetType.ThreePeopelFruitStand2)
        {
            goName += "ThreePeopelFruitStand2";
        }else if (movenType == TargetType.BarrellFruitStand2)
        {
            goName += "BarrellFruitStand2";
        }
        else if (movenType == TargetType.BarrellFruitStand3)
        {
            goName += "BarrellFruitStand3";
        }else if (movenType == TargetType.BarrellFruitGoRound)
        {
            goName += "BarrellFruitGoRound";
        }else if (movenType == TargetType.warPeopelStand)
        {
            goName += "WarPeopelStand";
        }
        else if (movenType == TargetType.fiveWarPeopelRotateAroundX)
        {
            goName += "FiveWarPeopelRotateAroundX";
        }
        else if (movenType == TargetType.towWarPeopelMoveAroundZ)
        {
            goName += "TowWarPeopelMoveAroundZ";
        }
        else if (movenType == TargetType.warPeopelMove1)
        {
            goName += "WarPeopelMove1";
        }
        else if (movenType == TargetType.warPeopelMove2)
        {
            goName += "WarPeopelMove2";
        }
        else if (movenType == TargetType.warPeopelMove3)
        {
            goName += "WarPeopelMove3";
        }
        else if (movenType == TargetType.warPeopleGoRound)
        {
            goName += "WarPeopleGoRound";
        }
        else if (movenType == TargetType.warPeopleHide1)
        {
            goName += "WarPeopleHide1";
        }
        else if (movenType == TargetType.warPeopelSimplePendulum)
        {
            goName += "WarPeopelSimplePendulum";
        }
        else if (movenType == TargetType.fiveParachuteWarPeople)
        {
            goName += "FiveParachuteWarPeople";
        }
        else if (movenType == TargetType.oneParachuteWarPeople)
        {
            goName += "OneParachuteWarPeople";
        }
        else if (movenType == TargetType.oneParachuteWarRushPeople)
        {
            goName += "OneParachuteWarRushPeople";
        }
        else if (movenType == TargetType.warPeopleBastion1)
        {
            goName += "WarPeopleBastion1";
        }
        else if (movenType == TargetType.warPeopleBastion2)
        {
            goName += "WarPeopleBastion2";
        }
        else if (movenType == TargetType.warPeopleBastion3)
        {
            goName += "WarPeopleBastion3";
        }
        else if (movenType == TargetType.warPeopleBastion4)
        {
            goName += "WarPeopleBastion4";
        }
        else if(movenType == TargetType.standBridleWithObsta2)
        {
            goName += "StandBridleWithObsta2";
        }
        else if (movenType == TargetType.lineThreeCircleTarget)
        {
            goName += "LineThreeCircleTarget";
        }
        else if (movenType == TargetType.DoubleVerticalLineBridle)
        {
            goName += "DoubleVerticalLineBridle";
        }
        else if (movenType == TargetType.DoubleLineBridle)
        {
            goName += "DoubleLineBridle";
        }
        else if (movenType == TargetType.DoubleCircleBridle)
        {
            goName += "DoubleCircleBridle";
        }
        else if (movenType == TargetType.DoubleDiamondBridle)
        {
            goName += "DoubleDiamondBridle";
        }
        else if (movenType == TargetType.DoubleHeartBridle)
        {
            goName += "DoubleHeartBridle";
        }
        else if (movenType == TargetType.DoublePeachBridle)
        {
            goName += "DoublePeachBridle";
        }
        else if (movenType == TargetType.standBridleWithObsta3)
        {
            goName += "StandBridleWithObsta3";
        }
        else if (movenType == TargetType.lineBridleWithObsta1)
        {
            goName += "LineBridleWithObsta1";
        }
        else if (movenType == TargetType.verticalBridleWithObsta2)
        {
            goName += "VerticalBridleWithObsta2";
        }
        else if (movenType == TargetType.stoneFruitStand)
        {
            goName += "StoneFruitStand";
        }
        else if (movenType == TargetType.stoneFruitStand2)
        {
            goName += "StoneFruitStand2";
        }
        else if (movenType == TargetType.barrellFruitArrayStand)
        {
            goName += "BarrellFruitArrayStand";
        }
        else if (movenType == TargetType.barrellFruitArrayRotate)
        {
            goName += "BarrellFruitArrayRotate";
        }
        else if (movenType == TargetType.barrellFruitArrayRotate2)
        {
            goName += "BarrellFruitArrayRotate2";
        }
        else
        {
            // Unknown types fall back to "target/composite/StandBridle", whereas
            // TargetType.stationary maps to StandTarget in the same folder.
            goName += "StandBridle";
        }
        return goName;
    }

    /// <summary>
    /// Bridle object of the main entry; subclasses can override it to point elsewhere.
    /// </summary>
    public virtual GameObject GetCurBridle()
    {
        return GetTargetObj(mainTargetIndex);
    }

    /// <summary>
    /// There is no second bridle in this base class, so callers get null.
    /// </summary>
    public virtual GameObject GetOtherBridle()
    {
        return null;
    }

    /// <summary>
    /// Returns true as soon as one entry is both valid and live, and false for an empty list.
    /// Entries removed from the lists are not seen at all, while entries only marked dead by
    /// SetLifeOver fail the isLive test.
    /// </summary>
    public bool HasValidTargetLeft()
    {
        for (int i = 0; i < targetParamlist.Count; i++)
        {
            if (targetParamlist[i].isValid && targetParamlist[i].isLive)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Takes a TargetParam.Index, not a list position, and checks only the first entry with that
    /// Index, comparing its bridle's hitCount with the param's lifeCycle. Example: lifeCycle 3 with
    /// hitCount 3 ends the target, while hitCount 2 returns false and changes nothing. An Index
    /// with no entry also returns false.
    /// </summary>
    public virtual bool CheckOverBridleLife(int paramIndex)
    {
        bool isTargetOver = false;
        bool OnlyOnce = false;
        for (int i = 0; i < targetParamlist.Count; i++)
        {
            if (targetParamlist[i].Index == paramIndex)
            {
                // The BridleManager is read from the bridle object, which for pivot models sits
                // under movepivot.
                BridleManager targetManager = GetTargetObj(i).transform.GetComponent<BridleManager>();
                if (targetManager.hitCount >= targetParamlist[i].lifeCycle)
                {
                    isTargetOver = true;
                    // isLive is cleared before removal, so the param, which stays on its slot
                    // child, reads as dead wherever it is still referenced.
                    targetParamlist[i].isLive = false;
                    OnlyOnce = targetParamlist[i].isLifeOnlyOnce;
                    // Both lists lose position i together and stay aligned; later positions shift
                    // down by one.
                    targetList.RemoveAt(i);
                    targetParamlist.RemoveAt(i);
                    // The object is not destroyed here but through the bridle's delayed destroy,
                    // run as a coroutine on this component, so it stops if this group is disabled
                    // or destroyed first.
                    StartCoroutine(targetManager.DestroySelfDelay(1.5f));
                    // Stops after the first removal, because positions after i have shifted and
                    // continuing the loop would skip an entry.
                    break;
                }
            }
        }
        // After a removal with isLifeOnlyOnce set, the group either picks a new main target or,
        // when nothing is left, calls GameControl.GoWaitContinue. Without that flag only a new
        // main target is chosen, even when the lists are now empty.
        if (isTargetOver)
        {
            if (OnlyOnce)
            {
                if (targetList.Count > 0)
                {
                    ResetMainTarget();
                }
                else
                {
                    gameControl.GoWaitContinue();
                }
            }
            else
            {
                ResetMainTarget();
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Points mainTargetIndex at the first list position whose entry is valid and live. If no entry
    /// qualifies, an empty list included, the index keeps its previous value. It is called after
    /// removals because they shift positions and the old index may now name a different entry.
    /// </summary>
    public void ResetMainTarget()
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetParamlist[i].isValid && targetParamlist[i].isLive)
            {
                mainTargetIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// Pauses the group's own movement, if any, then the movement of each entry whose param has
    /// isMove set. ResumeTargetsMove is the matching call and walks the same set.
    /// </summary>
    public void PauseTargetsMove()
    {
        if (selfMovement != null)
        {
            selfMovement.PauseMove();
        }
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetParamlist[i].isMove)
            {
                GetTargetMovement(i).PauseMove();
            }
        }
    }
    /// <summary>
    /// Mirror of PauseTargetsMove; entries added or removed between the two calls change which
    /// movements get resumed.
    /// </summary>
    public void ResumeTargetsMove()
    {
        if (selfMovement != null)
        {
            selfMovement.ResumeMove();
        }
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetParamlist[i].isMove)
            {
                GetTargetMovement(i).ResumeMove();
            }
        }
    }

    /// <summary>
    /// Pauses each moving entry in its wait-for-restore mode. Unlike PauseTargetsMove it leaves the
    /// group's own movement alone; RestoreMove is the matching call.
    /// </summary>
    public void PauseMoveWaitRestore()
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetParamlist[i].isMove)
            {
                GetTargetMovement(i).PauseMoveWaitRestore();
            }
        }
    }

    /// <summary>
    /// Calls MoveBrildeToRestore on the movement of each entry with isMove set, again leaving
    /// selfMovement alone.
    /// </summary>
    public void RestoreMove()
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetParamlist[i].isMove)
            {
                GetTargetMovement(i).MoveBrildeToRestore();
            }
        }
    }

    /// <summary>
    /// Access by list position, not by TargetParam.Index; positions shift after removals.
    /// </summary>
    public TargetParam GetTargetParam(int index)
    {
        return targetParamlist[index];
    }

    /// <summary>
    /// Number of entries still in the lists; entries only marked dead stay counted until they are
    /// removed.
    /// </summary>
    public int GetTargetParamsCount()
    {
        return targetParamlist.Count;
    }

    /// <summary>
    /// Param of the main entry; mainTargetIndex must lie inside the lists.
    /// </summary>
    public TargetParam GetMainTargetParam()
    {
        return targetParamlist[mainTargetIndex];
    }

    /// <summary>
    /// Group-level move flag from the CompositeTargetsManger, not the per-target isMove flags.
    /// </summary>
    public bool IsMoveTarget()
    {
        return targetsManger.isMove;
    }

    /// <summary>
    /// Decides from the current level's bridleMoveType, not from this group's family field: baloon,
    /// gift, bottlePlat and bottleMXN count as special. These are the same four types that
    /// GetTargetFamily puts in TargetFamily.special.
    /// </summary>
    public virtual bool IsSpecialTarget()
    {
        GameLevData curData = GameDataManager.GetGameLevData();
        if (curData.bridleMoveType == TargetType.baloon ||
            curData.bridleMoveType == TargetType.gift ||
            curData.bridleMoveType == TargetType.bottlePlat ||
            curData.bridleMoveType == TargetType.bottleMXN)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only when the family field is TargetFamily.fruit.
    /// </summary>
    public virtual bool IsFruitTarget()
    {
        if(family == TargetFamily.fruit)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Empty here, a hook for subclasses; ResetAllTargets is the method that actually rebuilds the
    /// group.
    /// </summary>
    public virtual void ResetTargets()
    {

    }

    /// <summary>
    /// Marks the first entry with the given TargetParam.Index as dead without removing it or its
    /// object. It stays in the lists and in GetTargetParamsCount, but HasValidTargetLeft,
    /// ResetMainTarget and CheckTargetNeedReset skip it. A rebuild through CreateChildTargets marks
    /// it live again.
    /// </summary>
    public void SetLifeOver(int paramIndex)
    {
        for (int i = 0; i < targetParamlist.Count; i++)
        {
            if (targetParamlist[i].Index == paramIndex)
            {
                targetParamlist[i].isLive = false;
                break;
            }
        }
    }

    /// <summary>
    /// Drops the first entry with the given TargetParam.Index from both lists at once, keeping them
    /// aligned; an unknown Index changes nothing. The spawned object is not destroyed and
    /// mainTargetIndex is not adjusted, which is why RemoveLifeOutTarget calls ResetMainTarget
    /// right after.
    /// </summary>
    public void RemoveTarget(int paramIndex)
    {
        for (int i = 0; i < targetParamlist.Count; i++)
        {
            if (targetParamlist[i].Index == paramIndex)
            {
                targetList.RemoveAt(i);
                targetParamlist.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Spawns one extra target for a given param under the slot named from its Index: Index 2 goes
    /// under "target3". It is marked live, passed to the same spawn path with shoot index 0, and
    /// added at the end of both lists, so its list position need not equal its Index.
    /// </summary>
    public virtual void CreateOneNewTarget(TargetParam param)
    {
        GameObject targetsRoot = transform.gameObject;
        string name = "target" + (param.Index + 1).ToString();
        Transform parent = targetsRoot.transform.Find(name);
        param.isLive = true;
        CreateOneChildTarget(param, parent, 0);
    }

    /// <summary>
    /// Takes a list position, since it goes through GetTargetObj. Returns a random child position
    /// within the bridle's aiinpoints group; the int form of Random.Range excludes its upper bound,
    /// so with 4 points the result is 0 to 3.
    /// </summary>
    public int GetInPointIndexRandom(int pramIndex)
    {
        Transform aiInPoints = GetTargetObj(pramIndex).transform.Find("aiinpoints").transform;
        return UnityEngine.Random.Range(0, aiInPoints.childCount);
    }

    /// <summary>
    /// Same as GetInPointIndexRandom, for the aioutpoints group.
    /// </summary>
    public int GetOutPointIndexRandom(int pramIndex)
    {
        Transform aiOutPoints = GetTargetObj(pramIndex).transform.Find("aioutpoints").transform;
        return UnityEngine.Random.Range(0, aiOutPoints.childCount);
    }

    /// <summary>
    /// Returns the world position of one child of the bridle at list position pramIndex. inOrOut 0
    /// picks the aiinpoints group and any other value picks aioutpoints; index is a child position
    /// in that group, such as one returned by the two random pickers above.
    /// </summary>
    public Vector3 GetHitPointPoints(int pramIndex, int inOrOut, int index)
    {
        Transform aiPoints = null;
        if (inOrOut == 0)
        {
            aiPoints = GetTargetObj(pramIndex).transform.Find("aiinpoints").transform;
        }
        else
        {
            aiPoints = GetTargetObj(pramIndex).transform.Find("aioutpoints").transform;
        }
        // GetChild throws when index is outside the group's child count.
        return aiPoints.GetChild(index).position;
    }

    /// <summary>
    /// World position of the slot named from the Index, not of the spawned model or its bridle:
    /// paramIndex 0 reads the child "target1".
    /// </summary>
    public Vector3 GetTargetRefPos(int paramIndex)
    {
        string name = "target" + (paramIndex + 1).ToString();
        Transform tar = this.transform.Find(name);
        return tar.position;
    }

    /// <summary>
    /// Does nothing and returns false unless isResetWhenNoValidTarget is set. Then, when no entry
    /// is both valid and live, it rebuilds the group with ResetAllTargets and returns true,
    /// otherwise false. Example: two entries, one marked dead and one with isValid false, trigger a
    /// rebuild; an empty list triggers one too.
    /// </summary>
    public bool CheckTargetNeedReset()
    {
        if (isResetWhenNoValidTarget)
        {
            bool isHasTarget = false;
            for (int i = 0; i < targetParamlist.Count; i++)
            {
                if (targetParamlist[i].isValid && targetParamlist[i].isLive)
                {
                    isHasTarget = true;
                    break;
                }
            }
            if (!isHasTarget)
            {
                // The rebuild runs before the return, so a true result means the group has already
                // been rebuilt.
                ResetAllTargets();
            }
            return !isHasTarget;
        }
        return false;
    }

    /// <summary>
    /// Groups composite target types into families; any type not listed here falls to classic. The
    /// special group holds the same four types that IsSpecialTarget tests. Example: hunting3 gives
    /// animal and barrellFruitJumpSlow gives fruit.
    /// </summary>
    public static TargetFamily GetTargetFamily(TargetType type)
    {
        switch (type)
        {
            case TargetType.stationary:
            case TargetType.line:
            case TargetType.olympics:
            case TargetType.circular:
            case TargetType.diamond:
            case TargetType.VerticalLine:
            case TargetType.SArc:
            case TargetType.Heart:
            case TargetType.Peach:
            case TargetType.lineObstacle:
            case TargetType.verticalObstacle:
            case TargetType.stationaryObstacle:
            case TargetType.towRowStand:
            case TargetType.towColumnStand:
            case TargetType.towRowOlympics:
            case TargetType.pendulumClassic:
            case TargetType.windmillClassic:
            case TargetType.oneParachuteClassic:
            case TargetType.fiveParachuteClassic:
            case TargetType.standBridleWithObsta2:
            case TargetType.standBridleWithObsta3:
            case TargetType.lineBridleWithObsta1:
            case TargetType.verticalBridleWithObsta2:
            case TargetType.courseTarget:
            case TargetType.OlymOneTarget:
            case TargetType.OneBlueFireBallonClassic:
            case TargetType.oneFireBallonFlutter:
            case TargetType.TowFireBallonFlutter:
            case TargetType.ThreeBlueFireBallonStand:
            case TargetType.FiveBlueFireBallonStandRow:
            case TargetType.OneFireBallonMoveLine:
            case TargetType.FiveParachuteRushClassic:
            case TargetType.towFireBallonStand:
            case TargetType.towBalanceClassic:
            case TargetType.towWindClassic:
            case TargetType.oneFireBallonMoveFar:
            case TargetType.oneFireBallonMoveSqare:
            case TargetType.threeColumnStand:
            case TargetType.fiveColumnStand:
            case TargetType.oneParachuteRushClassic:
            case TargetType.towBlueFireBallonStandRow:
            case TargetType.doubleSArcMoveTarget:
            case TargetType.pndlmXClsscTarget:
            case TargetType.pndlmZClsscTarget:
            case TargetType.lineThreeCircleTarget:
            case TargetType.DoubleVerticalLineBridle:
            case TargetType.DoubleLineBridle:
            case TargetType.DoubleCircleBridle:
            case TargetType.DoubleDiamondBridle:
            case TargetType.DoubleHeartBridle:
            case TargetType.DoublePeachBridle:
                return TargetFamily.classic;
            case TargetType.baloon:
            case TargetType.gift:
            case TargetType.bottlePlat:
            case TargetType.bottleMXN:
                return TargetFamily.special;
            case TargetType.bearStand:
            case TargetType.fiveStaticSmallTargets:
            case TargetType.fiveRotateYSmallTargets:
            case TargetType.fiveRotateXSmallTargets:
            case TargetType.fiveRotateXAlternateSmallTargets:
            case TargetType.fiveLineSmallTargets:
            case TargetType.hunting1:
            case TargetType.hunting2:
            case TargetType.hunting3:
            case TargetType.hunting4:
            case TargetType.hunting5:
            case TargetType.hunting6:
            case TargetType.hunting7:
            case TargetType.towWarPeopelMoveAroundZ:
            case TargetType.smallTargetsAtTower:
            case TargetType.smallTargetsAtTower1:
            case TargetType.smallTargetsAtTower2:
                return TargetFamily.animal;
            case TargetType.warPeopelStand:
            case TargetType.fiveWarPeopelRotateAroundX:
            case TargetType.warPeopelMove1:
            case TargetType.warPeopelMove2:
            case TargetType.warPeopelMove3:
            case TargetType.warPeopelSimplePendulum:
            case TargetType.fiveParachuteWarPeople:
            case TargetType.oneParachuteWarPeople:
            case TargetType.warPeopleBastion1:
            case TargetType.warPeopleBastion2:
            case TargetType.warPeopleBastion3:
            case TargetType.warPeopleBastion4:
            case TargetType.warPeopleGoRound:
            case TargetType.warPeopleHide1:
            case TargetType.oneParachuteWarRushPeople:
                return TargetFamily.warPeople;
            case TargetType.bingoStand:
            case TargetType.bingoAllShow:
            case TargetType.bingoAllShowRandom:
            case TargetType.bingoShow9:
            case TargetType.bingoShow13:
            case TargetType.bingoShow13Rotate:
            case TargetType.bingoShow7Rotate:
            case TargetType.bingoAllShowRotate:
            case TargetType.BingoAllShowBanRandom:
                return TargetFamily.bingo;
            case TargetType.peopelFruitStand1:
            case TargetType.peopelFruitStand2:
            case TargetType.peopelFruitStand3:
            case TargetType.peopelFruitStand4:
            case TargetType.peopelFruitStand5:
            case TargetType.peopelFruitProtect1:
            case TargetType.peopelFruitProtect2:
            case TargetType.peopelFruitProtect3:
            case TargetType.barrellFruitStand:
            case TargetType.barrellFruitJumpLine:
            case TargetType.barrellFruitJumpSwitch:
            case TargetType.barrellFruitJumpAlternately:
            case TargetType.pendulumFruit1:
            case TargetType.pendulumFruit2:
            case TargetType.pendulumFruit3:
            case TargetType.stoneFruitStand:
            case TargetType.stoneFruitStand2:
            case TargetType.barrellFruitArrayStand:
            case TargetType.barrellFruitArrayRotate:
            case TargetType.barrellFruitArrayRotate2:
            case TargetType.ThreePeopelFruitStand1:
            case TargetType.ThreePeopelFruitStand2:
            case TargetType.BarrellFruitStand2:
            case TargetType.BarrellFruitStand3:
            case TargetType.BarrellFruitGoRound:
            case TargetType.barrellFruitJumpSlow:
                return TargetFamily.fruit;
            case TargetType.peopelStand:
            case TargetType.peopelMoveAroundZ:
            case TargetType.peopelMoveAroundX:
            case TargetType.peopelRotateAroundX:
            case TargetType.fivePeopelRotateAroundX:
            case TargetType.towPeopelMoveAroundZ:
            case TargetType.peopelSimplePendulum:
            case TargetType.towPeopelLibra:
            case TargetType.peopelVertical:
            case TargetType.peopleSArcMove:
            case TargetType.peopelHeartMove:
                return TargetFamily.people;
            default:
                return TargetFamily.classic;
        }
    }

    /// <summary>
    /// Takes a TargetParam.Index. Removes that entry from the lists without destroying its object
    /// and picks a new main target. It then asks GameControl to reset its current bridle while
    /// targets remain, or calls GoWaitContinue when the lists are empty. The count is checked after
    /// the removal, so removing the last entry leads to GoWaitContinue.
    /// </summary>
    public void RemoveLifeOutTarget(int targetIndex)
    {
        RemoveTarget(targetIndex);
        ResetMainTarget();
        if(targetList.Count > 0)
        {
            gameControl.ResetCurBridle();
        }
        else
        {
            gameControl.GoWaitContinue();
        }
    }

}
