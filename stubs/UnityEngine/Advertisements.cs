// A plain stand-in for the ad SDK's API, with no ad network behind it: whoever drives it, the host
// or a test, sets whether an ad is ready and which result it ends with.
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
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool m_bReady = true;
        public static ShowResult m_result = ShowResult.Finished;

        public static bool allowPrecache;

        public static bool isSupported
        {
            get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string appId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool isReady()
        {
            return m_bReady;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            SceneRunner.Print("[ad] an ad is shown and ends " + m_result);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(m_result);
            }
        }
    }
}
