using Kaomoji;
using Lean.Common;
using Lean.Localization;
using Lean.Pool;
using UnityEngine;
using negs;
using static Table;
using Debug = UnityEngine.Debug;
using UIControl.Extensions;

/// <summary>
/// One reward slot showing a thumbnail and a cleared overlay.
/// </summary>
public class UIStageGetItem : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Image image;

    [SerializeField]
    private GameObject cleared;

    private UIStageGetItemInfo info;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void SetInfo(UIStageGetItemInfo info)
    {
        this.info = info;
        // A reused row shows its new item as not yet taken.
        cleared.SetActive(false);

        // With no image assigned the info is still stored and only the thumbnail load is skipped.
        if (image != null)
        {
            UIControlUtils.LoadTexture2D(image, AssetkeyUtils.GetAssetCacheFullPath(this.info.GetThumbnailPath()));
        }
    }

    public void SetClear()
    {
        cleared.SetActive(true);
    }
}
