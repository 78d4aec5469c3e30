/*
 * Checks how the camera rig switches between states, blends field of view and position, and
 * shakes. The constructor builds a fresh GameScene for each test, since xUnit creates a new
 * instance per test. Tests call the rig, advance time with Engine.Frame or Engine.Run, and read
 * the camera's field of view through Fov. The asserted end values are 60 for Lobby, 40 for Play
 * and 55 for Clear. Intro gives 50 or 40, depending on the states before it.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CameraTests : GameTest
    {
        private readonly GameScene scene;

        public CameraTests()
        {
            scene = GameScene.Build();
        }

        private float Fov => scene.Camera.fieldOfView;

        [Fact]
        public void ChangeCameraBlendsFovAndPositionToTheSetting()
        {
            var target = new GameObject("Player");
            target.transform.position = new Vector3(0, 1, 5);
            // ReadyPlay is given a 29.3 degree pitch, yet the rig ends at 30 to three decimals.
            scene.CameraRig.ReadyPlay(new Vector3(0, 3, -6), new Vector3(29.3f, 0, 0));
            Assert.Equal(30f, scene.CameraRig.transform.eulerAngles.x, 3);
            scene.CameraRig.SetTarget(target);
            // Lobby's 60 is applied at once, before any frame runs.
            scene.CameraRig.ChangeCamera(CameraState.Lobby);
            Assert.Equal(60f, Fov);
            Engine.Frame();

            scene.CameraRig.ChangeCamera(CameraState.Play);
            // After 0.25 s the blend toward Play is partway, between the two values. After 0.55 s
            // in all it reaches 40, and the rig sits on the target's position.
            Engine.Run(0.25f);
            Assert.InRange(Fov, 41f, 59f);
            Engine.Run(0.3f);
            Assert.Equal(40f, Fov);
            Assert.Equal(target.transform.position, scene.CameraRig.transform.localPosition);
        }

        [Fact]
        public void IntroToPlayKeepsTheIntroView_OtherwiseIntroTakesPlay()
        {
            scene.CameraRig.SetTarget(new GameObject("Player"));
            scene.CameraRig.ChangeCamera(CameraState.Intro);
            Engine.Frame();
            scene.CameraRig.ChangeCamera(CameraState.Play);
            Engine.Run(0.6f);
            // Intro after Intro then Play ends at Intro's own 50.
            scene.CameraRig.ChangeCamera(CameraState.Intro);
            Engine.Run(0.6f);
            Assert.Equal(50f, Fov);

            scene.CameraRig.ChangeCamera(CameraState.Lobby);
            Engine.Run(0.6f);
            scene.CameraRig.ChangeCamera(CameraState.Play);
            Engine.Run(0.6f);
            // Intro after Lobby then Play stays at Play's 40.
            scene.CameraRig.ChangeCamera(CameraState.Intro);
            Engine.Run(0.6f);
            Assert.Equal(40f, Fov);
        }

        [Fact]
        public void AnImmediateChangeStopsTheRunningBlend()
        {
            scene.CameraRig.SetTarget(new GameObject("Player"));
            scene.CameraRig.ChangeCamera(CameraState.Lobby);
            Engine.Frame();
            scene.CameraRig.ChangeCamera(CameraState.Play);
            Engine.Run(0.25f);
            // true asks for an immediate change. If the Play blend kept running it would pull the
            // view below 55 toward 40, so each of the 40 frames is checked.
            scene.CameraRig.ChangeCamera(CameraState.Clear, true);
            for (int i = 0; i < 40; i++)
            {
                Engine.Frame();
                Assert.InRange(Fov, 55f, 60f);
            }
            Assert.Equal(55f, Fov);
        }

        [Fact]
        public void ShakeMovesTheCameraThenPutsItBack()
        {
            Vector3 start = new Vector3(4, 2, 3);
            scene.CameraRig.transform.localPosition = start;
            // A shake with the default argument moves the rig within one frame.
            scene.CameraRig.Shake();
            Engine.Frame();
            Assert.NotEqual(start, scene.CameraRig.transform.localPosition);
            // With Shake(1), the offset stays within x from start to start+1 and within one either
            // way on y. Within 40 frames the rig is back exactly at start.
            scene.CameraRig.Shake(1);
            bool moved = false;
            for (int i = 0; i < 40; i++)
            {
                Engine.Frame();
                Vector3 pos = scene.CameraRig.transform.localPosition;
                Assert.InRange(pos.x, start.x, start.x + 1f);
                Assert.InRange(pos.y, start.y - 1f, start.y + 1f);
                moved |= pos != start;
            }
            Assert.True(moved);
            Assert.Equal(start, scene.CameraRig.transform.localPosition);
        }
    }
}
