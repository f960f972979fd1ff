/*
 * Tests the daily bonus popup on the map: the day markers, gift picks and their coins, the extra
 * pick offered by a rewarded video, the last day's open-all button, and closing. Open finishes the
 * first flow, runs any extra setup such as a stored DailyBonus_LastDay, and opens the popup. It
 * can also take a data directory so a second session can reuse the first one's saved data.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class DailyBonusTests
    {
        static string Help => Play.Find<Text>("DailyBonusPopup/BackGround/HelpText").text;
        static bool Shown(string path) => Play.Find(path).activeSelf;
        static int Coins => TallenorRoot.GetInstance<GameGLDControl>().RoleProfileUnit.MainRoleCurrencyAmount;

        static Play Open(System.Action arrange = null, string dataDir = null) =>
            new Play(() => { Play.FirstFlowDone(); arrange?.Invoke(); }, dataDir).Do("wait 4", "click Map_DailyBonus", "wait 1");

        [Fact]
        public void TheMarkersShowTheDaysAndAPickIsCreditedRecordedAndOfferedOncePerDay()
        {
            // A stored last day of 2 makes day 3 today and marks day 2 done.
            Play play = Open(() => PlayerPrefs.SetInt("DailyBonus_LastDay", 2));
            Assert.True(Shown("Day2/Done") && Shown("Day2/CompleteSymbol"));
            Assert.True(Shown("Day3/Today"));
            Assert.True(Shown("Day4/Coming"));
            Assert.Equal("Pick a gift!", Help);

            play.Do("click Gift2", "wait 2");
            // The picked gift's coins show both in the profile and on the coin text.
            Assert.Equal(700, Coins);
            Assert.Equal("700", Play.Find<Text>("CoinCount").text);
            Assert.True(Shown("Day3/Done"));
            play.Do("click HaveDone", "wait 3");
            Assert.False(TallenorMainController.isPopupShowing);

            // Reusing the first session's data directory keeps the day's claim, so the popup only
            // offers a return tomorrow and another pick adds no coins.
            Play again = Open(null, play.DataDir);
            Assert.Equal("Come back tomorrow for another gift!", Help);
            Assert.True(Shown("Day3/Done") && Shown("Day4/Coming"));
            again.Do("click Gift1", "wait 2");
            Assert.Equal(700, Coins);
        }

        [Fact]
        public void AVideoOffersAnotherGiftAndHaveDoneOpensTheRestAndCloses()
        {
            Play play = Open().Do("click Gift1", "wait 1");
            Assert.True(Shown("MoreAward"));
            // A second pick without the video reaches the box, which refuses it.
            play.Do("click Gift2", "wait 1");
            // The click is expected in the output, yet the box stays closed and the balance stays
            // at 600.
            Assert.Contains("clicked Gift2", play.Output.ToString());
            Assert.False(Shown("Gift2/Opened"));
            Assert.Equal(600, Coins);
            play.Do("click MoreAward", "wait 0.5");
            Assert.Contains("Ads: rewarded video watched", play.Output.ToString());
            Assert.Equal("Choose another gift!", Help);
            // The watched video changes the help text and hides the video button.
            Assert.False(Shown("MoreAward"));

            play.Do("click Gift2", "wait 1", "click HaveDone", "wait 0.5");
            // After the second pick, HaveDone opens the remaining box; the balance ends at 800, up
            // 200 from the single pick.
            Assert.True(Shown("Gift3/Opened"));
            play.Do("wait 3");
            Assert.False(TallenorMainController.isPopupShowing);
            Assert.Equal(800, Coins);
        }

        [Fact]
        public void OnTheLastDayOpenAllOpensEveryBox()
        {
            // On a stored last day of 5, the open-all button appears, and opening every box ends
            // at 1100 coins.
            Play play = Open(() => PlayerPrefs.SetInt("DailyBonus_LastDay", 5));
            Assert.True(Shown("OpenAllItem"));
            play.Do("click OpenAllItem", "wait 2");
            Assert.True(Shown("Gift1/Opened") && Shown("Gift2/Opened") && Shown("Gift3/Opened"));
            play.Do("wait 3");
            Assert.False(TallenorMainController.isPopupShowing);
            Assert.Equal(1100, Coins);
        }

        [Fact]
        public void TheCloseButtonAndTheBackKeyCloseIt()
        {
            Play play = Open().Do("click Popup_Close", "wait 1");
            Assert.False(TallenorMainController.isPopupShowing);

            // After the close button, the popup is opened again to check that the back key closes
            // it as well.
            play.Do("click Map_DailyBonus", "wait 1", "back", "wait 1");
            Assert.False(TallenorMainController.isPopupShowing);
        }
    }
}
