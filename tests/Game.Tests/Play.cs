using System;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>Starts the game as the player does, with a data folder of its own, and plays typed commands.</summary>
    sealed class Play
    {
        public readonly StringWriter Output = new StringWriter();
        readonly Player.Host m_Host;

        public Play()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("game-test").FullName);
            m_Host = new Player.Host(Output);
            m_Host.Boot();
        }

        public Play Do(params string[] commands)
        {
            foreach (string command in commands) m_Host.Execute(command);
            return this;
        }

        public static T Find<T>(string name) where T : Component => Player.Host.Find(name, false).GetComponent<T>();
    }
}
