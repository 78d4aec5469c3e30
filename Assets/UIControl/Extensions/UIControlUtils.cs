using UnityEngine;
using UnityEngine.UI;

namespace UIControl.Extensions
{
    /// <summary>
    /// Loading images into the UI.
    /// </summary>
    public static class UIControlUtils
    {
        /// <summary>
        /// Shows the image at a Resources path; an image that is missing leaves the Image empty.
        /// </summary>
        public static void LoadTexture2D(Image image, string path)
        {
            image.sprite = Resources.Load<Sprite>(path);
        }

        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            return component != null ? component : gameObject.AddComponent<T>();
        }
    }

    /// <summary>
    /// Where the game's asset keys are found.
    /// </summary>
    public static class AssetkeyUtils
    {
        /// <summary>
        /// The Resources path of an asset key: thumbnails ship in Resources/Thumbnail.
        /// </summary>
        public static string GetAssetCacheFullPath(string assetKey)
        {
            return "Thumbnail/" + assetKey;
        }
    }
}
