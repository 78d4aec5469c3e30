/*
 * Runs a consent dialog and keeps the player's analytics and ad consent. Initialize sets the
 * static Status and loads the stored Settings, then raises the consent-updated events. The first
 * lookup of the scene instance, through GetGDPR or one of the static properties, calls Init. Init
 * titles the dialog, sizes the fix-it banner and subscribes to gameStarted. On game start, a
 * prompt for the current orientation is shown until the flow is completed. Accept turns both
 * toggles on, saves completed, analytics and ads, and raises OnCompleted.
 */
using System;
using LionStudios.Suite.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Application = UnityEngine.Device.Application;

namespace LionStudios.GDPR
{
    public partial class BribeNor : MonoBehaviour
    {
        /// <summary>
        /// Prompt screens picked by SetActivePrompt; index 0 is the screen for non-landscape
        /// orientations and index 1 is for landscape.
        /// </summary>
        [SerializeField]
        public GameObject[] _Prompts;

        [SerializeField]
        public Toggle _AnalyticsConsentToggle;

        [SerializeField]
        public Toggle _AdConsentToggle;

        [SerializeField]
        public GameObject _Panels;

        [SerializeField]
        public GameObject _FixItBanner;

        /// <summary>
        /// Scene instance found lazily by GetGDPR and the static properties; Init runs on the
        /// lookup that finds it.
        /// </summary>
        private static BribeNor _Singleton;

        private bool _Initialized = false;

        /// <summary>
        /// Stored consent shared by all static members; loaded in Initialize or, when still null,
        /// by the consent properties.
        /// </summary>
        private static Settings _PrivacySettings;

        /// <summary>
        /// Persisted consent record; completed marks a finished dialog flow, and the three flags
        /// start false until Accept sets and saves them.
        /// </summary>
        public class Settings : PersistentData<Settings>
        {
            public bool completed = false;
            public bool analytics = false;
            public bool ads       = false;
        }

        /// <summary>
        /// True whenever Status is not DoesNotApply, including the default NotCollected before
        /// Initialize runs.
        /// </summary>
        public static bool CanShowGdpr => Status != UserStatus.DoesNotApply;

        /// <summary>
        /// Initializes GDPR settings must be called before any calls to ads or
        /// analytics are made
        /// </summary>
        public static void Initialize(UserStatus userStatus)
        {
            // Status is set before consent is sent, so update-event listeners that read
            // AdConsentGranted or AnalyticsConsentGranted already see the new status.
            Status = userStatus;
            _PrivacySettings = Settings.Singleton;

            // Set the consent states and send everything to Ads
            bool analyticsConsent = false;
            bool adsConsent = false;

            // With DoesNotApply both locals stay false, yet AdConsentGranted and
            // AnalyticsConsentGranted still return true because they test Status first; every
            // other status reuses the saved flags.
            switch (Status)
            {
                case UserStatus.DoesNotApply:
                    // Do nothing
                    break;

                case UserStatus.Defer:
                    // Grab the user consent from storage
                    analyticsConsent = _PrivacySettings.analytics;
                    adsConsent       = _PrivacySettings.ads;
                    break;
                default:
                    // Grab the user consent from storage
                    analyticsConsent = _PrivacySettings.analytics;
                    adsConsent       = _PrivacySettings.ads;
                    break;
            }

            // Ad consent is raised before analytics consent; each call only invokes its update
            // event.
            SetAdConsent(adsConsent);
            SetAnalyticsConsent(analyticsConsent);
        }

        public static void Show()
        {
            // Landscape uses prompt 1 and any other orientation uses prompt 0. This needs a
            // BribeNor in the scene, because GetGDPR returns null otherwise.
            if (LionScreenOrientation.Orientation is LionScreenOrientation.Orientations.Landscape)
            {
                GetGDPR().ShowPrompt(1); // Screen 2
            }
            else
            {
                GetGDPR().ShowPrompt(0); // Screen 1
            }
        }

        public static void HideBanner()
        {
            GetGDPR()._FixItBanner.SetActive(false);
        }

        private static void SetDoesNotApply()
        {
            Status = UserStatus.DoesNotApply;
        }

        /// <summary>
        /// NotCollected until Initialize or SetDoesNotApply changes it; the setter is private to
        /// this class.
        /// </summary>
        public static UserStatus Status { get; private set; } = UserStatus.NotCollected;

        public static bool Active { get; } = false;

        /// <summary>
        /// Invoked when the GDPR has determined (on app startup) that it does not
        /// apply to the user. Set the UserStatus to Defer or NonRegulated based
        /// on your game's policies.
        /// </summary>
        public static event Action OnGDPRAppliesUnknown;

