using Kaomoji;
using Lean.Common;
using Lean.Localization;
using Lean.Pool;
using System.Collections.Generic;
using UnityEngine;
using negs;
using static Table;
using Debug = UnityEngine.Debug;
using UIControl.Extensions;

public class UI_ItemStageGroup : MonoBehaviour
{
    [SerializeField]
    private GameObject itemBase;
    [SerializeField]
    private GameObject item;

    private List<UI_ItemStage> stageList;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Builds the list once; later calls do nothing, even with a different type.
    /// </summary>
    public void InitList(int type)
    {
        int maxStageNo = UserDataManager.Instance.LastClearStageNo;

        if (this.stageList == null)
        {
            this.stageList = new List<UI_ItemStage>();
            GameObject fixed_Stage = GameObject.Find("PartsPanel_bg/Drawer/Stage/Viewport_Mask/Content/Fixed_Stage");
            // Type 1 uses groups of 5, otherwise 10; with max clear 12 and groups of 10, the group
            // is (12 - 1) / 10 = 1, so stages 11 to 20 are shown.
            int itemCount = type == 1 ? 5 : 10;
            // With no clear, (0 - 1) / 10 is 0 under integer division, so the first group is
            // shown.
            int currentGroup = (maxStageNo - 1) / itemCount;

            for (int i = (currentGroup * itemCount) + 1; i < (currentGroup * itemCount) + itemCount + 1; ++i)
            {
                UI_ItemStage uiItem = Instantiate(this.itemBase, this.itemBase.transform.parent).GetOrAddComponent<UI_ItemStage>();
                uiItem.gameObject.SetActive(true);
                uiItem.SetInfo(i, type);
                this.stageList.Add(uiItem);
            }
            // The path must exist, or Find returns null and SetActive throws. The stage to show is
            // looked up beside it, where a hidden one is found too.
            fixed_Stage.SetActive(false);

            fixed_Stage = fixed_Stage.transform.parent.Find("Fixed_Stage").gameObject;
            if (type == 1)
                fixed_Stage = fixed_Stage.transform.parent.Find("Fixed_Stage - World").gameObject;
            fixed_Stage.SetActive(true);
        }
    }

    /// <summary>
    /// Throws if called before InitList, since stageList is still null.
    /// </summary>
    public void RefreshInfo()
    {
        foreach (var stage in this.stageList)
        {
            stage.RefreshInfo();
        }
    }
}
