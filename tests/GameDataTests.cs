/*
 * Checks the game's tables and the player's saved progress. Start builds the GameScene, runs one
 * frame, and returns the UserDataManager singleton with tables and user data loaded. Progress
 * tests change the user, then call Restart and Start again to see what was kept. Other tests first
 * write a UserData under the PlayerPrefs key "data", so loading finds prepared values. Table tests
 * call TableManager.LoadGameTable directly and query its lists.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using Firebase.Database;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameDataTests : GameTest
    {
        private static UserDataManager Start()
        {
            GameScene.Build();
            Engine.Frame();
            return UserDataManager.Instance;
        }

        [Fact]
        public void GameStartLoadsTablesThenUserData_StopAndRestart()
        {
            UserDataManager user = Start();
            // After that one frame, the character table holds five entries and the player is at
            // stage 1, owning character 0. In-app purchases and Adjust have started.
            Assert.Equal(5, TableManager.Instance.characterList.Count);
            Assert.Equal(1, user.PlayStage);
            Assert.True(user.IsCharacter(0));
            Assert.True(UnityInApp.InAppManager.Instance.IsInitialized());
            Assert.NotNull(com.adjust.sdk.Adjust.Started);
            // GameStop stops time by setting timeScale to 0, and GameRestart sets it back to 1.
            GameManager.Instance.GameStop();
            Assert.Equal(0f, Time.timeScale);
            GameManager.Instance.GameRestart();
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void EveryTableLoadsAndAnswersLookups()
        {
            int finished = 0;
            TableManager tables = TableManager.Instance;
            tables.LoadGameTable(() => finished++);
            // The callback runs once, before LoadGameTable returns.
            Assert.Equal(1, finished);
            Assert.Equal(PriceType.Gold, tables.GetCharacterInfo(2).priceType);
            // Numbers that are not in a table give null, here character 9 and stage reward 4.
            Assert.Null(tables.GetCharacterInfo(9));
            Assert.Equal("Fire Rope", tables.GetRopeInfo(610012).name);
            Assert.Equal(ItemType.CHARACTER, tables.GetStageRewardInfo(1).itemType);
            Assert.Null(tables.GetStageRewardInfo(4));
            Assert.Equal(new List<int> { 101, 102 }, tables.GetStuffInvenInfo(1).items);
            Assert.Equal(2, tables.GetStuffInvenCount());
            Assert.Equal("Magnet", tables.stageItemList[3].name);
            // Act 1200 holds stages 11 to 20.
            Assert.Equal(Enumerable.Range(11, 10), tables.actList[1200].stageNo);
        }

        [Fact]
        public void StageRewardListKeepsToItsRangeAndCount()
        {
            TableManager tables = TableManager.Instance;
            tables.LoadGameTable(null);
            // Each result lists the stage numbers 5, 10, 15 and 20 that fall within first to first
            // + count − 1. (5, 2) covers 5 to 6 and gives 5, and (6, 10) covers 6 to 15 and gives
            // 10 and 15. From 21, none of them are left.
            Assert.Equal(new[] { 5 }, tables.GetStageRewardList(5, 2));
            Assert.Equal(new[] { 10, 15 }, tables.GetStageRewardList(6, 10));
            Assert.Equal(new[] { 5, 10, 15, 20 }, tables.GetStageRewardList(1, 20));
            Assert.Empty(tables.GetStageRewardList(21, 5));
        }

        [Fact]
        public void StuffStartActIs1100OrTheFirstAct()
        {
            TableManager tables = TableManager.Instance;
            // 1100 comes back even before the tables load. Once act 1100 is removed, the first act
            // left, 1200, takes its place.
            Assert.Equal(1100, tables.GetStuffStartActNo());
            tables.LoadGameTable(null);
            Assert.Equal(1100, tables.GetStuffStartActNo());
            tables.actList.Remove(1100);
            Assert.Equal(1200, tables.GetStuffStartActNo());
        }

        [Fact]
        public void ProgressIsSavedAndSurvivesARestart()
        {
            UserDataManager user = Start();
            // Each change is made once so the restart can show it was stored. Web 610021 is
            // unlocked and then removed, and must not come back.
            user.SaveStage(7);
            user.AddGold(300);
            user.AddCharacter(2);
            user.AddUnlockCharacter(3);
            user.SelectCharacter(2);
            user.AddWeb(610012);
            user.AddUnlockWeb(610021);
            user.RemoveUnlockWeb(610021);
            user.SelectWeb(610012);
            user.GetAllRope();
            user.AddStageStuff(2);
            user.AddStageStuff(1);
            user.AddAccuireStuffAct(1200);
            user.AddNotifyKey(5);

            Restart();
            user = Start();
            Assert.Equal(7, user.PlayStage);
            Assert.Equal(300, user.Gold);
            Assert.True(user.IsCharacter(2) && user.IsUnlockCharacter(3) && user.IsWeb(610012) && !user.IsUnlockWeb(610021));
            Assert.Equal(2, user.GetSelectCharacterNo);
            Assert.Equal(610012, user.GetSelectWebNo);
            // After GetAllRope, rope 610021 is at level 1.
            Assert.Equal(1, user.GetRopeLevel(610021));
            // Stuff added as 2 then 1 comes back ordered 1, 2.
            Assert.Equal(new[] { 1, 2 }, user.GetStageStuffList().Select(s => s.stuffNo));
            Assert.True(user.IsAccuireStuffAct(1200) && user.IsNotifyKey(5));
        }

        [Fact]
        public void SettingsAreKeptUnderThePlayersId()
        {
            UserDataManager user = Start();
            user.SetSoundState(1);
            user.SetVibState(1);
            user.SaveEtcInfo();
            // The player's id must survive the restart. Sound and vibration come back as 1, and
            // notification stays at its default 0.
            string uuid = FirebaseManager.Instance.UUID;
            Restart();
            user = Start();
            Assert.Equal(uuid, FirebaseManager.Instance.UUID);
            Assert.Equal(1, user.GetSoundState());
            Assert.Equal(1, user.GetVibState());
            Assert.Equal(0, user.GetNotificationState());
        }

        [Fact]
        public void RopesAbove17AreCappedOnLoad()
        {
            // Starts from the stored data, or from a new UserData if none is stored. 610011 is cut
            // from 25 to 17 while 610001 keeps 30, so the cap does not cover every rope.
            UserData saved = PlayerPrefsUtil.GetObject<UserData>("data") ?? new UserData();
            saved.SetBase();
            saved.SetRopeLevel("610011", 25);
            saved.SetRopeLevel("610012", 17);
            saved.SetRopeLevel("610001", 30);
            saved.Save("data");
            UserDataManager user = Start();
            Assert.Equal(17, user.GetRopeLevel(610011));
            Assert.Equal(17, user.GetRopeLevel(610012));
            Assert.Equal(30, user.GetRopeLevel(610001));
        }

        [Fact]
        public void LoopWrapsAtCharacterCount_RewardIndexClampsAndStepStopsAtItsMax()
        {
            UserDataManager user = Start();
            // With five characters, four increments reach 4 and the fifth wraps the loop back to
            // 0.
            for (int i = 0; i < 4; i++)
                user.IncStageLoop();
            Assert.Equal(4, user.StageLoop);
            user.IncStageLoop();
            Assert.Equal(0, user.StageLoop);

            // Seven steps stop at 5, and ten index steps stop at 3. SetStageRewardIndex(10, 2)
            // then gives index 13 and step 2.
            for (int i = 0; i < 7; i++)
                user.IncStageRewardStep();
            Assert.Equal(5, user.GetStageRewardStep);
            for (int i = 0; i < 10; i++)
                user.IncStageRewardIndex();
            Assert.Equal(3, user.GetStageRewardIndex);
            user.SetStageRewardIndex(10, 2);
            Assert.Equal(13, user.GetStageRewardIndex);
            Assert.Equal(2, user.GetStageRewardStep);
        }

        [Fact]
        public void GoldGoesToTheServerAndCanGoNegative()
        {
            UserDataManager user = Start();
            // 300 − 500 leaves −200 rather than stopping at zero. The database holds the same
            // value under users, then the player's id, then gold.
            user.AddGold(300);
            user.UseGold(500);
            Assert.Equal(-200, user.Gold);
            DatabaseReference gold = FirebaseDatabase.DefaultInstance.RootReference.Child("users").Child(FirebaseManager.Instance.UUID).Child("gold");
            Assert.Equal(-200, gold.GetValueAsync().Result.Value);
        }

        [Fact]
        public void NotifyChecksFollowTablesAndProgress()
        {
            UserDataManager user = Start();
            // A new player has rope or character news. Owning stuff 1 gives no stuff news until
            // 200 more gold is added.
            Assert.True(user.IsCharacterRopeNotify());
            user.AddStageStuff(1);
            Assert.False(user.IsStuffNotify());
            user.AddGold(200);
            Assert.True(user.IsStuffNotify());

            Restart();
            // A save that owns all five characters and lists four webs, each at level 17, gives no
            // character or rope news.
            var saved = new UserData();
            saved.SetBase();
            saved.characterList = Enumerable.Range(0, 5).ToList();
            saved.webList = new List<int> { 610001, 610011, 610012, 610021 };
            saved.webList.ForEach(no => saved.SetRopeLevel(no.ToString(), 17));
            saved.Save("data");
            Assert.False(Start().IsCharacterRopeNotify());
        }

        [Fact]
        public void ResetsStartOver()
        {
            UserDataManager user = Start();
            user.SaveStage(12);
            user.AddCharacter(3);
            // ResetStageData sets the stage back to 1 and gold to 100, and drops the added
            // character.
            user.ResetStageData();
            Assert.Equal(100, user.Gold);
            Assert.Equal(1, user.PlayStage);
            Assert.False(user.IsCharacter(3));

            user.AddGold(50);
            // ResetAllData is static, yet this instance's gold becomes 0 and its stage 1.
            UserDataManager.ResetAllData();
            Assert.Equal(0, user.Gold);
            Assert.Equal(1, user.PlayStage);
        }
    }
}
