using UnityEngine;

namespace LionStudios.GDPR
{
    /// <summary>
    /// The screen's orientation, from its shape: wider than high is Landscape.
    /// </summary>
    public static class LionScreenOrientation
    {
        public enum Orientations
        {
            Portrait,
            Landscape
        }

        public static Orientations Orientation =>
            Screen.width > Screen.height ? Orientations.Landscape : Orientations.Portrait;
    }
}
