/*
 * Builds a UiScene or a full GameScene and checks the popup manager. The tests cover the loading
 * screen, the popup stack and its refusals to close, frame counts during a transition, the reward
 * and purchase popups, and rating. Start writes saved UserData to PlayerPrefs before building
 * whenever playStage is above 1, so the scene loads a returning player. Without that save, the
 * scene loads a new player.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PopupTests : GameTest
    {
        /// <summary>
        /// SetBase runs before playStage is set, so the other saved fields hold base values. The
        /// data is saved under "data", and with playStage 1 nothing is saved at all.
        /// </summary>
        private static UiScene Start(int playStage = 1)
        {
            if (playStage > 1)
            {
                var saved = new UserData();
                saved.SetBase();
                saved.playStage = playStage;
                saved.Save("data");
            }
            UiScene ui = GameScene.Build().Ui;
            Engine.Frame();
            return ui;
        }

        [Fact]
        public void LoadingUntilDataIsLoaded_ThenStageListForANewPlayer()
        {
            // This builds only the UI scene. With no data loaded it stays on InitLoading, and only
            // Load followed by LoadInit brings up the stage list over the popup background.
            UiScene ui = UiScene.Build();
            Engine.Frame();
            Assert.True(ui.InitLoading.activeSelf);
            Assert.False(ui.StageList.gameObject.activeSelf);

            UserDataManager.Instance.Load();
            ui.Manager.LoadInit();
            Assert.False(ui.InitLoading.activeSelf);
            Assert.True(ui.StageList.gameObject.activeSelf);
            Assert.True(ui.PopupBG.activeSelf);
            // ClosePopup returns true when it closes a popup, and closing this one also hides the
            // background.
            Assert.True(ui.Manager.ClosePopup());
            Assert.False(ui.PopupBG.activeSelf);
        }

        [Fact]
        public void APlayerWhoClearedAStageGetsTheMainUi()
        {
            // A player at stage 12 gets the stage list with no popup open, so ClosePopup finds
            // nothing and returns false.
            UiScene ui = Start(12);
            Assert.False(ui.InitLoading.activeSelf);
            Assert.True(ui.StageList.gameObject.activeSelf);
            Assert.False(ui.StageList.Btn_GameClear.activeSelf);
            Assert.False(ui.Manager.GetUI("UIBackdrop").gameObject.activeSelf);
            Assert.False(ui.Manager.ClosePopup());
        }

        [Fact]
        public void StackRefusalsBackButtonTransitionAndCloseAll()
        {
            UiScene ui = Start(12);
            ui.Popups.OpenPopup_Inventory();
            ui.Popups.OpenPopup_Rating();
            // touchDoNotClose blocks a plain close, but not a back-button close, which is the true
            // argument.
            ui.Rate.touchDoNotClose = true;
            Assert.False(ui.Popups.ClosePopup());
            Assert.True(ui.Popups.ClosePopup(true));
            Assert.False(ui.Rate.gameObject.activeSelf);

            // backButtonDoNotClose blocks the back-button close. While Transition is active, even
            // a plain close is refused.
            ui.Inventory.backButtonDoNotClose = true;
            Assert.False(ui.Popups.ClosePopup(true));
            ui.Transition.gameObject.SetActive(true);
            Assert.False(ui.Popups.ClosePopup());
            ui.Transition.gameObject.SetActive(false);

            ui.Popups.OpenPopup_Rating();
            // ClosePopupAll is expected to close Inventory even though its backButtonDoNotClose
            // flag is still set, and to hide the background.
            ui.Popups.ClosePopupAll();
            Assert.False(ui.Inventory.gameObject.activeSelf || ui.Rate.gameObject.activeSelf || ui.PopupBG.activeSelf);
            Assert.False(ui.Popups.ClosePopup());
        }

        [Fact]
        public void TransitionShowsLoadingUntilReadyAnswersAndItsWaitsPass()
        {
            UiScene ui = Start();
            Action carryOn = null;
            bool finished = false;
            // The first callback is given the continuation within 12 frames. Loading stays up
            // until the test calls it. After that call, finishing takes more than 18 frames and is
            // done by 21.
            ui.Popups.ShowTransition(next => carryOn = next, () => finished = true);
            Assert.True(ui.Loading.activeSelf);
            Engine.Frames(12);
            Assert.NotNull(carryOn);
            Engine.Frames(30);
            Assert.True(ui.Loading.activeSelf);
            carryOn();
            Engine.Frames(18);
            Assert.False(finished);
            Engine.Frames(3);
            Assert.True(finished);
            Assert.False(ui.Loading.activeSelf);
        }

        [Fact]
        public void GetCharacterAndGetRopeShowTheRewardUntilNext()
        {
            UiScene ui = Start();
            bool next = false;
            // The reward popup is expected to hold a clone of the character's model on the
            // Billboard layer. OnNext runs the callback and hides the popup.
            ui.Popups.OpenPopup_GetCharacter(2, () => next = true);
            Assert.True(ui.GetCharacter.gameObject.activeSelf);
            Transform model = ui.GetCharacter.transform.Find("characterPos").GetChild(0);
            Assert.Equal("Pirate(Clone)", model.name);
            Assert.Equal(LayerMask.NameToLayer("Billboard"), model.gameObject.layer);
            ui.GetCharacter.OnNext();
            Assert.True(next);
            Assert.False(ui.GetCharacter.gameObject.activeSelf);

            ui.Popups.OpenPopup_GetRope(610012);
            Assert.Equal("Fire Rope", ui.GetRope.transform.Find("text_Name").GetComponent<UnityEngine.UI.Text>().text);
            Assert.IsType<RenderTexture>(ui.GetRope.transform.Find("ropePreview").GetComponent<UnityEngine.UI.RawImage>().texture);
            // The scale is changed by hand to show that OnNext puts it back to one.
            ui.GetRope.transform.localScale = Vector3.one * 2;
            ui.GetRope.OnNext();
            Assert.False(ui.GetRope.gameObject.activeSelf);
            Assert.Equal(Vector3.one, ui.GetRope.transform.localScale);
        }

        [Fact]
        public void NewCharacterPausesAndSellsForGoldOrAWatchedAd()
        {
            UiScene ui = Start();
            // Opening the popup sets timeScale to 0. Paying with too little gold keeps the popup
            // open. With 600 gold, paying leaves 100, restores timeScale to 1 and shows the unlock
            // message.
            ui.Popups.OpenPopup_NewCharacter(2, null);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(ui.NewCharacter.transform.Find("grade1").gameObject.activeSelf);
            ui.NewCharacter.OnGetCharacterGold();
            Assert.False(UserDataManager.Instance.IsCharacter(2));
            Assert.True(ui.NewCharacter.gameObject.activeSelf);

            UserDataManager.Instance.AddGold(600);
            ui.NewCharacter.OnGetCharacterGold();
            Assert.True(UserDataManager.Instance.IsCharacter(2));
            Assert.Equal(100, UserDataManager.Instance.Gold);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(ui.NewCharacter.gameObject.activeSelf);
            Assert.Equal("Pirate is Unlocked\nCheck it out in the inventory.", ui.MessageBox.Message);

            ui.Popups.OpenPopup_NewCharacter(3, null);
            // Without a ready video, nothing is bought and the gold stays at 100.
            ui.NewCharacter.OnGetCharacterAds();
            Assert.False(UserDataManager.Instance.IsCharacter(3));
            Assert.True(ui.NewCharacter.gameObject.activeSelf && UserDataManager.Instance.Gold == 100);
            ADManager.SetVideoReady(true);
            ui.NewCharacter.OnGetCharacterAds();
            Assert.True(UserDataManager.Instance.IsCharacter(3));
        }

        [Fact]
        public void NewRopeByAdsOrItsConfirm()
        {
            UiScene ui = Start();
            ui.Popups.OpenPopup_NewRope(610012, null);
            Assert.Equal("300<sprite name=\"icon_soulSmall\">", ui.NewRope.transform.Find("text_Price").GetComponent<UnityEngine.UI.Text>().text);
            // Without a video nothing happens. With one, the rope is unlocked, ADManager records
            // its number and the game resumes.
            ui.NewRope.OnGetRopeAds();
            Assert.Equal(0, UserDataManager.Instance.Gold);
            Assert.False(UserDataManager.Instance.IsWeb(610012) || !ui.NewRope.gameObject.activeSelf);

            ADManager.SetVideoReady(true);
            ui.NewRope.OnGetRopeAds();
            Assert.True(UserDataManager.Instance.IsWeb(610012));
            Assert.Equal(610012, ADManager.Instance.ropeNo);
            Assert.False(ui.NewRope.gameObject.activeSelf);
            Assert.Equal(1f, Time.timeScale);

            // The popup is closed before the video runs, so a rewarded video afterwards must not
            // unlock the rope it offered.
            ui.Popups.OpenPopup_NewRope(610021, null);
            ui.NewRope.ClosePopup();
            ADManager.SetVideoReady(true);
            ADManager.Instance.ShowRewardedVideo();
            Assert.False(UserDataManager.Instance.IsWeb(610021));
        }

        [Fact]
        public void RatingShowsTheStarsAndRewardsOnce()
        {
            UiScene ui = Start();
            ui.Popups.OpenPopup_Rating();
            // OnRate(3) is expected to show rate2 but not rate3, show the thanks panel and give
            // 2000 gold. The review state is still 1 after Restart.
            ui.Rate.OnRate(3);
            Assert.True(ui.Rate.transform.Find("rate2").gameObject.activeSelf);
            Assert.False(ui.Rate.transform.Find("rate3").gameObject.activeSelf);
            Assert.True(ui.Rate.transform.Find("thanks").gameObject.activeSelf);
            Assert.Equal(2000, UserDataManager.Instance.Gold);
            Restart();
            Start();
            Assert.Equal(1, UserDataManager.Instance.GetReviewState());
        }
    }
}
