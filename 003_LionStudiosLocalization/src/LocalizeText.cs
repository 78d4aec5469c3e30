using UnityEngine;

namespace LionStudios.Localization
{
    public class LocalizeText : MonoBehaviour
    {
        /// <summary>
        /// Private, but serialized, so its value is set in the inspector.
        /// </summary>
        [SerializeField] private string keyword;

        private bool _Localized;

        private void Start()
        {
        }

        public void Localize()
        {
        }
    }
}
