/*
 * Builds the winner screen. It sets up a parallax controller with a start trigger and start and
 * end points for the cars. It adds a cloud spawner whose prefab holder keeps four templates:
 * cloud, bird, final marker and car. The player and opponent models stand under CharacterPos with
 * their animators and two hidden background sprites. The canvas holds a back button with its
 * confirm popup, and five cameras sit under CamerasController.
 */
using System.Linq;
using Board.Paralax;
using MiniGames._0;
using PlayerAnimations;
using UnityEngine;
using UnityEngine.UI;
using Zenbedor.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The school: the winner and the loser posed among clouds and cars, the camera cuts, then the way back to the menu.</summary>
        static partial void WinnerScreen()
        {
            var paralax = Add<ParalaxController>("ParalaxController");
            // initialObj is a 30-high trigger at x = -45. The car start and end points run from x
            // = -60 to 60 at z = 30.
            paralax.Set("initialObj", Box(Obj("initialObj", paralax.transform, new Vector3(-45, 20, 120)), true, new Vector3(1, 30, 1)))
                   .Set("initialPosCars", Obj("initialPosCars", paralax.transform, new Vector3(-60, 0, 30)).transform)
                   .Set("finalPosCars", Obj("finalPosCars", paralax.transform, new Vector3(60, 0, 30)).transform);

            var clouds = Add<CloudSpawn>("CloudSpawn");
            // Prefab assets are active objects outside the scene: here, under an inactive holder.
            var prefabs = Prefab("prefabs", clouds.transform).transform;
            var cloud = Obj("cloud", prefabs);
            Box(cloud);
            // One Sine component serves three templates: the cloud drifts along x with an upward
            // range at speed 2, while the bird and car versions only set their flags.
            cloud.AddComponent<Sine>().Set("axisToMove", Vector3.right).Set("range", Vector3.up).speed = 2;
            var bird = Obj("bird", prefabs);
            bird.AddComponent<Animator>();
            bird.AddComponent<Sine>().Set("axisToMove", Vector3.right).bird = true;
            var final = Obj("final", prefabs);
            // final carries the Paralax tag and a 200-high trigger box.
            final.tag = "Paralax";
            Box(final, true, new Vector3(1, 200, 1));
            var car = Obj("car", prefabs);
            Box(car);
            car.AddComponent<Sine>().Set("axisToMove", Vector3.right).isCar = true;
            // CarAndBus gets the renderer on the car root and two children, car and bus. The child
            // named car shares its parent's name.
            car.AddComponent<CarAndBus>().Set("meshRender", Renderer<MeshRenderer>(car, "carColors"))
               .Set("car", Obj("car", car.transform)).Set("bus", Obj("bus", car.transform));
            clouds.Set("cloud", cloud).Set("bird", bird).Set("final", final).Set("car", car)
                  .Set("carParent", Obj("carParent", clouds.transform))
                  .Set("initialPos", Box(Obj("initialPos", clouds.transform, new Vector3(-30, 20, 120)), true, new Vector3(1, 30, 1)));

            var pos = Add<CharacterPos>("CharacterPos");
            var player = PlayerModel("player", pos.transform);
            var ia = OpponentModel("ia", pos.transform);
            // Both animators are read from the models, so GetComponent yields null for a model
            // without AnimatorManagerBase.
            pos.Set("player", player).Set("ia", ia).Set("cloudSpawn", clouds)
               .Set("animatorManagerBasePlayer", player.GetComponent<AnimatorManagerBase>())
               .Set("animatorManagerBaseIa", ia.GetComponent<AnimatorManagerBase>())
               .Set("winnerBGSprite", Renderer<SpriteRenderer>(Obj("winnerBGSprite", pos.transform, false), "winnerBGSprite"))
               .Set("loserBGSprite", Renderer<SpriteRenderer>(Obj("loserBGSprite", pos.transform, false), "loserBGSprite"));

            var canvas = UIObj("WinnerCanvas").transform;
            var back = UI<BackToFirstScreen>("BackToFirstScreen", canvas);
            // The back widget holds the showPopUp button and the bhtrans image.
            back.Set("showPopUp", Button("showPopUp", back.transform, sprite: "showPopUp")).Set("bhtrans", Image("bhtrans", back.transform));
            var popup = UI<BackToInitialScreenPopUp>("BackToInitialScreenPopUp", canvas, false);
            Text("backText", popup.transform, "Voltar para a tela inicial?");
            popup.Set("backInitialScreen", Button("backInitialScreen", popup.transform))
                 .Set("backFinal", Button("backFinal", popup.transform));

            var cameras = Add<CamerasController>("CamerasController");
            // Five cameras, camera0 to camera4, are collected as GameObjects, and the back widget
            // is handed over too.
            cameras.Set("cameras", Enumerable.Range(0, 5).Select(i => Add<Camera>("camera" + i, cameras.transform, false).gameObject).ToList())
                   .Set("_backToFirstScreen", back);
        }
    }
}
