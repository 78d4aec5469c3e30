using System;
using System.Linq;
using com.adjust.sdk;
using Facebook.Unity;
using LionStudios;
using LionStudios.GDPR;
using UnityEngine;
using UnityInApp;

namespace Example
{
    /// <summary>
    /// Plays the engine's part: builds the objects that the game's scenes hold, makes the launch
    /// calls the game makes, runs frames and prints what a player would see.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            GdprScene gdpr = GdprScene.Build();
            GameScene game = GameScene.Build();
            StageScene stages = StageScene.Build();
            // All three scenes are built before any launch call.
            BribeNor.Initialize(UserStatus.NotCollected);
            BribeNor.GetGDPR();
            gdpr.Dialog.Localize();
            Engine.Frames(2);

            int prompt = gdpr.PromptShown();
            // A negative index means no prompt is active; then the fix-it banner's own active flag
            // is what gets reported.
            Console.WriteLine(prompt < 0
                ? "GDPR dialog: done before, fix-it banner " + (gdpr.FixItBanner.activeSelf ? "shown" : "hidden")
                : "GDPR dialog: prompt " + prompt + " is up");
            Console.WriteLine("Title: " + gdpr.Title.text);
            Console.WriteLine("Welcome: " + gdpr.Welcome.text);
            Console.WriteLine("Body: " + gdpr.Body.text);
            Console.WriteLine("Consent: ads " + BribeNor.AdConsentGranted + ", analytics " + BribeNor.AnalyticsConsentGranted);

            TableManager tables = TableManager.Instance;
            Console.WriteLine("Characters: " + string.Join(", ", tables.characterList.Values.Select(c => c.no + " " + c.name)));
            Console.WriteLine("Ropes: " + string.Join(", ", tables.ropeList.Values.Select(r => r.no + " " + r.name)));
            Console.WriteLine("Acts: " + tables.actList.Count + ", stage rewards: " + tables.stageRewardList.Count
                + ", stuff: " + tables.stuffInvenList.Count + ", stage items: " + tables.stageItemList.Count);
            UserDataManager user = UserDataManager.Instance;
            Console.WriteLine("Player: stage " + user.PlayStage + ", loop " + user.StageLoop + ", gold " + user.Gold
                + ", character " + user.GetSelectCharacterNo + ", sound " + user.GetSoundState());
            // The stage list is checked first, then the loading screen; anything else counts as
            // main.
            Console.WriteLine("Screen: " + (game.Ui.StageList.gameObject.activeSelf ? "stage list" : game.Ui.InitLoading.activeSelf ? "loading" : "main"));
            Console.WriteLine("Remove ads costs " + InAppManager.Instance.GetPriceInfo(InAppManager.kProductID_RemoveAds));
            InAppManager.Instance.BuyRemoveAds((code, result) => Console.WriteLine("Buying remove ads: " + result));

            // Analytics maps stage_id "level_start" to the Adjust Load_Game_Result event; Facebook
            // takes it only once it is initialized, and until then the event waits in a queue.
            LionGameEvent.Log(new LionGameEvent { level_id = "1", stage_id = "level_start", tutorial_step = "0" });
            Engine.Frame();
            Console.WriteLine("Game events sent: Facebook " + FB.LoggedEvents.Count + ", Adjust " + Adjust.TrackedEvents.Count);
            // InitList(0) fills the picker before the row labels are read.
            stages.StageGroup.InitList(0);
            // The label is each row's first Text, inactive ones included (true).
            Console.WriteLine("Stage picker: " + string.Join(" ", stages.StageGroup.GetComponentsInChildren<UI_ItemStage>()
                .Select(stage => stage.GetComponentInChildren<UnityEngine.UI.Text>(true).text)));
        }
    }
}
