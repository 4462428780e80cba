// Stand-in for the Heyzap ads plug-in: keeps the reward-video listener and tells it what the
// MoPub stand-in reports.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void ShowDebugLogs() => Debug.Log("HeyzapAds ShowDebugLogs");
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        internal static void Report(string state, string tag) => listener?.Invoke(state, tag);
    }
}
