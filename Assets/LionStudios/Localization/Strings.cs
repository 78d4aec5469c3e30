/*
 * Loads a comma separated translation table from Resources and keeps one language's column as a
 * keyword-to-text lookup held in static fields. Awake registers the component as the instance and
 * parses the table with the serialized language list; ParseStringsFile can parse again later with
 * another list or resource name. Parsing splits the text into rows, picks the id and translation
 * columns from the header, and fills the dictionary under trimmed lower-case keys. Get normalizes
 * its keyword the same way, and the language checks read the language chosen during parsing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LionStudios.Localization
{
    [Serializable]
    public class Strings : MonoBehaviour
    {
        /// <summary>
        /// Cached instance, set by Awake or found in the scene on the first access to Instance.
        /// </summary>
        private static Strings strings;

        [SerializeField] private bool overrideDeviceLanguage;

        [SerializeField] private SystemLanguage languageOverride;

        [SerializeField] private List<SystemLanguage> availableLanguages;

        [SerializeField] private List<SystemLanguage> capslockBlackList;

        [SerializeField] private bool unifyChineseLanguages;

        private static string stringsResourceFileName;

        /// <summary>
        /// Normalized keyword to text in the chosen language; null until the first parse.
        /// </summary>
        private static Dictionary<string, string> translations;

        private int idIdx;

        /// <summary>
        /// Column holding the chosen language's text, set by SetIndicies.
        /// </summary>
        private int translationIdx;

        /// <summary>
        /// The language whose column was chosen, which can differ from the device language after
        /// fallback.
        /// </summary>
        private SystemLanguage language;

        public static Strings Instance
        {
            get
            {
                // The scene search covers calls made before this component's Awake has run.
                if (strings == null) strings = FindObjectOfType<Strings>();
                return strings;
            }
        }

        public List<SystemLanguage> CapslockBlackList
        {
            get { return capslockBlackList; }
        }

        private void Awake()
        {
            // The instance is registered before parsing because ParseStringsFile reaches the
            // component through Instance.
            strings = this;
            ParseStringsFile(availableLanguages);
        }

        public static string Get(string keyword)
        {
            return Instance.GetImpl(keyword);
        }

        /// <summary>
        /// A keyword without a translation comes back as it is.
        /// </summary>
        private string GetImpl(string keyword)
        {
            string text;
            // The lookup key is normalized as it was when stored, so " Play " finds a row whose id
            // is "play".
            return translations != null && translations.TryGetValue(FormatKey(keyword), out text) ? text : keyword;
        }

        public static void ParseStringsFile(List<SystemLanguage> expectedLanguages, string resourceFileName = "Strings")
        {
            stringsResourceFileName = resourceFileName;
            // The list passed in replaces the serialized one, and SetIndicies checks availability
            // against it.
            Instance.availableLanguages = expectedLanguages;
            Instance.ParseStringsFileImpl(Resources.Load<TextAsset>(stringsResourceFileName));
        }

        /// <summary>
        /// The table is comma separated: a header row with the id column and one column per
        /// language, named as SystemLanguage names them, then a row per keyword. A field with a
        /// comma, quote or line break is quoted, its quotes doubled.
        /// </summary>
        private void ParseStringsFileImpl(TextAsset dataset)
        {
            List<string[]> rows = ParseRows(dataset.text);
            SystemLanguage deviceLanguage = overrideDeviceLanguage ? languageOverride : Application.systemLanguage;
            // With unification on, ChineseSimplified or ChineseTraditional becomes Chinese, so a
            // single Chinese column serves both.
            if (unifyChineseLanguages) deviceLanguage = UnifyChineseLanguageDesignations(deviceLanguage);
            SetIndicies(rows[0], deviceLanguage);

            translations = new Dictionary<string, string>();
            // Row 0 is the header, so entries start at row 1.
            for (int i = 1; i < rows.Count; i++)
            {
                string[] row = rows[i];
                // Rows too short to have an id, or with a blank id such as one from an empty line,
                // are skipped.
                if (row.Length <= idIdx || row[idIdx].Trim().Length == 0) continue;
                // A row that ends before the translation column maps to the empty string, not to
                // the keyword; a repeated id keeps the text from its last row.
                translations[FormatKey(row[idIdx])] = row.Length > translationIdx ? row[translationIdx] : "";
            }
        }

        /// <summary>
        /// A state machine runs over each character: in quoted mode everything but a quote is
        /// appended, so commas and line breaks stay inside the field, and a doubled quote yields
        /// one quote. A quote outside quoted mode opens quoting wherever it appears. For example,
        /// "a,""b""",c parses to the fields a,"b" and c.
        /// </summary>
        private static List<string[]> ParseRows(string text)
        {
            var rows = new List<string[]>();
            var row = new List<string>();
            var field = new System.Text.StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
                else if (c == '\n' || c == '\r')
                {
                    // CR LF counts as one line break, and a lone CR or LF also ends a row, so an
                    // empty line gives a row with one empty field.
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(field.ToString()); field.Clear();
                    rows.Add(row.ToArray()); row.Clear();
                }
                else field.Append(c);
            }
            // Keeps a last row that has no trailing line break; text ending with a break adds
            // nothing here.
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row.ToArray());
            }
            return rows;
        }

        /// <summary>
        /// The device language's column is used when the language is available; otherwise
        /// English's, and without an English column the first language's.
        /// </summary>
        private void SetIndicies(string[] headerRow, SystemLanguage deviceLanguage)
        {
            // The id is always read from the first column.
            idIdx = 0;
            language = deviceLanguage;
            // The device language is kept only when it is in the expected list and has a header
            // column; every other case falls back to English.
            if (availableLanguages == null || !availableLanguages.Contains(language)
                || Array.IndexOf(headerRow, language.ToString()) < 0)
                language = SystemLanguage.English;
            translationIdx = Array.IndexOf(headerRow, language.ToString());
            // For example, with header id,French,German and no English column, column 1 is used,
            // and the trimmed text "French" is parsed back into the language so that language
            // matches the text shown.
            if (translationIdx < 0)
            {
                translationIdx = 1;
                language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), headerRow[1].Trim());
            }
        }

        private SystemLanguage UnifyChineseLanguageDesignations(SystemLanguage language)
        {
            if (language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional)
                return SystemLanguage.Chinese;
            return language;
        }

        private string FormatKey(string rawKey)
        {
            // Trimming and invariant lower-casing make case and surrounding spaces irrelevant,
            // both in the sheet and for callers.
            return rawKey.Trim().ToLowerInvariant();
        }

        public static bool CheckIfEnglish()
        {
            // True whenever the chosen column is English, including when English was reached by
            // fallback.
            return Instance.language == SystemLanguage.English;
        }

        /// <summary>
        /// True for a language on the capslock blacklist, whose text is not to be capitalized.
        /// </summary>
        public static bool CheckIfNotCapsLockText()
        {
            // Tests the chosen language, not the device language, against the list.
            return Instance.capslockBlackList.Contains(Instance.language);
        }
    }
}
