using System.Collections.Generic;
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
        }
    }
}
