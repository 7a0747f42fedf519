/*
 * Builds minigame 1's scene. There are six streets, and each has a semaphore pole with green and
 * red lights, three trigger zones and a looping car. The two characters, their per-street
 * destination marks, a camera rig and the UI follow, and everything is handed to MiniGame1Manager.
 * Every street piece takes its z from Street(i), so poles, zones, cars, marks and cameras for the
 * same i line up. The cars are children of an inactive "cars" object.
 */
using System.Linq;
using Cinemachine;
using MiniGames._0;
using Misc;
using UnityEngine;
using UnityEngine.AI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Minigame 1, cross six streets: the characters start on the near pavement (z below 0) and
        /// cross street i (a car lane along x at z = 5i + 0.5) to the pavement mark at z = 5i + 3,
        /// the player on x = 1.46, the opponent on x = -0.9. Each lane has a Semaphore trigger before
        /// the crosswalk (where a car waits while its pedestrian light is open), the CrossWalk trigger
        /// and a FinalCol trigger at its end that sends the car back to its start.
        /// </summary>
        static partial void MiniGame1()
        {
            var manager = Add<MiniGame1Manager>("MiniGame1Manager");
            manager.sceneNames = SceneNames.MiniGame1;
            // The lane's z, for example Street(2) = 10.5.
            float Street(int i) => 5 * i + 0.5f;

            // Scaled 80 by 40 and centred at z 15, the ground covers z from -5 to 35.
            var ground = Obj("ground", null, new Vector3(0, -0.5f, 15));
            ground.transform.localScale = new Vector3(80, 1, 40);
            Box(ground);

            var semaphores = Add<SemaphoreController>("semaphoreController");
            var lights = Enumerable.Range(0, 6).Select(i =>
            {
                // Each pole stands at x 3.5, 1.5 before its lane; street 0's pole is at z -1.
                var pole = Obj("semaphore" + i, null, new Vector3(3.5f, 1.5f, Street(i) - 1.5f));
                Renderer<MeshRenderer>(pole, "semaphore");
                return (pole, green: Renderer<MeshRenderer>(Obj("greenLights" + i, pole.transform), "greenLights"),
                        red: Renderer<MeshRenderer>(Obj("redLights" + i, pole.transform), "redLights"));
            }).ToList();
            // Both material pairs list red first and green second.
            semaphores.Set("semaphore", lights.Select(l => l.pole)).Set("greenLights", lights.Select(l => l.green))
                      .Set("redLights", lights.Select(l => l.red))
                      .Set("semaphoreLow", new[] { Material("semaphoreLowRed"), Material("semaphoreLowGreen") })
                      .Set("semaphoreHigh", new[] { Material("semaphoreHighRed"), Material("semaphoreHighGreen") });

            // Lanes alternate direction; a car runs from x = -30 to the FinalCol at x = 32, or back.
            var cars = Obj("cars", null, false);
            var loopCars = Enumerable.Range(0, 6).Select(i =>
            {
                // Even lanes run toward +x (dir 1) and odd lanes toward -x.
                float dir = i % 2 == 0 ? 1 : -1, z = Street(i);
                GameObject Zone(string name, string tag, float x, float width)
                {
                    var zone = Obj(name + i, null, new Vector3(x, 1, z), tag: tag);
                    zone.transform.localScale = new Vector3(width, 2, 1.5f);
                    Box(zone, true);
                    return zone;
                }
                // For dir 1, the stop line is centred at 0.25 - 6.5 = -6.25 and spans -9.75 to
                // -2.75. That ends where the crosswalk (-2.75 to 3.25) begins. For dir -1 it spans
                // 3.25 to 10.25, still on the approach side.
                Zone("stopLine", "Semaphore", 0.25f - dir * 6.5f, 7);
                Zone("crossWalk", "CrossWalk", 0.25f, 6);
                Zone("finalCol", "FinalCol", dir * 32, 1);

                // Start x is -dir * (30 + 3i), so lane 0 starts at -30 and lane 1 at 33.
                var car = Obj("loopCars" + i, cars.transform, new Vector3(-dir * (30 + 3 * i), 1, z));
                car.transform.localScale = new Vector3(3, 1.5f, 1.2f);
                Box(car);
                car.AddComponent<AudioSource>();
                var paint = Renderer<MeshRenderer>(Obj("meshRender", car.transform), "carColors");
                car.AddComponent<CarAndBus>().Set("meshRender", paint)
                   .Set("bus", Obj("bus", car.transform)).Set("car", Obj("car", car.transform));
                // dir > 0 gives the car's direction flag, and indexSemaphore i matches pole i.
                return car.AddComponent<LoopCars>().Set("dir", dir > 0).Set("indexSemaphore", i).Set("carAndBus", car);
            }).ToList();

            // Unlike minigame 0, no agent speed is set here.
            GameObject Character(GameObject model)
            {
                model.AddComponent<NavMeshAgent>();
                Box(model, size: new Vector3(1, 2, 1)).center = Vector3.up;
                return model;
            }
            var player = Character(PlayerModel("player"));
            player.AddComponent<PlayerDestination>();
            var ia = Character(OpponentModel("ia"));
            ia.AddComponent<IADestination>();
            Transform[] Marks(string name, float x) => Enumerable.Range(0, 6).Select(i =>
            {
                // The marks stand at Street(i) + 2.5; street 0's mark is at z 3, at x 1.46 for the
                // player.
                var mark = Obj(name + i, null, new Vector3(x, 1, Street(i) + 2.5f), tag: "RunDestination");
                mark.transform.localScale = new Vector3(1, 4, 1);
                Box(mark, true);
                return mark.transform;
            }).ToArray();

            // Intro, presentation, end and play cameras, then one camera a street that follows the player.
            var rig = Add<CamerasMiniGame1Controller>("camerasMiniGame1Controller");
            // Cameras are parented to the rig, then given a world position.
            GameObject Cam(string name, Vector3 position, bool active = false)
            {
                var cam = Add<CinemachineVirtualCamera>(name, rig.transform, active);
                cam.transform.position = position;
                return cam.gameObject;
            }
            // Four intro/end cameras at height 12 and z -12, -2, 8 and 18, with only the first
            // active. The six street cameras are inactive and sit on the player's line, x 1.46, 8
            // units before each lane.
            rig.Set("initaAndEndCameras", Enumerable.Range(0, 4).Select(i => Cam("initaAndEndCameras" + i, new Vector3(0, 12, -12 + 10 * i), i == 0)))
               .Set("cameras", Enumerable.Range(0, 6).Select(i => Cam("cameras" + i, new Vector3(1.46f, 8, Street(i) - 8))));

            var canvas = UIObj("Canvas").transform;
            var crossButton = Button("crossButton", canvas, sprite: "crossButton");
            // The warning panel starts hidden.
            var warningPanel = UIObj("warningPanel", canvas, false);
            Text("warningText", warningPanel.transform, "Espere o sinal verde para atravessar!");
            var (tutorial, _, _) = MiniGameParts(manager, canvas, 3);
            var texts = new[]
            {
                "Atravesse as seis ruas até o outro lado.",
                "Toque no botão de atravessar só quando o sinal dos pedestres estiver verde.",
                "No sinal vermelho você perde um ponto e espera. Quem atravessar tudo primeiro vence!",
            };
            // Unlike minigame 0, the texts keep their default sibling order.
            for (int i = 0; i < texts.Length; i++) Text("tutorialText", tutorial.transform.GetChild(i), texts[i]);

            // The final sprinkles start inactive at z 28, level with the last destination mark,
            // Street(5) + 2.5.
            manager.Set("cars", cars).Set("semaphoreController", semaphores).Set("camerasMiniGame1Controller", rig)
                   .Set("loopCars", loopCars).Set("player", player).Set("ia", ia)
                   .Set("playerAnimationsManager", player).Set("iaAnimationsManager", ia)
                   .Set("localToDestination_Player", Marks("localToDestination_Player", 1.46f))
                   .Set("localToDestination_IA", Marks("localToDestination_IA", -0.9f))
                   .Set("crossButton", crossButton).Set("warningPanel", warningPanel)
                   .Set("finalSprinkles", Renderer<MeshRenderer>(Obj("finalSprinkles", null, new Vector3(0, 2, 28), false), "finalSprinkles"));
        }
    }
}
