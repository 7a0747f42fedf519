/*
 * Builds the memory minigame scene. It places a top-down main camera, the player and the opponent
 * before the first street, and five streets of three crosswalk slots. Each slot carries walk
 * points, trigger boxes, number sprites and a red and a green light. It adds one virtual camera
 * per street plus two more, the input component, the score texts and the shared parts from
 * MiniGameParts. The manager then receives the number sprites, the colors and the light materials.
 */
using System.Linq;
using Cinemachine;
using MiniGames._0;
using MiniGames._2;
using Misc;
using PlayerAnimations;
using UnityEngine;
using UnityEngine.AI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Minigame 2, memory: five streets (stripControllers{k}, along x, one after another in z),
        /// each with three crosswalks street{k}_{i} of which one is safe. The camera tours them while
        /// the safe ones show, then they hide; the player taps a crosswalk of the street it stands
        /// before and the opponent picks at the same time. Camera k frames street k, camera 5 the
        /// far side and camera 6 the final view.
        /// </summary>
        static partial void SC_Minigame2Memory()
        {
            // These counts set how many streets, slots per street, virtual cameras (strips + 2)
            // and number sprites (one per slot) are made. Changing one keeps the rest in step.
            const int strips = 5, crosswalks = 3;
            var manager = Add<Minigame2Manager>("Minigame2Manager");
            manager.sceneNames = SceneNames.SC_Minigame2Memory;

            var camera = Add<Camera>("cameraMain");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 60, 24);
            camera.transform.eulerAngles = new Vector3(90, 0, 0);

            // Characters start at z = -7, ahead of street 0, whose walk start points lie at z =
            // -4. The player's x of -0.5 and the opponent's 0.5 match the x of their own walk
            // points.
            GameObject Character(GameObject model, float x)
            {
                model.transform.position = new Vector3(x, 0, -7);
                model.AddComponent<NavMeshAgent>();
                // The collider is 2 high, and its center is lifted one unit so it spans from the
                // feet to height 2 instead of sitting half below ground.
                Box(model, size: new Vector3(1, 2, 1)).center = Vector3.up;
                return model;
            }
            var player = Character(PlayerModel("player"), -0.5f);
            player.AddComponent<PlayerDestination>();
            var ia = Character(OpponentModel("ia"), 0.5f);
            // The animator comes from the opponent model. GetComponent returns null if
            // OpponentModel added no AnimatorManagerBase.
            ia.AddComponent<IADestination>().Set("isInMinigame2", true).Set("animator", ia.GetComponent<AnimatorManagerBase>());

            // A crosswalk spans z -3..3 of its street; the walk points and the two triggers lie past
            // its ends, so a tap from above reaches the crosswalk itself. Crossing takes longer than
            // timeToViewStreetCross, so the camera moves on to the next street while the player crosses.
            StreetsAndSemaphores Crosswalk(Transform strip, int k, int i)
            {
                var slot = Add<StreetCrossSlot>($"street{k}_{i}", strip);
                // For i = 0, 1, 2 the slots sit at x = -4, 0 and 4. Each is 2 wide, which leaves
                // 2-unit gaps between them.
                slot.transform.localPosition = new Vector3(4 * (i - 1), 0, 0);
                Box(slot.gameObject, size: new Vector3(2, 0.2f, 6));
                var visible = Obj("streetVisible", slot.transform);
                Renderer<MeshRenderer>(visible, "streetVisible");
                slot.Set("streetVisible", visible);
                Transform Point(string name, float x, float z) => Obj(name, slot.transform, new Vector3(x, 0, z)).transform;
                // The points are local to the slot. On street 2 (strip at z = 24), the player's
                // walk runs from world z 20 to 28.5.
                slot.StreetLocalInitial = Point("StreetLocalInitial", -0.5f, -4);
                slot.StreetLocalEnd = Point("StreetLocalEnd", -0.5f, 4.5f);
                slot.StreetIaLocal = Point("StreetIaLocal", 0.5f, -4);
                slot.StreetIaEnd = Point("StreetIaEnd", 0.5f, 4.5f);
                // The tags are spelled exactly as written here, including "InitalPos".
                foreach (var (tag, z) in new[] { ("InitalPos", -4f), ("EndPos", 4f) })
                    Box(Obj(tag, slot.transform, new Vector3(0, 0, z), tag: tag), true, new Vector3(2, 6, 1));
                // Two number sprites sit at y = 0.2, above the thin 0.2-high slot box.
                slot.allNumbers = Enumerable.Range(0, 2)
                    .Select(n => Renderer<SpriteRenderer>(Obj("allNumbers" + n, slot.transform, new Vector3(0, 0.2f, 0)), "allNumbers" + n)).ToArray();
                // Both lights stand at the slot's near corner (x 1.5, z -3.5), with red at height
                // 3 above green at height 2.
                MeshRenderer Light(string name, float y) => Renderer<MeshRenderer>(Obj(name, slot.transform, new Vector3(1.5f, y, -3.5f)), name);
                return new StreetsAndSemaphores { street = slot, red = Light("red", 3), green = Light("green", 2) };
            }
            manager.stripControllers = Enumerable.Range(0, strips).Select(k =>
            {
                // Strip k is a root object at z = 12k, so the five streets lie at z 0, 12, 24, 36
                // and 48.
                var strip = Obj("stripControllers" + k, null, new Vector3(0, 0, 12 * k)).AddComponent<StreetCrossController>();
                strip.strip = k;
                strip.streets = Enumerable.Range(0, crosswalks).Select(i => Crosswalk(strip.transform, k, i)).ToList();
                return strip;
            }).ToList();

            var cameras = Add<CamerasManager>("camerasManager");
            // Camera k sits at z = 12k - 8, which is 8 units before strip k, 12 high and pitched
            // 60 degrees. Camera 5 (z 52) is past the last street and camera 6 sits at z 64. Only
            // camera 0 has priority 1, so Cinemachine starts on it.
            cameras.cameras = Enumerable.Range(0, strips + 2).Select(k =>
            {
                var cam = Add<CinemachineVirtualCamera>("cameras" + k, cameras.transform);
                cam.transform.position = new Vector3(0, 12, 12 * k - 8);
                cam.transform.eulerAngles = new Vector3(60, 0, 0);
                cam.Priority = k == 0 ? 1 : 0;
                return cam;
            }).ToList();

            var inputs = Add<InputManagerMiniGame2>("Inputs");
            inputs.Set("playerDestination", player).Set("iaDestination", ia);

            var canvas = UIObj("Canvas").transform;
            var ui = UI<UIMinigame2>("uiManager", canvas);
            // Both score texts start at "0".
            ui.Set("playerText", Text("playerText", ui.transform, "0")).Set("iaText", Text("iaText", ui.transform, "0"));

            // Three panels, one for each tutorial text below.
            var (tutorial, _, _) = MiniGameParts(manager, canvas, 3);
            var texts = new[]
            {
                "Em cada rua só uma faixa de pedestres é segura: ela fica verde enquanto a câmera passa. Memorize!",
                "Depois, toque na faixa segura da rua à sua frente para atravessar. Se errar, você fica tonto e escolhe de novo.",
                "Quem atravessar todas as ruas primeiro vence!",
            };
            // GetChild(i) throws if there are more texts than panels. SetAsFirstSibling puts the
            // text before the buttons, so uGUI draws it behind them.
            for (int i = 0; i < texts.Length; i++) Text("tutorialText", tutorial.transform.GetChild(i), texts[i]).transform.SetAsFirstSibling();

            manager.Inputs = inputs;
            manager.camerasManager = cameras;
            // One number sprite per crosswalk: numbersSprites0 to numbersSprites2.
            manager.numbersSprites = Enumerable.Range(0, crosswalks).Select(i => Sprite("numbersSprites" + i)).ToList();
            manager.sprinkles = Obj("sprinkles", null, false);
            manager.redColor = Color.red;
            // The explicit RGBA (0, 1, 0, 1) is the same value as Color.green.
            manager.greenColor = new Color(0, 1, 0, 1);
            manager.whiteColor = Color.white;
            manager.redLow = Material("redLow");
            manager.redHigh = Material("redHigh");
            manager.greenLow = Material("greenLow");
            manager.greenHigh = Material("greenHigh");
            // The two animation-manager fields receive the character GameObjects themselves.
            manager.Set("uiManager", ui).Set("cameraMain", camera)
                   .Set("playerAnimationsManager", player).Set("iaAnimationsManager", ia);
        }
    }
}
