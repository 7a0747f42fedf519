/*
 * Builds the kindness minigame scene. It lays a ground slab under a top-down camera and, for each
 * of four lanes, queue spots, an NPC walk, a player walk, a spawn point and a player stop. It also
 * makes an NPC prefab template with swappable body parts and a satisfaction bar, plus the player,
 * the on-screen buttons, floating score texts, lives and the shared minigame parts. The manager,
 * its input component and the UIMinigame2 score component share one GameObject. Every per-lane
 * list is built from lanes, so each has four entries in the same lane order.
 */
using System.Collections.Generic;
using System.Linq;
using _Scripts.MiniGames._3.NPC;
using MiniGames._0;
using MiniGames._0.UI;
using MiniGames._2;
using MiniGames._3;
using MiniGames._3.NPC;
using Misc;
using PlayerAnimations;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Minigame 3, kindness: blind and old people queue in four lanes (x grows across the
        /// street, lane i at z = 6 - 4i) and lose patience while they wait; the player moves between
        /// the lanes and walks the front person across. Each lane has four spots.
        /// </summary>
        static partial void SC_Minigame3Gentileza()
        {
            // Prefab templates sit active under an inactive holder, so their copies come out active.
            var prefabs = Obj("prefabs", active: false).transform;
            var manager = Add<Minigame3Manager>("Minigame3Manager");
            manager.sceneNames = SceneNames.SC_Minigame3Gentileza;
            // Input and score UI are components on the manager's object, not separate scene
            // objects.
            var inputs = manager.gameObject.AddComponent<InputManagerMinigame3>();
            var ui = manager.gameObject.AddComponent<UIMinigame2>();

            var camera = Add<Camera>("cameraMain");
            camera.tag = "MainCamera";
            // The camera sits 30 units up, looking straight down at the origin.
            camera.transform.position = new Vector3(0, 30, 0);
            camera.transform.eulerAngles = new Vector3(90, 0, 0);
            var floor = Obj("ground", null, new Vector3(0, -0.5f, 0));
            // The slab is 40 by 40 and 1 high, centered at y = -0.5, so a unit shape scaled this
            // way has its top at y = 0, where characters stand.
            floor.transform.localScale = new Vector3(40, 1, 40);
            Box(floor);
            Renderer<MeshRenderer>(floor, "ground");

            Transform Point(string name, Transform parent, float x, float z) => Obj(name, parent, new Vector3(x, 0, z)).transform;
            // A walk runs from x = -4 to x = 8 at the given z. Only walks built with trigger get a
            // FinalPos-tagged trigger box at their end.
            PositionWalk Walk(float z, bool trigger)
            {
                var walk = new PositionWalk { initialPos = Point("initialPos", null, -4, z), finalPos = Point("finalPos", null, 8, z) };
                if (trigger)
                {
                    walk.finalPos.tag = "FinalPos";
                    Box(walk.finalPos.gameObject, true);
                }
                return walk;
            }
            // Lane z values for i = 0 to 3 are 6, 2, -2 and -6.
            var lanes = Enumerable.Range(0, 4).Select(i => 6f - 4 * i).ToList();
            var lines = lanes.Select(z =>
            {
                var line = Point("lines", null, -6, z);
                // The line sits at x = -6 and its spots step 2 units back: spot 0 at x -6, spot 3
                // at x -12. Spot 0 is nearest the walk start at x -4.
                for (int spot = 0; spot < 4; spot++) Point("spot" + spot, line, -2 * spot, 0);
                return line;
            }).ToList();

            var npc = Obj("npcPrefab", prefabs);
            // NPCs move at speed 3, half the player's speed of 6.
            npc.AddComponent<NavMeshAgent>().speed = 3;
            npc.AddComponent<Animator>();
            npc.AddComponent<Animation>();
            var animations = npc.AddComponent<AnimatorManagerBase>();
            var destination = npc.AddComponent<NpcDestination>().Set("_animationManager", animations);
            // Creates count children of the NPC named field0, field1 and so on, each with a
            // SkinnedMeshRenderer. Foot and accessory parts start with active set to false.
            List<GameObject> Parts(string field, int count, bool active = true) => Enumerable.Range(0, count)
                .Select(i => Renderer<SkinnedMeshRenderer>(Obj(field + i, npc.transform, active), field + i).gameObject).ToList();
            // Reads the renderers from existing part objects, so each renderer list matches its
            // part list index for index.
            List<Renderer> Renderers(List<GameObject> parts) => parts.Select(p => p.GetComponent<Renderer>()).ToList();
            // These parts are built once because they feed both a part list and a renderer list.
            // Calling Parts again would add duplicate children.
            var (clothTop, clothBottom, foot) = (Parts("clothTop", 2), Parts("clothBottom", 2), Parts("foot", 2, false));
            var character = npc.AddComponent<NpcsCharacterCreator>()
                .Set("skinTone", Renderer<SkinnedMeshRenderer>(Obj("skinTone", npc.transform), "skinTone"))
                .Set("hair", Parts("hair", 2)).Set("clothTop", clothTop).Set("clothBottom", clothBottom).Set("foot", foot)
                .Set("eyes", new[] { Sprite("eyes0"), Sprite("eyes1") }).Set("eyeBrowns", new[] { Sprite("eyeBrowns0"), Sprite("eyeBrowns1") })
                .Set("eyeCloseM", Sprite("eyeCloseM")).Set("eyeCloseF", Sprite("eyeCloseF"))
                .Set("eyebrow", Material("eyebrow")).Set("eyeOpen", Material("eyeOpen")).Set("eyeClose", Material("eyeClose"))
                .Set("clothes_Top_Renderer", Renderers(clothTop)).Set("clothes_Bottom_Renderer", Renderers(clothBottom))
                .Set("clothes_Foot_Renderer", Renderers(foot))
                .Set("accessoriesOldAndblind", Parts("accessoriesOldAndblind", 3, false));
            // The bar starts full at 100 of 100, and CameraBillboard sits on the same object.
            var slider = UI<Slider>("bar", npc.transform);
            slider.maxValue = 100;
            slider.value = 100;
            slider.gameObject.AddComponent<CameraBillboard>();
            var bar = slider.gameObject.AddComponent<SatisfactionBar>().Set("slider", slider).Set("fill", Image("fill", slider.transform));
            // localFeedback is a point 3 units above the NPC.
            npc.AddComponent<Npc>().Set("destination", destination).Set("character", character).Set("bar", bar)
               .localFeedback = Obj("localFeedback", npc.transform, new Vector3(0, 3, 0)).transform;

            var player = PlayerModel("player");
            // The start point is x = -5, z = 8, which is lane 0 + 2, the same spot as
            // placesPlayer[0].
            player.transform.position = new Vector3(-5, 0, lanes[0] + 2);
            player.AddComponent<NavMeshAgent>().speed = 6;
            Box(player, size: new Vector3(1, 2, 1)).center = Vector3.up;
            inputs.playerDestination = player.AddComponent<PlayerDestination>();
            // There is one stop per lane, 2 units beyond that lane's z, in the order of lanes.
            inputs.placesPlayer = lanes.Select(z => Point("placesPlayer", null, -5, z + 2)).ToArray();

            var canvas = UIObj("Canvas").transform;
            ui.Set("playerText", Text("playerText", canvas, "0")).Set("iaText", Text("iaText", canvas, "0"));
            // Builds a prefab template that shows world-space TextMeshPro text, not a UI text, and
            // carries ScoreDestroy.
            GameObject Feedback(string name, string text)
            {
                var feedback = Obj(name, prefabs);
                feedback.AddComponent<TextMeshPro>().text = text;
                feedback.AddComponent<ScoreDestroy>();
                return feedback;
            }
            var itens = UI<ItensUI>("itensUi", canvas);
            itens.Set("txtCorrect", Feedback("txtCorrect", "+1")).Set("txtIncorrect", Feedback("txtIncorrect", "-1"));
            // Up passes true and down passes false to inputs.Move. The cross button calls
            // manager.Cross directly.
            Button("upButton", canvas, () => inputs.Move(true), sprite: "upButton");
            Button("downButton", canvas, () => inputs.Move(false), sprite: "downButton");
            Button("crossButton", canvas, manager.Cross, sprite: "crossButton");

            var (tutorial, _, _) = MiniGameParts(manager, canvas, 3);
            var texts = new[]
            {
                "Pessoas cegas e idosas esperam nas filas para atravessar a rua.",
                "Use as setas para ir até uma fila e toque em atravessar para levar a primeira pessoa.",
                "Se alguém perder a paciência você perde uma vida. Atravesse 8 pessoas para vencer!",
            };
            // SetAsFirstSibling places each text behind its panel's buttons.
            for (int i = 0; i < texts.Length; i++) Text("tutorialText", tutorial.transform.GetChild(i), texts[i]).transform.SetAsFirstSibling();

            manager.itensUi = itens;
            // Spawn points lie at x = -20, far left of the queue spots, one per lane.
            manager.positionsSpawn = lanes.Select(z => Point("positionsSpawn", null, -20, z)).ToArray();
            manager.finalPos = Point("finalPos", null, 16, 0);
            manager.cameraMain = camera;
            // Each player walk runs at z + 1, beside its lane's NPC walk, and only the player
            // walks carry the FinalPos trigger.
            manager.Set("lines", lines).Set("npcPrefab", npc).Set("playerAnimationsManager", player)
                   .Set("_positionsWalkNpc", lanes.Select(z => Walk(z, false)).ToList())
                   .Set("_positionsWalkPlayer", lanes.Select(z => Walk(z + 1, true)).ToList())
                   .Set("playerLifesObj", Enumerable.Range(0, 3).Select(i => Image("playerLifesObj", canvas, "playerLifesObj")).ToList());
        }
    }
}
