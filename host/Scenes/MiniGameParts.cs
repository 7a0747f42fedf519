using System.Linq;
using System.Reflection;
using MiniGames;
using MiniGames._0.UI;
using UI.Screens;
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// What every minigame scene shares, under its canvas: the tutorial (TutorialMiniGame with
        /// TutorialAnims; panel i has backButton{i} and nextButton{i}, the last one startButton),
        /// the countdown (CountStartMiniGame) and EndGamePopup. Hooks them to the manager's
        /// Canvas, tutorial and miniGameMusic, and to its countStartMiniGame and endGamePopup
        /// fields where it has them. Set manager.sceneNames before or after; call it before the
        /// builder ends.
        /// </summary>
        public static (TutorialMiniGame tutorial, CountStartMiniGame countStartMiniGame, EndGamePopup endGamePopup)
            MiniGameParts(MiniGameManagerBase manager, Transform canvas, int panels = 3)
        {
            var tutorial = UI<TutorialMiniGame>("tutorial", canvas, false);
            var anims = tutorial.gameObject.AddComponent<TutorialAnims>();
            var panelAnimators = Enumerable.Range(1, panels).Select(i =>
            {
                var panel = UI<Animator>("panel" + i, tutorial.transform);
                if (i > 1) Button("backButton" + i, panel.transform, () => tutorial.BackToLastPanel(i - 1));
                if (i < panels) Button("nextButton" + i, panel.transform, () => tutorial.GoToNextPanel(i + 1));
                else Button("startButton", panel.transform, tutorial.StartMiniGame);
                return panel;
            }).ToList();
            anims.Set("panels", panelAnimators)
                 .Set("secondPanelItens", UI<Animator>("secondPanelItens", tutorial.transform));
            tutorial.Set("tutorialAnims", anims);

            var count = Add<CountStartMiniGame>("countStartMiniGame", canvas);
            count.Set("cenas", Enumerable.Range(0, 4).Select(i => UIObj("cenas" + i, count.transform, false)).ToList());

            var end = UI<EndGamePopup>("endGamePopup", canvas, false);
            var panel0 = UIObj("descritivePanel_MG_0", end.transform, false);
            var panel1 = UIObj("descritivePanel_MG_1", end.transform, false);
            end.Set("backToBoard", Button("backToBoard", end.transform))
               .Set("winOrLoseText", Text("winOrLoseText", end.transform))
               .Set("housesToWalkText", Text("housesToWalkText", end.transform))
               .Set("descritivePanel_MG_0", panel0)
               .Set("firstPanelWinnerText", Text("firstPanelWinnerText", panel0.transform))
               .Set("firstPanelText", Text("firstPanelText", panel0.transform))
               .Set("secondPanelLoserText", Text("secondPanelLoserText", panel0.transform))
               .Set("secondPanelText", Text("secondPanelText", panel0.transform))
               .Set("descritivePanel_MG_1", panel1)
               .Set("signalsFeedback", Image("signalsFeedback", panel1.transform))
               .Set("signalsText", Text("signalsText", panel1.transform))
               .Set("green", Sprite("green")).Set("yellow", Sprite("yellow")).Set("red", Sprite("red"));

            manager.Canvas = canvas.gameObject;
            manager.tutorial = tutorial.gameObject;
            manager.miniGameMusic = Clip("miniGameMusic");
            foreach (var (field, part) in new (string, Component)[] { ("countStartMiniGame", count), ("endGamePopup", end) })
                if (manager.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
                    manager.Set(field, part);
            return (tutorial, count, end);
        }
    }
}
