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
/// One entry in the stage picker; type is stored but not read by this class.
/// </summary>
public class UI_ItemStage : MonoBehaviour
{
    /// <summary>
    /// The tint of an entry that can be picked.
    /// </summary>
    public static readonly Color NORMAL_COLOR = Color.white;

    [SerializeField]
    private UnityEngine.UI.Text text_StageNo;
    private int stageNo;
    private int selectType;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetInfo(int stageNo, int type)
    {
        this.stageNo = stageNo;
        this.selectType = type;

        RefreshInfo();
    }

    public void RefreshInfo()
    {
        this.text_StageNo.text = this.stageNo.ToString();
    }

    public void OnSelectStage()
    {
        if (SoundManager.IS_SOUND_ENABLE == true)
            Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_MENUTAP_SELECT);

        UI_Info uiInfo = (UI_Info)Holder.uiM.GetPopup(UIManager.UIType.UI_Info);
        // The number is split by tens, so 23 reads as "Stage 2-3"; single-digit numbers read as
        // "Stage 0-n".
        uiInfo.IndicateStage("Stage " + (this.stageNo / 10).ToString() + "-" + (this.stageNo % 10), this.stageNo);
    }
}
