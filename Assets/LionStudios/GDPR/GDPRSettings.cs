/*
 * Style, app name, banner height and privacy links for the consent dialog, kept in a
 * ScriptableObject. Get loads it by name from Resources on each call and returns null when no
 * asset named GDPRSettings exists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LionStudios.GDPR
{
    public class GDPRSettings : ScriptableObject
    {
        public const string DirName        = "LionStudios";
        /// <summary>
        /// Evaluates to "Assets/LionStudios/Resources/".
        /// </summary>
        public const string AssetDir       = "Assets/" + DirName + "/Resources/";
        protected static GDPRSettings _Settings;

        [Header("App Information"), Tooltip("App Name/Title for GDPR Dialog")]
        [SerializeField] public string appName;

        /// <summary>
        /// A value of 0 or less keeps the fix-it banner hidden. BribeNor shows it only when this is
        /// above 0.
        /// </summary>
        [SerializeField]
        public float fixItBannerHeight;

        [SerializeField]
        public BribeNor gdprPrefab;

        [Header("Style"), Tooltip("Global Font")] [SerializeField]
        public Font font;

        /// <summary>
        /// Applied by GDPRView.ScaleFonts as a multiplier on each Text size; 1 leaves sizes
        /// unchanged.
        /// </summary>
        [SerializeField] public float fontScale = 1;

        [SerializeField] public Color titleFontColor = Color.white;

        // Colors
        [SerializeField] public Color baseFontColor = Color.white;

        [SerializeField] public Color secondaryColor = new Color(0.25f, 0.25f, 0.25f);

        /// <summary>
        /// Turns every Image in a GDPRView border list on or off.
        /// </summary>
        [SerializeField] public bool showBorders;

        [SerializeField] public Color backgroundColor = new Color(0.08f, 0.08f, 0.08f);

        [Header("Links"), Tooltip("Privacy Links: use {id} for platform App Id")] [SerializeField]
        public List<string> privacyLinks = new List<string>();

        public static GDPRSettings Get()
        {
            return Resources.Load(nameof(GDPRSettings)) as GDPRSettings;
        }

        /// <summary>
        /// Does nothing when no settings asset is found.
        /// </summary>
        public static void AddPrivacyLink(string link)
        {
            var settings = Get();
            if (!settings) return;

            settings.privacyLinks.Add(link);
        }
    }
}