        /// <summary>
        /// Invoked when the user has completed the GDPR dialog flow OR if it's not
        /// applicable to the user, either way ads and analytics will be in
        /// their final, appropriate state.
        /// </summary>
        public static event Action OnCompleted;

        public static event Action OnOpen;

        public static event Action OnClosed;

        public static event Action OnAnalyticsConsentUpdated;

        public static event Action OnAdConsentUpdated;

        /// <summary>
        /// Returns null when no BribeNor exists in the loaded scenes; Init runs only on the lookup
        /// that finds the instance, not on later calls that reuse it.
        /// </summary>
        public static BribeNor GetGDPR()
        {
            if (_Singleton == null)
            {
                _Singleton = FindObjectOfType<BribeNor>(); // Find
                _Singleton
                   ?.Init(); // Initialize and preserve (must be prior to gameStarted call)
            }

            return _Singleton;
        }

        /// <summary>
        /// Subscribing to gameStarted here is what later runs OnGameStart, so the instance must be
        /// found before that callback fires.
        /// </summary>
        private void Init()
        {
            SetTitleName();

            LionCallbackHandler.Get().gameStarted += OnGameStart;
            SetFixItBannerHeight();
        }

        private void SetTitleName()
        {
            // The title is the first active Text found on this object or its children, so the
            // title text must be reached before any other Text in the hierarchy.
            var titleText = GetComponentInChildren<Text>();
            var settings  = GDPRSettings.Get();
            String name;
            // Falls back to the player's product name when no GDPRSettings asset is found in
            // Resources.
            if (settings)
            {
                name = settings.appName;
            }
            else
            {
                name = Application.productName;
            }

            titleText.text = name;
        }

        private void OnGameStart()
        {
            var settings = GDPRSettings.Get();
            // Nothing is shown when GDPR does not apply; otherwise an unfinished flow opens the
            // prompt and a finished one restores the banner if its height is above 0.
            if (!Status.Equals(UserStatus.DoesNotApply))
            {
                if (!Completed)
                {
                    ShowDynamic(); // Show Screen for orientation
                }
                else
                {
                    if (settings && settings.fixItBannerHeight > 0)
                        _FixItBanner.SetActive(true);
                }
            }
        }

        private void ShowDynamic()
        {
            if (LionScreenOrientation.Orientation is LionScreenOrientation.Orientations.Landscape)
            {
                ShowPrompt(1); // Screen 2
            }
            else
            {
                ShowPrompt(0); // Screen 1
            }
        }

        public void ShowPrompt(int prompt = 0)
        {
            // When no LionCanvasOptimizer is in the scene, only the prompt children are toggled
            // and this object is left as it is.
            FindObjectOfType<LionCanvasOptimizer>()?.ShowObject(gameObject);
            SetActivePrompt(prompt);
        }

        /// <summary>
        /// Button entry point that accepts both consents and closes the dialog.
        /// </summary>
        public void Awesome()
        {
            bool closePanel = true;
            Accept(closePanel);
        }

        /// <summary>
        /// Needs _PrivacySettings loaded by Initialize or a consent property first. The save
        /// happens before OnCompleted, so handlers that read Completed, AdConsentGranted or
        /// AnalyticsConsentGranted get the stored true values.
        /// </summary>
        public void Accept(bool closePanel)
        {
            _AnalyticsConsentToggle.isOn = true;
            _AdConsentToggle.isOn        = true;
            SetAnalyticsConsent(_AnalyticsConsentToggle.isOn);
            SetAdConsent(_AdConsentToggle.isOn);
            _PrivacySettings.completed = true;
            _PrivacySettings.analytics = _AnalyticsConsentToggle.isOn;
            _PrivacySettings.ads       = _AdConsentToggle.isOn;
            _PrivacySettings.Save();

            if (closePanel)
            {
                FindObjectOfType<LionCanvasOptimizer>()?.HideObject(gameObject);
            }

            var settings = GDPRSettings.Get();
            if (settings && settings.fixItBannerHeight > 0) ShowPolicyBanner();
            SetGDPRCompleted();
        }

        public void ShowPolicyBanner()
        {
            var settings = GDPRSettings.Get();
            if (settings && settings.fixItBannerHeight > 0)
            {
                _FixItBanner.SetActive(true);
            }
        }

