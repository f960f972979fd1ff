/*
 * Checks the ranking popup: the row contents, the player's one-time slide to a new rank, renaming,
 * closing, and the rate-us popup the third launch brings. Row reads a Text under Content/Row{n}.
 * The slide test saves the profile before the boot and then starts a second run on the same data
 * folder to check what persisted.
 */
using System.Linq;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class RankTests
    {
        static string Row(int row, string part) => Play.Find<Text>($"Content/Row{row}/{part}").text;

        [Fact]
        public void TheRowsShowTheRankingAndThePlayersRiseSlidesOnceAcrossLaunches()
        {
            // The saved profile puts the player at rank 8 with a change of 2 and asks for the
            // ranking to be shown, so the popup starts the player on row 10, the old place.
            Play play = new Play(() =>
            {
                Play.FirstFlowDone();
                GameGLDRoleProfileUnit profiles = GameGLDUnit.Load<GameGLDRoleProfileUnit>();
                GameGLDRoleProfileData player = profiles.MainRoleProfile;
                player.Fans.Value = 5000;
                player.Ranking = 8;
                player.RankingChange = 2;
                profiles.ShouldShowRanking = true;
                profiles.Save();
            }).Do("wait 4", "click Map_Ranking", "wait 0.5");
            Assert.Equal("Ava", Row(1, "rolename"));
            Assert.Equal("98,000", Row(1, "fansNum"));
            Assert.Equal("Player(You)", Row(10, "rolename"));
            Transform playerRow = Play.Find("Content/Row10").transform;
            // Rows sit 100 apart with row n at -(n - 0.5) × 100: row 10 at -950 and row 8 at -750,
            // so the slide moves the player up 200.
            Assert.Equal(-950f, playerRow.localPosition.y, 1);

            play.Do("wait 3");
            Assert.Equal(-750f, playerRow.localPosition.y, 1);
            Assert.Equal("8", Row(10, "ItemText"));
            // Once the slide has run, the show flag is cleared.
            Assert.False(TallenorRoot.GetInstance<GameGLDControl>().RoleProfileUnit.ShouldShowRanking);

            // Reopening in the same run must put the player straight on row 8 with no slide.
            play.Do("click popup_close_rank", "wait 1", "click Map_Ranking", "wait 3");
            Assert.Equal("Player(You)", Row(8, "rolename"));
            Assert.Equal(-750f, Play.Find("Content/Row8").transform.localPosition.y, 1);

            // A new launch on the same data folder must also skip the slide, since the cleared
            // flag was saved.
            new Play(dataDir: play.DataDir).Do("wait 4", "click Map_Ranking", "wait 0.5");
            Assert.Equal("Player(You)", Row(8, "rolename"));
            Assert.Equal(-750f, Play.Find("Content/Row8").transform.localPosition.y, 1);
        }

        [Fact]
        public void RenamingSavesANonEmptyNameForEveryRowAndKeepsTheStoredOneForAnEmptyName()
        {
            // Clicking the player's name cell and typing renames the player, and the row shows the
            // name with "(You)" added.
            Play play = new Play(Play.FirstFlowDone).Do("wait 4", "click Map_Ranking", "wait 2", "click Row10/rolename", "type Anna");
            Assert.Equal("Anna(You)", Row(10, "rolename"));
            Assert.Equal("Anna", TallenorRoot.GetInstance<GameGLDControl>().RoleProfileUnit.MainRoleProfile.NickName);

            // Typing nothing must keep Anna, and a later non-empty name must still replace it.
            play.Do("click Row10/rolename", "type ");
            Assert.Equal("Anna(You)", Row(10, "rolename"));
            play.Do("click Row10/rolename", "type Bea");
            Assert.Equal("Bea(You)", Row(10, "rolename"));
        }

        [Fact]
        public void ClosingTheRankListClosesIt()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4", "click Map_Ranking", "wait 2", "click popup_close_rank", "wait 1");
            Assert.False(TallenorMainController.isPopupShowing);
        }

        [Fact]
        public void TheRateUsPopupOnTheThirdLaunchGivesTheServiceEachAnswer()
        {
            // The launch counter is set to 2, so this boot is the third launch and the rate-us
            // popup is up within one second.
            Play play = new Play(() => { Play.FirstFlowDone(); PlayerPrefs.SetInt("RateUs_Launches", 2); }).Do("wait 1");
            RateUsService service = (RateUsService)TallenorRoot.GetInstance<IRateUsService>();
            Assert.NotNull(Play.Find("Canvas_Popup/RateUsPopup"));

            play.Do("click AskMe", "click RateNow", "click Later", "wait 1");
            // Each of the three clicks must reach the service as one result, in order, with AskMe
            // and Later both giving Close.
            Assert.Equal(new[] { (RateUsDialogResult.Close, true), (RateUsDialogResult.Rate, true), (RateUsDialogResult.Close, true) },
                service.Results.ToArray());
            Assert.Contains("RateUs_Rate", play.Output.ToString());
            Assert.Contains("RateUs_Avoided {Scene: None, Session_Number: 1, Clicked: Later}", play.Output.ToString());
            Assert.False(TallenorMainController.isPopupShowing);
        }
    }
}
