/*
 * Drives one rope cell of the inventory. SetInfo reads the rope's table row and sets its grade
 * badge and thumbnail. RefreshInfo then works out whether the rope is unlocked and whether it is
 * the selected web number, and turns the cell's visuals on or off to match. Taps go through
 * OnSelect, which passes locked ropes to OnBuy. OnBuy equips a reward-unlocked rope, grants one
 * under the debug flag, or charges gold, and asks the UI_Info popup to refresh whenever it changed
 * user data.
 */
using Kaomoji;
using Lean.Common;
using Lean.Localization;
using Lean.Pool;
using UnityEngine;
using negs;
using static Table;
using Debug = UnityEngine.Debug;
using UIControl.Extensions;

public class UI_ItemInventoryRope : MonoBehaviour
{
    [SerializeField]
    private GameObject BG_Unlock;
    [SerializeField]
    private GameObject BG_Lock;
    [SerializeField]
    private GameObject BG_Selectable;
    [SerializeField]
    private GameObject BG_Selected;

    [SerializeField]
    private GameObject Button_Unlock;
    [SerializeField]
    private GameObject Button_Lock;
    [SerializeField]
    private GameObject Button_Selectable;
    [SerializeField]
    private GameObject Button_Selected;

    [SerializeField]
    private GameObject Grade_Rare;
    [SerializeField]
    private GameObject Grade_Epic;
    [SerializeField]
    private GameObject Grade_Legend;

    [SerializeField]
    private UnityEngine.UI.Image image;

    [SerializeField]
    private GameObject image_Lock;

    [SerializeField]
    private UnityEngine.UI.Text text_Price;

    [SerializeField]
    private GameObject outline_normal;

    [SerializeField]
    private GameObject outline_Selected;

    [SerializeField]
    private GameObject selectFrame;

    /// <summary>
    /// Both are set only by SetInfo. The price text, badges and OnBuy read tableInfo, so SetInfo
    /// must come first.
    /// </summary>
    private int ropeNo;
    private Table_RopeInfo tableInfo;

    /// <summary>
    /// Cached by RefreshInfo. OnSelect branches on them without asking UserDataManager again.
    /// </summary>
    private bool isUnlock = false;
    private bool isInven = false;
    /// <summary>
    /// Starts false after each SetInfo and turns true whenever RefreshInfo finds this rope
    /// equipped.
    /// </summary>
    private bool selectable = false;

    public int GetRopeNo { get { return ropeNo; } }

    public Table_RopeInfo info { get { return tableInfo; } }

    /// <summary>
    /// An ad can pay for the rope: a rewarded video is ready.
    /// </summary>
    public bool isBuyAds { get { return ADManager.Instance.IsReawardedVideoLoaded(); } }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetInfo(int no)
    {
        ropeNo = no;

        tableInfo = TableManager.Instance.GetRopeInfo(this.ropeNo);

        // A grade value outside the three leaves every badge hidden; otherwise exactly one shows.
        Grade_Rare.SetActive(tableInfo.grade == (int)Define.ItemGrade.common);
        Grade_Epic.SetActive(tableInfo.grade == (int)Define.ItemGrade.uncommon);
        Grade_Legend.SetActive(tableInfo.grade == (int)Define.ItemGrade.rare);

        UIControlUtils.LoadTexture2D(image, AssetkeyUtils.GetAssetCacheFullPath(this.tableInfo.thumbnail));

        // The refresh runs before selectable is reset, so it sees whatever earlier calls left
        // behind.
        RefreshInfo();
        selectable = false;
    }

    /// <summary>
    /// Fills the cell for a row of the inventory's list; the states are read from the user data.
    /// </summary>
    public void InitUI(UIPopup_Inventory inventory, Table_RopeInfo info, int[] row)
    {
        SetInfo(info.no);
    }

    /// <summary>
    /// Shows the rope as taken.
    /// </summary>
    public void GetRope()
    {
        RefreshInfo();
    }

