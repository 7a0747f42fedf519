using System.Linq;
using Cinemachine;
using MiniGames._0;
using MiniGames._0.UI;
using Misc;
using PlayerAnimations;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Minigame 0, collect the right items: items fall on the ground for 60 s; the player walks
        /// to a tapped point and the opponent heads for the items by itself. Right items score one
        /// point, wrong ones take one away.
        /// </summary>
        static partial void MiniGame0()
        {
            // Prefab templates sit active under an inactive holder, so their copies come out active.
            var prefabs = Obj("prefabs", active: false).transform;
            var manager = Add<MiniGame0Manager>("MiniGame0Manager");
            manager.sceneNames = SceneNames.MiniGame0;
            LayerMask ground = 1 << 8;

            var camera = Add<Camera>("cameraMain");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 30, 0);
            camera.transform.eulerAngles = new Vector3(90, 0, 0);
            var floor = Obj("ground", null, new Vector3(0, -0.5f, 0));
            floor.layer = 8;
            floor.transform.localScale = new Vector3(30, 1, 30);
            Box(floor);
            Renderer<MeshRenderer>(floor, "ground");

            // The player walks faster than the opponent's default pace, so a quick tap can win an item.
            GameObject Character(GameObject model, float speed)
            {
                model.AddComponent<NavMeshAgent>().speed = speed;
                Box(model, size: new Vector3(1, 2, 1)).center = Vector3.up;
                return model;
            }
            var player = Character(PlayerModel("player"), 6);
            player.AddComponent<PlayerDestination>().Set("feedbackPos", Obj("feedbackPos", player.transform, new Vector3(0, 3, 0)).transform);
            var ia = Character(OpponentModel("ia"), 3.5f);
            ia.AddComponent<IADestination>().Set("animator", ia.GetComponent<AnimatorManagerBase>());

            GameObject Item(string name, string tag)
            {
                var item = Obj(name, prefabs, tag: tag);
                Box(item, true);
                item.AddComponent<Itens>().Set("item", Obj("item", item.transform)).Set("deathEffect", Obj("deathEffect", item.transform, false));
                return item;
            }
            var spawn = Add<SpawnItens>("spawnItens");
            spawn.Set("correctObjectToInstance", Enumerable.Range(0, 2).Select(i => Item("correctObjectToInstance" + i, "CorrectItem")).ToList())
                 .Set("incorrectObjectToInstance", Enumerable.Range(0, 2).Select(i => Item("incorrectObjectToInstance" + i, "IncorrectItem")).ToList());

            var cameras = Add<CameraMovimentCinemachine>("cameraMovimentCinemachine");
            cameras.Set("camCharacters", Add<CinemachineVirtualCamera>("camCharacters", cameras.transform))
                   .Set("camGame", Add<CinemachineVirtualCamera>("camGame", cameras.transform, false));

            var click = Obj("click", prefabs);
            click.AddComponent<ClickDeath>();
            Renderer<MeshRenderer>(click, "click");
            var mouse = Add<Mouse>("mouse");
            Renderer<MeshRenderer>(mouse.gameObject, "cursor");
            mouse.Set("mainCamera", camera).Set("_layerMask", ground).Set("click", click);

            var canvas = UIObj("Canvas").transform;
            var timer = UI<Timer>("timer", canvas);
            var initial = Clip("audioInitial");
            var source = timer.gameObject.AddComponent<AudioSource>();
            source.clip = initial;
            source.loop = true;
            var clock = UIObj("timer", timer.transform);
            clock.AddComponent<Animation>();
            clock.AddComponent<Animator>();
            timer.Set("timerBGFill", Image("timerBGFill", clock.transform)).Set("timerPointer", Image("timerPointer", clock.transform))
                 .Set("timer", clock).Set("audioFinal", Clip("audioFinal")).Set("audioInitial", initial)
                 .Set("alert", UIObj("alert", timer.transform, false));

            GameObject Feedback(string name, string text)
            {
                var feedback = Obj(name, prefabs);
                feedback.AddComponent<TextMeshPro>().text = text;
                feedback.AddComponent<ScoreDestroy>();
                return feedback;
            }
            var itens = UI<ItensUI>("itensUI", canvas);
            foreach (var counter in new[] { "txtCountCorrectItens_Player", "txtCountIncorrectItens_Player", "txtCountCorrectItens_IA", "txtCountIncorrectItens_IA" })
                itens.Set(counter, Text(counter, itens.transform, "0"));
            itens.Set("txtCorrect", Feedback("txtCorrect", "+1")).Set("txtIncorrect", Feedback("txtIncorrect", "-1"));

            var (tutorial, _, _) = MiniGameParts(manager, canvas, 3);
            var texts = new[]
            {
                "Toque no chão para levar seu personagem até os itens que caem.",
                "Itens certos valem um ponto; itens errados tiram um ponto.",
                "Quem tiver mais pontos quando o tempo acabar vence!",
            };
            for (int i = 0; i < texts.Length; i++) Text("tutorialText", tutorial.transform.GetChild(i), texts[i]).transform.SetAsFirstSibling();

            manager.Set("player", player).Set("ia", ia).Set("_layerMask", ground).Set("cameraMain", camera)
                   .Set("playerAnimationsManager", player).Set("iaAnimationsManager", ia)
                   .Set("timer", timer).Set("spawnItens", spawn).Set("cameraMovimentCinemachine", cameras)
                   .Set("mouse", mouse).Set("itensUI", itens);
        }
    }
}
