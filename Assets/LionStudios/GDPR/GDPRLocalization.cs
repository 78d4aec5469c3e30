using System.Collections.Generic;
using LionStudios.Localization;
using UnityEngine;

namespace LionStudios.GDPR
{
    /// <summary>
    /// Must sit on the same GameObject as BribeNor, which fetches it with GetComponent in Localize.
    /// </summary>
    public class GDPRLocalization : MonoBehaviour
    {
        // Languages
        public List<SystemLanguage> availableLanguages;

        public void ParseStrings()
        {
            Strings.ParseStringsFile(availableLanguages);
            foreach (var text in GetComponentsInChildren<LocalizeText>(true))
            {
                text.Localize();
            }
        }
    }
}
