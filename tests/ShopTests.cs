using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ShopTests
{
    [Fact]
    public void BrowseEquipmentShowsComparisonAndClearsNewFlag()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                EquipDataManager.ObtainEquip(2);
                Assert.True(EquipDataManager.IsInNewEquip(2));
                Boot.Screen<BottomManager>().ClickBtnEquipShop();
                Shop.Frames();
                Assert.Equal("cvsEquipShop", Boot.ShownCanvas());
                GameObject slot = GameObject.Find("gmobjAllEquipBags").transform.GetChild((int)EquipType.bow).Find("show/palContent").GetChild(1).gameObject;
                slot.GetComponent<EquipItem>().ClickBtnItem();
                Shop.Frames();
                Assert.NotNull(Shop.Border("CompareEquipBorder"));
                Assert.False(EquipDataManager.IsInNewEquip(2));
                Assert.DoesNotContain(2, PlayerPrefsX.GetIntList("newEquips"));
            }
        });
    }

    [Fact]
    public void EquipOwnedItemFromComparisonChangesLoadout()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                EquipDataManager.ObtainEquip(8);
                Boot.Screen<BottomManager>().ClickBtnEquipShop();
                Shop.Frames();
                Boot.Screen<EquipShopUiManager>().ShowCompareEquipBorder(EquipType.arrow, 1);
                Shop.Border("CompareEquipBorder").GetComponent<CompareEquipBorder>().ClickBtnChangeEquip();
                Assert.Equal(8, EquipDataManager.GetCurEquipId(EquipType.arrow));
                Assert.Equal(8, PlayerPrefsX.GetIntArray("PlayerEquipIds1")[(int)EquipType.arrow - 1]);
            }
        });
    }

    [Fact]
    public void UpgradeWornBowSpendsGoldAndRaisesLevel()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                GameDataManager.ChangeGoldOnline(10000);
                EquipDataManager.ObtainEquip(1, 2);
                int gold = GameDataManager.gold;
                int cost = EquipDataManager.GetUpdateGoldNeed(EquipDataManager.GetEquipData(1));
                Boot.Screen<BottomManager>().ClickBtnEquipShop();
                Shop.Frames();
                Boot.Screen<EquipShopUiManager>().ClickBtnSelectTypeEquip((int)EquipType.bow);
                Shop.Border("SelectEquipBorder").GetComponent<SelectEquipPush>().ClickUpgradeEquip();
                Shop.Frames();
                Assert.Equal(gold - cost, GameDataManager.gold);
                Assert.Equal(2, EquipDataManager.GetEquipLev(1));
                Assert.Equal(2, PlayerPrefsX.GetIntList("equipLevs")[0]);
                Assert.NotNull(Shop.Border("EquipUpGradeBorder"));
            }
        });
    }

    [Fact]
    public void CoinShopButtonOpensShopAtGoldSection()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                Boot.Screen<TopUiManager>().ClickCoinShop();
                Shop.Frames();
                Assert.Equal("cvsShop", Boot.ShownCanvas());
                Assert.Equal(0f, Boot.Screen<ArcheryShopUi>().scroll.value);
                Assert.False(GameEventManager.IsEventExist(GameEventType.callShopGolds));
            }
        });
    }

    [Fact]
    public void DiamondPackStaysUnpaidUntilStoreReportsPayment()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                int diamonds = GameDataManager.diamond;
                Shop.Item<DimaondIapItem>(2).ClickBtnBuy();
                Shop.Frames(3);
                Assert.NotNull(Shop.Border("PurchasingBorder"));
                Assert.Equal(diamonds, GameDataManager.diamond);
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => GameDataManager.diamond == diamonds + 320, 5));
                Shop.Frames();
                Assert.Null(Shop.Border("PurchasingBorder"));
                Assert.Equal("[]", PlayerPrefs.GetString("iapOrders"));
            }
        });
    }

    [Fact]
    public void GoldPackForDiamondsGoesThroughServer()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                GameDataManager.ChangeDiamondOnline(100);
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                int gold = GameDataManager.gold, diamonds = GameDataManager.diamond;
                Shop.Item<CoinsIapItem>(8).ClickBtnBuy();
                Assert.True(Boot.Run(() => GameDataManager.gold == gold + 5500, 5));
                Assert.Equal(diamonds - 50, GameDataManager.diamond);
            }
        });
    }

    [Fact]
    public void SaleItemBoughtForDiamondsGrantsCard()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                GameDataManager.ChangeDiamondOnline(500);
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                EquipSaleIapItem item = Boot.Screen<EquipmentShop>().content.GetChild(1).GetComponent<EquipSaleIapItem>();
                int equip = EquipDataManager.GetEquipSaleData(1).id, cards = EquipDataManager.GetEquipCardCount(equip);
                int diamonds = GameDataManager.diamond, price = EquipDataManager.GetEquipPrice(equip);
                item.ClickBtnBuy();
                Shop.Border("BuyEquipBorder").GetComponent<EquipSaleBorder>().ClickBuyEquip();
                Assert.True(Boot.Run(() => Shop.Border("GameRewardBorder") != null, 5));
                Assert.Equal(cards + 1, EquipDataManager.GetEquipCardCount(equip));
                Assert.Equal(diamonds - price, GameDataManager.diamond);
                Assert.Equal(1, PlayerPrefsX.GetIntList("saleEquipCount")[1]);
            }
        });
    }

    [Fact]
    public void StaminaBoughtForDiamondsFromTopBar()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                GameDataManager.ChangeDiamondOnline(100);
                int stamina = GameDataManager.strenth, diamonds = GameDataManager.diamond;
                Boot.Screen<TopUiManager>().ClickBtnStrength();
                Shop.Border("StaminaShopBorder").GetComponentInChildren<StaminaIapItem>().ClickBtnBuy();
                Assert.True(Boot.Run(() => GameDataManager.strenth == stamina + 5, 5));
                Assert.Equal(diamonds - 8, GameDataManager.diamond);
                Assert.Equal(stamina + 5, PlayerPrefs.GetInt("GameStrenth"));
            }
        });
    }

    [Fact]
    public void ToolsPackForDiamondsAddsProps()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                GameDataManager.ChangeDiamondOnline(100);
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                int nowind = GameDataManager.GetPropCount(GamePropType.nowind), zoom = GameDataManager.GetPropCount(GamePropType.roomin);
                Shop.Item<ToolsPackIap>(33).ClickBtnBuy();
                Assert.True(Boot.Run(() => GameDataManager.GetPropCount(GamePropType.nowind) == nowind + 20, 5));
                Assert.Equal(zoom + 20, GameDataManager.GetPropCount(GamePropType.roomin));
            }
        });
    }

    [Fact]
    public void FirstPurchasePackPaidGivesChestAndEndsOffer()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                Shop.Item<FirstPurchaseIap>(19).ClickBtnBuy();
                Shop.Frames(2);
                Assert.NotNull(Shop.Border("PurchasingBorder"));
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => Shop.Border("palChestAward") != null, 5));
                Assert.False(GameSDKManager.GetInstance().GetIapIns().IsFirstPurchaseSaling());
            }
        });
    }

    [Fact]
    public void StageOfferPaidGivesNineCardChest()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                GameSDKManager.GetInstance().GetIapIns().UnlockNewStageGift(2);
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                MultiStageIap offer = Boot.Screen<MultiStageIap>();
                Assert.True(offer.gameObject.activeInHierarchy);
                offer.ClickBtnBuy();
                Shop.Frames(2);
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => Shop.Border("palChestAwardNine") != null, 5));
                Assert.True(GameSDKManager.GetInstance().GetIapIns().IsMutiStageSaled(2));
            }
        });
    }

    [Fact]
    public void RemoveAdsPackPaidTurnsAdsOff()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                Shop.Item<RemoveAdvIap>(30).ClickBtnBuy();
                Shop.Frames(2);
                Assert.Equal(1, GameDataManager.isAdvOn);
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => GameDataManager.isAdvOn == 0, 5));
                Assert.Equal(0, PlayerPrefs.GetInt("isAdvOn", 1));
            }
        });
    }

    [Fact]
    public void StorePricesAnsweredDuringLoadingReplaceConfigPrices()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.Server())
            {
                Boot.Start();
                Assert.True(Boot.Run(() => GameSDKManager.s_instance != null && GameSDKManager.s_instance.GetIapIns().loadPriductsStatus == LoadProductsStatus.loading, 10));
                GameSDKManager.GetInstance().OnMessageProducts("{\"diamond_1\":{\"productID\":\"diamond_1\",\"price\":\"EUR 1.09\"}}");
                Assert.True(Boot.Run(Boot.AtMenu));
                IapControl iap = GameSDKManager.GetInstance().GetIapIns();
                Assert.Equal(LoadProductsStatus.loadSuccess, iap.loadPriductsStatus);
                Assert.Equal("EUR 1.09", iap.GetIapData(1).price);
                Assert.Equal(1, PlayerPrefs.GetInt("hasInitIapOnce"));
            }
        });
    }

    [Fact]
    public void EntryFeeGoldPackForDiamondsMarksOfferSold()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                GameDataManager.SetMutiStageUnlock(2);
                GameDataManager.SetMutiStageUnlock(3);
                GameDataManager.ChangeDiamondOnline(100);
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                int gold = GameDataManager.gold, diamonds = GameDataManager.diamond;
                EnterFeeIapItem item = Shop.Item<EnterFeeIapItem>(-1);
                item.InitItem();
                item.ClickBtnBuy();
                Assert.True(Boot.Run(() => GameDataManager.gold == gold + 1500, 5));
                Assert.Equal(diamonds - 30, GameDataManager.diamond);
                Assert.Equal(2, PlayerPrefs.GetInt("stageOfferFeePopCount"));
            }
        });
    }

    [Fact]
    public void PaidPurchaseWithoutServerReplyIsDeliveredAfterRelaunch()
    {
        // One server across both launches; the second launch comes two minutes later.
        GameServer.Server server = new GameServer.Server();
        using (Shop.Serve(server))
        {
            Isolated.Run(() =>
            {
                Shop.Relaunch(false);
                Boot.Online();
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                Shop.Item<DimaondIapItem>(1).ClickBtnBuy();
                Shop.Frames(2);
                Shop.StoreReplies(true);
            });
            server.Now = () => DateTime.Now.AddMinutes(2);
            Isolated.Run(() =>
            {
                Shop.Relaunch(true);
                Boot.Online();
                int diamonds = GameDataManager.diamond;
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                UIBaseManager.BackAndHideCvs(false);
                Assert.True(Boot.Run(() => Shop.Border("GameRewardBorder") != null, 2));
                Assert.Equal("[]", PlayerPrefs.GetString("iapLosts"));
                Assert.Equal("[]", PlayerPrefs.GetString("transKeys"));
            });
        }
    }

    [Fact]
    public void RefusedPaymentAndShortDiamondsGiveNothing()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                int diamonds = GameDataManager.diamond, gold = GameDataManager.gold;
                Shop.Item<DimaondIapItem>(1).ClickBtnBuy();
                Shop.Frames(2);
                Shop.StoreReplies(false);
                Shop.Frames(2);
                Assert.NotNull(Shop.Border("IapFailedBorder"));
                Assert.Null(Shop.Border("PurchasingBorder"));
                Assert.Equal("[]", PlayerPrefs.GetString("iapOrders"));
                UIBaseManager.ClearAllBorders();
                Shop.Item<CoinsIapItem>(10).ClickBtnBuy();
                Shop.Frames(2);
                Assert.Equal(diamonds, GameDataManager.diamond);
                Assert.Equal(gold, GameDataManager.gold);
                Shop.Border("DimondNotEnoughBorder").GetComponent<DimondNotEnoughBorder>().ClickBtnGotoShop();
                Shop.Frames();
                Assert.Equal("cvsShop", Boot.ShownCanvas());
            }
        });
    }

    [Fact]
    public void MenuPopsFirstPurchaseOfferOnceWhenNothingElseIsDue()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            // A returning player with the training guide done and today's spin already popped.
            PlayerPrefs.SetInt("loadGameCount", 1);
            PlayerPrefs.SetInt("isGuidTraining", 1);
            PlayerPrefs.SetInt("isPopSpinDaily", 1);
            PlayerPrefs.SetString("popStartTime", DateTime.Now.ToString());
            using (Boot.Server())
            {
                Boot.Online();
                Shop.Frames();
                Assert.NotNull(Shop.Border("IapFirstPurchase"));
                Assert.Equal(1, PlayerPrefs.GetInt("isPopFirstPurchase"));
                Shop.Border("IapFirstPurchase").GetComponentInChildren<FirstPurchaseIap>().ClickBtnClose();
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                UIBaseManager.BackAndHideCvs(false);         // back at the menu: no second offer this session
                Shop.Frames();
                Assert.True(Boot.AtMenu());
                Assert.Null(Shop.Border("IapFirstPurchase"));
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    [Fact]
    public void LostMatchOffersItemToTryForAVideo()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            EngineHost.AndroidAnswer = (cls, method, args) => method == "canShowVideo" ? (object)true : null;
            using (Boot.Server())
            {
                Boot.Online();
                Boot.Play(GameMode.train, 1);
                GameControl gc = Training.Begun();
                GameDataManager.gameFailedTime = 2;          // two matches lost before this one
                for (int i = 0; i < 5; i++)
                {
                    Training.Miss(gc);
                    Training.Next(gc);
                }
                ((GameUiManger)gc.GetGameUi()).ClickBtnNotPayExtraArrow();
                Assert.True(Boot.Run(() => Object.FindObjectOfType<FailedEquipPushBorder>() != null, 10));
                int equip = EquipDataManager.tryOnceId;
                Assert.Equal(EquipQuality.epic, EquipDataManager.GetEquipData(equip).quality);
                Object.FindObjectOfType<FailedEquipPushBorder>().ClickBtnTryEquip();
                Assert.True(Boot.Run(() => !NetManager.GetInstance().isWaitingServer, 5));
                GameSDKManager.GetInstance().OnMessageVideoReward("1");
                Assert.Equal(GameConfig.tryVideoEquipTime, PlayerPrefs.GetInt("tryEquipLeft"));
                Assert.Equal(equip, PlayerPrefs.GetInt("tryOnceId"));
                Assert.Equal(equip, EquipDataManager.GetCurEquipData(EquipDataManager.GetEquipData(equip).type).id);
                Shop.Frames();
                Assert.Null(Object.FindObjectOfType<FailedEquipPushBorder>());
                Shop.Border("CompleteBorder").GetComponent<BorderBase>().ClickBtnClose();   // the "done" notice
                Assert.True(Boot.Run(() => Shop.Border("CompleteBorder") == null, 2));
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    [Fact]
    public void CoinShopFreeVideoGivesDiamonds()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            EngineHost.AndroidAnswer = (cls, method, args) => method == "canShowVideo" ? (object)true : null;
            using (Boot.Server())
            {
                Boot.Online();
                int diamonds = GameDataManager.diamond;
                Boot.Screen<MenuUiManager>().coinsShopUi.ClickAdvForGold();
                Assert.True(Boot.Run(() => !NetManager.GetInstance().isWaitingServer, 5));
                GameSDKManager.GetInstance().OnMessageVideoReward("1");
                Assert.Equal(diamonds + GameConfig.goldPerAdv, GameDataManager.diamond);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    [Fact]
    public void ItemEarnedBySigningInIsClaimedFromTheMenu()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            SignUi sign = Object.FindObjectOfType<SignUi>();
            Assert.True(Boot.Run(() => sign.gameObject.activeInHierarchy, 2));
            sign.ClickBtnReceive();                           // Rare Sight (11) is earned by the first sign-in
            Assert.Equal(new[] { 11 }, PlayerPrefsX.GetIntList("newUnlockEquips"));
            Assert.False(EquipDataManager.IsOwnedEquip(11));
            Boot.Screen<MenuUiManager>().freeEquipGuid.ClickBtnStartGame();
            Assert.True(EquipDataManager.IsOwnedEquip(11));
            Assert.Equal(11, EquipDataManager.GetCurEquipId(EquipType.sight));
            Assert.Equal(1, PlayerPrefsX.GetIntList("equipCardCount")[10]);
            Assert.Empty(PlayerPrefsX.GetIntList("newUnlockEquips"));
            EngineHost.RunFor(2);
            Assert.Empty(EngineHost.Exceptions);
        });
    }
}