    public void RefreshInfo()
    {
        text_Price.text = this.tableInfo.price.ToString();

        // A rope counts as unlocked if it is owned or granted as a stage reward.
        isUnlock = UserDataManager.Instance.IsWeb(this.ropeNo) || UserDataManager.Instance.IsUnlockWeb(this.ropeNo);
        isInven = UserDataManager.Instance.GetSelectWebNo == this.ropeNo;

        // Both unlocked branches reset the outline to normal; the selected outline changes only
        // through Select.
        if (isUnlock == true)
        {

            BG_Unlock.SetActive(true);
            BG_Lock.SetActive(false);
            image_Lock.SetActive(false);

            Button_Unlock.SetActive(true);
            Button_Lock.SetActive(false);

            outline_normal.SetActive(true);
            outline_Selected.SetActive(false);

            if (isInven == true)
            {
                // Example: right after SetInfo selectable is false, so an equipped rope first
                // shows Button_Selectable. A later refresh without SetInfo shows Button_Selected.
                Button_Selectable.SetActive(!selectable);
                Button_Selected.SetActive(selectable);

                BG_Selectable.SetActive(true);
                BG_Selected.SetActive(false);

                selectFrame.SetActive(true);
                selectable = true;
            }
            else
            {
                selectFrame.SetActive(false);
                Button_Selectable.SetActive(false);
                Button_Selected.SetActive(false);

                BG_Selectable.SetActive(false);
                BG_Selected.SetActive(false);
            }
        }
        else
        {

            // Locked ropes show the lock image and lock button, with every selection visual
            // hidden.
            BG_Unlock.SetActive(false);
            BG_Lock.SetActive(true);

            image_Lock.SetActive(true);

            selectFrame.SetActive(false);
            Button_Unlock.SetActive(false);
            Button_Lock.SetActive(true);
            Button_Selectable.SetActive(false);
            Button_Selected.SetActive(false);

            outline_normal.SetActive(true);
            outline_Selected.SetActive(false);

            BG_Selectable.SetActive(false);
            BG_Selected.SetActive(false);
        }
    }

    /// <summary>
    /// Visual toggle only: each pair shows its selected or unselected half, and no user data
    /// changes.
    /// </summary>
    public void Select(bool select)
    {
        Button_Selectable.SetActive(!select);
        Button_Selected.SetActive(select);

        BG_Selectable.SetActive(!select);
        BG_Selected.SetActive(select);

        outline_normal.SetActive(!select);
        outline_Selected.SetActive(select);

        selectFrame.SetActive(select);
    }

    /// <summary>
    /// A tap on an unlocked rope equips it or takes it off; a locked one is bought.
    /// </summary>
    public void OnSelect()
    {
        UI_Info uiMain = (UI_Info)Holder.uiM.GetPopup(UIManager.UIType.UI_Info);
        if (this.isUnlock == true)
        {
            // 선택 및 해제
            if (this.isInven == false)
            {
                // The pointer goes to the first child of the rope scroll view. Taking the rope off
                // selects web 0 and hides the pointer.
                PointController.ActivePointer(uiMain.ScrollViewRope.transform.GetChild(0).transform);
                UserDataManager.Instance.SelectWeb(this.ropeNo);
            }
            else
            {
                PointController.OffPointer();
                UserDataManager.Instance.SelectWeb(0);
            }

            uiMain.RefreshInventoryInfo();

            Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_GACHA_SELECT);
        }
        else
        {
            this.OnBuy();
        }
        // The message goes out on every tap, whichever branch ran.
        UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.SelectRope, param1 = this.ropeNo, sender = this.gameObject });
    }

    public void OnBuy()
    {
        // Only the reward unlock list is checked. A rope found there and not equipped is equipped
        // for free, and the method returns before any purchase logic.
        bool isUnlock = UserDataManager.Instance.IsUnlockWeb(this.ropeNo);
        if (isUnlock == true)
        {
            if (this.isInven == false)
            {
                UserDataManager.Instance.SelectWeb(this.ropeNo);

                UI_Info popup = (UI_Info)Holder.uiM.GetPopup(UIManager.UIType.UI_Info);
                popup.RefreshInventoryInfo();

                Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_GACHA_SELECT);
                return;
            }
        }

        // The debug flag grants the rope with no gold check or charge.
        if (Define.Debug_isAllUnlock == true)
        {
            UserDataManager.Instance.AddWeb(this.ropeNo);

            UI_Info popup = (UI_Info)Holder.uiM.GetPopup(UIManager.UIType.UI_Info);
            popup.RefreshInventoryInfo();

            Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_GACHA_SELECT);
        }
        else
        {
            if (SoundManager.IS_SOUND_ENABLE == true)
                Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_STAGESELECT_LOCK_SELECT);

            // Example: with 200 gold and a price of 150, the rope is added and 150 gold is spent.
            // A price of 0 or less grants it with no gold check.
            if (this.tableInfo.price > 0f)
            {
                int totalDiamond = UserDataManager.Instance.Gold;
                // With too little gold the method ends silently after the sound, and the UI is not
                // refreshed.
                if (totalDiamond >= this.tableInfo.price)
                {
                    // The rope is recorded as owned before the gold is taken.
                    UserDataManager.Instance.AddWeb(this.ropeNo);
                    UserDataManager.Instance.UseGold(this.tableInfo.price);

                    UI_Info popup = (UI_Info)Holder.uiM.GetPopup(UIManager.UIType.UI_Info);
                    popup.RefreshInventoryInfo();

                    Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_SKILL_OPEN);
                }
            }
            else
            {
                UserDataManager.Instance.AddWeb(this.ropeNo);

                UI_Info popup = (UI_Info)Holder.uiM.GetPopup(UIManager.UIType.UI_Info);
                popup.RefreshInventoryInfo();

                Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_SKILL_OPEN);
            }
        }
    }
}
