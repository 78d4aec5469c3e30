/*
 * Builds a Strings component with a fixed language list and options set by field name, then checks
 * what Strings.Get returns for the current UI culture. Load sets the culture first, so the
 * component sees it when the scene loads. Restart between cases resets statics, so each Load
 * starts from scratch.
 */
using System.Collections.Generic;
using System.Globalization;
using Example;
using LionStudios.Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LocalizationTests : GameTest
    {
        private static Strings Load(string culture, bool unifyChinese = true, SystemLanguage? languageOverride = null)
        {
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            // overrideDeviceLanguage is true only when languageOverride has a value. German alone
            // is on the caps-lock blacklist.
            Strings strings = Scene.Root("Strings").AddComponent<Strings>()
                .Set("availableLanguages", new List<SystemLanguage> { SystemLanguage.English, SystemLanguage.Korean, SystemLanguage.German, SystemLanguage.Chinese, SystemLanguage.French })
                .Set("capslockBlackList", new List<SystemLanguage> { SystemLanguage.German })
                .Set("unifyChineseLanguages", unifyChinese)
                .Set("overrideDeviceLanguage", languageOverride.HasValue)
                .Set("languageOverride", languageOverride ?? SystemLanguage.English);
            Scene.Load();
            return strings;
        }

        [Fact]
        public void StringsParsesTheDeviceLanguage_LocalizeTextShowsItOnStart()
        {
            Load("ko-KR");
            GameObject label = Scene.Root("Label");
            Text text = label.AddComponent<Text>();
            label.AddComponent<LocalizeText>().Set("keyword", "gdpr_accept");
            // The label is still empty after Load and gets its text only after a frame.
            Scene.Load();
            Assert.Equal("", text.text);
            Engine.Frame();
            Assert.Equal("좋아요!", text.text);
            // The key is given with spaces and different case, and the lookup is still expected to
            // find it. An unknown key comes back unchanged.
            Assert.Equal("분석", Strings.Get(" GDPR_Analytics "));
            Assert.Equal("no_such_key", Strings.Get("no_such_key"));
            Assert.False(Strings.CheckIfEnglish());
        }

        [Fact]
        public void OverrideAndFallbacks()
        {
            // The German override is expected to win over the Korean device language. Because
            // German is blacklisted, CheckIfNotCapsLockText is true.
            Load("ko-KR", languageOverride: SystemLanguage.German);
            Assert.Equal("Super!", Strings.Get("gdpr_accept"));
            Assert.True(Strings.CheckIfNotCapsLockText());

            Restart();
            // French is in availableLanguages, yet English text is expected. Japanese is not
            // listed and also gets English.
            Load("fr-FR");
            Assert.Equal("Awesome!", Strings.Get("gdpr_accept"));
            Assert.True(Strings.CheckIfEnglish());
            Assert.False(Strings.CheckIfNotCapsLockText());

            Restart();
            Load("ja-JP");
            Assert.Equal("Awesome!", Strings.Get("gdpr_accept"));
        }

        [Fact]
        public void ChineseVariantsAreUnifiedOnlyWhenAsked()
        {
            // zh-TW is expected to get the Chinese text when unification is on. With unification
            // off, zh-CN falls back to English.
            Load("zh-TW");
            Assert.Equal("好的！", Strings.Get("gdpr_accept"));

            Restart();
            Load("zh-CN", unifyChinese: false);
            Assert.Equal("Awesome!", Strings.Get("gdpr_accept"));
        }

        [Fact]
        public void QuotedFieldsKeepTheirCommas()
        {
            Load("en-US");
            // The expected body contains commas, so a quoted field must be read whole and not
            // split at them.
            Assert.Equal("We use your data to show ads and to improve the game, as the privacy policy says.", Strings.Get("gdpr_body"));
        }
    }
}
