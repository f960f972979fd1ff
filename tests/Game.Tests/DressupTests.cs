/*
 * Tests the accessory dress-up scene reached through map_blingme: its category tabs and each tab's
 * items with their price, free and lock states, then wearing, removing, buying and swapping
 * bracelets. Items reads the item grid afresh on every use, so it always reflects the current tab.
 * The final test checks that the worn look survives the return to the map.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class DressupTests
    {
        static TallenorRoleEntity Role => TallenorRoot.GetInstance<TallenorRoleControl>().CurRole;
        static bool Active(string name) => Play.Find(name).activeSelf;
        static string Coins => Play.Find<Text>("CoinCount").text;
        /// <summary>
        /// Returns the item buttons' names in the grid's child order, so the assertions also fix
        /// their order.
        /// </summary>
        static string[] Items => Play.Find("ItemScroll/Grid").GetComponentsInChildren<TallenorDressupItemButton>().Select(b => b.name).ToArray();

        /// <summary>The accessory venue (Bling Me), which holds no sale.</summary>
        static Play BlingMe() => new Play(Play.FirstFlowDone).Do("wait 4", "tap map_blingme", "wait 5");

        [Fact]
        public void EnteringShowsTheVenueTabsAndATabShowsItsItemsWithTheirLocks()
        {
            Play play = BlingMe();
            Assert.Equal("Dressup_Accessory", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal(new[] { "bracelet", "earring", "glasses", "headphone", "necklace", "smartwatch", "tracker" },
                Play.Find("CategoryScroll/Grid").GetComponentsInChildren<TallenorDressupCategoryButton>().Select(b => b.name));
            Assert.Equal("btn_focus", Play.Find<Image>("bracelet/BG").sprite.name);
            Assert.Equal("icon_fitness-trackers", Play.Find<Image>("tracker/Icon").sprite.name);
            // The selected first tab shows four items named with zero-padded three-digit numbers.
            Assert.Equal(Enumerable.Range(1, 4).Select(i => $"accessory_bracelet_{i:D3}_001"), Items);

            play.Do("click earring", "wait 1");
            Assert.Equal("btn_normal", Play.Find<Image>("bracelet/BG").sprite.name);
            Assert.Equal(Enumerable.Range(1, 4).Select(i => $"accessory_earring_{i:D3}_001"), Items);
            // The first earring shows no price, the second costs 150, the third is free through
            // getfree and the fourth is locked.
            Assert.False(Active("accessory_earring_001_001/State/price"));
            Assert.Equal("150", Play.Find<Text>("accessory_earring_002_001/State/price/priceText").text);
            Assert.True(Active("accessory_earring_003_001/State/getfree"));
            Assert.True(Active("accessory_earring_004_001/State/lock"));
        }

        [Fact]
        public void ClickingAnItemWearsOrRemovesItAfterItIsBoughtTheThirdClickLightsNextAndTheLookIsKept()
        {
            Play play = BlingMe().Do("click accessory_bracelet_001_001");
            // Right after the click, before any wait, the role plays one of the two dress
            // reactions.
            Assert.Contains(Role.Animation.CurrAnimData.AnimName, new[] { "dress_clothes", "dress_nolike" });
            play.Do("wait 1");
            Assert.True(Role.Dress.ItemIsDressed("accessory_bracelet_001_001"));
            Assert.True(Active("accessory_bracelet_001_001/Select"));
            // Wearing the first bracelet also marks Accessories as a changed styling type.
            Assert.Equal("520", Coins);
            Assert.Contains(GameGLDStylingStateType.Accessories, TallenorRoot.GetInstance<GameGLDControl>().StateUnit.GetChangedStylingStateTypes());

            play.Do("click accessory_bracelet_001_001", "wait 1");
            Assert.False(Role.Dress.ItemIsDressed("accessory_bracelet_001_001"));
            Assert.False(Active("accessory_bracelet_001_001/Select"));
            // The Next button is not animated yet after a single item.
            Assert.False(LeanTween.isTweening(Play.Find("Next")));

            play.Do("click accessory_bracelet_002_001", "wait 2");
            // Buying the second bracelet takes the balance from 520 to 390, a cost of 130, and
            // Next starts tweening.
            Assert.Equal("390", Coins);
            Assert.True(Role.Dress.ItemIsDressed("accessory_bracelet_002_001"));
            Assert.True(LeanTween.isTweening(Play.Find("Next")));

            play.Do("click accessory_bracelet_004_001", "wait 1");
            // A locked item is not worn when clicked.
            Assert.False(Role.Dress.ItemIsDressed("accessory_bracelet_004_001"));
            play.Do("click accessory_bracelet_003_001", "wait 2");
            Assert.True(Role.Dress.ItemIsDressed("accessory_bracelet_003_001"));
            // Only one bracelet is worn at a time, so the third replaces the second.
            Assert.False(Role.Dress.ItemIsDressed("accessory_bracelet_002_001"));

            play.Do("click Next", "wait 4");
            Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(Role.Dress.ItemIsDressed("accessory_bracelet_003_001"));
        }
    }
}
