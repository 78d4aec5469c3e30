/*
 * Tests the consent flow run by BribeNor on a GdprScene. Each test launches the scene with a
 * UserStatus, then checks which prompt is visible, the toggle states, the fix-it banner and the
 * consent flags. GameTest gives every test its own PlayerPrefs file, and Restart resets only
 * statics, so a choice stored before Restart is still read back by a second launch. Styling is
 * checked twice: once with the project's settings asset, and once with a temporary project root
 * that holds only the strings file.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Example;
using LionStudios.GDPR;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public class GdprTests : GameTest
    {
        /// <summary>
        /// The order of steps matters. The scene must exist before Initialize and GetGDPR run, and
        /// one Engine.Frame must pass so the components act on the new state before a test reads
        /// them.
        /// </summary>
        private static GdprScene Launch(UserStatus status)
        {
            GdprScene scene = GdprScene.Build();
            BribeNor.Initialize(status);
            BribeNor.GetGDPR();
            Engine.Frame();
            return scene;
        }

        [Fact]
        public void GameStartShowsPrompt_AwesomeStoresConsentAndShowsBanner()
        {
            // The handlers are subscribed before Launch, so the list records the order in which
            // consent events fire during initialization. Ads then analytics is the expected order.
            var heard = new List<string>();
            BribeNor.OnAdConsentUpdated += () => heard.Add("ads");
            BribeNor.OnAnalyticsConsentUpdated += () => heard.Add("analytics");
            bool completed = false;
            // Completed is read inside the handler, so the later assertion proves the flag was
            // already true when OnCompleted fired, not merely set at some point afterwards.
            BribeNor.OnCompleted += () => completed = BribeNor.Completed;

            GdprScene scene = Launch(UserStatus.NotCollected);
            Assert.Equal(new[] { "ads", "analytics" }, heard);
            // PromptShown is expected to read 0 on the portrait screen that GameTest sets, 1 on a
            // landscape screen and -1 when no prompt is up.
            Assert.Equal(0, scene.PromptShown());
            Assert.False(scene.FixItBanner.activeSelf);
            Assert.False(BribeNor.Completed);

            scene.Dialog.Awesome();
            Assert.True(scene.AdToggle.isOn && scene.AnalyticsToggle.isOn);
            Assert.False(scene.Dialog.gameObject.activeSelf);
            Assert.True(scene.FixItBanner.activeSelf);
            Assert.True(completed);
            Assert.True(BribeNor.AdConsentGranted && BribeNor.AnalyticsConsentGranted);

            // Hiding the banner and then calling Show is expected to bring prompt 0 back, even
            // though consent is already completed.
            BribeNor.HideBanner();
            Assert.False(scene.FixItBanner.activeSelf);
            BribeNor.Show();
            Assert.Equal(0, scene.PromptShown());
        }

        [Fact]
        public void StoredChoiceSurvivesRestart_FinishedDialogOnlyShowsBanner()
        {
            // The first launch stores the choice in this test's PlayerPrefs file. Restart clears
            // statics but keeps that file, so the second launch has to read the choice back.
            Launch(UserStatus.NotCollected).Dialog.Awesome();
            Restart();

            var heard = 0;
            BribeNor.OnAdConsentUpdated += () => heard++;
            // A Defer status with a stored choice should raise the ad event exactly once, show no
            // prompt (-1) and show the banner directly.
            GdprScene scene = Launch(UserStatus.Defer);
            Assert.Equal(1, heard);
            Assert.True(BribeNor.Completed && BribeNor.AdConsentGranted && BribeNor.AnalyticsConsentGranted);
            Assert.Equal(-1, scene.PromptShown());
            Assert.True(scene.FixItBanner.activeSelf);
        }

        [Fact]
        public void LandscapeScreenShowsPromptOne()
        {
            // A 1920 by 1080 screen is wider than it is high, and that shape should select prompt
            // 1 instead of 0.
            Screen.SetResolution(1920, 1080, true);
            Assert.Equal(1, Launch(UserStatus.NotCollected).PromptShown());
        }

        [Fact]
        public void DoesNotApplyCountsAsDoneAndGranted()
        {
            // DoesNotApply is expected to count as completed and granted for both consents, with
            // no prompt and no banner.
            GdprScene scene = Launch(UserStatus.DoesNotApply);
            Assert.False(BribeNor.CanShowGdpr);
            Assert.True(BribeNor.Completed && BribeNor.AdConsentGranted && BribeNor.AnalyticsConsentGranted);
            Assert.Equal(-1, scene.PromptShown());
            Assert.False(scene.FixItBanner.activeSelf);
        }

        [Fact]
        public void BannerHeightZeroKeepsFixItBannerHidden()
        {
            GdprScene scene = Launch(UserStatus.NotCollected);
            // The height is zeroed after launch but before accepting. The banner is expected to
            // stay hidden, so visibility follows the asset's height at the moment of the choice.
            GDPRSettings.Get().fixItBannerHeight = 0;
            scene.Dialog.Accept(true);
            Assert.True(BribeNor.Completed);
            Assert.False(scene.FixItBanner.activeSelf);
        }

        [Fact]
        public void SettingsAssetStylesTitleBannerAndScreens()
        {
            Screen.SetResolution(1920, 1080, true);
            GdprScene scene = Launch(UserStatus.NotCollected);
            // "Game" and the 80-unit height come from the project's settings asset, and they are
            // applied to both the title and the banner.
            Assert.Equal("Game", scene.Title.text);
            Assert.Equal(new Vector2(0, 80), scene.BannerImage.rectTransform.sizeDelta);
            Assert.Equal(new Vector2(0, 80), scene.FixItBanner.GetComponent<RectTransform>().sizeDelta);

            // UpdateFormatting, then ShowPrompt(0), then a frame: only after these steps are the
            // font, colours, border and font size of 18 expected.
            scene.Dialog.UpdateFormatting();
            scene.Dialog.ShowPrompt(0);
            Engine.Frame();
            Assert.Equal("Arial", scene.Body.font.name);
            Assert.Equal(GDPRSettings.Get().titleFontColor, scene.Welcome.color);
            Assert.Equal(GDPRSettings.Get().baseFontColor, scene.Body.color);
            Assert.True(scene.Border.gameObject.activeSelf);
            Assert.Equal(18, scene.Body.fontSize);

            // A second UpdateFormatting still gives 18, so repeating it does not compound the
            // size. ScaleFonts(1f) on the prompt's view then gives 14.
            scene.Dialog.UpdateFormatting();
            Assert.Equal(18, scene.Body.fontSize);
            scene.Prompts[0].GetComponent<GDPRView>().ScaleFonts(1f);
            Assert.Equal(14, scene.Body.fontSize);
        }

        [Fact]
        public void WithoutSettingsAssetTitleIsProductName()
        {
            // This builds a project root that holds only Strings.csv under Resources, so the
            // strings still load but no settings asset is found.
            string root = Path.Combine(Path.GetTempPath(), "no-settings-" + System.Guid.NewGuid().ToString("N"));
            string project = Resources.ProjectRoot;
            Directory.CreateDirectory(Path.Combine(root, "part", "Resources"));
            File.Copy(Path.Combine(project, "Assets", "LionStudios", "Resources", "Strings.csv"), Path.Combine(root, "part", "Resources", "Strings.csv"));
            Resources.ProjectRoot = root;
            try
            {
                GdprScene scene = Launch(UserStatus.NotCollected);
                // Without the asset, the title is expected to fall back to the product name.
                Assert.Equal(Application.productName, scene.Title.text);
                Assert.Equal(0, scene.PromptShown());
                // A privacy link is added before Awesome. Completion is still expected, and the
                // banner stays hidden without the asset.
                GDPRSettings.AddPrivacyLink("https://example.org");
                scene.Dialog.Awesome();
                Assert.True(BribeNor.Completed);
                Assert.False(scene.FixItBanner.activeSelf);
            }
            finally
            {
                // These lines run in finally, so later tests see the real project root again even
                // when an assertion fails.
                Resources.ProjectRoot = project;
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ScreenTwoSwapsLayoutWithScreenShape()
        {
            Screen.SetResolution(1920, 1080, true);
            GdprScene scene = Launch(UserStatus.NotCollected);
            // The extra frame lets the scene pick the horizontal layout. After each resolution
            // change, one frame is enough for the layout to swap.
            Engine.Frame();
            Assert.True(scene.Horizontal.activeSelf);
            Assert.False(scene.Vertical.activeSelf);

            Screen.SetResolution(1080, 1920, true);
            Engine.Frame();
            Assert.True(scene.Vertical.activeSelf);
            Assert.False(scene.Horizontal.activeSelf);
        }

        [Fact]
        public void ToggleClickFlipsStateAndViews()
        {
            GdprScene scene = Launch(UserStatus.NotCollected);
            LionStudios.GDPR.Toggle toggle = scene.AdToggle;
            Assert.False(toggle.isOn);
            // Each click flips isOn and swaps which of the on and off objects is active. The
            // toggle starts off.
            toggle.OnPointerClick(new PointerEventData(EventSystem.current));
            Assert.True(toggle.isOn);
            Assert.True(toggle.on.activeSelf);
            Assert.False(toggle.off.activeSelf);
            toggle.OnPointerClick(new PointerEventData(EventSystem.current));
            Assert.False(toggle.isOn);
            Assert.True(toggle.off.activeSelf);
        }

        [Fact]
        public void AddPrivacyLinkAddsToTheAssetsList()
        {
            // The count is taken first because the asset may already hold links. Adding the same
            // URL twice is expected to grow the list by two, so duplicates are appended at the
            // end.
            int count = GDPRSettings.Get().privacyLinks.Count;
            GDPRSettings.AddPrivacyLink("https://example.org/terms");
            GDPRSettings.AddPrivacyLink("https://example.org/terms");
            Assert.Equal(count + 2, GDPRSettings.Get().privacyLinks.Count);
            Assert.Equal("https://example.org/terms", GDPRSettings.Get().privacyLinks[count]);
        }

        [Fact]
        public void LocalizeShowsTheDialogInTheDeviceLanguage()
        {
            // The culture is set before Launch. Localize is called explicitly, and the Korean text
            // from Strings.csv is then expected on the welcome text and the toggle label.
            CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
            GdprScene scene = Launch(UserStatus.NotCollected);
            scene.Dialog.Localize();
            Assert.Equal("환영합니다!", scene.Welcome.text);
            Assert.Equal("맞춤 광고", scene.AdToggle.GetComponentInChildren<UnityEngine.UI.Text>(true).text);
        }
    }
}
