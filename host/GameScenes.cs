// The scene table: for each scene name the code loads, the root objects and scripts the engine would start there
// and that the code looks up by name. Each entry is "path: types": the first path part is a root object, "a/b" a
// named child; a path ending in "!" is built inactive. Lines run in order, so a script's fields that the scene
// would wire (a component of the same hierarchy, or an object of the field's name) find what the lines above made.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class GameScenes
{
    // The scene the engine opens first (its name is not in the code).
    public const string First = "Splash";

    // The names SceneOperator.GetGameSceneName gives for scene ids 1 to 9.
    public static readonly string[] GameSceneNames =
    {
        "SpringparkScene", "Urban", "TrainCenterScene", "Sandy beach", "OlympicsCenter", "Field",
        "AutumnparkScene", "WinterparkScene", "SummerparkScene",
    };

    static readonly (string, Type[])[] Splash =
    {
        ("Canvas", T(typeof(Canvas))),
        ("Canvas/Splush", T(typeof(Image))),
        ("Canvas/GameSplush", T(typeof(GameSplush))),
    };

    static readonly (string, Type[])[] Loading =
    {
        ("Canvas", T(typeof(Canvas), typeof(CanvasScaler))),
        ("Canvas/palNative", T(typeof(Image))),
        ("Canvas/Loading/imgLoading", T(typeof(Image), typeof(SpriteAnimation))),
        ("Canvas/Loading", T(typeof(NetProcFlow), typeof(SceneLoading))),
    };

    // One scene holds every menu canvas (inactive until UiCvsManager shows it), each with its screen script.
    static readonly (string, Type[])[] MainMenu =
    {
        ("Canvas", T(typeof(Canvas))),
        ("Canvas/cvsMainMenu!", T(typeof(Canvas))),
        ("Canvas/cvsMainMenu/classic/btnClassic", T(typeof(Button))),
        ("Canvas/cvsMainMenu/olympics/btnOlympics", T(typeof(Button))),
        ("Canvas/cvsMainMenu/leagueTimer", T(typeof(LeagueTimer))),
        ("Canvas/cvsMainMenu/trainGuid/imgTrainFinger", T(typeof(Image), typeof(FingerTouch))),
        ("Canvas/cvsMainMenu/trainGuid", T(typeof(TrainGuid))),
        ("Canvas/cvsMainMenu/classicGuid/imgClassicFinger", T(typeof(Image), typeof(FingerTouch))),
        ("Canvas/cvsMainMenu/classicGuid", T(typeof(ClassicGuid))),
        ("Canvas/cvsMainMenu/rushGuid/imgRushFinger", T(typeof(Image), typeof(FingerTouch))),
        ("Canvas/cvsMainMenu/rushGuid", T(typeof(RushGuid))),
        ("Canvas/cvsMainMenu/battleGuid/imgBattleFinger", T(typeof(Image), typeof(FingerTouch))),
        ("Canvas/cvsMainMenu/battleGuid", T(typeof(BattleGuid))),
        ("Canvas/cvsMainMenu/chestGuid/imgChest", T(typeof(Image), typeof(JumpAndBack))),
        ("Canvas/cvsMainMenu/chestGuid/imgFinger", T(typeof(Image), typeof(FingerTouch))),
        ("Canvas/cvsMainMenu/chestGuid", T(typeof(ChestGuid))),
        // The menu's top bar (currencies, stamina) and bottom bar (shop, daily, rank, equipment buttons and their badges).
        ("Canvas/cvsMainMenu/palTop/imgFBbtm/achieveProm/light", T(typeof(Image), typeof(RotationZLoop))),
        ("Canvas/cvsMainMenu/palTop/imgFBbtm", T(typeof(Image))),
        ("Canvas/cvsMainMenu/palTop", T(typeof(Image), typeof(TopUiManager))),
        ("Canvas/cvsMainMenu/palBottom/btnShop/flagNewEquip", T(typeof(Image), typeof(JumpAndBack))),
        ("Canvas/cvsMainMenu/palBottom/btnDaily/flagNewMission", T(typeof(Image), typeof(JumpAndBack))),
        ("Canvas/cvsMainMenu/palBottom/btnEquipment/flagNewEquip", T(typeof(Image), typeof(JumpAndBack))),
        ("Canvas/cvsMainMenu/palBottom/btnShop", T(typeof(Button))),
        ("Canvas/cvsMainMenu/palBottom/btnDaily", T(typeof(Button))),
        ("Canvas/cvsMainMenu/palBottom/btnEquipment", T(typeof(Button))),
        ("Canvas/cvsMainMenu/palBottom", T(typeof(BottomManager))),
        // The "Free Cash!" video button (MenuUiManager.SetAdvForCoin): its animated effect and countdown.
        ("Canvas/cvsMainMenu/btnAdv/imgEffect", T(typeof(Image), typeof(SpriteAnimation))),
        ("Canvas/cvsMainMenu/btnAdv", T(typeof(Image), typeof(Button))),
        // The daily video gift's button (AdvGift), shown while a video is ready.
        ("Canvas/cvsMainMenu/palAdvGift/btnAdvChest/imgEffect", T(typeof(Image), typeof(SpriteAnimation))),
        ("Canvas/cvsMainMenu/palAdvGift/btnAdvChest", T(typeof(Image), typeof(Button))),
        ("Canvas/cvsMainMenu/palAdvGift", T(typeof(AdvGift))),
        // The weekly sign-in panel (SignUi, shown by name): one place per day under signContent (added in WireMenu).
        ("Canvas/cvsMainMenu/palSignin/signContent", T()),
        ("Canvas/cvsMainMenu/palSignin", T(typeof(Image), typeof(SignUi))),
        // The offer pop-ups (GiftPopControl) and the remove-ads button it shows while ads are on.
        ("Canvas/cvsMainMenu/palGiftPop/btnRemoveAdv", T(typeof(Image), typeof(Button))),
        ("Canvas/cvsMainMenu/palGiftPop", T(typeof(GiftPopControl))),
        ("Canvas/cvsMainMenu", T(typeof(MenuUiManager))),
        // The debug panel, which hides itself unless the build is a debug one.
        ("Canvas/cvsMainMenu/DebugOption", T(typeof(DebugOption))),
        // The menu's four chest slots (FreeSlotsController: each slot's button and the parts a filled slot animates)
        // and the free chest every 4 h (SignChestController).
        ("Canvas/cvsMainMenu/palFreeSlots/slot0/btnCardChest/imgChest", T(typeof(Image), typeof(JumpAndBack))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot0/btnCardChest/btmOpen/imgEffect", T(typeof(Image), typeof(SpriteAnimation))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot0/btnCardChest/btmWaitUnlock/txtCutDown", T(typeof(Text), typeof(FreeSlotCuntdown))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot0/btnCardChest", T(typeof(FreeSlotItem))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot1/btnCardChest/imgChest", T(typeof(Image), typeof(JumpAndBack))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot1/btnCardChest/btmOpen/imgEffect", T(typeof(Image), typeof(SpriteAnimation))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot1/btnCardChest/btmWaitUnlock/txtCutDown", T(typeof(Text), typeof(FreeSlotCuntdown))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot1/btnCardChest", T(typeof(FreeSlotItem))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot2/btnCardChest/imgChest", T(typeof(Image), typeof(JumpAndBack))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot2/btnCardChest/btmOpen/imgEffect", T(typeof(Image), typeof(SpriteAnimation))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot2/btnCardChest/btmWaitUnlock/txtCutDown", T(typeof(Text), typeof(FreeSlotCuntdown))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot2/btnCardChest", T(typeof(FreeSlotItem))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot3/btnCardChest/imgChest", T(typeof(Image), typeof(JumpAndBack))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot3/btnCardChest/btmOpen/imgEffect", T(typeof(Image), typeof(SpriteAnimation))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot3/btnCardChest/btmWaitUnlock/txtCutDown", T(typeof(Text), typeof(FreeSlotCuntdown))),
        ("Canvas/cvsMainMenu/palFreeSlots/slot3/btnCardChest", T(typeof(FreeSlotItem))),
        ("Canvas/cvsMainMenu/palFreeSlots", T(typeof(FreeSlotsController))),
        ("Canvas/cvsMainMenu/palSignChest/btnFreeChest/btmLight", T(typeof(RotationZLoop))),
        ("Canvas/cvsMainMenu/palSignChest/btnFreeChest", T(typeof(Button))),
        ("Canvas/cvsMainMenu/palSignChest", T(typeof(SignChestController))),
        ("Canvas/cvsTrainFinish/btmStrength/txtStrength", T(typeof(Text))),
        // The finish screen's script sits on its own child (the video callback knows it by that name; it pushes its
        // borders on its parent, the canvas).
        ("Canvas/cvsTrainFinish!", T(typeof(Canvas))),
        // A chest stage's button on the success panel shows the chest with its glow.
        ("Canvas/cvsTrainFinish/SuccessElem/btnChallenge/chest/light", T(typeof(RotationZLoop))),
        ("Canvas/cvsTrainFinish/SuccessElem/btnChallenge", T(typeof(Button))),
        // With the events it raises for after the chest panel: the rate prompt and the double-reward offer.
        ("Canvas/cvsTrainFinish/TRFNUiManager", T(typeof(TrainFinishUi), typeof(WaitForRateEvent), typeof(WaitRewardX2Event))),
        ("Canvas/cvsClassicSelect!", T(typeof(Canvas), typeof(ClassicSleceUI))),
        ("Canvas/cvsClassicMatch!", T(typeof(Canvas), typeof(ClassicMatchUi))),
        // The classic finish screen: each player's panel and head with the winner's light, the coins' curve mover, the
        // rank-up notice it checks for, and the extra-gold video button (ViewVideoForGold, with its amount).
        ("Canvas/cvsClassicFinish!", T(typeof(Canvas))),
        ("Canvas/cvsClassicFinish/imgBtmPlayer1/btmHead/light", T(typeof(RotationZLoop))),
        ("Canvas/cvsClassicFinish/imgBtmPlayer1/btmHead", T(typeof(Image))),
        ("Canvas/cvsClassicFinish/imgBtmPlayer1", T(typeof(Image))),
        ("Canvas/cvsClassicFinish/imgBtmPlayer2/btmHead/light", T(typeof(RotationZLoop))),
        ("Canvas/cvsClassicFinish/imgBtmPlayer2/btmHead", T(typeof(Image))),
        ("Canvas/cvsClassicFinish/imgBtmPlayer2", T(typeof(Image))),
        ("Canvas/cvsClassicFinish/btnVideoForGold/txtGold", T(typeof(Text))),
        ("Canvas/cvsClassicFinish/btnVideoForGold", T(typeof(Image), typeof(Button), typeof(ViewVideoForGold))),
        ("Canvas/cvsClassicFinish", T(typeof(ClassicFinishUi), typeof(BezierMove), typeof(RankUpEvent))),
        ("Canvas/cvsRushSelect!", T(typeof(Canvas), typeof(RushSelectUi))),
        ("Canvas/cvsRushMatch!", T(typeof(Canvas), typeof(RushMatchUi))),
        ("Canvas/cvsRushFinish!", T(typeof(Canvas), typeof(RushFinishUi), typeof(BezierMove))),
        ("Canvas/cvsBattleSelect!", T(typeof(Canvas), typeof(BattleSelectUi))),
        ("Canvas/cvsBattleMatch!", T(typeof(Canvas), typeof(BattleMatchUi))),
        ("Canvas/cvsBattleFinish!", T(typeof(Canvas), typeof(BattleFinishUi), typeof(BezierMove))),
        ("Canvas/cvsMissionSelect!", T(typeof(Canvas))),
        ("Canvas/cvsMissionSelect/MissionUiController", T(typeof(MissionUIManager))),
        // The shop: its top bar, the stage offer, and the section scrolls the shop's events ask for.
        ("Canvas/cvsShop!", T(typeof(Canvas))),
        ("Canvas/cvsShop/palTop", T(typeof(Image), typeof(TopUiManager))),
        ("Canvas/cvsShop/MultiStageIap", T(typeof(MultiStageIap))),
        ("Canvas/cvsShop", T(typeof(ArcheryShopUi), typeof(GotoGoldShopEvent), typeof(GoToDimondsShopEvent), typeof(GoToChestSaleEvent))),
        ("Canvas/cvsGift!", T(typeof(Canvas), typeof(RechargetGiftUi))),
        ("Canvas/cvsArchieve!", T(typeof(Canvas), typeof(AchieveUi))),
        // The daily screen's all-tasks bonus button and its effect (DailyUi.LoadTotal).
        ("Canvas/cvsDaily/comleteCond/btnReceive/imgEffect", T(typeof(Image), typeof(SpriteAnimation))),
        ("Canvas/cvsDaily/comleteCond/btnReceive", T(typeof(Button))),
        ("Canvas/cvsDaily/comleteCond", T(typeof(Image))),
        ("Canvas/cvsDaily!", T(typeof(Canvas), typeof(DailyUi), typeof(DimondsFlyDown))),
        ("Canvas/cvsMutiRank!", T(typeof(Canvas))),
        ("Canvas/cvsMutiRank/weekRank/palPpromotion", T(typeof(Image))),
        ("Canvas/cvsMutiRank/weekRank/palNormalZone", T(typeof(Image))),
        ("Canvas/cvsMutiRank/weekRank/btmLeagueDivisions/palDivision", T(typeof(Image))),
        ("Canvas/cvsMutiRank/weekRank!", T(typeof(LeagueWeekRankUi))),
        ("Canvas/cvsMutiRank/trophiesRank/rankContent", T(typeof(RectTransform))),
        ("Canvas/cvsMutiRank/trophiesRank!", T(typeof(LeagueThophiesRank))),
        ("Canvas/cvsMutiRank", T(typeof(RankUi))),
        // The statistics screen's achievement button and its glow (GameStasticsUi.CheckAchivementInfo).
        ("Canvas/cvsStastics/btnAchieve/light", T(typeof(RotationZLoop))),
        ("Canvas/cvsStastics/btnAchieve", T(typeof(Button))),
        ("Canvas/cvsStastics!", T(typeof(Canvas), typeof(GameStasticsUi))),
        ("Canvas", T(typeof(UiCvsManager))),
    };

    // The training map of MainMenu (TrainSelectUi, ScrollSlider): three pages, each with its 20 stage buttons and the two
    // sets of 20 places (odd and even pages) the buttons move to.
    static IEnumerable<(string, Type[])> TrainMap()
    {
        string content = "Canvas/cvsTrainSelect/slider/trainPageContent";
        for (int p = 0; p < 3; p++)
        {
            yield return (content + "/page" + p, T(typeof(Image)));
            for (int i = 0; i < 20; i++)
            {
                yield return (content + "/page" + p + "/palTrainingPage/stage" + i + "/btnTrainLevel", T(typeof(Image), typeof(Button), typeof(TrainStageBtn)));
                yield return (content + "/page" + p + "/btnOffset1/place" + i, T());
                yield return (content + "/page" + p + "/btnOffset2/place" + i, T());
            }
        }
        yield return (content, T(typeof(Image)));
        yield return ("Canvas/cvsTrainSelect/slider", T(typeof(ScrollSlider)));
        // The map opens the next stage's border that the finish screen's Next asks for.
        yield return ("Canvas/cvsTrainSelect!", T(typeof(Canvas), typeof(TrainSelectUi), typeof(CallTrainStageEvent)));
    }

    // The equipment shop canvas of MainMenu, then the sale list of the shop canvas: its top bar, the loadout bags (one a type, in type order) and each type's
    // list (child index = type value) with one slot an item of that type; each item view has its level effect.
    static IEnumerable<(string, Type[])> EquipShop()
    {
        string[] types = { "bow", "battleBow", "arrow", "sight", "gear" };
        yield return ("Canvas/cvsEquipShop!", T(typeof(Canvas)));
        yield return ("Canvas/cvsEquipShop/palTop", T(typeof(Image), typeof(TopUiManager)));
        foreach (string t in types)
        {
            string bag = "Canvas/cvsEquipShop/palSelectEquipBags/" + t;
            yield return (bag + "/PlayerEquipItem/equipLev/imgEffect", T(typeof(Image), typeof(SpriteAnimation)));
            yield return (bag + "/PlayerEquipItem/btnUpgrade/imgEffect", T(typeof(Image), typeof(SpriteAnimation)));
            yield return (bag + "/PlayerEquipItem", T(typeof(Image)));
            yield return (bag, T(typeof(Image)));
        }
        yield return ("Canvas/cvsEquipShop/palSelectEquipBags", T(typeof(Image)));
        yield return ("Canvas/cvsEquipShop/gmobjAllEquipBags/none", T());
        foreach (string t in types)
            for (int i = 0; i < 3; i++)
            {
                string slot = "Canvas/cvsEquipShop/gmobjAllEquipBags/" + t + "/show/palContent/item" + i;
                yield return (slot + "/scaleShow/PlayerEquipItem/equipLev/imgEffect", T(typeof(Image), typeof(SpriteAnimation)));
                yield return (slot + "/scaleShow/PlayerEquipItem", T(typeof(Image)));
                yield return (slot, T(typeof(EquipItem)));
            }
        yield return ("Canvas/cvsEquipShop", T(typeof(EquipShopUiManager)));
        // The shop's list of today's sale items (EquipmentShop): its countdown and three items, one a sale slot.
        yield return ("Canvas/cvsShop/equipmentShop/equipSaleCutDown", T(typeof(Text), typeof(EquipSaleCutDown)));
        for (int i = 0; i < 3; i++)
        {
            string item = "Canvas/cvsShop/equipmentShop/content/item" + i;
            yield return (item + "/scaleShow/PlayerEquipItem/equipLev/imgEffect", T(typeof(Image), typeof(SpriteAnimation)));
            yield return (item + "/scaleShow/PlayerEquipItem", T(typeof(Image)));
            yield return (item + "/scaleShow/btnBuyFree/imgEffect", T(typeof(Image), typeof(SpriteAnimation)));
            yield return (item, T(typeof(EquipSaleIapItem)));
        }
        yield return ("Canvas/cvsShop/equipmentShop", T(typeof(EquipmentShop)));
    }

    // The shop's rows (their iapIds are set in WireMenu): six diamond packs and four gold packs, each with its amount,
    // its buy button's price and its reward flying down from the reward model; the tools pack; three chests, each
    // with its quality, stage and price.
    static IEnumerable<(string, Type[])> ShopRows()
    {
        yield return ("Canvas/cvsShop/imgAwardModel", T(typeof(Image)));
        for (int i = 0; i < 10; i++)
        {
            string row = i < 6 ? "Canvas/cvsShop/dimondShop/item" + i : "Canvas/cvsShop/coinShop/item" + (i - 6);
            yield return (row + "/txtTicket", T(typeof(Text)));
            yield return (row + "/btnBuy/txtBuy", T(typeof(Text)));
            yield return (row + "/btnBuy", T(typeof(Button)));
            yield return (row, T(i < 6 ? typeof(DimaondIapItem) : typeof(CoinsIapItem), typeof(DimondsFlyDown)));
        }
        yield return ("Canvas/cvsShop/toolsPack/btnBuy/txtBuy", T(typeof(Text)));
        yield return ("Canvas/cvsShop/toolsPack/btnBuy", T(typeof(Button)));
        yield return ("Canvas/cvsShop/toolsPack", T(typeof(ToolsPackIap)));
        for (int i = 0; i < 3; i++)
        {
            string row = "Canvas/cvsShop/chestShop/item" + i;
            yield return (row + "/txtQa", T(typeof(Text)));
            yield return (row + "/txtStage", T(typeof(Text)));
            yield return (row + "/btnBuy/txtBuy", T(typeof(Text)));
            yield return (row + "/btnBuy", T(typeof(Button)));
            yield return (row, T(typeof(ChestIapItem)));
        }
    }

    // A game scene: GameSenceInitor instantiates the mode's controller prefab, which finds the rest by name.
    static readonly (string, Type[])[] GameScene =
    {
        ("cvsGame", T(typeof(Canvas))),
        ("CameraController", T(typeof(Camera), typeof(CameraManager))),
        ("SenceInit", T(typeof(GameSenceInitor))),
    };

    // Registers every scene with the engine stand-in.
    public static void Register()
    {
        EngineHost.RegisterScene(First, () => Build(Splash));
        // Both spellings are loaded by the code.
        EngineHost.RegisterScene("Loading", () => Wire(Build(Loading)));
        EngineHost.RegisterScene("loading", () => Wire(Build(Loading)));
        EngineHost.RegisterScene("MainMenu", () => WireMenu(Build(MainMenu.Concat(TrainMap()).Concat(EquipShop()).Concat(ShopRows()).ToArray())));
        foreach (string name in GameSceneNames)
            EngineHost.RegisterScene(name, () => WireGame(Build(GameScene)));
    }

    // The camera rig follows the scene's initialiser (CameraManager.Init reads its controller).
    static void WireGame(Dictionary<string, GameObject> made)
    {
        made["CameraController"].GetComponent<CameraManager>().senceInitor = made["SenceInit"].GetComponent<GameSenceInitor>();
    }

    // The loading screen's popups go on its canvas.
    static void Wire(Dictionary<string, GameObject> made)
    {
        made["Canvas/Loading"].GetComponent<SceneLoading>().baseCvs = made["Canvas"].GetComponent<Canvas>();
    }

    // The mission list's row template is a prefab asset that the scene references.
    static void WireMenu(Dictionary<string, GameObject> made)
    {
        // The equipment shop's pop-ups go on its own canvas.
        made["Canvas/cvsEquipShop"].GetComponent<EquipShopUiManager>().cvsUi = made["Canvas/cvsEquipShop"].GetComponent<Canvas>();
        // The sale items sell the sale slots of Conf/IapDataConf (rows 16 to 18) from the shop's list.
        made["Canvas/cvsShop/equipmentShop"].GetComponent<EquipmentShop>().content = made["Canvas/cvsShop/equipmentShop/content"].transform;
        for (int i = 0; i < 3; i++)
            made["Canvas/cvsShop/equipmentShop/content/item" + i].GetComponent<EquipSaleIapItem>().iapId = 16 + i;
        // The diamond packs (rows 1 to 6), gold packs (7 to 10), tools pack (33) and chests (13 to 15) of the same
        // table; every row of the shop refreshes the shop's own top bar and shows its rewards on the shop's canvas.
        for (int i = 0; i < 6; i++)
            made["Canvas/cvsShop/dimondShop/item" + i].GetComponent<DimaondIapItem>().iapId = 1 + i;
        for (int i = 0; i < 4; i++)
            made["Canvas/cvsShop/coinShop/item" + i].GetComponent<CoinsIapItem>().iapId = 7 + i;
        made["Canvas/cvsShop/toolsPack"].GetComponent<ToolsPackIap>().iapId = 33;
        for (int i = 0; i < 3; i++)
            made["Canvas/cvsShop/chestShop/item" + i].GetComponent<ChestIapItem>().iapId = 13 + i;
        foreach (IapItemBase item in made.Where(m => m.Key.StartsWith("Canvas/cvsShop/")).Select(m => m.Value.GetComponent<IapItemBase>()).Where(c => c != null))
        {
            item.topUi = made["Canvas/cvsShop/palTop"].GetComponent<TopUiManager>();
            item.curCvs = made["Canvas/cvsShop"].transform;
        }
        // The rank screen's rows, which its panels read by index: 5 promotion and 15 other places of the week's
        // table, one division per row of Conf/LeagueLevData, and the 51 places the trophy ranking asks for.
        for (int i = 0; i < 20; i++)
            Make(made, "Canvas/cvsMutiRank/weekRank/" + (i < 5 ? "palPpromotion" : "palNormalZone") + "/place" + i).AddComponent<Image>().gameObject.AddComponent<LeagueMemberItem>();
        for (int i = 0; i < 7; i++)
            Make(made, "Canvas/cvsMutiRank/weekRank/btmLeagueDivisions/palDivision/division" + i);
        for (int i = 0; i < 51; i++)
            Make(made, "Canvas/cvsMutiRank/trophiesRank/rankContent/place" + i).AddComponent<Image>();
        for (int i = 0; i < 7; i++)
            Make(made, "Canvas/cvsMainMenu/palSignin/signContent/day" + i);
        // The menu's top bar is not the in-game settings one: its gameUi is left unassigned.
        made["Canvas/cvsMainMenu/palTop"].GetComponent<TopUiManager>().gameUi = null;
        // The classic, rush and battle screens: the select screen's level slider (both ways), and the match screen's
        // player panels with their search roller, the search icon (it circles its parent) and the coins' curve mover.
        foreach (string mode in new[] { "Classic", "Rush", "Battle" })
        {
            ClassicSleceUI select = made["Canvas/cvs" + mode + "Select"].GetComponent<ClassicSleceUI>();
            select.sliderControl = Make(made, "Canvas/cvs" + mode + "Select/slider").AddComponent<SliderControl>();
            select.sliderControl.classicSleceUI = select;
            // Its left offers (MultiLeftOfferControl): the entry-fee pack's button, else the epic pack's; a bought pack's
            // gold flies down over the screen.
            string offers = "Canvas/cvs" + mode + "Select/multiLeftOffer";
            Make(made, offers + "/feeOffer").AddComponent<MultiFeeOfferController>();
            Make(made, offers + "/epicOffer").AddComponent<MultiEpicOfferControl>();
            select.multiLeftOfferControl = Make(made, offers).AddComponent<MultiLeftOfferControl>();
            select.multiLeftOfferControl.classicSelectUI = select;
            select.gameObject.AddComponent<DimondsFlyDown>();
            string match = "Canvas/cvs" + mode + "Match";
            Component screen = made[match].GetComponent(mode == "Battle" ? typeof(BattleMatchUi) : typeof(ClassicMatchUi));
            foreach (string panel in new[] { "imgBtmPlayer1", "imgBtmPlayer2" })
            {
                Make(made, match + "/" + panel + "/btmHead/palMatch").AddComponent<CircularRolling>().gameObject.AddComponent<Image>();
                made[match + "/" + panel + "/btmHead"].AddComponent<Image>();
                screen.GetType().GetField(panel).SetValue(screen, made[match + "/" + panel].AddComponent<Image>());
            }
            screen.GetType().GetField("imgSearch").SetValue(screen, Make(made, match + "/palSearch/imgSearch").AddComponent<Image>());
            made[match].AddComponent<BezierMove>();
        }
        // The training map's slider pages through the map's pages.
        made["Canvas/cvsTrainSelect/slider"].GetComponent<ScrollSlider>().content = made["Canvas/cvsTrainSelect/slider/trainPageContent"].transform;
        made["Canvas/cvsMissionSelect/MissionUiController"].GetComponent<MissionUIManager>().missionItem =
            (GameObject)Resources.Load(ResourceManager.pathUiPref + "MissionItem");
    }

    static Dictionary<string, GameObject> Build((string, Type[])[] lines)
    {
        Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
        foreach ((string line, Type[] types) in lines)
        {
            string path = line.TrimEnd('!');
            GameObject go = Make(made, path);
            if (line.EndsWith("!")) go.SetActive(false);
            foreach (Type t in types)
                if (go.GetComponent(t) == null) go.AddComponent(t);
        }
        return made;
    }

    static GameObject Make(Dictionary<string, GameObject> made, string path)
    {
        GameObject go;
        if (made.TryGetValue(path, out go)) return go;
        int slash = path.LastIndexOf('/');
        go = new GameObject(path.Substring(slash + 1));
        if (slash >= 0) go.transform.SetParent(Make(made, path.Substring(0, slash)).transform, false);
        made[path] = go;
        return go;
    }

    static Type[] T(params Type[] types)
    {
        return types;
    }
}
