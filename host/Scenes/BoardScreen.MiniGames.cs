using BoardController;
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The board's side of the minigames: the Minigame banner that passes over the screen on a
        /// minigame slot, and the miniGameController that draws and loads a minigame once
        /// switched on.
        /// </summary>
        private static void BoardMiniGameParts(BoardManager manager, Transform canvas)
        {
            var banner = UIObj("Minigame", canvas);
            Image("minigameTitle", banner.transform, "Minigame");
            var controller = Add<MiniGamesController>("miniGameController", null, false);
            manager.Set("Minigame", banner).Set("miniGameController", controller).Set("miniGamesController", controller);
        }
    }
}
