using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The stage screens as the scene holds them, beside the game's scene: the stage picker in the
    /// info screen's drawer, the stage progress column, the play screen's enemy and item lists,
    /// a stuff reward row, and the gold throw with a coin. Each list copies a hidden row.
    /// </summary>
    public class StageScene
    {
        public UI_ItemStageGroup StageGroup;
        public UIScrollViewStageProgress Progress;
        public GameObject ScrollView;
        public UIPlay Play;
        public UIScrollViewStageGetItemList GetItemList;
        public UI_ItemStageStuff Stuff;
        public UIGoldThrow GoldThrow;
        public TweenCurvePosition Coin;

        public static StageScene Build()
        {
            var scene = new StageScene();
            // This makes the chain PartsPanel_bg/Drawer/Stage/Viewport_Mask/Content; the picker
            // sits on Content.
            GameObject drawer = Path(Scene.Root("PartsPanel_bg"), "Drawer", "Stage", "Viewport_Mask", "Content");
            Scene.Child(drawer, "Fixed_Stage");
            // Fixed_Stage - World starts inactive, while Fixed_Stage does not.
            Scene.Child(drawer, "Fixed_Stage - World", false);
            scene.StageGroup = drawer.AddComponent<UI_ItemStageGroup>()
                .Set("itemBase", Scene.Add<UI_ItemStage>(drawer, "StageItem", false).Parts().gameObject);

            scene.ScrollView = Scene.Root("StageProgress");
            // This makes Viewport_Mask0 and Viewport_Mask1, each an inactive Image whose Content
            // child has a RectTransform.
            for (int i = 0; i < 2; i++)
                Rect(Scene.Child(Scene.Add<UnityEngine.UI.Image>(scene.ScrollView, "Viewport_Mask" + i, false).gameObject, "Content"));
            GameObject panel = Rect(Path(scene.ScrollView, "Frame", "Panel"));
            GameObject viewPort = Path(panel, "Scale", "Viewport");
            GameObject steps = Scene.Child(panel, "Steps");
            // The Step row is inactive; it holds three info styles, each a child named after its
            // field.
            UIStageStep step = Scene.Add<UIStageStep>(steps, "Step", false);
            foreach (string style in new[] { "stepInfoNormal", "stepInfoReward", "stepInfoBoss" })
                step.Set(style, Scene.Add<UIStageStepInfo>(step.gameObject, style).Parts());
            // Passing true includes the infos under the inactive Step; each one hides its passed,
            // current and unplayed parts.
            foreach (UIStageStepInfo info in step.GetComponentsInChildren<UIStageStepInfo>(true))
                Hide(info, "passed", "current", "unplayed");
            scene.Progress = scene.ScrollView.AddComponent<UIScrollViewStageProgress>()
                .Set("itemBase", step.gameObject).Set("viewPort", viewPort)
                .Set("item", Rect(Scene.Child(Scene.Root("Prefabs", false), "ProgressItem")));

            GameObject hud = Scene.Root("PlayHUD");
            UIScrollViewStageEnemyList enemies = Scene.Add<UIScrollViewStageEnemyList>(hud, "EnemyList");
            // An enemy row starts with enemy, item, clearedEnemy and clearedItem all hidden.
            enemies.Set("itemBase", Hide(Scene.Add<UIStageEnemy>(enemies.gameObject, "Enemy", false).Parts(), "enemy", "item", "clearedEnemy", "clearedItem"));
            scene.GetItemList = Scene.Add<UIScrollViewStageGetItemList>(hud, "GetItemList");
            scene.GetItemList.Set("itemBase", Hide(Scene.Add<UIStageGetItem>(scene.GetItemList.gameObject, "Item", false).Parts(), "cleared"));
            scene.Play = hud.AddComponent<UIPlay>().Set("stageEnemyList", enemies).Set("stageGetItemList", scene.GetItemList);

            GameObject stuff = Scene.Root("StuffReward");
            scene.Stuff = stuff.AddComponent<UI_ItemStageStuff>()
                .Set("items", Enumerable.Range(0, 2).Select(i => Scene.Add<UI_ItemStuffInfo>(stuff, "Stuff" + i).Parts()).ToArray())
                .Parts();

            GameObject gold = Scene.Root("GoldThrow");
            scene.GoldThrow = gold.AddComponent<UIGoldThrow>();
            scene.Coin = Scene.Add<TweenCurvePosition>(gold, "Coin");
            // The curve maps t to t, e.g. 0.5 gives 0.5, so the coin moves evenly, at curveSpeed
            // 2.
            scene.Coin.Set("isLocal", true).Set("curveSpeed", 2f).animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            Scene.Load();
            return scene;
        }

        /// <summary>A chain of children, each under the one before; the last one.</summary>
        private static GameObject Path(GameObject parent, params string[] names)
        {
            // Each name nests under the last; with no names the parent itself comes back.
            foreach (string name in names)
                parent = Scene.Child(parent, name);
            return parent;
        }

        /// <summary>Hides the named parts of a row, as its prefab keeps them; the row's object.</summary>
        private static GameObject Hide(Component row, params string[] parts)
        {
            foreach (string part in parts)
                row.transform.Find(part).gameObject.SetActive(false);
            return row.gameObject;
        }

        private static GameObject Rect(GameObject go)
        {
            // In Unity, adding a RectTransform replaces the object's Transform; the same object is
            // returned so calls can chain.
            go.AddComponent<RectTransform>();
            return go;
        }
    }
}
