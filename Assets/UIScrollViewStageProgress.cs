/*
 * Rebuilds the stage progress strip for the act of the current play stage. Old step rows and the
 * overlay are destroyed, the scroll view rect is laid out for one of two modes, and one step row
 * is copied from itemBase for every stage in every entry of the act's table. The mode test
 * compares the selected hero's pocket slots with slotsPerEntry. It picks both the layout offsets
 * and which of two child masks under the scroll view root is shown. The overlay copied from item
 * is made once, on the first step, and kept in itemInstance so the next RefreshInfo can destroy
 * it.
 */
using Kaomoji;
using Lean.Common;
using Lean.Localization;
using Lean.Pool;
using System.Collections.Generic;
using UnityEngine;
using negs;
using static Table;
using Debug = UnityEngine.Debug;

public class UIScrollViewStageProgress : MonoBehaviour
{
    [SerializeField]
    private GameObject itemBase;

    [SerializeField]
    private GameObject item;

    [SerializeField]
    private GameObject viewPort;

    private List<UIStageStep> itemList;

    /// <summary>
    /// Overlay copied from item into the viewport on the first step. It is held only so the next
    /// refresh can destroy it.
    /// </summary>
    private GameObject itemInstance;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void RefreshInfo()
    {
        int actNo = Table.GetActNo(UserDataManager.Instance.PlayStage);

        // Old rows are destroyed first, from the end down, so repeated refreshes do not stack
        // copies under itemBase's parent.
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

        GameObject copy, scrollView, viewportMask, maskContent;
        RectTransform scrollViewRectTransform, rectTransform;
        UIStageStep progressStep;
        Dictionary<int, Dictionary<int, Table.StageInfoData>> map;
        int contentY;
        int entryIndex;
        int unlockReward;

        itemList = new List<UIStageStep>();
        map = Table.StageInfo[actNo];
        entryIndex = 0;

        // The stage at which the next stage reward is given.
        unlockReward = TableManager.Instance.GetStageRewardInfo(UserDataManager.Instance.GetStageRewardIndex).stageProgressCount;

        int pocketSlots;
        int stepIndex;
        int slotsPerEntry;

        pocketSlots = Table.HeroInfo[UserDataManager.Instance.GetSelectCharacterNo].maxPocketSlots;

        stepIndex = 0;

        // Example: 8 pocket slots and an act with 2 entries give (8 - 2) / 3 + 1 = 3, and 8 > 3
        // picks the first layout mode. Integer division truncates, so 2 or fewer slots always give
        // 1.
        slotsPerEntry = (pocketSlots - 2) / (Table.StageInfo[actNo].Count + 1) + 1;

        // The scroll view rect sits two levels above the viewport. Its offsets are set per mode
        // just below.
        scrollViewRectTransform = viewPort.transform.parent.parent.GetComponent<RectTransform>();

        // This same test is repeated twice below; all three must stay in step or the layout and
        // mask choice will disagree.
        if (pocketSlots > slotsPerEntry || map.Count > Table.StageInfo[actNo].Count)
        {
            // If the object is missing, Find returns null and the scaling is skipped. When it is
            // found, it takes the viewport parent's scale with y shrunk to three quarters.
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

            // The first mode stretches over the whole parent and reaches 49.95 units below its
            // bottom. The else branch keeps the bottom and pulls the top edge down by 25.1.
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
                copy = Instantiate(itemBase, itemBase.transform.parent);
                copy.SetActive(true);
                progressStep = copy.GetComponent<UIStageStep>();

                int lastClearStageNo = UserDataManager.Instance.LastClearStageNo;

                // The step shows the later of the last cleared stage and the table's stage number,
                // so with 12 cleared, every earlier step reads 12. last is true only for the final
                // step of the final entry, which UIStageStep can show as a boss.
                progressStep.SetInfo
                (
                    actNo,
                    lastClearStageNo > entry.Value[i].stageNo ? 
                    lastClearStageNo :
                    entry.Value[i].stageNo, 
                    unlockReward,
                    i + 1 == entry.Value.Count && entryIndex == (map.Count - 1)
                );

                itemList.Add
                (
                    progressStep
                );

                // stepIndex runs across all map entries and is never reset, so this block runs once
                // per refresh, on the very first step.
                if (stepIndex == 0)
                {
                    copy = Instantiate(this.item, viewPort.transform);
                    itemInstance = copy;

                    rectTransform = copy.GetComponent<RectTransform>();
                    rectTransform.localScale = new Vector2(1.0f, 1.0f);

                    rectTransform.offsetMax = new Vector2(0f, 0f);
                    rectTransform.offsetMin = new Vector2(0f, 0f);
                    rectTransform.anchorMax = new Vector2(1f, 1f);
                    rectTransform.anchorMin = new Vector2(0f, 0f);

                    scrollView = viewPort.transform.parent.parent.parent.parent.gameObject;

                    if (pocketSlots > slotsPerEntry || map.Count > Table.StageInfo[actNo].Count)
                    {
                        // Children 0 and 1 of the scroll view root are the two mask variants. One
                        // is activated below and the other is hidden.
                        viewportMask = scrollView.transform.GetChild(0).gameObject;
                        scrollView.transform.GetChild(1).gameObject.SetActive(false);
                    }
                    else
                    {
                        viewportMask = scrollView.transform.GetChild(1).gameObject;

                        // 투명하게 재설정
                        var image = viewportMask.GetComponent<UnityEngine.UI.Image>();
                        // The second variant stays active, but its image alpha is set to 0 so the
                        // image itself draws nothing.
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
                    // The mask copies the scale of the viewport's parent, and its content copies
                    // the viewport's own scale.
                    rectTransform.localScale = viewPort.transform.parent.localScale;

                    rectTransform.offsetMax = new Vector2(0f, 0f);
                    rectTransform.offsetMin = new Vector2(0f, 0f);
                    rectTransform.anchorMax = new Vector2(1f, 1f);
                    rectTransform.anchorMin = new Vector2(0f, 0f);

                    maskContent = viewportMask.transform.GetChild(0).gameObject;

                    rectTransform = maskContent.GetComponent<RectTransform>();
                    rectTransform.localScale = viewPort.transform.localScale;

                    // With slotsPerEntry of 3, 850 - 3 * 195 gives 265; in the other branch
                    // stepIndex and entryIndex are both 0 here, so y stays 850.
                    contentY = 850;

                    if (pocketSlots > slotsPerEntry || map.Count > Table.StageInfo[actNo].Count)
                        contentY -= slotsPerEntry * 195;
                    else
                        contentY -= (stepIndex + entryIndex) * 195;

                    // x is 122.5 + 270 = 392.5 in both modes; only y depends on the mode.
                    rectTransform.localPosition = new Vector3
                    (
                        122.5f + (540 / 2f),
                        contentY,
                        0f
                    );

                    // offsetMax.x reads this same rect's current offsetMin.x, so it must be set
                    // before offsetMin is overwritten on the next line.
                    rectTransform.offsetMax = new Vector2(maskContent.GetComponent<RectTransform>().offsetMin.x, 0f);
                    rectTransform.offsetMin = new Vector2(-(540 / 2f), 214.5f);
                    rectTransform.anchorMax = new Vector2(1f, 1f);
                    rectTransform.anchorMin = new Vector2(0f, 0f);
                }

                ++stepIndex;
            }

            ++entryIndex;
        }
    }
}
