using System;
using System.Collections.Generic;
using UnityEngine;

namespace LionStudios.Localization
{
    [Serializable]
    public class Strings : MonoBehaviour
    {
        /// <summary>
        /// Static, so one reference is shared by every Strings component.
        /// </summary>
        private static Strings strings;

        [SerializeField] private bool overrideDeviceLanguage;

        [SerializeField] private SystemLanguage languageOverride;

        [SerializeField] private List<SystemLanguage> availableLanguages;

        [SerializeField] private List<SystemLanguage> capslockBlackList;

        [SerializeField] private bool unifyChineseLanguages;

        /// <summary>
        /// Static and not serialized, so the inspector cannot set it.
        /// </summary>
        private static string stringsResourceFileName;

        /// <summary>
        /// Static, so every instance reads and writes the same table.
        /// </summary>
        private static Dictionary<string, string> translations;

        private int idIdx;

        private int translationIdx;

        public static Strings Instance
        {
            get { return null; }
        }

        public List<SystemLanguage> CapslockBlackList
        {
            get { return null; }
        }

        private void Awake()
        {
        }

        public static string Get(string keyword)
        {
            return null;
        }

        private string GetImpl(string keyword)
        {
            return null;
        }

        /// <summary>
        /// Callers that omit the file name get "Strings" as the resource name.
        /// </summary>
        public static void ParseStringsFile(List<SystemLanguage> expectedLanguages, string resourceFileName = "Strings")
        {
        }

        private void ParseStringsFileImpl(TextAsset dataset)
        {
        }

        private void SetIndicies(string[] headerRow, SystemLanguage deviceLanguage)
        {
        }

        private SystemLanguage UnifyChineseLanguageDesignations(SystemLanguage language)
        {
            return default;
        }

        private string FormatKey(string rawKey)
        {
            return null;
        }

        public static bool CheckIfEnglish()
        {
            return false;
        }

        public static bool CheckIfNotCapsLockText()
        {
            return false;
        }
    }
}
