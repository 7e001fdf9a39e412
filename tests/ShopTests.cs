/*
 * Tests for the shop and paid offers, each running in its own isolated game start and clicking the
 * UI handlers a player would press. Most tests run inside a server scope (Shop.Online,
 * Boot.Server, ReturningPlayer or Arena.Online) that the using block disposes at the end, even
 * when an assertion throws. Purchases paid with real money stay pending until the test plays the
 * store's answer with Shop.StoreReplies. Diamond purchases go through the server, so the test
 * polls with Boot.Run until the balance moves. Assertions read both the in-memory GameDataManager
 * values and the PlayerPrefs keys, so a change that is shown but never saved still fails.
 */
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
                // Obtaining equip 2 sets its new flag, and the next assertion confirms that
                // precondition, so the false result after the tap can only come from browsing.
                EquipDataManager.ObtainEquip(2);
                Assert.True(EquipDataManager.IsInNewEquip(2));
                Boot.Screen<BottomManager>().ClickBtnEquipShop();
                Shop.Frames();
                Assert.Equal("cvsEquipShop", Boot.ShownCanvas());
                // The bow bag is found by using the EquipType value as a child index, so
                // reordering the enum or the bag children changes which slot gets tapped; child 1
                // of its content has to be equip 2's slot for the assertions below to hold.
                GameObject slot = GameObject.Find("gmobjAllEquipBags").transform.GetChild((int)EquipType.bow).Find("show/palContent").GetChild(1).gameObject;
                slot.GetComponent<EquipItem>().ClickBtnItem();
                Shop.Frames();
                Assert.NotNull(Shop.Border("CompareEquipBorder"));
                // The in-memory flag and the saved "newEquips" list are both checked, so the flag
                // must be cleared in both places.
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
                // The comparison border is opened directly for arrow slot 1 rather than by tapping
                // a slot, so this test depends only on the equip step.
                Boot.Screen<EquipShopUiManager>().ShowCompareEquipBorder(EquipType.arrow, 1);
                Shop.Border("CompareEquipBorder").GetComponent<CompareEquipBorder>().ClickBtnChangeEquip();
                Assert.Equal(8, EquipDataManager.GetCurEquipId(EquipType.arrow));
                // The saved loadout array is indexed with the type minus one, so this reads the
                // arrow's entry in the persisted loadout.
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
                // The large gold grant makes sure the upgrade can be paid, so the test never
                // reaches a not-enough-gold path.
                GameDataManager.ChangeGoldOnline(10000);
                EquipDataManager.ObtainEquip(1, 2);
                int gold = GameDataManager.gold;
                // The cost is read before the upgrade, from the bow's current data, so it is the
                // price that gets charged rather than the price of the next level.
                int cost = EquipDataManager.GetUpdateGoldNeed(EquipDataManager.GetEquipData(1));
                Boot.Screen<BottomManager>().ClickBtnEquipShop();
                Shop.Frames();
                Boot.Screen<EquipShopUiManager>().ClickBtnSelectTypeEquip((int)EquipType.bow);
                Shop.Border("SelectEquipBorder").GetComponent<SelectEquipPush>().ClickUpgradeEquip();
                Shop.Frames();
                Assert.Equal(gold - cost, GameDataManager.gold);
                Assert.Equal(2, EquipDataManager.GetEquipLev(1));
                // Index 0 of the saved "equipLevs" list belongs to equip 1, so the new level has
                // to be persisted as well as held in memory.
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
                // A scroll value of 0 is the gold section's position, and the pending
                // callShopGolds event must have been used up by the time the shop shows.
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
                // The test expects row 2 of the diamond packs to add exactly 320 diamonds once
                // paid.
                Shop.Row<DimaondIapItem>(2).ClickBtnBuy();
                Shop.Frames(3);
                Assert.NotNull(Shop.Border("PurchasingBorder"));
                // While the store has not answered, the purchasing border stays up and nothing has
                // been credited.
                Assert.Equal(diamonds, GameDataManager.diamond);
                Shop.StoreReplies(true);
                // Boot.Run polls its condition up to the given limit and returns whether it came
                // true, so a delivery that never arrives fails the assertion rather than hanging
                // the test.
                Assert.True(Boot.Run(() => GameDataManager.diamond == diamonds + 320, 5));
                Shop.Frames();
                Assert.Null(Shop.Border("PurchasingBorder"));
                // After delivery the pending order list must be saved back as an empty JSON array,
                // so the order is not delivered a second time.
                Assert.Equal("[]", PlayerPrefs.GetString("iapOrders"));
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Online, training level 1 begun and all its arrows missed: the level offers its revive.
    static GameControl OutOfArrows()
    {
        Boot.Online();
        Boot.Play(GameMode.train, 1);
        GameControl gc = Training.Begun();
        // Callers expect the revive prompt to be up after this loop, so the count of five must
        // match level 1's supply of arrows.
        for (int i = 0; i < 5; i++)
        {
            Training.Miss(gc);
            Training.Next(gc);
        }
        return gc;
    }

    // Out of arrows with too few diamonds, the paid revive offers the diamond packs; one bought, the revive goes on.
    [Fact]
    public void DiamondPackBoughtFromReviveLetsTheMatchGoOn()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            // The server is started before OutOfArrows because that helper logs in through
            // Boot.Online.
            using (Boot.Server())
            {
                GameControl gc = OutOfArrows();
                GameUiManger ui = (GameUiManger)gc.GetGameUi();
                int diamonds = GameDataManager.diamond;
                // With too few diamonds, the first press opens the diamond pack offer rather than
                // reviving.
                ui.ClickBtnPayExtraArrow();
                // The first pack row in the offer is taken, and the test expects it to give 60
                // diamonds.
                Shop.Border("IapDimondBorder").GetComponentInChildren<DimaondIapItem>().ClickBtnBuy();    // 60 diamonds
                Shop.Frames(2);
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => GameDataManager.diamond == diamonds + 60, 5));
                Shop.Frames(2);
                ui.ClickBtnPayExtraArrow();
                // The second press pays the revive from the topped-up balance; with a starting
                // balance of 10 it would leave 70 minus castForExtralArrow.
                Assert.Equal(diamonds + 60 - GameConfig.castForExtralArrow, GameDataManager.diamond);
                Assert.True(Boot.Run(() => Training.Ready(gc), 5));
                Assert.Empty(EngineHost.Exceptions);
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
                // The added 100 diamonds cover the 50 this pack costs whatever the starting
                // balance is.
                GameDataManager.ChangeDiamondOnline(100);
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                int gold = GameDataManager.gold, diamonds = GameDataManager.diamond;
                Shop.Row<CoinsIapItem>(8).ClickBtnBuy();
                // Gold is polled because the server answers asynchronously, and the diamond charge
                // is checked only after that answer has arrived.
                Assert.True(Boot.Run(() => GameDataManager.gold == gold + 5500, 5));
                Assert.Equal(diamonds - 50, GameDataManager.diamond);
                // The extra frames let closing animations and reply handlers run, so any exception
                // they throw shows up in EngineHost.Exceptions.
                Shop.Frames(3);
                Assert.Empty(EngineHost.Exceptions);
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
                // The id, card count, diamonds and price are all taken before the purchase, so
                // each assertion compares against values from before the buy.
                int equip = EquipDataManager.GetEquipSaleData(1).id, cards = EquipDataManager.GetEquipCardCount(equip);
                int diamonds = GameDataManager.diamond, price = EquipDataManager.GetEquipPrice(equip);
                item.ClickBtnBuy();
                Shop.Border("BuyEquipBorder").GetComponent<EquipSaleBorder>().ClickBuyEquip();
                Assert.True(Boot.Run(() => Shop.Border("GameRewardBorder") != null, 5));
                Assert.Equal(cards + 1, EquipDataManager.GetEquipCardCount(equip));
                Assert.Equal(diamonds - price, GameDataManager.diamond);
                // Index 1 of "saleEquipCount" counts buys from sale slot 1, which this single
                // purchase raises to 1.
                Assert.Equal(1, PlayerPrefsX.GetIntList("saleEquipCount")[1]);
            }
        });
    }

    // The first buy of the day from the normal sale slot is free, as its price shows "0", also for an owned item.
    [Fact]
    public void FirstNormalSaleItemBoughtForFree()
    {
        Isolated.Run(() =>
        {
            using (Shop.Online())
            {
                GameDataManager.ChangeDiamondOnline(500);
                int equip = EquipDataManager.GetEquipSaleData(0).id;
                // The item is owned before the buy, which proves a free buy of an owned item still
                // adds a card.
                EquipDataManager.ObtainEquip(equip);
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                int cards = EquipDataManager.GetEquipCardCount(equip), diamonds = GameDataManager.diamond;
                Boot.Screen<EquipmentShop>().content.GetChild(0).GetComponent<EquipSaleIapItem>().ClickBtnBuy();
                Shop.Border("BuyEquipBorder").GetComponent<EquipSaleBorder>().ClickBuyEquip();
                Assert.True(Boot.Run(() => Shop.Border("GameRewardBorder") != null, 5));
                Assert.Equal(cards + 1, EquipDataManager.GetEquipCardCount(equip));
                // Diamonds stay unchanged even though 500 were added, which shows the price was 0.
                Assert.Equal(diamonds, GameDataManager.diamond);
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
                // The test expects the top bar's stamina item to add 5 stamina for 8 diamonds, and
                // the new value must also be saved under "GameStrenth".
                Assert.True(Boot.Run(() => GameDataManager.strenth == stamina + 5, 5));
                Assert.Equal(diamonds - 8, GameDataManager.diamond);
                Assert.Equal(stamina + 5, PlayerPrefs.GetInt("GameStrenth"));
                Shop.Frames(3);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Played offline, the purchase is refused at once: the failure shows and no wait for the server is left up.
    [Fact]
    public void StaminaForDiamondsOfflineFailsWithoutWaiting()
    {
        Isolated.Run(() =>
        {
            // No server is started here, so the purchase below has to take the offline path.
            Boot.ToMainMenu();
            GameDataManager.ChangeDiamond(100, false);
            int stamina = GameDataManager.strenth, diamonds = GameDataManager.diamond;
            Boot.Screen<TopUiManager>().ClickBtnStrength();
            Shop.Border("StaminaShopBorder").GetComponentInChildren<StaminaIapItem>().ClickBtnBuy();
            Shop.Frames();
            Assert.NotNull(Shop.Border("IapFailedBorder"));
            // The waiting border and the isWaitingServer flag must both be clear, or later
            // server-bound actions would stay blocked behind a request that was never sent.
            Assert.Null(Shop.Border("WaitingServerRespBorder"));
            Assert.False(NetManager.GetInstance().isWaitingServer);
            Assert.Equal(stamina, GameDataManager.strenth);
            Assert.Equal(diamonds, GameDataManager.diamond);
            Assert.Empty(EngineHost.Exceptions);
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
                // The test expects row 33 to be the tools pack that adds 20 each of the no-wind
                // and zoom props.
                Shop.Row<ToolsPackIap>(33).ClickBtnBuy();
                Assert.True(Boot.Run(() => GameDataManager.GetPropCount(GamePropType.nowind) == nowind + 20, 5));
                Assert.Equal(zoom + 20, GameDataManager.GetPropCount(GamePropType.roomin));
                Assert.NotNull(Shop.Border("BuyTrainingGiftBorder"));
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // A returning player (the training guide done, today's spin already popped) online at the main menu, with what
    // the device's save also holds; the menu has popped its offer, if any. Dispose to stop the server.
    static IDisposable ReturningPlayer(Action save = null)
    {
        Boot.Prepare();
        // These prefs are written before the server starts and before the login, so the game reads
        // them as the existing save at startup.
        PlayerPrefs.SetInt("loadGameCount", 1);
        PlayerPrefs.SetInt("isGuidTraining", 1);
        PlayerPrefs.SetInt("isPopSpinDaily", 1);
        PlayerPrefs.SetString("popStartTime", DateTime.Now.ToString());
        // The caller's save runs after the defaults, so it can override any of them.
        if (save != null) save();
        IDisposable server = Boot.Server();
        Boot.Online();
        Shop.Frames();
        // The server is returned without being disposed, which leaves it running for the caller's
        // using block.
        return server;
    }

    [Fact]
    public void FirstPurchasePackPaidGivesChestAndEndsOffer()
    {
        Isolated.Run(() =>
        {
            using (ReturningPlayer())
            {
                Shop.Border("IapFirstPurchase").GetComponentInChildren<FirstPurchaseIap>().ClickBtnBuy();
                Shop.Frames(2);
                Assert.NotNull(Shop.Border("PurchasingBorder"));
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => Shop.Border("palChestAward") != null, 5));
                Shop.Frames();
                // Once paid, the offer border closes and the first-purchase offer must no longer
                // be on sale.
                Assert.Null(Shop.Border("IapFirstPurchase"));
                Assert.False(GameSDKManager.GetInstance().GetIapIns().IsFirstPurchaseSaling());
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // On a launch after the first-purchase offer, the menu pops one of the one-time packs still on sale: here only
    // the magician's head is left, which gives its gold, diamonds and head once paid.
    [Fact]
    public void MenuPopsAOneTimePackAfterTheFirstPurchase()
    {
        Isolated.Run(() =>
        {
            using (ReturningPlayer(() =>
            {
                PlayerPrefs.SetInt("isPopFirstPurchase", 1);
                PlayerPrefs.SetString("firstPurchaseStart", DateTime.Now.AddDays(-1).ToString());
                // Marking these three packs as sold leaves them out of the menu's pick.
                foreach (string pack in new[] { "firstPurchaseStatus", "multiEpicStatus", "trainEpicStatus" })
                    PlayerPrefs.SetInt(pack, (int)IapSaleStatus.saled);
                // With ads already off, the ads-removal pack is not a candidate either, which is
                // what leaves only the head pack.
                PlayerPrefs.SetInt("isAdvOn", 0);
            }))
            {
                int gold = GameDataManager.gold, diamonds = GameDataManager.diamond;
                Shop.Border("IapMagicHeadBorder").GetComponentInChildren<MagicianHeadIap>().ClickBtnBuy();
                Shop.Frames(2);
                // Gold is unchanged until the store reports the payment.
                Assert.Equal(gold, GameDataManager.gold);
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => Shop.Border("BuyMaigcheadBorder") != null, 5));
                Shop.Frames();
                Assert.Null(Shop.Border("IapMagicHeadBorder"));
                Assert.Equal(gold + 5000, GameDataManager.gold);
                Assert.Equal(diamonds + 100, GameDataManager.diamond);
                // Besides the gold and diamonds, the purchase selects head 11 as the player's own
                // head.
                Assert.Equal(11, HeadManager.selfHead);
                Assert.True(GameSDKManager.GetInstance().GetIapIns().IsMagicHeadSaled());
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // On the stage offer's last day the select screen pops it; paid, it gives its nine-card chest and leaves the shop.
    [Fact]
    public void StageOfferPaidGivesNineCardChest()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online(save: () =>
            {
                PlayerPrefsX.SetIntList("multiStageSaleStatus", new System.Collections.Generic.List<int> { (int)IapSaleStatus.saling });
                // A start 150 hours back puts the offer on its last day, which is what makes the
                // select screen pop it.
                PlayerPrefsX.SetStringArray("multiStageSaleStart", DateTime.Now.AddHours(-150).ToString());
            }))
            {
                Arena.Tap(m => m.btnClassic, m => m.ClickBtnClassic());
                Shop.Frames();
                Shop.Border("IapMultiStageBorder").GetComponentInChildren<MultiStageIap>().ClickBtnBuy();
                Shop.Frames(2);
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => Shop.Border("palChestAwardNine") != null, 5));
                Assert.True(GameSDKManager.GetInstance().GetIapIns().IsMutiStageSaled(2));
                Shop.Frames();
                Assert.Null(Shop.Border("IapMultiStageBorder"));
                // Clearing the borders and going back to the menu is needed before the shop can be
                // opened from the bottom bar.
                UIBaseManager.ClearAllBorders();
                UIBaseManager.BackAndHideCvs(false);
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                Shop.Frames();
                // The shop hides its stage offer once that offer has been bought.
                Assert.False(Boot.Screen<ArcheryShopUi>().multiStageIap.gameObject.activeSelf);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    [Fact]
    public void RemoveAdsPackPaidTurnsAdsOff()
    {
        Isolated.Run(() =>
        {
            using (ReturningPlayer())
            {
                // The first-purchase popup is closed first, so the remove-ads button underneath
                // can be reached.
                Shop.Border("IapFirstPurchase").GetComponentInChildren<FirstPurchaseIap>().ClickBtnClose();
                GiftPopControl offers = Boot.Screen<GiftPopControl>();
                Assert.True(offers.btnRemoveAdv.gameObject.activeSelf);
                offers.ClickRemoveAdv();
                Shop.Border("IapRemoveAdv").GetComponentInChildren<RemoveAdvIap>().ClickBtnBuy();
                Shop.Frames(2);
                // Ads stay on while the payment is pending, so nothing is granted before the store
                // answers.
                Assert.Equal(1, GameDataManager.isAdvOn);
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => Shop.Border("BuyNoAdvBorder") != null, 5));
                Assert.Equal(0, GameDataManager.isAdvOn);
                // The ads-off state must be saved as well as held in memory, or it would come back
                // on the next launch.
                Assert.Equal(0, PlayerPrefs.GetInt("isAdvOn", 1));
                Assert.False(offers.btnRemoveAdv.gameObject.activeSelf);
                Shop.Frames();
                Assert.Null(Shop.Border("IapRemoveAdv"));
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // The select screen's epic pack button opens the pack; paid, it gives a nine-card chest and the button goes.
    [Fact]
    public void EpicPackFromSelectScreenGivesNineCardChest()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                Arena.Tap(m => m.btnClassic, m => m.ClickBtnClassic());
                Shop.Frames();
                Boot.Screen<MultiEpicPushBtn>().ClickBtnPushBorder();
                Shop.Border("IapMultiEpicBorder").GetComponentInChildren<MultiEpicIap>().ClickBtnBuy();
                Shop.Frames(2);
                // The epic pack is not yet sold before the store answers; the paired assertion
                // after the reply shows the payment itself flips it.
                Assert.False(GameSDKManager.GetInstance().GetIapIns().IsMutiEpicGiftSaled());
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => Shop.Border("palChestAwardNine") != null, 5));
                Assert.True(GameSDKManager.GetInstance().GetIapIns().IsMutiEpicGiftSaled());
                Shop.Frames();
                Assert.Null(Shop.Border("IapMultiEpicBorder"));
                // Boot.Screen returns null once the push button has been removed from the select
                // screen.
                Assert.Null(Boot.Screen<MultiEpicPushBtn>());
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // A training match lost with no stamina left: the finish screen offers unlimited stamina, paid once for good.
    [Fact]
    public void UnlimitedStaminaOfferedAtTheTrainingFinishWithNoStamina()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.Server())
            {
                GameControl gc = OutOfArrows();
                // Stamina is drained to zero before the revive is declined, because the finish
                // screen only offers unlimited stamina when none is left.
                GameDataManager.ChangeStrenth(-GameDataManager.strenth);
                ((GameUiManger)gc.GetGameUi()).ClickBtnNotPayExtraArrow();
                Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsTrainFinish", 10));
                Shop.Frames(2);
                Shop.Border("TrainNoLimitPromStamina").GetComponentInChildren<NoLimitedEnergyIap>().ClickBtnBuy();
                Shop.Frames(2);
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => Shop.Border("BuyTrainingGiftBorder") != null, 5));
                Assert.True(GameSDKManager.GetInstance().GetIapIns().IsUnlimitSaled());
                Shop.Frames();
                Assert.Null(Shop.Border("TrainNoLimitPromStamina"));
                Assert.Empty(EngineHost.Exceptions);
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
                // Boot.Start is used rather than Boot.Online so the test can step in while loading
                // is still waiting for store prices.
                Boot.Start();
                Assert.True(Boot.Run(() => GameSDKManager.s_instance != null && GameSDKManager.s_instance.GetIapIns().loadPriductsStatus == LoadProductsStatus.loading, 10));
                // The store's answer here holds only diamond_1, so only that product's price
                // should change.
                GameSDKManager.GetInstance().OnMessageProducts("{\"diamond_1\":{\"productID\":\"diamond_1\",\"price\":\"EUR 1.09\"}}");
                Assert.True(Boot.Run(Boot.AtMenu));
                IapControl iap = GameSDKManager.GetInstance().GetIapIns();
                Assert.Equal(LoadProductsStatus.loadSuccess, iap.loadPriductsStatus);
                // IAP entry 1 now shows the store's price string instead of the configured one.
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
            // At stage 3, after a lost match, with less gold than the stage's fee.
            using (Arena.Online(3))
            {
                GameDataManager.ChangeDiamondOnline(100);
                // Gold is set to zero, so a pack that adds 1500 gold leaves exactly 1500.
                GameDataManager.ChangeGoldOnline(-GameDataManager.gold);
                // One recorded loss plus too little gold for stage 3's fee are what make the
                // select screen offer the pack.
                GameDataManager.gameFailedTime = 1;
                Arena.Tap(m => m.btnClassic, m => m.ClickBtnClassic());
                Shop.Frames();
                // The select screen offers the pack once; closed, the offer stays as the screen's button.
                Shop.Border("CoinOfferBorder").GetComponentInChildren<EnterFeeIapItem>().ClickBtnClose();
                Shop.Frames();
                Assert.Null(Shop.Border("CoinOfferBorder"));
                MultiFeePushBtn button = Boot.Screen<MultiFeePushBtn>();
                button.ClickBtnPushBorder();
                int diamonds = GameDataManager.diamond;
                Shop.Border("CoinOfferBorder").GetComponentInChildren<EnterFeeIapItem>().ClickBtnBuy();
                Assert.True(Boot.Run(() => GameDataManager.gold == 1500, 5));
                Assert.Equal(diamonds - 30, GameDataManager.diamond);
                // The pop count is 2 here: one pop from the select screen and one from the button.
                Assert.Equal(2, PlayerPrefs.GetInt("stageOfferFeePopCount"));
                Shop.Frames();
                Assert.Null(Shop.Border("CoinOfferBorder"));
                // After the sale the button disappears, so the offer cannot be bought twice.
                Assert.False(button.gameObject.activeInHierarchy);
                Assert.Empty(EngineHost.Exceptions);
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
                Shop.Row<DimaondIapItem>(1).ClickBtnBuy();
                Shop.Frames(2);
                // The first launch ends right after the store reports payment, without waiting for
                // the server to deliver.
                Shop.StoreReplies(true);
            });
            // The server's clock is moved two minutes ahead, so the second launch happens later
            // than the first from the server's side.
            server.Now = () => DateTime.Now.AddMinutes(2);
            Isolated.Run(() =>
            {
                Shop.Relaunch(true);
                Boot.Online();
                int diamonds = GameDataManager.diamond;
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                UIBaseManager.BackAndHideCvs(false);
                // Going into the shop and back gives the relaunched game the chance to deliver the
                // lost purchase, shown by the reward border.
                Assert.True(Boot.Run(() => Shop.Border("GameRewardBorder") != null, 2));
                Assert.Equal("[]", PlayerPrefs.GetString("iapLosts"));
                // Both the lost-purchase list and the transaction keys must be saved back as empty
                // JSON arrays, so the delivery cannot repeat on a later launch.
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
                Shop.Row<DimaondIapItem>(1).ClickBtnBuy();
                Shop.Frames(2);
                Shop.StoreReplies(false);
                Shop.Frames(2);
                Assert.NotNull(Shop.Border("IapFailedBorder"));
                Assert.Null(Shop.Border("PurchasingBorder"));
                // A refused payment must leave no pending order behind.
                Assert.Equal("[]", PlayerPrefs.GetString("iapOrders"));
                // The failure border is cleared so that the next purchase's borders are the only
                // ones up.
                UIBaseManager.ClearAllBorders();
                // The test expects row 10 to cost more diamonds than the player holds, so it must
                // change neither balance.
                Shop.Row<CoinsIapItem>(10).ClickBtnBuy();
                Shop.Frames(2);
                Assert.Equal(diamonds, GameDataManager.diamond);
                Assert.Equal(gold, GameDataManager.gold);
                // The not-enough-diamonds border leads to the shop canvas.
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
            using (ReturningPlayer())
            {
                Assert.NotNull(Shop.Border("IapFirstPurchase"));
                // The saved flag records that the offer has been popped, and it is what keeps the
                // menu from popping the offer again.
                Assert.Equal(1, PlayerPrefs.GetInt("isPopFirstPurchase"));
                Shop.Border("IapFirstPurchase").GetComponentInChildren<FirstPurchaseIap>().ClickBtnClose();
                Boot.Screen<BottomManager>().ClickBtnArcheryShop();
                // Coming back to the menu from the shop must not pop the offer a second time in
                // the same session.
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
            // The Android bridge answers canShowVideo with true and every other call with null, so
            // the video path goes ahead without a device.
            EngineHost.AndroidAnswer = (cls, method, args) => method == "canShowVideo" ? (object)true : null;
            using (Boot.Server())
            {
                GameControl gc = OutOfArrows();
                // Two earlier losses plus this one are what make the finish screen offer an item
                // to try.
                GameDataManager.gameFailedTime = 2;          // two matches lost before this one
                ((GameUiManger)gc.GetGameUi()).ClickBtnNotPayExtraArrow();
                Assert.True(Boot.Run(() => Object.FindObjectOfType<FailedEquipPushBorder>() != null, 10));
                int equip = EquipDataManager.tryOnceId;
                Assert.Equal(EquipQuality.epic, EquipDataManager.GetEquipData(equip).quality);
                Object.FindObjectOfType<FailedEquipPushBorder>().ClickBtnTryEquip();
                // The test waits for the server's reply before delivering the video reward, so the
                // reward is not applied while a request is still pending.
                Assert.True(Boot.Run(() => !NetManager.GetInstance().isWaitingServer, 5));
                GameSDKManager.GetInstance().OnMessageVideoReward("1");
                // The reward stores the number of tries from GameConfig and the item's id, and
                // equips the item in its slot.
                Assert.Equal(GameConfig.tryVideoEquipTime, PlayerPrefs.GetInt("tryEquipLeft"));
                Assert.Equal(equip, PlayerPrefs.GetInt("tryOnceId"));
                Assert.Equal(equip, EquipDataManager.GetCurEquipData(EquipDataManager.GetEquipData(equip).type).id);
                Shop.Frames();
                Assert.Null(Object.FindObjectOfType<FailedEquipPushBorder>());
                // The "done" notice is closed through its BorderBase, and the test then waits for
                // it to leave.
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
                // The video credits diamonds, in the amount of GameConfig.goldPerAdv, even though
                // the button is labelled for gold.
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
            // The sign-in panel shows after a short delay, so the test polls for it before
            // tapping.
            Assert.True(Boot.Run(() => sign.gameObject.activeInHierarchy, 2));
            sign.ClickBtnReceive();                           // Rare Sight (11) is earned by the first sign-in
            // A signed-in item is recorded as waiting in "newUnlockEquips" but is not owned yet.
            Assert.Equal(new[] { 11 }, PlayerPrefsX.GetIntList("newUnlockEquips"));
            Assert.False(EquipDataManager.IsOwnedEquip(11));
            Boot.Screen<MenuUiManager>().freeEquipGuid.ClickBtnStartGame();
            Assert.True(EquipDataManager.IsOwnedEquip(11));
            Assert.Equal(11, EquipDataManager.GetCurEquipId(EquipType.sight));
            // Index 10 of the saved card counts belongs to equip 11, which now holds one card.
            Assert.Equal(1, PlayerPrefsX.GetIntList("equipCardCount")[10]);
            Assert.Empty(PlayerPrefsX.GetIntList("newUnlockEquips"));
            // Running two more seconds lets any follow-up work on the menu run, so a late
            // exception would show up in the check below.
            EngineHost.RunFor(2);
            Assert.Empty(EngineHost.Exceptions);
        });
    }
}
