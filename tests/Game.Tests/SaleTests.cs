/*
 * Plays the Jumpy sport sale that the map's coupon starts. It checks sale prices and marks, the
 * countdown that ends the sale, and the picks saved for other scenes. It also covers the
 * tug-of-war round that buys a sale item or marks it sold out, and the first-time coupon guide.
 * Jumpy and TapTokens chain onto a Play to reach and play the round, Item and Coins read the
 * scene, and Saved reads the JSON record of sale picks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class SaleTests
    {
        static GameGLDControl Gld => TallenorRoot.GetInstance<GameGLDControl>();
        static TallenorDressupItemButton Item(string name) => Play.Find<TallenorDressupItemButton>(name);
        static string Coins => Play.Find<Text>("CoinCount").text;
        /// <summary>
        /// The JSON that records each dress-up scene's sale picks, read back after the sale ends to
        /// find the accessory pick.
        /// </summary>
        static string Saved => PlayerPrefs.GetString("Record_DressSaleSaveData_scenes");
        /// <summary>
        /// A Jumpy top that the coupon puts on sale, used as the item to buy or lose.
        /// </summary>
        const string SaleTop = "sport_top_002_001";

        /// <summary>Turns the map to Jumpy, whose coupon the map holds first, and enters it on the Tops tab.</summary>
        static Play Jumpy(Play play) => play.Do("drag map_contest 400 0", "wait 3", "tap map_jumpy", "wait 5", "click top", "wait 1");

        /// <summary>Taps the good tokens as they come, for the whole round.</summary>
        static Play TapTokens(Play play)
        {
            // 85 taps half a game second apart, i.e. 17 seconds of play.
            for (int i = 0; i < 85; i++) play.Do("tap grab_add_001", "wait 0.2");
            return play;
        }

        [Fact]
        public void ACouponPutsItemsOnSaleUntilTheClockEndsAndThePicksAreKept()
        {
            Play play = Jumpy(new Play(Play.FirstFlowDone).Do("wait 4"));
            // Entering through the map coupon uses it up, so no current coupon item remains once
            // the sale is running.
            Assert.Null(Gld.CouponUnit.CurCouponItem);
            Assert.True(Item(SaleTop).InSaleMode);
            Assert.Equal("105", Play.Find<Text>(SaleTop + "/State/SalePrice/CurPrice").text);
            Assert.True(Play.Find(SaleTop + "/SaleIcon").activeSelf);
            Assert.True(Play.Find("top/Sale").activeSelf);
            Assert.Equal("30% OFF", Play.Find<Text>("CardRoot/CouponItemPrefab/Discount").text);
            // Picks for other scenes, such as Dressup_Accessory, are saved as the sale starts.
            Assert.Contains("\"Dressup_Accessory\":[\"", Saved);
            Assert.DoesNotContain("SALE_SAVE_KEY", Saved);

            play.Do("wait 60");
            // After 60 seconds the clock must read 50-some seconds left, and after 62 more the
            // scene's sale mode and card data are gone.
            Assert.Matches("^5[0-9] s left$", Play.Find<Text>("CardRoot/CouponItemPrefab/Time").text);
            play.Do("wait 62");
            Assert.False(Object.FindObjectOfType<TallenorDressupUIControl>().InSaleMode);
            Assert.Null(Object.FindObjectOfType<DressSaleControl>().SaleCardData);

            // The accessory pick's name is read out of the JSON, and its second underscore part is
            // the tab to open, e.g. "sport_top_002_001" gives "top".
            string accessoryPick = Saved.Split("\"Dressup_Accessory\":[\"")[1].Split('"')[0];
            // Back on the map, a turn to the accessory building opens that tab, and the pick must
            // still be on sale there after the Jumpy sale has ended.
            play.Do("click Back", "wait 7", "drag map_jumpy -250 0", "wait 3", "tap map_blingme", "wait 5", "click " + accessoryPick.Split('_')[1], "wait 1");
            Assert.Equal("Dressup_Accessory", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(Item(accessoryPick).InSaleMode);
        }

        [Fact]
        public void WinningTheTugOfWarBuysTheSaleItemAtItsSalePrice()
        {
            Play play = Jumpy(new Play(Play.FirstFlowDone).Do("wait 4")).Do("click " + SaleTop, "wait 4");
            Assert.NotNull(Play.Find("Canvas_Popup/dressup_game_guide"));
            TapTokens(play.Do("click Popup_Close", "wait 1")).Do("wait 5");
            Assert.Equal(1, Gld.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug_Win));
            // Coins start at 500 (see the losing test); 465 here is 50 above the 415 paid when the
            // win achievement was already taken, and 415 is 20 above 500 minus the 105 sale price.
            Assert.Equal("465", Coins);
            Assert.True(TallenorRoot.GetInstance<TallenorRoleControl>().CurRole.Dress.ItemIsDressed(SaleTop));
            Assert.False(DressSaleData.Instance.GetSaleEnable(SaleTop));
        }

        [Fact]
        public void ABadTapAfterQuickGoodTapsLeavesTheBarBelowWhereItStood()
        {
            // onTapClick is called directly, three good taps in the same frame and then one bad
            // tap, so the tap timing is exact.
            Play play = Jumpy(new Play(Play.FirstFlowDone).Do("wait 4")).Do("click " + SaleTop, "wait 4", "click Popup_Close", "wait 1");
            DressSaleVoteControl vote = Object.FindObjectOfType<DressSaleVoteControl>();
            Scrollbar bar = Play.Find("GragGame").GetComponentInChildren<Scrollbar>();
            float start = bar.value;
            for (int i = 0; i < 3; i++) vote.onTapClick(true);
            play.Do("wait 0.1");
            vote.onTapClick(false);
            play.Do("wait 1.5");
            // The bar must end below where it stood before the good taps.
            Assert.True(bar.value < start, bar.value + " after " + start);
        }

        [Fact]
        public void TheCouponGuideWithNothingToBuyLeavesTheUiFree()
        {
            Play play = new Play(() =>
            {
                Play.StepsDone(GameGLDFirstFlowState.SelectRole);
                // Only SelectRole is done, so the coupon guide runs, and 500 coins are taken away
                // to leave nothing affordable.
                GameGLDUnit.Load<GameGLDRoleProfileUnit>().DecreaseMainRoleCurrency(500, true);
            }).Do("wait 4", "click Map_Coupon", "wait 7");
            Assert.Null(Play.Find("guide_root"));
            play.Do("click Next", "wait 1");
            // With no guide_root built, the Next click must not be refused under it.
            Assert.DoesNotContain("under guide_root", play.Output.ToString());
        }

        [Fact]
        public void OnlyTheFirstWinPaysItsAchievement()
        {
            // GameCenter_WinItem preset to 1 marks the win achievement as paid, so this win must
            // leave 50 fewer coins than a first win.
            Play play = Jumpy(new Play(() => { Play.FirstFlowDone(); PlayerPrefs.SetInt("GameCenter_WinItem", 1); }).Do("wait 4"))
                .Do("click " + SaleTop, "wait 4");
            TapTokens(play.Do("click Popup_Close", "wait 1")).Do("wait 5");
            Assert.Equal(1, Gld.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug_Win));
            Assert.Equal("415", Coins);
        }

        [Fact]
        public void LosingMarksTheItemSoldOutAndPausingHoldsTheRound()
        {
            // The first back press comes while the guide popup is up; after closing it, the second
            // opens the pause popup, which stops time until resume.
            Play play = Jumpy(new Play(Play.FirstFlowDone).Do("wait 4")).Do("click " + SaleTop, "wait 4", "back", "click Popup_Close", "wait 2", "back");
            Assert.NotNull(Play.Find("Canvas_Popup/contest_catwalk_pause"));
            Assert.Equal(0f, Time.timeScale);
            play.Do("click contest_pause_resume", "wait 0.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Play.Find("GragGame/UIRoot").GetComponent<AudioSource>().isPlaying);

            // 25 seconds with no taps loses the round: no win is counted, the top shows sold out
            // and is saved, and the coins are still 500.
            play.Do("wait 25");
            Assert.Equal(0, Gld.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Tug_Win));
            Assert.True(Play.Find(SaleTop + "/SoldoutIcon").activeSelf);
            Assert.Contains(SaleTop, Saved);
            Assert.Equal("500", Coins);
        }

        [Fact]
        public void TheFirstCouponVisitGuidesToASaleItemThatAloneTakesInputAndLeavingDuringTheSaleAsksFirst()
        {
            // Only SelectRole is done, so the first coupon visit builds guide_root around
            // sport_dress_002_001 and refuses Next while it is up.
            Play play = new Play(() => Play.StepsDone(GameGLDFirstFlowState.SelectRole)).Do("wait 4", "click Map_Coupon", "wait 7");
            Assert.NotNull(Play.Find("guide_root/sport_dress_002_001"));
            Assert.Contains("FirstTimeFlow_5a_Jumpy_Sale_Item_Invitation", play.Output.ToString());
            play.Do("click Next", "wait 1");
            Assert.Contains("under guide_root: Next", play.Output.ToString());

            // Buying the guided item removes the guide, after which Next asks through the sale
            // pause popup, and leaving returns to Map with the DressUpCoupon step done.
            TapTokens(play.Do("click sport_dress_002_001", "wait 4", "click Popup_Close", "wait 1")).Do("wait 5");
            Assert.Null(Play.Find("guide_root"));
            play.Do("click Next", "wait 1");
            Assert.NotNull(Play.Find("Canvas_Popup/dress_sale_pause"));
            play.Do("click sale_leave", "wait 4");
            Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(Gld.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.DressUpCoupon));
        }

        [Fact]
        public void NothingOfTheCouponGuideOutlivesItsScene()
        {
            Play play = new Play(() => Play.StepsDone(GameGLDFirstFlowState.SelectRole)).Do("wait 4", "click Map_Coupon", "wait 7");
            Assert.True(Augmentations.AsideControl.isShowing);
            // The scene ends during the guide, the coupon step taken as done, as the sale's leave button would.
            Gld.StateUnit.SetFirstFlowStateCompleted(GameGLDFirstFlowState.DressUpCoupon, true);
            // Forcing the scene change mid-guide must leave no guide_root behind after ten
            // seconds, and the map's own guide hand and the contest tap must still work.
            TallenorMainController.EnterScene(TallenorSceneID.Map);
            play.Do("wait 10");
            Assert.Null(Play.Find("guide_root"));
            Assert.NotNull(Play.Find("GuideRoot/CCGuideManager/hand"));
            play.Do("tap map_contest", "wait 4");
            Assert.Equal("Contest", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
