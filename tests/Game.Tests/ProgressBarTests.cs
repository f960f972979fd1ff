/*
 * Drives the hair salon's progress bar by dispatching ProcessBarAddSignal, and checks what a full
 * bar sets off: the salon mini-game finish count, the skill-level popup that adds makeup
 * experience, the finished signal and the saved role profile. FillSalonBar is the shared arrange
 * step, and both tests call it on a run whose first-time flow is done after the intro wait.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class ProgressBarTests
    {
        /// <summary>
        /// Fetched on every use rather than kept, since each Play boots a new run.
        /// </summary>
        static GameGLDControl Gld => TallenorRoot.GetInstance<GameGLDControl>();

        /// <summary>Enters the salon and sends its five +20 steps, as its wash and styling do; returns once the bar is full.</summary>
        static Image FillSalonBar(Play play)
        {
            TallenorMainController.EnterScene(TallenorSceneID.Hairsalon);
            play.Do("wait 2");
            Image fill = Play.Find<Image>("ProcessBar/Fill");
            // Five +20 steps add up to 100. Only the first waits 1.5 seconds and taps Star, and
            // the rest wait half a second.
            for (int i = 0; i < 5; i++)
            {
                TallenorRoot.GetInstance<ProcessBarAddSignal>().Dispatch(20);
                play.Do(i == 0 ? "wait 1.5" : "wait 0.5", i == 0 ? "tap Star" : "wait 0");
            }
            // Polls at most 30 half-second waits (15 seconds) for the bar to fill, and returns the
            // fill even if it never does, leaving the check to the caller.
            for (int i = 0; i < 30 && fill.fillAmount < 1f; i++) play.Do("wait 0.5");
            return fill;
        }

        [Fact]
        public void FiveStepsFillTheSalonBarAndTheSkillPopupAddsMakeupExperienceThenReportsTheEnd()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            Image fill = FillSalonBar(play);
            int finished = 0;
            // The listener is added once the bar is full but while the popup is up, so the count
            // of one shows the finished signal comes after the popup, once.
            TallenorRoot.GetInstance<ProcessBarFinishedSignal>().AddListener(() => finished++);
            Assert.Equal(1f, fill.fillAmount, 3);
            Assert.Equal(1, Gld.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Hairsalon));
            Assert.NotNull(Play.Find("Canvas_UI/SkillLevelPopup"));

            play.Do("wait 6");
            Assert.Equal(1, finished);
            Assert.Null(Play.Find("Canvas_UI/SkillLevelPopup"));
            // The gained experience must land between 15 and 50, and the same value must appear in
            // the role profile JSON saved to PlayerPrefs.
            Assert.InRange(Gld.RoleProfileUnit.MainRoleProfile.MakeupSkill.Value, 15, 50);
            Assert.Contains("\"MakeupSkill\":{\"Value\":" + Gld.RoleProfileUnit.MainRoleProfile.MakeupSkill.Value + "}", PlayerPrefs.GetString("GLD_GameGLDRoleProfileUnit"));
        }

        [Fact]
        public void ExperiencePastTheLevelsNeedRaisesTheSkillLevel()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            // Starting makeup experience at 55 makes the gain pass the level's need, so the popup
            // shows Lvl.1 first and Lvl.2 after three seconds, with CurrLevel at 2.
            Gld.RoleProfileUnit.MainRoleProfile.MakeupSkill.Value = 55;
            FillSalonBar(play);
            Assert.Equal("Lvl.1", Play.Find<Text>("SkillLevelPopup/Panel/ProcessBar/makeup/Level").text);

            play.Do("wait 3");
            Assert.Equal("Lvl.2", Play.Find<Text>("SkillLevelPopup/Panel/ProcessBar/makeup/Level").text);
            Assert.Equal(2, Gld.RoleProfileUnit.MainRoleProfile.MakeupSkill.CurrLevel);
        }
    }
}
