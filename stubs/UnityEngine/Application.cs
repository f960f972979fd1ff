// Stand-in for UnityEngine.Application (Unity engine): the data folder is GAME_DATA_DIR, else ./savedata; the
// platform is this machine's, and the frame rate is the frame loop's 30.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsEditor }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>The frame loop's own rate.</summary>
        public static int targetFrameRate { get; set; } = 30;

        public static string persistentDataPath =>
            Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string dir && dir != "" ? dir : "savedata");
    }
}
