/*
 * Tests the makeup scenes reached by turning the map and tapping a building: tabs and item states,
 * painting a face layer by dragging an item onto an area, videos that unlock items or tabs, eye
 * styles worn by tap or drag, rotating the role, hints, and keeping paint across scenes. Glitter
 * turns the map with a drag on map_contest and enters MakeupEyes. Painted counts the
 * non-transparent pixels of a layer on the head's material, which is how paint and wipes are
 * measured. Grid merges category and item buttons, inactive ones included, so hidden tabs still
 * count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class MakeupTests
    {
        /// <summary>Turns the map by dragging a building in sight, and taps the building of the makeup scene.</summary>
        static Play Enter(Play play, string seen, float turn, string building) =>
            play.Do($"drag {seen} {turn} 0", "wait 3", "tap " + building, "wait 5");

        static Play Glitter() => Enter(new Play(Play.FirstFlowDone).Do("wait 4"), "map_contest", -1400f, "map_glitter");

        static int History => Object.FindObjectOfType<MakeupNewControl>().m_MakeupHistory.Count;

        static TallenorRoleEntity Role => TallenorRoot.GetInstance<TallenorRoleControl>().CurRole;
        static GameGLDStateUnit State => TallenorRoot.GetInstance<GameGLDControl>().StateUnit;
        /// <summary>
        /// Category buttons come before drag buttons, and Distinct drops a name that appears in
        /// both lists while keeping first-seen order.
        /// </summary>
        static string[] Grid(string scroll) => Play.Find(scroll + "/Grid").GetComponentsInChildren<MakeupCategoryButton>(true)
            .Select(b => b.name).Concat(Play.Find(scroll + "/Grid").GetComponentsInChildren<TallenorScrollDragButton>(true).Select(b => b.name)).Distinct().ToArray();
        static bool Active(string name) => Play.Find(name).activeSelf;
        static string Coins => Play.Find<UnityEngine.UI.Text>("CoinCount").text;

        /// <summary>The painted pixels of a layer of the head's material.</summary>
        static int Painted(string layer) => ((Texture2D)Role.Body.GetRenderer(TallenorRoleRendererID.Head).material.GetTexture(layer)).GetPixels().Count(c => c.a > 0f);

        [Fact]
        public void EnteringShowsTheSceneTabsAndATabShowsItsItemsWithTheirLocks()
        {
            Play play = Glitter();
            Assert.Equal("MakeupEyes", SceneManager.GetActiveScene().name);
            // The makeup scene turns multi-touch off; the last test checks that leaving restores
            // it.
            Assert.False(Input.multiTouchEnabled);
            Assert.IsType<MakeupAnimationData>(Role.Animation.SceneAnimData);
            Assert.Equal("head_layer2", Role.Body.GetRenderer(TallenorRoleRendererID.Head).material.GetTexture("_LayerTex2").name);
            Assert.Equal(new[] { "Eyeshadow", "Eyebrow", "Eyelash", "Eyecolor", "ForeheadPainting", "Eyeline" }, Grid("CategoryScroll").Take(6));
            Assert.False(Active("Eyeline"));
            Assert.Equal("btn_focus", Play.Find<UnityEngine.UI.Image>("Eyeshadow/BG").sprite.name);
            // Each tab lists ten items followed by the clear item.
            Assert.Equal(Enumerable.Range(1, 10).Select(i => $"Eyeshadow_{i:D3}").Append("makeup_item_clear"), Grid("ItemScroll"));

            play.Do("click Eyebrow", "wait 1");
            Assert.Equal("btn_normal", Play.Find<UnityEngine.UI.Image>("Eyeshadow/BG").sprite.name);
            Assert.Equal(Enumerable.Range(1, 10).Select(i => $"Eyebrow_{i:D3}").Append("makeup_item_clear"), Grid("ItemScroll"));
            Assert.True(Active("Eyebrow_001/Selected"));
            Assert.False(Active("Eyebrow_001/State/price"));
            Assert.True(Active("Eyebrow_002/State/lock") || Active("Eyebrow_002/State/getfree"));
            Assert.Equal("100", Play.Find<UnityEngine.UI.Text>("Eyebrow_004/State/price/priceText").text);
        }

        [Fact]
        public void DraggingALockedItemUnlocksItAndDraggingItOntoTheFacePaintsItsLayerWhichTheClearItemWipes()
        {
            // The first drag only unlocks the item: the balance drops to 380 and no paint, history
            // or place chance is recorded.
            Play play = Glitter().Do("drag Eyeshadow_001 to EyeArea", "wait 1");
            Assert.Equal("380", Coins);
            Assert.Empty(State.ContestPlaceChances);
            Assert.Empty(Object.FindObjectOfType<MakeupNewControl>().m_MakeupHistory);

            play.Do("drag Eyeshadow_001 to EyeArea", "wait 1");
            int painted = Painted("_LayerTex2");
            // The paint must cover at least one pixel and no more than a quarter of a 256 by 256
            // layer, that is 16384 pixels.
            Assert.InRange(painted, 1, 256 * 256 / 4);
            Assert.Equal(new[] { "Eyeshadow_0" }, Object.FindObjectOfType<MakeupNewControl>().m_MakeupHistory);
            // The painting stroke pays 20 coins, from 380 to 400, and adds the ChangeStylingItem
            // place chance.
            Assert.Equal("400", Coins);
            Assert.Contains(GameGLDContestPlaceChanceType.ChangeStylingItem.ToString(), State.ContestPlaceChances);

            // Dragging an item 700 units up scrolls the list to bring the clear item in reach;
            // clearing the mouth leaves the eye layer untouched.
            play.Do("drag Eyeshadow_005 0 700", "drag makeup_item_clear to MouthArea", "wait 1");
            Assert.Equal(painted, Painted("_LayerTex2"));
            play.Do("drag makeup_item_clear to EyeArea", "wait 1");
            Assert.Equal(0, Painted("_LayerTex2"));
        }

        [Fact]
        public void InTheBVersionATabBehindAVideoOpensOnTheClickThatWatchesIt()
        {
            // The B group is set through abGroup on the Play before the map is turned.
            Play play = Enter(new Play(Play.FirstFlowDone, abGroup: "B").Do("wait 4"), "map_contest", -1400f, "map_glitter");
            Assert.True(Active("Eyelash/State/getfree"));
            play.Do("click Eyelash", "wait 1");
            Assert.Contains("rewarded video watched", play.Output.ToString());
            Assert.DoesNotContain("Exception", play.Output.ToString());
            Assert.Equal("btn_focus", Play.Find<UnityEngine.UI.Image>("Eyelash/BG").sprite.name);
            // Opening the tab after the video shows its own items, starting with Eyelash_001.
            Assert.Equal("Eyelash_001", Grid("ItemScroll")[0]);
        }

        [Fact]
        public void AWatchedVideoGivesTheItem()
        {
            Play play = Glitter().Do("drag Eyeshadow_002 to EyeArea", "wait 1");
            Assert.Contains("rewarded video watched", play.Output.ToString());
            Assert.Equal("500", Coins);
            // After the video the item shows neither a free nor a price badge, and no buy-gold
            // popup opens.
            Assert.False(Active("Eyeshadow_002/State/getfree") || Active("Eyeshadow_002/State/price"));
            Assert.Null(Play.Find("NeedBuyGoldPopup"));
        }

        [Fact]
        public void AStrokeThatNeverMeetsTheFaceCountsForNothing()
        {
            Play play = Glitter().Do("drag Eyeshadow_004 -400 0", "wait 1", "drag Eyeshadow_004 -400 0", "wait 1", "click Back", "wait 7");
            Assert.Equal("400", Coins);
            // The balance of 400 shows the strokes paid nothing, and Makeup is not marked as
            // changed.
            Assert.DoesNotContain(GameGLDStylingStateType.Makeup, State.GetChangedStylingStateTypes());
        }

        [Fact]
        public void EyeStylesAreWornByTapOrDragOntoTheEyeAndClearingPutsTheFirstBack()
        {
            Play play = Glitter().Do("click Eyebrow", "wait 1", "click Eyebrow_004", "wait 1");
            Assert.True(Role.Dress.ItemIsDressed("eyebrow_004"));
            // The texture index is zero-based, so item 004 reads as 3.
            Assert.Equal(3, MakeupRoleData.Instance.GetTextureIndex(TallenorMakeupCategory.Eyebrow));
            Assert.True(Active("Eyebrow_004/Selected"));
            Assert.False(Active("Eyebrow_001/Selected"));

            // Dropping the clear item on the eye returns eye colour to the first eyeball, index 0.
            play.Do("click Eyecolor", "wait 1", "click Eyecolor_004", "wait 1", "drag Eyecolor_001 0 700", "drag makeup_item_clear to EyeArea", "wait 1");
            Assert.True(Role.Dress.ItemIsDressed("eyeball_001"));
            Assert.Equal(0, MakeupRoleData.Instance.GetTextureIndex(TallenorMakeupCategory.Eyecolor));

            play.Do("drag Eyecolor_001 0 -700", "drag Eyecolor_004 to EyeArea", "wait 1");
            Assert.True(Role.Dress.ItemIsDressed("eyeball_004"));
            Assert.Equal(3, MakeupRoleData.Instance.GetTextureIndex(TallenorMakeupCategory.Eyecolor));

            // MakeupClear puts both eyebrow and eye colour back on their first items.
            play.Do("click MakeupClear", "wait 1");
            Assert.True(Role.Dress.ItemIsDressed("eyebrow_001") && Role.Dress.ItemIsDressed("eyeball_001"));
            Assert.Equal(0, MakeupRoleData.Instance.GetTextureIndex(TallenorMakeupCategory.Eyebrow));
            Assert.Equal(0, MakeupRoleData.Instance.GetTextureIndex(TallenorMakeupCategory.Eyecolor));
        }

        [Fact]
        public void DragTurnsTheRoleHintsComeOnTheirTimersAndLeavingKeepsTheEyePaintForTheOtherScene()
        {
            Play play = Glitter();
            Assert.True(Active("CCGuideManager/hand"));
            float yaw = Role.transform.eulerAngles.y;
            play.Do("drag FaceArea 40 0");
            // A 40-unit drag on the face turns the role by between 10 and 20 degrees to the left.
            Assert.InRange(Mathf.DeltaAngle(yaw, Role.transform.eulerAngles.y), -20f, -10f);
            Assert.False(Active("CCGuideManager/hand"));
            // The hand hint hides during the drag and shows again after 5.5 seconds.
            play.Do("wait 5.5");
            Assert.True(Active("CCGuideManager/hand"));

            play.Do("drag Eyeshadow_001 to EyeArea", "wait 1", "drag Eyeshadow_001 to EyeArea", "wait 1", "click Eyecolor", "wait 1",
                "click Eyecolor_004", "wait 1", "click Back", "wait 7");
            Assert.Equal("Map", SceneManager.GetActiveScene().name);
            Assert.Contains(GameGLDStylingStateType.Makeup, State.GetChangedStylingStateTypes());

            // From the map, map_glitter is dragged by -435 to bring map_kisses in reach.
            Enter(play, "map_glitter", -435f, "map_kisses");
            Assert.Equal("MakeupFace", SceneManager.GetActiveScene().name);
            Assert.NotEmpty(Grid("CategoryScroll"));
            // The eye paint made in MakeupEyes is still on the head's layer in MakeupFace.
            Assert.True(Painted("_LayerTex2") > 0);

            play.Do("click Back", "wait 4", "click CoverShoot", "wait 1");
            Assert.True(Input.multiTouchEnabled);
        }
    }
}