        private void SetFixItBannerHeight()
        {
            var settings = GDPRSettings.Get();
            if (settings)
            {
                // Each sizeDelta uses x 0, so widths follow the anchors and only the height
                // changes; with a height of 80 the declaration image, the banner and its first
                // child all become 80 tall.
                float bannerHeight = settings.fixItBannerHeight;
                GetComponentInChildren<DeclarationView>(true).GetComponentInChildren<Image>(true)
                   .rectTransform.sizeDelta = new Vector2(0, bannerHeight);
                _FixItBanner.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(0, bannerHeight);
                _FixItBanner.transform.GetChild(0).gameObject.GetComponent<RectTransform>()
                   .sizeDelta          = new Vector2(0, bannerHeight);
                // Hidden here; OnGameStart or Accept shows it later when the height is above 0.
                _FixItBanner.SetActive(false);
            }
            else
            {
                Debug.LogWarning("ERROR! GDPRSettings is null!");
            }
        }

        public void Localize()
        {
            var localization = GetComponent<GDPRLocalization>();
            localization.ParseStrings();
        }

        public void UpdateFormatting()
        {
            // Screen 1
            GetComponentInChildren<GDPRView>(true).UpdateFormatting();

            // Screen 2
            GetComponentInChildren<GDPRScreenTwoControl>(true).UpdateFormatting();

            // Banner
            GameObject fixItBanner = GetComponentInChildren<DeclarationView>(true).gameObject;
            // The banner's GDPRView sits on the DeclarationView object itself, which is found even
            // while inactive.
            fixItBanner.GetComponent<GDPRView>().UpdateFormatting();
        }

        private void SetActivePrompt(int index)
        {
            Debug.Log("set active prompt: " + index);
            // An out-of-range index logs an error and leaves every prompt and the banner
            // unchanged.
            if (index < 0 || index >= _Prompts.Length)
            {
                Debug.LogError("Invalid prompt index:  " + index);
                return;
            }

            _Prompts[index].SetActive(true);
            // Index 1 shows _Prompts[1] and hides _Prompts[0], and the reverse for 0; the banner
            // is hidden while a prompt is up.
            _Prompts[1 - index].SetActive(false);
            _FixItBanner.SetActive(false);
        }

        /// <summary>
        /// Same lazy lookup as GetGDPR, so reading this can run Init. True when GDPR does not apply
        /// or the saved flow is finished.
        /// </summary>
        public static bool Completed
        {
            get
            {
                if (_Singleton == null)
                {
                    _Singleton = FindObjectOfType<BribeNor>(); // Find
                    _Singleton
                       ?.Init(); // Initialize and preserve (must be prior to gameStarted call)
                }

                if (_PrivacySettings == null)
                    _PrivacySettings = Settings.Singleton; // Update Settings Pointer;
                return Status.Equals(UserStatus.DoesNotApply) || _PrivacySettings.completed;
            }
        }

        /// <summary>
        /// Only raises OnCompleted; the saved completed flag is already set by Accept before this
        /// runs.
        /// </summary>
        private static void SetGDPRCompleted()
        {
            OnCompleted?.Invoke();
        }

        /// <summary>
        /// Granted when GDPR does not apply, otherwise the saved ads flag; reading it may find the
        /// instance and run Init.
        /// </summary>
        public static bool AdConsentGranted
        {
            get
            {
                if (_Singleton == null)
                {
                    _Singleton = FindObjectOfType<BribeNor>(); // Find
                    _Singleton
                       ?.Init(); // Initialize and preserve (must be prior to gameStarted call)
                }

                if (_PrivacySettings == null)
                    _PrivacySettings = Settings.Singleton; // Update Settings if destroyed on load.
                return Status.Equals(UserStatus.DoesNotApply) || _PrivacySettings.ads;
            }
        }

        /// <summary>
        /// Listeners get no argument and read AdConsentGranted for the current state.
        /// </summary>
        private static void SetAdConsent(bool value)
        {
            OnAdConsentUpdated?.Invoke();
        }

        /// <summary>
        /// Same lookup as AdConsentGranted, but returns the saved analytics flag.
        /// </summary>
        public static bool AnalyticsConsentGranted
        {
            get
            {
                if (_Singleton == null)
                {
                    _Singleton = FindObjectOfType<BribeNor>(); // Find
                    _Singleton
                       ?.Init(); // Initialize and preserve (must be prior to gameStarted call)
                }

                if (_PrivacySettings == null) _PrivacySettings = Settings.Singleton;

                return Status.Equals(UserStatus.DoesNotApply) || _PrivacySettings.analytics;
            }
        }

        /// <summary>
        /// Raises OnAnalyticsConsentUpdated without arguments; handlers read
        /// AnalyticsConsentGranted.
        /// </summary>
        private static void SetAnalyticsConsent(bool value)
        {
            OnAnalyticsConsentUpdated?.Invoke();
        }
    }
}
