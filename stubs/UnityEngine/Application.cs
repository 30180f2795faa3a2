// Stand-in for Unity's Application, SystemLanguage, NetworkReachability and Handheld
// (engine not rebuilt): paths, language and reachability are set by the host; Quit is recorded, OpenURL logs the address.
using System;
using System.IO;

namespace UnityEngine {
    // The languages the game and its Localization name.
    public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public static class Application {
        // Settable by the host.
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityPersistentData");
        public static string dataPath = AppContext.BaseDirectory;
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        // Recorded for the host to read.
        public static bool quitRequested;

        public static void Quit() {
            quitRequested = true;
            PlayerPrefs.Save();
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public enum AndroidActivityIndicatorStyle { Small = 2 }

    // The phone's activity indicator: there is nothing to show headless.
    public static class Handheld {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }
}
