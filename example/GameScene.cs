using UnityEngine;

namespace Example
{
    /// <summary>
    /// The objects that the game's scene holds: the GameManager that sets the game going, the
    /// managers, the camera rig with its views, and the screens.
    /// </summary>
    public class GameScene
    {
        public GameManager Game;
        public UiScene Ui;
        public CameraController CameraRig;
        public Camera Camera;

        public static GameScene Build()
        {
            var scene = new GameScene();
            // UiScene.Build ends with its own Scene.Load, so the screens are loaded before the
            // managers below are added.
            scene.Ui = UiScene.Build();
            GameObject managers = Scene.Root("Managers");
            scene.Game = managers.AddComponent<GameManager>();
            managers.AddComponent<UserDataManager>();
            managers.AddComponent<CharacterManager>();
            managers.AddComponent<FirebaseManager>();

            GameObject rig = Scene.Root("CameraRig");
            // This same camera is also the rig's only sub camera below.
            scene.Camera = Scene.Add<Camera>(rig, "Main Camera");
            // Views sit on the negative z side of the origin, e.g. lobby is 8 up and 12 back at
            // fov 60; the bomb shake doubles both the amount (1 against 0.5) and the duration (0.5
            // against 0.25).
            scene.CameraRig = rig.AddComponent<CameraController>()
                .Set("lobby", View(new Vector3(0, 8, -12), 60f))
                .Set("intro", View(new Vector3(0, 4, -8), 50f))
                .Set("play", View(new Vector3(0, 3, -6), 40f))
                .Set("clear", View(new Vector3(0, 5, -9), 55f))
                .Set("fail", View(new Vector3(0, 6, -10), 70f))
                .Set("test", View(Vector3.zero, 30f))
                .Set("subCameraList", new[] { scene.Camera })
                .Set("shakeAmount", 0.5f).Set("shakeDuration", 0.25f)
                .Set("shakeAmountBomb", 1f).Set("shakeDurationBomb", 0.5f);
            Scene.Load();
            return scene;
        }

        private static CameraSetting View(Vector3 pos, float fov)
        {
            // Every view has the same 20 degree tilt on x and time 0.5; only pos and fov differ.
            return new CameraSetting { pos = pos, rotate = new Vector3(20, 0, 0), fov = fov, time = 0.5f };
        }

        /// <summary>
        /// A character as its prefab holds it: the bones with their rigidbodies under "Body", the
        /// hips with the arms and the head, and the faces (face objects, and face images for the
        /// head's renderer).
        /// </summary>
        public static T Character<T>() where T : Character
        {
            GameObject root = Scene.Root("Character");
            root.AddComponent<Animator>();
            root.AddComponent<DynamicBone>();
            GameObject body = Scene.Child(root, "Body");
            // Body is kinematic, so physics leaves it in place; Hips and Spine get rigidbodies
            // that physics moves.
            body.AddComponent<Rigidbody>().isKinematic = true;
            GameObject hips = Scene.Child(body, "Hips");
            hips.AddComponent<Rigidbody>();
            // Spine hangs under Body, not under Hips, one unit up.
            Scene.Add<Rigidbody>(body, "Spine").transform.localPosition = new Vector3(0, 1, 0);
            GameObject chest = Scene.Child(hips, "SpineChest");
            // Each arm is a chain of Clavicle, UpperArm and ForearmHand; only the hand end is
            // offset, -1 on x for Left and +1 for Right.
            foreach (string side in new[] { "Left", "Right" })
                Scene.Child(Scene.Child(Scene.Child(chest, side + "Clavicle"), side + "UpperArm"), side + "ForearmHand")
                    .transform.localPosition = new Vector3(side == "Left" ? -1 : 1, 0, 0);
            Scene.Add<MeshRenderer>(Scene.Child(hips, "head"), "Face");
            body.AddComponent<CharacterFaceImage>()
                .Set("idle", Sprites("idle")).Set("win", Sprites("win")).Set("die", Sprites("die")).Set("hit", Sprites("hit"));

            // The face objects start inactive, one each for normal, attacked and die.
            GameObject faces = Scene.Child(root, "Faces");
            root.AddComponent<CharacterFace>()
                .Set("normal", new[] { Scene.Child(faces, "Normal", false) })
                .Set("attacked", new[] { Scene.Child(faces, "Attacked", false) })
                .Set("die", new[] { Scene.Child(faces, "Die", false) });
            // The character's "character" field is Body, not the top object that holds the
            // Animator.
            T character = root.AddComponent<T>().Set("character", body).Set("hips", hips);
            Scene.Load();
            return character;
        }

        private static Sprite[] Sprites(string name)
        {
            // A 2 by 2 texture, with one sprite covering all of it and its pivot at the centre
            // (0.5, 0.5).
            var texture = new Texture2D(2, 2) { name = name };
            return new[] { Sprite.Create(texture, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f)) };
        }
    }
}
