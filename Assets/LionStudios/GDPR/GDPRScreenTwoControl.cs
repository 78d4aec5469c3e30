using UnityEngine;
using UnityEngine.UI;

namespace LionStudios.GDPR
{
    public class GDPRScreenTwoControl : MonoBehaviour
    {
        /// <summary>
        /// Only one of these two layout roots is active at a time. Width below height picks the
        /// vertical one.
        /// </summary>
        [SerializeField] private VerticalLayoutGroup _vertical;
        [SerializeField] private HorizontalLayoutGroup _horizontal;
        
        // Start is called before the first frame update
        private void Start()
        {
            EnforceScreen();
        }

        // Update is called once per frame
        private void Update()
        {
            // This runs every frame so that rotating the device swaps the layout straight away.
            EnforceScreen();
        }

        /// <summary>
        /// Styles the layout in use from GDPRSettings, as screen 1 is styled.
        /// </summary>
        public void UpdateFormatting()
        {
            foreach (var view in GetComponentsInChildren<GDPRView>())
            {
                view.UpdateFormatting();
            }
        }

        /// <summary>
        /// Enforce horizontal UI on GDPR screen. This prevents Title text from going below the
        /// close system button (X).
        /// </summary>
        private void EnforceScreen()
        {
            _vertical.gameObject.SetActive(Screen.width < Screen.height);
            // A square screen counts as landscape and gets the horizontal layout.
            _horizontal.gameObject.SetActive(Screen.width >= Screen.height);
        }
    }
}
