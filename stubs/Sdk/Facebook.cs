// Stand-in for the Facebook SDK for Unity: FB.Init loads the SDK on its plugin object and calls
// back on the next frame; app events (which need an initialized SDK, as in the SDK) are recorded
// in FB.LoggedEvents instead of being sent. Also the names of app events and their parameters,
// and the SDK's example scene base (ConsoleBase, Constants).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        /// <summary>The app events logged, in order.</summary>
        public static List<(string name, float? valueToSum, Dictionary<string, object> parameters)> LoggedEvents =
            new List<(string, float?, Dictionary<string, object>)>();

        public static string AppId => "100000000000001";

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            new GameObject("UnityFacebookSDKPlugin").AddComponent<FacebookLoader>().loaded = () =>
            {
                IsInitialized = true;
                onInitComplete?.Invoke();
            };
        }

        public static void ActivateApp() => LogAppEvent(AppEventName.ActivatedApp);

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            if (!IsInitialized)
                throw new NullReferenceException("Facebook object is not yet loaded.  Did you call FB.Init()?");
            LoggedEvents.Add((logEvent, valueToSum, parameters));
        }

        private class FacebookLoader : MonoBehaviour
        {
            internal Action loaded;

            private void Start()
            {
                loaded();
                Destroy(gameObject);
            }
        }
    }

    public static class AppEventName
    {
        public const string ActivatedApp = "fb_mobile_activate_app";
        public const string UnlockedAchievement = "fb_mobile_achievement_unlocked";
    }

    public static class AppEventParameterName
    {
        public const string ContentID = "fb_content_id";
        public const string ContentType = "fb_content_type";
        public const string Description = "fb_description";
    }
}

namespace Facebook.Unity.Example
{
    public class ConsoleBase : MonoBehaviour
    {
    }

    public static class Constants
    {
        public const int ButtonWidth = 160;
    }
}
