// Stand-in for UnityEngine.Application (Unity engine): the data folder is GAME_DATA_DIR, else ./savedata.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath =>
            Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string dir && dir != "" ? dir : "savedata");
    }
}
