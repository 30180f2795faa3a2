// Stand-in for Unity's Application, SystemLanguage, NetworkReachability and Handheld
// (engine not rebuilt): paths, language and reachability are set by the host; Quit and OpenURL are recorded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public enum SystemLanguage {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23,
        Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30,
        SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37,
        Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42, Hungarian = 18,
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application {
        // Settable by the host.
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityPersistentData");
        public static string dataPath = AppContext.BaseDirectory;
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        // Recorded for the host to read.
        public static bool quitRequested;
        public static readonly List<string> openedUrls = new List<string>();

        public static void Quit() {
            quitRequested = true;
            PlayerPrefs.Save();
        }

        public static void OpenURL(string url) { openedUrls.Add(url); }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }
    public enum iOSActivityIndicatorStyle { DontShow = -1, WhiteLarge = 0, White = 1, Gray = 2 }

    // The phone's activity indicator: there is nothing to show headless.
    public static class Handheld {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void SetActivityIndicatorStyle(iOSActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }
}
