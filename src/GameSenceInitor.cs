/*
 * Bootstraps a gameplay scene: on Awake it picks and spawns the controller prefab for the current
 * game mode and starts that scene's background music. When the test flag is set and nothing has
 * been initialised yet, it first runs the whole startup chain itself: config reading, resource and
 * SDK setup, local data loading, manager initialisation, network setup and post-init checks, in
 * that order. It then copies the inspector's mode and level into the static data managers. It also
 * exposes the shooter list by index and two helpers that roll random target movement types.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//这是个功能类，并不是管理类，所以没有纳入GameSceneMrg范围
using Random = UnityEngine.Random;

public class GameSenceInitor : MonoBehaviour
{
    //开发测试用
    public bool isTest;
    /// <summary>
    /// Only consulted in the test path: LoadingDataForTest copies it into GameDataManager.gameMode,
    /// which InitGameController and GetSenceId actually read.
    /// </summary>
    public GameMode gamemode;
    /// <summary>
    /// In mission mode this is 1-based, because it is stored as curIndex = level - 1; other modes
    /// store it unchanged.
    /// </summary>
    public int level;

    public GameObject gameController;
    //砲台相关
    public List<GameObject> shooters;

    public GameObject gameInfo;
    public GameObject scene;

    //缰绳下标，值和玩家数量对应
    public int bridleIndex;

    //游戏逻辑场景，管理所有必要物体和UI
    public GameObject gameSence;

    // Use this for initialization
    void Awake()
    {
        // In test mode the data and a UiCvsManager must exist before InitGameController runs,
        // since the controller prefab and the BGM lookup read those managers.
        if (isTest)
        {
            LoadingDataForTest();

            // Adding and registering the component happens even when LoadingDataForTest skipped
            // its body because the game was already initialised.
            UiCvsManager uiCvsManager = gameObject.AddComponent<UiCvsManager>();
            UIBaseManager.SetCvsManager(uiCvsManager);
        }
        // Runs in both test and normal starts, so gameController is always chosen from
        // GameDataManager.gameMode and not from the inspector field.
        InitGameController();

        //播放背景音乐
        MusicManager.StopMusic();
        // Stopping first keeps the previous scene's track from overlapping the new BGM chosen by
        // scene id.
        MusicManager.PlayBGM(GetSenceId());
    }

    public void InitGameController()
    {
        // Each mode maps to one prefab under core/. A mode with no branch leaves gameController at
        // whatever the inspector assigned.
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            gameController = ResourceManager.CreateGameObjFullPath(ResourceManager.pathGamePref + "core/ClassicController");
        }
        else if (GameDataManager.gameMode == GameMode.train)
        {
            gameController = ResourceManager.CreateGameObjFullPath(ResourceManager.pathGamePref + "core/GameController");
        }
        else if (GameDataManager.gameMode == GameMode.mission)
        {
            gameController = ResourceManager.CreateGameObjFullPath(ResourceManager.pathGamePref + "core/MissionController");
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            gameController = ResourceManager.CreateGameObjFullPath(ResourceManager.pathGamePref + "core/RushController");
        }
        else if(GameDataManager.gameMode == GameMode.course)
        {
            gameController = ResourceManager.CreateGameObjFullPath(ResourceManager.pathGamePref + "core/CourseController");
        }
        else if(GameDataManager.gameMode == GameMode.drawPrize)
        {
            gameController = ResourceManager.CreateGameObjFullPath(ResourceManager.pathGamePref + "core/PrizeController");
        }
        else if(GameDataManager.gameMode == GameMode.round)
        {
            gameController = ResourceManager.CreateGameObjFullPath(ResourceManager.pathGamePref + "core/RoundController");
        }
    }

    /// <summary>
    /// 获取砲台
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    public GameObject GetShooter(int idx = 0)
    {
        // There is no bounds check, so an index outside shooters throws.
        return shooters[idx];
    }
    
    public ShooterManager GetShooterManager(int idx = 0)
    {
        return shooters[idx].GetComponent<ShooterManager>();
    }

    /// <summary>
    /// Classic, rush and round take the scene id from their own level data, and course is fixed at
    /// 1. All other modes, such as train, mission and drawPrize, fall through to GameDataManager's
    /// level data.
    /// </summary>
    private int GetSenceId()
    {
        if(GameDataManager.gameMode == GameMode.classicsolo)
        {
            return ClassicDataManager.GetCurClassicLevelData().scene;
        }
        else if(GameDataManager.gameMode == GameMode.rush)
        {
            return RushDataManager.GetCurRushLevelData().scene;
        }
        else if(GameDataManager.gameMode == GameMode.course)
        {
            return 1;
        }else if(GameDataManager.gameMode == GameMode.round)
        {
            return RoundDataManager.GetCurRoundLevelData().scene;
        }
        return GameDataManager.GetGameLevData().scene;
    }

    public TargetType GeneralTypeRandomForLowLev()
    {
        // The integer overload excludes the upper bound, so t is 0 to 3, each with a one-in-four
        // chance.
        int t = Random.Range(0, 4);
        if(t == 0)
        {
            return TargetType.line;
        }
        else if(t == 1)
        {
            return TargetType.VerticalLine;
        }
        else if(t == 2)
        {
            return TargetType.diamond;
        }
        else
        {
            return TargetType.stationary;
        }
    }
    public TargetType GeneralTypeRandom()
    {
        // The +1 makes moveTypeCount itself reachable; if moveTypeCount were 5, values 0 to 5
        // could be cast.
        TargetType t = (TargetType)Random.Range(0, TargetMovement.moveTypeCount + 1);
        // Any rolled type that is not a common mover is replaced by line, so line is picked more
        // often than the other types.
        if (!TargetMovement.IsCommonMoveTarget(t))
        {
            t = TargetType.line;
        }
        return t;
    }
    private void LoadingDataForTest()
    {
        // The guard makes test bootstrapping happen once per process; later scene loads find
        // isGameInit true and skip all of it.
        if (!GameDataManager.isGameInit)
        {
            // Cleared so later reads of isTest see a normal run; the current Awake has already
            // passed its check.
            isTest = false;
            GameConfig.isOnline = false;
            //初始化随机数
            UnityEngine.Random.InitState((Int32)(System.DateTime.Now.ToUniversalTime().ToBinary()));
            //1：读配置
            ReadConf();
            //1.5:数据预加载
            MusicManager.InitSoundInfo();
            // Each step depends on the ones before it: configs are read before local saves are
            // loaded, managers are initialised after both, and CheckAfterInit runs last.
            InitRes();
            InitSDK();
            //2：读取本地数据
            LoadLocalData();
            // Requested after local data is loaded, so the IAP instance has its saved state before
            // the store list arrives.
            GameSDKManager.GetInstance().RequestIapList();
            //3:初始化数据管理类
            InitDataManager();
            //4: 联机
            NetManager.GetInstance().Init();
            //5:数据后检查
            CheckAfterInit();

            // Both flags are set before the mode switch, so the per-mode resets below run against
            // initialised data.
            GameDataManager.isGameInit = true;
            GameDataManager.isGameDataPrepare = true;
            Debug.Log("isGameInit end");
            if (gamemode == GameMode.train)
            {
                GameDataManager.curTrainLevel = level;
                GameDataManager.gameMode = GameMode.train;
                // Train and mission both clear the target data after setting their level, so
                // targets are rebuilt for the chosen level.
                GameLevTargetManager.ResetTargetData();
            }
            else if (gamemode == GameMode.mission)
            {
                GameDataManager.gameMode = GameMode.mission;
                // Converts the 1-based inspector level into a 0-based index; level 1 becomes
                // curIndex 0.
                MissionDataManager.curIndex = level - 1;
                GameLevTargetManager.ResetTargetData();
            }
            else if(gamemode== GameMode.classicsolo)
            {
                GameDataManager.gameMode = GameMode.classicsolo;
                ClassicDataManager.curLevel = level;
            }
            else if(gamemode == GameMode.rush)
            {
                GameDataManager.gameMode = GameMode.rush;
                RushDataManager.curLevel = level;
            }
            else if(gamemode == GameMode.drawPrize)
            {
                GameDataManager.gameMode = GameMode.drawPrize;
                PrizeDataManager.ResetPrizeGameData();
            }
            else if(gamemode == GameMode.round)
            {
                GameDataManager.gameMode = GameMode.round;
                RoundDataManager.curLevel = level;
            }
        }
    }

    public void ResetShooters()
    {
        for(int i = 0; i < shooters.Count; i++)
        {
            // The shooter's list position is passed as its index, so shooters[0] prepares as 0,
            // shooters[1] as 1, and so on.
            shooters[i].GetComponent<ShooterManager>().NewRoundPrepare(i);
        }
    }
    
    public void ResetShooter(int index)
    {
        // Same as one iteration of ResetShooters; index must be valid for shooters.
        shooters[index].GetComponent<ShooterManager>().NewRoundPrepare(index);
    }

    /// <summary>
    /// 读配置文件
    /// </summary>
    private void ReadConf()
    {
        // Descriptions are initialised before any other config reader runs.
        DescManager.GetInstance().Init();
        GameDataManager.ReadConf();
        EquipDataManager.ReadConf();
        GameSDKManager.GetInstance().GetIapIns().ReadConf();
        DailyDataManager.ReadConf();
        AchievementDataManager.ReadConf();
        SpecicalTargetsData.InitData();
        ClassicDataManager.ReadConf();
        RushDataManager.ReadConf();
        RoundDataManager.ReadConf();
        HeadManager.ReadConf();
        //联赛配置
        LeagueLevDataManager.GetInstance().ReadConf();
        //宝箱配置
        GameChestDataManager.GetInstance().ReadConf();
        //大礼包配置
        AdvGiftDataManager.GetInstance().ReadConf();
        //过关模式
        GameCourseDataManager.ReadConf();

        //转盘系统配置
        LucySpinDataManager.GetInstance().ReadConf();
    }

    private void InitRes()
    {
        //砲台相关这里没有预加载，但如后期需要处理，需要考虑贴图，序列帧的加载方式和引用
        SpriteFrameManager.PreLoadSpriteFrames();
    }

    private void InitSDK()
    {
        GameSDKManager.GetInstance().Init();
    }
    /// <summary>
    /// 读取本地数据
    /// </summary>
    private void LoadLocalData()
    {
        // Order matters: base game data comes first, then country data, then each mode's saves.
        // PopDataManager loads its data before its Init. TimeManager is initialised last.
        GameDataManager.LoadLocalData();
        CountryManager.LoadLocalData();
        GameDataManager.LoadTrainData();
        ClassicDataManager.InitClassicData();
        RushDataManager.LoadRushData();
        RoundDataManager.InitRoundDatas();
        GameDataManager.LoadMultiTrophy();
        GameSDKManager.GetInstance().GetIapIns().InitLocalData();
        CountryManager.InitCountry();
        RobotManager.Init();
        AchievementDataManager.LoadLocalData();
        HeadManager.ReadLocalData();
        LeagueLevDataManager.GetInstance().InitData();
        EquipDataManager.LoadLocalData();
        GameChestDataManager.GetInstance().LoadLocalData();
        AdvGiftDataManager.GetInstance().LoadLocalData();
        GameCourseDataManager.InitGameCourseData();
        LucySpinDataManager.GetInstance().LoadLocalData();
        PopDataManager.GetInstance().LoadLocalData();
        PopDataManager.GetInstance().Init();
        NetManager.GetInstance().LoadLocalData();

        TimeManager.GetInstance().Init();
    }
    private void InitDataManager()
    {
        // Runs after LoadLocalData, so each manager initialises from data already restored from
        // local storage.
        GameDataManager.Init();
        RushDataManager.Init();
        ClassicDataManager.Init();
        RoundDataManager.Init();
        HeadManager.Init();
        EquipDataManager.Init();
        GameChestDataManager.GetInstance().Init();
        AdvGiftDataManager.GetInstance().Init();
        CDManager.InitCD();
        DailyDataManager.Init();
        AchievementDataManager.init();
    }

    /// <summary>
    /// 本地数据 依赖其他数据的初始化
    /// </summary>
    private void CheckAfterInit()
    {
        // Runs after every manager's Init, so each check can read state set up by the others.
        CDManager.CheckAfterInit();
        GameChestDataManager.GetInstance().CheckAfterInit();
        AdvGiftDataManager.GetInstance().CheckAfterInit();
        DailyDataManager.CheckAfterInit();
        LeagueLevDataManager.GetInstance().CheckAfterInit();
        GameSDKManager.GetInstance().GetIapIns().CheckAfterInit();
        PopDataManager.GetInstance().CheckAfterInit();
        NetManager.GetInstance().CheckAfterInit();
    }
}
