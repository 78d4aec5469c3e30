/*
 * Sets the Text component on the same object to the translation of its keyword, once at Start
 * unless Localize has already been called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LionStudios.Localization
{
    public class LocalizeText : MonoBehaviour
    {
        [SerializeField] private string keyword;

        private bool _Localized;

        private void Start()
        {
            if (!_Localized) Localize();
        }

        public void Localize()
        {
            GetComponent<Text>().text = Strings.Get(keyword);
            _Localized = true;
        }
    }
}
