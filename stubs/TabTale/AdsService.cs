// Stand-in for the ads of TabTale's SDK: no ad is shown. A rewarded video is always ready and reported as
// watched; the more-apps page and interstitials write a line to the log.
using System;

namespace TabTale
{
    public static class AdsService
    {
        public static bool IsRewardedVideoReady => true;

        public static void ShowMoreApps() => Console.Out.WriteLine("Ads: more apps shown");

        public static void ShowRewardedVideo(Action<bool> onResult)
        {
            Console.Out.WriteLine("Ads: rewarded video watched");
            onResult?.Invoke(true);
        }

        /// <summary>Writes the location to the log; no ad is shown, and onShown is told so.</summary>
        public static void ShowInterstitial(string location, Action<bool> onShown)
        {
            Console.Out.WriteLine("Ads: interstitial " + location);
            onShown?.Invoke(false);
        }
    }

    /// <summary>Stand-in for the SDK's local notifications: a scheduled notification is a line in the log.</summary>
    public static class LocalNotificationService
    {
        public static void Schedule(string id, string message, TimeSpan delay) =>
            Console.Out.WriteLine($"Notification {id} in {delay}: {message}");
    }
}
