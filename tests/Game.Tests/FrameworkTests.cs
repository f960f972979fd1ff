/*
 * Tests the scene framework through the map: binding and unbinding a scene's signals and data when
 * it is entered and left, routing a map button to its popup, and closing a popup. The first and
 * third tests start without FirstFlowDone, so the map's guide runs while they check binding and
 * the guide mask.
 */
using Game;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void EnteringTheMapBindsItsModuleAndInjectsItsManagerAndLeavingUnbindsThem()
        {
            // A bare session waits one second for the map to bind its data and signals.
            new Play().Do("wait 1");
            GameMapSceneManager manager = Play.Find<GameMapSceneManager>("MapManager");
            Assert.NotNull(manager.MapData);
            Assert.True(TallenorRoot.Binder.IsBound(typeof(GameMapBtnClickSignal)));
            Assert.True(TallenorRoot.Binder.IsBound(typeof(DailyProgressSignal)));

            TallenorMainController.EnterScene(TallenorSceneID.Contest);
            // Entering Contest directly and advancing the engine by one second unbinds the map's
            // signals and data.
            UnityEngine.Engine.Run(1f);

            Assert.Equal("Contest", SceneManager.GetActiveScene().name);
            Assert.False(TallenorRoot.Binder.IsBound(typeof(GameMapBtnClickSignal)));
            Assert.False(TallenorRoot.Binder.IsBound(typeof(GameMapData)));
            Assert.False(TallenorRoot.Binder.IsBound(typeof(DailyProgressSignal)));
        }

        [Fact]
        public void AClickOnAMapButtonReachesTheSceneManagerByItsId()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4", "click Map_Ranking");

            Assert.True(TallenorMainController.isPopupShowing);
            // The click must open the rank popup under Canvas_Popup.
            Assert.NotNull(Play.Find<TallenorGenericPopupBase>("Canvas_Popup/RankPopup/RankPopup"));
        }

        [Fact]
        public void ClosingAPopupReachesTheSceneWithItsKey()
        {
            Play play = new Play().Do("wait 4", "click Map_Role", "wait 0.5");
            Image guideMask = Play.Find<Image>("GuideMask");
            // The guide mask turns off while the popup is open and comes back once it closes.
            Assert.False(guideMask.enabled);
            Assert.True(TallenorMainController.isPopupShowing);

            play.Do("click SelectRolePopup/ScaleParent/Popup_Close", "wait 0.1");

            Assert.False(TallenorMainController.isPopupShowing);
            Assert.True(guideMask.enabled);
        }
    }
}
