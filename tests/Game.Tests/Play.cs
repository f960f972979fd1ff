using System;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>Starts the game as the player does, with a data folder of its own (or one given, to start again
    /// on the state a run left), and plays typed commands. The player's answers and the game's log go to Output.</summary>
    sealed class Play
    {
        public readonly StringWriter Output = new StringWriter();
        public readonly string DataDir;
        readonly Player.Host m_Host;

        /// <param name="arrange">Runs on the data folder before the boot, to set the saved state.</param>
        /// <param name="abGroup">The A/B test group that the SDK stand-in answers (GAME_AB_GROUP).</param>
        public Play(Action arrange = null, string dataDir = null, string abGroup = "A")
        {
            Environment.SetEnvironmentVariable("GAME_AB_GROUP", abGroup);
            // The previous run ends first, so what its scenes save as they close goes to its own folder.
            Engine.Reset();
            DataDir = dataDir ?? Directory.CreateTempSubdirectory("game-test").FullName;
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            Console.SetOut(Output);
            arrange?.Invoke();
            m_Host = new Player.Host(Output);
            m_Host.Boot();
            // A fresh start: the makeup that the previous run's scene kept for the other makeup scene as it closed goes.
            typeof(MakeupRoleData).GetField("_this", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        public Play Do(params string[] commands)
        {
            foreach (string command in commands) m_Host.Execute(command);
            return this;
        }

        public static GameObject Find(string name) => Player.Host.Find(name, false);
        public static T Find<T>(string name) where T : Component => Find(name).GetComponent<T>();

        /// <summary>Saves the first-time flow's steps as done.</summary>
        public static void StepsDone(params GameGLDFirstFlowState[] steps)
        {
            GameGLDStateUnit state = GameGLDUnit.Load<GameGLDStateUnit>();
            foreach (GameGLDFirstFlowState step in steps) state.SetFirstFlowStateCompleted(step, true);
        }

        public static void FirstFlowDone() => StepsDone((GameGLDFirstFlowState[])Enum.GetValues(typeof(GameGLDFirstFlowState)));
    }
}
