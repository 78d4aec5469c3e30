using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The game's screens as the scene holds them: the UIManager with the info screen, the play
    /// screen, the message box and the backdrop, and the popup manager with its popups (hidden
    /// until opened), the loading screens and the inventory's list items.
    /// </summary>
    public class UiScene
    {
        public UIManager Manager;
        public UIPopupManager Popups;
        public UI_Info Info;
        public UIPopup_StageList StageList;
        public UIPopup_Inventory Inventory;
        public UIPopup_GetCharacter GetCharacter;
        public UIPopup_NewCharacter NewCharacter;
        public UIPopup_GetRope GetRope;
        public UIPopup_NewRope NewRope;
        public UIPopup_Rate Rate;
        public UIPopup_Transition Transition;
        public UIPopup_InGameMessageBox MessageBox;
        public GameObject InitLoading, Loading, PopupBG;
        public GameObject CharacterItem, RopeItem;

        public static UiScene Build()
        {
            var ui = new UiScene();
            GameObject root = Scene.Root("UI");
            GameObject popups = Scene.Child(root, "PopupManager");
            // Popup creates each popup inactive and fills it through Parts.
            ui.StageList = Popup<UIPopup_StageList>(popups, "StageList");
            ui.GetCharacter = Popup<UIPopup_GetCharacter>(popups, "GetCharacter");
            ui.NewCharacter = Popup<UIPopup_NewCharacter>(popups, "NewCharacter");
            // Both new-item popups take three grade parts; Rate takes five.
            ui.NewCharacter.Set("grade", Scene.Parts(ui.NewCharacter.gameObject, "grade", 3));
            ui.GetRope = Popup<UIPopup_GetRope>(popups, "GetRope");
            ui.GetRope.Set("ropePart", RopePart(ui.GetRope.gameObject));
            ui.NewRope = Popup<UIPopup_NewRope>(popups, "NewRope");
            ui.NewRope.Set("grade", Scene.Parts(ui.NewRope.gameObject, "grade", 3)).Set("ropePart", RopePart(ui.NewRope.gameObject));
            ui.Rate = Popup<UIPopup_Rate>(popups, "Rate");
            // Rate takes a List, so the parts are copied into one.
            ui.Rate.Set("rates", new List<GameObject>(Scene.Parts(ui.Rate.gameObject, "rate", 5)));
            ui.Transition = Popup<UIPopup_Transition>(popups, "Transition");
            ui.Inventory = ui.InventoryPopup(popups);
            // InitLoading and Loading are plain inactive children; they are found again by name
            // below.
            ui.Popups = popups.AddComponent<UIPopupManager>()
                .Set("Pop_StageList", ui.StageList).Set("Pop_Setting", Popup<UIPopup_Setting>(popups, "Setting"))
                .Set("Pop_Inventory", ui.Inventory).Set("Pop_GetCharacter", ui.GetCharacter)
                .Set("Pop_NewCharacter", ui.NewCharacter).Set("Pop_GetRope", ui.GetRope).Set("Pop_NewRope", ui.NewRope)
                .Set("Pop_StuffInventory", Popup<UIPopup_StuffInventory>(popups, "StuffInventory"))
                .Set("Pop_StuffNotify", Popup<UIPopup_StuffNotify>(popups, "StuffNotify"))
                .Set("Pop_Rate", ui.Rate).Set("Pop_Transition", ui.Transition)
                .Set("Pop_InitLoading", Scene.Child(popups, "InitLoading", false))
                .Set("Pop_Loading", Scene.Child(popups, "Loading", false))
                .Parts();
            ui.Info = Scene.Add<UI_Info>(root, "UI_Info").Parts();
            // ScrollViewCharacter and ScrollViewRope must already be set by Parts on the line
            // above.
            Scene.Child(ui.Info.ScrollViewCharacter, "Viewport");
            Scene.Child(ui.Info.ScrollViewRope, "Viewport");
            // The backdrop is the only popup turned active at once.
            Popup<UIPopup>(root, "UIBackdrop").gameObject.SetActive(true);
            ui.MessageBox = Popup<UIPopup_InGameMessageBox>(root, "MessageBox");
            ui.Manager = root.AddComponent<UIManager>().Set("PopupManager", ui.Popups)
                .Set("PlayUI", Scene.Add<UIPlay>(root, "Play", false));
            // PopupBG must exist under PopupManager by this point, or Find gives null and
            // .gameObject throws.
            ui.InitLoading = popups.transform.Find("InitLoading").gameObject;
            ui.Loading = popups.transform.Find("Loading").gameObject;
            ui.PopupBG = popups.transform.Find("PopupBG").gameObject;
            Scene.Load();
            return ui;
        }

        private static T Popup<T>(GameObject parent, string name) where T : UIPopup
        {
            // false makes the popup start inactive.
            return Scene.Add<T>(parent, name, false).Parts();
        }

        private static UI3DRope RopePart(GameObject parent)
        {
            UI3DRope rope = Scene.Add<UI3DRope>(parent, "RopePart");
            // The rope's render texture field gets a Camera added on the rope's own object.
            return rope.Set("ropeRenderTexture", rope.gameObject.AddComponent<Camera>());
        }

        /// <summary>
        /// The inventory popup with its tabs, and the list items it copies, which the scene keeps
        /// as prefabs under an inactive object.
        /// </summary>
        private UIPopup_Inventory InventoryPopup(GameObject parent)
        {
            // Prefabs is an inactive root, so the item templates under it stay hidden.
            GameObject prefabs = Scene.Root("Prefabs", false);
            CharacterItem = Scene.Add<UI_ItemInventoryCharacter>(prefabs, "CharacterItem").Parts().gameObject;
            RopeItem = Scene.Add<UI_ItemInventoryRope>(prefabs, "RopeItem").Parts().gameObject;
            // The inventory itself starts inactive under PopupManager, apart from its templates.
            UIPopup_Inventory inventory = Scene.Add<UIPopup_Inventory>(parent, "Inventory", false);
            return inventory
                .Set("characterItemBase", CharacterItem)
                .Set("ropeItemBase", RopeItem)
                .Set("characterTab", Scene.Parts(inventory.gameObject, "characterTab", 1))
                .Set("ropeTab", Scene.Parts(inventory.gameObject, "ropeTab", 1))
                .Parts();
        }
    }
}
