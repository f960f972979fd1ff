/*
 * Drives the map through a Play session to check how coins are spent and how items unlock. Each
 * test builds lockable items on the map's UI with Item, works them, and advances time with wait
 * commands. It then reads the stored balance, the CoinCount label, objects found by path and the
 * session's output. Every test starts a new Play with Play.FirstFlowDone and does wait 4 before
 * acting. From there the numbers follow from a balance of 500, which the counter shows at that
 * point. The abGroup given to Play changes what an RV video and the coin store button do, and a
 * second Play over the first one's DataDir reads back what was bought.
 */
using Player;
using TabTale;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class CoinTests
    {
        /// <summary>A venue's lockable item on the map's UI: its lock, price and "get free" labels and the spot
        /// where bought coins land.</summary>
        static GameButtonStateControl Item(string id, TallenorLockType lockType, int price)
        {
            // Parenting under MapUI makes the item reachable by paths such as
            // top_001/price/priceText. Set fills the control's label and coin-spot fields by name
            // before InitState reads them.
            GameObject item = Scenes.Ui(Play.Find("MapUI"), id);
            GameObject priceLabel = Scenes.Ui(item, "price");
            Scenes.Ui(priceLabel, "priceText").AddComponent<Text>();
            GameButtonStateControl state = Scenes.Set(item.AddComponent<GameButtonStateControl>(),
                ("m_LockLabel", Scenes.Ui(item, "lock")), ("m_PriceLabel", priceLabel), ("m_GetFreeLabel", Scenes.Ui(item, "getfree")),
                ("m_GoldTrans", Scenes.Ui(item, "gold").transform));
            // AllItems as the store product is the name that an IAP item's failed purchase prints
            // in the output.
            state.InitState(new TallenorLockableItemData { itemId = id, price = price, lockType = lockType, storeProductId = TallenorStoreID.AllItems },
                TallenorRoot.GetInstance<TallenorDressStateModel>());
            return state;
        }

        /// <summary>
        /// The stored balance, read from the model rather than from the CoinCount label, whose text
        /// moves toward it over time.
        /// </summary>
        static int Coins => TallenorRoot.GetInstance<GameGLDControl>().RoleProfileUnit.MainRoleCurrencyAmount;

        [Fact]
        public void APricedItemIsPaidWithFlyingCoinsOrAsksForCoinsAndStaysOwnedAcrossRuns()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            // A price of 200 against the starting 500 leaves 300 (500 - 200).
            GameButtonStateControl item = Item("top_001", TallenorLockType.Non, 200);
            bool released = false;
            item.OnReleased = () => released = true;
            Assert.Equal("200", Play.Find<Text>("top_001/price/priceText").text);

            // After wait 0.2 the balance is already 300 and Gold_Prefab is under CoinPanel, but
            // OnReleased has not run yet. It has run after a further wait 1, by which point the
            // price label is hidden and the counter reads 300.
            item.Work();
            play.Do("wait 0.2");
            Assert.Equal(300, Coins);
            Assert.NotNull(Play.Find("CoinPanel/Gold_Prefab"));
            Assert.False(released);
            play.Do("wait 1");
            Assert.True(released);
            Assert.True(item.IsPurchased);
            Assert.False(Play.Find("top_001/price").activeSelf);
            Assert.Equal("300", Play.Find<Text>("CoinCount").text);

            // A price of 1000 is more than the 300 left, so NeedBuyGoldPopup is shown.
            Item("top_002", TallenorLockType.Non, 1000).Work();
            Assert.NotNull(Play.Find("Canvas_Popup/NeedBuyGoldPopup"));

            // A second run given the first run's DataDir must find top_001 still purchased and the
            // balance still 300.
            new Play(null, play.DataDir).Do("wait 4");
            Assert.True(Item("top_001", TallenorLockType.Non, 200).IsPurchased);
            Assert.Equal(300, Coins);
        }

        [Fact]
        public void AVideoUnlocksAnRvItemAndAStoreItemStaysLockedWhileUnpaid()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            GameButtonStateControl rv = Item("hat_rv", TallenorLockType.RV, 0);
            GameButtonStateControl pricedRv = Item("hat_rv_priced", TallenorLockType.RV, 100);
            GameButtonStateControl iap = Item("hat_iap", TallenorLockType.IAP, 0);
            // An RV item priced 0 shows its getfree label, and an IAP item shows its lock.
            Assert.True(Play.Find("hat_rv/getfree").activeSelf);
            Assert.True(Play.Find("hat_iap/lock").activeSelf);

            // One video unlocks only the item it was watched for, so the RV item priced 100 stays
            // locked.
            rv.Work();
            Assert.Contains("Ads: rewarded video watched", play.Output.ToString());
            Assert.True(rv.IsPurchased);
            Assert.True(pricedRv.IsLocked);

            // The purchase ends unpaid, so the IAP item stays locked and its lock label stays
            // shown.
            iap.Work();
            Assert.Contains("Store: purchase of AllItems failed (unpaid)", play.Output.ToString());
            Assert.True(iap.IsLocked);
            Assert.True(Play.Find("hat_iap/lock").activeSelf);
        }

        [Fact]
        public void InTheBVersionOneVideoUnlocksEveryRvItem()
        {
            // In group B, one video on rv_1 also unlocks the priced rv_2, which then still shows
            // its price label rather than becoming free.
            Play play = new Play(Play.FirstFlowDone, abGroup: "B").Do("wait 4");
            GameButtonStateControl first = Item("rv_1", TallenorLockType.RV, 0);
            GameButtonStateControl priced = Item("rv_2", TallenorLockType.RV, 100);
            play.Do("wait 0.1");
            first.Work();

            Assert.True(first.IsPurchased);
            Assert.False(priced.IsLocked);
            Assert.True(Play.Find("rv_2/price").activeSelf);
        }

        [Fact]
        public void TheCounterCountsUpOnAGoldUpdateAndRereadsOnAFix()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            // An update of 250 with false moves only the shown count. It is partway after 0.3 and
            // at 750 after 1.3 in all. Dispatch(0, true) then sets the text straight back to 500,
            // the balance the counter rereads.
            Assert.Equal("500", Play.Find<Text>("CoinCount").text);
            TallenorRoot.GetInstance<GoldUpdateSignal>().Dispatch(250, false);
            play.Do("wait 0.3");
            Assert.NotEqual("500", Play.Find<Text>("CoinCount").text);
            play.Do("wait 1");
            Assert.Equal("750", Play.Find<Text>("CoinCount").text);

            TallenorRoot.GetInstance<GoldUpdateSignal>().Dispatch(0, true);
            Assert.Equal("500", Play.Find<Text>("CoinCount").text);

            // A purchase's count and an update's count that overlap, either way round, end on both changes.
            Item("top_001", TallenorLockType.Non, 200).Work();
            TallenorRoot.GetInstance<GoldUpdateSignal>().Dispatch(250, false);
            play.Do("wait 1.5");
            // 500 - 200 for the purchase, plus 250 for the update, gives 550.
            Assert.Equal("550", Play.Find<Text>("CoinCount").text);
            TallenorRoot.GetInstance<GoldUpdateSignal>().Dispatch(250, false);
            play.Do("wait 0.3");
            Item("top_002", TallenorLockType.Non, 200).Work();
            play.Do("wait 1.5");
            // 550 + 250 - 200 = 600, with the purchase made 0.3 into the update's count.
            Assert.Equal("600", Play.Find<Text>("CoinCount").text);
        }

        [Fact]
        public void TheCoinStoreButtonOpensTheMiniStoreOrBuysThePackAndPulses()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            Transform plus = Play.Find("CoinPanel/plus").transform;
            // The scale is sampled once after wait 4 and again 0.3 later, and a change between the
            // two shows the button is pulsing.
            float scale = plus.localScale.x;
            play.Do("wait 0.3");
            Assert.NotEqual(scale, plus.localScale.x);

            play.Do("click plus");
            Assert.NotNull(Play.Find("Canvas_Popup/MiniStorePopup"));
            play.Do("click Popup_Close", "wait 0.5");

            // In group B the same click starts the BuyGolds_B purchase instead of opening the mini
            // store, and that purchase fails as unpaid.
            play = new Play(Play.FirstFlowDone, abGroup: "B").Do("wait 4", "click plus");
            Assert.Contains("Store: purchase of BuyGolds_B failed (unpaid)", play.Output.ToString());
        }

        [Fact]
        public void TheNotEnoughCoinsPopupGoesToTheContestOrTheStoreOrCloses()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            // NeedBuyGoldPopup is opened three times, once per button. Popup_Close closes it and
            // logs the close event, gostore replaces it with MiniStorePopup, and gocontest loads
            // the Contest scene and logs that.
            TallenorMainController.ShowPopup("NeedBuyGoldPopup", IModalMaskType.NonMasked, TallenorAudioID.None);
            play.Do("wait 0.5", "click Popup_Close", "wait 0.5");
            Assert.False(TallenorMainController.isPopupShowing);
            Assert.Contains("Not_Enough_Coins_PopUp_Close", play.Output.ToString());

            TallenorMainController.ShowPopup("NeedBuyGoldPopup", IModalMaskType.NonMasked, TallenorAudioID.None);
            play.Do("wait 0.5", "click gostore", "wait 0.5");
            Assert.NotNull(Play.Find("Canvas_Popup/MiniStorePopup"));
            Assert.Null(Play.Find("Canvas_Popup/NeedBuyGoldPopup"));
            play.Do("click Popup_Close", "wait 0.5");

            TallenorMainController.ShowPopup("NeedBuyGoldPopup", IModalMaskType.NonMasked, TallenorAudioID.None);
            play.Do("wait 0.5", "click gocontest", "wait 1");
            Assert.Equal("Contest", SceneManager.GetActiveScene().name);
            Assert.Contains("Not_Enough_Coins_PopUp_Go_To_Contest", play.Output.ToString());
        }
    }
}
