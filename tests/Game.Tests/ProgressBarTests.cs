using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class ProgressBarTests
    {
        [Fact]
        public void FiveStepsFillTheSalonBarAndTheSkillPopupAddsMakeupExperienceThenReportsTheEnd()
        {
            Play play = new Play(Play.FirstFlowDone).Do("wait 4");
            TallenorMainController.EnterScene(TallenorSceneID.Hairsalon);
            play.Do("wait 2");
            int finished = 0;
            TallenorRoot.GetInstance<ProcessBarFinishedSignal>().AddListener(() => finished++);
            GameGLDControl gld = TallenorRoot.GetInstance<GameGLDControl>();

            TallenorRoot.GetInstance<ProcessBarAddSignal>().Dispatch(20);
            play.Do("wait 1.5", "tap Star", "wait 1");
            Image fill = Play.Find<Image>("ProcessBar/Fill");
            Assert.InRange(fill.fillAmount, 0.05f, 0.15f);

            for (int i = 0; i < 4; i++)
            {
                play.Do("wait 0.5");
                TallenorRoot.GetInstance<ProcessBarAddSignal>().Dispatch(20);
            }
            for (int i = 0; i < 30 && fill.fillAmount < 1f; i++) play.Do("wait 0.5");
            Assert.Equal(1f, fill.fillAmount, 3);
            Assert.Equal(1, gld.MiniGameUnit.GetMiniGameFinishCount(GameGLDMiniGameType.Hairsalon));
            Assert.NotNull(Play.Find("Canvas_UI/SkillLevelPopup"));

            play.Do("wait 6");
            Assert.Equal(1, finished);
            Assert.Null(Play.Find("Canvas_UI/SkillLevelPopup"));
            Assert.InRange(gld.RoleProfileUnit.MainRoleProfile.MakeupSkill.Value, 15, 50);
            Assert.Contains("\"MakeupSkill\":{\"Value\":" + gld.RoleProfileUnit.MainRoleProfile.MakeupSkill.Value + "}", PlayerPrefs.GetString("GLD_GameGLDRoleProfileUnit"));
        }
    }
}
