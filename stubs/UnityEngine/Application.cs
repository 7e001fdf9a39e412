// Stand-in for UnityEngine.Application: a desktop (not Android) player with a temporary data folder.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataFolder;

        /// <summary>
        /// Fixed at LinuxPlayer here; Unity reports the platform that is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string dataPath
        {
            get
            {
                if (dataFolder == null)
                {
                    dataFolder = Path.Combine(Path.GetTempPath(), "archery-data");
                    Directory.CreateDirectory(dataFolder);
                }
                return dataFolder;
            }
        }

        public static bool isFocused { get { return true; } }

        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static void OpenURL(string url)
        {
            // This only logs the address, while Unity opens it.
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.QuitRequested = true;
        }
    }
}
