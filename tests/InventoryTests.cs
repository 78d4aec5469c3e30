/*
 * Opens the inventory popup on a built GameScene and checks the character and rope cells, the
 * detail panel and purchases recorded in UserDataManager. Helpers find child objects by name: Part
 * reads a child's Text, Shown reads its active flag, and Cell finds a cell by character or rope
 * number. Gold purchases depend on the player's gold. Ad purchases succeed only after
 * ADManager.SetVideoReady(true).
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class InventoryTests : GameTest
    {
        private readonly UiScene ui;
        private readonly UserDataManager user;

        public InventoryTests()
        {
            ui = GameScene.Build().Ui;
            Engine.Frame();
            user = UserDataManager.Instance;
        }

        private string Part(Component owner, string name) => owner.transform.Find(name).GetComponent<Text>().text;

        private bool Shown(Component owner, string name) => owner.transform.Find(name).gameObject.activeSelf;

        /// <summary>
        /// Either cell type can match, so T chooses which type is searched. First throws when no
        /// cell has the number, which fails the test.
        /// </summary>
        private T Cell<T>(int no) where T : Component => ui.Inventory.GetComponentsInChildren<T>()
            .First(c => (c as UI_ItemInventoryCharacter)?.GetCharacterNo == no || (c as UI_ItemInventoryRope)?.GetRopeNo == no);

        [Fact]
        public void ListsTabsSelectionAndGoldPurchase()
        {
            ui.Popups.OpenPopup_Inventory();
            // A new player is expected to see 5 character entries and 4 ropes, with the rope tab
            // active and character 1 locked.
            Assert.Equal(5, ui.Inventory.transform.Find("characterListPart").childCount);
            Assert.Equal(4, ui.Inventory.GetComponentsInChildren<UI_ItemInventoryRope>().Length);
            Assert.True(Shown(ui.Inventory, "ropeTab0") && !Shown(ui.Inventory, "characterTab0"));
            Assert.True(Shown(Cell<UI_ItemInventoryCharacter>(1), "BG_Lock") && !Shown(Cell<UI_ItemInventoryCharacter>(1), "BG_Unlock"));

            // Switching to the character tab is expected to show character 0 as selected and
            // character 2 as locked.
            ui.Inventory.OnSelectCharacter();
            Assert.True(Shown(ui.Inventory, "characterTab0"));
            Assert.True(Shown(Cell<UI_ItemInventoryCharacter>(0), "selectFrame") && Shown(Cell<UI_ItemInventoryCharacter>(2), "BG_Lock"));
            Cell<UI_ItemInventoryCharacter>(2).OnSelect();
            Assert.Equal("Pirate", Part(ui.Inventory, "text_selectName"));
            // The price text carries a sprite tag after the amount, unlike the bare "500" shown on
            // the cell itself.
            Assert.Equal("500<sprite name=\"icon_soulSmall\">", Part(ui.Inventory, "text_Price"));
            Assert.True(Shown(ui.Inventory, "locked") && Shown(ui.Inventory, "button_Buy"));

            // With no gold, OnBuy only shows a message. After 700 gold is added, buying the 500
            // price leaves 200, and the buy button hides.
            ui.Inventory.OnBuy();
            Assert.Equal("Not enough gold", ui.MessageBox.Message);
            user.AddGold(700);
            ui.Inventory.OnBuy();
            Assert.Equal(200, user.Gold);
            Assert.True(user.IsCharacter(2) && Shown(Cell<UI_ItemInventoryCharacter>(2), "BG_Unlock"));
            Assert.False(Shown(ui.Inventory, "button_Buy"));
        }

        [Fact]
        public void AdsPurchaseNeedsAVideo()
        {
            ui.Popups.OpenPopup_Inventory();
            // When no video is ready, OnBuy shows "No available Ads." and unlocks nothing. After
            // SetVideoReady(true), the same call unlocks the rope.
            Cell<UI_ItemInventoryRope>(610021).OnSelect();
            Assert.Equal("Laser Rope", Part(ui.Inventory, "text_selectName"));
            ui.Inventory.OnBuy();
            Assert.Equal("No available Ads.", ui.MessageBox.Message);
            Assert.False(user.IsWeb(610021));

            ADManager.SetVideoReady(true);
            ui.Inventory.OnBuy();
            Assert.True(user.IsWeb(610021));
            Assert.False(Shown(ui.Inventory, "button_Buy") || Shown(ui.Inventory, "locked"));
        }

        [Fact]
        public void CellsShowLockedUnlockedAndEquipped_TapsEquipOrBuy()
        {
            ui.Popups.OpenPopup_Inventory();
            var cell = Cell<UI_ItemInventoryCharacter>(2);
            Assert.True(Shown(cell, "BG_Lock") && Shown(cell, "Button_Lock") && Shown(cell, "image_Lock"));
            Assert.Equal("500", Part(cell, "text_Price"));
            Assert.True(Shown(cell, "Grade_Epic"));

            // Selecting a locked cell without enough gold plays the lock sound and buys nothing.
            // With exactly 500 gold, the same tap buys it and leaves 0, but it is not yet
            // equipped.
            cell.OnSelect();
            Assert.False(user.IsCharacter(2));
            Assert.Equal(Define.SOUNDCLIP_SPECIAL.IN_STAGESELECT_LOCK_SELECT, SoundManager.Instance.LastPlayed);
            user.AddGold(500);
            cell.OnSelect();
            Assert.True(user.IsCharacter(2) && user.Gold == 0);
            Assert.True(Shown(cell, "BG_Unlock") && Shown(cell, "Button_Unlock") && !Shown(cell, "selectFrame"));
            Assert.False(Shown(ui.Inventory, "button_Buy") || Shown(ui.Inventory, "locked"));

            // A tap on an owned cell equips it, moves the select frame off character 0 and sets
            // PointController.Target. A second tap unequips it back to 0 and clears Target.
            cell.OnSelect();
            Assert.Equal(2, user.GetSelectCharacterNo);
            Assert.True(Shown(cell, "selectFrame") && Shown(cell, "Button_Selectable") && !Shown(Cell<UI_ItemInventoryCharacter>(0), "selectFrame"));
            Assert.NotNull(PointController.Target);
            cell.OnSelect();
            Assert.Equal(0, user.GetSelectCharacterNo);
            Assert.Null(PointController.Target);
            cell.Select(true);
            Assert.True(Shown(cell, "Button_Selected") && Shown(cell, "outline_Selected"));
        }

        [Fact]
        public void RopeRewardUnlockEquipsWithoutPaying()
        {
            // The rope is unlocked before the popup opens, so its cell is built as unlocked. OnBuy
            // then equips it without gold, and OnSelect toggles it back to 0.
            user.AddUnlockWeb(610011);
            ui.Popups.OpenPopup_Inventory();
            var rope = Cell<UI_ItemInventoryRope>(610011);
            Assert.True(Shown(rope, "BG_Unlock"));
            rope.OnBuy();
            Assert.Equal(610011, user.GetSelectWebNo);
            Assert.Equal(Define.SOUNDCLIP_SPECIAL.IN_GACHA_SELECT, SoundManager.Instance.LastPlayed);
            rope.OnSelect();
            Assert.Equal(0, user.GetSelectWebNo);
        }
    }
}
