using System;
using System.Collections.Generic;
using com.adjust.sdk;
using com.adjust.sdk.purchase;
using Facebook.Unity;
using LionStudios;
using LionStudios.Analytics;
using LionStudios.GDPR;
using UnityEngine;

namespace Dratatia
{
    public class Analytics : MonoBehaviourSingleton<Analytics> {
        public string adjustAppTokenAND;
        public string adjustAppTokenIOS;

        private bool initFB = false;
        private Action finishFB = null;
        
        
        private static Queue<LionGameEvent> _EventQueueFB;
        private static Queue<LionGameEvent> _EventQueueAdjust;

        private bool IsAppTracking;

        #region FB
        
        private void OnEnable() {
            LionGameEvent.OnLogEvent += OnGameEvent;
        }

        private void OnDisable() {
            LionGameEvent.OnLogEvent -= OnGameEvent;
        }

        private void OnGameEvent(LionGameEvent gameEvent) {
            if (FB.IsInitialized) {
                OnFBEventLogged(gameEvent);
            } else {
                if (_EventQueueFB == null) {
                    _EventQueueFB = new Queue<LionGameEvent>();
                }
                _EventQueueFB.Enqueue(gameEvent);
            }
            OnAdjustEventLogged(gameEvent);
        }

        public void InitializePrev() {
            initFB = false;
            InitFB();
        }
        
        public void Initialize(bool appTracking, Action finish)
        {
            IsAppTracking = appTracking;
                
            InitFB();
            InitAdjust();
                
            finishFB = finish;
            // Facebook may already be ready, from InitializePrev, and its callback then has run.
            if (FB.IsInitialized && finishFB != null)
                finishFB();
        }
        
        private void InitFB() {
            if (initFB == false) {
                Debug.Log("활성화 -> FB 초기화 시작"); 
            
                FB.Init(InitCallback, OnHideUnity); 
            } 
            
            initFB = true;
        }

        private void InitCallback() 
        {
            Adjust.addSessionCallbackParameter ("fb_app_id", FB.AppId);

            FB.ActivateApp();
            FB.LogAppEvent(AppEventName.ActivatedApp);

            if (_EventQueueFB != null) {
                int count = _EventQueueFB.Count;
                for (int i = 0; i < count; i++) {
                    LionGameEvent eve = _EventQueueFB.Dequeue();
                    OnFBEventLogged(eve);
                }
            }
            _EventQueueFB = null;

            if (finishFB != null)
                finishFB();
        }

        private void OnHideUnity(bool isGameShown) {
            
        }
        
        private void OnFBEventLogged(LionGameEvent gameEvent) {
            if (gameEvent.value == null) {
                gameEvent.value = 0f;
            }

            float gameEventValue;
            float.TryParse(gameEvent.value.ToString(), out gameEventValue);

            var parameters = new Dictionary<string,object> ();
            parameters.Add (AppEventParameterName.Description, gameEvent.level_id);
            parameters.Add (AppEventParameterName.ContentType, gameEvent.stage_id);
            parameters.Add (AppEventParameterName.ContentID, gameEvent.tutorial_step);

            FB.LogAppEvent (AppEventName.UnlockedAchievement, gameEventValue, parameters); 
        }

        #endregion
        
        #region Adjust

       public void InitAdjust() {

            #if UNITY_ANDROID
            string appToken = this.adjustAppTokenAND;
            #elif UNITY_IPHONE
            string appToken = this.adjustAppTokenIOS;
            #else
            string appToken = Adjust.getIsEnabled() == true ? "YOUR_ADJUST_IOS_APP_TOKEN" : "YOUR_ADJUST_ANDROID_APP_TOKEN";
            #endif

            bool isSandBox = false;
            if (LionQA.Debug.GetParamByPair(LionSdk.API.LionDebug.DEBUG_MODE_API_URL) != null) {
                var paramPair = LionQA.Debug.GetParamByPair(LionSdk.API.LionDebug.DEBUG_MODE_API_URL);
                if (AdsManager.Instance.ServiceConfig.adjust.sandbox_guids.Contains(paramPair.value)) {
                    adjustAppTokenAND = AdsManager.Instance.ServiceConfig.adjust.sandbox_android_token;
                    adjustAppTokenIOS = AdsManager.Instance.ServiceConfig.adjust.sandbox_ios_token;
                    isSandBox = true;
                }
            }
            AdjustConfig config = new AdjustConfig (appToken, AdjustEnvironment.Production);
            if (isSandBox) {
                config.setLogLevel (AdjustLogLevel.Verbose);
            }
            #if UNITY_ANDROID
            Debug.Log("[ Adjust Token ] : "+this.adjustAppTokenAND);
            #elif UNITY_IPHONE
            Debug.Log("[ Adjust Token ] : "+this.adjustAppTokenIOS);
            #else
            Debug.Log("[ Adjust Token ] : "+appToken);
            #endif
            config.setAppSecret(0, 0, 0, 0, 0);
            config.setDelayStart(2.0);
            config.setNeedsCost(true);
            config.setEventBufferingEnabled(true);
            config.setLaunchDeferredDeeplink(true);
            if (BribeNor.GetDsarStatus())
            {
                Adjust.gdprForgetMe();
                return;
            }
            
            Adjust.start (config); 

        }

        private void OnAdjustEventLogged(LionGameEvent gameEvent)
        {
            AdjustEvent adjustEvent;

            switch (gameEvent.stage_id)
            {
                case "level_start":
                    adjustEvent = new AdjustEvent(AdjustEventToken.Load_Game_Result);
                    Adjust.trackEvent(adjustEvent);
                    break;

                case "level_failed":
                    adjustEvent = new AdjustEvent(AdjustEventToken.Lose_Game_Result);
                    Adjust.trackEvent(adjustEvent);
                    break;

                case "level_end":
                    adjustEvent = new AdjustEvent(AdjustEventToken.Win_Game_Result);
                    Adjust.trackEvent(adjustEvent);
                    break;

                case "AcceptContinue":
                    adjustEvent = new AdjustEvent(AdjustEventToken.Ask_Revival_Accepted);
                    Adjust.trackEvent(adjustEvent);
                    break;

                case "DenyContinue":
                    adjustEvent = new AdjustEvent(AdjustEventToken.Ask_Revival_Denied);
                    Adjust.trackEvent(adjustEvent);
                    break;
            }
        }
        
        public void InitAdjustPurchase(bool isSandBox)
        {
            AdjustPurchase.SetProductionMode(!isSandBox);
            if (isSandBox)
            {
                AdjustPurchase.SetLogLevel(ADJPLogLevel.Verbose);
            }

            LionStudios.Analytics.AdjustPlayPrefs.gaidCalled = true;
            //설치 캠페인
            LionStudios.Analytics.AdjustPlayPrefs.afID = Adjust.getAdid();
            LionStudios.Analytics.AdjustPlayPrefs.attribute = Adjust.getAttribution();
        }
        
        #endregion
    }
}
