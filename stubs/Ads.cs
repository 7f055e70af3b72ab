// Stand-ins for the two ad services that src/ calls: Unity Ads (UnityEngine.Advertisements) and the
// AdMob plug-in (namespace admob). No ad is fetched or shown: each call prints what it would show,
// and the host chooses how the next ad ends.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        /// <summary>How the next ad ends, chosen by the host's player; finished unless told otherwise.</summary>
        public static ShowResult next = ShowResult.Finished;

        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady() => initialized;

        public static void Show(string zone, ShowOptions options = null)
        {
            ShowResult result = next;
            next = ShowResult.Finished;
            Console.WriteLine("Ad " + zone + ": " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}

namespace admob
{
    public enum AdSize { Banner }
    public enum AdPosition { TOP_CENTER }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        static bool interstitialReady;
        /// <summary>The banner on screen, or null.</summary>
        public static string banner;

        public static Admob Instance() => instance;
        public void initAdmob(string bannerId, string interstitialId) { }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string name) => banner = name;
        public void loadInterstitial() => interstitialReady = true;
        public bool isInterstitialReady() => interstitialReady;

        public void showInterstitial()
        {
            Console.WriteLine("Interstitial");
            interstitialReady = false;
        }
    }
}
