/*
 * Styles a block of dialog UI from GDPRSettings: a font for every Text cached in Awake, colors for
 * the assigned image and text lists, border visibility and a font scale. Start applies the style
 * once. BribeNor or GDPRScreenTwoControl can call UpdateFormatting again later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LionStudios.GDPR
{
    public class GDPRView : MonoBehaviour
    {
        [SerializeField] private List<Image> backgroundImageList;
        [SerializeField] private List<Image> secondaryImageList;
        [SerializeField] private List<Image> borderImageList;
        [SerializeField] private List<Text>  titleTextList;
        [SerializeField] private List<Text>  textList;
        /// <summary>
        /// Only Texts active at Awake are collected, and font and scale changes reach only these.
        /// </summary>
        private                  Text[]      fullTextList;
        /// <summary>
        /// Scale already applied to the font sizes, so a rerun scales by the ratio rather than
        /// again from the original size.
        /// </summary>
        private                  float       lastScale = 1;
        private                  EventSystem _tmpEventSystem; // Using Event System to force clear focus.

        private void Awake()
        {
            fullTextList    = GetComponentsInChildren<Text>();
            _tmpEventSystem = EventSystem.current;
        }

        private void Start()
        {
            UpdateFormatting();
        }

        private void OnDisable()
        {
            // Clears the selection so a control in this view does not keep focus once hidden.
            if (_tmpEventSystem.currentSelectedGameObject != null)
            {
                _tmpEventSystem.SetSelectedGameObject(null);
            }
        }

        public void UpdateFormatting()
        {
            var settings = GDPRSettings.Get();
            // Skipped before Awake has filled fullTextList or when no settings asset exists.
            if (!settings || fullTextList == null) return;

            var font = settings.font;
            // Without a configured font, Arial from the operating system at size 12 is used.
            if (!font) font = Font.CreateDynamicFontFromOSFont("Arial", 12);

            foreach (var text in fullTextList)
            {
                text.font = font;
            }

            foreach (var image in backgroundImageList)
            {
                image.color = settings.backgroundColor;
            }

            foreach (var image in secondaryImageList)
            {
                image.color = settings.secondaryColor;
            }

            foreach (var border in borderImageList)
            {
                border.gameObject.SetActive(settings.showBorders);
            }

            foreach (var title in titleTextList)
            {
                title.color = settings.titleFontColor;
            }

            foreach (var text in textList)
            {
                text.color = settings.baseFontColor;
            }

            ScaleFonts(settings.fontScale);
        }

        public void ScaleFonts(float newScale)
        {
            // From lastScale 1 to 1.5, a size 20 text becomes 30; calling again with 1.5 gives a
            // ratio of 1 and leaves it at 30.
            float deltaScale = newScale / lastScale;
            lastScale = newScale;
            foreach (Text text in fullTextList)
                text.fontSize = Mathf.RoundToInt(text.fontSize * deltaScale);
        }
    }
}
