/*
 * Drives one character cell of the inventory. SetInfo loads the table row, grade badge and
 * thumbnail. RefreshInfo derives the unlocked and equipped states from UserDataManager and
 * switches backgrounds, buttons, outlines and frame to match. OnSelect equips or unequips an
 * unlocked character and hands a locked one to OnBuy. OnBuy equips a reward-unlocked one, grants
 * it under the debug flag, or buys it with gold, and every path there that changes user data asks
 * the UI_Info popup to refresh its inventory.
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

public class UI_ItemInventoryCharacter : MonoBehaviour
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
    /// Set only by SetInfo. RefreshInfo and OnBuy read tableInfo, so SetInfo must run first.
    /// </summary>
    private int characterNo;
    private Table_CharacterInfo tableInfo;

    /// <summary>
    /// States found by the last RefreshInfo. OnSelect branches on these cached values, and OnBuy
    /// still uses the cached isInven.
    /// </summary>
    private bool isUnlock = false;
    private bool isInven = false;
    /// <summary>
    /// Picks which button an equipped cell shows. It is false after SetInfo and set true by each
    /// RefreshInfo that finds the character equipped.
    /// </summary>
    private bool selectable = false;

    public int GetCharacterNo { get { return characterNo; } }

    public Table_CharacterInfo info { get { return tableInfo; } }

    /// <summary>
    /// An ad can pay for the character: a rewarded video is ready.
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
        characterNo = no;


        tableInfo = TableManager.Instance.GetCharacterInfo(this.characterNo);

        // Each badge is on only when the grade equals its value, so at most one shows, and a grade
        // matching none leaves all three off.
        Grade_Rare.SetActive(tableInfo.grade == (int)Define.ItemGrade.common);
        Grade_Epic.SetActive(tableInfo.grade == (int)Define.ItemGrade.uncommon);
        Grade_Legend.SetActive(tableInfo.grade == (int)Define.ItemGrade.rare);

        UIControlUtils.LoadTexture2D(image, AssetkeyUtils.GetAssetCacheFullPath(this.tableInfo.thumbnail));

        // selectable is cleared after this refresh, so this refresh reads the value left by
        // earlier calls, and the next one starts from false.
        RefreshInfo();
        selectable = false;
    }

    /// <summary>
    /// Fills the cell for a row of the inventory's list; the states are read from the user data.
    /// </summary>
    public void InitUI(Table_CharacterInfo info, int[] row)
    {
        SetInfo(info.no);
    }

    /// <summary>
    /// Shows the character as taken.
    /// </summary>
    public void GetCharacter()
    {
        RefreshInfo();
    }

    public void RefreshInfo()
    {
        text_Price.text = this.tableInfo.price.ToString();

        // Ownership is checked in the owned characters, the same store OnBuy writes to.
        isUnlock = UserDataManager.Instance.IsCharacter(this.characterNo) || UserDataManager.Instance.IsUnlockCharacter(this.characterNo);
        isInven = UserDataManager.Instance.GetSelectCharacterNo == this.characterNo;

        // Unlocked cells get the normal outline here; only Select turns the selected outline on.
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
                // Example: on a fresh cell selectable is false, so the first refresh shows
                // Button_Selectable and sets selectable. A second refresh without SetInfo then
                // shows Button_Selected.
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
            // A locked cell shows the lock image and lock button and hides every selection visual.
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
    /// Only changes visuals; the equip state held by UserDataManager is not touched.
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

    public void OnSelect()
    {
        UI_Info ui_Main = (UI_Info)Holder.uiM.GetPopup(UIManager.UIType.UI_Info);

        if (this.isUnlock)
        {
            // 선택 및 해제
            if (this.isInven == false)
            {
                // Equipping points the pointer at the first child of the character scroll view.
                // Tapping the equipped character instead turns the pointer off and selects 0.
                PointController.ActivePointer(ui_Main.ScrollViewCharacter.transform.GetChild(0).transform);
                UserDataManager.Instance.SelectCharacter(this.characterNo);
            }
            else
            {
                PointController.OffPointer();
                UserDataManager.Instance.SelectCharacter(0);
            }

            ui_Main.RefreshInventoryInfo();
            Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_GACHA_SELECT);
        }
        else
        {
            this.OnBuy();
        }
        // Sent after either branch, including a buy attempt that changed nothing.
        UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.SelectCharacter, param1 = this.characterNo, sender = this.gameObject });
    }

    public void OnBuy()
    {
        // Only the unlock list is read here, not ownership. An unlocked character that is not
        // equipped gets equipped, and the method returns without any charge.
        bool isUnlock = UserDataManager.Instance.IsUnlockCharacter(this.characterNo);
        if (isUnlock == true)
        {
            if (this.isInven == false)
            {
                UserDataManager.Instance.SelectCharacter(this.characterNo);
                UI_Info ui_Main = (UI_Info)Holder.uiM.GetPopup(UIManager.UIType.UI_Info);
                ui_Main.RefreshInventoryInfo();
                Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_GACHA_SELECT);
                return;
            }
        }
        // The debug flag grants the item with no gold check or charge.
        if (Define.Debug_isAllUnlock == true)
        {
            UserDataManager.Instance.AddCharacter(this.characterNo);
            UI_Info ui_Info = (UI_Info)Holder.uiM.GetPopup(UIManager.UIType.UI_Info);
            ui_Info.RefreshInventoryInfo();
            Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_GACHA_SELECT);
        }
        else
        {
            // The lock sound plays before the gold check, so it plays even when the purchase goes
            // ahead.
            if (SoundManager.IS_SOUND_ENABLE == true)
                Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_STAGESELECT_LOCK_SELECT);
            // Example: with 100 gold and a price of 60, ownership is added and then 60 gold is
            // spent. A price of 0 or less skips the gold check and grants the character.
            if (this.tableInfo.price > 0f)
            {
                int totalDiamond = UserDataManager.Instance.Gold;
                // With too little gold nothing happens past the lock sound, and the UI is not
                // refreshed.
                if (totalDiamond >= this.tableInfo.price)
                {
                    // Ownership is recorded before the gold is taken off.
                    UserDataManager.Instance.AddCharacter(this.characterNo);
                    UserDataManager.Instance.UseGold(this.tableInfo.price);
                    ((UI_Info)Holder.uiM.GetPopup(UIManager.UIType.UI_Info)).RefreshInventoryInfo();
                    Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_SKILL_OPEN);
                }
            }
            else
            {
                UserDataManager.Instance.AddCharacter(this.characterNo);
                ((UI_Info)Holder.uiM.GetPopup(UIManager.UIType.UI_Info)).RefreshInventoryInfo();
                Holder.soundM.PlayOneShot(Define.SOUNDCLIP_SPECIAL.IN_SKILL_OPEN);
            }
        }
    }
}
