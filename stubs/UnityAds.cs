// Stand-in for the Unity Ads SDK (an ad service, not rebuilt): ready once initialised with a game id;
// Show writes the ad to the console and reports Finished when ready, Failed when not.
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
        static bool ready;

        public static void Initialize(string gameId) => ready = !string.IsNullOrEmpty(gameId);

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (ready) Console.WriteLine("Unity Ads shown: " + placementId);
            showOptions.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
