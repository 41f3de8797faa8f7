// Stand-in for the video ad SDK (UnityEngine.Advertisements) that unityads and Game_Manager call: a video is
// ready once initialised while the network is reachable, and every show plays to the end.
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
        public static string gameId;
        public static bool testMode;
        public static bool isSupported => true;
        public static void Initialize(string gameId, bool testMode) => (Advertisement.gameId, Advertisement.testMode) = (gameId, testMode);
        public static bool IsReady(string placementId = null) => gameId != null && Application.internetReachability != NetworkReachability.NotReachable;

        public static void Show(string placementId = "video", ShowOptions showOptions = null)
        {
            Console.WriteLine("Video ad shown: " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
