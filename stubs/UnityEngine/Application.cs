// Stand-in for Unity's Application: level switching through Engine, the data folders, and the
// outside call Quit printed as one line.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName;
        public static int targetFrameRate;
        static AsyncOperation loading;

        /// <summary>
        /// The PERSISTENT_DATA_PATH environment variable chooses the folder; by default it is
        /// "persistent" under the working folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The StreamingAssets folder of the project: STREAMING_ASSETS_PATH, or the first one found
        /// above the working folder or the program's folder.
        /// </summary>
        public static string streamingAssetsPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("STREAMING_ASSETS_PATH");
                if (!string.IsNullOrEmpty(path))
                {
                    return path;
                }
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                {
                    for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    {
                        var candidate = Path.Combine(dir.FullName, "StreamingAssets");
                        if (Directory.Exists(candidate))
                        {
                            return candidate;
                        }
                    }
                }
                return Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");
            }
        }

        /// <summary>
        /// Switches at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.pendingLevel = name;
            loading = new AsyncOperation();
            return loading;
        }

        internal static void LevelLoaded()
        {
            if (loading != null)
            {
                loading.isDone = true;
                loading.progress = 1;
                loading = null;
            }
        }

        public static void Quit()
        {
            Engine.output("Application.Quit()");
            Engine.quitRequested = true;
        }
    }

    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
    }
}
