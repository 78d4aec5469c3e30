/*
 * Keeps a column of reward rows in step with a list of item infos. Rows are reused by index, and a
 * copy of the itemBase template is made under its own parent for each extra info. ClearItem does
 * nothing until SetItemList has made rows.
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

public class UIScrollViewStageGetItemList : MonoBehaviour
{
    [SerializeField]
    private GameObject itemBase;

    [SerializeField]
    private GameObject item;

    private List<UIStageGetItem> itemList;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Rows are never removed or hidden. With 3 rows and 5 infos, rows 0 to 2 are refilled and two
    /// copies are added. With 5 rows and 3 infos, rows 3 and 4 keep whatever they last showed.
    /// </summary>
    public void SetItemList(List<UIStageGetItemInfo> list)
    {
        if (itemList == null)
        {
            itemList = new List<UIStageGetItem>();
        }

        for (int i = 0; i < list.Count; ++i)
        {
            UIStageGetItem stageGetItem;
            if (i < itemList.Count)
            {
                stageGetItem = itemList[i];
            }
            else
            {
                GameObject go = Instantiate(itemBase, itemBase.transform.parent);
                go.SetActive(true);
                stageGetItem = go.GetComponent<UIStageGetItem>();
                itemList.Add(stageGetItem);
            }

            stageGetItem.SetInfo(list[i]);
        }
    }

    public void ClearItem(int index)
    {
        if (itemList == null)
        {
            return;
        }

        if (itemList.Count <= index)
        {
            return;
        }

        itemList[index].SetClear();
    }
}
