// Stand-in for the Lion SDK: the analytics suite namespace that BribeNor names (nothing of it is
// called); game events (LionGameEvent.Log raises OnLogEvent for the game's listeners); the QA
// tool's debug parameters (LionQA.Debug, which a QA device sets); the ads manager's service
// config for Adjust (sandbox devices and tokens) and its rewarded ads (OnShow: none is watched
// unless a test calls AdsManager.SetAdReady(true)); and the flags it keeps in PlayerPrefs
// (AdPlayPrefs, AdjustPlayPrefs).
using System;
using System.Collections.Generic;
using com.adjust.sdk;
using UnityEngine;

namespace LionStudios.Suite.Analytics
{
    public static class LionAnalytics
    {
    }
}

namespace LionKit
{
    /// <summary>The namespace that the popups name; nothing of it is called.</summary>
    public static class LionKitSdk
    {
    }
}

namespace LionStudios
{
    public class LionGameEvent
    {
        public string level_id, stage_id, tutorial_step;
        public object value;

        public static event Action<LionGameEvent> OnLogEvent;

        public static void Log(LionGameEvent gameEvent) => OnLogEvent?.Invoke(gameEvent);
    }

    public class AdsManager
    {
        private static bool adReady;

        public static AdsManager Instance { get; private set; } = new AdsManager();

        public ServiceConfig ServiceConfig = new ServiceConfig();

        /// <summary>For tests only: whether the next ad shown is watched to its end.</summary>
        public static void SetAdReady(bool ready)
        {
            adReady = ready;
        }

        /// <summary>
        /// Shows a rewarded ad for the button: the callback gets 1 when it was watched, and 0 when
        /// no ad was ready (the stand-in's case unless a test says otherwise).
        /// </summary>
        public static void OnShow(eButtonIndex button, Action<int> callback)
        {
            int result = adReady ? 1 : 0;
            adReady = false;
            callback?.Invoke(result);
        }
    }

    /// <summary>The buttons that show rewarded ads.</summary>
    public enum eButtonIndex
    {
        StuffReward,
    }

    public class ServiceConfig
    {
        public AdjustServiceConfig adjust = new AdjustServiceConfig();
    }

    public class AdjustServiceConfig
    {
        public List<string> sandbox_guids = new List<string>();
        public string sandbox_android_token = "", sandbox_ios_token = "";
    }
}

namespace LionQA
{
    public class ParamPair
    {
        public string key, value;
    }

    public static class Debug
    {
        public static List<ParamPair> Params = new List<ParamPair>();

        public static ParamPair GetParamByPair(string key) => Params.Find(p => p.key == key);
    }
}

namespace LionSdk.API
{
    public static class LionDebug
    {
        public const string DEBUG_MODE_API_URL = "debug_mode_api_url";
    }
}

namespace LionStudios.Mediation
{
    public static class AdPlayPrefs
    {
        public static bool HasPayingUser
        {
            get => PlayerPrefs.GetInt("HasPayingUser", 0) == 1;
            set => PlayerPrefs.SetInt("HasPayingUser", value ? 1 : 0);
        }
    }
}

namespace LionStudios.Analytics
{
    public static class AdjustPlayPrefs
    {
        public static bool gaidCalled
        {
            get => PlayerPrefs.GetInt("AdjustGaidCalled", 0) == 1;
            set => PlayerPrefs.SetInt("AdjustGaidCalled", value ? 1 : 0);
        }

        public static string afID
        {
            get => PlayerPrefs.GetString("AdjustAfID", "");
            set => PlayerPrefs.SetString("AdjustAfID", value);
        }

        public static AdjustAttribution attribute
        {
            get => JsonUtility.FromJson<AdjustAttribution>(PlayerPrefs.GetString("AdjustAttribute", ""));
            set => PlayerPrefs.SetString("AdjustAttribute", JsonUtility.ToJson(value));
        }
    }
}
