using UnityEngine;

namespace LionStudios.GDPR
{
    /// <summary>
    /// Shows and hides the SDK's canvases.
    /// </summary>
    public class LionCanvasOptimizer : MonoBehaviour
    {
        public void ShowObject(GameObject target)
        {
            target.SetActive(true);
        }

        public void HideObject(GameObject target)
        {
            target.SetActive(false);
        }
    }
}
