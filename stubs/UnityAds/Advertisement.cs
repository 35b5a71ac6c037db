// Stand-in for the Unity Ads SDK: no network. Initialize finishes on the next frame; then every zone is ready.
// Show answers on the next frame with Advertisement.outcome (host-settable, default Finished; read when it
// answers), or Failed when the zone was not ready.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public enum DebugLevel
        {
            NONE,
            ERROR,
            WARNING,
            INFO,
            DEBUG
        }

        public static ShowResult outcome = ShowResult.Finished;

        public static DebugLevel debugLevel { get; set; }

        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string appId, bool testMode)
        {
            EngineHost.NextFrame(() => isInitialized = true);
        }

        public static bool IsReady(string zone)
        {
            return isInitialized;
        }

        public static void Show(string zone, ShowOptions options)
        {
            var ready = IsReady(zone);
            EngineHost.NextFrame(() => options.resultCallback(ready ? outcome : ShowResult.Failed));
        }
    }
}
