/*
 * Drives the map scene end to end. Each test boots the game through Play on an arranged saved
 * state and sends it typed wait, click, tap and drag commands. It then checks the camera, the
 * active scene, popups, lock and balloon marks, first-time-flow state and the captured output.
 * Most tests arrange every first-time-flow step as done so the map starts free, while the flow
 * tests mark only some steps or none. Some tests change scene directly with
 * TallenorMainController.EnterScene, and the Yaw and UiBlocked helpers read the main camera and
 * the UI canvas of whatever run is current.
 */
using System.Linq;
using TabTale;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class MapTests
    {
        /// <summary>
        /// Local yaw in degrees as Unity reports it (0 to 360), so the drag test measures turns
        /// with Mathf.DeltaAngle to keep a wrap past 360 from reading as a near-full turn.
        /// </summary>
        static float Yaw => Camera.main.transform.localEulerAngles.y;
        /// <summary>
        /// Input counts as blocked when the UI canvas's CanvasGroup stops taking raycasts.
        /// </summary>
        static bool UiBlocked => !TallenorMainController.Canvas_UI.GetComponent<CanvasGroup>().blocksRaycasts;

        [Fact]
        public void TheIntroAndTheReturnFlightBlockTheUiUntilTheyLand()
        {
            // One second in, the intro flight is still running, so the click must be refused, and
            // the output shows the refusal as "blocked: Map_Ranking".
            Play play = new Play(Play.FirstFlowDone).Do("wait 1", "click Map_Ranking");
            Assert.Contains("blocked: Map_Ranking", play.Output.ToString());

            // At 3.5 seconds the intro has landed facing a 44 degree yaw (checked to one decimal
            // place) and input is free again.
            play.Do("wait 2.5");
            Assert.Equal(44f, Yaw, 1);
            Assert.False(UiBlocked);

            play.Do("click CoverShoot", "wait 1");
            // Re-entering the map starts the return flight: half a second in, the camera is still
            // more than 4 units out and input is blocked, and three seconds in it rests within
            // 0.01 of (0, 0.788, 0) with input free.
            TallenorMainController.EnterScene(TallenorSceneID.Map);
            play.Do("wait 0.5");
            Assert.True(UiBlocked);
            Assert.True(Camera.main.transform.localPosition.magnitude > 4f);

            play.Do("wait 2.5");
            Assert.False(UiBlocked);
            Assert.True((Camera.main.transform.localPosition - new Vector3(0, 0.788f, 0)).magnitude < 0.01f);
        }

        [Fact]
        public void DraggingSpinsTheMapWithInertiaUnlessAPopupIsUp()
        {
            // The four-second wait lets the intro flight finish, since dragging during it would be
            // blocked.
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            float before = Yaw;
            play.Do("drag map_contest -300 0", "wait 1");
            float turned = Mathf.DeltaAngle(before, Yaw);
            // A leftward 300-pixel drag must turn the yaw positively by more than 80 degrees per
            // screen width dragged, e.g. more than 20 degrees at a width of 1200.
            Assert.True(turned > 300f * 80f / Screen.width, $"turned {turned}");

            // With the ranking popup open, the same drag must leave the yaw unchanged to three
            // decimal places.
            play.Do("click Map_Ranking");
            before = Yaw;
            play.Do("drag map_contest -300 0", "wait 1");
            Assert.Equal(before, Yaw, 3);
        }

        [Fact]
        public void TappingABuildingFliesToItsVenueOrOpensTheStoreOrMoreApps()
        {
            // The more-apps tap must show up only in the output, while the bank tap must open the
            // main store popup.
            Play play = new Play(Play.FirstFlowDone).Do("wait 4", "tap map_moreapps", "tap map_bank");
            Assert.Contains("Ads: more apps shown", play.Output.ToString());
            Assert.NotNull(Play.Find("Canvas_Popup/MainStorePopup"));

            // Closing the store and waiting out the flight block comes first, then the contest tap
            // flies there: one second later the scene is still Map, and Contest loads only after
            // two more.
            play.Do("click Popup_Close", "wait 4", "tap map_contest", "wait 1");
            Assert.Equal("Map", SceneManager.GetActiveScene().name);
            play.Do("wait 2");
            Assert.Equal("Contest", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheNearestTwoBuildingsAreTappedByTheirNames()
        {
            // A rightward 400-pixel drag turns the map so the fashionara building is near enough
            // to tap, and that tap must load Dressup_Designer.
            new Play(Play.FirstFlowDone).Do("wait 4", "drag map_contest 400 0", "wait 3", "tap map_fashionara", "wait 4");
            Assert.Equal("Dressup_Designer", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheMapButtonsOpenTheirPopupsTheStoreAndTheCouponScene()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            // Each tuple holds the map button, the popup it opens under Canvas_Popup and the
            // button that closes it; the rank popup has its own close button.
            foreach ((string button, string popup, string close) in new[] { ("Map_Ranking", "RankPopup", "popup_close_rank"),
                ("Map_DailyBonus", "DailyBonusPopup", "Popup_Close"), ("Map_Role", "SelectRolePopup", "Popup_Close"),
                ("Map_Btn_Store", "MainStorePopup", "Popup_Close") })
            {
                play.Do("click " + button);
                Assert.NotNull(Play.Find("Canvas_Popup/" + popup));
                // The waits around the close give each popup time to open and close, so the next
                // button starts from a map with no popup up.
                play.Do("wait 2", "click " + close, "wait 1");
            }

            // The coupon button must lead into the Jumpy sport scene, Dressup_Sport.
            play.Do("wait 4", "click Map_Coupon", "wait 4");
            Assert.Equal("Dressup_Sport", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheBGroupGetsTheAdFreeStoreIconAndItsStoreButtonSellsNoAds()
        {
            // Group B is handed to the boot through GAME_AB_GROUP. There the store icon uses the
            // map_adfree sprite, and the store button tries the NoAds purchase, which fails unpaid
            // without leaving any popup up.
            Play play = new Play(Play.FirstFlowDone, abGroup: "B").Do("wait 4", "click Map_Btn_Store");
            Assert.Equal("map_adfree", Play.Find<Image>("StoreIcon").sprite.name);
            Assert.Contains("Store: purchase of NoAds failed (unpaid)", play.Output.ToString());
            Assert.False(TallenorMainController.isPopupShowing);
        }

        [Fact]
        public void LockMarksFollowTheFullVersionPurchase()
        {
            // Before any purchase, the four venue marks under MapLocks are active and the contest
            // mark is not.
            new Play(Play.FirstFlowDone).Do("wait 1");
            string[] locked = { "map_hairsalon", "map_supreme", "map_partyshades", "map_fashionara" };
            Assert.All(locked, name => Assert.True(Play.Find("MapLocks/" + name).activeSelf));
            Assert.False(Play.Find("MapLocks/map_contest").activeSelf);

            // The FullVersion flag is reset in finally even if Dispatch throws, so the assertion
            // after it relies on the map having hidden the locks while handling the store-update
            // signal.
            StoreService.SetPurchasedForTest("FullVersion", true);
            try { TallenorRoot.GetInstance<TallenorStoreUpdateStateSignal>().Dispatch(); }
            finally { StoreService.SetPurchasedForTest("FullVersion", false); }
            Assert.All(locked, name => Assert.False(Play.Find("MapLocks/" + name).activeSelf));
        }

        [Fact]
        public void TheMapCouponShowsItsVenueBalloonAndGoesThereOnGoNow()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            // The map's first coupon is Jumpy's, so only its balloon is shown and the coupon card
            // is named JUMPY.
            Assert.True(Play.Find("MapBalloons/map_jumpy").activeSelf);
            Assert.False(Play.Find("MapBalloons/map_supreme").activeSelf);
            Assert.Equal("JUMPY", Play.Find<Text>("CouponName").text);

            play.Do("click coupon_gonow", "wait 4");
            Assert.Equal("Dressup_Sport", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheFirstTimeFlowRunsStepByStepAndLastsAcrossRuns()
        {
            // With no arrange step, the first-time flow starts from the beginning, so the ranking
            // click is refused under mask_4 and no rank popup exists. Picking role Tallenor2 logs
            // the Jumpy sale invitation step.
            Play play = new Play().Do("wait 4", "click Map_Ranking", "click Map_Role", "click role_Tallenor2", "wait 2");
            Assert.Contains("under mask_4: Map_Ranking", play.Output.ToString());
            Assert.Null(Play.Find("RankPopup"));
            Assert.Contains("FirstTimeFlow_4a_Jumpy_Sale_Invitation", play.Output.ToString());
            GameGLDControl gld = TallenorRoot.GetInstance<GameGLDControl>();
            Assert.Equal(GameRoleID.Tallenor2, gld.ClientUnit.SelectRoleData.RoleId);

            // The second run reuses the first run's data folder, so the saved role and steps carry
            // over, and the arrange step adds the last three steps. Closing the daily bonus popup
            // then ends the flow, logs the general notification and frees the UI.
            Play again = new Play(() => Play.StepsDone(GameGLDFirstFlowState.DressUpCoupon, GameGLDFirstFlowState.Contest,
                GameGLDFirstFlowState.CoverShoot), play.DataDir).Do("wait 4");
            Assert.NotNull(Play.Find("Canvas_Popup/DailyBonusPopup"));
            again.Do("click Popup_Close", "wait 1");
            Assert.True(TallenorRoot.GetInstance<GameGLDControl>().StateUnit.IsFirstFlowOver);
            Assert.Contains("Notification general", again.Output.ToString());
            Assert.False(UiBlocked);
        }

        [Fact]
        public void TheContestStepTalksFirstThenTakesOnlyATapOnTheContest()
        {
            // With only SelectRole and DressUpCoupon done, the contest step is next, so it opens
            // with the aside dialog and the character animator in a story_ state.
            Play play = new Play(() => Play.StepsDone(GameGLDFirstFlowState.SelectRole, GameGLDFirstFlowState.DressUpCoupon)).Do("wait 4");
            Assert.True(Augmentations.AsideControl.isShowing);
            Assert.StartsWith("story_", Play.Find<Animator>("MapFtueContest/Character").state);

            // During this step a tap on another building leaves the scene on Map, and only the
            // contest tap leaves.
            play.Do("wait 4", "tap map_covershoot", "wait 3");
            Assert.Equal("Map", SceneManager.GetActiveScene().name);
            play.Do("tap map_contest", "wait 3");
            Assert.Equal("Contest", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheRoleStandsAtItsSlotWithItsPortraitSwitchesAndIsCleanedUpOnLeaving()
        {
            // The chosen role stands at (20, 0, 0) on layer 9 with its avatar image shown, and the
            // map runs with multi-touch off.
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            GameObject tallenor = Play.Find("Tallenor");
            Assert.Equal(new Vector3(20, 0, 0), tallenor.transform.position);
            Assert.Equal(9, tallenor.layer);
            Assert.True(Play.Find("AvatarRawImage").activeSelf);
            Assert.False(Input.multiTouchEnabled);

            // Switching to Tallenor3 activates that model on the same layer and deactivates the
            // first one.
            play.Do("click Map_Role", "click role_Tallenor3", "wait 0.5");
            Assert.True(Play.Find("Tallenor3").activeSelf);
            Assert.Equal(9, Play.Find("Tallenor3").layer);
            Assert.False(tallenor.activeSelf);

            // Leaving the map turns multi-touch back on, no Tallenor2 object remains, and
            // CoverShoot finds the Tallenor3 model with its player_0/tooth child active.
            play.Do("click CoverShoot", "wait 1");
            Assert.True(Input.multiTouchEnabled);
            Assert.Null(Play.Find("Tallenor2"));
            Assert.True(Play.Find("Tallenor3/player_0/tooth").activeSelf);
        }

        [Fact]
        public void ReturningFromTheLockedSalonAfterTwoStylingsShowsTheContestHint()
        {
            // The arrange step records two styling states, hair style and makeup with different
            // last arguments, before the boot.
            Play play = new Play(() =>
            {
                Play.FirstFlowDone();
                GameGLDStateUnit state = GameGLDUnit.Load<GameGLDStateUnit>();
                state.UpdateStylingState(GameGLDStylingStateType.HairStyle, "", false);
                state.UpdateStylingState(GameGLDStylingStateType.Makeup, "", true);
            }).Do("wait 4");
            // Entering the locked salon for a second and coming back is what must raise the
            // contest effect and the guide hand within five seconds.
            TallenorMainController.EnterScene(TallenorSceneID.Hairsalon);
            play.Do("wait 1");
            TallenorMainController.EnterScene(TallenorSceneID.Map);
            play.Do("wait 5");

            Assert.True(Play.Find("ContestEffect").activeSelf);
            Assert.True(Play.Find("GuideRoot/CCGuideManager/hand").activeSelf);
        }

        [Fact]
        public void TheSmallMapViewsEnterTheirSceneCycleTheLightAndPickTheStoreIcon()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            // Group A, the default, gets the map_store sprite.
            Assert.Equal("map_store", Play.Find<Image>("StoreIcon").sprite.name);
            Material light = Play.Find<SkinnedMeshRenderer>("DiscoLight").material;
            // The disco light's cone color is sampled and must differ 0.1 seconds later.
            Color before = light.GetColor("_ConeColor");
            play.Do("wait 0.1");
            Assert.NotEqual(before, light.GetColor("_ConeColor"));

            play.Do("click CoverShoot", "wait 1");
            Assert.Equal("CoverShoot", SceneManager.GetActiveScene().name);
        }
    }
}
