using Kaomoji;
using Lean.Common;
using Lean.Localization;
using Lean.Pool;
using System.Collections.Generic;
using UnityEngine;
using negs;
using static Table;
using Debug = UnityEngine.Debug;

/// <summary>
/// Rebuilds the step column for the selected act and picks one of two scroll-view layouts from the
/// pocket slot count and the stage table.
/// </summary>
public class UIScrollViewStageProgress : MonoBehaviour
{
    [SerializeField]
    private GameObject itemBase;

    [SerializeField]
    private GameObject item;

    [SerializeField]
    private GameObject viewPort;

    private List<UIStageStep> itemList;

    private GameObject itemInstance;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// All rows are destroyed and recreated on every call, so no per-row state survives a refresh.
    /// </summary>
    public void RefreshInfo()
    {
        int actNo = Table.GetActNo(UserDataManager.Instance.PlayStage);

        if (itemList != null)
        {
            for (int i = itemList.Count - 1; i >= 0; --i)
            {
                Destroy(itemList[i].gameObject);
            }

            itemList.Clear();
        }

        if (itemInstance != null)
        {
            Destroy(itemInstance);
        }

        GameObject prepGameObject, scrollView, viewportMask, prepGo;
        RectTransform scrollViewRectTransform, rectTransform;
        UIStageStep progressStep;
        Dictionary<int, Dictionary<int, Table.StageInfoData>> map;
        int prep;
        int count;
        int unlockReward;

        itemList = new List<UIStageStep>();
        map = Table.StageInfo[actNo];
        count = 0;

        // The stage at which the next stage reward is given.
        unlockReward = TableManager.Instance.GetStageRewardInfo(UserDataManager.Instance.GetStageRewardIndex).stageProgressCount;

        int nvoca;
        int indx;
        int pvoca;

        nvoca = Table.HeroInfo[UserDataManager.Instance.GetSelectCharacterNo].maxPocketSlots;

        indx = 0;

        // With 12 slots and an act table of 4 entries, (12 - 2) / 5 + 1 gives 3.
        pvoca = (nvoca - 2) / (Table.StageInfo[actNo].Count + 1) + 1;

        scrollViewRectTransform = viewPort.transform.parent.parent.GetComponent<RectTransform>();

        // This same test is repeated at 225 and 263; all three must stay in step or the layout and
        // mask choice will disagree.
        if (nvoca > pvoca || map.Count > Table.StageInfo[actNo].Count)
        {
            // The lookup goes by a fixed hierarchy path, so renaming any object on it silently
            // skips the rescale.
            var notice = GameObject.Find
            (
                "DisplayData(Clone)/PartsPanel_bg/Drawer/StarterPack/Viewport_Mask"
            );

            if (notice)
            {
                RectTransform noticeRectTransform = notice.transform
                    .GetComponent<RectTransform>();

                Vector2 scale;

                scale = 
                    viewPort.gameObject.transform.parent.localScale;

                noticeRectTransform.localScale = new Vector2
                (
                    scale.x,
                    scale.y * 0.75f
                );
            }

            scrollViewRectTransform.offsetMax = new Vector2(0f, 0f);
            scrollViewRectTransform.offsetMin = new Vector2(0.03977f, -49.95f);
            scrollViewRectTransform.anchorMax = new Vector2(1f, 1f);
            scrollViewRectTransform.anchorMin = new Vector2(0f, 0f);
        }
        else
        {
            scrollViewRectTransform.offsetMax = new Vector2(0f, -25.1f);
            scrollViewRectTransform.offsetMin = new Vector2(0.03977f, 0f);
            scrollViewRectTransform.anchorMax = new Vector2(1f, 1f);
            scrollViewRectTransform.anchorMin = new Vector2(0f, 0f);
        }

        foreach (KeyValuePair<int, Dictionary<int, Table.StageInfoData>> entry in map)
        {
            for (int i = 0; i < entry.Value.Count; ++i)
            {
                prepGameObject = Instantiate(itemBase, itemBase.transform.parent);
                prepGameObject.SetActive(true);
                progressStep = prepGameObject.GetComponent<UIStageStep>();

                // The displayed stage number is never below the highest cleared stage, so every
                // row can show the same cleared number once progress passes it.
                int c = UserDataManager.Instance.LastClearStageNo;

                progressStep.SetInfo
                (
                    actNo,
                    c > entry.Value[i].stageNo ? 
                    c :
                    entry.Value[i].stageNo, 
                    unlockReward,
                    i + 1 == entry.Value.Count && count == (map.Count - 1)
                );

                itemList.Add
                (
                    progressStep
                );

                // indx runs across all map entries and is never reset, so this block runs once per
                // refresh, on the very first step.
                if (indx == 0)
                {
                    prepGameObject = Instantiate(this.item, viewPort.transform);
                    itemInstance = prepGameObject;

                    rectTransform = prepGameObject.GetComponent<RectTransform>();
                    rectTransform.localScale = new Vector2(1.0f, 1.0f);

                    rectTransform.offsetMax = new Vector2(0f, 0f);
                    rectTransform.offsetMin = new Vector2(0f, 0f);
                    rectTransform.anchorMax = new Vector2(1f, 1f);
                    rectTransform.anchorMin = new Vector2(0f, 0f);

                    // The scroll view is found by walking four parents up from the viewport, so
                    // the prefab nesting must not change.
                    scrollView = viewPort.transform.parent.parent.parent.parent.gameObject;

                    if (nvoca > pvoca || map.Count > Table.StageInfo[actNo].Count)
                    {
                        viewportMask = scrollView.transform.GetChild(0).gameObject;
                        scrollView.transform.GetChild(1).gameObject.SetActive(false);
                    }
                    else
                    {
                        viewportMask = scrollView.transform.GetChild(1).gameObject;

                        // 투명하게 재설정
                        var image = viewportMask.GetComponent<UnityEngine.UI.Image>();
                        // The mask is made invisible instead of disabled so it still clips the
                        // content.
                        if (image != null)
                        {
                            var color = image.color; // 현재 색상 가져오기
                            color.a = 0f; // 알파값을 0으로 설정
                            image.color = color; // 변경된 색상 값 다시 할당
                        }
                        scrollView.transform.GetChild(0).gameObject.SetActive(false);
                    }


                    viewportMask.SetActive(true);

                    rectTransform = viewportMask.GetComponent<RectTransform>();
                    rectTransform.localScale = viewPort.transform.parent.localScale;

                    rectTransform.offsetMax = new Vector2(0f, 0f);
                    rectTransform.offsetMin = new Vector2(0f, 0f);
                    rectTransform.anchorMax = new Vector2(1f, 1f);
                    rectTransform.anchorMin = new Vector2(0f, 0f);

                    prepGo = viewportMask.transform.GetChild(0).gameObject;

                    rectTransform = prepGo.GetComponent<RectTransform>();
                    rectTransform.localScale = viewPort.transform.localScale;

                    // With pvoca of 3, 850 - 3 * 195 gives 265; in the other branch indx and count
                    // are both 0 here, so y stays 850.
                    prep = 850;

                    if (nvoca > pvoca || map.Count > Table.StageInfo[actNo].Count)
                        prep -= pvoca * 195;
                    else
                        prep -= (indx + count) * 195;

                    rectTransform.localPosition = new Vector3
                    (
                        122.5f + (540 / 2f),
                        prep,
                        0f
                    );

                    rectTransform.offsetMax = new Vector2(prepGo.GetComponent<RectTransform>().offsetMin.x, 0f);
                    rectTransform.offsetMin = new Vector2(-(540 / 2f), 214.5f);
                    rectTransform.anchorMax = new Vector2(1f, 1f);
                    rectTransform.anchorMin = new Vector2(0f, 0f);
                }

                ++indx;
            }

            ++count;
        }
    }
}
