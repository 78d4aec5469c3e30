using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby's info screen: the character and rope inventories and the stage to play.
/// </summary>
public class UI_Info : UIPopup
{
    [SerializeField]
    public GameObject ScrollViewCharacter;

    [SerializeField]
    public GameObject ScrollViewRope;

    [SerializeField]
    private Text text_Stage;

    /// <summary>
    /// The stage the player picked, 0 until one is picked.
    /// </summary>
    public int IndicatedStageNo { get; private set; }

    /// <summary>
    /// Shows every inventory cell's state again, on this screen and in the inventory popup; a cell
    /// that holds no item (a list's template) has none to show.
    /// </summary>
    public void RefreshInventoryInfo()
    {
        foreach (UI_ItemInventoryCharacter item in Holder.uiM.GetComponentsInChildren<UI_ItemInventoryCharacter>(true).Where(item => item.info != null))
            item.RefreshInfo();
        foreach (UI_ItemInventoryRope item in Holder.uiM.GetComponentsInChildren<UI_ItemInventoryRope>(true).Where(item => item.info != null))
            item.RefreshInfo();
    }

    public void IndicateStage(string text, int stageNo)
    {
        text_Stage.text = text;
        IndicatedStageNo = stageNo;
    }
}
