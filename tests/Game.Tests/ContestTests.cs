/*
 * Drives the contest scene end to end through scripted Play sessions, checking scene objects,
 * saved units, and coin and fan totals after each step. The helpers chain together: Contest enters
 * the contest from the map, Catwalk goes on to pick the Street stage and the Glam card, and
 * VoteRound closes the catwalk tutorial and waits the catwalk out. Each later test therefore
 * starts one stage further in. Each helper's optional arrange action replaces Play.FirstFlowDone
 * as the setup handed to Play, so a caller that passes one must call FirstFlowDone itself. State
 * is read back through TallenorRoot.GetInstance and Play.Find, so the assertions rely on the waits
 * in the command strings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

namespace Game.Tests
{
    public class ContestTests
    {
        /// <summary>
        /// An expression-bodied property resolves the instance again on every read, so each use
        /// sees the one registered at that moment.
        /// </summary>
        static GameGLDControl Gld => TallenorRoot.GetInstance<GameGLDControl>();
        static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        /// <summary>
        /// A null arrange falls back to Play.FirstFlowDone; the waits before and after the map tap
        /// let the map and then the contest scene settle before callers add steps.
        /// </summary>
        static Play Contest(System.Action arrange = null) => new Play(arrange ?? Play.FirstFlowDone).Do("wait 4", "tap map_contest", "wait 4");

        /// <summary>Picks the Street stage and the Glam card; the catwalk's tutorial then shows.</summary>
        static Play Catwalk(System.Action arrange = null) =>
            Contest(arrange).Do("click stage_Street", "wait 2", "click aside_mask", "click Popup_Save", "wait 3", "click aside_mask", "click card_Glam", "wait 10");

        /// <summary>Touches the likes that float up until that many were counted (or time runs out), each in the first
        /// frame it is seen.</summary>
        static void TapLikes(Play play, int likes)
        {
            // Looked up once, so every pass of the loop reads count_like from the same control.
            PartyVoteControl votes = Object.FindObjectOfType<PartyVoteControl>();
            // The 2400 cap bounds the loop: if no like ever appears, 2400 passes of 0.034 s come
            // to about 82 s of play time.
            for (int i = 0; i < 2400 && votes.count_like < likes; i++)
            {
                // VoteItems is searched anew on each pass because items appear and vanish, and
                // names containing Reduce are skipped so only likes are touched.
                PartyVoteItem like = Play.Find("VoteItems").GetComponentsInChildren<PartyVoteItem>().FirstOrDefault(v => !v.name.Contains("Reduce"));
                // An empty pass just waits briefly, so a like is clicked in the first pass that
                // finds it.
                play.Do(like != null ? "click VoteItems/" + like.name : "wait 0.034");
            }
        }

        static ContestCharacterControl Rivals => Object.FindObjectOfType<ContestCharacterControl>();

        /// <summary>The catwalk runs to its end untouched; the voting round's first pair walks in.</summary>
        static Play VoteRound(System.Action arrange = null) => Catwalk(arrange).Do("click Popup_Close", "wait 70");

        [Fact]
        public void AStageButtonShowsItsLockAndOpensThePopupThatTurnsTheRoleAndSavesTheStage()
        {
            // Passing an arrange drops the default setup, so FirstFlowDone is called here before
            // Street is marked finished and saved; that finished stage is what unlocks Party while
            // Runway stays locked.
            Play play = Contest(() =>
            {
                Play.FirstFlowDone();
                GameGLDContestUnit contest = GameGLDUnit.Load<GameGLDContestUnit>();
                contest.FinishedStages.Add("Street");
                contest.Save();
            });
            Assert.Equal("Contest", Scene);
            Assert.True(Play.Find("stage_Runway/Lock").activeSelf);
            Assert.False(Play.Find("stage_Party/Lock").activeSelf);
            play.Do("click stage_Runway", "wait 2");
            // A click on a locked stage must not open the select popup.
            Assert.Null(Play.Find("contest_select_scene"));

            play.Do("click stage_Party", "wait 2");
            Assert.Equal("\"Party\" Place", Play.Find<Text>("contest_select_scene/ScaleParent/Title").text);
            TallenorRoleEntity role = TallenorRoot.GetInstance<TallenorRoleControl>().CurRole;
            Assert.True(role.gameObject.activeSelf);
            // Opening the popup shows the role and moves it to x = -20.
            Assert.Equal(new Vector3(-20f, 0f, 0f), role.transform.position);
            Assert.NotNull(Play.Find<RawImage>("RoleImage").texture);
            // The check mark comes from the saved FinishedStages, so only Street has one.
            Assert.True(Play.Find("Stage_Street/CheckMark").activeSelf);
            Assert.False(Play.Find("Stage_Party/CheckMark").activeSelf);
            play.Do("drag RotateArea 40 0");
            // A 40-unit drag to the right turns the role 20 degrees the other way, which reads
            // back as 360 - 20 = 340 in eulerAngles.
            Assert.Equal(340f, role.transform.eulerAngles.y, 0);

            play.Do("click Popup_Save", "wait 2");
            Assert.Null(Play.Find("contest_select_scene"));
            // Saving records the stage in ContestData, then hides the role and the stage panel so
            // the effect cards take over.
            Assert.Equal(ContestStageType.Party, ContestData.SelectedStage);
            Assert.False(role.gameObject.activeSelf);
            Assert.False(Play.Find("StagePanel").activeSelf);
            Assert.True(Play.Find("EffectCards").activeSelf);
        }

        [Fact]
        public void APickedCardIsStoredAndStartsTheCatwalkWithItsEffects()
        {
            Play play = Contest().Do("click stage_Street", "wait 2", "click Popup_Save");
            // While the tutorial mask is up, the first save click is expected to be reported as
            // landing under aside_mask, so nothing is saved yet.
            Assert.Contains("under aside_mask: Popup_Save", play.Output.ToString());
            // Each mask is clicked away before the control under it is clicked.
            play.Do("click aside_mask", "click Popup_Save", "wait 3", "click aside_mask", "click card_Super", "wait 1");
            Assert.Equal(ContestEffectType.Super, Gld.ContestUnit.GetSpecialFxType());
            // The pick is persisted too: the saved contest unit's JSON holds SpecialFxType 2, the
            // value expected for Super.
            Assert.Contains("\"SpecialFxType\":2", PlayerPrefs.GetString("GLD_GameGLDContestUnit"));
            Assert.Null(Play.Find("EffectCards"));
            Assert.True(Play.Find("button_contest_catwalk_pause").activeSelf);
            Assert.True(Play.Find("StageFireworks").activeSelf);
            Assert.True(Play.Find("StageLights").activeSelf);
        }

        [Fact]
        public void InTheFirstFlowOnlyTheGuidedCardCanBePicked()
        {
            // Only the SelectRole and DressUpCoupon steps are done, so the contest runs inside the
            // first flow; the first wait is longer than in Contest.
            Play play = new Play(() => Play.StepsDone(GameGLDFirstFlowState.SelectRole, GameGLDFirstFlowState.DressUpCoupon))
                .Do("wait 10", "tap map_contest", "wait 4", "click stage_Street", "wait 2", "click aside_mask", "click Popup_Save", "wait 3", "click aside_mask", "click card_Glam", "wait 1");
            // Glam is not the guided card, so clicking it leaves the cards in place.
            Assert.NotNull(Play.Find("EffectCards"));
            play.Do("click card_Fireworks", "wait 1");
            Assert.Equal(ContestEffectType.Fireworks, Gld.ContestUnit.GetSpecialFxType());
        }

        [Fact]
        public void TappedLikesFillTheBarAndPayCoinsThenTheSkillPopupRunsAndTheRoleWalksOutToTheVote()
        {
            Play play = Catwalk();
            Assert.NotNull(Play.Find("contest_catwalk_guide"));
            // The tutorial freezes time until it is closed.
            Assert.Equal(0f, Time.timeScale);
            play.Do("click Popup_Close", "wait 0.5");
            Assert.Equal(1f, Time.timeScale);
            int catwalkEnds = 0;
            // Counts only Catwalk steps, so the end of the catwalk can be checked to fire exactly
            // once.
            TallenorRoot.GetInstance<ContestStepSingal>().AddListener(step => catwalkEnds += step == ContestStep.Catwalk ? 1 : 0);
            int errors = Debug.errorCount;
            TapLikes(play, 5);
            // Tapping the likes must log no new errors.
            Assert.Equal(errors, Debug.errorCount);
            play.Do("wait 3");
            PartyVoteControl votes = Object.FindObjectOfType<PartyVoteControl>();
            Assert.Equal(5, votes.count_like);
            Assert.Equal(510, Gld.RoleProfileUnit.MainRoleCurrencyAmount);
            Vector3 role = TallenorRoot.GetInstance<TallenorRoleControl>().CurRole.transform.position;
            Assert.Equal(3, Play.Find("StageEffects").transform.childCount);
            // The sparkle has to sit within 0.1 units of the role's ground position raised to a
            // height of 1.
            Assert.InRange((Play.Find("StageEffects/Character_Effect/Sparkle").transform.position - new Vector3(role.x, 1f, role.z)).magnitude, 0f, 0.1f);
            Assert.NotNull(Play.Find("Canvas_UI/SkillLevelPopup"));

            // Ten more seconds close the skill popup, remove the pause button, store the like
            // count in the contest unit and open the vote canvas.
            play.Do("wait 10");
            Assert.Null(Play.Find("Canvas_UI/SkillLevelPopup"));
            Assert.Null(Play.Find("button_contest_catwalk_pause"));
            Assert.Equal(5, Gld.ContestUnit.Like);
            Assert.True(Play.Find("VoteCanvas").activeSelf);
            play.Do("wait 40");
            Assert.Equal(1, catwalkEnds);
            // Once the catwalk has ended, the stage effects are cleared and the role is hidden.
            Assert.Equal(0, Play.Find("StageEffects").transform.childCount);
            Assert.False(TallenorRoot.GetInstance<TallenorRoleControl>().CurRole.gameObject.activeSelf);
        }

        [Fact]
        public void ABarFilledWhileTheRoleWalksAwayFromTheExitStillEndsInTheWalkOutWithTheResultReckoned()
        {
            // After 7 seconds the role is on a leg away from the exit; the z check below confirms
            // it is moving that way.
            Play play = Catwalk().Do("click Popup_Close", "wait 7");
            Transform role = TallenorRoot.GetInstance<TallenorRoleControl>().CurRole.transform;
            float z = role.position.z;
            play.Do("wait 0.1");
            Assert.True(role.position.z > z);
            // Fills the bar by dispatching its signal directly, without any taps.
            TallenorRoot.GetInstance<ProcessBarFinishedSignal>().Dispatch();
            play.Do("wait 8");
            Vector3 left = role.position;
            // The position read 8 seconds after the bar filled must still hold 22 seconds later.
            play.Do("wait 22");
            Assert.Contains("Contest_Catwalk_Minigame_Result", play.Output.ToString());
            Assert.False(role.gameObject.activeSelf);
            // The walk around ended with the walk-out: no more legs, and no more likes float up.
            Assert.Equal(left, role.position);
            Assert.Empty(Play.Find("VoteItems").GetComponentsInChildren<PartyVoteItem>());
            Assert.True(Play.Find("VoteCanvas").activeSelf);
        }

        [Fact]
        public void ThePauseButtonFreezesTheCatwalkUntilResumedAndTheMapButtonLeaves()
        {
            Play play = Catwalk().Do("click Popup_Close", "wait 2", "click button_contest_catwalk_pause", "wait 1");
            Assert.NotNull(Play.Find("contest_catwalk_pause"));
            // Pausing sets the time scale to 0, and the role's position must not change across the
            // next waits.
            Assert.Equal(0f, Time.timeScale);
            Vector3 at = TallenorRoot.GetInstance<TallenorRoleControl>().CurRole.transform.position;
            play.Do("wait 2");
            Assert.Equal(at, TallenorRoot.GetInstance<TallenorRoleControl>().CurRole.transform.position);
            // The popup holds the likes beneath it.
            PartyVoteControl votes = Object.FindObjectOfType<PartyVoteControl>();
            string like = Play.Find("VoteItems").GetComponentInChildren<PartyVoteItem>().name;
            play.Do("click VoteItems/" + like);
            Assert.Contains("under Shade: VoteItems/" + like, play.Output.ToString());
            // A click on a like is reported as landing under Shade, so count_like stays 0.
            Assert.Equal(0, votes.count_like);

            play.Do("click contest_pause_resume", "wait 1");
            Assert.Null(Play.Find("contest_catwalk_pause"));
            Assert.Equal(1f, Time.timeScale);
            play.Do("click button_contest_catwalk_pause", "wait 1", "click contest_pause_map", "wait 4");
            Assert.Equal("Map", Scene);
            // Leaving for the map from the pause popup restores the time scale to 1.
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void FivePairsAreVotedByButtonOrTapARightVoteDropsCoinStarsAndTheLastEndsTheRound()
        {
            Play play = VoteRound();
            Assert.True(Play.Find("Vote_A").activeSelf);
            // The walk trails must be found but not yet playing while the vote tip is shown at
            // full scale.
            ParticleSystem[] trails = Object.FindObjectsOfType<ContestWalkEffect>().Select(t => t.GetComponent<ParticleSystem>()).ToArray();
            Assert.NotEmpty(trails);
            Assert.Equal(Vector3.one, Play.Find("VoteTip/Dialog").transform.localScale);
            Assert.All(trails, t => Assert.False(t.isPlaying));
            // IsCharacterWin_A decides which button is the right vote for this pair.
            play.Do(Rivals.IsCharacterWin_A() ? "click Vote_A" : "click Vote_B", "wait 1.5");
            Assert.True(Play.Find("StarBar/Good1").activeSelf);
            // The scores are percentages: the texts are trimmed of % and must sum to 100, with the
            // winner's higher.
            int[] scores = { int.Parse(Play.Find<Text>("Score_AText").text.TrimEnd('%')), int.Parse(Play.Find<Text>("Score_BText").text.TrimEnd('%')) };
            Assert.Equal(100, scores[0] + scores[1]);
            Assert.Equal(Rivals.IsCharacterWin_A(), scores[0] > scores[1]);
            // A right vote drops two stars, and dragging one credits 5 coins.
            Assert.Equal(2, Play.Find("StarDrop").GetComponentsInChildren<GameMoveStar>().Length);
            int coins = Gld.RoleProfileUnit.MainRoleCurrencyAmount;
            play.Do("drag Star 10 0", "wait 1");
            Assert.Equal(coins + 5, Gld.RoleProfileUnit.MainRoleCurrencyAmount);

            play.Do("wait 8");
            Assert.True(Play.Find("Vote_A").activeSelf);
            // Tapping the losing rival counts as a wrong vote: the second star slot shows Bad2 and
            // no stars drop.
            play.Do(Rivals.IsCharacterWin_A() ? "tap Rival_B" : "tap Rival_A", "wait 1.5");
            Assert.True(Play.Find("StarBar/Bad2").activeSelf);
            Assert.Empty(Play.Find("StarDrop").GetComponentsInChildren<GameMoveStar>());
            // Votes three and four always click Vote_A, so whether they are right does not matter
            // here.
            for (int vote = 3; vote <= 4; vote++)
                play.Do("wait 8", "click Vote_A");
            play.Do("wait 8", Rivals.IsCharacterWin_A() ? "click Vote_A" : "click Vote_B", "wait 1.5");
            // Adds the values of the stars still lying in StarDrop to the balance, so the check
            // after the round is not thrown off by whether those stars were collected.
            coins = Gld.RoleProfileUnit.MainRoleCurrencyAmount + Play.Find("StarDrop").GetComponentsInChildren<GameMoveStar>().Sum(star => star.m_StatusValue);
            // The round's end also credits the result's basic and effect coins (150).
            play.Do("wait 5");
            Assert.Equal(coins + 150, Gld.RoleProfileUnit.MainRoleCurrencyAmount);
            Assert.False(Play.Find("VoteCanvas").activeSelf);
            Assert.True(Play.Find("ScoreCard1").activeSelf);
            // The round's end hides the vote canvas and opens the first score card under the name
            // Player.
            Assert.Equal("Player", Play.Find<Text>("ScoreCard1/Name").text);
        }

        [Fact]
        public void TheResultRanksByPlaceChancesPaysCoinsAndFansByKindAndEndsTheFlowStepOnTheMap()
        {
            // Besides FirstFlowDone, the setup marks Makeup as changed and sets three place
            // chances, which are what place the role here, not the last vote.
            Play play = VoteRound(() =>
            {
                Play.FirstFlowDone();
                GameGLDStateUnit state = GameGLDUnit.Load<GameGLDStateUnit>();
                state.UpdateStylingState(GameGLDStylingStateType.Makeup, "", false);
                foreach (GameGLDContestPlaceChanceType chance in new[] { GameGLDContestPlaceChanceType.UsingRV, GameGLDContestPlaceChanceType.UsingIAP, GameGLDContestPlaceChanceType.ChangeStylingItem })
                    state.UpdateContestPlaceChanceState(chance, true);
            });
            // Contest is removed from the completed steps so that finishing this run has to mark
            // it again for the final assertion.
            Gld.StateUnit.CompletedFirstFlowStates.Remove(GameGLDFirstFlowState.Contest.ToString());
            int coins = Gld.RoleProfileUnit.MainRoleCurrencyAmount, fans = Gld.RoleProfileUnit.MainRoleProfile.Fans.Value;
            // The final pair's vote goes to the losing side.
            play.Do(Rivals.IsCharacterWin_A() ? "click Vote_B" : "click Vote_A", "wait 0.5", "click contest_vote_complete", "wait 6");
            Assert.Equal(coins + 400, Gld.RoleProfileUnit.MainRoleCurrencyAmount);
            Assert.Equal(fans + 3000, Gld.RoleProfileUnit.MainRoleProfile.Fans.Value);
            // The result uses up every place chance and saves the stage list with Street appearing
            // once.
            Assert.Empty(Gld.StateUnit.ContestPlaceChances);
            Assert.Contains("\"FinishedStages\":[\"Street\"]", PlayerPrefs.GetString("GLD_GameGLDContestUnit"));

            play.Do("wait 15");
            Assert.Equal(new[] { "rate_01", "rate_02", "rate_03" }, new[] { 1, 2, 3 }.Select(i => Play.Find<Image>($"ScoreCard{i}/Rate").sprite.name));
            Assert.Equal("1000", Play.Find<Text>("ScoreCard1/Score").text);
            Assert.NotNull(Play.Find("contest_result"));
            play.Do("wait 30");
            Assert.Equal("grade_01", Play.Find<Image>("contest_result/ScaleParent/MainPopup/Grade").sprite.name);
            // The breakdown adds up as 300 grade + 50 makeup + 50 effect = 400; dress-up and hair
            // were not changed and stay empty.
            Assert.Equal(new[] { "+300", "", "+50", "", "+50", "+400", "+3000" },
                new[] { "ScoreGrade", "ScoreDressup", "ScoreMakeup", "ScoreHair", "ScoreEffect", "AllScore", "Fans" }.Select(t => Play.Find<Text>("MainPopup/" + t).text));
            // A first place raises this stored counter to 1.
            Assert.Equal(1, PlayerPrefs.GetInt("GameCenter_TopModelTimes"));
            play.Do("click contest_result_ok", "wait 4");
            Assert.Equal("Map", Scene);
            Assert.True(Gld.StateUnit.IsFirstFlowStateCompleted(GameGLDFirstFlowState.Contest));
        }

        [Fact]
        public void ATapDuringTheResultsCountShowsTheFinalFiguresAtOnce()
        {
            Play play = VoteRound();
            int coins = Gld.RoleProfileUnit.MainRoleCurrencyAmount;
            // After 21 seconds the result popup is counting up its figures.
            play.Do(Rivals.IsCharacterWin_A() ? "click Vote_B" : "click Vote_A", "wait 0.5", "click contest_vote_complete", "wait 21");
            Assert.NotNull(Play.Find("contest_result"));
            play.Do("wait 3", "tap Rival_A", "wait 0.1");
            // The total shown after the tap must equal the coins actually gained since before the
            // vote.
            string total = "+" + (Gld.RoleProfileUnit.MainRoleCurrencyAmount - coins);
            Assert.Equal(total, Play.Find<Text>("MainPopup/AllScore").text);
            Assert.DoesNotContain("", new[] { "ScoreGrade", "ScoreDressup", "ScoreMakeup", "ScoreHair", "ScoreEffect", "Fans" }.Select(t => Play.Find<Text>("MainPopup/" + t).text));
            string[] shown = new[] { "ScoreGrade", "ScoreDressup", "ScoreEffect" }.Select(t => Play.Find<Text>("MainPopup/" + t).text).ToArray();
            play.Do("wait 0.5");
            // Half a second later the figures are unchanged, so the count does not resume after
            // the skip.
            Assert.Equal(shown, new[] { "ScoreGrade", "ScoreDressup", "ScoreEffect" }.Select(t => Play.Find<Text>("MainPopup/" + t).text));
        }

        [Fact]
        public void FewerPlaceChancesGiveALowerPlaceOnlyTheStylingDonePaysAndNewFansMoveTheRanking()
        {
            // The session is built only for its setup; FinishContest is then called directly
            // without any steps.
            new Play(Play.FirstFlowDone);
            GameGLDStateUnit state = Gld.StateUnit;
            state.UpdateStylingState(GameGLDStylingStateType.HairStyle, "", false);
            // Only HairStyle is changed and the WinMiniGame chance is set to false, which places
            // the role second.
            state.UpdateContestPlaceChanceState(GameGLDContestPlaceChanceType.WinMiniGame, false);
            int ranking = Gld.RoleProfileUnit.MainRoleProfile.Ranking;
            GameGLDContestResultData second = Gld.ContestUnit.FinishContest(ContestStageType.Party, state, Gld.RoleProfileUnit);
            Assert.Equal(GameGLDContestPlace.Second, second.Place);
            // Here 200 basic + 50 hair + 50 effect = 300, with dress-up and makeup at 0 and 2000
            // fans.
            Assert.Equal(new[] { 200, 0, 0, 50, 50, 300, 2000 }, new[] { second.DetailData.BasicCoinNum, second.DetailData.DressupCoinNum,
                second.DetailData.MakeupCoinNum, second.DetailData.HairCoinNum, second.DetailData.SpecialFxCoinNum, second.TotalCoinNum, second.TotalFansNum });
            // The new fans lower the ranking number by one and flag the ranking to be shown.
            Assert.Equal(ranking - 1, Gld.RoleProfileUnit.MainRoleProfile.Ranking);
            Assert.True(Gld.RoleProfileUnit.ShouldShowRanking);

            // Passing the same state again yields Third, with basic coins halved from 200 to 100.
            GameGLDContestResultData third = Gld.ContestUnit.FinishContest(ContestStageType.Party, state, Gld.RoleProfileUnit);
            Assert.Equal(GameGLDContestPlace.Third, third.Place);
            Assert.Equal(100, third.DetailData.BasicCoinNum);
        }
    }
}
