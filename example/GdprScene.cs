using System.Collections.Generic;
using LionStudios.GDPR;
using LionStudios.Localization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Toggle = LionStudios.GDPR.Toggle;

namespace Example
{
    /// <summary>
    /// The objects that a game's scene holds for the GDPR dialog: the dialog with its title,
    /// two prompts (screen 2 with its vertical and horizontal layouts), the consent panel with its
    /// toggles and the banner; the fix-it banner on its own canvas; the strings table, the
    /// callback handler, the canvas optimizer and the event system.
    /// </summary>
    public class GdprScene
    {
        public BribeNor Dialog;
        public Text Title;
        public GameObject[] Prompts;
        public GDPRScreenTwoControl ScreenTwo;
        public GameObject Vertical, Horizontal;
        public Toggle AdToggle, AnalyticsToggle;
        public GameObject FixItBanner;
        public Image BannerImage;
        public Text Welcome, Body;
        public Image Border;

        public static GdprScene Build()
        {
            var scene = new GdprScene();
            Scene.Root("EventSystem").AddComponent<EventSystem>();
            Scene.Root("LionCallbackHandler").AddComponent<LionCallbackHandler>();
            Scene.Root("LionCanvasOptimizer").AddComponent<LionCanvasOptimizer>();
            // The same list goes to Strings and to GDPRLocalization below; German also sits on the
            // caps-lock blacklist.
            var languages = new List<SystemLanguage> { SystemLanguage.English, SystemLanguage.Korean, SystemLanguage.German, SystemLanguage.Chinese };
            Scene.Root("Strings").AddComponent<Strings>()
                .Set("availableLanguages", languages)
                .Set("capslockBlackList", new List<SystemLanguage> { SystemLanguage.German })
                .Set("unifyChineseLanguages", true);

            GameObject dialog = Scene.Root("GDPR");
            scene.Title = Scene.Add<Text>(dialog, "Title");

            // Both prompt screens start inactive; PromptShown reports whichever one is active.
            GameObject screenOne = Scene.Child(dialog, "Screen1", false);
            scene.Border = Scene.Add<Image>(screenOne, "Border");
            Image background = Scene.Add<Image>(screenOne, "Background");
            // Screen2's layouts each add their own Welcome text with this keyword, so gdpr_welcome
            // is shown in three places.
            scene.Welcome = Localized(screenOne, "Welcome", "gdpr_welcome");
            scene.Body = Localized(screenOne, "Body", "gdpr_body");
            Text accept = Localized(screenOne, "Accept", "gdpr_accept");
            screenOne.AddComponent<GDPRView>()
                .Set("backgroundImageList", new List<Image> { background })
                .Set("borderImageList", new List<Image> { scene.Border })
                .Set("titleTextList", new List<Text> { scene.Welcome })
                .Set("textList", new List<Text> { scene.Body, accept });

            GameObject screenTwo = Scene.Child(dialog, "Screen2", false);
            // Each layout carries its own Welcome text and GDPRView, so Screen2 has two of each.
            scene.Vertical = Layout<VerticalLayoutGroup>(screenTwo, "Vertical");
            scene.Horizontal = Layout<HorizontalLayoutGroup>(screenTwo, "Horizontal");
            // The fields take the groups that Layout added, so Layout must run before this.
            scene.ScreenTwo = screenTwo.AddComponent<GDPRScreenTwoControl>()
                .Set("_vertical", scene.Vertical.GetComponent<VerticalLayoutGroup>())
                .Set("_horizontal", scene.Horizontal.GetComponent<HorizontalLayoutGroup>());
            // This order sets PromptShown's index: 0 for Screen1 and 1 for Screen2.
            scene.Prompts = new[] { screenOne, screenTwo };

            // The consent panel starts inactive.
            GameObject panels = Scene.Child(dialog, "Panels", false);
            scene.AdToggle = ConsentToggle(panels, "Ads", "gdpr_ads");
            scene.AnalyticsToggle = ConsentToggle(panels, "Analytics", "gdpr_analytics");

            GameObject banner = Scene.Child(dialog, "Banner");
            banner.AddComponent<DeclarationView>();
            scene.BannerImage = banner.AddComponent<Image>();
            Text bannerText = Localized(banner, "Text", "gdpr_banner");
            banner.AddComponent<GDPRView>().Set("textList", new List<Text> { bannerText });

            // FixItBanner is a root of its own, not under GDPR, so hiding the dialog leaves it as
            // it is.
            scene.FixItBanner = Scene.Root("FixItBanner");
            scene.FixItBanner.AddComponent<RectTransform>();
            // It uses the same gdpr_banner keyword as the dialog's banner.
            Localized(scene.FixItBanner, "Text", "gdpr_banner");

            dialog.AddComponent<GDPRLocalization>().Set("availableLanguages", languages);
            scene.Dialog = dialog.AddComponent<BribeNor>()
                .Set("_Prompts", scene.Prompts)
                .Set("_AnalyticsConsentToggle", scene.AnalyticsToggle)
                .Set("_AdConsentToggle", scene.AdToggle)
                .Set("_Panels", panels)
                .Set("_FixItBanner", scene.FixItBanner);
            Scene.Load();
            return scene;
        }

        private static Text Localized(GameObject parent, string name, string keyword)
        {
            Text text = Scene.Add<Text>(parent, name);
            // LocalizeText is added on the Text's own object.
            text.gameObject.AddComponent<LocalizeText>().Set("keyword", keyword);
            return text;
        }

        private static GameObject Layout<T>(GameObject parent, string name) where T : LayoutGroup
        {
            GameObject layout = Scene.Child(parent, name);
            layout.AddComponent<T>();
            Text welcome = Localized(layout, "Welcome", "gdpr_welcome");
            layout.AddComponent<GDPRView>().Set("titleTextList", new List<Text> { welcome });
            return layout;
        }

        private static Toggle ConsentToggle(GameObject parent, string name, string keyword)
        {
            GameObject go = Scene.Child(parent, name);
            Localized(go, "Label", keyword);
            // On and Off are children of the toggle's object, next to its Label.
            return go.AddComponent<Toggle>()
                .Set("on", Scene.Child(go, "On"))
                .Set("off", Scene.Child(go, "Off"));
        }

        /// <summary>The prompt that is up, or -1 when none is.</summary>
        public int PromptShown()
        {
            // The first active prompt wins; activeInHierarchy is also false when a parent object
            // is inactive.
            for (int i = 0; i < Prompts.Length; i++)
                if (Prompts[i].activeInHierarchy)
                    return i;
            return -1;
        }
    }
}
