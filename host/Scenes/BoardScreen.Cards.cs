using System.Linq;
using BoardController;
using UI.Popups;
using UI.Screens;
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The traffic-light card: the Semaforo banner's contents, BoardController.SemaphoreController,
        /// the SemaphorePopup with its three lights and the CardsScreen with its cards and buttons,
        /// all in the screen-space <paramref name="canvas"/> that holds the banner.
        /// </summary>
        static void BoardCards(Transform canvas, BoardManager boardManager)
        {
            var banner = (GameObject)Get(boardManager, "Semaforo");
            banner.transform.localPosition = new Vector3(-1000, 540, 0);
            for (int i = 0; i < 8; i++) Image("SEMÁFORO"[i].ToString(), banner.transform).transform.localPosition = new Vector3(-280 + 80 * i, 0, 0);
            boardManager.Set("semaphoreController", Add<BoardController.SemaphoreController>("semaphoreController"));

            var colours = new[] { "Red", "Yellow", "Green" };
            var popup = UI<SemaphorePopup>("SemaphorePopup", canvas, false);
            popup.Set("semaphoreSpritesList", colours.Select(c => new SemaphoreSprites { brightColor = Sprite("brightColor" + c), shadowColor = Sprite("shadowColor" + c) }))
                 .Set("semaphoreSpritesListImages", colours.Select((c, i) => Image("semaphoreSpritesListImages" + i, popup.transform, "shadowColor" + c)));

            var cards = UI<CardsScreen>("CardsScreen", canvas, false);
            var t = cards.transform;
            ImagesAndTexts Card(string text) => new ImagesAndTexts { image = Sprite("image"), texts = text };
            cards.Set("questions", new[]
                {
                    new Question { image = Sprite("image"), texts = "Devemos atravessar a rua na faixa de pedestres.", isTrue = true },
                    new Question { image = Sprite("image"), texts = "Podemos brincar de bola no meio da rua.", isTrue = false },
                    new Question { image = Sprite("image"), texts = "O cinto de segurança deve ser usado também no banco de trás.", isTrue = true },
                })
                .Set("right", new[] { Card("Você olhou para os dois lados antes de atravessar!"), Card("Você usou o cinto de segurança!"), Card("Você esperou o sinal verde para pedestres!") })
                .Set("wrong", new[] { Card("Você atravessou fora da faixa!"), Card("Você soltou a mão do adulto na calçada!"), Card("Você atravessou no sinal vermelho!") })
                .Set("mainImage", Image("mainImage", t))
                .Set("txtMainText", Text("txtMainText", t));
            var answers = UIObj("falseOrTrueButtonsObj", t, false);
            Button("trueButton", answers.transform, () => cards.AnswerButton(true));
            Button("falseButton", answers.transform, () => cards.AnswerButton(false));
            var confirm = UIObj("confirmButton", t, false);
            Text("confirmText", confirm.transform, "TEM CERTEZA?");
            Button("yesButton", confirm.transform, () => cards.ConfirmPopup(true));
            Button("noButton", confirm.transform, () => cards.ConfirmPopup(false));
            var walk = UIObj("informationHousesToWalk", t, false);
            Button("goButton", walk.transform, cards.ButtonGo);
            var feedback = UI<Animation>("_feedackAnim", t);
            cards.Set("falseOrTrueButtonsObj", answers).Set("confirmButton", confirm).Set("informationHousesToWalk", walk)
                 .Set("informationWalkToText", Text("informationWalkToText", walk.transform))
                 .Set("_feedackAnim", feedback).Set("feedackAnimEnter", Anim("feedackAnimEnter")).Set("feedackAnimExit", Anim("feedackAnimExit"))
                 .Set("_rightObj", Text("_rightObj", feedback.transform, "CERTO!", false))
                 .Set("_wrongObj", Text("_wrongObj", feedback.transform, "ERRADO!", false));
        }
    }
}
