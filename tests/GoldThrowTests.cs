/*
 * Drives the coin throws of GoldThrow and the TweenCurvePosition on the coin that StageScene
 * builds. Engine.Run advances simulated time, and the tests then check whether the coin is
 * playing, where it ended and how often the finish callback ran. The constructor runs one frame
 * after building the stage and only then takes the coin.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GoldThrowTests : GameTest
    {
        private readonly StageScene stage;
        private readonly TweenCurvePosition coin;
        /// <summary>
        /// Counts finish callbacks. Tests add different amounts to it, so the total shows which
        /// callbacks ran.
        /// </summary>
        private int finished;

        public GoldThrowTests()
        {
            stage = StageScene.Build();
            Engine.Frame();
            coin = stage.Coin;
        }

        [Fact]
        public void CoinWaitsThenFliesToItsTargetAndCallsFinish()
        {
            coin.transform.localPosition = new Vector3(3, 3, 0);
            // With a 0.5 s delay the coin is expected to snap to zero at once, still wait at 0.45
            // s, be playing at 0.75 s and be finished at its target by 1.15 s.
            stage.GoldThrow.StartAttach2(0.5f, new Vector3(10, 0, 0), coin, coin.gameObject, () => finished++);
            Assert.Equal(Vector3.zero, coin.transform.localPosition);
            Engine.Run(0.45f);
            Assert.False(coin.isPlay);
            Engine.Run(0.3f);
            Assert.True(coin.isPlay);
            Assert.Equal(0, finished);
            Engine.Run(0.4f);
            Assert.Equal(1, finished);
            Assert.Equal(new Vector3(10, 0, 0), coin.transform.localPosition);
        }

        [Fact]
        public void Attach3FliesBetweenTwoPointsAndSnapsToTheSecond()
        {
            // The coin is expected to be still flying at 0.55 s, then finished and snapped to the
            // second point by 1.1 s.
            stage.GoldThrow.StartAttach3(new Vector3(0, 5, 0), new Vector3(4, 5, 0), coin, coin.gameObject, () => finished++);
            Engine.Run(0.55f);
            Assert.True(coin.isPlay);
            Assert.Equal(0, finished);
            Engine.Run(0.55f);
            Assert.Equal(1, finished);
            Assert.Equal(new Vector3(4, 5, 0), coin.transform.localPosition);
        }

        [Fact]
        public void ANewThrowDropsTheCallbackOfTheOneUnderWay()
        {
            // The first callback adds 10, so a total of 11 would mean it also ran. A total of 1
            // shows the second throw replaced both the first throw's callback and its target.
            stage.GoldThrow.StartAttach2(0f, new Vector3(10, 0, 0), coin, coin.gameObject, () => finished += 10);
            Engine.Run(0.2f);
            stage.GoldThrow.StartAttach2(0f, new Vector3(0, 10, 0), coin, coin.gameObject, () => finished++);
            Engine.Run(1f);
            Assert.Equal(1, finished);
            Assert.Equal(new Vector3(0, 10, 0), coin.transform.localPosition);
        }

        [Fact]
        public void TweenCurve_LoopsPingPongsAndRollsBack()
        {
            coin.SetVector(Vector3.zero, new Vector3(10, 0, 0));
            coin.style = TweenCurve.Style.Loop;
            coin.RunTweenPosition();
            Engine.Run(0.6f);
            // The last argument 1 compares to one decimal place. Both expected x values fit a
            // half-second pass from 0 to 10: Loop is 0.1 s into a new pass (2), and PingPong is
            // 0.1 s into its way back (8).
            Assert.Equal(2f, coin.transform.localPosition.x, 1);

            coin.style = TweenCurve.Style.PingPong;
            coin.RunTweenPosition();
            Engine.Run(0.6f);
            Assert.Equal(8f, coin.transform.localPosition.x, 1);
            Assert.True(coin.isPlay);

            coin.transform.localPosition = new Vector3(1, 1, 0);
            coin.style = TweenCurve.Style.Once;
            // With rollbackOrigin set, a Once run should stop, fire the callback once and return
            // the coin to where it started, (1, 1, 0).
            coin.Set("rollbackOrigin", true).SetCallback(() => finished++);
            coin.RunTweenPosition(); 
            Engine.Run(0.6f);
            Assert.False(coin.isPlay);
            Assert.Equal(1, finished);
            Assert.Equal(new Vector3(1, 1, 0), coin.transform.localPosition);
        }
    }
}
