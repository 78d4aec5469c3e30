/*
 * Tests for the stage screens: the stage picker, the act's step strip, the play screen's enemy and
 * item rows, and the stuff reward row. The constructor builds the game UI and the stage scene and
 * runs one frame before taking the user data singleton. Each test saves a cleared stage into that
 * user data and then calls the screen's init or refresh method. The small helpers find children by
 * name and read their label text or whether they are active.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using LionStudios;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StageTests : GameTest
    {
        private readonly UiScene ui;
        private readonly StageScene stage;
        private readonly UserDataManager user;

        public StageTests()
        {
            // Only the Ui of the built game scene is kept; the Info panel used by the picker test
            // lives there.
            ui = GameScene.Build().Ui;
            stage = StageScene.Build();
            Engine.Frame();
            user = UserDataManager.Instance;
        }

        /// <summary>
        /// Both helpers look children up by name under the owner's transform, so a renamed child
        /// makes Find return null and the test throws.
        /// </summary>
        private static string Text(Component owner, string name) => owner.transform.Find(name).GetComponent<Text>().text;

        private static bool Shown(Component owner, string name) => owner.transform.Find(name).gameObject.activeSelf;

        /// <summary>The rows a list shows; the hidden row they are copied from is not among them.</summary>
        private static T[] Rows<T>(Component list) where T : Component => list.GetComponentsInChildren<T>();

        /// <summary>
        /// Calls InitList with the given list type, then reads each shown row's stage number back
        /// as an int.
        /// </summary>
        private int[] Picker(int type)
        {
            stage.StageGroup.InitList(type);
            return Rows<UI_ItemStage>(stage.StageGroup).Select(item => int.Parse(Text(item, "text_StageNo"))).ToArray();
        }

        /// <summary>A step's style and the state it shows, as "stepInfoReward current".</summary>
        private static string Step(UIStageStep step)
        {
            // Inactive children are included; exactly one step info has a non-empty stage number,
            // and exactly one of its three state children may be active.
            UIStageStepInfo info = step.GetComponentsInChildren<UIStageStepInfo>(true).Single(i => Text(i, "stageNoText01") != "");
            return info.name + " " + new[] { "passed", "current", "unplayed" }.Single(state => Shown(info, state));
        }

        [Fact]
        public void PickerShowsTheTenAfterTheLastClearAndPicksOne()
        {
            user.SaveStage(13);
            // With stage 13 saved, type 0 lists stages 11 to 20 and uses the Fixed_Stage content
            // rather than the World one.
            Assert.Equal(Enumerable.Range(11, 10), Picker(0));
            Assert.True(GameObject.Find("Drawer/Stage/Viewport_Mask/Content/Fixed_Stage"));
            Assert.False(GameObject.Find("Content/Fixed_Stage - World"));
            // Row index 4 is stage 15; selecting it sets the Info panel to stage 15, sets its
            // label and plays the menu select sound.
            Rows<UI_ItemStage>(stage.StageGroup)[4].OnSelectStage();
            Assert.Equal(15, ui.Info.IndicatedStageNo);
            Assert.Equal("Stage 1-5", Text(ui.Info, "text_Stage"));
            Assert.Equal(Define.SOUNDCLIP_SPECIAL.IN_MENUTAP_SELECT, SoundManager.Instance.LastPlayed);
        }

        [Fact]
        public void TypeOneShowsGroupsOfFive()
        {
            user.SaveStage(8);
            // Type 1 with stage 8 saved lists 6 to 10 and switches to the World content.
            Assert.Equal(Enumerable.Range(6, 5), Picker(1));
            Assert.False(GameObject.Find("Content/Fixed_Stage"));
            Assert.True(GameObject.Find("Content/Fixed_Stage - World"));
        }

        [Fact]
        public void StepsOfTheActShowRewardStagesAndProgress()
        {
            // With stage 4 saved, step index 1 (stage 2) is passed and index 3 (stage 4) is
            // current; indexes 4 and 9 use the reward style.
            user.SaveStage(4);
            stage.Progress.RefreshInfo();
            string[] steps = Rows<UIStageStep>(stage.Progress).Select(Step).ToArray();
            Assert.Equal(10, steps.Length);
            Assert.Equal("stepInfoNormal passed", steps[1]);
            Assert.Equal("stepInfoNormal current", steps[3]);
            Assert.Equal("stepInfoReward unplayed", steps[4]);
            Assert.Equal("stepInfoReward unplayed", steps[9]);
            Assert.True(Shown(stage.ScrollView.GetComponent<Transform>(), "Viewport_Mask0"));

            // A second refresh plus a frame still leaves ten steps and a single Viewport child, so
            // refreshing does not add copies.
            stage.Progress.RefreshInfo();
            Engine.Frame();
            Assert.Equal(10, Rows<UIStageStep>(stage.Progress).Length);
            Assert.Equal(1, stage.ScrollView.transform.Find("Frame/Panel/Scale/Viewport").childCount);
        }

        [Fact]
        public void TheLastStepIsTheBossUnlessItIsARewardStage()
        {
            user.SaveStage(13);
            // With stage 13 saved and this reward index set, step 4 stays a reward step while the
            // last step becomes the boss.
            user.SetStageRewardIndex(2, 0);
            stage.Progress.RefreshInfo();
            string[] steps = Rows<UIStageStep>(stage.Progress).Select(Step).ToArray();
            Assert.Equal("stepInfoReward unplayed", steps[4]);
            Assert.Equal("stepInfoNormal unplayed", steps[8]);
            Assert.Equal("stepInfoBoss unplayed", steps[9]);
            Transform boss = Rows<UIStageStep>(stage.Progress)[9].transform.Find("stepInfoBoss");
            // The boss number is split over two labels, which together read 20.
            Assert.Equal("20", Text(boss, "stageNoText01") + Text(boss, "stageNoText02"));
        }

        [Fact]
        public void PlayScreenClearsEnemiesAndItemsOnMessages()
        {
            // The arguments 2 and 1 give three rows: two enemy rows, then a row showing an item
            // instead of an enemy.
            stage.Play.SetStageEnemys(2, 1);
            stage.GetItemList.SetItemList(new List<UIStageGetItemInfo> { new UIStageGetItemInfo { itemIndex = 101 }, new UIStageGetItemInfo { itemIndex = 102 } });
            UIStageEnemy[] enemies = Rows<UIStageEnemy>(stage.Play.transform.Find("EnemyList"));
            Assert.Equal(3, enemies.Length);
            Assert.True(Shown(enemies[1], "enemy") && Shown(enemies[2], "item") && !Shown(enemies[2], "enemy"));

            UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.RemoveEnemy, param1 = 1 });
            UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.GetItem, param1 = 1 });
            // RemoveEnemy hides row 1 while its clearedEnemy child stays active, and GetItem marks
            // item 1 as cleared.
            Assert.False(enemies[1].gameObject.activeSelf);
            Assert.True(Shown(enemies[1], "clearedEnemy") && enemies[0].gameObject.activeSelf);
            UIStageGetItem[] items = Rows<UIStageGetItem>(stage.GetItemList);
            Assert.True(Shown(items[1], "cleared") && !Shown(items[0], "cleared"));
            // Setting the item list again clears the earlier cleared mark.
            stage.GetItemList.SetItemList(new List<UIStageGetItemInfo> { new UIStageGetItemInfo { itemIndex = 101 }, new UIStageGetItemInfo { itemIndex = 101 } });
            Assert.False(Shown(items[1], "cleared"));
            Assert.Equal("Image/Item/shield", new UIStageGetItemInfo { itemIndex = 102 }.GetThumbnailPath());
        }

        [Fact]
        public void StuffRowShowsItsStateAndPaysItsReward()
        {
            UI_ItemStuffInfo cell = stage.Stuff.GetComponentInChildren<UI_ItemStuffInfo>();
            user.SaveStage(4);
            // Stage 4 is enough for stuff 1 to count as a stage stuff, but its reward is not yet
            // enabled.
            stage.Stuff.SetInfo(1);
            stage.Stuff.RefreshInfo();
            Assert.True(user.IsStageStuff(1));
            Assert.False(stage.Stuff.GetRewardEnable());

            user.SaveStage(7);
            stage.Stuff.RefreshInfo();
            Assert.Equal("Helmet", Text(stage.Stuff, "text_Name"));
            Assert.True(stage.Stuff.IsUnlock() && Shown(cell, "BG_Unlock") && !Shown(cell, "Icon_Lock"));
            Assert.True(stage.Stuff.GetRewardEnable());
            int gold = user.Gold;
            // The reward adds 50 gold and marks the reward finished.
            stage.Stuff.OnGetReward();
            Assert.Equal(gold + 50, user.Gold);
            Assert.True(stage.Stuff.IsRewardFinish());

            // After this act value is added, the cell shows the clear state and the reward is
            // disabled again.
            user.AddAccuireStuffAct(1100);
            stage.Stuff.RefreshInfo();
            Assert.True(Shown(cell, "BG_Clear") && Shown(cell, "State_Clear") && !Shown(cell, "State_Pass"));
            Assert.False(stage.Stuff.GetRewardEnable());
        }

        [Fact]
        public void AdRewardPaysOnlyAfterAWatchedAd()
        {
            int gold = user.Gold;
            stage.Stuff.SetInfo(2);
            // Without a ready ad the ad reward changes no gold and stays unfinished; once an ad is
            // marked ready it pays the same 50 gold.
            stage.Stuff.OnGetRewardAds();
            Assert.Equal(gold, user.Gold);
            Assert.False(stage.Stuff.IsRewardFinish());

            AdsManager.SetAdReady(true);
            stage.Stuff.OnGetRewardAds();
            Assert.Equal(gold + 50, user.Gold);
            Assert.True(stage.Stuff.IsRewardFinish());
        }
    }
}
