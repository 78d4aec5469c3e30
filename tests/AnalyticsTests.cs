/*
 * Checks how the Analytics component passes the game's level events to Facebook and Adjust. Each
 * test builds the component with the SdkTest helpers and initializes it in one of its modes. It
 * advances frames with Engine.Frame, then logs LionGameEvents through Log and reads what
 * FB.LoggedEvents and Adjust.TrackedEvents recorded. Facebook events appear only after the frame
 * that follows Initialize, so earlier events are held until then. Adjust starts during the
 * Initialize call itself.
 */
using System;
using System.Linq;
using com.adjust.sdk;
using com.adjust.sdk.purchase;
using Dratatia;
using Example;
using Facebook.Unity;
using LionStudios;
using LionStudios.GDPR;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Builds and starts the SDKs' components as a scene holds them.
    /// </summary>
    public abstract class SdkTest : GameTest
    {
        /// <summary>
        /// Adds a T on a new object named after the type, under the "Managers" root. It loads the
        /// scene before returning the component.
        /// </summary>
        protected static T Build<T>() where T : Component
        {
            T component = Scene.Add<T>(Scene.Root("Managers"), typeof(T).Name);
            Scene.Load();
            return component;
        }

        /// <summary>
        /// Passes true with no callback, then runs one frame. The first test shows this frame is
        /// needed before Facebook sends anything.
        /// </summary>
        protected static Analytics StartAnalytics()
        {
            Analytics analytics = Build<Analytics>();
            analytics.Initialize(true, null);
            Engine.Frame();
            return analytics;
        }

        /// <summary>
        /// Every event uses level "3" and tutorial step "0", and the stage id picks the event kind.
        /// A null value reaches Facebook as 0 in the first test.
        /// </summary>
        protected static void Log(string stageId, object value = null) =>
            LionGameEvent.Log(new LionGameEvent { level_id = "3", stage_id = stageId, tutorial_step = "0", value = value });
    }

    public class AnalyticsTests : SdkTest
    {
        [Fact]
        public void InitializeStartsFacebookAndAdjust_EventsBeforeFacebookIsReadyAreQueued()
        {
            Analytics analytics = Build<Analytics>();
            // This event is logged before Initialize. Facebook still receives it later, but Adjust
            // never tracks it.
            Log("level_start", 5);
            bool finished = false;
            analytics.Initialize(true, () => finished = true);
            Log("level_end");
            // Before the frame, Facebook has logged nothing. Adjust has already started with no
            // log level, and has tracked only the level_end logged after Initialize.
            Assert.Empty(FB.LoggedEvents);
            Assert.NotNull(Adjust.Started);
            Assert.Null(Adjust.Started.logLevel);
            Assert.Equal(new[] { AdjustEventToken.Win_Game_Result }, Adjust.TrackedEvents.Select(e => e.eventToken));

            // One frame completes the start: the callback has run and Adjust carries the Facebook
            // app id as a session parameter. Both held events reached Facebook as
            // UnlockedAchievement, with valueToSum 5 and 0.
            Engine.Frame();
            Assert.True(finished);
            Assert.Equal(FB.AppId, Adjust.SessionCallbackParameters["fb_app_id"]);
            var logged = FB.LoggedEvents.Where(e => e.name == AppEventName.UnlockedAchievement).ToList();
            Assert.Equal(new float?[] { 5f, 0f }, logged.Select(e => e.valueToSum));
            // The stage id goes into the content type and the level id "3" into the description.
            Assert.Equal("level_start", logged[0].parameters[AppEventParameterName.ContentType]);
            Assert.Equal("3", logged[0].parameters[AppEventParameterName.Description]);

            // Once Facebook is ready, a new event is sent at once, making three without another
            // frame.
            Log("DenyContinue");
            Assert.Equal(3, FB.LoggedEvents.Count(e => e.name == AppEventName.UnlockedAchievement));
        }

        [Fact]
        public void AdjustTracksLevelStartFailEndAndContinueAcceptedOrDenied()
        {
            StartAnalytics();
            // Six stages give five tokens in the same order, because tutorial maps to no Adjust
            // event.
            foreach (string stage in new[] { "level_start", "level_failed", "level_end", "AcceptContinue", "DenyContinue", "tutorial" })
                Log(stage);
            Assert.Equal(new[] { AdjustEventToken.Load_Game_Result, AdjustEventToken.Lose_Game_Result, AdjustEventToken.Win_Game_Result,
                AdjustEventToken.Ask_Revival_Accepted, AdjustEventToken.Ask_Revival_Denied }, Adjust.TrackedEvents.Select(e => e.eventToken));
        }

        [Fact]
        public void InitializePrevStartsFacebookOnly()
        {
            Analytics analytics = Build<Analytics>();
            // InitializePrev starts Facebook alone. After a frame the app activation is logged,
            // and stage events reach Facebook but not Adjust.
            analytics.InitializePrev();
            Engine.Frame();
            Assert.Contains(FB.LoggedEvents, e => e.name == AppEventName.ActivatedApp);
            Assert.Null(Adjust.Started);
            Log("level_start");
            Assert.Contains(FB.LoggedEvents, e => e.name == AppEventName.UnlockedAchievement);
            Assert.Empty(Adjust.TrackedEvents);

            bool finished = false;
            // After InitializePrev, Initialize invokes its callback at once, with no frame in
            // between.
            analytics.Initialize(true, () => finished = true);
            Assert.True(finished);
        }

        [Fact]
        public void QaDeviceListedAsSandboxGetsSandboxTokensAndVerboseLog()
        {
            // The same device id is added to Adjust's sandbox list and to the debug parameters
            // under DEBUG_MODE_API_URL. Analytics then starts Adjust with verbose logging and
            // takes the sandbox tokens.
            AdjustServiceConfig config = AdsManager.Instance.ServiceConfig.adjust;
            config.sandbox_guids.Add("qa-device");
            config.sandbox_android_token = "sandbox-and";
            config.sandbox_ios_token = "sandbox-ios";
            LionQA.Debug.Params.Add(new LionQA.ParamPair { key = LionSdk.API.LionDebug.DEBUG_MODE_API_URL, value = "qa-device" });

            Analytics analytics = StartAnalytics();
            Assert.Equal(AdjustLogLevel.Verbose, Adjust.Started.logLevel);
            Assert.Equal(("sandbox-and", "sandbox-ios"), (analytics.adjustAppTokenAND, analytics.adjustAppTokenIOS));
        }

        [Fact]
        public void StoredForgetMeRequestKeepsAdjustFromStarting()
        {
            // A forget-me request is saved and the game restarted before Analytics is built, so
            // the stored request is what it finds.
            BribeNor.DsarRequest.Singleton.forgetMe = true;
            BribeNor.DsarRequest.Singleton.Save();
            Restart();

            StartAnalytics();
            // Adjust is told to forget the device and is never started, while Facebook still logs.
            Assert.True(Adjust.Forgotten);
            Assert.Null(Adjust.Started);
            Log("level_start");
            Assert.Empty(Adjust.TrackedEvents);
            Assert.Contains(FB.LoggedEvents, e => e.name == AppEventName.UnlockedAchievement);
        }

        [Fact]
        public void InitAdjustPurchaseSetsModeAndKeepsAdjustIds()
        {
            Analytics analytics = StartAnalytics();
            // true turns off production mode, sets verbose logging and copies Adjust's ids into
            // AdjustPlayPrefs, with Organic as the network. false turns production mode back on.
            analytics.InitAdjustPurchase(true);
            Assert.False(AdjustPurchase.ProductionMode);
            Assert.Equal(ADJPLogLevel.Verbose, AdjustPurchase.LogLevel);
            Assert.True(LionStudios.Analytics.AdjustPlayPrefs.gaidCalled);
            Assert.Equal(Adjust.getAdid(), LionStudios.Analytics.AdjustPlayPrefs.afID);
            Assert.Equal("Organic", LionStudios.Analytics.AdjustPlayPrefs.attribute.network);

            analytics.InitAdjustPurchase(false);
            Assert.True(AdjustPurchase.ProductionMode);
        }
    }
}
