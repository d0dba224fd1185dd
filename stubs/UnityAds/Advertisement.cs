// Stand-in for Unity Ads (UnityEngine.Advertisements): no network. Show finishes the video once the
// service is initialised and fails before; the result comes at the next frame, when the video
// would have closed.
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
        private static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("[ad] Unity Ads initialised: " + gameId);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("[ad] video " + placementId + ": " + result);
            if (options != null && options.resultCallback != null)
                Engine.Later(() => options.resultCallback(result));
        }

        internal static void Reset() { initialized = false; }
    }
}
