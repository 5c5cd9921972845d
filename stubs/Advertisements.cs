// Stand-in for Unity Ads, not the SDK: no ad is shown; Show reports the outcome that the user chose.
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
        public static ShowResult outcome = ShowResult.Finished;
        static bool ready;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode) => ready = !string.IsNullOrEmpty(gameId);

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions options) => options.resultCallback(outcome);
    }
}
