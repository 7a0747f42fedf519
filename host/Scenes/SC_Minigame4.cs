using System.Linq;
using BoardController;
using MiniGames._0.UI;
using MiniGames._2;
using MiniGames._4;
using Misc;
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Minigame 4, right or wrong: five cards, each drawn from the right or the wrong pool and
        /// judged with rightButton or wrongButton before the card's timer runs out.
        /// </summary>
        static partial void SC_Minigame4()
        {
            var manager = Add<Minigame4Manager>("Minigame4Manager");
            manager.sceneNames = SceneNames.SC_Minigame4;
            var canvas = UIObj("Canvas").transform;

            var card = Image("currentCard", canvas);
            card.gameObject.AddComponent<Animation>();
            var text = Text("text", card.transform);

            var timer = UI<Timer>("timer", canvas);
            var initial = Clip("audioInitial");
            var source = timer.gameObject.AddComponent<AudioSource>();
            source.clip = initial;
            source.loop = true;
            var clock = UIObj("timer", timer.transform);
            clock.AddComponent<Animation>();
            clock.AddComponent<Animator>();
            timer.Set("minuteToEndMiniGame", 10f)
                 .Set("timerBGFill", Image("timerBGFill", clock.transform)).Set("timerPointer", Image("timerPointer", clock.transform))
                 .Set("timer", clock).Set("audioFinal", Clip("audioFinal")).Set("audioInitial", initial)
                 .Set("alert", UIObj("alert", timer.transform, false));

            // The feedback's first child shows a right answer, the second a wrong one.
            var feedback = UIObj("feedback", canvas);
            feedback.AddComponent<Animation>();
            Image("rightObj", feedback.transform, "rightObj", false);
            Image("wrongObj", feedback.transform, "wrongObj", false);

            var ui = UI<UIMinigame2>("uiManager", canvas);
            ui.Set("playerText", Text("playerText", ui.transform, "0")).Set("iaText", Text("iaText", ui.transform, "0"));

            Button("rightButton", canvas, () => manager.AnswerButton(true), sprite: "rightButton");
            Button("wrongButton", canvas, () => manager.AnswerButton(false), sprite: "wrongButton");

            var (tutorial, _, _) = MiniGameParts(manager, canvas, 3);
            var texts = new[]
            {
                "Leia a frase de cada carta antes que o tempo acabe.",
                "Toque em CERTO se a atitude é segura, ou em ERRADO se não é.",
                "Acerte as cinco cartas para vencer!",
            };
            for (int i = 0; i < texts.Length; i++) Text("tutorialText", tutorial.transform.GetChild(i), texts[i]).transform.SetAsFirstSibling();

            ImagesAndTexts[] Cards(string pool, params string[] statements) =>
                statements.Select((s, i) => new ImagesAndTexts { image = Sprite(pool + i), texts = s }).ToArray();
            manager.Set("cardsRights", Cards("cardsRights",
                       "Atravesse a rua na faixa de pedestres.",
                       "Olhe para os dois lados antes de atravessar a rua.",
                       "Use sempre o cinto de segurança no carro.",
                       "Espere o sinal verde do pedestre para atravessar.",
                       "Ande de bicicleta usando capacete."))
                   .Set("cardsWrong", Cards("cardsWrong",
                       "Atravesse a rua correndo entre os carros.",
                       "Jogue bola perto da rua.",
                       "Atravesse com o sinal vermelho do pedestre.",
                       "Ponha a cabeça para fora da janela do ônibus.",
                       "Ande no banco da frente do carro sem cinto."))
                   .Set("currentCard", card).Set("text", text).Set("timer", timer).Set("animation", card.gameObject)
                   .Set("enterAnimation", Anim("enterAnimation")).Set("exitAnimation", Anim("exitAnimation"))
                   .Set("correctAnimation", Anim("correctAnimation")).Set("wrongAnimation", Anim("wrongAnimation"))
                   .Set("uiManager", ui).Set("feedback", feedback.transform)
                   .Set("feedackAnimEnter", Anim("feedackAnimEnter")).Set("feedackAnimExit", Anim("feedackAnimExit"));
        }
    }
}
